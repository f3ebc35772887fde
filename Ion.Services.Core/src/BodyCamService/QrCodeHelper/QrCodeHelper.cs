/*
 * Runs a QR code reader on top of the video input. Starting it spawns a listener thread that
 * connects to a Unix socket exposed by the video input, reads framed QR payloads, drops repeats
 * within 5 seconds, tries each configured parser in order and fires BodyCam/QrCodeConfigScanned
 * with the result. One instance is created through CreateInstance and later fetched with
 * GetInstance. Starting and stopping change m_QrCodeListenerRunning and the thread id together,
 * and an optional 180-second timer stops the reader with the Timeout reason. When it exits, the
 * listener thread restores the video input settings it changed, skipping some of them while
 * Dispose is shutting down.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.System;
using Ion.Framework.TimerManager;
using Ion.Services.Core.Oled;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Ion.Services.Core.BodyCamService.Common;

namespace Ion.Services.Core.BodyCamService.QrCodeHelper
{
    public class QrCodeHelper : IQrCodeHelper, IDisposable
    {
        /// <summary>
        /// The video input's reported socket id is appended to this prefix to form the abstract
        /// Unix endpoint name.
        /// </summary>
        private const string QRCODE_READER_ADDRESS_PREFIX = "altetix.android.stream.";
        /// <summary>
        /// Each QR frame starts with this 16-bit value; any other value read in its place causes
        /// that frame to be skipped.
        /// </summary>
        private const int QRCODE_START_MARKER = 0xFFFF;
        /// <summary>
        /// Window within which an identical payload is ignored.
        /// </summary>
        private const int QRCODE_DUPLICATE_TIMEOUT = 5; // seconds

        /// <summary>
        /// Guarded by s_LockObject in both GetInstance and CreateInstance.
        /// </summary>
        private static QrCodeHelper s_Instance = null;
        private static readonly object s_LockObject = new object();


        // QR Listener Thread
        private bool m_QrCodeListenerRunning = false;
        /// <summary>
        /// -1 means no listener thread exists; StartQrCodeListenerThread will not create another
        /// while this holds a real id.
        /// </summary>
        private int m_QrCodeListenerThreadId = -1;
        private UnixSocket m_Socket = null;
        /// <summary>
        /// Payload and time of the last accepted QR code, used to suppress duplicates and cleared
        /// when the listener stops.
        /// </summary>
        private byte[] m_LastQrCodeContent = new byte[0];
        private DateTime m_LastQrCodeTime = DateTime.MinValue;
        private IonTimer m_QrCodeScanTimer = null;
        /// <summary>
        /// Seconds, passed to ScheduleTaskInSeconds.
        /// </summary>
        private readonly int m_QrCodeScanTimerInterval = 180;

        //QR Code config
        private readonly List<IQrCodeParser> m_QrCodeParsers = null;


        private IServiceManager m_ServiceManager = null;
        private ILogger m_Logger;
        /// <summary>
        /// Set by Dispose before the reader stops, so the listener's finally block leaves QR
        /// processing and slow capture unchanged.
        /// </summary>
        private bool m_ShutdownInProgress = false;

        private QrCodeHelper(List<IQrCodeParser> parsers)
        {
            m_QrCodeParsers = parsers;
        }

        /// <summary>
        /// Returns null until CreateInstance has run.
        /// </summary>
        public static IQrCodeHelper GetInstance()
        {
            lock (s_LockObject)
            {
                return s_Instance;
            }
        }

        /// <summary>
        /// Creates and initializes the single instance; returns null when one already exists, so
        /// later callers must use GetInstance.
        /// </summary>
        public static QrCodeHelper CreateInstance(List<IQrCodeParser> parsers)
        {
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new QrCodeHelper(parsers);
                    s_Instance.Initialize();
                    return s_Instance;
                }
                return null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The shutdown flag is set first, so a listener thread that ends during the stop leaves
        /// video input processing alone. The OledManager singleton is disposed whether or not the
        /// reader was running.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_ShutdownInProgress = true;
            if (m_QrCodeListenerRunning)
            {
                StopQrCodeReader(QrCodeStopReason.Dispose);
            }
            OledManager.GetInstance().Dispose();
        }

        public bool Initialize()
        {
            // The logger is fetched before the try, so the catch below can use it.
            m_Logger = IonLogger.GetInstance();
            try
            {
                m_ServiceManager = ServiceManager.GetInstance();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONSERVICES, "QrCodeHelper initialization error:", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the first parser, so the list must hold at least one parser. Fires the same scanned
        /// event as a real scan, marked valid, carrying an empty success configuration.
        /// </summary>
        public void GenerateValidQrCodeScanEvent()
        {
            var eventArgs = new EventManagerArgs("BodyCamService");
            eventArgs["config"] = m_QrCodeParsers[0].GenerateEmptySucessfullConfig();
            eventArgs["isValid"] = true;
            EventManager.GetInstance().Fire("BodyCamService", "BodyCam/QrCodeConfigScanned", eventArgs);
        }
        #region QR Code Trigger

        public bool QrCodeReaderStarted
        {
            get { return m_QrCodeListenerRunning; }
        }

        /// <summary>
        /// Only logs a warning if the reader is already running. When requested, the timer calls
        /// QrExpirationModeTimer after 180 seconds. Returns the running flag, which
        /// StartQrCodeListenerThread sets before the thread runs.
        /// </summary>
        public bool StartQrCodeReader(bool stopAfterTimerExpiration)
        {
            if (!m_QrCodeListenerRunning)
            {
                StartQrCodeListenerThread();
                if (stopAfterTimerExpiration)
                {
                    m_QrCodeScanTimer = new IonTimer("Qr code scan timer");
                    m_QrCodeScanTimer.ExpirationCallback += QrExpirationModeTimer;
                    m_QrCodeScanTimer.ScheduleTaskInSeconds(m_QrCodeScanTimerInterval);
                }
                var eventArgs = new EventManagerArgs("BodyCamService");
                EventManager.GetInstance().Fire("BodyCamService", "BodyCam/QrCodeReaderStarted", eventArgs);
            }
            else
            {
                m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                     "Tried to start the QR Code Mode, but it was already started.");
            }

            return m_QrCodeListenerRunning;
        }

        /// <summary>
        /// Returns true when the reader ends up stopped, including when it was not running; the
        /// stopped event with its reason fires only if the reader was running.
        /// </summary>
        public bool StopQrCodeReader(QrCodeStopReason reason)
        {
            if (m_QrCodeListenerRunning)
            {
                StopQrCodeListenerThread();
                // Detaching the callback before cancelling keeps a late expiry from re-entering
                // StopQrCodeReader.
                if (m_QrCodeScanTimer != null)
                {
                    m_QrCodeScanTimer.ExpirationCallback -= QrExpirationModeTimer;
                    m_QrCodeScanTimer.CancelTimer();
                    m_QrCodeScanTimer = null;
                }
                var eventArgs = new EventManagerArgs("BodyCamService");
                eventArgs["reason"] = reason;
                EventManager.GetInstance().Fire("BodyCamService", "BodyCam/QrCodeReaderStopped", eventArgs);
            }
            return !m_QrCodeListenerRunning;
        }

        #endregion QR Code Trigger
        #region QR Code Trigger Expiration timer


        /// <summary>
        /// Runs when the timer expires and stops the reader with Timeout; the stop path then
        /// cancels and clears this same timer.
        /// </summary>
        private void QrExpirationModeTimer(Object context, TimerEventArgs arg)
        {
            m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.DEBUG, "Expiration timer function achieved");
            StopQrCodeReader(QrCodeStopReason.Timeout);
        }


        /// <summary>
        /// Null unless the reader is running and was started with the expiry timer.
        /// </summary>
        public IonTimer QrCodeScanTimer
        {
            get { return m_QrCodeScanTimer; }
        }

        #endregion QR Code Trigger Expriation timer

        #region QR Code Listener


        private void StartQrCodeListenerThread()
        {
            if (m_QrCodeListenerThreadId == -1)
            {
                // The flag is set before the thread is created, so the thread's while loop does
                // not exit immediately.
                m_QrCodeListenerRunning = true;
                m_QrCodeListenerThreadId = ThreadManager.GetInstance().CreateThread(
                    "QrCodeListenerThread", QrCodeListenerThread, true, null);
            }
            else
            {
                m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                     "Tried to start the Qr code listener thread, but it was already started previously");
            }
        }

        private void StopQrCodeListenerThread()
        {
            if (m_QrCodeListenerThreadId != -1)
            {
                // Clearing the flag first lets the loop exit at its next poll timeout; StopThread
                // then waits with a 5000 limit.
                m_QrCodeListenerRunning = false;
                ThreadManager.GetInstance().StopThread(m_QrCodeListenerThreadId, 5000);
                m_QrCodeListenerThreadId = -1;

                try
                {
                    // Closing the socket can interrupt a poll or receive in the thread, which the
                    // loop absorbs as ObjectDisposedException; any failure while closing is
                    // logged.
                    m_Socket.Close();
                    m_Socket = null;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.IONFRAMEWORK, TraceLevel.WARNING,
                                     "StopQrCodeListenerThread exception when closing socket " + ex);
                }

                // Clearing the last payload means the first code of the next session is never
                // treated as a duplicate.
                m_LastQrCodeContent = new byte[0];
                m_LastQrCodeTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Thread body; every video input call targets videoinput_1:0. Settings changed here are
        /// undone in the finally block, whether the loop ends through a stop or through an
        /// exception.
        /// </summary>
        private void QrCodeListenerThread()
        {
            IBaseVideoInputManager videoInput =
                        m_ServiceManager.GetService("VideoInputManagerService")
                                    as IBaseVideoInputManager;
            ICommonVideoInputIveMarking iveMarking = null;
            ICommonVideoSensor vs = null;

            try
            {
                if (videoInput != null)
                {
                    //Disable Immeprivaren QR Code handling
                    iveMarking = videoInput.GetIveMarking("videoinput_1:0");
                    if (iveMarking != null)
                    {
                        try
                        {
                            // Turns off the iveMarking Enabled property and pushes only that
                            // property to the destination; the finally block turns it back on.
                            iveMarking.Enabled = false;
                            iveMarking.SetConfigToDestination(new PropertyNameList("Enabled"));
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                "QrCodeListenerThread exception when disabing Immeprivaren QRCodes " + ex);
                        }
                    }

                    //Enable OMX image buffering while scanning
                    vs = videoInput.GetAssociatedSensor("videoinput_1:0");
                    // Slow capture stays on for the scan and is turned off in the finally block,
                    // except during shutdown.
                    if (vs != null)
                        vs.SlowCapture(true);
                }

                //Open OMX QR Code socket.
                videoInput.SetQrCodeProcessing("videoinput_1:0", true);
                string qrCodeReaderID = "";
                // The socket id comes back through the ref argument and is appended to
                // QRCODE_READER_ADDRESS_PREFIX.
                videoInput.GetQrCodeSocketId("videoinput_1:0", ref qrCodeReaderID);
                m_Socket = new UnixSocket();
                AbstractUnixEndPoint endPoint = new AbstractUnixEndPoint(QRCODE_READER_ADDRESS_PREFIX + qrCodeReaderID);
                m_Socket.Connect(endPoint);

                while (m_QrCodeListenerRunning)
                {
                    try
                    {
                        // The 125000 poll timeout limits how long the loop waits before checking
                        // m_QrCodeListenerRunning again.
                        if (m_Socket.Poll(125000, SelectMode.SelectRead))
                        {
                            // The flag may have been cleared during the poll; continue lets the
                            // while test end the loop.
                            if (!m_QrCodeListenerRunning)
                            {
                                continue;
                            }

                            // ignoring potential overflow of 64k'th qrcode
                            if (m_Socket.Receive16() != QRCODE_START_MARKER)
                            {
                                // A frame whose first 16 bits are not the marker is dropped
                                // without its payload being read.
                                continue;
                            }

                            // read data of the qrcode
                            byte[] receivedData = m_Socket.ReceiveArray();

                            // have to compare lastcontent, else on the 5th second we will receive another qrcode and will go forward
                            if (m_LastQrCodeContent.SequenceEqual(receivedData))
                            {
                                // Suppression uses the time of the last accepted copy, not the
                                // last one seen. Example: a code held in view is accepted at t=0,
                                // ignored until 5 s, then accepted again at the first read after 5
                                // s.
                                if ((DateTime.UtcNow - m_LastQrCodeTime).TotalSeconds < QRCODE_DUPLICATE_TIMEOUT)
                                {
                                    //ignore
                                    continue;
                                }
                                // else continue after 5 seconds, is possibly a 2nd qrcode reading
                            }
                            // Only accepted payloads update the duplicate state.
                            m_LastQrCodeContent = receivedData;
                            m_LastQrCodeTime = DateTime.UtcNow;

                            bool isValid = false;
                            IQrCodeConfiguration configuration = null;
                            // Parsers are tried in list order, and the first that returns true
                            // wins. If none does, isValid is false and configuration is whatever
                            // the last parser set, or null when there are no parsers.
                            foreach (var parser in m_QrCodeParsers)
                            {
                                isValid = parser.ParseQrCode(receivedData, out configuration);
                                if (isValid)
                                {
                                    break;
                                }
                            }

                            // Fired for invalid codes too, so listeners see every accepted scan
                            // together with its validity.
                            var eventArgs = new EventManagerArgs("BodyCamService");
                            eventArgs["config"] = configuration;
                            eventArgs["isValid"] = isValid;
                            EventManager.GetInstance().Fire("BodyCamService",
                                "BodyCam/QrCodeConfigScanned", eventArgs);
                        }                        
                    }
                    catch (ObjectDisposedException)
                    {
                        //allow shutdown of thread to be in progress
                    }
                }
            }
            catch (Exception e)
            {
                // Reached for failures outside the per-read handler, such as a failed connect or a
                // non-disposal exception during a read; the loop does not resume.
                m_Logger.Log(TraceModule.IONSERVICES, e);
                // If a stop has already cleared the flag, StopQrCodeListenerThread handles the
                // cleanup and nothing is reset here.
                if (m_QrCodeListenerRunning)
                {
                    // The listener failed on its own, so mark the reader stopped to allow a later start.
                    m_QrCodeListenerRunning = false;
                    m_QrCodeListenerThreadId = -1;
                    if (m_QrCodeScanTimer != null)
                    {
                        m_QrCodeScanTimer.ExpirationCallback -= QrExpirationModeTimer;
                        m_QrCodeScanTimer.CancelTimer();
                        m_QrCodeScanTimer = null;
                    }
                    if (m_Socket != null)
                    {
                        try
                        {
                            m_Socket.Close();
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                "QrCodeListenerThread exception when closing socket " + ex);
                        }
                        m_Socket = null;
                    }
                }
            }
            finally
            {
                // Restores the video input state however the thread ended, but only when the video
                // input service was found.
                if (videoInput != null)
                {
                    // During Dispose, QR processing and slow capture are left as they are.
                    if (!m_ShutdownInProgress)
                    {
                        videoInput.SetQrCodeProcessing("videoinput_1:0", false);
                        if (vs != null)
                        {
                            try
                            {
                                vs.SlowCapture(false);
                            }
                            catch (Exception ex)
                            {
                                m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                    "Disable Slow Capture exception: " + ex);
                            }
                        }
                    }
                    if (iveMarking != null)
                    {
                        try
                        {
                            // IVE marking is re-enabled and persisted even during shutdown; only
                            // pushing it to the destination is skipped then.
                            iveMarking.Enabled = true;
                            iveMarking.Persist(null);
                            if (!m_ShutdownInProgress)
                            {
                                iveMarking.SetConfigToDestination(new PropertyNameList("Enabled"));
                            }
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING,
                                "StopQrCodeReader exception when enabling Immeprivaren QRCodes " + ex);
                        }
                    }
                }
            }
        }

        #endregion

    }
}
