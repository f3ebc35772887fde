using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Linq;

using Ion.Framework;
using Ion.Framework.VideoArchive;
using Ion.Framework.Logging;
using Ion.Framework.Http;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

using Ion.Services;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Recorder;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using Ion.Services.Web.Helper;
using HttpServer;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Overrides CanHandle to claim the .cgi paths, Process to serve them and PreProcessRequest to
    /// record heartbeats; one instance keeps the mapping tree, the session stores and the watchdog
    /// state for every request it serves.
    /// </summary>
    public class HttpLantedorServiceModule : HttpModuleBase
    {
        /// <summary>
        /// Static, so the limit of ten concurrent Process bodies is shared by every instance of
        /// this module; Process waits on it after base.Process and releases it in its outer
        /// finally.
        /// </summary>
        private static Semaphore s_RequestSemaphore = new Semaphore(10, 10);
        private static readonly string c_LoggerName = "http.lantedor";

        private ILogger m_Logger;
        private IUserAccessLogger m_UALogger;
        /// <summary>
        /// Top-level mapping components keyed by their XML name attribute; filled once by
        /// ParseHttpComponentAttribute and read by GetHttpMappingAttribute to resolve dotted
        /// parameter names.
        /// </summary>
        private Dictionary<string, HttpLantedorMappingComponent> m_Components = new Dictionary<string, HttpLantedorMappingComponent>();

        /// <summary>
        /// Trace file writer, opened lazily by InternalLogRequest only while the user-defined
        /// logger is active, and closed in Dispose.
        /// </summary>
        private StreamWriter m_Writer;
        /// <summary>
        /// Holds sequence search sessions between a sequencesearch request and the nextresults
        /// requests that page through the same clips; a session is removed once its clip queue is
        /// drained.
        /// </summary>
        private SessionStore<SequenceSearchSession> m_SessionStore = new SessionStore<SequenceSearchSession>();
        /// <summary>
        /// Sequence search ids start at 1 and are taken under m_LockObject, so two concurrent
        /// searches cannot receive the same id.
        /// </summary>
        private int m_NextSequenceSearchSessionId = 1;

        private IInternalWebServerService m_InternalWebServerService;
        private ISystemService m_SystemService;
        private IMediaRecorder m_Recorder;
        private IPtzControl m_PtzManager;
        private int m_OmnicastWatchdogThreadId = -1;
        /// <summary>
        /// Set by Dispose; the watchdog loop waits on this event, so setting it ends the loop at
        /// once instead of after the next timeout.
        /// </summary>
        private readonly ManualResetEvent m_DisposeEvent = new ManualResetEvent(false);
        /// <summary>
        /// Guards m_HeartBeat, which request threads set and the watchdog thread reads and clears,
        /// and also the sequence search id counter.
        /// </summary>
        private object m_LockObject = new object();
        /// <summary>
        /// True when at least one request has passed through PreProcessRequest since the watchdog
        /// last cleared it.
        /// </summary>
        private bool m_HeartBeat = false;
        /// <summary>
        /// Last reported heartbeat state; the watchdog fires a lost or restored event only when
        /// this flips, so a long silence produces a single lost event.
        /// </summary>
        private bool m_OmnicastIsAlive = true;
        /// <summary>
        /// Count of requests inside Process, used only for console tracing.
        /// </summary>
        private int m_NbRequest;

        // By default, we want to generate appropriate SessionId for multicast
        private Dictionary<string, int> m_CurrentLantedorSessions = new Dictionary<string, int>();
        /// <summary>
        /// Interlocked.Increment is applied before the value is used, so the first RTP video decode
        /// session id handed out is 1.
        /// </summary>
        private int m_NextLantedorSessionId = 0;

        /// <summary>
        /// Loads the mapping tree, starts the watchdog thread, resolves the PTZ manager and
        /// registers the trace logger name, in that order.
        /// </summary>
        public HttpLantedorServiceModule()
        {
            m_Name = "Lantedor";
            m_Logger = IonLogger.GetInstance();
            m_UALogger = (IUserAccessLogger)m_Logger;

            // Must complete before any request is served, since every param.cgi name lookup reads
            // m_Components; a duplicate component name makes Dictionary.Add throw and construction
            // fail.
            ParseHttpComponentAttribute();

            // The returned id is kept so Dispose can stop this thread; -1 means there is no thread
            // to stop.
            m_OmnicastWatchdogThreadId = ThreadManager.GetInstance().CreateThread("OmnicastWatchdog", OmnicastWatchdog, true, null);
            m_SessionStore.ExpireTime = 2;

            // m_PtzManager could have been already set for testing.
            if (m_PtzManager == null)
            {
                m_PtzManager = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
            }

            // Registers the logger name that InternalLogRequest checks with
            // IsUserDefinedLoggerActive; trace lines are written only while that logger is active.
            IonLogger.GetInstance().CreateUserDefinedLogger(c_LoggerName, false);
        }

        /// <summary>
        /// Signals the watchdog event before stopping its thread, so StopThread finds the loop
        /// already leaving, and then closes the trace file.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            m_DisposeEvent.Set();
            if (m_OmnicastWatchdogThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_OmnicastWatchdogThreadId, 1000);
            }

            // m_Writer is set to null after closing, so a later InternalLogRequest call would open
            // a new writer instead of using the closed one.
            if (m_Writer != null)
            {
                m_Writer.Close();
                m_Writer.Dispose();
                m_Writer = null;
            }
        }

        /// <summary>
        /// Any request seen here counts as a heartbeat for OmnicastWatchdog; the flag stays set
        /// until the watchdog's next tick consumes it.
        /// </summary>
        public override void PreProcessRequest(IHttpRequest request, IHttpClientContext context)
        {
            lock (m_LockObject)
            {
                // We received a HTTP packet
                m_HeartBeat = true;
            }
        }

        /// <summary>
        /// Claims only paths with exactly two segments whose first is api in any case and whose
        /// second contains one of the listed .cgi names, e.g. /api/param.cgi but not
        /// /api/v2/param.cgi or /param.cgi.
        /// </summary>
        public override bool CanHandle(Uri uri)
        {
            // Empty entries are dropped, so /api//param.cgi/ still yields the two segments api and
            // param.cgi.
            var parts = uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2 &&
                String.Compare(parts[0], "api", true) == 0)
            {
                var requestedPage = parts[1].ToLower();

                // The test is a substring match on the lowercased segment, so PARAM.CGI is
                // accepted just like param.cgi.
                if (requestedPage.Contains("param.cgi") ||
                    requestedPage.Contains("identify.cgi") ||
                    requestedPage.Contains("mjpegvideo.cgi") ||
                    requestedPage.Contains("reboot.cgi") ||
                    requestedPage.Contains("events.cgi") ||
                    requestedPage.Contains("rtpvideodecode.cgi") ||
                    requestedPage.Contains("rtpaudiodecode.cgi") ||
                    requestedPage.Contains("storage.cgi") ||
                    requestedPage.Contains("ptz.cgi") ||
                    requestedPage.Contains("security.cgi"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the translate, dispatch and translate-back cycle for one request and returns true
        /// when it completes; failures inside the inner try are turned into an empty or translated
        /// text reply instead of escaping.
        /// </summary>
        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            StringBuilder contentStringBuilder = new StringBuilder();
            string responsePayload = null;
            HttpContext context = null;
            string command = string.Empty;

            // On récupère le ListenerBindingInfo correspondant à l'appel actuel
            // 1. On récupère le port auquel est bindé
            // 2. On retourne le ListenerBindingInfo associé lors de l'enregistrement au service
            ListenerBindingInfo lbi = null;

            HttpRequestArgs httpArgs = null;

            HttpLantedorMappingParsingResult mappingResult = new HttpLantedorMappingParsingResult();

            try
            {
                base.Process(request, response, session);

                // Blocks while ten requests across all instances are already inside; the matching
                // Release sits in the outer finally so it runs on every exit path below.
                s_RequestSemaphore.WaitOne();
                m_NbRequest++;
                if (LoggerActive)
                {
                    Console.WriteLine("!!!!!!!!!!!! Start: {0}", m_NbRequest);
                }

                try
                {
                    if (m_InternalWebServerService == null)
                    {
                        m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
                    }
                    // The listener_port header selects the ListenerBindingInfo registered for that
                    // port; when none is found lbi stays null and no call context entries are set.
                    lbi = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers["listener_port"]));
                    if (lbi != null)
                    {
                        lbi.ModuleProvider = ListenerModuleProvider.Lantedor;
                        // TranslateUri and the translation helpers read this binding back from the
                        // tid entry to get BoardId, so it has to be stored before the request is
                        // rewritten.
                        AltetixCallContext.GetInstance()["tid"] = lbi;
                        AltetixCallContext.GetInstance()["lep"] = request.Headers["local_endpoint"];
                        AltetixCallContext.GetInstance()["rep"] = request.Headers["remote_addr"];
                    }

                    // TranslateUri sets IsSpecificCall on this context for storage.cgi and
                    // ptz.cgi, which it handles itself, so the .ion dispatch below is skipped for
                    // those two.
                    context = new HttpContext(request, response, session, lbi);

                    // convert the incoming Lantedor AMMP api URL to an Altetix equivalent URL
                    m_Logger.Log(TraceModule.TRACEMODULE_HTTP, TraceLevel.Verbose, "ProcessRequest: {0} from client: {1} : {2}", request.Uri.ToString(), request.Headers["remote_addr"], request.Headers["remote_port"]);
                    InternalLogRequest(string.Format("Request: {0} from client: {1} : {2}\r\n", request.Uri.ToString(), request.Headers["remote_addr"], request.Headers["remote_port"]));
                    if (LoggerActive)
                    {
                        Console.WriteLine("Request: {0} from client: {1} : {2}\r\n", request.Uri.ToString(), request.Headers["remote_addr"], request.Headers["remote_port"]);
                    }

                    // Rewrites context.Request in place (the URI, and for some commands the body
                    // and content type) and fills mappingResult, which the reply translation needs
                    // afterwards.
                    TranslateUri(context, mappingResult);

                    // Taken from a shared pool and returned by Checkin in the finally block;
                    // textplain is only the starting format, and the finally block sends the reply
                    // according to whatever format the args hold at the end.
                    httpArgs = WebServerService.HttpRequestArgsPool.Checkout();
                    httpArgs.ResponseFormat = ResponseFormat.textplain;
                        
                    if (!context.IsSpecificCall)
                    {
                        // After rewriting, the last URI segment names the .ion service, e.g.
                        // configuration.ion gives the lookup key configuration once .ion is
                        // removed.
                        command = (string)request.UriParts.GetValue(request.UriParts.Length - 1);

                        int index = command.IndexOf(".ion");
                        if (!httpArgs.Parse(request))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }

                        // A manager version of 0 disables the check; otherwise a request
                        // announcing a lower IonVersion than the manager's is rejected with code
                        // 402.
                        if (HttpServicesManager.GetInstance().IonApiVersion > 0 &&
                            httpArgs.IonVersion < HttpServicesManager.GetInstance().IonApiVersion)
                        {
                            throw new IonException("E_VERSION_NOTCOMPATIBLE", 402);
                        }

                        string extKey = command.Remove(index, ".ion".Length);
                        HttpService service = HttpServicesManager.GetInstance().GetHttpService(extKey);
                        if (service == null)
                            throw new IonException("E_SERVICE_NOT_FOUND", 100, command);

                        if (context.Request != null)
                        {
                            // The service's string result becomes the payload handed to
                            // TranslateResultPayload; for param.cgi that translation reads the
                            // attributes in httpArgs rather than this string.
                            responsePayload = service.ProcessRequest(context, httpArgs);
                        }
                    }

                    // Convert the resulting payload (from the Ionode API) to the Lantedor API's payload equivalent
                    responsePayload = TranslateResultPayload(context, responsePayload, mappingResult, httpArgs);
                    InternalLogRequest("Payload after processing", false);
                    InternalLogRequest(string.Format("{0}\r\n", responsePayload), false);
                }
                catch (System.Security.SecurityException)
                {
                    // A security failure yields an empty payload, which the finally block sends as
                    // a 200 text reply containing only a line end.
                    responsePayload = string.Empty;
                }
                catch (CpuUnavailableException)
                {
                    responsePayload = string.Empty;
                    m_Logger.Log(TraceModule.TRACEMODULE_HTTP, TraceLevel.Verbose, "Http call : {0} failed, because the target board has been marked not alive.", request.Uri);
                }
                catch (IonException)
                {
                    responsePayload = string.Empty;
                    // IonException replies still pass through TranslateResultPayload, starting
                    // from an empty payload, so the reply keeps the .cgi format of the requested
                    // command.
                    responsePayload = TranslateResultPayload(context, responsePayload, mappingResult, httpArgs);
                }
                catch (Exception)
                {
                    // Any other failure, including the unsupported-command exceptions thrown for
                    // security.cgi, sends an empty text reply.
                    responsePayload = string.Empty;
                }
                finally
                {
                    // Removes the binding and local endpoint stored for this call once the reply
                    // is about to be sent.
                    if (AltetixCallContext.GetInstance()["tid"] != null)
                    {
                        AltetixCallContext.GetInstance().Remove("tid");
                        AltetixCallContext.GetInstance().Remove("lep");
                    }

                    // A null httpArgs means the failure came before the pool checkout; the reply
                    // is then plain ASCII text made of the payload plus CRLF, sent only if nothing
                    // was sent yet.
                    if (httpArgs == null || httpArgs.ResponseFormat == ResponseFormat.textplain)
                    {
                        response.Encoding = Encoding.ASCII;
                        response.ContentType = "text/plain";

                        contentStringBuilder.Append(responsePayload);
                        contentStringBuilder.Append("\r\n");

                        response.Status = HttpStatusCode.OK;

                        string content = contentStringBuilder.ToString();

                        if (!response.Sent)
                        {
                            response.Send(content);
                        }
                    }
                    else if (httpArgs.ResponseFormat == ResponseFormat.persisttextplain)
                    {
                        response.Encoding = Encoding.ASCII;
                        response.ContentType = "text/plain";

                        response.Status = HttpStatusCode.OK;

                        // For persisttextplain the payload is a file path: the file is streamed as
                        // a multipart reply when it exists and is deleted afterwards.
                        if (!response.Sent && File.Exists(responsePayload))
                        {
                            response.SendMultipart(string.Empty, responsePayload, "\r\n");
                        }

                        if (File.Exists(responsePayload))
                        {
                            File.Delete(responsePayload);
                        }
                    }

                    else if (httpArgs.ResponseFormat == ResponseFormat.imagejpeg)
                    {
                        // Only the content type and status are set for JPEG; no body is written in
                        // this branch.
                        response.ContentType = "image/jpeg";

                        response.Status = HttpStatusCode.OK;
                    }
                    else if (httpArgs.ResponseFormat == ResponseFormat.compressedxml)
                    {
                        response.ContentType = "text/xml";
                        // The payload names a file that WriteFile sends; the gzip Content-Encoding
                        // header is added alongside the XML content type.
                        response.AddHeader("Content-Encoding", "gzip");
                        response.Status = HttpStatusCode.OK;

                        response.WriteFile(responsePayload);

                    }
                    else if (httpArgs.ResponseFormat == ResponseFormat.compressedfile)
                    {
                        // Sent as an attachment with a fixed download name; the payload again
                        // names the file to write.
                        response.ContentType = "application/x-tar";
                        response.AddHeader("Content-Disposition", "attachment; filename=altetix.zip");
                        response.Status = HttpStatusCode.OK;

                        response.WriteFile(responsePayload);

                    }

                    if (httpArgs != null)
                    {
                        // Returns the args to the shared pool on every path that checked one out.
                        WebServerService.HttpRequestArgsPool.Checkin(httpArgs);
                    }

                    if (lbi != null && lbi.CallComplete != null)
                    {
                        // Completion callbacks registered on the listener binding run once, after
                        // the reply handling above.
                        lbi.CallComplete();

                        // Each handler is then removed from the delegate, so the next request on
                        // the same binding does not run them again.
                        foreach (CallCompleteDelegate @delegate in lbi.CallComplete.GetInvocationList())
                        {
                            lbi.CallComplete = (CallCompleteDelegate)Delegate.Remove(lbi.CallComplete, @delegate);
                        }
                    }
                }

                m_Logger.Log(TraceModule.TRACEMODULE_HTTP, TraceLevel.Verbose, "Terminating Request:" + command);
                return true;
            }
            finally
            {
                // Paired with the WaitOne above; m_NbRequest is decremented here only for the
                // console trace.
                s_RequestSemaphore.Release();
                m_NbRequest--;

                if (LoggerActive)
                {
                    Console.WriteLine("!!!!!!!!!!!! End: {0}", m_NbRequest);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread until Dispose signals m_DisposeEvent; each tick compares request
        /// activity with the configured watchdog timeout and fires an event when the heartbeat
        /// state changes.
        /// </summary>
        private void OmnicastWatchdog()
        {
            // Initial poll interval in milliseconds, used only until the system service is found.
            int wait = 2000;

            try
            {
                // WaitOne returns true when the dispose event is set, which ends the loop; a
                // timeout returns false and runs one check.
                while (!m_DisposeEvent.WaitOne(wait, true))
                {
                    try
                    {
                        // Until the system service is available no heartbeat check is made; each
                        // tick only retries the lookup.
                        if (m_SystemService == null)
                        {
                            m_SystemService = (ServiceManager.GetInstance().GetService("SystemService") as ISystemService);
                            if (m_SystemService != null)
                            {
                                // NvrWatchdogTimeout is multiplied by 1000 because WaitOne takes
                                // milliseconds, e.g. a timeout of 30 gives a 30000 ms tick.
                                wait = m_SystemService.NvrWatchdogTimeout * 1000;
                            }

                            // Skips the check on the tick where the service is first found, so the
                            // first real check comes one full timeout later.
                            continue;
                        }

                        // Are heartbeats enabled in the plugin ?
                        if (m_SystemService.NvrWatchdogEnabled)
                        {
                            // A reset forces the state back to alive, so if no request arrived
                            // during this tick a fresh lost event is fired just below.
                            if (m_SystemService.NvrWatchdogReset)
                            {
                                m_OmnicastIsAlive = true;
                            }
                            lock (m_LockObject)
                            {
                                // If OmnicastIsAlive is set to true, the timeout is exceeded else the last received HTTP request was still valid
                                if (!m_HeartBeat)
                                {
                                    // We have no response yet
                                    if (m_OmnicastIsAlive)
                                    {
                                        // Fired once per change from alive to lost; later silent
                                        // ticks do nothing because m_OmnicastIsAlive is now false.
                                        EventManagerArgs eventManagerArgs = new EventManagerArgs("NvrWatchdog");
                                        eventManagerArgs.Args.Add("NvrServerDetectMethod", RecorderService.NvrServerDetectMethod.ServerApiHeartbeat);
                                        EventManager.GetInstance().Fire(this, "System/NvrServerApiHeartbeatLost", eventManagerArgs);
                                        m_OmnicastIsAlive = false;
                                    }
                                }
                                else
                                {
                                    // Requests resumed after a loss: one restored event is fired
                                    // and the state returns to alive.
                                    if (!m_OmnicastIsAlive)
                                    {
                                        // Notify that we have resumed the heartbeat exchange
                                        EventManagerArgs eventManagerArgs = new EventManagerArgs("NvrWatchdog");
                                        eventManagerArgs.Args.Add("NvrServerDetectMethod", RecorderService.NvrServerDetectMethod.ServerApiHeartbeat);
                                        EventManager.GetInstance().Fire(this, "System/NvrServerApiHeartbeatRestored", eventManagerArgs);
                                        m_OmnicastIsAlive = true;
                                    }
                                    // Consumes the heartbeat, so the next tick needs a new request
                                    // to count as alive.
                                    m_HeartBeat = false;
                                }
                            }

                            // Re-read on every enabled tick, so a changed timeout setting takes
                            // effect on the next wait.
                            wait = m_SystemService.NvrWatchdogTimeout * 1000;
                        }
                    }
                    catch
                    {
                        // Ignore
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rewrites context.Request into an internal .ion request for the .cgi command named by the
        /// second path segment and records in result what TranslateResultPayload needs to translate
        /// the answer. Each branch sets builder's path and query; the final assignment replaces the
        /// request URI whichever branch ran.
        /// </summary>
        private void TranslateUri(HttpContext context, HttpLantedorMappingParsingResult result)
        {
            UriBuilder builder = new UriBuilder();
            // The rewritten URI keeps the client's address and port from the remote_addr and
            // remote_port headers; only its path and query are chosen per command.
            builder.Host = context.Request.Headers["remote_addr"];
            builder.Port = Convert.ToInt32(context.Request.Headers["remote_port"]);

            var lbi = ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]);

            var sb = new StringBuilder();
            StringBuilder contentStringBuilder = new StringBuilder();

            // parts[1] is the command segment, e.g. param.cgi in /api/param.cgi.
            var parts = context.Request.Uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // GET param.cgi reads parameters: each req=name query item is resolved through the
            // mapping tree and the results become a paramlist query on configuration.ion.
            if (String.Compare(parts[1], "param.cgi", true) == 0 &&
                context.Request.Method == "GET")
            {
                result.Method = "GET";
                result.Request = "param.cgi";
                // Splitting on both & and ? turns ?req=a.b&req=c.d into the items req=a.b and
                // req=c.d; each req item adds its own mapping entries to result.
                var parameters = context.Request.Uri.Query.Split(new char[] { '&', '?' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < parameters.Length; i++)
                {
                    var q = parameters[i];
                    if (LoggerActive)
                    {
                        Console.WriteLine(q);
                    }
                    var subParts = q.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    // On obtient une chaine ayant la forme suivante : videoinput.h264_1.mode
                    if (subParts.Length == 2 && subParts[0] == "req")
                    {
                        // The dotted name is kept as tokens because GetHttpMappingAttribute walks
                        // them one by one through the component tree.
                        result.ComponentAttributeTokens = new List<string>(subParts[1].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries));
                        GetHttpMappingAttribute(result, subParts[1]);
                    }
                }

                // Builds the comma-separated internal names; error entries are skipped, so they
                // never reach the internal request.
                sb.Append(TranslateIncomingGetUri(context, result));

                if (sb.Length > 0)
                {
                    // When no name resolved, sb is empty and the request is sent without a query.
                    builder.Query = "sel=paramlist&format=text&params=" + sb.ToString();
                }

                builder.Path = "/services/configuration.ion";
                InternalLogRequest(string.Format("Request after translation: {0}", builder.Uri), false);
            }
            else if (parts[1].StartsWith("param.cgi") &&
                     context.Request.Method == "POST")
            {
                // POST param.cgi sets parameters from a body of name=value lines, which is
                // translated into a setparams XML body for configuration.ion.
                string bodyContent = null;

                result.Method = "POST";
                result.Request = "param.cgi";

                // The body is read to the end whatever its content type; the second branch only
                // adds a guard that leaves bodyContent null if reading fails.
                using (var sr = new StreamReader(context.Request.Body, Encoding.Default))
                {
                    if (context.Request.ContentType != null &&
                        StringUtility.StringStartsWithIgnoreCase(context.Request.ContentType, "text/plain"))
                    {
                        bodyContent = sr.ReadToEnd();
                    }
                    else
                    {
                        // Les requêtes provenees d'AVC PRO, ont pour ContentType "text/html"
                        // Alors que les requetes provenant du browser ont pour ContentType "text/plain"
                        try
                        {
                            bodyContent = sr.ReadToEnd();
                        }
                        catch
                        { }
                    }
                }

                InternalLogRequest("Payload before translation", false);
                InternalLogRequest(string.Format("{0}", bodyContent), false);

                var reader = new StringReader(bodyContent);
                string line = null;

                // Each body line is one assignment; lines that do not split into exactly two parts
                // on = are ignored, so a value containing = is dropped.
                while ((line = reader.ReadLine()) != null)
                {
                    var tokens = line.Split(new char[] { '=' }, StringSplitOptions.None);
                    if (tokens.Length == 2)
                    {
                        result.ComponentAttributeTokens = new List<string>(tokens[0].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries));

                        GetHttpMappingAttribute(result, tokens[0]);

                        // The value is stored twice: MappingAttributesValues may be rewritten by
                        // the set rules, while MappingOriginalAttributesValues keeps what the
                        // client sent for echoing in the reply.
                        result.MappingAttributesValues.Add(tokens[1]);
                        result.MappingOriginalAttributesValues.Add(tokens[1]);
                    }
                }

                // Returns CRLF-separated internal name=value lines, with #error lines for names
                // that are not supported.
                bodyContent = TranslateIncomingPostMessage(context, result);

                // Wraps the lines as
                // <configuration.ion><setparams>...</setparams></configuration.ion>; the flush and
                // the seek to 0 are needed so the service reads the new body from its start.
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter writer = new StreamWriter(memoryStream);
                writer.WriteLine("<configuration.ion>");
                writer.WriteLine("<setparams>");
                writer.WriteLine(bodyContent);
                writer.WriteLine("</setparams>");
                writer.WriteLine("</configuration.ion>");
                writer.Flush();

                memoryStream.Seek(0, SeekOrigin.Begin);

                // The original body stream is replaced by the XML document and the content type is
                // set to text/xml to match it.
                context.Request.Body = memoryStream;
                context.Request.ContentType = "text/xml";

                builder.Query = "action=setparams&format=text";

                builder.Path = "/services/configuration.ion";
                InternalLogRequest(string.Format("Request after translation: {0}", builder.Uri), false);
                InternalLogRequest("Payload after translation", false);
                InternalLogRequest(string.Format("{0}", bodyContent), false);
            }
            else if (String.Compare(parts[1], "events.cgi", true) == 0)
            {
                // events.cgi becomes an events subscription on system.ion, with a new event
                // dispatcher attached to the context.
                context.EventDispatcher = new HttpLantedorEventDispatcher();
                result.Request = "events.cgi";
                StringBuilder stringBuilder = new StringBuilder();
                // The whole query is lowercased first, so keys and values such as ALL or On are
                // compared in lower case.
                var parameters = context.Request.Uri.Query.ToLower().Split(new char[] { '&', '?' }, StringSplitOptions.RemoveEmptyEntries);
                int countSubs = 0;
                // A heartbeat of 10 and no id are the defaults when the query omits them; an id
                // left at -1 is not put into the rewritten query.
                int heartbeat = 10;
                int id = -1;

                for (int i = 0, l = parameters.Length; i < l; i++)
                {
                    var param = parameters[i].ToLower();

                    if (param.StartsWith("videosignal"))
                    {
                        // Splitting on = and : turns videosignal:2=on into videosignal, 2 and on,
                        // which with BoardId 0 becomes subs_0=videosignal:2:0=on; an input of all
                        // becomes *.
                        var subParts = parameters[i].Split(new char[] { '=', ':' }, StringSplitOptions.RemoveEmptyEntries);

                        if (stringBuilder.Length > 0)
                            stringBuilder.Append("&");
                        stringBuilder.AppendFormat("subs_{0}=videosignal:{1}:{3}={2}", countSubs++,
                                                    string.Compare(subParts[1], "all", true) == 0 ? "*" : subParts[1], subParts[2], lbi.BoardId);
                    }
                    else if (param.StartsWith("motionevent"))
                    {
                        var subParts = parameters[i].Split(new char[] { '=', ':' }, StringSplitOptions.RemoveEmptyEntries);

                        if (stringBuilder.Length > 0)
                            stringBuilder.Append("&");
                        stringBuilder.AppendFormat("subs_{0}=motionevent:{1}:{3}={2}", countSubs++,
                                                    string.Compare(subParts[1], "all", true) == 0 ? "*" : subParts[1], subParts[2], lbi.BoardId);
                    }
                    // This is a separate if, so after the videosignal and motionevent tests the
                    // inputpin, customevent, heartbeat and id chain is also checked for the same
                    // item; an input pin maps to a statechange subscription.
                    if (param.StartsWith("inputpin"))
                    {
                        var subParts = parameters[i].Split(new char[] { '=', ':' }, StringSplitOptions.RemoveEmptyEntries);

                        if (stringBuilder.Length > 0)
                            stringBuilder.Append("&");
                        stringBuilder.AppendFormat("subs_{0}=statechange:{1}:{3}={2}", countSubs++,
                                                        string.Compare(subParts[1], "all", true) == 0 ? "*" : subParts[1], subParts[2], lbi.BoardId);
                    }
                    else if (param.StartsWith("customevent"))
                    {
                        // Custom event names contain spaces, so the item is URL-decoded before
                        // splitting; e.g. customevent:edge recorder started=on maps to an
                        // edgerecorderstatechange subscription.
                        var subParts = System.Web.HttpUtility.UrlDecode(parameters[i]).Split(new char[] { '=', ':' }, StringSplitOptions.RemoveEmptyEntries);

                        if (subParts[1] == "all" || string.Compare(subParts[1], "Edge recorder started", true) == 0 || string.Compare(subParts[1], "Edge recorder stopped", true) == 0)
                        {
                            if (stringBuilder.Length > 0)
                                stringBuilder.Append("&");
                            // Recorder and recording events map to two different subscriptions and
                            // a name of all adds both; the recorder form carries no board id, the
                            // recording form does.
                            stringBuilder.AppendFormat("subs_{0}=edgerecorderstatechange:*={1}", countSubs++, subParts[2]);
                        }

                        if (subParts[1] == "all" || string.Compare(subParts[1], "Edge recording started", true) == 0 || string.Compare(subParts[1], "Edge recording stopped", true) == 0)
                        {
                            if (stringBuilder.Length > 0)
                                stringBuilder.Append("&");
                            stringBuilder.AppendFormat("subs_{0}=edgerecordingstatechange:*:{2}={1}", countSubs++, subParts[2], lbi.BoardId);
                        }
                    }
                    else if (param.StartsWith("heartbeat"))//&heartbeat=10
                    {
                        // A value that does not parse sets heartbeat to 0, because int.TryParse
                        // writes 0 on failure.
                        int.TryParse(parameters[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1], out heartbeat);
                    }
                    else if (param.StartsWith("id"))
                    {
                        int.TryParse(parameters[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1], out id);
                    }
                }
                // Example: ?videosignal:all=on&heartbeat=5 with BoardId 0 gives
                // sel=events&subs_0=videosignal:*:0=on&heartbeat=5.
                builder.Query = "sel=events" + (stringBuilder.Length > 0 ? "&" + stringBuilder.ToString() : "") + "&heartbeat=" + heartbeat.ToString() + (id != -1 ? "&id=" + id.ToString() : string.Empty);
                builder.Path = "/services/system.ion";
            }
            else if (String.Compare(parts[1], "identify.cgi", true) == 0)
            {
                result.Request = "identify.cgi";
                builder.Query = "action=identify&state=on";
                builder.Path = "/services/system.ion";
            }
            else if (String.Compare(parts[1], "reboot.cgi", true) == 0)
            {
                result.Request = "reboot.cgi";
                string queryParams = "action=reboot";
                // Board 0 reboots without an id parameter; any other BoardId is added as &id=N.
                if (context.ListenerBindingInfo.BoardId != 0) { queryParams += "&id=" + context.ListenerBindingInfo.BoardId; }

                builder.Query = queryParams;
                builder.Path = "/services/system.ion";
            }
            else if (String.Compare(parts[1], "mjpegvideo.cgi", true) == 0)
            {
                result.Request = "mjpegvideo.cgi";
                // mjpegvideo.cgi maps to an MJPEG request on media.ion for one video input.
                var parameters = context.Request.Uri.Query.ToLower().Split(new char[] { '&', '?' }, StringSplitOptions.RemoveEmptyEntries);
                string source = null;

                for (int i = 0, l = parameters.Length; i < l; i++)
                {
                    if (parameters[i].Contains("inputnumber"))
                    {
                        var subParts = parameters[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                        // inputnumber=2 on board 0 gives the source videoinput_2:0; without
                        // inputnumber the source part of the query is left empty.
                        source = "videoinput_" + subParts[1] + ":" + lbi.BoardId;
                    }
                }

                contentStringBuilder.Remove(0, contentStringBuilder.Length);
                contentStringBuilder.AppendFormat("sel=mjpeg&source={0}", source);

                builder.Path = "/services/media.ion";
                builder.Query = contentStringBuilder.ToString();
            }
            else if (String.Compare(parts[1], "rtpvideodecode.cgi", true) == 0)
            {
                result.Request = "rtpvideodecode.cgi";
                result.Method = "POST";

                // RTP video decode is done by enabling or disabling a videortp data source for the
                // chosen output through a configuration setparams body.
                var parameters = context.Request.Uri.Query.ToLower().Split(new char[] { '&', '?' }, StringSplitOptions.RemoveEmptyEntries);
                string ipAddress = null;
                IPAddressEx parsedIpAddress = IPAddressEx.None;
                string port = null;
                bool enable = false;
                bool disable = false;
                int sessionId = -1;
                string codec = null;
                string output = "1";// Default video output

                #region PARSING
                // Parsing arguments
                //    http://10.50.10.213/api/rtpvideodecode.cgi?action=start&codec=H264&dstport=49500&ipaddress=10.51.10.6&outputnumber=1
                //    http://10.50.10.213/api/rtpvideodecode.cgi?action=stop&sessionid=1
                for (int i = 0, l = parameters.Length; i < l; i++)
                {
                    // Items are matched by substring in the order of this chain, so the first
                    // matching key wins; outputnumber falls back to the default of 1 when absent.
                    var subParts = parameters[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parameters[i].Contains("outputnumber"))
                        output = subParts[1];
                    else if (parameters[i].Contains("ipaddress"))
                    {
                        ipAddress = subParts[1];
                        // An unparsable address is kept as IPAddressEx.None, so the
                        // IsIPv4Multicast tests below still have an object to check.
                        parsedIpAddress = IPAddressEx.TryParse(ipAddress) ?? IPAddressEx.None;
                    }
                    else if (parameters[i].Contains("dstport"))
                        port = subParts[1];
                    else if (parameters[i].Contains("codec"))
                    {
                        codec = subParts[1];
                        // The API codec name hevc is stored under the internal name h265; the get
                        // rules perform the reverse rename.
                        if (codec == "hevc")
                            codec = "h265";
                    }
                    else if (parameters[i].Contains("action"))
                    {
                        // Only start and stop are recognised; any other action leaves both flags
                        // false and no data source is touched.
                        enable = subParts[1] == "start";
                        disable = subParts[1] == "stop";
                    }
                    else if (parameters[i].Contains("sessionid"))
                    {
                        sessionId = Convert.ToInt32(subParts[1]);
                    }
                }
                #endregion

                string datasource = "";     // Altetix data source name
                string osd = "";            // Altetix osd name

                // Start: the data source and OSD are named after the output, e.g. outputnumber=3
                // gives datasource_3 and osd_3, and a fresh session id is allocated.
                if (enable)
                {
                    // Need to create Altetix data source on output board track
                    datasource = "datasource_" + output;
                    osd = "osd_" + output;
                    // For streaming multicast, we need sessionId to be an ID generated by Altetix!
                    sessionId = Interlocked.Increment(ref m_NextLantedorSessionId);
                    // The dictionary is shared by concurrent requests, hence the lock; starting
                    // the same output again replaces its stored id, so only the latest id can stop
                    // it.
                    lock (m_CurrentLantedorSessions)
                    {
                        m_CurrentLantedorSessions[datasource] = sessionId;
                    }
                    result.SessionId = sessionId.ToString();
                }

                // Stop: the data source is found by scanning for the given session id; an unknown
                // id leaves datasource empty.
                if (disable)
                {
                    lock (m_CurrentLantedorSessions)
                    {
                        foreach (string key in m_CurrentLantedorSessions.Keys)
                        {
                            if (m_CurrentLantedorSessions[key] == sessionId)
                            {
                                datasource = key;
                                break;
                            }
                        }
                    }
                }

                // Only a resolved data source produces a setparams body; otherwise the request
                // keeps its original body and builder keeps its default path.
                if (!string.IsNullOrEmpty(datasource))
                {
                    builder.Path = "/services/configuration.ion";
                    builder.Query = "action=setparams&format=text";
                    MemoryStream memoryStream = new MemoryStream();
                    StreamWriter writer = new StreamWriter(memoryStream);

                    #region Mapping
                    /*
                    <set>
                        <datasource_5>
                            <name>LantedorAPI Stream RTP</name>
                        </datasource_5>
                        <datasource_5>
                            <enabled>true</enabled>
                            <datatype>videortp</datatype>
                            <streammode>unicast</streammode>
                            <streammulticastgroup>127.0.0.1</streammulticastgroup>
                            <streammulticastsource>127.0.0.1</streammulticastsource>
                            <streamttl>1</streamttl>
                            <streamport>5000</streamport>
                            <streampassword/>
                            <defaultcodec>h264</defaultcodec>
                        </datasource_5>
                    </set>
                    */
                    #endregion

                    writer.WriteLine("<configuration.ion>");
                    writer.WriteLine("<setparams>");
                    if (enable)
                    {
                        // Names, port and codec are written only on start; stop only rewrites the
                        // enable, type and addressing lines.
                        writer.WriteLine("{0}.name=LantedorAPI Stream {1}", datasource, output);
                        writer.WriteLine("{0}.name=LantedorAPI Stream {1}", osd, output);
                        writer.WriteLine("{0}.streamport={1}", datasource, port);
                        writer.WriteLine("{0}.defaultcodec={1}", datasource, codec);
                    }

                    if (enable || disable)
                    {
                        writer.WriteLine("{0}.enabled={1}", datasource, enable ? "true" : "false");
                        writer.WriteLine("{0}.datatype=videortp", datasource);
                        // A multicast destination switches the source to multicast with that
                        // address as group; any other address gives unicast with group 0.0.0.0.
                        writer.WriteLine("{0}.streammode={1}", datasource, parsedIpAddress.IsIPv4Multicast ? "multicast" : "unicast");
                        writer.WriteLine("{0}.streammulticastgroup={1}", datasource, parsedIpAddress.IsIPv4Multicast ? ipAddress : "0.0.0.0");
                        writer.WriteLine("{0}.streammulticastsource=0.0.0.0", datasource);
                    }

                    writer.WriteLine("</setparams>");
                    writer.WriteLine("</configuration.ion>");
                    writer.Flush();

                    memoryStream.Seek(0, SeekOrigin.Begin);
                    // ContentLength is updated here too, to the length of the new XML body.
                    context.Request.Body = memoryStream;
                    context.Request.ContentType = "text/xml";
                    context.Request.ContentLength = (int)memoryStream.Length;
                }
            }
            else if (String.Compare(parts[1], "rtpaudiodecode.cgi", true) == 0)
            {
                result.Request = "rtpaudiodecode.cgi";

                // Audio decode is passed to media.ion as an audiooutput request; a missing source,
                // address or port is sent as -1.
                var parameters = context.Request.Uri.Query.ToLower().Split(new char[] { '&', '?' }, StringSplitOptions.RemoveEmptyEntries);
                string codec = "G711";
                string source = null;
                string ipAddress = null;
                string port = null;
                bool enable = true;
                int sessionId = -1;

                #region PARSING
                // Parsing arguments
                //    http://10.50.10.213/api/rtpaudiodecode.cgi?ipaddress=10.51.10.6&dstport=65535&outputnumber=1
                //    http://10.50.10.213/api/rtpaudiodecode.cgi?action=stop&sessionid=1
                for (int i = 0, l = parameters.Length; i < l; i++)
                {
                    var subParts = parameters[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    // outputnumber=1 on board 0 gives audiooutput_1:0.codec.
                    if (parameters[i].Contains("outputnumber"))
                        source = "audiooutput_" + subParts[1] + ":" + lbi.BoardId + ".codec";
                    else if (parameters[i].Contains("ipaddress"))
                        ipAddress = subParts[1];
                    else if (parameters[i].Contains("dstport"))
                        port = subParts[1];
                    else if (parameters[i].Contains("action"))
                    {
                        if (subParts[1] == "stop")
                            enable = false;
                    }
                    else if (parameters[i].Contains("sessionid"))
                        sessionId = Convert.ToInt32(subParts[1]);
                    else if (parameters[i].Contains("codec"))
                        codec = subParts[1].ToUpper();
                }
                #endregion

                contentStringBuilder.Remove(0, contentStringBuilder.Length);
                // start carries True or False from enable.ToString(), which is False only when
                // action=stop was given.
                contentStringBuilder.AppendFormat("sel=audiooutput&source={0}&ip={1}&port={2}&start={3}&codec={4}",
                        string.IsNullOrEmpty(source) ? "-1" : source, string.IsNullOrEmpty(ipAddress) ? "-1" : ipAddress, string.IsNullOrEmpty(port) ? "-1" : port, enable.ToString(), codec);

                if (!enable)
                {
                    // The session id is sent only on stop, and is -1 when the query did not give
                    // one.
                    contentStringBuilder.AppendFormat("&sessionid={0}", sessionId.ToString());
                }

                builder.Path = "/services/media.ion";
                builder.Query = contentStringBuilder.ToString();
            }
            else if (String.Compare(parts[1], "storage.cgi", true) == 0)
            {
                // storage.cgi is served here rather than by an .ion service: sequencesearch fills
                // a new session with clips and nextresults selects an existing one, and
                // TranslateResultPayloadAfterOperation writes the reply.
                context.IsSpecificCall = true;
                result.Request = "storage.cgi";

                string[] tokens = null;
                // ?req=sequencesearch splits into req and sequencesearch; nothing happens unless
                // the first token is req.
                tokens = context.Request.Uri.Query.ToLower().Split(new char[] { '?', '=', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens[0] == "req")
                {
                    if (m_Recorder == null)
                    {
                        // The recorder is resolved on first use and cached for later searches.
                        m_Recorder = (IMediaRecorder)ServiceManager.GetInstance().GetService("RecorderService");
                    }

                    SequenceSearchSession session = null;
                    if (tokens[1] == "sequencesearch")
                    {
                        IonStopWatch watch = IonStopWatch.StartNew("SequenceSearch Start");

                        // The new session gets the next numeric id, the widest time range and at
                        // most 30 results, until the body narrows them.
                        session = m_SessionStore.Create();

                        int sessionId = 0;
                        lock (m_LockObject)
                        {
                            sessionId = m_NextSequenceSearchSessionId++;
                        }
                        session.SetId(sessionId.ToString());
                        result.SessionId = session.Id;
                        session.Created = DateTime.Now;
                        session.Sources = string.Empty;
                        session.Start = DateTime.MinValue;
                        // 'MaxValue' must be the default, if the 'end' QueryParam is not specified
                        session.End = DateTime.MaxValue;
                        session.MaxResults = 30;
                        session.UseUtcFormat = true;

                        StreamReader reader = new StreamReader(context.Request.Body);
                        reader.ReadToEnd();
                        context.Request.Body.Position = 0;

                        XmlReaderSettings readerSettings = new XmlReaderSettings
                        {
                            XmlResolver = null,
                            // DTD Processing generates a security vulnerability
                            DtdProcessing = DtdProcessing.Prohibit
                        };

                        // Elements are matched by name case-insensitively, and parse errors inside
                        // each element are swallowed, so a bad value keeps the default.
                        XmlReader xmlReader = XmlReader.Create(reader, readerSettings);
                        while (xmlReader.Read())
                        {
                            if ((String.Compare(xmlReader.Name, "VideoInputNum", true) == 0) &&
                                xmlReader.NodeType == XmlNodeType.Element)
                            {
                                string strElem = null;

                                try
                                {
                                    strElem = xmlReader.ReadElementContentAsString();
                                    if (strElem != string.Empty)
                                    {
                                        var info = AltetixCallContext.GetInstance()["tid"] as ListenerBindingInfo;

                                        // VideoInputNum 1,3 on board 0 gives the sources
                                        // videoinput_1:0,videoinput_3:0; the binding is read back
                                        // from the call context.
                                        var videoInputs = strElem.Split(',');
                                        for(int s = 0; s <videoInputs.Length; s++)
                                            session.Sources += string.Format("{0}videoinput_{1}:{2}", (s == 0 ? "" : ","), videoInputs[s], info.BoardId);

                                    }
                                }
                                catch
                                { }
                            }

                            if ((String.Compare(xmlReader.Name, "TimeSpan", true) == 0) &&
                                xmlReader.NodeType == XmlNodeType.Element)
                            {
                                // The inner loop stays inside TimeSpan until its end tag, picking
                                // up StartTime and EndTime.
                                while (xmlReader.Read())
                                {
                                    if ((String.Compare(xmlReader.Name, "TimeSpan", true) == 0) &&
                                        xmlReader.NodeType == XmlNodeType.EndElement)
                                    {
                                        break;
                                    }

                                    if ((String.Compare(xmlReader.Name, "StartTime", true) == 0) &&
                                        xmlReader.NodeType == XmlNodeType.Element)
                                    {
                                        try
                                        {
                                            // An empty element keeps the MinValue default; a value
                                            // matching none of the three formats throws and is
                                            // ignored.
                                            string strElem = xmlReader.ReadElementContentAsString();
                                            if (strElem != string.Empty)
                                            {
                                                // YYYY-MM-DDTHH:mm:ss.fffZ
                                                session.Start = DateTime.ParseExact(strElem, new string[]
                                                {
                                                    "yyyy-MM-ddTHH:mm:ss.fff",
                                                    "yyyy-MM-ddTHH:mm:ss.fffZ",
                                                    "yyyy-MM-ddTHH:mm:ss.fff'Z'"
                                                }, null, DateTimeStyles.AssumeUniversal);

                                                if(strElem.EndsWith("Z"))
                                                {
                                                    session.UseUtcFormat = true;
                                                }

                                            }
                                        }
                                        catch
                                        { }
                                    }

                                    if ((String.Compare(xmlReader.Name, "EndTime", true) == 0) &&
                                        xmlReader.NodeType == XmlNodeType.Element)
                                    {
                                        try
                                        {
                                            string strElem = xmlReader.ReadElementContentAsString();
                                            if (strElem != string.Empty)
                                            {
                                                // YYYY-MM-DDTHH:mm:ss.fffZ
                                                session.End = DateTime.ParseExact(strElem, new string[]
                                                {
                                                    "yyyy-MM-ddTHH:mm:ss.fff",
                                                    "yyyy-MM-ddTHH:mm:ss.fffZ",
                                                    "yyyy-MM-ddTHH:mm:ss.fff'Z'"
                                                }, null, DateTimeStyles.AssumeUniversal);

                                                if (strElem.EndsWith("Z"))
                                                {
                                                    session.UseUtcFormat = true;
                                                }
                                            }
                                        }
                                        catch
                                        { }
                                    }
                                }
                            }
                            if ((String.Compare(xmlReader.Name, "MaxResults", true) == 0) &&
                                xmlReader.NodeType == XmlNodeType.Element)
                            {
                                try
                                {
                                    string strElem = xmlReader.ReadElementContentAsString();
                                    if (strElem != string.Empty)
                                    {
                                        // MaxResults can only lower the limit, e.g. 10 gives 10
                                        // but 50 keeps 30; a non-number is ignored.
                                        uint maxresults = Convert.ToUInt32(strElem);
                                        if (session.MaxResults > maxresults)
                                        {
                                            session.MaxResults = maxresults;
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }

                        BoardInfoSerialNumber serialNumber = new BoardInfoSerialNumber();
                        BoardInfoWrapper.GetBoardSerialNumber(BoardInfoBoard.Host, ref serialNumber);

                        // Fetches the clips for the normalised sources and time range and queues
                        // them in the session.
                        List<IArchiveEntry> clips = InternalClipInfo(context, session);

                        session.Add(clips);
                        // Stored under its id so that nextresults requests can continue paging it.
                        m_SessionStore[session.Id] = session;

                        watch.Stop(string.Format("Session Id: {0}, Start: {1}, End: {2}, Session in store: {3}", session.Id, session.Start.ToString(), session.End.ToString(), m_SessionStore.Count));
                    }
                    else if (tokens[1] == "nextresults")
                    {
                        IonStopWatch watch = IonStopWatch.StartNew("NextResult Start");

                        XmlReaderSettings readerSettings = new XmlReaderSettings
                        {
                            XmlResolver = null,
                            // DTD Processing generates a security vulnerability
                            DtdProcessing = DtdProcessing.Prohibit
                        };

                        // nextresults reads the body as XML straight from the request stream.
                        XmlReader xmlReader = XmlReader.Create(context.Request.Body, readerSettings);

                        while (xmlReader.Read())
                        {
                            if ((String.Compare(xmlReader.Name, "SearchSessionId", true) == 0) &&
                                xmlReader.NodeType == XmlNodeType.Element)
                            {
                                try
                                {
                                    string strElem = xmlReader.ReadElementContentAsString();
                                    // An unknown id throws IonException, which Process routes
                                    // through reply translation.
                                    if (m_SessionStore.ContainsKey(strElem))
                                    {
                                        session = m_SessionStore[strElem];
                                        result.SessionId = session.Id;
                                    }
                                    else
                                    {
                                        throw new IonException("Invalid session ID");
                                    }

                                }
                                catch
                                {
                                    // Any failure while reading the id, including the unknown-id
                                    // case above, is reported as the same IonException.
                                    throw new IonException("Invalid session ID");
                                }
                            }

                            if ((String.Compare(xmlReader.Name, "MaxResults", true) == 0) &&
                                xmlReader.NodeType == XmlNodeType.Element)
                            {
                                try
                                {
                                    // Same lowering rule as for a new search; a MaxResults that
                                    // precedes SearchSessionId is ignored, because session is
                                    // still null and the error is swallowed.
                                    uint maxresults = (uint)xmlReader.ReadElementContentAsInt();
                                    if (session.MaxResults > maxresults)
                                    {
                                        session.MaxResults = maxresults;
                                    }
                                }
                                catch
                                { }
                            }
                        }
                        watch.Stop(string.Format("Session Id: {0}, Start: {1}, End: {2}, NextResultId: {4}, Session in store: {3}", session.Id, session.Start.ToString(), session.End.ToString(), m_SessionStore.Count, session.NextResult));
                    }
                }
            }
            else if (string.Compare(parts[1], "ptz.cgi", true) == 0)
            {
                // ptz.cgi commands go straight to the PTZ manager; no .ion service runs and the
                // reply is empty.
                context.IsSpecificCall = true;
                result.Request = "ptz.cgi";

                // Parsing
                int ptzNumber = -1;
                string source = null;
                int panSpeed = 0;
                int tiltSpeed = 0;
                int zoomSpeedSpeed = 0;
                int focusSpeed = 0;
                int irisSpeed = 0;
                int presetId = -1;
                int auxiliaryOutput = -1;

                bool goHome = false;
                bool gotoPreset = false;
                bool setPreset = false;
                bool clearPreset = false;
                bool auxiliaryOn = false;
                bool auxiliaryOff = false;

                PtzMoveCommand ptzMove = PtzMoveCommand.None;
                PtzZoomCommand ptzZoom = PtzZoomCommand.None;
                PtzIrisCommand ptzIris = PtzIrisCommand.None;
                PtzFocusCommand ptzFocus = PtzFocusCommand.None;

                string[] tokens = null;
                // The query is lowercased and split on ?, =, space and &, giving alternating key
                // and value tokens.
                tokens = context.Request.Uri.Query.ToLower().Split(new char[] { '?', '=', ' ', '&' }, StringSplitOptions.RemoveEmptyEntries);
                // Tokens are read in pairs, so every key, gohome included, must carry a value such
                // as gohome=1; the value given with gohome is not used.
                for (int i = 0; i < tokens.Length; i += 2)
                {

                    switch (tokens[i])
                    {
                        case "ptznumber":
                            ptzNumber = Convert.ToInt32(tokens[i + 1]);
                            // The PTZ number is turned into a source; when that yields null or
                            // empty, none of the commands below is sent.
                            source = m_PtzManager.GetSourceFromPtzId(ptzNumber);
                            break;

                        case "panspeed":
                            panSpeed = Convert.ToInt32(tokens[i + 1]);
                            // The sign picks the direction and the magnitude is kept: panspeed=-40
                            // sets LeftStart with speed 40, 40 sets RightStart, and 0 sets both
                            // stop flags.
                            if (panSpeed > 0)
                            {
                                ptzMove |= PtzMoveCommand.RightStart;
                            }
                            else if (panSpeed < 0)
                            {
                                panSpeed *= -1;
                                ptzMove |= PtzMoveCommand.LeftStart;
                            }
                            else
                            {
                                // Zero stops both directions of this axis; the tilt, zoom, focus
                                // and iris cases below follow the same sign rule.
                                ptzMove |= PtzMoveCommand.LeftStop | PtzMoveCommand.RightStop;
                            }

                            break;
                        case "tiltspeed":

                            tiltSpeed = Convert.ToInt32(tokens[i + 1]);
                            if (tiltSpeed > 0)
                            {
                                ptzMove |= PtzMoveCommand.UpStart;
                            }
                            else if (tiltSpeed < 0)
                            {
                                tiltSpeed *= -1;
                                ptzMove |= PtzMoveCommand.DownStart;
                            }
                            else
                            {
                                ptzMove |= PtzMoveCommand.UpStop | PtzMoveCommand.DownStop;
                            }
                            break;

                        case "zoomspeed":
                            zoomSpeedSpeed = Convert.ToInt32(tokens[i + 1]);
                            if (zoomSpeedSpeed > 0)
                            {
                                ptzZoom |= PtzZoomCommand.ZoomIn;
                            }
                            else if (zoomSpeedSpeed < 0)
                            {
                                zoomSpeedSpeed *= -1;
                                ptzZoom |= PtzZoomCommand.ZoomOut;
                            }
                            else
                            {
                                ptzZoom |= PtzZoomCommand.ZoomInStop | PtzZoomCommand.ZoomOutStop;
                            }
                            break;

                        case "focusspeed":
                            focusSpeed = Convert.ToInt32(tokens[i + 1]);
                            if (focusSpeed > 0)
                            {
                                ptzFocus |= PtzFocusCommand.FocusIn;
                            }
                            else if (focusSpeed < 0)
                            {
                                focusSpeed *= -1;
                                ptzFocus |= PtzFocusCommand.FocusOut;
                            }
                            else
                            {
                                ptzFocus |= PtzFocusCommand.FocusInStop | PtzFocusCommand.FocusOutStop;
                            }
                            break;

                        case "irisspeed":
                            irisSpeed = Convert.ToInt32(tokens[i + 1]);
                            if (irisSpeed > 0)
                            {
                                ptzIris |= PtzIrisCommand.IrisOpen;
                            }
                            else if (irisSpeed < 0)
                            {
                                irisSpeed *= -1;
                                ptzIris |= PtzIrisCommand.IrisClose;
                            }
                            else
                            {
                                ptzIris |= PtzIrisCommand.IrisOpenStop | PtzIrisCommand.IrisCloseStop;
                            }
                            break;

                        case "gohome":
                            goHome = true;
                            break;

                        case "gotopreset":
                            presetId = Convert.ToInt32(tokens[i + 1]);
                            gotoPreset = true;
                            break;

                        case "setpreset":
                            presetId = Convert.ToInt32(tokens[i + 1]);
                            setPreset = true;
                            break;

                        case "clearpreset":
                            presetId = Convert.ToInt32(tokens[i + 1]);
                            clearPreset = true;
                            break;

                        case "setauxoff":
                            auxiliaryOutput = Convert.ToInt32(tokens[i + 1]);
                            auxiliaryOff = true;
                            break;

                        case "setauxon":
                            auxiliaryOutput = Convert.ToInt32(tokens[i + 1]);
                            auxiliaryOn = true;
                            break;
                    }
                }

                // Any pan or tilt flag sends one Move call that also carries the zoom command and
                // its speed.
                if (ptzMove != PtzMoveCommand.None &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.Move(source, ptzMove, panSpeed, tiltSpeed, 0, ptzZoom, zoomSpeedSpeed);
                }

                // Focus and iris are sent through the IImagingControl interface of the same
                // manager object.
                if (ptzFocus != PtzFocusCommand.None &&
                    !string.IsNullOrEmpty(source))
                {
                    ((IImagingControl)m_PtzManager).Focus(source, ptzFocus, focusSpeed);
                }

                if (ptzIris != PtzIrisCommand.None &&
                    !string.IsNullOrEmpty(source))
                {
                    ((IImagingControl)m_PtzManager).Iris(source, ptzIris);
                }

                // Zoom is sent on its own only when Move did not already carry it.
                if (ptzZoom != PtzZoomCommand.None &&
                    ptzMove == PtzMoveCommand.None &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.Zoom(source, ptzZoom, zoomSpeedSpeed);
                }

                // Home, presets and auxiliary outputs are independent, so one request can trigger
                // several of them, in this order.
                if (goHome &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.MoveToHomePosition(source);
                }

                if (gotoPreset &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.GotoPreset(source, presetId);
                }

                if (setPreset &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.SetPreset(source, presetId);
                }

                if (clearPreset &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.ClearPreset(source, presetId);
                }

                // auxiliaryOutput is the number given with setauxon or setauxoff.
                if (auxiliaryOn &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.Auxiliary(source, auxiliaryOutput, true, false);
                }

                if (auxiliaryOff &&
                    !string.IsNullOrEmpty(source))
                {
                    m_PtzManager.Auxiliary(source, auxiliaryOutput, false, false);
                }

            }
            else if (String.Compare(parts[1], "security.cgi", true) == 0)
            {
                // security.cgi is mapped to security.ion: GET req=certificates lists certificates,
                // and POST commands have their name=value body rebuilt as a security.ion XML
                // document.
                result.Method = context.Request.Method;
                result.Request = "security.cgi";


                // send update request to ionv3 api
                builder.Path = "/services/security.ion";

                // parse request
                string[] tokens = null;
                tokens = context.Request.Uri.Query.ToLower().Split(new char[] { '?', '=', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Nothing is rewritten unless the query starts with req and names a command; the
                // path is already security.ion.
                if (tokens.Length >= 2 && tokens[0] == "req")
                {
                    // GET requests
                    if (context.Request.Method == "GET")
                    {
                        if (tokens[1] == "certificates")
                        {
                            // LantedorAPI request
                            // http://172.31.1.252:8080/api/security.cgi?req=certificates
                            //
                            // AltetixAPI equivalent request
                            // http://172.31.1.252:80/services/security?sel=getallusercertificatesinfo

                            builder.Query = "sel=getallusercertificatesinfo";
                        }
                        else
                        {
                            // Unknown GET commands throw; Process catches this and replies with an
                            // empty body.
                            throw new Exception(string.Format("Invalid/unsupported LantedorAPI command: {0} {1}", context.Request.Method, tokens[1]));
                        }
                    }

                    // POST requests
                    if (context.Request.Method == "POST")
                    {
                        //read contents of POST request
                        string contents = "";
                        // POST bodies are split on CRLF, and each line with exactly one = is read
                        // as key=value; other lines are skipped.
                        using (var sr = new StreamReader(context.Request.Body, Encoding.Default))
                        {
                            contents = sr.ReadToEnd();
                        }

                        //convert tokens into lines
                        string[] lines = contents.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        InternalLogRequest("Payload before translation", false);
                        InternalLogRequest(contents, false);

                        // Builds a <csr> element from the certificate subject fields; each value
                        // goes through StringUtility.ToXml into a single-quoted attribute, and
                        // fields missing from the body stay empty.
                        if (tokens[1] == "generatecertificatesigningrequest")
                        {
                            // POST http://172.31.1.252:80/services/security.ion?action=generatecertificatesigningrequest
                            //
                            // request passed down to ionv3 api:
                            // <security.ion>
                            //<csr country="Canada" organization="Altetix" organizationunit="rnd" stateorprovince="Quebec" locality="Montreal" commonname="AltetixServerCertificate">
                            //</csr>
                            //</security.ion>


                            builder.Query = "action=generatecertificatesigningrequest";

                            string country = "";
                            string organization = "";
                            string organizationUnit = "";
                            string stateOrProvince = "";
                            string locality = "";
                            string commonName = "";
                            //loop through each line in the payload
                            foreach (string line in lines)
                            {
                                //split at "="
                                string[] fullLine = line.Split(new char[] { '=' });
                                //added for handling empty payload of type 'text/html'
                                if (fullLine.Length == 2)
                                {
                                    // Keys are compared in lower case, so CountryName and
                                    // countryname name the same field; x509extensions and
                                    // subjectaltname are read but not sent.
                                    switch (fullLine[0].ToLower())
                                    {
                                        case "countryname":
                                            country = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "organizationname":
                                            organization = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "organizationalunitname":
                                            organizationUnit = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "stateorprovincename":
                                            stateOrProvince = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "localityname":
                                            locality = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "commonname":
                                            commonName = StringUtility.ToXml(fullLine[1]);
                                            break;
                                        //unused
                                        case "x509extensions":
                                            break;

                                        case "subjectaltname":
                                            string subjectAltName = StringUtility.ToXml(fullLine[1]);
                                            break;
                                    }
                                }
                            }


                            //construct string request passed down to ionv3 api
                            contents = "<security.ion>"
                                + "<csr country='" + country
                                + "' organization='" + organization
                                + "' organizationunit='" + organizationUnit
                                + "' stateorprovince='" + stateOrProvince
                                + "' locality='" + locality
                                + "' commonname='" + commonName
                                + "' /></security.ion>";

                        }
                        // Upload certificates
                        // this request is sent when uploading a certificate
                        // translation of string request to XMLDocument request
                        else if (tokens[1] == "uploadcertificate")
                        {
                            // The friendly name and certificate text become attributes of a
                            // <certificate> element sent to addusercertificate.
                            builder.Query = "action=addusercertificate";

                            string friendlyName = "";
                            string certificate = "";
                            //loop through each line in the payload
                            foreach (string line in lines)
                            {
                                //split at "="
                                string[] fullLine = line.Split(new char[] { '=' });
                                //added for handling empty payload of type 'text/html'
                                if (fullLine.Length == 2)
                                {
                                    switch (fullLine[0].ToLower())
                                    {
                                        case "friendlyname":
                                            friendlyName = StringUtility.ToXml(fullLine[1]);
                                            break;

                                        case "certificate":
                                            certificate = StringUtility.ToXml(fullLine[1]);
                                            break;
                                    }
                                }
                            }

                            //construct string request passed down to ionv3 api
                            contents = "<security.ion>"
                            + "<certificate friendlyName='"
                            + friendlyName + "' certificate='" + certificate + "' /></security.ion>";

                        }
                        else if (tokens[1] == "setcertificateusage")
                        {
                            // The thumbprint and usage pair is sent to assignusercertificate.
                            builder.Query = "action=assignusercertificate";

                            string thumbprint = "";
                            string usage = "";

                            foreach (string line in lines)
                            {
                                //split at "="
                                string[] fullLine = line.Split(new char[] { '=' });
                                //added for handling empty payload of type 'text/html'
                                if (fullLine.Length == 2)
                                {
                                    switch (fullLine[0].ToLower())
                                    {
                                        case "thumbprint":
                                            thumbprint = StringUtility.ToXml(fullLine[1]);
                                            break;
                                        case "usage":
                                            usage = StringUtility.ToXml(fullLine[1]);
                                            break;
                                    }
                                }
                            }

                            contents = "<security.ion><certificate thumbprint='" + thumbprint + "' usage='" + usage + "' /></security.ion>";
                        }
                        else if (tokens[1] == "deletecertificate")
                        {
                            // Only certificatethumbprint lines are used, and the last one wins if
                            // several are given.
                            builder.Query =
                                "action=removeusercertificate";

                            string thumbprint = "";

                            // find thumbprint in lines
                            foreach (string line in lines)
                            {
                                //split at "="
                                string[] fullLine = line.Split(new char[] { '=' });
                                if (fullLine.Length == 2 && fullLine[0].ToLower() == "certificatethumbprint")
                                {
                                    thumbprint = StringUtility.ToXml(fullLine[1]);
                                }
                            }

                            //construct string request passed down to ionv3 api
                            contents = "<security.ion><certificate thumbprint='" + thumbprint + "' /></security.ion>";

                        }
                        else
                        {
                            throw new Exception(string.Format("Invalid/unsupported LantedorAPI command: {0} {1}", context.Request.Method, tokens[1]));
                        }


                        InternalLogRequest("Payload after translation", false);
                        InternalLogRequest(string.Format("{0}", contents), false);

                        //convert string into MemoryStream to be passed down to ionv3API
                        MemoryStream memoryStream = new MemoryStream();
                        // The XML replaces the original body, so security.ion receives the
                        // document instead of the text lines.
                        StreamWriter writer = new StreamWriter(memoryStream);
                        writer.WriteLine(contents);
                        writer.Flush();
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        context.Request.Body = memoryStream;
                        context.Request.ContentType = "text/xml";
                    }
                }
            }

            // Applied after every branch, so the request URI becomes builder's path and query even
            // for commands that set neither.
            context.Request.Uri = builder.Uri;
        }


        /// <summary>
        /// Normalises the session's sources and time range in place, then asks the recorder for the
        /// clips they cover, passing * as the input argument.
        /// </summary>
        private List<IArchiveEntry> InternalClipInfo(HttpContext context, SequenceSearchSession session)
        {
            string input = "*";

            // No requested inputs means every input on every board.
            if (String.IsNullOrEmpty(session.Sources) || session.Sources == "*")
            {
                session.Sources = "videoinput_*:*";
            }

            // A source without a board part gets board 0, e.g. videoinput_3 becomes
            // videoinput_3:0.
            if (session.Sources.IndexOf(':') == -1)
                session.Sources += ":0";

            // Only video input sources are accepted; anything else is rejected as an invalid query
            // string with code 101.
            if (!session.Sources.StartsWith("videoinput_"))
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            try
            {
                // A reversed range is swapped, e.g. start 12:00 and end 10:00 become 10:00 to
                // 12:00.
                if (session.Start > session.End)
                {
                    DateTime start = session.End;

                    session.End = session.Start;
                    session.Start = start;
                }
            }
            catch
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return m_Recorder.GetClipListInfo(input, session.Sources, session.Start, session.End, false);
        }

        /// <summary>
        /// Resolves one dotted name against the mapping tree and appends to result either the
        /// matching attribute, every attribute below a matching component (through
        /// CompleteGetHttpMappingAttribute), or an #error entry. Numeric tokens are looked up as #
        /// and their values collected in order; MappingAttributesNames receives the mapped prefix,
        /// e.g. a.2 for a.2.b.
        /// </summary>
        private void GetHttpMappingAttribute(HttpLantedorMappingParsingResult result, string fullName)
        {
            HttpLantedorMappingComponent component = null;
            StringBuilder tokensMapping = new StringBuilder();
            bool structureNotFound = false;

            List<string> components = null;
            if (LoggerActive && fullName.StartsWith("PTZ"))
            {
                Console.WriteLine("");
            }
            for (int i = 0, l = result.ComponentAttributeTokens.Count; i < l; i++)
            {
                string token = result.ComponentAttributeTokens[i];

                int query = -1;
                // Only positive integers count as instance numbers; 0 and non-numbers are treated
                // as names.
                int.TryParse(token, out query);

                if (query > 0)
                {
                    if (components == null)
                    {
                        components = new List<string>();
                    }
                    components.Add(token);

                    // Instances are matched through the # entry in the tree, while the number
                    // itself is kept in components and re-inserted into the mapped name.
                    token = "#";
                }
                if (component == null)
                {

                    // The first token must name a top-level component; otherwise the whole name
                    // becomes an error entry.
                    if (m_Components.ContainsKey(token))
                    {
                        component = m_Components[token];
                        tokensMapping.Append(token);
                        continue;
                    }
                    else
                    {
                        HttpLantedorMappingAttribute httpAttribute = new HttpLantedorMappingAttribute();
                        httpAttribute.Name = result.ComponentAttributeTokens[result.ComponentAttributeTokens.Count - 1];
                        result.MappingAttributes.Add(httpAttribute);
                        // The error name drops the last segment and the dot before it, e.g. a.2.zz
                        // gives #error.a.2, with zz kept as the attribute name.
                        result.MappingAttributesNames.Add("#error." + fullName.Remove(fullName.LastIndexOf(httpAttribute.Name) - 1));
                        structureNotFound = true;
                        break;
                    }
                }

                // A child component is descended into and its token appended; for an instance the
                // number is appended rather than #.
                if (component.Components.ContainsKey(token))
                {
                    component = component.Components[token];
                    if (query > 0)
                    {
                        tokensMapping.Append("." + query.ToString());
                    }
                    else
                    {
                        tokensMapping.Append("." + token);
                    }
                }
                else
                {
                    // An attribute ends the walk: its prefix and the collected instance numbers
                    // are recorded for the attribute's position in MappingAttributes.
                    if (component.Attributes.ContainsKey(token))
                    {
                        result.MappingAttributes.Add(component.Attributes[token]);
                        result.MappingAttributesNames.Add(tokensMapping.ToString());
                        // MappingInstance is keyed by that position, so the translators can fill
                        // the # placeholders of this entry.
                        result.MappingInstance.Add(result.MappingAttributes.Count - 1, components);
                        structureNotFound = true;
                        break;
                    }
                    else
                    {
                        HttpLantedorMappingAttribute httpAttribute = new HttpLantedorMappingAttribute();
                        httpAttribute.Name = result.ComponentAttributeTokens[result.ComponentAttributeTokens.Count - 1];
                        result.MappingAttributes.Add(httpAttribute);
                        result.MappingAttributesNames.Add("#error." + fullName.Remove(fullName.LastIndexOf(httpAttribute.Name) - 1));
                        structureNotFound = true;
                        break;
                    }
                }
            }

            // The walk ended on a component, so every attribute beneath it is expanded.
            if (!structureNotFound)
            {
                CompleteGetHttpMappingAttribute(result, component, tokensMapping.ToString(), components);
            }
        }

        /// <summary>
        /// Adds each attribute of the component under the current name or, when it has none,
        /// recurses into its child components with the child name appended. Positive numeric child
        /// names are appended to indexes, and the same list object is recorded for every entry of
        /// one expansion.
        /// </summary>
        private void CompleteGetHttpMappingAttribute(HttpLantedorMappingParsingResult result, HttpLantedorMappingComponent httpMappingComponent, string fullName, List<string> indexes)
        {
            StringBuilder stringBuilder = new StringBuilder(fullName);
            // Attributes take precedence: a component that has attributes is not searched for
            // children.
            if (httpMappingComponent.Attributes.Count > 0)
            {
                foreach (HttpLantedorMappingAttribute attribute in httpMappingComponent.Attributes.Values)
                {
                    result.MappingAttributes.Add(attribute);
                    result.MappingAttributesNames.Add(stringBuilder.ToString());
                    result.MappingInstance.Add(result.MappingAttributes.Count - 1, indexes);
                }
            }
            else if (httpMappingComponent.Components.Count > 0)
            {
                foreach (HttpLantedorMappingComponent component in httpMappingComponent.Components.Values)
                {
                    int query = -1;
                    int.TryParse(component.Name, out query);

                    if (query > 0)
                    {
                        indexes.Add(component.Name);
                    }
                    CompleteGetHttpMappingAttribute(result, component, stringBuilder.ToString() + "." + component.Name, indexes);
                }
            }
        }

        /// <summary>
        /// Turns each resolved attribute into its internal name, adds one MappingIonNames entry per
        /// attribute in order, and returns the names joined by commas for the paramlist query.
        /// </summary>
        private string TranslateIncomingGetUri(HttpContext context, HttpLantedorMappingParsingResult result)
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool first = true;

            // An empty string here leaves the paramlist query off entirely.
            if (result.MappingAttributes.Count == 0)
            {
                return string.Empty;
            }

            ListenerBindingInfo listenerInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];

            for (int i = 0, l = result.MappingAttributes.Count; i < l; i++)
            {
                // Error entries keep their #error name in MappingIonNames so positions stay
                // aligned with MappingAttributes, but they are not queried.
                if (result.MappingAttributesNames[i].StartsWith("#error") || result.MappingAttributesNames[i].Contains("#"))
                {
                    result.MappingIonNames.Add(result.MappingAttributesNames[i]);
                    continue;
                }
                HttpLantedorMappingAttribute attribute = result.MappingAttributes[i];

                if (!first)
                {
                    stringBuilder.Append(",");
                }

                // An IonName with # after its first character is a template whose placeholders
                // take instance numbers; a name without one is used as it is.
                int count = attribute.IonName.IndexOf('#');

                if (count > 0)
                {
                    int lastIndex = 0;
                    uint attributeId = 0;

                    StringBuilder innerBuilder = new StringBuilder();

                    // Example: IonName videoinput_#%.name with instance 2 on board 0 splits into
                    // videoinput, #% and name, and is rebuilt as videoinput_2:0.name.
                    string[] parsed = attribute.IonName.Split(new char[] { '.', '_' }, StringSplitOptions.RemoveEmptyEntries);
                    for(int j = 0, l2 = parsed.Length; j < l2; j++)
                    {
                        // Each placeholder adds _ and a number: a longer token such as 1#%
                        // contributes its first character, otherwise the next collected instance
                        // number is used.
                        if (parsed[j] == "#" || parsed[j].EndsWith("#%"))
                        {
                            bool wasTranslated = false;
                            innerBuilder.Append("_");

                            if (parsed[j].Length > 2)
                            {
                                innerBuilder.Append(parsed[j][0]);
                                wasTranslated = true;
                            }
                            else
                            {
                                List<string> attributes = result.MappingInstance[i];
                                // A source index found by the codec lookup below overrides the
                                // instance number for the next placeholder and is then cleared.
                                if (attributeId != 0)
                                {
                                    innerBuilder.Append(attributeId);
                                    attributeId = 0;
                                }
                                else
                                {
                                    innerBuilder.Append(attributes[lastIndex]);
                                }
                            }
                            // The % suffix adds the board id from the listener binding, e.g. :0.
                            if (parsed[j].EndsWith("#%"))
                                innerBuilder.Append(@":" + listenerInfo.BoardId.ToString());
                            innerBuilder.Append(".");

                            // Only placeholders that used an instance number move on to the next
                            // one.
                            if (wasTranslated == false)
                            {
                                lastIndex++;
                            }
                        }
                        else if (parsed[j] == "codec" && j < l2)
                        {
                            // codec and ptz tokens get a following dot; other tokens are appended
                            // without a separator.
                            innerBuilder.Append(parsed[j]);
                            innerBuilder.Append(".");
                        }
                        else if (parsed[j] == "ptz" && j < l2)
                        {
                            innerBuilder.Append(parsed[j]);
                            innerBuilder.Append(".");
                        }
                        else if ((parsed[j] == "h264" || parsed[j] == "mjpeg" || parsed[j] == "h265") && j < l2)
                        {
                            // The instance number must be translated to the 'Quantity' index !!!
                            // Get it in the last added element
                            uint instanceNumber = Convert.ToUInt32(result.MappingInstance[i][lastIndex]);
                            // h264_1 or mjpeg_1
                            if (innerBuilder.ToString().StartsWith("videoinput_"))
                            {
                                // The n-th source of the matching type on this input is looked up,
                                // e.g. instance 2 of h264 on an input whose sources are h264 at
                                // index 1, mjpeg at 2 and h264 at 3 gives index 3, which the
                                // following placeholder writes as h264_3.
                                IVideoInput vVideoInput = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetVideoInput(innerBuilder.ToString());
                                uint idx = 0;
                                foreach (IVideoSource vs in vVideoInput.VideoSourceList)
                                {
                                    // A source matches when its type name is a prefix of the
                                    // token.
                                    if (parsed[j].StartsWith(vs.VideoSourceType.ToString()))
                                    {
                                        idx++;
                                        if (idx == instanceNumber)
                                            attributeId = vs.VideoSourceIndex;
                                    }
                                }
                            }
                            innerBuilder.Append(parsed[j]);
                        }
                        else
                        {
                            innerBuilder.Append(parsed[j]);
                        }
                    }

                    stringBuilder.Append(innerBuilder.ToString());
                    result.MappingIonNames.Add(innerBuilder.ToString());
                }
                else
                {
                    result.MappingIonNames.Add(attribute.IonName);

                    // Plain names are appended unchanged and also recorded for SortAttributesName.
                    stringBuilder.AppendFormat(attribute.IonName);
                }

                first = false;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Turns each resolved attribute and its value into an internal name=value line for the
        /// setparams body, applying the set rules to templated names; unsupported names become
        /// #error lines carrying 501.
        /// </summary>
        private string TranslateIncomingPostMessage(HttpContext context, HttpLantedorMappingParsingResult result)
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (result.MappingAttributes.Count == 0)
            {
                return string.Empty;
            }

            var lbi = ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]);

            BoardInfoWrapper.GetBoardType(BoardInfoBoard.Host);
            BoardInfoWrapper.IsMobile();
            for (int i = 0, l = result.MappingAttributes.Count; i < l; i++)
            {
                HttpLantedorMappingAttribute attribute = result.MappingAttributes[i];

                // Names that did not resolve are emitted as lines such as
                // #error.a.2.zz=501:Parameter is not supported and are not added to
                // MappingIonNames.
                if (result.MappingAttributesNames[i].StartsWith("#error."))
                {
                    stringBuilder.Append(result.MappingAttributesNames[i]);
                    stringBuilder.Append(".");
                    stringBuilder.Append(attribute.Name);
                    stringBuilder.Append("=501:Parameter is not supported\r\n");
                    continue;
                }

                // When the ip.camera feature is supported, video encoding settings such as bitrate
                // and resolution are refused with the same 501 line.
                bool archiver = ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault();

                if (archiver == true)
                {
                    string ionName = result.MappingAttributes[i].IonName;
                    if (ionName.Contains("frameratelist") ||
                        ionName.Contains("minbitrate") ||
                        ionName.Contains("maxbitrate") ||
                        ionName.Contains("resolutionlist") ||
                        ionName.Contains("framerate") ||
                        ionName.Contains("resolution") ||
                        ionName.Contains("bitrate") ||
                        ionName.Contains("intrainterval") ||
                        ionName.Contains("quality"))
                    {
                        stringBuilder.Append(result.MappingAttributesNames[i]);
                        stringBuilder.Append(".");
                        stringBuilder.Append(attribute.Name);
                        stringBuilder.Append("=501:Parameter is not supported\r\n");
                        continue;
                    }
                }

                // Template expansion follows the same rules as in TranslateIncomingGetUri, using
                // the board id from the call context binding.
                int count = attribute.IonName.IndexOf('#');

                if (count > 0)
                {
                    int lastIndex = 0;
                    uint attributeId = 0;

                    var builder = new StringBuilder();

                    string[] parsed = attribute.IonName.Split(new char[] { '.', '_' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0, l2 = parsed.Length; j < l2; j++)
                    {

                        if (parsed[j] == "#" || parsed[j].EndsWith("#%"))
                        {
                            bool wasTranslated = false;
                            builder.Append("_");

                            if (parsed[j].Length > 2)
                            {
                                builder.Append(parsed[j][0]);
                                wasTranslated = true;
                            }
                            else
                            {
                                List<string> attributes = result.MappingInstance[i];
                                if (attributeId != 0)
                                {
                                    builder.Append(attributeId);
                                    attributeId = 0;
                                }
                                else
                                {
                                    builder.Append(attributes[lastIndex]);
                                }
                            }
                            if (parsed[j].EndsWith("#%"))
                                builder.Append(@":" + lbi.BoardId.ToString());
                            builder.Append(".");

                            if (wasTranslated == false)
                            {
                                lastIndex++;
                            }
                        }
                        else if (parsed[j] == "codec" && j < l2)
                        {
                            builder.Append(parsed[j]);
                            builder.Append(".");
                        }
                        else if (parsed[j] == "ptz" && j < l2)
                        {
                            builder.Append(parsed[j]);
                            builder.Append(".");
                        }
                        else if ((parsed[j] == "h264" || parsed[j] == "mjpeg" || parsed[j] == "h265") && j < l2)
                        {
                            // The instance number must be translated to the 'Quantity' index !!!
                            // Get it in the last added element
                            uint instanceNumber = Convert.ToUInt32(result.MappingInstance[i][lastIndex]);
                            if (builder.ToString().StartsWith("videoinput_"))
                            {
                                IVideoInput vVideoInput = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetVideoInput(builder.ToString());
                                uint idx = 0;
                                foreach (IVideoSource vs in vVideoInput.VideoSourceList)
                                {
                                    if (parsed[j].StartsWith(vs.VideoSourceType.ToString()))
                                    {
                                        idx++;
                                        if (idx == instanceNumber)
                                            attributeId = vs.VideoSourceIndex;
                                    }
                                }
                            }
                            builder.Append(parsed[j]);
                        }
                        else
                        {
                            builder.Append(parsed[j]);
                        }
                    }

                    var fullName = builder.ToString();
                    // Value conversions apply only to templated names, chosen by the first and
                    // last name parts, e.g. audioinput and gain.
                    result.MappingAttributesValues[i] = ApplyTranslationRulesForSetValue(parsed, result.MappingAttributesValues[i]);
                    // Values are escaped with StringUtility.ToXml because the lines go into an XML
                    // body.
                    stringBuilder.AppendFormat("{0}={1}", fullName, StringUtility.ToXml(result.MappingAttributesValues[i]));
                    stringBuilder.Append("\r\n");
                    result.MappingIonNames.Add(fullName);
                }
                else
                {
                    // Plain names take the client's value unchanged.
                    stringBuilder.AppendFormat("{0}={1}", attribute.IonName, StringUtility.ToXml(result.MappingAttributesValues[i]));
                    stringBuilder.Append("\r\n");
                    result.MappingIonNames.Add(attribute.IonName);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// param.cgi replies are rebuilt from the parsed attributes; every other command goes to
        /// TranslateResultPayloadAfterOperation.
        /// </summary>
        private string TranslateResultPayload(HttpContext context, string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
        {
            if (result.Request == "param.cgi" && result.Method == "GET")
            {
                return TranslateResultPayloadAfterGetOperation(payload, result, args);
            }
            else if (result.Request == "param.cgi" && result.Method == "POST")
            {
                return TranslateResultPayloadAfterPostOperation(result, args);
            }

            return TranslateResultPayloadAfterOperation(context, payload, result, args);
        }

        /// <summary>
        /// Writes one CRLF-terminated name=value line per requested attribute, in request order,
        /// using the response attributes placed by SortAttributesName; anything unmatched, unknown,
        /// inactive or refused for ip.camera becomes a #error line with 501.
        /// </summary>
        private string TranslateResultPayloadAfterGetOperation(string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringWriter writer = new StringWriter(stringBuilder);
            writer.NewLine = "\r\n";

            BoardInfoWrapper.GetBoardType(BoardInfoBoard.Host);
            BoardInfoWrapper.IsMobile();

            // One null slot per requested attribute; a slot still null after sorting means the
            // service returned nothing under that name.
            List<HttpAttribute> sortedByMappingName = new List<HttpAttribute>(result.MappingAttributes.Count);
            for (int i = 0; i < result.MappingAttributes.Count; i++)
                sortedByMappingName.Add(null);

            // Create a table as map of T_HttpAttribute* contains the same elements as _outAttributes which will be used to translate ionode to lantedor
            SortAttributesName(sortedByMappingName, result, args.HttpComponentList.GetEnumerator());

            for (int i = 0, l = result.MappingAttributes.Count; i < l; i++)
            {
                HttpLantedorMappingAttribute attribute = result.MappingAttributes[i];

                try
                {
                    // Names that failed resolution already start with #error and are written
                    // without a second prefix; the other rejections below add #error. themselves.
                    if (result.MappingAttributesNames[i].StartsWith("#error"))
                    {
                        writer.Write(result.MappingAttributesNames[i]);
                        writer.Write(".");
                        writer.Write(attribute.Name);
                        writer.WriteLine("=501:Parameter is not supported");
                        continue;
                    }

                    if (sortedByMappingName[i] == null)
                    {
                        writer.Write("#error.");
                        writer.Write(result.MappingAttributesNames[i]);
                        writer.Write(".");
                        writer.Write(attribute.Name);
                        writer.WriteLine("=501:Parameter is not supported");
                        continue;
                    }

                    if (sortedByMappingName[i].PropertyDescription.Status == AttributeStatus.unknown)
                    {
                        writer.Write("#error.");
                        writer.Write(result.MappingAttributesNames[i]);
                        writer.Write(".");
                        writer.Write(attribute.Name);
                        writer.WriteLine("=501:Parameter is not supported");
                        continue;
                    }

                    if (!sortedByMappingName[i].PropertyDescription.IsActive)
                    {
                        writer.Write("#error.");
                        writer.Write(result.MappingAttributesNames[i]);
                        writer.Write(".");
                        writer.Write(attribute.Name);
                        writer.WriteLine("=501:Parameter is not supported");
                        continue;
                    }

                    bool archiver = ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault();

                    if (archiver == true)
                    {
                        string alternateName = sortedByMappingName[i].PropertyDescription.AlternateName;
                        if (alternateName.Contains("frameratelist") ||
                            alternateName.Contains("minbitrate") ||
                            alternateName.Contains("maxbitrate") ||
                            alternateName.Contains("resolutionlist") ||
                            alternateName.Contains("framerate") ||
                            alternateName.Contains("resolution") ||
                            alternateName.Contains("bitrate") ||
                            alternateName.Contains("intrainterval") ||
                            alternateName.Contains("quality"))
                        {
                            writer.Write("#error.");
                            writer.Write(result.MappingAttributesNames[i]);
                            writer.Write(".");
                            writer.Write(attribute.Name);
                            writer.WriteLine("=501:Parameter is not supported");
                            continue;
                        }
                    }

                    // Example line: a.2.b=value, i.e. the mapped prefix, the attribute name of
                    // this API and the value.
                    writer.Write(result.MappingAttributesNames[i]);
                    writer.Write(".");
                    writer.Write(attribute.Name);
                    writer.Write("=");
                    // Serial port values are written lower-cased without applying the translation
                    // rules.
                    if (result.MappingAttributesNames[i].Contains("SerialPort"))
                    {
                        writer.WriteLine(sortedByMappingName[i].PropertyDescription.Value.ToString().ToLower());
                        continue;
                    }


                    // Prepare information to apply the translation rules
                    ApplyTranslationRulesForGetValue(sortedByMappingName[i]);
                    // ApplyTranslationRulesForGetValue has just updated TranslatedValue on this
                    // PropertyDescription; the line is completed with its Value.
                    if (sortedByMappingName[i].PropertyDescription != null)
                    {
                        writer.WriteLine(sortedByMappingName[i].PropertyDescription.Value.ToString());
                    }
                }
                catch
                {
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Echoes each set parameter back as name=value: the applied value when the service reports
        /// ok, otherwise the value the client sent.
        /// </summary>
        private string TranslateResultPayloadAfterPostOperation(HttpLantedorMappingParsingResult result, HttpRequestArgs args)
        {
            StringBuilder stringBuilder = new StringBuilder();

            List<HttpAttribute> sortedByMappingName = new List<HttpAttribute>(result.MappingAttributes.Count);
            for (int i = 0; i < result.MappingAttributes.Count; i++)
                sortedByMappingName.Add(null);

            // Create a table as map of T_HttpAttribute* contains the same elements as _outAttributes
            SortAttributesName(sortedByMappingName, result, args.HttpComponentList.GetEnumerator());

            for (int i = 0, l = result.MappingAttributes.Count; i < l; i++)
            {
                HttpLantedorMappingAttribute attribute = result.MappingAttributes[i];

                HttpAttribute httpAttribute = sortedByMappingName[i];

                // With no matching response attribute only the name is written, with no = and no
                // line end.
                if (httpAttribute == null)
                {
                    // Invalid value
                    stringBuilder.AppendFormat("{0}.{1}", result.MappingAttributesNames[i], attribute.Name);
                    continue;
                }

                // An unknown status is reported as unsupported, again without a line end.
                if (httpAttribute.Status == AttributeStatus.unknown)
                {
                    stringBuilder.AppendFormat("#error.{0}.{1}=501:Parameter is not supported", result.MappingAttributesNames[i], attribute.Name);
                    continue;
                }

                stringBuilder.Append(result.MappingAttributesNames[i]);
                stringBuilder.Append(".");
                stringBuilder.Append(attribute.Name);
                stringBuilder.Append("=");

                if (httpAttribute.Status == AttributeStatus.ok)
                {
                    stringBuilder.Append(httpAttribute.Value.ToString());
                }
                else
                {
                    stringBuilder.Append(result.MappingOriginalAttributesValues[i]);
                }
                stringBuilder.Append("\r\n");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds replies for commands that do not echo parameters: a SessionId line for RTP
        /// decode, a SequenceSearchReply XML fragment for storage.cgi, status lines for
        /// security.cgi, and an empty string for everything else.
        /// </summary>
        private string TranslateResultPayloadAfterOperation(HttpContext context, string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
        {
            // rtpvideodecode.cgi
            if (result.Request == "rtpvideodecode.cgi" ||
                result.Request == "rtpaudiodecode.cgi")
            {
                // No session line is returned when the service gave no payload or no session id
                // was recorded.
                if (string.IsNullOrEmpty(payload) || string.IsNullOrEmpty(result.SessionId))
                {
                    return string.Empty;
                }

                // Example: SessionId=4 followed by CRLF.
                return "SessionId=" + result.SessionId + "\r\n";
            }

            //storage.cgi
            if (String.Compare(result.Request, "storage.cgi", true) == 0)
            {
                IonStopWatch watch = IonStopWatch.StartNew("SequenceSearch Completed");

                XmlWriter writer = null;
                XmlWriter writerSequences = null;

                StringBuilder stringBuilderTotal = new StringBuilder();
                StringBuilder stringBuilderSequenceList = new StringBuilder();

                XmlWriterSettings settings = new XmlWriterSettings();
                // Fragment conformance lets the reply and the separately built SequenceList be
                // joined with WriteRaw.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                settings.NewLineOnAttributes = false;
                settings.Encoding = new ASCIIEncoding();

                bool removeSession = false;
                // The id was recorded by TranslateUri, either for the new search or from the
                // nextresults body.
                SequenceSearchSession session = m_SessionStore[result.SessionId];

                try
                {
                    writer = XmlWriter.Create(stringBuilderTotal, settings);
                    writer.WriteStartElement("SequenceSearchReply");

                    writer.WriteElementString("SearchSessionId", session.Id);
                    if (session.Count > 0)
                    {
                        try
                        {
                            writerSequences = XmlWriter.Create(stringBuilderSequenceList, settings);
                            writerSequences.WriteStartElement("SequenceList");

                            IArchiveEntry current = null;
                            IArchiveEntry previous = null;

                            int total = 0;
                            // Drains the session queue into sequences: clips whose start is within
                            // 1000 ms of the previous clip's end are merged, and at most
                            // MaxResults sequences are written. Example: 10:00:00-10:00:10,
                            // 10:00:10.5-10:00:20 and 10:05:00-10:05:10 give two sequences,
                            // 10:00:00-10:00:20 and 10:05:00-10:05:10.
                            do
                            {
                                IArchiveEntry nextEntry = session.Peek;
                                // The first entry only seeds current and previous.
                                if (current == null)
                                {
                                    current = nextEntry;
                                    previous = current;
                                    nextEntry = session.Dequeue;
                                    continue;
                                }

                                // A near-contiguous clip extends the sequence by moving previous,
                                // while current keeps the sequence start.
                                if (nextEntry != null &&
                                    nextEntry.Start.Subtract(previous.End).TotalMilliseconds <= 1000)
                                {
                                    previous = nextEntry;
                                    // Once MaxResults is reached the clip is not dequeued here,
                                    // and the sequence is written ending at this clip's end.
                                    if (total < session.MaxResults)
                                    {
                                        nextEntry = session.Dequeue;
                                        continue;
                                    }
                                }

                                // Each written sequence takes the session's running NextResult
                                // counter, so ids continue across nextresults pages.
                                total++;
                                writerSequences.WriteStartElement("Sequence");
                                writerSequences.WriteElementString("SequenceId", session.NextResult.ToString());
                                session.NextResult++;
                                // Input videoinput_2:0 yields 2, the part between _ and :.
                                string input = ((VideoTimeRange)current).Input.Split(new char[] { '_', ':' })[1];
                                writerSequences.WriteElementString("VideoInputNum", input);

                                writerSequences.WriteStartElement("TimeSpan");
                                string startTime;
                                // Both forms are converted to UTC; UseUtcFormat only decides
                                // whether the trailing Z is written.
                                if (session.UseUtcFormat)
                                {
                                    DateTime t1 = current.Start;
                                    t1 = t1.ToUniversalTime();
                                    startTime = t1.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
                                }
                                else
                                {
                                    DateTime t1 = current.Start;
                                    t1 = t1.ToUniversalTime();
                                    startTime = t1.ToString("yyyy-MM-dd'T'HH:mm:ss.fff");
                                }
                                writerSequences.WriteElementString("StartTime", startTime);
                                // A user-locked last clip gets an empty EndTime.
                                if ((((VideoTimeRange)previous).LockState & LockState.UserLocked) == LockState.UserLocked)
                                {
                                    writerSequences.WriteElementString("EndTime", "");
                                }
                                else
                                {
                                    string endTime;
                                    if (session.UseUtcFormat)
                                    {
                                        DateTime t2 = previous.End;
                                        t2 = t2.ToUniversalTime();
                                        endTime = t2.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
                                    }
                                    else
                                    {
                                        DateTime t2 = previous.End;
                                        t2 = t2.ToUniversalTime();
                                        endTime = t2.ToString("yyyy-MM-dd'T'HH:mm:ss.fff");
                                    }
                                    writerSequences.WriteElementString("EndTime", endTime);
                                }
                                writerSequences.WriteEndElement();

                                writerSequences.WriteEndElement();

                                // A null next entry ends the list after this sequence.
                                if (nextEntry == null)
                                    break;

                                // The clip after a gap starts the next sequence.
                                nextEntry = session.Dequeue;
                                current = nextEntry;
                                previous = nextEntry;

                                if (total >= session.MaxResults) break;
                            }
                            while (true);

                            writerSequences.WriteEndElement();
                        }
                        catch { }
                        finally
                        {
                            if (writerSequences != null)
                            {
                                writerSequences.Close();
                            }
                        }
                    }

                    // MoreResults stays true while clips remain queued; an empty queue marks the
                    // session for removal.
                    if (session.Count > 0)
                        writer.WriteElementString("MoreResults", "true");
                    else
                    {
                        writer.WriteElementString("MoreResults", "false");
                        removeSession = true;
                    }

                    // The sequence list fragment is inserted after MoreResults.
                    writer.WriteRaw(stringBuilderSequenceList.ToString());
                    writer.WriteEndElement();
                }
                catch(Exception ex)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_HTTP, TraceLevel.Warning, "Criss d'exception !!!" + ex.Message);
                }

                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }

                // A drained session is dropped, so a later nextresults call with its id fails as
                // unknown.
                if (removeSession)
                {
                    m_SessionStore.Remove(session.Id);
                }

                watch.Stop(string.Format("Session Id: {0}, Still in session: {1}, Session store count: {2}", session.Id, session.Count, m_SessionStore.Count));

                return stringBuilderTotal.ToString();
            }
            //security.cgi
            else if (String.Compare(result.Request, "security.cgi", true) == 0)
            {
                // The command is the text after the first = of the lowercased query, e.g.
                // ?req=certificates gives certificates.
                string command = context.Request.Uri.Query.ToLower().Split(new char[] { '=' })[1];
                StringBuilder sb = new StringBuilder();

                // An empty payload leaves the document empty, which the status branches below
                // report as a failure.
                XmlDocument doc = new XmlDocument{XmlResolver = null};
                if (!string.IsNullOrEmpty(args.Payload))
                {
                    doc.LoadXml(args.Payload);
                }

                if (command == "certificates")
                {
                    const string certificatesPrefix = "Certificates=";
                    // Builds Certificates=name;thumbprint with entries separated by commas, e.g.
                    // Certificates=web;AB12,ca;CD34, or just Certificates= when there are none.
                    XmlNodeList nodes = doc.SelectNodes("security.ion/certificate");
                    sb.Append(certificatesPrefix);
                    foreach (XmlNode node in nodes)
                    {
                        string name = StringUtility.FromXml(node.Attributes["name"].Value);
                        string thumbprint = node.Attributes["thumbprint"].Value;
                        if (sb.Length > certificatesPrefix.Length)
                        {
                            sb.Append(",");
                        }
                        //resultant string should take the form of name;thumbprint
                        sb.Append(name + ";" + thumbprint);
                    }
                    sb.AppendLine();
                }

                else if (command == "generatecertificatesigningrequest")
                {
                    // The signing request text is taken from the content attribute of the last csr
                    // node found; the status lines around it are fixed text.
                    if (!string.IsNullOrEmpty(args.Payload))
                    {
                        // AltetixAPI response
                        //<?xml version="1.0" encoding="UTF-8"?>
                        //<security.ion>
                        //	<csr country="Canada" organization="Altetix" organizationunit="rnd" stateorprovince="Quebec" 
                        //          locality="Montreal" commonname="AltetixServerCertificate">
                        //		<csr content="-----BEGIN CERTIFICATE REQUEST-----...-----END CERTIFICATE REQUEST-----"/>
                        //	</csr>
                        //</security.ion>

                        //Response to LantedorAPI
                        //Status=Success
                        //StatusDescription=MissingParameter
                        //CertificateSigningRequest=-----BEGIN+CERTIFICATE+REQUEST-----+...-----END+CERTIFICATE+REQUEST-----

                        XmlNodeList nodes = doc.SelectNodes("security.ion/csr");
                        string certificateSigningRequest = "";
                        foreach (XmlNode node in nodes)
                        {
                            certificateSigningRequest = node.Attributes["content"].Value;
                        }
                        sb.AppendLine("Status=Success");
                        sb.AppendLine("StatusDescription=MissingParameter");
                        sb.AppendLine("CertificateSigningRequest=" + certificateSigningRequest);
                    }
                    else
                    {
                        sb.AppendLine("Status=MissingParameter");
                        sb.AppendLine("StatusDescription=One or more required parameters are missing." +
                                                 "Parameters: CommonName");
                    }
                }

                else if (command == "uploadcertificate")
                {
                    // An empty payload from addusercertificate is reported as the
                    // too-many-certificates status.
                    if (string.IsNullOrEmpty(args.Payload))
                    {
                        // Response Content-type: text/plain
                        //Status=TooManyCertificates
                        //StatusDescription=There cannot be more than 5 certificates uploaded to the unit.

                        sb.AppendLine("Status=TooManyCertificates");
                        sb.AppendLine(
                            "StatusDescription=There cannot be more than 5 certificates uploaded to the unit.");
                    }
                    else
                    {
                        //Response to LantedorAPI
                        //Status=Success
                        //StatusDescription=

                        sb.AppendLine("Status=Success");
                        sb.AppendLine("StatusDescription=");
                    }
                }

                else if (command == "setcertificateusage")
                {
                    // An empty payload is reported as invalid thumbprint or usage parameters.
                    if (string.IsNullOrEmpty(args.Payload))
                    {
                        //Status=InvalidParameter
                        //StatusDescription=One or more parameters have an unsupported value.  Parameters: Thumbprint, Usage 

                        sb.AppendLine("Status=InvalidParameter");
                        sb.AppendLine("StatusDescription=One or more parameters have an unsupported value." +
                                                         "  Parameters: Thumbprint, Usage ");

                    }
                    else
                    {
                        // Response to LantedorAPI
                        //Status=Success
                        //StatusDescription=

                        sb.AppendLine("Status=Success");
                        sb.AppendLine("StatusDescription=");

                    }
                }

                else if (command == "deletecertificate")
                {
                    // An empty payload is reported as an invalid thumbprint.
                    if (string.IsNullOrEmpty(args.Payload))
                    {
                        //Status=InvalidParameter
                        //StatusDescription=One or more parameters have an unsupported value.  Parameters: Thumbprint 
                        sb.AppendLine("Status=InvalidParameter");
                        sb.AppendLine("StatusDescription=One or more parameters have an unsupported value." +
                                                       "  Parameters: Thumbprint ");

                    }
                    else
                    {
                        // Response to LantedorAPI
                        //Status=Success
                        //StatusDescription=

                        sb.AppendLine("Status=Success");
                        sb.AppendLine("StatusDescription=");
                    }
                }
                return sb.ToString();
            }

            // When the response string is empty, a 200 status HTTP response will be returned (without any content)
            return string.Empty;
        }

        /// <summary>
        /// Fills PropertyDescription.TranslatedValue for a value read from the service, choosing
        /// the rule by the first and last parts of its AlternateName, e.g.
        /// videoinput_1.h264_1.bitrate is a videoinput bitrate. Inactive attributes get an empty
        /// value, and a bool value ends as lower-case text.
        /// </summary>
        private void ApplyTranslationRulesForGetValue(HttpAttribute httpAttribute)
        {
            if (!httpAttribute.PropertyDescription.IsActive)
            {
                httpAttribute.PropertyDescription.TranslatedValue = string.Empty;
                return;
            }

            string[] propertyDescriptionNameList = httpAttribute.PropertyDescription.AlternateName.Split(new char[] { '.' });

            // Divided by 1000, e.g. 2000000 becomes 2000.
            if (propertyDescriptionNameList[0].StartsWith("videoinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "bitrate") == 0)
            {
                // Convert the kbytes/s Ionode unit into bit/s
                httpAttribute.PropertyDescription.TranslatedValue = Convert.ToUInt32(httpAttribute.PropertyDescription.Value) / 1000;
            }
            else if (propertyDescriptionNameList[0].StartsWith("webserver") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "protocolversion", true) == 0)
            {
                // Always return version 1.0
                httpAttribute.PropertyDescription.TranslatedValue = "1.00";
            }
            else if (propertyDescriptionNameList[0].StartsWith("videoinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "standard", true) == 0)
            {
                // Standard, compression and output format values are lowered, e.g. PAL becomes
                // pal.
                httpAttribute.PropertyDescription.TranslatedValue = httpAttribute.PropertyDescription.Value.ToString().ToLower();
            }
            else if (propertyDescriptionNameList[0].StartsWith("videoinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "hue", true) == 0)
            {
                // Normalize hue between [-90, 90]
                if (httpAttribute.PropertyDescription.IsActive)
                {
                    // The range starts from the property's own limits and is replaced by the video
                    // input manager's possible values when it reports any.
                    int minValue = httpAttribute.PropertyDescription.MinValue;
                    int maxValue = httpAttribute.PropertyDescription.MaxValue;
                    var possibleValues = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetPossibleValues(typeof(Ion.Services.Media.Video.VideoInput), "Hue");
                    // The range text is split on -, and a leading - leaves an empty first part, so
                    // the numbers are then read from the next two parts.
                    if (possibleValues != string.Empty)
                    {
                        var parts = possibleValues.Split(new char[] { '-' });
                        if (string.IsNullOrEmpty(parts[0]))
                        {
                            minValue = int.Parse(parts[1]);
                            maxValue = int.Parse(parts[2]);
                        }
                        else
                        {
                            minValue = int.Parse(parts[0]);
                            maxValue = int.Parse(parts[1]);
                        }
                    }

                    // Negative values are shifted by minValue and others by maxValue; a positive
                    // result then becomes the rounded value of 100 / ((minValue + maxValue) /
                    // hue).
                    double hue = Convert.ToDouble(httpAttribute.PropertyDescription.Value);
                    if (hue < 0)
                        hue = minValue + hue;
                    else
                        hue = hue + maxValue;

                    if (hue > 0)
                        hue = Math.Round((double)(100 / ((minValue + maxValue) / hue)));

                    httpAttribute.PropertyDescription.TranslatedValue = hue.ToString();
                }
                else
                    httpAttribute.PropertyDescription.TranslatedValue = string.Empty;
            }
            else if (propertyDescriptionNameList[0].StartsWith("videoinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "framerate", true) == 0)
            {
                // Frame rate is reduced to an integer.
                httpAttribute.PropertyDescription.TranslatedValue = Convert.ToInt32(httpAttribute.PropertyDescription.Value);
            }
            else if (propertyDescriptionNameList[0].StartsWith("audioinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "gain", true) == 0)
            {
                // Convert built-in API unit [0=no gain; 20=max gain) to LantedorAPI unit [0..100]: where (ionGain / 20) = (lantedorGain / 100)
                httpAttribute.PropertyDescription.TranslatedValue = Convert.ToInt32((Convert.ToDecimal(httpAttribute.PropertyDescription.Value) / 20) * 100);
            }
            else if (propertyDescriptionNameList[0].StartsWith("audioinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "compression", true) == 0)
            {
                httpAttribute.PropertyDescription.TranslatedValue = httpAttribute.PropertyDescription.Value.ToString().ToLower();
            }
            else if (propertyDescriptionNameList[0].StartsWith("audioinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "bitratelist", true) == 0)
            {
                // The bit rates per sampling rate come from a fixed table chosen by host board
                // type, not from the service value.
                StringBuilder bitRateListBuilder = new StringBuilder();
                BoardInfoBoardType type = Ion.Framework.BoardInfoWrapper.GetBoardType(BoardInfoBoard.Host);

                bitRateListBuilder.AppendLine("<BitRateList>");
                // This group of board types lists four sampling rates, the next group two, and any
                // other board three.
                if (BoardInfoBoardType.EM3003 == type ||
                    BoardInfoBoardType.EM3003HD == type ||
                    BoardInfoBoardType.EM4X04 == type ||
                    BoardInfoBoardType.EM3004HD == type ||
                    BoardInfoBoardType.EM4004HD == type)
                {
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='8000'>8,12,16,24,32</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='16000'>8,12,16,24,32,64</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='32000'>12,16,24,32,64</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='44100'>16,24,32,64</BitRates>");
                }
                else if (BoardInfoBoardType.EM5X04 == type ||
                         BoardInfoBoardType.EM5004HD == type)
                {
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='8000'>8,12,16,24,32</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='16000'>8,12,16,24,32,64</BitRates>");
                }
                else
                {
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='8000'>8,12,16,24,32</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='16000'>8,12,16,24,32,64</BitRates>");
                    bitRateListBuilder.AppendLine("<BitRates SamplingRate='32000'>12,16,24,32,64</BitRates>");
                }
                bitRateListBuilder.AppendLine("</BitRateList>");

                httpAttribute.PropertyDescription.TranslatedValue = bitRateListBuilder.ToString();
            }
            else if (propertyDescriptionNameList[0].StartsWith("audioinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "codecs", true) == 0)
            {
                StringBuilder codecs = new StringBuilder();
                // Only known codec names are kept, in fixed order and comma-separated, e.g.
                // G711,AAC gives g711,aac; the audiooutput version below does not list aac.
                string codecList = httpAttribute.PropertyDescription.Value.ToString().ToLower();

                if (codecList.Contains("g711"))
                {
                    codecs.Append("g711");
                }
                if (codecList.Contains("g721"))
                {
                    if (codecs.Length > 0)
                        codecs.Append(",");
                    codecs.Append("g721");
                }
                if (codecList.Contains("g723"))
                {
                    if (codecs.Length > 0)
                        codecs.Append(",");
                    codecs.Append("g723");
                }
                if (codecList.Contains("aac"))
                {
                    if (codecs.Length > 0)
                        codecs.Append(",");
                    codecs.Append("aac");
                }

                httpAttribute.PropertyDescription.TranslatedValue = codecs.ToString();
            }
            else if (propertyDescriptionNameList[0].StartsWith("audiooutput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "gain", true) == 0)
            {
                // Gain maps 0..20 onto 0..100, e.g. 10 gives 50; the audioinput gain rule above is
                // the same.
                httpAttribute.PropertyDescription.TranslatedValue = Convert.ToInt32((Convert.ToDecimal(httpAttribute.PropertyDescription.Value) / 20) * 100);
            }
            else if (propertyDescriptionNameList[0].StartsWith("audiooutput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "codecs", true) == 0)
            {
                StringBuilder codecs = new StringBuilder();
                string codecList = httpAttribute.PropertyDescription.Value.ToString().ToLower();

                if (codecList.Contains("g711"))
                {
                    codecs.Append("g711");
                }
                if (codecList.Contains("g721"))
                {
                    if (codecs.Length > 0)
                        codecs.Append(",");
                    codecs.Append("g721");
                }
                if (codecList.Contains("g723"))
                {
                    if (codecs.Length > 0)
                        codecs.Append(",");
                    codecs.Append("g723");
                }

                httpAttribute.PropertyDescription.TranslatedValue = codecs.ToString();
            }
            else if (propertyDescriptionNameList[0].StartsWith("outputrelay") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "state", true) == 0)
            {
                // closed becomes close; any other state leaves TranslatedValue unset.
                if (string.Compare(httpAttribute.PropertyDescription.Value.ToString(), "closed") == 0)
                {
                    // Translate Ionode value (closed) to Lantedor value (close)
                    httpAttribute.PropertyDescription.TranslatedValue = "close";
                }
            }
            else if (propertyDescriptionNameList[0].StartsWith("videooutput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "outputformat", true) == 0)
            {
                httpAttribute.PropertyDescription.TranslatedValue = Convert.ToString(httpAttribute.PropertyDescription.Value).ToLower();
            }
            else if (propertyDescriptionNameList[0].StartsWith("videoinput") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "codecs", true) == 0)
            {
                // h265 is shown as hevc, e.g. h264,h265 becomes h264,hevc; data source codec lists
                // get the same rewrite.
                string val = Convert.ToString(httpAttribute.PropertyDescription.Value);
                if (val.Contains("h265"))
                {
                    val = val.Replace("h265", "hevc");
                }
                httpAttribute.PropertyDescription.TranslatedValue = val;
            }
            else if (propertyDescriptionNameList[0].StartsWith("datasource_") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "codeclist", true) == 0)
            {
                string val = Convert.ToString(httpAttribute.PropertyDescription.Value);
                if (val.Contains("h265"))
                {
                    val = val.Replace("h265", "hevc");
                }
                httpAttribute.PropertyDescription.TranslatedValue = val;
            }

            // Applied after the named rules, so any bool that reaches here ends as lower-case
            // text, e.g. True becomes true.
            if (httpAttribute.PropertyDescription.Value is bool)
            {
                httpAttribute.PropertyDescription.TranslatedValue = httpAttribute.PropertyDescription.Value.ToString().ToLower();
            }
        }

        /// <summary>
        /// Converts a client value to the internal unit for a set, choosing the rule by the first
        /// and last name parts; names that no rule matches return the value unchanged.
        /// </summary>
        private string ApplyTranslationRulesForSetValue(string[] names, string value)
        {
            // Multiplied by 1000, e.g. 2000 becomes 2000000.
            if (string.Compare(names[names.Length - 1], "bitrate", true) == 0 && names[0].StartsWith("videoinput"))
            {
                // Convert bit/s to kbytes/s
                return Convert.ToString(Convert.ToInt32(value) * 1000);
            }
            // Hue in 0..100 is scaled across the hue range: with the default -179..180, 0 gives
            // -179, 100 gives 180, and 50 gives 0 because decimal rounding takes 0.5 to the even
            // 0.
            if (string.Compare(names[names.Length - 1], "hue", true) == 0 && names[0].StartsWith("videoinput"))
            {
                // With the ip.camera feature the value is passed through without scaling.
                if (ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault())
                {
                    return value;
                }

                // Normalize hue between [-179, 180]
                int minValue = -179;
                int maxValue = 180;
                // A range starting with - has its first number negated, e.g. -90-90 gives -90 and
                // 90.
                var possibleValues = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetPossibleValues(typeof(Ion.Services.Media.Video.VideoInput), "Hue");
                if (possibleValues != string.Empty)
                {
                    var parts = possibleValues.Split(new char[] { '-' });
                    if (string.IsNullOrEmpty(parts[0]))
                    {
                        minValue = int.Parse(parts[1]) * -1;
                        maxValue = int.Parse(parts[2]);
                    }
                    else
                    {
                        minValue = int.Parse(parts[0]);
                        maxValue = int.Parse(parts[1]);
                    }
                }

                decimal gpa = Convert.ToDecimal(value) / 100;
                return Convert.ToString(Math.Round(minValue + (gpa * (Math.Abs(minValue) + Math.Abs(maxValue)))));
            }
            // Maps 0..100 onto 0..20, e.g. 50 becomes 10, and 33 gives 6.6, which Convert.ToInt32
            // rounds to 7.
            if (string.Compare(names[names.Length - 1], "gain", true) == 0 && names[0].StartsWith("audioinput"))
            {
                // Convert from LantedorAPI unit [0..100] to built-in API unit [0=no gain; 20=max gain)
                return Convert.ToString(Convert.ToInt32((Convert.ToDecimal(value) / 100) * 20));
            }
            // Compression and video standard values are sent upper-cased.
            if (string.Compare(names[names.Length - 1], "compression", true) == 0 && names[0].StartsWith("audioinput"))
            {
                return value.ToUpper();
            }
            if (string.Compare(names[names.Length - 1], "gain", true) == 0 && names[0].StartsWith("audiooutput"))
            {
                // Convert from LantedorAPI unit [0..100] to built-in API unit [0=no gain; 20=max gain)
                return Convert.ToString(Convert.ToInt32((Convert.ToDecimal(value) / 100) * 20));
            }
            // close in any case becomes closed; other relay states pass through unchanged.
            if (names[0].StartsWith("outputrelay") && string.Compare(names[names.Length - 1], "state", true) == 0)
            {
                // Translate from LantedorAPI unit [Close] to built-in API unit [Closed]
                if (string.Compare(value, "close", true) == 0)
                {
                    return "closed";
                }
            }
            else if (names[0].StartsWith("serialport") && string.Compare(names[names.Length - 1], "mode", true) == 0)
            {
                // Convert Mode
                switch (value)
                {
                    // Serial mode names are matched exactly in lower case and replaced by
                    // ModeSupportedValues constants; others pass through.
                    case "rs232":
                        return ModeSupportedValues.Rs232;
                    case "rs422":
                        return ModeSupportedValues.Rs422;
                    case "rs485-2":
                        return ModeSupportedValues.Rs485_2;
                    case "rs485-4":
                        return ModeSupportedValues.Rs485_4;
                    default:
                        return value;
                }
            }
            else if (names[0].StartsWith("serialport") && string.Compare(names[names.Length - 1], "parity", true) == 0)
            {
                // Convert Parity
                switch (value)
                {
                    // Parity names are matched the same way and mapped to ParitySupportedValues;
                    // others pass through.
                    case "none":
                        return ParitySupportedValues.None;

                    case "even":
                        return ParitySupportedValues.Even;

                    case "odd":
                        return ParitySupportedValues.Odd;

                    case "mark":
                        return ParitySupportedValues.Mark;

                    default:
                        return value;
                }
            }
            else if (names[0].StartsWith("videoinput") && string.Compare(names[names.Length - 1], "standard", true) == 0)
            {
                return value.ToUpper();
            }

            return value;
        }

        private void ApplyTranslationRulesAfterSetValue(HttpAttribute httpAttribute)
        {
            string[] propertyDescriptionNameList = httpAttribute.PropertyDescription.AlternateName.Split(new char[] { '.' });

            if (propertyDescriptionNameList[0].StartsWith("outputrelay") && string.Compare(propertyDescriptionNameList[propertyDescriptionNameList.Length - 1], "state", true) == 0 && string.Compare(httpAttribute.PropertyDescription.Value.ToString(), "closed") == 0)
            {
                // Translate Ionode value (closed) to Lantedor value (close)
                httpAttribute.PropertyDescription.TranslatedValue = "close";
            }
        }

        /// <summary>
        /// Walks the response component tree depth-first and puts each attribute into every slot i
        /// whose MappingIonNames entry equals its AlternateName, so a name requested twice fills
        /// both slots with the same attribute.
        /// </summary>
        private void SortAttributesName(List<HttpAttribute> listAttributes, HttpLantedorMappingParsingResult result, IEnumerator<HttpComponent> listHttpComponents)
        {
            while (listHttpComponents.MoveNext())
            {
                HttpComponent component = listHttpComponents.Current;

                if (component.Count > 0)
                {
                    IEnumerator<HttpAttribute> enumerator = component.GetAttributesEnumerator();
                    while (enumerator.MoveNext())
                    {
                        int index = result.MappingIonNames.IndexOf(enumerator.Current.PropertyDescription.AlternateName);
                        while (index >= 0)
                        {
                            listAttributes[index] = enumerator.Current;
                            index = result.MappingIonNames.IndexOf(enumerator.Current.PropertyDescription.AlternateName, index + 1);
                        }
                    }
                }

                if (component.SubComponentCount > 0)
                {
                    // Sub-components are searched after the component's own attributes.
                    SortAttributesName(listAttributes, result, component.GetSubComponentsEnumerator());
                }
            }
        }

        /// <summary>
        /// Loads the mapping XML once per instance; certain host board and product combinations use
        /// the NoSerial resource, all others the full one.
        /// </summary>
        private void ParseHttpComponentAttribute()
        {
            BoardInfoBoardType type = Ion.Framework.BoardInfoWrapper.GetBoardType(BoardInfoBoard.Host);
            BoardInfoProductId productId = Ion.Framework.BoardInfoWrapper.GetProductId();
            
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            if (type == BoardInfoBoardType.EM3004HD &&
                (productId == BoardInfoProductId.ION250 ||
                 productId == BoardInfoProductId.ION250HD ||
                 productId == BoardInfoProductId.ION400 ||
                 productId == BoardInfoProductId.ION400HD))
            {
                doc.LoadXml(Resource.HttpAttributesLantedorNoSerial);
            }
            else if (type == BoardInfoBoardType.EM5054 && productId == BoardInfoProductId.ION500||
                     type == BoardInfoBoardType.EM5004 && productId == BoardInfoProductId.ION500)
            {
                // Reached when either of the two board types is paired with the same product id,
                // since && binds tighter than ||.
                doc.LoadXml(Resource.HttpAttributesLantedorNoSerial);
            }
            else
            {
                doc.LoadXml(Resource.HttpAttributesLantedor);
            }
            // Only top-level component elements are registered here; each one's nested structure
            // is handed to HttpLantedorMappingComponent together with its node.
            XmlNodeList nodes = doc.SelectNodes("/components/component");

            for (int i = 0, l = nodes.Count; i < l; i++)
            {
                XmlNode node = nodes[i];
                HttpLantedorMappingComponent httpComponent = new HttpLantedorMappingComponent(node, node.Attributes["name"].Value);
                httpComponent.Name = node.Attributes["name"].Value;
                m_Components.Add(httpComponent.Name, httpComponent);
            }
        }

        /// <summary>
        /// Shorthand that writes with the timestamp and thread id prefix.
        /// </summary>
        private void InternalLogRequest(string message)
        {
            InternalLogRequest(message, true);
        }

        /// <summary>
        /// Appends one line to the trace file while the user-defined logger is active; otherwise
        /// nothing is opened or written.
        /// </summary>
        private void InternalLogRequest(string message, bool fullFormat)
        {
            // The user-defined logger must be enabled in the R&D utility 
            if (IonLogger.GetInstance().IsUserDefinedLoggerActive(c_LoggerName) == false)
            {
                return;
            }

            if (m_Writer == null)
            {
                // Opened on first use with append set to false, so each module instance overwrites
                // any earlier file in the private data store.
                m_Writer = new StreamWriter(Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(HttpConstants.c_HttpRequestLoggerStoreId, true).FullName, c_LoggerName + ".txt"), false);
            }

            if (m_Writer != null)
            {
                if (fullFormat)
                {
                    // The full form prefixes an invariant-culture timestamp and the managed thread
                    // id.
                    m_Writer.WriteLine(string.Format("{0} - [{1}] - {2}", DateTime.Now.ToString(CultureInfo.InvariantCulture), Thread.CurrentThread.ManagedThreadId, message));
                }
                else
                {
                    m_Writer.WriteLine(message);
                }
                // Flushed after every line, so the file can be read while requests are still
                // running.
                m_Writer.Flush();
            }
        }
    }
}
