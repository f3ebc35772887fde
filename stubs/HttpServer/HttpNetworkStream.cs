// Stand-in for the embedded web-server library: the stream of a plain HTTP connection.
using System.Net.Sockets;
using Ion.Framework;

namespace HttpServer
{
    /// <summary>
    /// The stream of a plain connection; modules that keep the connection (MJPEG, RTSP over HTTP)
    /// reach its socket.
    /// </summary>
    public class HttpNetworkStream : NetworkStream, IHttpStream
    {
        public HttpNetworkStream(Socket socket)
            : base(socket, true)
        {
        }

        public new Socket Socket
        {
            get { return base.Socket; }
        }

        public bool IsConnected
        {
            get { return HttpClientContext.IsSocketConnected(base.Socket); }
        }
    }
}
