/*
 * Lets several callers share one vision event stream. StartVisionStream and StopVisionStream keep
 * a count under s_LockObject, so the listener thread is created on the first start and stopped
 * when the count returns to zero. On a device the listener connects to an abstract Unix socket,
 * polls for comma-separated detection records and fires each as an "AiOutputStream" event named
 * "VideoInput/AnalyticsObjectDetected". On an emulator it fires a fixed synthetic detection every
 * two seconds instead. The listener thread and the stop path share m_VisionStreamListenerRunning
 * and m_Socket, while the encoder and model methods only forward to CmdAiManager and touch none of
 * this state.
 */
using Ion.Framework.Android;
using Ion.Framework.Core;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ion.Framework.Helpers
{
    public class AiVisionHelper : IDisposable
    {
        private AiVisionHelper()
        {
            
        }

        #region Static members
        /// <summary>
        /// Created lazily by GetInstance; s_LockObject guards both its creation and the start and
        /// stop bookkeeping.
        /// </summary>
        static AiVisionHelper s_VisionStreamInstance = null;
        static object s_LockObject = new object();

        #endregion

        #region Instance member
        /// <summary>
        /// Name of the abstract Unix endpoint the listener connects to when not running on an
        /// emulator.
        /// </summary>
        private const string VISION_CODE_READER_ADDRESS_PREFIX = "altetix.android.stream.vision";
        private Boolean m_VisionStreamStarted = false;
        /// <summary>
        /// Loop condition of VisionListenerThread. It is set before the thread is created and
        /// cleared before the thread is stopped, and the loop sees the change within one 125 ms
        /// poll on a device or one 2 s sleep on an emulator.
        /// </summary>
        private Boolean m_VisionStreamListenerRunning = false;
        /// <summary>
        /// ThreadManager id of the listener, or -1 when no listener exists; both start and stop
        /// test it, so neither acts twice.
        /// </summary>
        private Int32 m_VisionStreamListenerThreadId = -1;
        /// <summary>
        /// Created and connected by the listener thread itself, but closed and cleared by
        /// StopVisionListenerThread.
        /// </summary>
        private UnixSocket m_Socket = null;
        /// <summary>
        /// Number of StartVisionStream calls not yet matched by StopVisionStream. For example,
        /// start, start, stop leaves 1 and the stream running; the next stop brings it to 0 and
        /// stops the listener.
        /// </summary>
        private Int32 m_StreamCount = 0;
        #endregion

        public static AiVisionHelper GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_VisionStreamInstance == null)
                {
                    s_VisionStreamInstance = new AiVisionHelper();
                }
            }
            return s_VisionStreamInstance;
        }

        /// <summary>
        /// Start vision stream
        /// </summary>
        /// <returns>true if stream has started successfully.</returns>
        public Boolean StartVisionStream()
        {
            lock (s_LockObject)
            {
                // Only the first caller starts the listener; later callers just add to the count
                // below.
                if (!m_VisionStreamStarted)
                {
                    StartVisionListenerThread();
                    m_VisionStreamStarted = true;                   
                }

                ++m_StreamCount;
            }
            return m_VisionStreamStarted;
        }

        /// <summary>
        /// Stop vision stream
        /// </summary>
        /// <returns>true if stream has stopped successfully.</returns>
        public Boolean StopVisionStream()
        {
            lock (s_LockObject)
            {
                // The count goes down on every call, so the listener stops only once each earlier
                // start has been matched.
                --m_StreamCount;
                if (m_StreamCount == 0 && m_VisionStreamStarted)
                {
                    StopVisionListenerThread();
                    m_VisionStreamStarted = false;
                }
            }
            // True only when the listener is no longer running, so a stop that leaves other
            // callers active returns false.
            return !m_VisionStreamStarted;
        }

        private void StartVisionListenerThread()
        {
            if (m_VisionStreamListenerThreadId == -1)
            {
                m_VisionStreamListenerRunning = true;
                m_VisionStreamListenerThreadId = ThreadManager.GetInstance().CreateThread(
                                                                "VisionListenerThread",
                                                                VisionListenerThread,
                                                                true,
                                                                null);
            }
        }

        private void StopVisionListenerThread()
        {
            if (m_VisionStreamListenerThreadId != -1)
            {
                // Clearing the flag first lets the loop end on its own before StopThread gives up
                // after 5000 ms.
                m_VisionStreamListenerRunning = false;
                ThreadManager.GetInstance().StopThread(m_VisionStreamListenerThreadId, 5000);

                m_VisionStreamListenerThreadId = -1;

                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    try
                    {
                        // Runs after StopThread returns; the listener loop catches
                        // ObjectDisposedException and then re-checks its already cleared flag.
                        m_Socket.Close();
                        m_Socket = null;
                    }
                    catch
                    {
                    }

                    m_StreamCount = 0;
                }
            }
        }

        private char[] separator = new char[] { ',' };
        /// <summary>
        /// Runs on the listener thread. It connects once, then loops until
        /// m_VisionStreamListenerRunning is cleared, turning each received record or each emulator
        /// tick into one event.
        /// </summary>
        private void VisionListenerThread()
        {
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                m_Socket = new UnixSocket();
                var ep = new AbstractUnixEndPoint(VISION_CODE_READER_ADDRESS_PREFIX);
                m_Socket.Connect(ep);
            }

            while (m_VisionStreamListenerRunning)
            {
                try
                {
                    if (ConfigurationSettings.GetInstance().IsEmulator)
                    {
                        // Emulator values are fixed numbers, with a box from -0.5 to 0.5 on both
                        // axes and a new UTC tick timestamp for each event.
                        EventManagerArgs eventArgs = new EventManagerArgs("AiOutputStream");

                        eventArgs["modelId"] = "F1BDADB8-9489-4C1E-82C6-6F637F543AE3";
                        eventArgs["classTypes"] = "HumanFace";
                        eventArgs["timestamp"] = DateTime.UtcNow.Ticks;
                        eventArgs["detectionWidth"] = 257;
                        eventArgs["detectionHeight"] = 257;
                        eventArgs["topLeftX"] = -0.5;
                        eventArgs["topLeftY"] = -0.5;
                        eventArgs["botRightX"] = 0.5;
                        eventArgs["botRightY"] = 0.5;
                        eventArgs["confidenceScore"] = 85;

                        EventManager.GetInstance().Fire("AiOutputStream",
                                                        "VideoInput/AnalyticsObjectDetected",
                                                        eventArgs);
                        System.Threading.Thread.Sleep(2000);
                    }
                    else
                    {
                        // Poll takes microseconds, so 125000 waits at most 125 ms; a false result
                        // just loops back to re-check the running flag.
                        Boolean bRet = m_Socket.Poll(125000, SelectMode.SelectRead);
                        if (bRet)
                        {
                            Byte[] bytes = m_Socket.ReceiveArray();
                            // A record is expected to hold at least 10 comma-separated ASCII
                            // fields in the order read below; records with fewer fields are
                            // skipped.
                            var textList = Encoding.ASCII.GetString(bytes).Split(separator);
                            if (textList.Length < 10)
                            {
                                continue;
                            }
                            // Device fields are passed on as strings in record order, while the
                            // emulator branch stores numbers. For example,
                            // "m1,257,257,HumanFace,-0.5,-0.5,0.5,0.5,85,638" gives modelId "m1",
                            // confidenceScore "85" and timestamp "638"; fields after the tenth are
                            // ignored.
                            EventManagerArgs eventArgs = new EventManagerArgs("AiOutputStream");

                            eventArgs["modelId"] = textList[0];
                            eventArgs["detectionWidth"] = textList[1];
                            eventArgs["detectionHeight"] = textList[2];
                            eventArgs["classTypes"] = textList[3];
                            eventArgs["topLeftX"] = textList[4];
                            eventArgs["topLeftY"] = textList[5];
                            eventArgs["botRightX"] = textList[6];
                            eventArgs["botRightY"] = textList[7];
                            eventArgs["confidenceScore"] = textList[8];
                            eventArgs["timestamp"] = textList[9];

                            EventManager.GetInstance().Fire("AiOutputStream",
                                                            "VideoInput/AnalyticsObjectDetected",
                                                            eventArgs);
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// This and the following encoder and model methods pass their arguments unchanged to the
        /// CmdAiManager singleton and return its result.
        /// </summary>
        public Boolean BindEncoder(String sourceId)
        {
            return CmdAiManager.GetInstance().BindEncoder(sourceId);
        }

        public Boolean UnbindEncoder()
        {
            return CmdAiManager.GetInstance().UnbindEncoder();
        }

        public Boolean SetUpAiEncoder(UInt32 captureWidth, UInt32 captureHeight)
        {
            return CmdAiManager.GetInstance().SetupAiEncoder(captureWidth, captureHeight);
        }

        public Boolean StartAiEncoder()
        {
            return CmdAiManager.GetInstance().StartAiEncoder();
        }

        public Boolean StopAiEncoder()
        {
            return CmdAiManager.GetInstance().StopAiEncoder();
        }

        public Boolean StartModel(UInt32 captureWidth, UInt32 captureHeight, String moduleId, String packageDir,
                                String dexFileName, String modelName, String classType, String colorSpace, Int32 confidenceLevel)
        {
            return CmdAiManager.GetInstance().StartModel(captureWidth, captureHeight, moduleId, packageDir,
                                                        dexFileName, modelName, classType, colorSpace, confidenceLevel);
        }

        public Boolean StopModel(String id)
        {
            return CmdAiManager.GetInstance().StopModel(id);
        }

        public Boolean SetConfidenceLevel(Int32 confidenceLevel, String modelId)
        {
            return CmdAiManager.GetInstance().SetConfidenceLevel(confidenceLevel, modelId);
        }

        public Boolean SetOverlayType(String overlayType, String modelId)
        {
            return CmdAiManager.GetInstance().SetOverlayType(overlayType, modelId);
        }

        /// <summary>
        /// Stops the listener directly, bypassing the count and s_LockObject, and only while the
        /// running flag is still set.
        /// </summary>
        public void Dispose()
        {
            if (m_VisionStreamListenerRunning)
                StopVisionListenerThread();
        }
    }    
}
