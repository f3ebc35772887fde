/*
 * Takes an already parsed WebSocket upgrade request and builds its context on the calling thread.
 * It then hands the rest of the work to the thread pool. The worker finds the service host by the
 * request path and either starts the session or closes the connection with an HTTP error status.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Ion.Framework;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Net.WebSockets;
using WebSocketSharp.Server;

namespace Ion.Services.Web
{

    public class IonWebSocketServerProcessor : IWebSocketServerProcessor
    {
        public void ProcessRequest(Socket socket, Stream stream, NameValueCollection headers, string method, string uri, string version, bool secure)
        {
            IonWebSocketContext ctx = null;

            // The context is built before queuing so that it records the caller's principal rather
            // than a pool thread's.
            ctx = new IonWebSocketContext(socket, stream, headers, method, uri, version, secure);
            ThreadPool.QueueUserWorkItem(s =>
            {
                // Any exception from the host lookup or session start is dropped, and only the
                // stream is closed.
                try
                {
                    ProcessWebSocketRequest(ctx);
                }
                catch (Exception)
                {
                    //ignore
                    stream.Close();
                }
            });
        }

        private void ProcessWebSocketRequest(TcpListenerWebSocketContext context)
        {

            var uri = context.RequestUri;
            // A request with no usable URI is refused with 400 before any host lookup.
            if (uri == null)
            {
                context.Close(HttpStatusCode.BadRequest);
                return;
            }

            WebSocketServiceHost host;
            if (!WebSocketServiceManager.GetInstance().InternalTryGetServiceHost(uri.AbsolutePath, out host))
            {
                context.Close(HttpStatusCode.NotImplemented);
                return;
            }

            host.StartSession(context);
        }
    }
}
