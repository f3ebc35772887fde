// Stand-in for the embedded web-server library: the stream of an HTTPS connection.
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using Ion.Framework;

namespace HttpServer
{
    /// <summary>
    /// The TLS stream of an HTTPS connection; modules that keep the connection reach its socket,
    /// and a module tells HTTPS requests by this type of the response stream.
    /// </summary>
    public class HttpSslStream : SslStream, IHttpStream
    {
        private readonly Socket m_Socket;

        public HttpSslStream(Stream innerStream, Socket socket)
            : base(innerStream, false)
        {
            m_Socket = socket;
        }

        public Socket Socket
        {
            get { return m_Socket; }
        }

        public bool IsConnected
        {
            get { return HttpClientContext.IsSocketConnected(m_Socket); }
        }
    }
}
