// Stand-in for the modified websocket-sharp library: the base of the WebSocket services.
using System;
using WebSocketSharp.Net.WebSockets;

namespace WebSocketSharp.Server
{
    /// <summary>
    /// A WebSocket service: one instance serves one connection, created by its host when the
    /// connection opens; the connection's events call the overrides.
    /// </summary>
    public abstract class WebSocketBehavior
    {
        private WebSocketContext m_Context;

        /// <summary>
        /// The context of the connection served.
        /// </summary>
        protected WebSocketContext Context
        {
            get { return m_Context; }
        }

        /// <summary>
        /// The time the connection opened.
        /// </summary>
        public DateTime StartTime { get; private set; }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnMessage(MessageEventArgs e)
        {
        }

        protected virtual void OnClose(CloseEventArgs e)
        {
        }

        protected virtual void OnError(ErrorEventArgs e)
        {
        }

        /// <summary>
        /// Answers the opening handshake of the context and serves the connection; false when the
        /// handshake was refused.
        /// </summary>
        internal bool Start(WebSocketContext context, Action<WebSocketBehavior> onClosed)
        {
            m_Context = context;
            WebSocket webSocket = context.WebSocket;
            webSocket.OnOpen += (sender, e) => OnOpen();
            webSocket.OnMessage += (sender, e) => OnMessage(e);
            webSocket.OnError += (sender, e) => OnError(e);
            webSocket.OnClose += (sender, e) =>
            {
                try
                {
                    OnClose(e);
                }
                finally
                {
                    onClosed(this);
                }
            };

            if (!webSocket.Accept())
            {
                return false;
            }
            StartTime = DateTime.Now;
            webSocket.Open();
            return true;
        }

        /// <summary>
        /// Closes the connection: with a close frame (1001 when e has no code) when send is set,
        /// else at once.
        /// </summary>
        internal void Close(CloseEventArgs e, bool send)
        {
            WebSocket webSocket = m_Context?.WebSocket;
            if (webSocket == null)
            {
                return;
            }
            if (send)
            {
                webSocket.Close(e.Code == 1005 ? (ushort)1001 : e.Code, e.Reason);
            }
            else
            {
                webSocket.Abort();
            }
        }
    }
}
