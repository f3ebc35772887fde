// Stand-in for the modified websocket-sharp library: the host of a WebSocket service on a path.
using System;
using System.Collections.Generic;
using WebSocketSharp.Net;
using WebSocketSharp.Net.WebSockets;

namespace WebSocketSharp.Server
{
    /// <summary>
    /// Serves the connections to one path with new instances of its service.
    /// </summary>
    public class WebSocketServiceHost
    {
        private readonly string m_Path;
        private readonly Func<WebSocketBehavior> m_Creator;
        private readonly List<WebSocketBehavior> m_Sessions = new List<WebSocketBehavior>();
        private volatile bool m_Started;

        internal WebSocketServiceHost(string path, Func<WebSocketBehavior> creator)
        {
            m_Path = path;
            m_Creator = creator;
        }

        public string Path
        {
            get { return m_Path; }
        }

        /// <summary>
        /// The connections served now.
        /// </summary>
        public int SessionCount
        {
            get
            {
                lock (m_Sessions)
                {
                    return m_Sessions.Count;
                }
            }
        }

        /// <summary>
        /// Serves the connection of the context with a new instance of the service; while the
        /// host is stopped it is refused (503).
        /// </summary>
        public void StartSession(WebSocketContext context)
        {
            if (!m_Started)
            {
                context.Close(HttpStatusCode.ServiceUnavailable);
                return;
            }

            WebSocketBehavior session = m_Creator();
            lock (m_Sessions)
            {
                m_Sessions.Add(session);
            }
            if (!session.Start(context, RemoveSession))
            {
                RemoveSession(session);
            }
        }

        internal void Start()
        {
            m_Started = true;
        }

        /// <summary>
        /// Closes every connection: with a close frame of the code and reason when send is set,
        /// else at once.
        /// </summary>
        internal void Stop(CloseEventArgs e, bool send, bool receive)
        {
            m_Started = false;
            List<WebSocketBehavior> sessions;
            lock (m_Sessions)
            {
                sessions = new List<WebSocketBehavior>(m_Sessions);
            }
            foreach (WebSocketBehavior session in sessions)
            {
                session.Close(e, send);
            }
        }

        private void RemoveSession(WebSocketBehavior session)
        {
            lock (m_Sessions)
            {
                m_Sessions.Remove(session);
            }
        }
    }
}
