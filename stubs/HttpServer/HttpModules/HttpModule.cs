// Stand-in for the embedded web-server library: the base of the modules that answer requests.
using System;
using Ion.Framework.Http;

namespace HttpServer.HttpModules
{
    /// <summary>
    /// A module of the server. For each request the server asks its modules, in the order they
    /// were added, whether they handle the URI; the first that does prepares the request
    /// (PreProcessRequest, before the body is read and the client authenticated), then the
    /// modules that handle the URI process it in turn until one returns true.
    /// </summary>
    public abstract class HttpModule : IDisposable
    {
        /// <summary>
        /// The name the module is known by (IsHttpModuleRegistered).
        /// </summary>
        protected string m_Name;

        private bool m_IsStarted;

        public string Name
        {
            get { return m_Name ?? GetType().Name; }
        }

        public bool IsStarted
        {
            get { return m_IsStarted; }
        }

        /// <summary>
        /// Whether the module logs the requests it handles; the server sets it on its modules.
        /// </summary>
        public bool LoggerActive { get; set; }

        public virtual void Start()
        {
            m_IsStarted = true;
        }

        public virtual void Stop()
        {
            m_IsStarted = false;
        }

        public virtual void Dispose()
        {
            m_IsStarted = false;
        }

        /// <summary>
        /// Whether the module handles requests for the URI.
        /// </summary>
        public virtual bool CanHandle(Uri uri)
        {
            return true;
        }

        /// <summary>
        /// Prepares a request before its body is read and its client authenticated, for example
        /// clearing AuthenticationRequired for a public resource.
        /// </summary>
        public virtual void PreProcessRequest(IHttpRequest request, IHttpClientContext context)
        {
        }

        /// <summary>
        /// Processes a request.
        /// </summary>
        /// <returns>
        /// True if the request has been handled; false lets the next module that handles the URI
        /// process it.
        /// </returns>
        public abstract bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session);

        /// <summary>
        /// Called instead of Process when the client could not be authenticated; the response
        /// already holds the 401 status and challenges. True when the module answered.
        /// </summary>
        public virtual bool ProcessNotAuthenticated(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            return false;
        }
    }
}
