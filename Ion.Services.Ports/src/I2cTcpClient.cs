/*
 * Serves one accepted TCP connection on a pooled ThreadManager thread. The thread polls the
 * socket, passes each received chunk to an I2cTcpParser, runs every complete message through an
 * I2cTcpExecutioner against the bus manager, and sends back the serialized answer. Dispose raises
 * the stop flag and asks the thread manager to stop the thread. When the thread ends, the stop
 * handler logs how it ended and passes the thread id to the owner's callback. The client thread
 * closes the socket itself on every exit path.
 */
using System;
using System.Threading;

using Ion.Framework.Helpers;
using Ion.Framework.Logging;

using System.Net;
using System.Net.Sockets;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports
{
    internal class I2cTcpClient : IDisposable
    {
        #region Constants

        // 1s
        static private int m_ClientRxTimeout = 1000 * 1000;
        /// <summary>
        /// Upper bound for one Receive call. Longer input arrives over several iterations, and the
        /// single parser created per connection is given each chunk in turn.
        /// </summary>
        static private int m_MaxRxBufferSize = 100;

        #endregion

        #region Locals

        private ILogger                                 m_Logger = null;

        private II2cBusManager                          m_BusManager = null;

        /// <summary>
        /// Set by Dispose and read both by the client loop and by the stop handler, which uses it
        /// to tell a requested exit from an unsolicited one.
        /// </summary>
        private bool                                    m_EndClientThread = false;

        /// <summary>
        /// Thread id from the ThreadManager. It is also the client Id that the terminated callback
        /// receives.
        /// </summary>
        private int                                     m_ClientThreadId;

        private string                                  m_Name;

        /// <summary>
        /// Callback method to signal the containing object that this instance has exited.
        /// </summary>
        private TerminatedCallback                      m_TerminatedCb;
        public delegate void TerminatedCallback(int clientId);

        #endregion

        public int Id { get { return m_ClientThreadId; } }

        /// <summary>
        /// Gets the pool thread before building m_Name, so the name can include Id. The socket goes
        /// to the thread as its start argument. If the thread cannot be started, only a warning is
        /// logged.
        /// </summary>
        public I2cTcpClient(Socket clientSocket, II2cBusManager busManager, TerminatedCallback cb)
        {
            // The remote endpoint is cast to IPEndPoint, and its address and port name both the
            // thread and this client.
            IPEndPoint ep = clientSocket.RemoteEndPoint as IPEndPoint;
                    
            m_Logger = IonLogger.GetInstance();
            m_BusManager = busManager;
            m_TerminatedCb = cb;

            var stopHandler = new ThreadManagerStopHandler(ClientThreadStopHandler);
            var _poolId = ThreadManager.GetInstance().SystemThreadPoolId;

            // start thread identified as I2cClientTcp_<remoteip:port>
            m_ClientThreadId =
                ThreadManager.GetInstance().GetPoolThread(_poolId, $"I2cClientTcp_{ep.Address.ToString()}:{ep.Port}",
                new ParameterizedThreadStart(ClientThread), false, stopHandler);
            m_Name = string.Format($"I2cTcpClient#{Id} {ep.Address.ToString()}:{ep.Port}");

            m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Starting", m_Name);

            m_EndClientThread = false;
            if (!ThreadManager.GetInstance().StartThread(m_ClientThreadId, new object[] { clientSocket }))
            {
                m_Logger.Log(TraceModule.Default, TraceLevel.Warning, "{0} Unable to start Thread", m_Name);
            }
        }

        /// <summary>
        /// The finalizer calls Dispose, so an abandoned client still raises the stop flag and
        /// requests a thread stop.
        /// </summary>
        ~I2cTcpClient()
        {
            Dispose();
        }

        /// <summary>
        /// A readable poll result with no available bytes is the usual sign that the peer closed
        /// the connection, and it ends the loop. Every parsed command produces exactly one answer,
        /// which is sent before the next command is read.
        /// </summary>
        private void ClientThread(object obj)
        {
            Socket clientSocket = obj as Socket; ;
            try
            {
                var parser = new I2cTcpParser();
                var executioner = new I2cTcpExecutioner(m_Name, m_BusManager);

                // Main Client loop
                while (!m_EndClientThread)
                {
                    // A fresh buffer for each iteration; only the first length bytes are passed to
                    // the parser.
                    byte[] rxBuffer = new byte[m_MaxRxBufferSize];
                    // Wait for Client sending some data
                    if (clientSocket.Poll(m_ClientRxTimeout, SelectMode.SelectRead))
                    {
                        // Connection has been closed
                        if (clientSocket.Available == 0)
                            break;
                        else
                        {
                            // Read available incoming data
                            int length = clientSocket.Receive(rxBuffer, 0, m_MaxRxBufferSize, SocketFlags.None);

                            // Loop on commands parser
                            parser.Deserialize(rxBuffer, length);
                            I2cTcpMessage command;
                            while ((command = parser.GetDeserializedMessage()) != null)
                            {
                                I2cTcpMessage answer;

                                // Execute and produce answer
                                executioner.Execute(command, out answer);

                                // Send serialized answer to endpoint
                                var txBuff = parser.Serialize(answer);
                                // Send returns the number of bytes sent. A short count is only
                                // logged with the answer's sequence number; the loop continues.
                                if (clientSocket.Send(txBuff) != txBuff.Length)
                                {
                                    m_Logger.Log(TraceModule.Default, TraceLevel.Warning, "{0} Error transmitting answer (SEQ:{1})", m_Name, answer.Sequence);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the socket, parser or executioner end the thread. The finally
                // block still closes the socket.
                m_Logger.Log(TraceModule.Default, ex);
            }
            finally
            {
                clientSocket.Close();
            }
        }

        /// <summary>
        /// The thread manager calls this when the thread ends. It classifies the exit as an
        /// exception, an unsolicited exit with the flag unset, or a graceful one, and notifies the
        /// owner with the thread id. It always returns true.
        /// </summary>
        private bool ClientThreadStopHandler(int threadId, Exception e)
        {
            if (e != null)
            {
                m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Client thread exited with exception {1}", m_Name, e);
            }
            else if (!m_EndClientThread)
            {
                m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Client thread exited unsolicitedly", m_Name);
            }
            else
            {
                m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Client thread exited gracefully", m_Name);
            }

            if (null != m_TerminatedCb)
            {
                m_TerminatedCb(threadId);
            }

            return true;
        }

        #region IDisposable interface implementation

        /// <summary>
        /// Raises the stop flag before calling StopThread, with a timeout argument of 5000, so the
        /// loop can leave on its next poll.
        /// </summary>
        public void Dispose()
        {
            m_EndClientThread = true;
            ThreadManager.GetInstance().StopThread(m_ClientThreadId, 5000);
            return;
        }

        #endregion
    }
}
