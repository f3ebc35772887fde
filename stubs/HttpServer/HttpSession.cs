// Stand-in for the embedded web-server library: the session kept for a client connection.
using System;
using Ion.Framework.Http;

namespace HttpServer
{
    /// <summary>
    /// The session of a client connection: it lives while the client sends requests on the
    /// connection, at most LifeTime minutes apart; Clear or a LifeTime of 0 ends it and the next
    /// request starts a new one.
    /// </summary>
    internal class HttpSession : IHttpSession
    {
        private readonly string m_Id = Guid.NewGuid().ToString("N");
        private DateTime m_Accessed = DateTime.UtcNow;
        private bool m_Cleared;

        public string Id
        {
            get { return m_Id; }
        }

        public int LifeTime { get; set; } = 20;

        public void Clear()
        {
            m_Cleared = true;
        }

        /// <summary>
        /// Marks a request of the session; false when the session has ended.
        /// </summary>
        internal bool Touch()
        {
            DateTime now = DateTime.UtcNow;
            if (m_Cleared || LifeTime <= 0 || now - m_Accessed > TimeSpan.FromMinutes(LifeTime))
            {
                return false;
            }

            m_Accessed = now;
            return true;
        }
    }
}
