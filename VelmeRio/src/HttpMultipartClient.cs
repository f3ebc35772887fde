/*
 * Keeps a GET request streaming a multipart/x-mixed-replace response from Uri, raising NewData for
 * each part and LivenessChanged when the stream is gained or lost. Start creates an
 * HttpMultipartHelper and calls Connect, which issues an asynchronous request guarded by a
 * thread-pool timeout. OnGetResponseComplete checks the reply, extracts the boundary and hands the
 * response to the helper. Failed replies reach OnHttpMultipartComplete, which reconnects while
 * started and adds one second to the connect timeout per attempt, up to ten. Each request
 * remembers its helper, so replies to requests made before Stop are ignored.
 */
using System;
using System.Net;
using System.Threading;
using NetWebRequests = System.Net.WebRequest;

namespace VelmeRio
{
    public class HttpMultipartClient
    {
        public delegate void OnLivenessChangedHandler(
            HttpMultipartClient sender,
            bool live);

        public delegate void OnNewDataHandler(
            HttpMultipartClient sender,
            byte[] frame);

        public virtual event OnLivenessChangedHandler LivenessChanged;
        public virtual event OnNewDataHandler NewData;

        /// <summary>
        /// Heartbeat passed to the helper, which doubles it into a 1000 ms keepalive timeout.
        /// </summary>
        private const int RxTimeout = 500;
        private string m_Name = string.Empty;
        private string m_Username;
        private string m_Password;
        private string m_Uri;
        private bool m_Started = false;
        private bool m_Liveness = false;
        /// <summary>
        /// Sets the next connect timeout in seconds; it rises on each failed reply and drops back
        /// to 1 once a multipart stream starts.
        /// </summary>
        private int m_ConnectAttempt = 1;  // 1-10
        /// <summary>
        /// Stop sets this to null and the next Start creates a new one; each request's context
        /// keeps the instance that was current when it was made.
        /// </summary>
        private HttpMultipartHelper m_MultipartReader;
        /// <summary>
        /// Latest request issued by Connect, aborted by Stop.
        /// </summary>
        private HttpWebRequest m_Request;
        /// <summary>
        /// Reason for the last failed reply, emptied once a multipart stream starts;
        /// GetStatusCodeDescription can store null here for codes it does not list.
        /// </summary>
        private string m_LastError = "";


        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        public string Uri
        {
            get { return m_Uri; }
            set { m_Uri = value; }
        }
        public string LastError
        {
            get { return m_LastError; }
        }


        /// <summary>
        /// Returns true if already started or once the first request is issued; the connection
        /// outcome arrives later through the callbacks, and an exception during setup yields false.
        /// </summary>
        public bool Start()
        {
            if (m_Started == false)
            {
                try
                {
                    // A helper left over from a failed Start is reused, so its ReadPartResult
                    // handler is attached only once.
                    if (m_MultipartReader == null)
                    {
                        m_MultipartReader = new HttpMultipartHelper(RxTimeout);
                        m_MultipartReader.ReadPartResult += OnHttpMultipartData;
                    }

                    // start Http connection
                    m_Started = Connect();
                }
                catch (Exception)
                {
                    m_Started = false;
                }
            }

            return m_Started;
        }
        /// <summary>
        /// Cancelling the helper raises its Completed status, which marks the stream lost. Clearing
        /// m_MultipartReader before the abort makes the aborted request's reply fail the helper
        /// check in OnGetResponseComplete, so that reply neither reports nor reconnects.
        /// </summary>
        public void Stop()
        {
            if (m_Started == true)
            {
                if (m_MultipartReader != null)
                {
                    m_MultipartReader.CancelReadParts();
                    m_MultipartReader = null;
                }

                m_Started = false;
                // Read into a local so the null check and Abort act on the same request.
                HttpWebRequest pendingRequest = m_Request;
                if (pendingRequest != null) pendingRequest.Abort();
            }
        }


        private bool Connect()
        {
            // This is a process-wide ServicePointManager setting; it turns off Nagle's delaying of
            // small writes.
            ServicePointManager.UseNagleAlgorithm = false;

            // Each call builds a fresh request. Its Timeout is m_ConnectAttempt seconds, e.g. 3000
            // ms on the third try and at most 10000 ms.
            HttpWebRequest httpWebRequest = (HttpWebRequest)NetWebRequests.Create(m_Uri);
            httpWebRequest.Method = "GET";
            // NoCacheNoStore sends every attempt to the server instead of serving a cached reply.
            httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

            // connection timeout grows with each attempt
            httpWebRequest.Timeout = m_ConnectAttempt * 1000;

            // setup the authentication credentials in the request, if a username is set
            if (!String.IsNullOrEmpty(m_Username))
            {
                NetworkCredential netCredentials = new NetworkCredential();
                netCredentials.UserName = Username;
                netCredentials.Password = Password;
                // Default credentials are turned off so only the configured name and password are
                // offered.
                httpWebRequest.UseDefaultCredentials = false;
                httpWebRequest.Credentials = netCredentials;
            }
            
            // The context carries the request, the helper current at this moment and both
            // callbacks into OnGetResponseComplete; that helper reference marks which Start the
            // request belongs to.
            HttpMultipartHelperCallbackContext context = new HttpMultipartHelperCallbackContext();
            context.Request = httpWebRequest;
            context.Response = null;
            context.CompleteCallback = OnHttpMultipartComplete;
            context.MultipartReader = m_MultipartReader;
            context.MultipartCallback = OnHttpMultipartData;

            // Stored before BeginGetResponse so Stop can abort a request that is still waiting for
            // its reply.
            m_Request = httpWebRequest;
            var asyncResult = httpWebRequest.BeginGetResponse(new AsyncCallback(OnGetResponseComplete), context);
            // Waits once on the request's handle for the same Timeout; if the handle is not
            // signalled in time, OnConnectTimeout aborts the request, which surfaces as a
            // RequestCanceled failure.
            ThreadPool.RegisterWaitForSingleObject(
                asyncResult.AsyncWaitHandle,
                new WaitOrTimerCallback(OnConnectTimeout),
                httpWebRequest,
                httpWebRequest.Timeout,
                true);

            return true;
        }

        /// <summary>
        /// timedOut is false when the response arrived first, and then nothing is done.
        /// </summary>
        private void OnConnectTimeout(object state, bool timedOut)
        {
            if (timedOut)
            {
                // on timeout the WebException response status is RequestCanceled
                var httpWebRequest = state as HttpWebRequest;
                if (httpWebRequest != null) httpWebRequest.Abort();
            }
        }


        /// <summary>
        /// Runs on a pool thread. Every path of a current request ends in CompleteCallback, which
        /// reports liveness and may reconnect.
        /// </summary>
        private void OnGetResponseComplete(IAsyncResult asyncResult)
        {
            HttpMultipartHelperCallbackContext context = asyncResult.AsyncState as HttpMultipartHelperCallbackContext;
            HttpMultipartStatus callStatus;

            try
            {
                context.Response = (HttpWebResponse)context.Request.EndGetResponse(asyncResult);
                // A reply to a request made before Stop, or before a later Start replaced the
                // helper, is closed without being read.
                if (context.MultipartReader != m_MultipartReader)
                {
                    context.Response.Close();
                    return;
                }

                if (context.Response.StatusCode == HttpStatusCode.OK)
                {
                    string contentType = context.Response.ContentType;

                    // Any other content type on a 200 reply is reported as an error and leads to a
                    // reconnect.
                    if (contentType.IndexOf("multipart/x-mixed-replace") >= 0)
                    {
                        string boundary = string.Empty;

                        // Splitting on semicolons and spaces turns "multipart/x-mixed-replace;
                        // boundary=frame" into two tokens and yields the boundary "frame"; with no
                        // boundary token it stays empty.
                        foreach (string part in contentType.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (part.StartsWith("boundary="))
                            {
                                // this is the boundary signature, extract in a robust way without hardcoding
                                boundary = part.Replace("boundary=", "");
                                break;
                            }
                        }

                        // ReadParts only starts the asynchronous read and returns. Completed here
                        // means the stream has begun, which OnHttpMultipartComplete reports as
                        // live.
                        context.MultipartReader.ReadParts(context, boundary, true);

                        // no error
                        m_LastError = "";
                        callStatus = HttpMultipartStatus.Completed;
                    }
                    else
                    {
                        m_LastError = "200 OK, but URI is invalid / not video.";
                        callStatus = HttpMultipartStatus.Error;
                        context.Response.GetResponseStream().Close();
                    }
                }
                else
                {
                    // A non-200 code that did not throw is described, its response is closed, and
                    // the request is retried.
                    m_LastError = GetStatusCodeDescription(context.Response.StatusCode);
                    callStatus = HttpMultipartStatus.Error;
                    context.Response.Close();
                }
            }
            catch (WebException webEx)
            {
                context.Response = webEx.Response as HttpWebResponse; // 401, 403, 404, etc
                // RequestCanceled comes from Abort, called either by the connect timeout or by
                // Stop; while the client is still started it is retried like an error.
                if (webEx.Status == WebExceptionStatus.RequestCanceled)
                {
                    m_LastError = "The operation timed out or was cancelled.";
                    callStatus = HttpMultipartStatus.Cancelled;
                }
                else
                {
                    m_LastError = (context.Response != null) ? GetStatusCodeDescription(context.Response.StatusCode) : "An exception occured.";
                    callStatus = HttpMultipartStatus.Error;
                }
                if (context.Response != null) context.Response.Close();
            }
            catch (Exception)
            {
                m_LastError = "An exception occured.";
                callStatus = HttpMultipartStatus.Error;
                if (context.Response != null) context.Response.Close();
            }
            
            try
            {
                // A request left over from before Stop neither reports nor reconnects.
                if (context != null && context.MultipartReader == m_MultipartReader) context.CompleteCallback(callStatus, null);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Any status other than Completed counts as a failure. The stream is marked lost and,
        /// while started, the next attempt gets a timeout one second longer: attempt 4 becomes 5,
        /// capped at 10.
        /// </summary>
        private void OnHttpMultipartComplete(HttpMultipartStatus callStatus, byte[] part)
        {
            if (callStatus == HttpMultipartStatus.Completed)
            {
                // success, so may have been lost, but not necessarily
                UpdateLiveness(true);

                // attempt number resets to 1 here!
                m_ConnectAttempt = 1;
            }
            else
            {
                // unsuccessful outright, so definitely lost
                UpdateLiveness(false);

                // auto-restart if attempts are still running
                if (m_Started)
                {
                    m_ConnectAttempt = Math.Min(m_ConnectAttempt + 1, 10);
                    Connect();
                }
            }
        }
        /// <summary>
        /// Handles statuses raised by the helper. Multipart with a part is forwarded to NewData,
        /// Completed only marks the stream lost, and Error also reconnects without changing the
        /// attempt count. A keepalive timeout raises Completed and then Error, so
        /// LivenessChanged(false) fires twice.
        /// </summary>
        private void OnHttpMultipartData(HttpMultipartStatus callStatus, byte[] part)
        {
            if (callStatus == HttpMultipartStatus.Multipart
                && part != null)
            {
                try
                {
                    // this event is invoked for every multipart part in the data stream
                    if (NewData != null) NewData(this, part);
                }
                catch
                {
                    // don't kill the main receive thread if the invocation target fails
                }
            }
            else if (callStatus == HttpMultipartStatus.Completed)
            {
                // reading ended, so the stream is lost
                UpdateLiveness(false);
            }
            else if (callStatus == HttpMultipartStatus.Error)
            {
                // not successful, so still lost, so restart if attempts are still running
                UpdateLiveness(false);
                if (m_Started) Connect();
            }
        }


        /// <summary>
        /// Every false is raised, even when repeated, but true is raised only after a false.
        /// Starting from false, the inputs true, true, false, false raise the events true, false,
        /// false.
        /// </summary>
        private void UpdateLiveness(bool liveness)
        {
            if (liveness == false || m_Liveness == false)
            {
                m_Liveness = liveness;
                if (LivenessChanged != null) LivenessChanged(this, liveness);
            }
        }



        /// <summary>
        /// Maps a status code to its number and text; codes not listed, such as 418, return null.
        /// </summary>
        public static string GetStatusCodeDescription(HttpStatusCode statusCode)
        {
            string code = null;

            switch ((int)statusCode)
            {
                case 100: code = "100 Continue"; break;
                case 101: code = "101 Switching Protocols"; break;
                case 200: code = "200 OK"; break;
                case 201: code = "201 Created"; break;
                case 202: code = "202 Accepted"; break;
                case 203: code = "203 Non-Authoritative Information"; break;
                case 204: code = "204 No Content"; break;
                case 205: code = "205 Reset Content"; break;
                case 206: code = "206 Partial Content"; break;
                case 300: code = "300 Ambiguous"; break;
                case 301: code = "301 Moved"; break;
                case 302: code = "302 Redirect"; break;
                case 303: code = "303 Redirect Method"; break;
                case 304: code = "304 Not Modified"; break;
                case 305: code = "305 Use Proxy"; break;
                case 306: code = "306 Unused"; break;
                case 307: code = "307 Temporary Redirect"; break;
                case 400: code = "400 Bad Request"; break;
                case 401: code = "401 Unauthorized"; break;
                case 402: code = "402 Payment Required"; break;
                case 403: code = "403 Forbidden"; break;
                case 404: code = "404 Not Found"; break;
                case 405: code = "405 Method Not Allowed"; break;
                case 406: code = "406 Not Acceptable"; break;
                case 407: code = "407 Proxy Authentication Required"; break;
                case 408: code = "408 Request Timeout"; break;
                case 409: code = "409 Conflict"; break;
                case 410: code = "410 Gone"; break;
                case 411: code = "411 Length Required"; break;
                case 412: code = "412 Precondition Failed"; break;
                case 413: code = "413 Request Entity Too Large"; break;
                case 414: code = "414 Request Uri Too Long"; break;
                case 415: code = "415 Unsupported Media Type"; break;
                case 416: code = "416 Requested Range Not Satisfiable"; break;
                case 417: code = "417 Expectation Failed"; break;
                case 426: code = "426 Upgrade Required"; break;
                case 500: code = "500 Internal Server Error"; break;
                case 501: code = "501 Not Implemented"; break;
                case 502: code = "502 Bad Gateway"; break;
                case 503: code = "503 Service Unavailable"; break;
                case 504: code = "504 Gateway Timeout"; break;
                case 505: code = "505 HTTP Version Not Supported"; break;
            }

            return code;
        }
    }
}
