/*
 * Wraps an accepted WebSocket connection in the WebSocketSharp TCP listener context. It adds two
 * pieces of per-connection state: the principal of the thread that builds the context, and an
 * event dispatcher that callers can attach later.
 */
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;
using WebSocketSharp.Net;
using WebSocketSharp.Net.WebSockets;
using WebSocketSharp.Server;
using System.Security.Principal;
using System.Threading;

namespace Ion.Services.Web
{
    public class IonWebSocketContext : TcpListenerWebSocketContext, IWebContext
    {
        public IonWebSocketContext(TcpClient tcpClient, string protocol, bool secure,
            ServerSslConfiguration sslConfig)
            : base(tcpClient, protocol, secure, sslConfig, null)
        {
            // The principal is read at construction, so it belongs to the thread that builds the
            // context, not to any thread that later uses it.
            this.Principal = Thread.CurrentPrincipal;
        }

        public IonWebSocketContext(Socket socket, Stream stream, NameValueCollection headers, string method,
            string uri, string version, bool secure) : base(socket, stream, headers, method, uri, version, null, secure, null)
        {
            this.Principal = Thread.CurrentPrincipal;
        }

        public IHttpEventDispatcher EventDispatcher { get; set; }
        public IPrincipal Principal { get;  }
    }
}
