// Stand-in for the embedded web-server library: a listener on one address and port, plain or TLS.
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace HttpServer
{
    /// <summary>
    /// Accepts the connections of one address and port and gives each a thread of its own; with a
    /// certificate the connections are HTTPS.
    /// </summary>
    public class HttpListener
    {
        private const int c_HandshakeTimeout = 10000;

        private readonly IPAddress m_Address;
        private readonly int m_Port;
        private readonly X509Certificate m_Certificate;
        private Socket m_Socket;
        private HttpServer m_Server;
        private volatile bool m_Stopping;

        public HttpListener(IPAddress address, int port)
            : this(address, port, null)
        {
        }

        public HttpListener(IPAddress address, int port, X509Certificate certificate)
        {
            m_Address = address ?? IPAddress.Any;
            m_Port = port;
            m_Certificate = certificate;
        }

        /// <summary>
        /// The port listened on; once started, the one bound (for a listener given port 0).
        /// </summary>
        public int ListeningPort
        {
            get
            {
                Socket socket = m_Socket;
                return socket != null ? ((IPEndPoint)socket.LocalEndPoint).Port : m_Port;
            }
        }

        internal IPAddress Address
        {
            get { return m_Address; }
        }

        internal X509Certificate Certificate
        {
            get { return m_Certificate; }
        }

        /// <summary>
        /// Whether connections from other machines are taken; those from this machine always are.
        /// </summary>
        internal bool ExternalConnection { get; set; } = true;

        internal bool IsListening
        {
            get { return m_Socket != null && !m_Stopping; }
        }

        internal void Start(HttpServer server, int backLog)
        {
            m_Server = server;
            Socket socket = new Socket(m_Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Bind(new IPEndPoint(m_Address, m_Port));
                socket.Listen(backLog);
            }
            catch
            {
                socket.Close();
                throw;
            }

            m_Stopping = false;
            m_Socket = socket;
            Thread thread = new Thread(AcceptConnections) { IsBackground = true, Name = "HttpListener:" + ListeningPort };
            thread.Start(socket);
        }

        internal void Stop()
        {
            m_Stopping = true;
            Socket socket = m_Socket;
            m_Socket = null;
            if (socket != null)
            {
                socket.Close();
            }
        }

        private void AcceptConnections(object state)
        {
            Socket socket = (Socket)state;
            int port = ((IPEndPoint)socket.LocalEndPoint).Port;
            while (true)
            {
                Socket client;
                try
                {
                    client = socket.Accept();
                }
                catch (Exception e)
                {
                    if (!m_Stopping && m_Socket == socket)
                    {
                        m_Server.RaiseDiagnostic(port, HttpServerDiagnosticCode.AcceptFailed, e);
                    }
                    return;
                }

                IPAddress remote = ((IPEndPoint)client.RemoteEndPoint).Address;
                if (!ExternalConnection && !IPAddress.IsLoopback(remote))
                {
                    client.Close();
                    continue;
                }

                if (!m_Server.TryAddClient())
                {
                    client.Close();
                    m_Server.RaiseDiagnostic(port, HttpServerDiagnosticCode.MaximumConcurrentClients, null);
                    continue;
                }

                Thread thread = new Thread(ServeConnection) { IsBackground = true, Name = "HttpClient:" + port };
                thread.Start(client);
            }
        }

        private void ServeConnection(object state)
        {
            Socket client = (Socket)state;
            int port = ((IPEndPoint)client.LocalEndPoint).Port;
            HttpClientContext context;
            try
            {
                if (m_Certificate != null)
                {
                    client.ReceiveTimeout = c_HandshakeTimeout;
                    HttpSslStream stream = new HttpSslStream(new NetworkStream(client, true), client);
                    stream.AuthenticateAsServer(m_Certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                    context = new HttpClientContext(m_Server, client, stream, true, port);
                }
                else
                {
                    context = new HttpClientContext(m_Server, client, new HttpNetworkStream(client), false, port);
                }
            }
            catch (Exception)
            {
                // A client that fails the TLS handshake is dropped.
                client.Close();
                m_Server.OnClientClosed(null);
                return;
            }

            context.Run();
        }
    }
}
