// Stand-in for the modified websocket-sharp library: the context of a connection accepted by a TCP
// listener, either read here from the client or handed over, already read, by a web server.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;

namespace WebSocketSharp.Net.WebSockets
{
    /// <summary>
    /// The context of a WebSocket connection on a socket.
    /// </summary>
    public class TcpListenerWebSocketContext : WebSocketContext
    {
        private const int c_MaxHeadSize = 0x8000;

        private readonly Socket m_Socket;
        private readonly Stream m_Stream;
        private readonly NameValueCollection m_Headers;
        private readonly string m_Method;
        private readonly string m_Target;
        private readonly string m_Version;
        private readonly bool m_Secure;
        private readonly string m_Protocol;
        private readonly WebSocket m_WebSocket;
        private Uri m_RequestUri;

        /// <summary>
        /// A connection accepted from a listener: its opening request is read here, through TLS
        /// when secure.
        /// </summary>
        public TcpListenerWebSocketContext(TcpClient tcpClient, string protocol, bool secure, ServerSslConfiguration sslConfig, Logger log)
        {
            // The log argument is neither kept nor used by this stub, while websocket-sharp uses
            // it for its logging.
            m_Socket = tcpClient.Client;
            m_Secure = secure;
            m_Protocol = protocol;
            Stream stream = tcpClient.GetStream();
            if (secure)
            {
                SslStream sslStream = new SslStream(stream, false);
                // The TLS protocols are fixed here and no client certificate is asked for;
                // websocket-sharp takes the enabled protocols, the client certificate demand and
                // the revocation check from its ServerSslConfiguration.
                sslStream.AuthenticateAsServer(sslConfig.ServerCertificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                stream = sslStream;
            }
            m_Stream = stream;

            string[] lines = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] requestLine = lines[0].Split(' ');
            if (requestLine.Length != 3 || !requestLine[2].StartsWith("HTTP/", StringComparison.Ordinal))
            {
                throw new IOException("Invalid request line.");
            }
            m_Method = requestLine[0];
            m_Target = requestLine[1];
            m_Version = requestLine[2].Substring(5);
            m_Headers = new NameValueCollection();
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    m_Headers.Add(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim());
                }
            }
            m_WebSocket = new WebSocket(this, m_Stream);
        }

        /// <summary>
        /// A connection whose opening request a web server has read: its socket, the stream to go
        /// on with, and the request's headers, method, target and HTTP version ("1.1").
        /// </summary>
        public TcpListenerWebSocketContext(Socket socket, Stream stream, NameValueCollection headers, string method, string uri, string version,
            string protocol, bool secure, Logger log)
        {
            m_Socket = socket;
            m_Stream = stream;
            m_Headers = headers ?? new NameValueCollection();
            m_Method = method;
            m_Target = uri;
            m_Version = version;
            m_Protocol = protocol;
            m_Secure = secure;
            m_WebSocket = new WebSocket(this, m_Stream);
        }

        public override NameValueCollection Headers
        {
            get { return m_Headers; }
        }

        public override Uri RequestUri
        {
            get
            {
                if (m_RequestUri == null)
                {
                    string host = m_Headers["Host"];
                    if (string.IsNullOrEmpty(host) && m_Socket != null)
                    {
                        host = ((IPEndPoint)m_Socket.LocalEndPoint).ToString();
                    }
                    Uri uri;
                    if (Uri.TryCreate(m_Target, UriKind.Absolute, out uri) && uri.Scheme != Uri.UriSchemeFile)
                    {
                        m_RequestUri = uri;
                    }
                    else if (m_Target != null && m_Target.StartsWith("/", StringComparison.Ordinal) &&
                        Uri.TryCreate((m_Secure ? "wss://" : "ws://") + host + m_Target, UriKind.Absolute, out uri))
                    {
                        m_RequestUri = uri;
                    }
                }
                return m_RequestUri;
            }
        }

        public override bool IsSecureConnection
        {
            get { return m_Secure; }
        }

        public override Socket ClientSocket
        {
            get { return m_Socket; }
        }

        public override IPEndPoint UserEndPoint
        {
            get { return m_Socket != null ? (IPEndPoint)m_Socket.RemoteEndPoint : new IPEndPoint(IPAddress.Loopback, 0); }
        }

        public override WebSocket WebSocket
        {
            get { return m_WebSocket; }
        }

        /// <summary>
        /// The subprotocol the server offers, if any.
        /// </summary>
        public string Protocol
        {
            get { return m_Protocol; }
        }

        internal override string HttpMethod
        {
            get { return m_Method; }
        }

        public override void Close(HttpStatusCode code)
        {
            try
            {
                // The reason phrase is the enum name, such as ServiceUnavailable, where
                // websocket-sharp writes the standard phrase, such as Service Unavailable.
                string reason = code.ToString();
                string response = string.Format(CultureInfo.InvariantCulture,
                    "HTTP/{0} {1} {2}\r\nContent-Length: 0\r\nConnection: close\r\n\r\n",
                    string.IsNullOrEmpty(m_Version) ? "1.1" : m_Version, (int)code, reason);
                byte[] bytes = Encoding.ASCII.GetBytes(response);
                m_Stream.Write(bytes, 0, bytes.Length);
                m_Stream.Flush();
            }
            catch (Exception)
            {
                // The connection is closed below in any case.
            }
            finally
            {
                m_Stream.Close();
                if (m_Socket != null)
                {
                    m_Socket.Close();
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    throw new IOException("The connection ended within the request head.");
                }
                head.Append((char)b);
                int length = head.Length;
                if (length >= 4 && head[length - 1] == '\n' && head[length - 2] == '\r' && head[length - 3] == '\n' && head[length - 4] == '\r')
                {
                    head.Length -= 4;
                    return head.ToString();
                }
                if (length > c_MaxHeadSize)
                {
                    throw new IOException("Request head too large.");
                }
            }
        }
    }
}
