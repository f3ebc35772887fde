// Stand-in for the embedded web-server library: the server that runs the listeners, rules,
// authentication modules and HTTP modules of the web services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using HttpServer.HttpModules;
using HttpServer.Rules;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Http.Exceptions;
using Ion.Framework.Http.FormDecoders;

namespace HttpServer
{
    /// <summary>
    /// An HTTP/1.1 server. Each request goes through the server rules, then to the modules that
    /// handle its URI: the first prepares it, its body is read, its client authenticated by the
    /// authentication modules when the request needs it, its form decoded, and the modules process
    /// it until one has answered. A request that upgrades to WebSocket is handed, once
    /// authenticated, to the WebSocketServerProcessor.
    /// </summary>
    public class HttpServer : IDisposable
    {
        private readonly List<HttpModule> m_Modules = new List<HttpModule>();
        private readonly List<IRule> m_Rules = new List<IRule>();
        private readonly List<AuthModule> m_AuthenticationModules = new List<AuthModule>();
        private readonly Dictionary<int, HttpListener> m_Listeners = new Dictionary<int, HttpListener>();
        private readonly Dictionary<string, AuthenticationFailureInfo> m_AuthenticationFailures = new Dictionary<string, AuthenticationFailureInfo>();
        private readonly FormDecoderProvider m_FormDecoderProviders = new FormDecoderProvider();
        private readonly string m_Realm = Dns.GetHostName();
        private readonly object m_Lock = new object();
        private bool m_LoggerActive;
        private bool m_ExternalConnection = true;
        private bool m_IsStarted;
        private DateTime m_StartTime;
        private long m_NbRequests;
        private int m_ActiveClient;

        public HttpServer()
        {
            m_FormDecoderProviders.Add(new UrlDecoder());
            // The threads the web services start for the server (the event dispatchers of the
            // long-poll and ONVIF pull-point clients) are taken from the thread pool "HTTP".
            lock (s_ThreadPoolLock)
            {
                if (ThreadManager.GetInstance().GetThreadPoolId(HttpThreadPoolName) == -1)
                {
                    ThreadManager.GetInstance().CreateThreadPool(HttpThreadPoolName, 64, true, 8);
                }
            }
        }

        private const string HttpThreadPoolName = "HTTP";
        private static readonly object s_ThreadPoolLock = new object();

        #region Settings

        /// <summary>
        /// Directory of the files the server stores for the requests (large bodies).
        /// </summary>
        public static string PrivateStore { get; set; }

        /// <summary>
        /// Connections served at once; more are refused.
        /// </summary>
        public int MaxConcurrentClients { get; set; } = 100;

        /// <summary>
        /// The length of the queue of connections waiting to be accepted.
        /// </summary>
        public int BackLog { get; set; } = 10;

        public bool LoggerActive
        {
            get { return m_LoggerActive; }
            set
            {
                m_LoggerActive = value;
                foreach (HttpModule module in GetModules())
                {
                    module.LoggerActive = value;
                }
            }
        }

        /// <summary>
        /// Whether a client that failed AuthenticationFailureAttempt times in a row is refused for
        /// AuthenticationDelayOnFailure seconds.
        /// </summary>
        public bool AuthenticationDelayOnFailureEnabled { get; set; }

        public int AuthenticationFailureAttempt { get; set; } = 3;

        /// <summary>
        /// Seconds a client is refused after too many failed authentications.
        /// </summary>
        public int AuthenticationDelayOnFailure { get; set; } = 180;

        /// <summary>
        /// Keeps the failed authentications of the clients when given; otherwise the server keeps
        /// them itself.
        /// </summary>
        public IAuthenticationBackoffTracker AuthenticationBackoffTracker { get; set; }

        public IWebSocketServerProcessor WebSocketServerProcessor { get; set; }

        public event HttpServerDiagnosticHandler HttpServerDiagnosticThrown;

        /// <summary>
        /// The authentication modules, tried in order.
        /// </summary>
        public List<AuthModule> AuthenticationModules
        {
            get { return m_AuthenticationModules; }
        }

        public FormDecoderProvider FormDecoderProviders
        {
            get { return m_FormDecoderProviders; }
        }

        #endregion

        #region State and statistics

        public bool IsStarted
        {
            get { return m_IsStarted; }
        }

        public DateTime StartTime
        {
            get { return m_StartTime; }
        }

        public long NbRequests
        {
            get { return Interlocked.Read(ref m_NbRequests); }
        }

        public int ActiveClient
        {
            get { return m_ActiveClient; }
        }

        /// <summary>
        /// Connections that can still be taken before MaxConcurrentClients is reached.
        /// </summary>
        public int AvailableItemsHttpContextPool
        {
            get { return Math.Max(0, MaxConcurrentClients - m_ActiveClient); }
        }

        /// <summary>
        /// The listeners, one "address:port" (with " ssl" for HTTPS) a line.
        /// </summary>
        public string ActiveListenerReport
        {
            get
            {
                StringBuilder report = new StringBuilder();
                lock (m_Lock)
                {
                    foreach (HttpListener listener in m_Listeners.Values)
                    {
                        report.Append(listener.Address).Append(':').Append(listener.ListeningPort);
                        report.Append(listener.Certificate != null ? " ssl" : string.Empty);
                        report.Append(listener.IsListening ? string.Empty : " stopped").Append("\r\n");
                    }
                }
                return report.ToString();
            }
        }

        #endregion

        #region Modules and rules

        /// <summary>
        /// Adds a module after the others; it is started with the server.
        /// </summary>
        public void Add(HttpModule module)
        {
            lock (m_Lock)
            {
                m_Modules.Add(module);
            }
            module.LoggerActive = m_LoggerActive;
            if (m_IsStarted && !module.IsStarted)
            {
                module.Start();
            }
        }

        public void Remove(HttpModule module)
        {
            lock (m_Lock)
            {
                m_Modules.Remove(module);
            }
        }

        /// <summary>
        /// Whether a module of that name (ignoring case) is added.
        /// </summary>
        public bool IsHttpModuleRegistered(string name)
        {
            foreach (HttpModule module in GetModules())
            {
                if (string.Compare(module.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a rule; false when it is null or already added.
        /// </summary>
        public bool AddServerRules(IRule rule)
        {
            lock (m_Lock)
            {
                if (rule == null || m_Rules.Contains(rule))
                {
                    return false;
                }
                m_Rules.Add(rule);
                return true;
            }
        }

        public void RemoveServerRules(IRule rule)
        {
            lock (m_Lock)
            {
                m_Rules.Remove(rule);
            }
        }

        /// <summary>
        /// Removes the authentication modules and forgets the failed authentications.
        /// </summary>
        public void ResetAuthentication()
        {
            lock (m_Lock)
            {
                m_AuthenticationModules.Clear();
                m_AuthenticationFailures.Clear();
            }
        }

        /// <summary>
        /// Ends a session: the client's next request starts a new one.
        /// </summary>
        public void ClearSession(IHttpSession session)
        {
            if (session != null)
            {
                session.Clear();
                session.LifeTime = 0;
            }
        }

        #endregion

        #region Listeners

        /// <summary>
        /// Listens on the address and port, replacing a listener of that port; with a certificate
        /// the connections are HTTPS.
        /// </summary>
        /// <param name="address">The address listened on.</param>
        /// <param name="port">The port listened on.</param>
        /// <param name="externalConnection">Whether connections from other machines are taken
        /// (see ExternalConnection).</param>
        /// <param name="certificate">The server certificate of HTTPS; null for plain HTTP.</param>
        public void Start(IPAddress address, int port, bool externalConnection, X509Certificate certificate)
        {
            HttpListener listener = new HttpListener(address, port, certificate) { ExternalConnection = externalConnection && m_ExternalConnection };
            Start(listener, true);
        }

        /// <summary>
        /// Starts the listener; a listener already on its port is replaced when forceStartListener
        /// is set, else kept.
        /// </summary>
        public void Start(HttpListener listener, bool forceStartListener)
        {
            int port = listener.ListeningPort;
            lock (m_Lock)
            {
                HttpListener current;
                if (m_Listeners.TryGetValue(port, out current))
                {
                    if (!forceStartListener && current.IsListening)
                    {
                        return;
                    }
                    current.Stop();
                    m_Listeners.Remove(port);
                }

                try
                {
                    listener.Start(this, BackLog);
                }
                catch (Exception e)
                {
                    RaiseDiagnostic(port, HttpServerDiagnosticCode.StartListenerFailed, e);
                    throw;
                }
                m_Listeners[listener.ListeningPort] = listener;

                if (!m_IsStarted)
                {
                    m_IsStarted = true;
                    m_StartTime = DateTime.Now;
                }
            }

            foreach (HttpModule module in GetModules())
            {
                if (!module.IsStarted)
                {
                    module.Start();
                }
            }
            RaiseDiagnostic(listener.ListeningPort, HttpServerDiagnosticCode.ListenerActive, null);
        }

        /// <summary>
        /// Stops the listener of the port; its connections are served to their end.
        /// </summary>
        public void Stop(int port)
        {
            lock (m_Lock)
            {
                HttpListener listener;
                if (m_Listeners.TryGetValue(port, out listener))
                {
                    listener.Stop();
                    m_Listeners.Remove(port);
                }
            }
        }

        /// <summary>
        /// Stops every listener.
        /// </summary>
        public void Stop()
        {
            lock (m_Lock)
            {
                foreach (HttpListener listener in m_Listeners.Values)
                {
                    listener.Stop();
                }
                m_Listeners.Clear();
                m_IsStarted = false;
            }
        }

        /// <summary>
        /// Starts the listener of the port again, on the same address and certificate.
        /// </summary>
        public void Restart(int port)
        {
            HttpListener current;
            lock (m_Lock)
            {
                if (!m_Listeners.TryGetValue(port, out current))
                {
                    return;
                }
            }

            HttpListener listener = new HttpListener(current.Address, port, current.Certificate) { ExternalConnection = current.ExternalConnection };
            Start(listener, true);
        }

        /// <summary>
        /// Whether the listeners take connections from other machines; those from this machine
        /// are always taken.
        /// </summary>
        public void ExternalConnection(bool allowed)
        {
            lock (m_Lock)
            {
                m_ExternalConnection = allowed;
                foreach (HttpListener listener in m_Listeners.Values)
                {
                    listener.ExternalConnection = allowed;
                }
            }
        }

        /// <summary>
        /// Answers a request made by the program itself, as if it came from this machine to the
        /// listener of the port: reader gives the request, writer receives the body of the answer.
        /// </summary>
        public void ExecuteInternalRequest(int port, ReadStreamHandler reader, WriteStreamHandler writer)
        {
            byte[] buffer = new byte[0x10000];
            int size = reader(buffer, 0, buffer.Length);
            using (MemoryStream input = new MemoryStream(buffer, 0, size, false))
            using (MemoryStream output = new MemoryStream())
            {
                new HttpClientContext(this, input, output, port).Run();
                byte[] body = output.ToArray();
                writer(body, 0, body.Length);
            }
        }

        public void Dispose()
        {
            Stop();
            foreach (HttpModule module in GetModules())
            {
                module.Dispose();
            }
            lock (m_Lock)
            {
                m_Modules.Clear();
            }
        }

        #endregion

        #region Requests

        internal void ProcessRequest(HttpClientContext context, HttpRequest request, HttpResponse response)
        {
            Interlocked.Increment(ref m_NbRequests);
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
            HttpSession session = context.Session;

            try
            {
                foreach (IRule rule in GetRules())
                {
                    if (rule.Process(request, response))
                    {
                        return;
                    }
                }

                List<HttpModule> modules = new List<HttpModule>();
                foreach (HttpModule module in GetModules())
                {
                    if (module.CanHandle(request.Uri))
                    {
                        modules.Add(module);
                    }
                }

                if (modules.Count > 0)
                {
                    modules[0].PreProcessRequest(request, context);
                }

                context.ReadBody(request);

                if (modules.Count == 0)
                {
                    throw new NotFoundException("Not Found");
                }

                // A request of the program itself has no client to answer a challenge.
                if (request.AuthenticationRequired && !context.IsInternal && !Authenticate(request, response, modules[0], session))
                {
                    return;
                }

                if (WebSocketServerProcessor != null && IsWebSocketUpgrade(request) && context.Socket != null)
                {
                    context.HandOver();
                    WebSocketServerProcessor.ProcessRequest(context.Socket, context.Stream, request.Headers, request.Method,
                        request.RawTarget, request.HttpVersion.Substring(5), context.Secure);
                    return;
                }

                DecodeForm(request);

                bool handled = false;
                foreach (HttpModule module in modules)
                {
                    if (module.Process(request, response, session))
                    {
                        handled = true;
                        break;
                    }
                }

                if (!handled && !response.HeadersSent)
                {
                    throw new NotFoundException("Not Found");
                }
            }
            catch (HttpException e)
            {
                response.SendError(e.Code, e.Message);
            }
            catch (SecurityException e)
            {
                response.SendError(HttpStatusCode.Forbidden, e.Message);
            }
            catch (IOException)
            {
                context.Close();
            }
            catch (ObjectDisposedException)
            {
                context.Close();
            }
            catch (Exception e)
            {
                response.SendError(HttpStatusCode.InternalServerError, e.Message);
            }
            finally
            {
                try
                {
                    if (!context.IsHandedOver && context.IsConnected)
                    {
                        response.Complete();
                    }
                }
                catch (Exception)
                {
                    context.Close();
                }
            }
        }

        /// <summary>
        /// Authenticates the client of the request with the authentication modules; when it
        /// fails, answers 401 with the modules' challenges and lets the module answer too.
        /// </summary>
        private bool Authenticate(HttpRequest request, HttpResponse response, HttpModule module, IHttpSession session)
        {
            List<AuthModule> authModules;
            lock (m_Lock)
            {
                authModules = new List<AuthModule>(m_AuthenticationModules);
            }
            if (authModules.Count == 0)
            {
                return true;
            }

            if (!authModules.Exists(authModule => authModule.AuthenticationRequired(request)))
            {
                // No module asks this request for credentials.
                return true;
            }

            string clientAddress = request.Headers["remote_addr"];
            DateTime now = DateTime.UtcNow;
            object login = null;
            object[] options = null;
            AuthModule usedModule = null;

            if (AuthenticationDelayOnFailureEnabled && IsLocked(clientAddress, now))
            {
                // Even good credentials are refused while the client is locked out.
                options = new object[] { false };
            }
            else
            {
                string authorization = request.Headers["Authorization"];
                if (!string.IsNullOrEmpty(authorization))
                {
                    int space = authorization.IndexOf(' ');
                    string scheme = (space > 0 ? authorization.Substring(0, space) : authorization).ToLowerInvariant();
                    foreach (AuthModule authModule in authModules)
                    {
                        if (!authModule.HasCustomAuthenticator && authModule.Name == scheme && authModule.AuthenticationRequired(request))
                        {
                            usedModule = authModule;
                            login = authModule.Authenticate(clientAddress, authorization, m_Realm, request.Method, out options);
                            break;
                        }
                    }
                }

                if (usedModule == null)
                {
                    foreach (AuthModule authModule in authModules)
                    {
                        if (authModule.HasCustomAuthenticator && authModule.AuthenticationRequired(request))
                        {
                            usedModule = authModule;
                            login = authModule.Authenticate(request);
                            break;
                        }
                    }
                }

                IPrincipal principal = login as IPrincipal;
                if (principal == null && login != null && !(login is Exception))
                {
                    principal = new GenericPrincipal(new GenericIdentity(login.ToString()), new string[0]);
                }
                if (principal != null)
                {
                    request.Principal = principal;
                    Thread.CurrentPrincipal = principal;
                    return true;
                }

                bool stale = options != null && options.Length > 0 && options[0] is bool && (bool)options[0];
                if (usedModule != null && !stale && AuthenticationDelayOnFailureEnabled)
                {
                    RecordFailure(clientAddress, now);
                }
            }

            response.Status = HttpStatusCode.Unauthorized;
            StringBuilder body = new StringBuilder();
            foreach (AuthModule authModule in authModules)
            {
                if (!authModule.AuthenticationRequired(request))
                {
                    continue;
                }

                string[] challenges = authModule.CreateResponse(m_Realm, options);
                if (challenges == null)
                {
                    continue;
                }

                foreach (string challenge in challenges)
                {
                    if (authModule.HasCustomAuthenticator)
                    {
                        // A module that checks the request itself answers in the body (a SOAP
                        // fault), and only when it is the one that refused the request.
                        if (authModule == usedModule)
                        {
                            body.Append(challenge);
                        }
                    }
                    else if (!string.IsNullOrEmpty(challenge))
                    {
                        response.AppendHeader("WWW-Authenticate", challenge);
                    }
                }
            }

            if (login is Exception && body.Length == 0)
            {
                body.Append(((Exception)login).ToString());
            }
            if (body.Length > 0)
            {
                response.ContentType = request.ContentType ?? "text/plain";
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                response.Body.Write(bytes, 0, bytes.Length);
            }

            if (!module.ProcessNotAuthenticated(request, response, session))
            {
                response.Send();
            }
            return false;
        }

        private bool IsLocked(string clientAddress, DateTime nowUtc)
        {
            if (string.IsNullOrEmpty(clientAddress))
            {
                return false;
            }

            IAuthenticationBackoffTracker tracker = AuthenticationBackoffTracker;
            if (tracker != null)
            {
                return tracker.UpdateLockState(clientAddress, nowUtc) == AuthenticationBackoffState.Locked;
            }

            lock (m_Lock)
            {
                AuthenticationFailureInfo info;
                if (!m_AuthenticationFailures.TryGetValue(clientAddress, out info))
                {
                    return false;
                }
                if (info.Expired <= nowUtc.Ticks)
                {
                    m_AuthenticationFailures.Remove(clientAddress);
                    return false;
                }
                return info.Attempts >= AuthenticationFailureAttempt;
            }
        }

        private void RecordFailure(string clientAddress, DateTime nowUtc)
        {
            if (string.IsNullOrEmpty(clientAddress))
            {
                return;
            }

            TimeSpan lockout = TimeSpan.FromSeconds(AuthenticationDelayOnFailure);
            IAuthenticationBackoffTracker tracker = AuthenticationBackoffTracker;
            if (tracker != null)
            {
                tracker.RecordFailure(clientAddress, nowUtc, AuthenticationFailureAttempt, lockout);
                return;
            }

            lock (m_Lock)
            {
                AuthenticationFailureInfo info;
                if (!m_AuthenticationFailures.TryGetValue(clientAddress, out info) || info.Expired <= nowUtc.Ticks)
                {
                    info = new AuthenticationFailureInfo();
                    m_AuthenticationFailures[clientAddress] = info;
                }

                // Failures count within the lockout duration of the last one; the one that
                // reaches the limit locks the client for that duration.
                info.Attempts++;
                info.Expired = (nowUtc + lockout).Ticks;
            }
        }

        private void DecodeForm(HttpRequest request)
        {
            if (!request.BodyIsComplete || request.Body == null || request.Body.Length == 0 || string.IsNullOrEmpty(request.ContentType))
            {
                return;
            }

            IFormDecoder decoder = m_FormDecoderProviders.Find(request.ContentType);
            if (decoder == null)
            {
                return;
            }

            request.Form = decoder.Decode(request.Body, request.ContentType, GetCharset(request.ContentType));
            request.Body.Seek(0, SeekOrigin.Begin);
        }

        private static Encoding GetCharset(string contentType)
        {
            foreach (string parameter in contentType.Split(';'))
            {
                string[] pair = parameter.Split('=');
                if (pair.Length == 2 && string.Compare(pair[0].Trim(), "charset", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    try
                    {
                        return Encoding.GetEncoding(pair[1].Trim().Trim('"'));
                    }
                    catch (ArgumentException)
                    {
                        break;
                    }
                }
            }
            return Encoding.UTF8;
        }

        private static bool IsWebSocketUpgrade(HttpRequest request)
        {
            string upgrade = request.Headers["Upgrade"];
            string connection = request.Headers["Connection"];
            return upgrade != null && connection != null &&
                upgrade.IndexOf("websocket", StringComparison.OrdinalIgnoreCase) >= 0 &&
                connection.IndexOf("upgrade", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        #endregion

        #region Connections

        internal bool TryAddClient()
        {
            if (Interlocked.Increment(ref m_ActiveClient) > MaxConcurrentClients && MaxConcurrentClients > 0)
            {
                Interlocked.Decrement(ref m_ActiveClient);
                return false;
            }
            return true;
        }

        internal void OnClientClosed(HttpClientContext context)
        {
            if (context == null || !context.IsInternal)
            {
                Interlocked.Decrement(ref m_ActiveClient);
            }
        }

        internal void RaiseDiagnostic(int port, HttpServerDiagnosticCode code, Exception exception)
        {
            HttpServerDiagnosticHandler handler = HttpServerDiagnosticThrown;
            if (handler != null)
            {
                handler(port, code, exception);
            }
        }

        private List<HttpModule> GetModules()
        {
            lock (m_Lock)
            {
                return new List<HttpModule>(m_Modules);
            }
        }

        private List<IRule> GetRules()
        {
            lock (m_Lock)
            {
                return new List<IRule>(m_Rules);
            }
        }

        #endregion
    }
}
