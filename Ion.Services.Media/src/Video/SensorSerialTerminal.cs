/*
 * Bridges a serial link to a camera sensor on one video input of a board through native LibWrap
 * calls. SendData packs the caller's bytes into a VariantList and serializes it to an unmanaged
 * stream. It then hands the stream to the native send and releases it. Start takes a thread from
 * the system pool that runs ThreadProc, which polls the native receive call, checks that the reply
 * holds exactly one data-packet variant and raises NewSerialPortData with its bytes. Stop clears
 * the loop flag before stopping the thread, and State reports open for as long as a thread id is
 * held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
    public class SensorSerialTerminal : ISerialPortPhysical
    {
        /// <summary>
        /// Supplies the BoardId and CpuId for both the native send and the native receive call.
        /// </summary>
        private BoardInfoBoardCpuInfo m_BoardInfo;
        /// <summary>
        /// Input index on the board, passed with the board ids on every native call to address the
        /// sensor.
        /// </summary>
        private readonly int m_BoardInput;
        /// <summary>
        /// Loop condition of ThreadProc. Start sets it before starting the thread so the first
        /// check does not end the loop, and Stop clears it before stopping the thread.
        /// </summary>
        private bool m_ThreadRunning = false;
        /// <summary>
        /// Pool thread id, or -1 when no receive thread is held; State reads it, so a failed Start
        /// leaves the port closed.
        /// </summary>
        private int m_RxThreadId = -1;

        public SensorSerialTerminal(BoardInfoBoardCpuInfo boardInfo, int BoardInput)
        {
            m_BoardInfo = boardInfo;
            m_BoardInput = BoardInput;
        }

        public SerialPortState State
        {
            get
            {
                if (-1 != m_RxThreadId)
                    return SerialPortState.open;
                else
                    return SerialPortState.closed;
            }
        }

        public bool Start()
        {
            bool result = true;

            Ion.Framework.Helpers.IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
            // GetPoolThread returns -1 when no thread is available; in that case nothing is
            // started and Start returns false.
            m_RxThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "Sensor Serial Rx", ThreadProc);

            if (-1 != m_RxThreadId)
            {
                m_ThreadRunning = true;
                threadManager.StartThread(m_RxThreadId);
            }
            else
            {
                result = false;
            }

            return result;
        }

        public void Stop()
        {
            if (m_RxThreadId != -1)
            {
                m_ThreadRunning = false;
                // The id is reset to -1 after StopThread returns, so State then reports closed and
                // a second Stop does nothing.
                ThreadManager.GetInstance().StopThread(m_RxThreadId, 5000);
                m_RxThreadId = -1;
            }
        }

        public void SendData(byte[] data, uint dataLen)
        {
            VariantList vars = new VariantList();

            if (LogActive)
            {
                StringBuilder sb = new StringBuilder("SensorSerialTerminal.SendData");
                // Logs the first dataLen bytes, each as " x" and two hex digits, so bytes 0x81
                // 0x01 give "SensorSerialTerminal.SendData x81 x01". dataLen must not exceed
                // data.Length here.
                for (int i = 0; i < dataLen; i++)
                {
                    sb.AppendFormat(" x{0:X2}", data[i]);
                }
                IonLogger.GetInstance().Log(TraceModule.TraceModuleSerialPort, TraceLevel.TraceLevelVerbose, sb.ToString());
            }

            // The byte count and the fixed tag 28 go into the list with the data, and the list is
            // then serialized to an unmanaged stream for the native call.
            vars.Insert(data, dataLen, 28u);
            IntPtr pStream;
            vars.SerializeToUnmanaged(out pStream);
            LibWrap.VideoInputManagerSendSerialToSensor(m_BoardInfo.BoardId, m_BoardInfo.CpuId, m_BoardInput, pStream);
            // The stream is released as soon as the native send call returns.
            VariantList.VariantListReleaseStream(pStream);
        }


		#region Events

		public event SerialPortPhysicalOnNewDataCallback NewSerialPortData;
		#endregion

        #region ISerialPortPhysical Members

        /// <summary>
        /// Gates the verbose hex dumps in SendData and ThreadProc, and is read on each pass, so it
        /// can be changed while the receive thread runs.
        /// </summary>
        public bool LogActive
        {
            get;
            set;
        }

        public string PortName
        {
            get;
            set;
        }

        public string Mode
        {
            get;
            set;
        }

        public int BaudRate
        {
            get;
            set;
        }

        public int DataBits
        {
            get;
            set;
        }

        public string StopBits
        {
            get;
            set;
        }

        public string Parity
        {
            get;
            set;
        }

        public string Handshake
        {
            get;
            set;
        }

        public int ReadTimeout
        {
            get;
            set;
        }
        
        public int WriteTimeout
        {
            get;
            set;
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Runs on the pool thread until m_ThreadRunning is cleared. Each pass asks the native
        /// layer for buffered sensor bytes and either dispatches them or sleeps for 125 ms.
        /// </summary>
        private void ThreadProc()
        {
            ILogger logMe = IonLogger.GetInstance();
            while (m_ThreadRunning)
            {
                try
                {
                    VariantList vars = new VariantList();
                    IntPtr pStream = IntPtr.Zero;
                    // A zero return means a stream was produced, and any other value means nothing
                    // was buffered.
                    int ret = LibWrap.VideoInputManagerGetSensorSerial(m_BoardInfo.BoardId, m_BoardInfo.CpuId, m_BoardInput, ref pStream);

                    if (0 == ret)
                    {
                        if (IntPtr.Zero != pStream)
                        {
                            // The reply is accepted only when it holds exactly one variant of the
                            // data-packet type. Every other shape is logged as an error and
                            // dropped.
                            vars.DeserializeFromUnmanaged(pStream);

                            // We only expect to get one variant.
                            if (vars.Count == 1)
                            {
                                // Verify that it is the correct type.
                                if (vars[0].VariantType == VariantEnum.VARIANTENUM_DATA_PKT)
                                {
                                    if (LogActive)
                                    {
                                        StringBuilder sb = new StringBuilder("SensorSerialTerminal.ThreadProc");
                                        // The dump walks the variant's Size, while the event below
                                        // passes the full length of Data.
                                        for (int i = 0; i < vars[0].Size; i++)
                                        {
                                            sb.AppendFormat(" x{0:X2}", vars[0].Data[i]);
                                        }
                                        sb.AppendLine();
                                        IonLogger.GetInstance().Log(TraceModule.TraceModuleSerialPort, TraceLevel.TraceLevelVerbose, sb.ToString());
                                    }


                                    if (null != NewSerialPortData)
                                    {
                                        try
                                        {
                                            // Subscriber exceptions are caught and logged here so
                                            // a failing handler does not end the receive loop.
                                            NewSerialPortData(vars[0].Data, (uint)vars[0].Data.Length);
                                        }
                                        catch (Exception ex)
                                        {
                                            logMe.Log(TraceModule.TraceModuleSerialPort, "NewSerialPortData exception", ex);
                                        }
                                    }
                                }
                                else
                                {
                                    logMe.Log(TraceModule.TraceModuleSerialPort, TraceLevel.TraceLevelError, "Invalid Variant Type {0}", vars[0].VariantType);
                                }
                            }
                            else
                            {
                                logMe.Log(TraceModule.TraceModuleSerialPort, TraceLevel.TraceLevelError, "Invalid Variant count List {0}", vars.Count);
                            }
                        }
                        else
                        {
                            logMe.Log(TraceModule.TraceModuleSerialPort, TraceLevel.TraceLevelError, "ptr null");
                        }
                    }
                    else
                    {
                        // not an error. GetSerial returns non-zero when there is no data buffered.
                        System.Threading.Thread.Sleep(125);         // no need to spin on not having data.
                    }

                    // Releases the stream on every pass that received one, including replies
                    // rejected above, before the next poll.
                    if (IntPtr.Zero != pStream)
                    {
                        VariantList.VariantListReleaseStream(pStream);
                        pStream = IntPtr.Zero;
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is logged and the loop continues with the next poll.
                    logMe.Log(TraceModule.TraceModuleSerialPort, ex);
                }
            }
        }

        #endregion
    }
}
