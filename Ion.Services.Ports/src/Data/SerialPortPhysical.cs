/*
 * Drives one physical serial port. Start resolves the port name (from the board's serial path when
 * only an unmanaged id is set), applies the line settings to a System.IO.Ports.SerialPort, sets
 * the RS-232/422/485 interface and Tx/Rx direction on a native controller, opens the port and
 * starts a background reader. The reader passes each received chunk to NewSerialPortData. SendData
 * writes on the caller's thread and, in Rs485_2 mode, switches the line direction around each
 * write. Stop ends the reader, closes the port and frees the native controller; writes and State
 * lock the driver object, while the reader takes a separate lock.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

using Ion.Services.Ports.Serial;


namespace Ion.Services.Ports.Data
{
	public class SerialPortPhysical : ISerialPortPhysical
	{

		#region Private Member Variables
		/// <summary>
		/// A value of -1 turns off both the board serial path lookup and the native controller in
		/// Start.
		/// </summary>
		private readonly int m_UnmanagedId = -1;
	    /// <summary>
	    /// Read once in the constructor; SendData skips its post-write wait when this is EODM.
	    /// </summary>
	    private readonly BoardInfoBoardType m_BoardType;
		/// <summary>
		/// Handle from LibWrap.SerialPortCtrlCreateInstance; while it is IntPtr.Zero, every native
		/// mode call is skipped. Start frees it on failure and Stop frees it always.
		/// </summary>
		private IntPtr m_pSerialPortCtrl = IntPtr.Zero;
		private string m_PortName = String.Empty;
		/// <summary>
		/// Checked at the top of each reader pass; set by Stop and StopProcessing, cleared by Start
		/// before a reader runs or is reused.
		/// </summary>
		private bool m_ExitSerialThread = false;
        private bool m_logActive = false;
		private readonly ILogger m_Logger = IonLogger.GetInstance();
		/// <summary>
		/// ThreadManager id of the reader, -1 when none; Stop uses it to stop the thread, then
		/// resets it.
		/// </summary>
		private int m_SerialRxThreadId = -1;
	    /// <summary>
	    /// Held by the reader around each Read and callback; SendData does not take it, so a write
	    /// does not wait for a pending read.
	    /// </summary>
	    private readonly Object m_ReadLock = new Object();
	    /// <summary>
	    /// Created with count zero and maximum one, so WaitOne in SendData blocks for the full
	    /// computed timeout unless the semaphore is released.
	    /// </summary>
	    private readonly Semaphore m_WaitSem = new Semaphore(0, 1);
	    /// <summary>
	    /// Set by Start when it creates the reader and cleared by the reader as it exits; it keeps
	    /// Start from creating a second reader.
	    /// </summary>
	    private bool m_TreadRunning = false;
	    private readonly System.IO.Ports.SerialPort m_SerialPortDriver = new System.IO.Ports.SerialPort();
		#endregion

		#region Public Member Variables
		public event SerialPortPhysicalOnNewDataCallback NewSerialPortData = null;

        /// <summary>
        /// Reports open only when the driver is open; in emulator mode the driver is never opened,
        /// so this stays closed.
        /// </summary>
        public SerialPortState State
        {
            get
            {
                lock (m_SerialPortDriver)
                {
                    return m_SerialPortDriver.IsOpen ? SerialPortState.open : SerialPortState.closed;
                }
            }
        }

        public bool LogActive
        {
            get { return m_logActive; }
            set { m_logActive = value; }
        }

        public String PortName
		{
			get
			{
				return m_PortName;
			}
			// Outside the emulator the value must match a system port name, ignoring case, and the
			// system's spelling is stored, e.g. "com3" becomes "COM3"; no match throws and leaves
			// the old name in place.
			set
			{
				bool found = false;

				if (ConfigurationSettings.GetInstance().IsEmulator)
				{
					m_PortName = value;
					return;
				}

				string[] names = System.IO.Ports.SerialPort.GetPortNames();

				if (names != null)
				{
					foreach (string name in names)
					{
						if (String.Compare(name, value, true) == 0)
						{
							m_PortName = name;
							found = true;
							break;
						}
					}
				}

				if (!found)
				{
					throw new Exception(String.Format("Serial port not found {0}", value));
				}
			}
		}

		public String Mode { get; set; }

		public Int32 BaudRate { get; set; }

		public Int32 DataBits { get; set; }

		public String StopBits { get; set; }

		public String Parity { get; set; }

		/// <summary>
		/// Always reports None and ignores assignment, so ExtractHandshake yields Handshake.None
		/// for every port.
		/// </summary>
		public String Handshake
		{
			get
			{
				return HandshakeSupportedValues.None;
			}
			set
			{
			}
		}

		public Int32 ReadTimeout { get; set; }

		public Int32 WriteTimeout { get; set; }
		#endregion

		#region Constructor
		/// <summary>
		/// The id feeds the board path lookup and the native mode calls; the board type is queried
		/// once here.
		/// </summary>
		public SerialPortPhysical(Int32 unmanagedId)
		{
			m_UnmanagedId = unmanagedId;
		    m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.DepreciatedCoreUnmanagedPortId);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Only raises the exit flag: the reader leaves its loop after its current Read returns or
		/// times out, and the port stays open.
		/// </summary>
		public void StopProcessing()
		{
			m_ExitSerialThread = true;
		}

		/// <summary>
		/// Returns false at once for an already open port. Failures set status to false instead of
		/// returning, and later steps test status before acting. The result is true when the
		/// settings were applied and, outside the emulator, the port opened.
		/// </summary>
		public Boolean Start()
		{
			Boolean status = true;

			if (m_SerialPortDriver.IsOpen)
			{
				return false;
			}

			//Portname is not initialized, Let us try with UmanagedId for CFPortsModel
			if (String.IsNullOrEmpty(m_PortName) && -1 != m_UnmanagedId)
			{
				// The board's serial path for this id is matched exactly, case included, against
				// the system port names, unlike the case-insensitive PortName setter.
				BoardInfoBoardCpuInfo boardInfo = BoardInfoWrapper.GetLocalCpuId();

				BoardInfoShortString serialPath = new BoardInfoShortString();
				if (!BoardInfoWrapper.GetSerialPortPath(boardInfo, (uint) m_UnmanagedId, ref serialPath))
				{
					m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to get serial path (BoardId: {0}, SerialId: {1})", boardInfo.BoardId, m_UnmanagedId);
					status = false;
				}

			    try
			    {
			        string[] portNames = System.IO.Ports.SerialPort.GetPortNames();

			        var setPortName = String.Empty;

			        if (portNames != null)
			        {
			            foreach (var port in portNames)
			            {
			                if (port.Equals((string) serialPath))
			                {
			                    setPortName = port;
			                    break;
			                }
			            }
			        }

			        // When the path lookup fails or the path is not among the system ports, status
			        // is false and m_PortName stays empty.
			        if (String.IsNullOrEmpty(setPortName))
			        {
			            m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Serial path {0} not present {1}", serialPath, String.Join(" ", portNames));

			            status = false;
			        }
			        else
			        {
			            m_PortName = setPortName;
			        }
			    }
			    catch (Exception e)
			    {
			        m_Logger.Log(TraceModule.SERIAL, e);

			        status = false;
			    }
			}

			if (status)
			{
				// Created only once and only when an unmanaged id is set; an existing handle is
				// reused.
				if (IntPtr.Zero == m_pSerialPortCtrl && -1 != m_UnmanagedId)
				{
				    m_pSerialPortCtrl = LibWrap.SerialPortCtrlCreateInstance();
				}
			}

			// Catches both an unset name with id -1 and a failed path lookup above.
			if (String.IsNullOrEmpty(m_PortName))
			{
				m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Serial port not set");
				status = false;
			}

			if (status)
			{
				try
				{
					m_SerialPortDriver.PortName = m_PortName;
					m_SerialPortDriver.BaudRate = BaudRate;
					m_SerialPortDriver.DataBits = DataBits;
					m_SerialPortDriver.StopBits = ExtractStopBits();
					m_SerialPortDriver.Parity = ExtractParity();
					m_SerialPortDriver.Handshake = ExtractHandshake();
					m_SerialPortDriver.ReadTimeout = ReadTimeout;
					m_SerialPortDriver.WriteTimeout = WriteTimeout;


					SerialPortMode serialMode;
					SerialPortTxRxMode serialModeTxRx = SerialPortTxRxMode.ENABLE_TX | SerialPortTxRxMode.ENABLE_RX;

					// Rs232 and Rs422 map as named, ignoring case; any other value, including a
					// null Mode (String.Compare gives nonzero), selects RS485 with Tx and Rx
					// enabled, and Rs485_2 selects RS485 with Tx disabled.
					if (String.Compare(Mode, ModeSupportedValues.Rs232, true) == 0)
					{
						serialMode = SerialPortMode.RS232;
					}
					else if (String.Compare(Mode, ModeSupportedValues.Rs422, true) == 0)
					{
						serialMode = SerialPortMode.RS422;
					}
					else
					{
						serialMode = SerialPortMode.RS485;

						if (String.Compare(Mode, ModeSupportedValues.Rs485_2, true) == 0)
						{
							serialModeTxRx = SerialPortTxRxMode.DISABLE_TX | SerialPortTxRxMode.ENABLE_RX;
						}
					}

					// Both native calls run even if the first fails; either failure keeps the port
					// from opening.
					if (IntPtr.Zero != m_pSerialPortCtrl)
					{
						//set the interface type
						if (0 != LibWrap.SerialPortCtrlSetMode(m_pSerialPortCtrl, (uint) m_UnmanagedId, serialMode))
						{
							m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to set the serial port controller mode.");
							status = false;
						}

						//enable serial port direction for RS-485
						if (0 != LibWrap.SerialPortCtrlSetTxRxMode(m_pSerialPortCtrl, (uint) m_UnmanagedId, serialModeTxRx))
						{
							m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to set the serial port controller Tx/Rx mode.");
							status = false;
						}
					}

					// In the emulator the driver stays closed, so no reader starts, yet Start
					// still logs and reports success.
					if (status && !ConfigurationSettings.GetInstance().IsEmulator)
					{
						m_SerialPortDriver.Open();
					}

				}
				catch(Exception e)
				{
					m_Logger.Log(TraceModule.SERIAL, e);
					status = false;
				}
				finally
				{
					// A failed start frees the native controller, so the next Start creates a
					// fresh one.
					if(!status)
					{
						if (IntPtr.Zero != m_pSerialPortCtrl)
						{
							LibWrap.SerialPortCtrlDeleteInstance(m_pSerialPortCtrl);
							m_pSerialPortCtrl = IntPtr.Zero;
						}
					}
				}
			}

			// When m_TreadRunning is true, Start keeps the existing reader; otherwise it creates a
			// new one.
			if (status && m_SerialPortDriver.IsOpen) //Create Rx thread only if serial driver is open
			{
                if (m_TreadRunning)
                {
                    m_Logger.Log(TraceModule.SERIAL, TraceLevel.WARNING, "Trying to recreate Serial Rx thread when it is running ({0}) {1}", m_SerialRxThreadId, Reflection.StackTrace(10));
                    // The running reader is kept and serves the reopened port.
                    m_ExitSerialThread = false;
                }
                else
                {
                    m_ExitSerialThread = false;

                    m_TreadRunning = true;
                    // The id is kept for Stop; the reader clears m_TreadRunning when its loop
                    // ends.
                    m_SerialRxThreadId = ThreadManager.GetInstance().CreateThread("RxDataOnPort" + PortName, ProcessIncomingSerialData, true, null);
                }
            }

            if (status)
            {
                m_Logger.Log(TraceModule.SERIAL, TraceLevel.INFO, "Started reading on port {0}.", PortName);
            }

            return status;
		}

		/// <summary>
		/// Stops the reader first, waiting up to 5000 ms, then closes the driver, then drives Tx
		/// and Rx low and frees the native controller. Each step is skipped when its resource is
		/// absent, so on a stopped port Stop only logs.
		/// </summary>
		public void Stop()
		{
			m_ExitSerialThread = true;
			if (-1 != m_SerialRxThreadId)
			{
				// set flag to stop the thread and wait for some time
				m_ExitSerialThread = true;
				ThreadManager.GetInstance().StopThread(m_SerialRxThreadId, 5000);
                m_SerialRxThreadId = -1;
			}

            if (m_SerialPortDriver.IsOpen)
			    m_SerialPortDriver.Close();

			if (IntPtr.Zero != m_pSerialPortCtrl)
			{
				// set both Tx/Rx control to low, so that we don't consume (or receive) any data
				// while our port is closed
				SerialPortTxRxMode serialModeTxRx = SerialPortTxRxMode.DISABLE_TX | SerialPortTxRxMode.DISABLE_RX;
				if (0 != LibWrap.SerialPortCtrlSetTxRxMode(m_pSerialPortCtrl, (uint)m_UnmanagedId, serialModeTxRx))
				{
					m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to set the serial port controller Tx/Rx mode.");
				}

				// release the serial port control
				LibWrap.SerialPortCtrlDeleteInstance(m_pSerialPortCtrl);
				m_pSerialPortCtrl = IntPtr.Zero;
			}

			m_Logger.Log(TraceModule.SERIAL, TraceLevel.INFO, "Stopped listening on port {0}.", PortName);
		}

        /// <summary>
        /// Writes the first dataLen bytes of data under the driver lock. While the port is closed
        /// nothing is sent. Any exception, including a write timeout, is logged and not rethrown,
        /// so the caller gets no failure signal.
        /// </summary>
        public void SendData(Byte[] data, UInt32 dataLen)
        {
            try
            {
                lock (m_SerialPortDriver)
                {
                    if (m_SerialPortDriver.IsOpen)
                    {
                        if (String.Compare(Mode, ModeSupportedValues.Rs485_2, true) == 0)
                        {
                            //RS-485 is a half duplex operation
                            //Before we transmit a packet, we need to enable the Tx
                            //After the packet was transmitted, we need to disable the Tx and re-enable the Rx
                            //mode 2 of IonPorts can support only Rx operation and doesn't support Tx

                            //calculate the wait time
                            //baud rate: 9600, 1 start bit, 8 data bits, 1 stop bit, 1 parity bit
                            //-> 1000 milliseconds / 9600 bits per second * 10 bits = 1.0416 milliseconds
                            //for 5 bytes, we need 5.2 (round up the value to 6) milliseconds beore the data is completely transmitted
                            int sendWaitTime = (int) (2 + (double) (1000 * dataLen * 10) / BaudRate);

							//enable the Tx and disable the Rx
							SerialPortTxRxMode serialModeTxRx;
                            if (IntPtr.Zero != m_pSerialPortCtrl)
                            {
                                serialModeTxRx = SerialPortTxRxMode.ENABLE_TX | SerialPortTxRxMode.DISABLE_RX;
                                if (0 != LibWrap.SerialPortCtrlSetTxRxMode(m_pSerialPortCtrl, (uint) m_UnmanagedId, serialModeTxRx))
                                {
                                    m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to set the serial port controller Tx/Rx mode.");
                                }
                            }

                            // The finally block returns the line to receive even when Write
                            // throws.
                            try
                            {
                                m_SerialPortDriver.Write(data, 0, (int) dataLen);
                            }
                            finally
                            {
                            if (IntPtr.Zero != m_pSerialPortCtrl)
                            {
                                //On CC evo box we have native driver supporting RS485.
                                //Write to serial port happens in non-blocking way.
                                //Control then will be check here before Tx is disabled.
                                //Hence adding WaitOne call.
                                if (m_BoardType != BoardInfoBoardType.EODM)
                                {
                                    // Holds Tx on until the bytes have left the line: for 5 bytes
                                    // at 9600 baud, sendWaitTime is 2 + 50000 / 9600 = 7.2, cast
                                    // to 7 ms.
                                    m_WaitSem.WaitOne(sendWaitTime, true);
                                }

								//enable the Rx and disable the Tx, so that we can receive and process
								//the Rx data
								serialModeTxRx = SerialPortTxRxMode.DISABLE_TX | SerialPortTxRxMode.ENABLE_RX;
								if (0 != LibWrap.SerialPortCtrlSetTxRxMode(m_pSerialPortCtrl, (uint) m_UnmanagedId, serialModeTxRx))
								{
									m_Logger.Log(TraceModule.SERIAL, TraceLevel.ERROR, "Failed to set the serial port controller Tx/Rx mode.");
								}

							}
                            }
                        }
                        else
                        {
                             m_SerialPortDriver.Write(data, 0, (int) dataLen);
                        }

                        // Logs one " 0x.." entry per sent byte, e.g. bytes 0A FF become " 0x0a
                        // 0xff".
                        if (m_logActive)
                        {
                            int x;
                            var sb = new StringBuilder();

                            for (x = 0; x < dataLen; x++)
                            {
                                sb.AppendFormat(" 0x{0:x2}", data[x]);
                            }

                            m_Logger.Log(TraceModule.SERIAL, TraceLevel.TRACE, "Sent Message{0} to serial port.", sb.ToString());
                        }
                    }
                }

            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SERIAL, e);
            }
        }
		#endregion

		#region Private Methods
		/// <summary>
		/// Unrecognized values fall back to One; a null StopBits throws here, and Start's catch
		/// turns that into a failed start.
		/// </summary>
		private System.IO.Ports.StopBits ExtractStopBits()
		{
			System.IO.Ports.StopBits stopBitsExtracted;

			if (StopBits.Equals(StopBitsSupportedValues._1))
			{
				stopBitsExtracted = System.IO.Ports.StopBits.One;
			}
			else if (StopBits.Equals(StopBitsSupportedValues._1_5))
			{
				stopBitsExtracted = System.IO.Ports.StopBits.OnePointFive;
			}
			else if (StopBits.Equals(StopBitsSupportedValues._2))
			{
				stopBitsExtracted = System.IO.Ports.StopBits.Two;
			}
			else
			{
				stopBitsExtracted = System.IO.Ports.StopBits.One;
			}

			return stopBitsExtracted;
		}

		/// <summary>
		/// Unrecognized values fall back to None; a null Parity throws, as in ExtractStopBits.
		/// </summary>
		private System.IO.Ports.Parity ExtractParity()
		{
			System.IO.Ports.Parity parityExtracted;
			if (Parity.Equals(ParitySupportedValues.Even))
			{
				parityExtracted = System.IO.Ports.Parity.Even;
			}
			else if (Parity.Equals(ParitySupportedValues.Mark))
			{
				parityExtracted = System.IO.Ports.Parity.Mark;
			}
			else if (Parity.Equals(ParitySupportedValues.None))
			{
				parityExtracted = System.IO.Ports.Parity.None;
			}
			else if (Parity.Equals(ParitySupportedValues.Odd))
			{
				parityExtracted = System.IO.Ports.Parity.Odd;
			}
			else if (Parity.Equals(ParitySupportedValues.Space))
			{
				parityExtracted = System.IO.Ports.Parity.Space;
			}
			else
			{
				parityExtracted = System.IO.Ports.Parity.None;
			}

			return parityExtracted;
		}

		/// <summary>
		/// Both branches give None.
		/// </summary>
		private System.IO.Ports.Handshake ExtractHandshake()
		{
			System.IO.Ports.Handshake handshakeExtracted;

			if (Handshake.Equals(HandshakeSupportedValues.None))
			{
				handshakeExtracted = System.IO.Ports.Handshake.None;
			}
			else
			{
				handshakeExtracted = System.IO.Ports.Handshake.None;
			}

			return handshakeExtracted;
		}
		#endregion

		#region Thread Methods

		/// <summary>
		/// Runs on the ThreadManager thread until the exit flag is set. One 256-byte buffer is
		/// reused for every read, so each handler call gets the same array and must copy the first
		/// dataLen bytes if it keeps them.
		/// </summary>
		private void ProcessIncomingSerialData()
		{
			Byte[] inBuffer = new Byte[256];
			while (!m_ExitSerialThread)
			{
				try
				{
					lock (m_ReadLock)
					{
						// Blocks up to ReadTimeout and returns 1 to 256 bytes, or throws
						// TimeoutException.
						int ret = m_SerialPortDriver.Read(inBuffer, 0, 256);

                        if (m_logActive)
                        {
                            int x;
                            var sb = new StringBuilder();

                            for (x = 0; x < ret; x++)
                            {
                                sb.AppendFormat(" 0x{0:x2}", inBuffer[x]);
                            }

                            m_Logger.Log(TraceModule.SERIAL, TraceLevel.TRACE, "Received bytes{0} from serial port.", sb.ToString());
                        }

						if (NewSerialPortData != null)
						{
							try
							{
								// The handler runs on the reader thread with m_ReadLock held; its
								// exceptions are logged and reading goes on.
								NewSerialPortData(inBuffer, (uint)ret);
							}
							catch (Exception e)
							{
								m_Logger.Log(TraceModule.SERIAL, e);
							}
						}
					}

				}
				catch (TimeoutException)
				{
					//do nothing, we have a TimeOut exception for the Read call if no serial data
					// was received. This is an expected behavior
				}
				catch (Exception e)
				{
                    // Errors are logged only while the port is open; the reader then polls every
                    // 50 ms until the driver is open again, so it resumes after a later Start
                    // reopens the port.
                    if (m_SerialPortDriver.IsOpen) //Exception may occur when the port is stopped suddenly
					    m_Logger.Log(TraceModule.SERIAL, e);

                    while (!m_SerialPortDriver.IsOpen)
                    {
                        Thread.Sleep(50);
                    }
				}
			}
            // Cleared only when the loop exits, which lets a later Start create a new reader.
            m_TreadRunning = false;
        }
		#endregion
    }
}
