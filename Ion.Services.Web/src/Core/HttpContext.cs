/*
 * Carries one HTTP exchange's request, response and session, plus optional listener binding info
 * and an event dispatcher, for code that handles the call through IWebContext. It only stores what
 * it is given.
 */
using Ion.Framework;
using Ion.Framework.Http;

namespace Ion.Services.Web.Core
{
    public class HttpContext : IWebContext
    {
        private IHttpRequest         m_Request;
        private IHttpResponse        m_Response;
        private IHttpSession         m_Session;
        private IListenerBindingInfo m_ListenerBindingInfo;
        private bool                 m_IsSpecificCall;

        /// <summary>
        /// This constructor leaves ListenerBindingInfo null.
        /// </summary>
        public HttpContext(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            m_Request = request;
            m_Response = response;
            m_Session = session;
        }
        public HttpContext(IHttpRequest request, IHttpResponse response, IHttpSession session, IListenerBindingInfo lbi)
        {
            m_Request = request;
            m_Response = response;
            m_Session = session;
            m_ListenerBindingInfo = lbi;

        }
        /// <summary>
        /// Null until a caller attaches a dispatcher after construction.
        /// </summary>
        public IHttpEventDispatcher EventDispatcher
        {
            get;set;
        }

        public IHttpRequest Request
        {
            get { return m_Request; }
        }

        public IHttpResponse Response
        {
            get { return m_Response; }
        }

        public IHttpSession Session
        {
            get { return m_Session; }
        }

        public IListenerBindingInfo ListenerBindingInfo
        {
            get { return m_ListenerBindingInfo; }
        }

        /// <summary>
        /// A flag set by the caller that starts as false; nothing in this class reads it.
        /// </summary>
        public bool IsSpecificCall
        {
            get { return m_IsSpecificCall; }
            set { m_IsSpecificCall = value; }
        }
    }
        
}
