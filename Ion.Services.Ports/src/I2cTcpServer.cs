/*
 * Listens on a TCP port on all IPv4 interfaces and turns each accepted connection into an
 * I2cTcpClient that shares one bus manager. The accept loop runs on a thread taken from the
 * ThreadManager system pool and polls the listening socket so that it notices the stop flag that
 * Dispose sets. Clients live in a dictionary keyed by client id; each client gets a callback that
 * removes its entry, and Dispose disposes whatever entries remain.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Ion.Services.Ports
{
    internal class I2cTcpServer : IDisposable
    {
        private readonly ILogger m_Logger = IonLogger.GetInstance();

        private readonly II2cBusManager m_I2cBusManager;
        /// <summary>
        /// Socket.Poll takes microseconds, so this is 250 ms, the longest the accept loop waits
        /// before it checks the stop flag again.
        /// </summary>
        private static readonly int m_ServerListenTimeout = 250000;
        /// <summary>
        /// Guarded by locking the dictionary itself, both in the accept loop and in the termination
        /// callback.
        /// </summary>
        private readonly Dictionary<int, I2cTcpClient> m_Clients = new Dictionary<int, I2cTcpClient>();

        private bool m_EndServerThread = false;
        private int m_ServerThreadId = -1;
        private Socket m_ServerListeningSocket = null;

        private I2cTcpClient.TerminatedCallback m_ClientTerminatedCb = null;

        public I2cTcpServer(II2cBusManager busManager, UInt16 tcpPort)
        {
            this.m_I2cBusManager = busManager;

            m_ClientTerminatedCb = ClientTerminatedCallback;

            // A startup failure is only logged and the constructor does not throw, so a caller
            // cannot tell from construction whether the port is listening.
            if (StartServer(tcpPort))
                m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.INFO, "I2cTcpServer created successfully");
            else
                m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.WARNING, "I2cTcpServer ERROR");
        }

        ~I2cTcpServer()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // The flag is set before the thread is stopped so the accept loop can exit at its next
            // poll, within about 250 ms; StopThread is given 5000 as its limit.
            this.m_EndServerThread = true;
            ThreadManager.GetInstance().StopThread(this.m_ServerThreadId, 5000);

            if (this.m_ServerListeningSocket != null)
            {
                this.m_ServerListeningSocket.Close();
                this.m_ServerListeningSocket = null;
            }

            // Copying the entries to a list first means the dictionary is not being enumerated if
            // a client's disposal removes its own entry.
            this.m_Clients.Select(c => c.Value).ToList().ForEach(c => c.Dispose());
            this.m_Clients.Clear();
        }

        private void ClientTerminatedCallback(int clientId)
        {
            lock (this.m_Clients)
            {
                this.m_Clients.Remove(clientId);

                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.INFO,
                    "I2cTcpServer: Client #{0} terminated.", clientId);
            }
        }

        private bool StartServer(UInt16 tcpPort)
        {
            try
            {
                this.m_ServerListeningSocket = new System.Net.Sockets.Socket(
                    System.Net.Sockets.AddressFamily.InterNetwork,
                    System.Net.Sockets.SocketType.Stream,
                    System.Net.Sockets.ProtocolType.Tcp);

                this.m_ServerListeningSocket.Bind(new IPEndPoint(IPAddress.Any, tcpPort));
                // Requests a backlog of one pending connection.
                this.m_ServerListeningSocket.Listen(1);
            }
            catch (Exception ex)
            {
                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.WARNING, "I2cTcpServer: StartServer Exception:" + ex);

                if (this.m_ServerListeningSocket != null)
                {
                    this.m_ServerListeningSocket.Close();
                    this.m_ServerListeningSocket = null;
                }

                return false;
            }

            int poolId = ThreadManager.GetInstance().SystemThreadPoolId;
            // The listening socket is passed to the thread as its start argument and reaches
            // ServerThread as obj.
            this.m_ServerThreadId = ThreadManager.GetInstance().GetPoolThread(poolId,
                "I2cBusTcp@" + tcpPort.ToString(), new System.Threading.ParameterizedThreadStart(this.ServerThread), false);

            if (-1 == this.m_ServerThreadId)
            {
                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.ERROR,
                    "I2cTcpServer::StartServer - Failed to get a thread from the pool (using tcpPort={0})", tcpPort);
                return false;
            }

            this.m_EndServerThread = false;
            return ThreadManager.GetInstance().StartThread(this.m_ServerThreadId, this.m_ServerListeningSocket);
        }

        private void ServerThread(object obj)
        {
            var server = (obj as Socket);
            try
            {
                while (!this.m_EndServerThread)
                {
                    Socket clientSocket = null;
                    // True on a listening socket means a connection is pending, so Accept does not
                    // wait; on a timeout the loop just checks the stop flag again.
                    if (server.Poll(m_ServerListenTimeout, SelectMode.SelectRead))
                    {
                        try
                        {
                            clientSocket = server.Accept();
                        }
                        catch (Exception ex)
                        {
                            this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.INFO,
                                "I2cTcpServer: I2c Bus communication with client was interrupted. " + ex);

                            if (clientSocket != null)
                            {
                                clientSocket.Close();
                                clientSocket = null;
                            }
                            // An accept failure is logged and skipped, and the loop keeps serving.
                            continue;
                        }

                        if (clientSocket != null)
                        {
                            lock (this.m_Clients)
                            {
                                // The client is created under the lock, so a client that
                                // terminates at once cannot run its removal before its id has been
                                // added.
                                var client = new I2cTcpClient(clientSocket, this.m_I2cBusManager, this.m_ClientTerminatedCb);
                                this.m_Clients.Add(client.Id, client);

                                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.INFO,
                                    "I2cTcpServer: Created client {0}", client.Id);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends the accept loop; clients already created are not
                // disposed here.
                this.m_Logger.Log(TraceModule.COMMUNICATION, ex);
            }
            finally
            {
                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.INFO,
                    "I2cTcpServer: Stopping Server thread <{0}>.", System.Threading.Thread.CurrentThread.Name);
            }
        }
    }
}
