/*
 * Bridges one TCP client and a serial port in both directions. Open pairs the session with a
 * socket and subscribes to the port's NewSerialPortToNetData event, whose handler writes serial
 * data to the socket. Start runs a blocking loop that reads the socket and forwards the bytes to
 * the port until Stop, a socket error, a closed peer or a failed send ends it. Close unsubscribes
 * and closes the socket, and m_LockObj keeps that close from overlapping a send.
 */
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Common.Serial;
using System;
using System.Net;
using System.Net.Sockets;

namespace Ion.Services.Ports.Serial
{
    public class SerialPortSession : ISerialPortSession
    {
        private static ILogger s_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Receive chunk size in bytes; larger amounts of incoming data are split over several loop
        /// passes.
        /// </summary>
        private static int MaxReceiveBufferSize = 500;
        /// <summary>
        /// Socket.Poll takes microseconds, so each read wait lasts at most 0.25 s, which bounds how
        /// long Stop takes to end the loop.
        /// </summary>
        private static int ProcessIncomingDataTimeout = 250000;

        /// <summary>
        /// Cleared by DisableSession after a failed send, which ends the receive loop at its next
        /// check.
        /// </summary>
        private bool m_SessionIsActive = true;

        private Object m_LockObj = new Object();

        private IPEndPoint m_RemEp;
        private int m_Tid;
        private Socket m_ClientSocket;

        private ISerialPort m_SerialPort;
        private bool m_ProcessIncomingDataThreadStopped;
        private OnNewDataCallback m_OnNewSerialPortDataCallback;

        internal SerialPortSession(IPEndPoint remEP, int tid)
        {
            m_RemEp = remEP;
            m_Tid = tid;
            // Kept in a field so the same delegate is added in Open and removed in Close.
            m_OnNewSerialPortDataCallback = OnNewSerialPortData;
        }

        /// <summary>
        /// Returns a unique identification string.
        /// </summary>
        public String Id
        {
            get
            {
                // The remote endpoint's address and port.
                return m_RemEp.ToString();
            }
        }

        /// <summary>
        /// Returns a thread specific client ID.
        /// </summary>
        public int Tid
        {
            get
            {
                return m_Tid;
            }
        }

        internal bool Open(ISerialPort serialPort, Socket socket)
        {
            // Closing first drops any earlier socket and port subscription, so reopening does not
            // leave two handlers sending.
            Close();

            m_ClientSocket = socket;
            // Disabling Nagle's algorithm sends each small chunk of serial data at once.
            m_ClientSocket.NoDelay = true; // No buffer case

            m_SerialPort = serialPort;
            m_SerialPort.NewSerialPortToNetData += m_OnNewSerialPortDataCallback;

            return true;
        }

        public void Close()
        {
            // Unsubscribing comes before the socket is closed, so no new serial data is sent to it
            // afterwards.
            if (m_SerialPort != null)
            {
                m_SerialPort.NewSerialPortToNetData -= m_OnNewSerialPortDataCallback;
                m_SerialPort = null;
            }
            // The lock makes closing wait for a send already in progress in OnNewSerialPortData.
            lock (m_LockObj)
            {
                if (m_ClientSocket != null)
                {
                    m_ClientSocket.Close();
                    m_ClientSocket = null;
                }
            }
        }

        public void Start()
        {
            try
            {
                while (!m_ProcessIncomingDataThreadStopped && m_SessionIsActive)
                {
                    byte[] data = new byte[MaxReceiveBufferSize];

                    // Return true if an exception is pending on the socket.
                    if (m_ClientSocket.Poll(0, SelectMode.SelectError))
                    {
                        break;
                    }

                    // Return true if data is available for reading
                    if (m_ClientSocket.Poll(ProcessIncomingDataTimeout, SelectMode.SelectRead))
                    {
                        // A socket reported as readable with no bytes available means the peer has
                        // closed the connection.
                        if (m_ClientSocket.Available == 0)
                        {
                            SerialPortLog(TraceLevel.INFO, "Missing data from client.");
                            break;
                        }

                        int dataCount = m_ClientSocket.Receive(data);

                        if (dataCount > 0)
                        {
                            // Only the received count is forwarded, not the whole buffer.
                            m_SerialPort.SendDataFromNet(data, (uint)dataCount);
                        }
                    }
                }
            }
            catch (SocketException)
            {
                SerialPortLog(TraceLevel.ERROR, "Communication with client was interrupted.");
            }
            finally
            {
                SerialPortLog(TraceLevel.INFO, "Client session stopped.");
            }
        }

        public void Stop()
        {
            // Only sets the flag; Start sees it once its current poll returns.
            m_ProcessIncomingDataThreadStopped = true;
        }

        private void DisableSession()
        {
            SerialPortLog(TraceLevel.ERROR, "Client session has been disabled.");
            m_SessionIsActive = false;
        }

        /// <summary>
        /// Runs on the serial port's event; any failure disables the session, so Start's loop also
        /// ends.
        /// </summary>
        private void OnNewSerialPortData(byte[] data, UInt32 dataLen)
        {
            try
            {
                lock (m_LockObj)
                {
                    if (m_ClientSocket != null) {
                        m_ClientSocket.Send(data, (int)dataLen, SocketFlags.None);
                    }
                }
            }
            catch (SocketException)
            {
                SerialPortLog(TraceLevel.ERROR, "Communication with client was interrupted.");
                DisableSession();
            } 
            catch (Exception ex)
            {
                SerialPortLogEx(ex);
                DisableSession();
            }
        }

        private void SerialPortLog(TraceLevel level, string msgFmt, params object[] msgParams)
        {
            string msg = String.Format(msgFmt, msgParams);
            // Each message is prefixed with the remote endpoint, giving "endpoint: message".
            msg = String.Format("{0}: {1}", m_RemEp, msg);
            s_Logger.Log(TraceModule.TRACE_PORTS, level, msg);
        }

        private void SerialPortLogEx(Exception ex)
        {
            s_Logger.Log(TraceModule.TRACE_PORTS, m_RemEp.ToString(), ex);
        }
    }
}
