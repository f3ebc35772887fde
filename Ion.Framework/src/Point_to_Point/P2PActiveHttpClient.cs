/*
 * Keeps a connection to a remote HTTP server and pulls a multipart/x-mixed-replace stream of JPEG
 * frames through a native library. Activate parses the URI and starts a pool thread running
 * ThreadProc, which connects through the native instance and then, on each pass, builds an input
 * VariantList in PrepareDataExchange, hands it to the native data exchange, and reads the output
 * list in ProcessDataExchangeOut. That method passes received bytes to ProcessNewData, which uses
 * ProcessHttpOk and ProcessHttpUnauthorized while the GET is pending and reads frame part headers
 * after it. The passes share the GET flag, boundary, frame length, timeout count and
 * authentication challenge fields, and CleanAuthData resets them on activation and after failures.
 * Dispose stops the thread before it deletes the native instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;

using Ion.Framework.Helpers;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Logging;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// P2PActiveHttpClient is a point-to-point communication protocol
    /// </summary>
    /// <remarks>This active connection will establish
    /// and maintain a connection to a remote HTTP service.</remarks>
    public class P2PActiveHttpClient : P2PActiveClient
    {
        /* Constants */
        // Constant delays for thread
        private const int SLEEPING_TIME_MS = 250;
        /// <summary>
        /// ThreadProc waits this long after a connect timeout, and TestConnection uses it as its
        /// overall wait limit.
        /// </summary>
        private const int SLEEPING_CONNECT_TIMEOUT = 10 * 1000;
        /// <summary>
        /// After an error, a failed exchange or an exception, ThreadProc waits this long before it
        /// tries again.
        /// </summary>
        private const int SLEEPING_CONNECT_ERROR = 20 * 1000;

        // Constant string containing line feed
        private const string LINE_FEED = "\r\n";
        // Content-Type header
        private const string CONTENT_TYPE = "Content-Type:";
        // Constant-Length header
        private const string CONTENT_LEN = "Content-Length:";

        /* Enum definitions */
        private enum ConnectRetVal : int
        {
            /// <summary>
            /// ThreadProc maps these native results to statuses: Connected to Connected, Connecting
            /// stays Connecting, Timeout to ServerNotFound with a 10 s wait, and Error to Invalid.
            /// </summary>
            Connected = 0,
            Connecting = 1,
            Timeout = 2,
            Error = 3,
        };

        /// <summary>
        /// Tags the entries of the input list passed to the native exchange. DataToSend carries the
        /// GET request bytes, Boundry carries the boundary string, FrameToReceive carries the byte
        /// count of the next frame, and None is a placeholder so the list is not empty.
        /// </summary>
        private enum DataExchangeInId : uint
        {
            None = 0,
            DataToSend,
            Boundry,
            FrameToReceive,
        };

        /// <summary>
        /// Tags the entries read back from the native exchange. ProcessDataExchangeOut handles each
        /// of these, and any other value marks the client Invalid.
        /// </summary>
        private enum DataExchangeOutId : uint
        {
            None = 0,
            NewData,
            Timeout,
            SocketError,
            NoFrame,
        };

        /// <summary>
        /// Creates the native instance for the stream id. The returned handle is kept in
        /// m_UnmanagedInst until P2PActiveHttpClientDelete releases it.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", EntryPoint = "P2PActiveHttpClientCreate", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern IntPtr P2PActiveHttpClientCreate(uint StreamId);

        /// <summary>
        /// ThreadProc calls this on each pass while the status is NotConnected, Connecting,
        /// ServerNotFound or Invalid.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", EntryPoint = "P2PActiveHttpClientConnect", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern ConnectRetVal P2PActiveHttpClientConnect(IntPtr Inst, string ServerName, ushort Port);

        /// <summary>
        /// Drops the connection but keeps the native instance, so a later pass can connect again
        /// with the same handle.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", EntryPoint = "P2PActiveHttpClientDisconnect", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void P2PActiveHttpClientDisconnect(IntPtr Inst);

        [DllImport("Ion.Unmanaged.dll", EntryPoint = "P2PActiveHttpClientDelete", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void P2PActiveHttpClientDelete(IntPtr Inst);

        /// <summary>
        /// DataIn is a serialized VariantList. DataOut receives a pointer to the native output
        /// stream. ThreadProc releases both with VariantListReleaseStream after use.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", EntryPoint = "P2PActiveHttpClientDataExchange", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void P2PActiveHttpClientDataExchange(IntPtr Inst, IntPtr DataIn, ref IntPtr DataOut);

        /* Variables */
        // Unique thread id for threadpool management
        private int m_ThreadId = -1;

        /// <summary>
        /// Zero means there is no native instance, either because creation failed, Dispose deleted
        /// it, or Activate deleted it after the thread failed to start. Activate refuses to run
        /// while it is zero.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        /// <summary>
        /// StopThread clears this before it asks the thread manager to stop the thread. The
        /// ThreadProc loop and ThreadStopHandler both read it.
        /// </summary>
        private bool m_ThreadRunning = false;
        /// <summary>
        /// Created once and reused, so every pool thread request gets the same handler delegate.
        /// </summary>
        private ThreadManagerStopHandler m_ThreadStopHandler;

        /// <summary>
        /// Set once a 200 answer with a multipart boundary has been parsed. After that, no new GET
        /// is built and received data is read as frame part headers.
        /// </summary>
        private bool m_GetDone = false;
        /// <summary>
        /// Frame length parsed from a part header. PrepareDataExchange passes it to the native side
        /// once, as FrameToReceive, then sets it back to 0.
        /// </summary>
        private int m_ContentLength = 0;
        /// <summary>
        /// Set when a boundary has been parsed, so the next PrepareDataExchange passes the boundary
        /// to the native side exactly once.
        /// </summary>
        private bool m_NewBoundry = false;
        /// <summary>
        /// Counts consecutive Timeout results and is reset by any NewData, None or NoFrame result.
        /// When it goes above 120, the connection is dropped. While it is nonzero,
        /// PrepareDataExchange does not send the GET again.
        /// </summary>
        private uint m_GetDataTimeoutCount = 0;
        /// <summary>
        /// A static list shared by all instances. The first constructor fills it while holding the
        /// lock on the list.
        /// </summary>
        private static List<string> SUPPORTED_CONTENT_TYPE = new List<string>();

        private IonLogger m_Logger = IonLogger.GetInstance();

        /* Http authentication Related variables */
        // Should be "Basic" or "Digest"
        private string m_AuthType = string.Empty;
        // Boundry separator string for multipart camera frame stream
        private string m_Boundry = string.Empty;
        // HTTP Server authentication challenge parameters
        // HTTP authentication need realm, nonce, opaque and algorithm from the server
        private string m_realm = string.Empty;
        /// <summary>
        /// The nonce and opaque values from the challenge are copied back into the Digest
        /// Authorization header.
        /// </summary>
        private string m_nonce = string.Empty;
        private string m_opaque = string.Empty;
        private string m_algo = string.Empty;

        /*
         * P2PActiveHttpClient
         */
        public P2PActiveHttpClient(uint StreamId)
            : base(StreamId)
        {
            m_ProtocolPrefix = HTTP_PREFIX;
            m_Protocol = P2PActiveProtocol.Http;
            // Port 80 matches DefaultPort and applies until ParseUri sets another port.
            m_Port = 80;

            // The lock stops two constructors from filling the list at the same time, and the
            // Count check makes sure the list is filled only once.
            Monitor.Enter(SUPPORTED_CONTENT_TYPE);
            try
            {
                if (SUPPORTED_CONTENT_TYPE.Count == 0)
                {
                    SUPPORTED_CONTENT_TYPE.Add("image/jpeg");
                    SUPPORTED_CONTENT_TYPE.Add("image/jpg");
                }
            }
            finally
            {
                Monitor.Exit(SUPPORTED_CONTENT_TYPE);
            }
            // If this returns zero, Activate fails for this object.
            m_UnmanagedInst = P2PActiveHttpClientCreate(StreamId);
        }
        
        /// <summary>
        /// The thread is stopped first so ThreadProc stops calling into the native instance before
        /// that instance is deleted.
        /// </summary>
        public override void Dispose()
        {
            StopThread();
            if (m_UnmanagedInst != IntPtr.Zero)
            {
                P2PActiveHttpClientDelete(m_UnmanagedInst);
                m_UnmanagedInst = IntPtr.Zero;
            }
            base.Dispose();
        }

        /*
         * DefaultPort
         */
        public override UInt16 DefaultPort
        {
            get { return 80; }
        }

        /* Activate
         */
        public override Boolean Activate(String FullUri)
        {
            Boolean lResult = false;

            // Clears the GET state and the challenge from any earlier session, so the new
            // connection starts with a plain GET.
            CleanAuthData();
            // Parse received uri
            if (ParseUri(FullUri) && (m_UnmanagedInst != IntPtr.Zero))
            {
                // StartThread also returns true when a pool thread already exists.
                lResult = StartThread();

                if (lResult)
                    m_Active = true;
                else
                {
                    // Deleting the instance here zeroes the handle, so any later Activate on this
                    // object returns false.
                    P2PActiveHttpClientDelete(m_UnmanagedInst);
                    m_UnmanagedInst = IntPtr.Zero;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Connects to FullUri once and reports how far it got, as the lower-case status name
        /// ("connected", "servernotfound", "unauthorized", "urinotfound", ...): waits while the
        /// client is still connecting (at most the connect timeout), then lets the first request
        /// answer, and shuts the client down.
        /// </summary>
        public string TestConnection(string FullUri)
        {
            if (!Activate(FullUri))
            {
                // This is returned when the URI does not parse or the native instance or thread is
                // missing.
                return P2PActiveClientStatus.Invalid.ToString().ToLower();
            }

            // The deadline is compared as a difference, which with C#'s default unchecked
            // arithmetic still works when Environment.TickCount wraps past int.MaxValue.
            int deadline = Environment.TickCount + SLEEPING_CONNECT_TIMEOUT;
            // The first pause gives the new thread time to start connecting, because the status
            // may still read NotConnected.
            Thread.Sleep(SLEEPING_TIME_MS);
            while ((m_Status == P2PActiveClientStatus.NotConnected || m_Status == P2PActiveClientStatus.Connecting) &&
                   (deadline - Environment.TickCount) > 0)
            {
                Thread.Sleep(SLEEPING_TIME_MS);
            }

            // A connected client learns from the first answer whether the server refuses it.
            if (m_Status == P2PActiveClientStatus.Connected)
            {
                // The extra second lets the answer to the GET arrive, so the status can change to
                // Unauthorized or UriNotFound before it is read.
                Thread.Sleep(4 * SLEEPING_TIME_MS);
            }

            // For example, P2PActiveClientStatus.ServerNotFound becomes "servernotfound".
            string retVal = m_Status.ToString().ToLower();

            // Shutdown only stops the thread, so the native instance stays until Dispose.
            Shutdown();

            return retVal;
        }

        /* Shutdown
         */
        public override void Shutdown()
        {
            // This stops the thread but leaves the native instance alive. Dispose also deletes it.
            StopThread();
        }
        
        /* StartThread
         */
        private bool StartThread()
        {
            if (m_ThreadStopHandler == null)
            {
                m_ThreadStopHandler = new ThreadManagerStopHandler(ThreadStopHandler);
            }

            // A new pool thread is requested only when none is held. m_ThreadRunning is set first
            // so ThreadProc's loop does not exit at once.
            if (-1 == m_ThreadId)
            {
                String threadDescription = String.Format("{0}//{1}{2}", Protocol, Server, Uri);
                m_ThreadRunning = true;
                m_ThreadId = ThreadManager.GetInstance().GetPoolThread(ms_ThreadpoolId, threadDescription, new ThreadStart(this.ThreadProc), true, m_ThreadStopHandler);
            }

            return (-1 != m_ThreadId);
        }

        /* StopThread
         */
        private void StopThread()
        {
            // Clearing the flag lets the ThreadProc loop end by itself. The thread manager is
            // given 2 s, and the id is then set to -1 so StartThread can start a new thread.
            if (m_ThreadId != -1)
            {
                m_ThreadRunning = false;
                ThreadManager.GetInstance().StopThread(m_ThreadId, 2 * 1000);
                m_ThreadId = -1;
            }
        }

        /* ThreadStopHandler
         */
        private bool ThreadStopHandler(int threadId, Exception e)
        {
            // Returns true for an abort or when a stop was asked for through m_ThreadRunning, and
            // false for any other exception while the thread should be running.
            if (e is ThreadAbortException)
                return true;

            if (!m_ThreadRunning)
                return true;

            return false;
        }

        // Build the authentication string to be used during Get including request parameters
        private string GenerateAuthString()
        {
            // For Basic with username "a" and password "b", the value "a:b" encodes to "YTpi",
            // giving "Authorization: Basic YTpi". Any other m_AuthType gives an empty string.
            string lResult = string.Empty;
            // Webcamera uses both Basic and Digest Authentication
            if (0 == m_AuthType.CompareTo("Basic"))
            {
                //Basic Authentication
                String valueToEncode = String.Format("{0}:{1}", m_Username, m_Password);
                valueToEncode = Convert.ToBase64String(Encoding.UTF8.GetBytes(valueToEncode));
                lResult = String.Format("Authorization: {0} {1}", m_AuthType, valueToEncode);
            }
            else if (0 == m_AuthType.CompareTo("Digest"))
            {
                // Digest Authentication
                string response = DigestAuthentication.Encrypt(m_realm, m_Username, m_Password, "GET", Uri, null, m_nonce, null, m_opaque);
                // The Digest header carries username, realm, nonce, uri and response, plus opaque
                // when the server sent one. No qop or cnonce is sent.
                lResult = string.Format("Authorization: {0} username=\"{1}\", realm=\"{2}\", nonce=\"{3}\", uri=\"{4}\", response=\"{5}\"", m_AuthType, m_Username, m_realm, m_nonce, Uri, response);
                // Opaque is added only when the challenge carried one.
                if (m_opaque != string.Empty)
                    lResult += string.Format(", opaque=\"{0}\"", m_opaque);
            }

            return (lResult);
        }

        /*
         * PrepareDataExchange
         */
        private void PrepareDataExchange(VariantList DataIn)
        {
            // The boundary goes to the native side only on the pass right after ProcessHttpOk
            // parsed it.
            if (m_NewBoundry)
            {
                m_NewBoundry = false;
                DataIn.InsertAsciiString(m_Boundry, (uint)DataExchangeInId.Boundry);
            }

            // The GET is built only before a 200 answer and only when no timeouts are pending, so
            // waiting for a slow answer does not send the request again. The request ends with an
            // empty line.
            if (!m_GetDone && m_GetDataTimeoutCount == 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("GET {0} HTTP/1.1" + LINE_FEED, Uri);
                sb.AppendFormat("Host: {0}" + LINE_FEED, Server);
                sb.AppendFormat("User-Agent: {0} {1}/{2}" + LINE_FEED, m_OemName, m_ProductName, m_Version);
                if (m_AuthType != string.Empty)
                {
                    sb.AppendFormat("{0}" + LINE_FEED, GenerateAuthString());
                }
                sb.Append(LINE_FEED);
                // ASCII is used for the request bytes, so any non-ASCII characters in the URI or
                // the names become '?'.
                byte[] data = Encoding.ASCII.GetBytes(sb.ToString());
                DataIn.Insert(data, (uint)data.Length, (uint)DataExchangeInId.DataToSend);
            }
            else if (m_ContentLength != 0)
            {
                // After a part header has been parsed, the frame length is sent once so the native
                // side can read that many bytes.
                DataIn.Insert(m_ContentLength, (uint)DataExchangeInId.FrameToReceive);
                m_ContentLength = 0;
            }
            else if (DataIn.Count == 0)
            {
                // The None placeholder is added only when nothing else went in, so the native call
                // always gets a list with at least one entry.
                DataIn.Insert(0u, (uint)DataExchangeInId.None);
            }
        }

        /*
         * ProcessDataExchangeOut
         */
        private bool ProcessDataExchangeOut(VariantList DataOut)
        {
            // Each entry sets or keeps lResult, and a false result makes ThreadProc disconnect and
            // wait.
            bool lResult = true;
            for (int i = 0; i < DataOut.Count; i++)
            {
                switch ((DataExchangeOutId)DataOut[i].Identifier)
                {
                    case DataExchangeOutId.NewData:
                        // Received data, reset timeout counter
                        m_GetDataTimeoutCount = 0;
                        lResult = ProcessNewData(DataOut[i].Data);
                        break;

                    case DataExchangeOutId.Timeout:
                        m_GetDataTimeoutCount++;
                        // More than 120 consecutive timeout results end the connection. Each data
                        // entry resets the count.
                        if (m_GetDataTimeoutCount > 120)
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Connection timed out");
                            lResult = false;
                        }
                        break;

                    case DataExchangeOutId.None:
                        // Nothing to process, reset timeout counter
                        m_GetDataTimeoutCount = 0;
                        break;

                    case DataExchangeOutId.NoFrame:
                        m_GetDataTimeoutCount = 0;
                        break;

                    case DataExchangeOutId.SocketError:
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Socket Error");

                        lResult = false;
                        break;

                    default:
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Error unknown P2PActiveHttpClientDataExchange value {0}", DataOut[i].Identifier);
                            UpdateStatus(P2PActiveClientStatus.Invalid);

                            // Setting i to Count ends the loop, so entries after an unknown
                            // identifier are not read.
                            i = DataOut.Count;
                            lResult = false;
                            break;
                        }
                }
            } // Of for loop.

            return lResult;
        }

        /*
         * ProcessHttpOk
         */
        private bool ProcessHttpOk(string[] Resp)
        {
            bool lResult = false;
            // Starts at 1 to skip the status line.
            for (int i = 1; i < Resp.Length; i++)
            {
                if (Resp[i].StartsWith(CONTENT_TYPE))
                {
                    // "Content-Type: multipart/x-mixed-replace; boundary=frame" splits into
                    // "Content-Type", "multipart/x-mixed-replace" and "boundary=frame". Splitting
                    // the third piece on '=' gives "frame". A 200 answer without a multipart
                    // boundary returns false.
                    string[] chunklist = Resp[i].Split(":; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if ((chunklist.Length >= 3) && (chunklist[1].CompareTo("multipart/x-mixed-replace") == 0) && (chunklist[2].StartsWith("boundary")))
                    {
                        string[] tmpchunklist = chunklist[2].Split("= ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // The boundary is taken only when the piece splits into exactly two parts,
                        // a name and a value.
                        if (tmpchunklist.Length == 2)
                        {
                            m_Boundry = tmpchunklist[1];
                            m_NewBoundry = true;
                            m_GetDone = true;
                            lResult = true;
                        }
                    }
                }
            }
            return lResult;
        }

        /*
         * ProcessHttpUnauthorized
         */
        private bool ProcessHttpUnauthorized(string[] Resp)
        {
            // As set, lResetRealm is true on every path, so accepting a challenge always leads to
            // the disconnect below.
            bool lResult = false;
            bool lResetRealm = true;
            bool lWWWAuthenticateFound = false;
            bool lStaleFound = false;
            string tmpRealm = string.Empty;
            string tmpNonce = string.Empty;
            string tmpOpaque = string.Empty;
            string tmpAlgo = string.Empty;

            for (int i = 1; i < Resp.Length; i++)
            {
                // `WWW-Authenticate: Digest realm="cam", nonce="n1"` splits into
                // "WWW-Authenticate", " Digest realm=\"cam\"" and " nonce=\"n1\"". The first space
                // separates "Digest" from realm="cam", and each piece split on '=' and '"' gives a
                // name and a value. A value containing ',', ':' or '=' does not split into two
                // parts and is ignored.
                string[] chunklist = Resp[i].Split(new char[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Identify if connection shall persist.
                if (String.Compare(Resp[i], "Connection: close", true) == 0)
                {
                    lResetRealm = true;
                }
                else if ((chunklist.Length > 1) && (chunklist[0].ToLower().StartsWith("www-authenticate", true, CultureInfo.CurrentCulture)))
                {
                    lWWWAuthenticateFound = true;
                    if (chunklist.Length >= 2)
                    {
                        string stale = string.Empty;
                        string lAuthType = chunklist[1].Trim();
                        int lSpaceAt = lAuthType.IndexOf(' ');
                        if (lAuthType.StartsWith("Basic") || lAuthType.StartsWith("Digest"))
                        {
                            // A scheme with no parameters after it has no space, so m_AuthType is
                            // not set and no parameters are read.
                            if (lSpaceAt > 0)
                            {
                                m_AuthType = lAuthType.Substring(0, lSpaceAt);
                                chunklist[1] = lAuthType.Substring(lSpaceAt + 1);
                                for (int j = 1; j < chunklist.Length; j++)
                                {
                                    string[] tmpchunklist = chunklist[j].Split("=\"".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    // Password Digest Authentication part of HTTP / 1.1 RFC 2617
                                    if (tmpchunklist.Length == 2)
                                    {
                                        string type = tmpchunklist[0].Trim();
                                        if (0 == type.CompareTo("realm"))
                                            tmpRealm = tmpchunklist[1];
                                        else if (0 == type.CompareTo("nonce"))
                                            tmpNonce = tmpchunklist[1];
                                        else if (0 == type.CompareTo("opaque"))
                                            tmpOpaque = tmpchunklist[1];
                                        else if (0 == type.CompareTo("stale"))
                                            stale = tmpchunklist[1];
                                        else if (0 == type.CompareTo("algorithm"))
                                            tmpAlgo = tmpchunklist[1];
                                    }
                                }
                                if (string.Compare(stale, "true", true) == 0)
                                    lStaleFound = true;
                            }
                        }
                    }
                }
            }
            // The challenge is accepted the first time a realm is learned, or for Digest when
            // stale=true. A later 401 without stale returns false, and ProcessNewData then sets
            // the status to Unauthorized.
            if (lWWWAuthenticateFound)
            {
                // This is a new Domain or an old Domain with Digest Authentication and Stale
                if ((string.Empty == m_realm) ||
                    ((0 == m_AuthType.CompareTo("Digest")) && (lStaleFound != false)))
                {
                    m_realm = tmpRealm;
                    m_nonce = tmpNonce;
                    m_opaque = tmpOpaque;
                    m_algo = tmpAlgo;
                    lResult = true;
                    if (lResetRealm)
                    {
                        // NotConnected makes ThreadProc reconnect on its next pass. Because
                        // m_GetDone is still false, that pass sends the GET again, now with the
                        // Authorization header.
                        UpdateStatus(P2PActiveClientStatus.NotConnected);
                        P2PActiveHttpClientDisconnect(m_UnmanagedInst);
                    }
                }
            }

            return lResult;
        }

        /*
         * ProcessNewData
         */
        private bool ProcessNewData(byte[] InData)
        {
            bool lResult = true;
            // Splitting on both '\r' and '\n' with empty entries removed turns each header line
            // into one entry and drops blank lines.
            string lStringData = System.Text.Encoding.ASCII.GetString(InData);
            string[] data = lStringData.Split(LINE_FEED.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (!m_GetDone)
            {
                string statusLine = data[0];
                if (lStringData.StartsWith("HTTP"))
                {
                    // Received Get response
                    string[] summary = statusLine.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int httpReturnCode;
                    // In "HTTP/1.1 404 Not Found", summary[1] is "404".
                    if (int.TryParse(summary[1], out httpReturnCode))
                    {
                        switch (httpReturnCode)
                        {
                            case 200:
                                // OK                          
                                // Extract content-type and boundary from received data
                                lResult = ProcessHttpOk(data);
                                break;

                            case 401:
                                // Unauthorized
                                lResult = ProcessHttpUnauthorized(data);
                                // No usable authentication challenge
                                if (!lResult)
                                    UpdateStatus(P2PActiveClientStatus.Unauthorized);
                                break;

                            case 404:
                                // 404 Not Found
                                lResult = false;
                                UpdateStatus(P2PActiveClientStatus.UriNotFound);
                                break;

                            default:
                                // We received some other type of return code.
                                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Get returned code {0} {1}", summary[1], summary[2]);
                                lResult = false;
                                break;
                        }
                    }
                }
                else
                {
                    // Server was not able to process previous request and returned
                    // pure data instead of Get response
                    UpdateStatus(P2PActiveClientStatus.NotConnected);
                    return false;
                }
            }
            else
            {
                // After the GET is done, each NewData block should be a part header: the boundary
                // line plus Content-Type and Content-Length lines.
                bool lBadHttpMsg = true;
                // This handles a header whose line breaks arrive as the four literal characters
                // backslash, r, backslash, n. "Content-Type: image/jpeg\r\nContent-Length: 1234"
                // is cut at the first backslash into "Content-Type: image/jpeg" and
                // "Content-Length: 1234".
                if ((data.Length == 2) &&
                    (0 == data[0].CompareTo(m_Boundry)) &&
                    (data[1].Contains("\\r\\n")))
                {

                    // Extra split data and linefeed
                    string[] newData = new string[3];
                    int LFIdx = data[1].IndexOf('\\');
                    newData[0] = data[0];
                    newData[1] = data[1].Substring(0, LFIdx);
                    newData[2] = data[1].Substring(LFIdx + 4); // Boundary, Content-Type and Content-Length lines
                    data = newData;
                }

                // Content-Type and Content-Length can come in either order after the boundary
                // line.
                if (data.Length == 3 && 0 == data[0].CompareTo(m_Boundry))
                {
                    int indexctype = -1;
                    int indexclen = -1;
                    if (data[1].StartsWith(CONTENT_TYPE)) indexctype = 1;
                    else if (data[2].StartsWith(CONTENT_TYPE)) indexctype = 2;
                    if (data[1].StartsWith(CONTENT_LEN)) indexclen = 1;
                    else if (data[2].StartsWith(CONTENT_LEN)) indexclen = 2;

                    if (indexctype != -1 && indexclen != -1)
                    {
                        // "Content-Length: 1234" splits into "Content-Length" and "1234", and
                        // TryParse writes 1234 straight into m_ContentLength.
                        string ctype = data[indexctype].Split(":; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1];
                        string clen = data[indexclen].Split(":; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1];
                        // The type must equal a listed entry exactly, because List.Contains
                        // compares strings by ordinal equality.
                        if (SUPPORTED_CONTENT_TYPE.Contains(ctype) && int.TryParse(clen, out m_ContentLength))
                        {
                            lBadHttpMsg = false;
                        }
                        else
                        {
                            m_ContentLength = 0;
                            if (!SUPPORTED_CONTENT_TYPE.Contains(ctype))
                            {
                                // UnsupportedCompression is not in ThreadProc's reconnect list, so
                                // after the disconnect the thread only waits and does not connect
                                // again while that status stays.
                                UpdateStatus(P2PActiveClientStatus.UnsupportedCompression);
                            }
                        }
                    }
                    else
                    {
                        lBadHttpMsg = true;
                    }
                }
                else
                {
                    lBadHttpMsg = true;
                }

                if (lBadHttpMsg)
                {
                    lResult = false;
                }
            }

            return lResult;
        }

        /*
         * ThreadProc
         */
        private void ThreadProc()
        {
            // Each pass either waits or, once any wait has ended, tries to connect and then runs
            // one data exchange, until m_ThreadRunning is cleared.
            int timeNow = Environment.TickCount;
            bool sleeping = false;
            int sleepUntil = 0;
            VariantList DataOut = new VariantList();
            VariantList DataIn = new VariantList();
            bool connectErrorLog = true;

            while (m_ThreadRunning)
            {
                try
                {
                    timeNow = Environment.TickCount;

                    if (sleeping)
                    {
                        // Check if sleeping time over
                        if (sleepUntil <= timeNow)
                            sleeping = false;
                        else
                        {
                            int remainingTime = sleepUntil - timeNow;
                            remainingTime = Math.Max(SLEEPING_TIME_MS, remainingTime);
                            // The whole remaining wait is slept in one call, so a stop request is
                            // seen only after it ends. A remaining 100 ms becomes 250 ms because
                            // of the Math.Max above.
                            Thread.Sleep(remainingTime);
                        }
                    }
                    else
                    {
                        // Invalid is included, so after an Error result the client tries again
                        // once the 20 s wait set below has passed.
                        if ((m_Status == P2PActiveClientStatus.NotConnected) ||
                            (m_Status == P2PActiveClientStatus.Connecting) ||
                            (m_Status == P2PActiveClientStatus.ServerNotFound) ||
                            (m_Status == P2PActiveClientStatus.Invalid))
                        {
                            UpdateStatus(P2PActiveClientStatus.Connecting);
                            ConnectRetVal retVal = P2PActiveHttpClientConnect(m_UnmanagedInst, Server, Port);
                            switch (retVal)
                            {
                                case ConnectRetVal.Connected:
                                    UpdateStatus(P2PActiveClientStatus.Connected);
                                    // Any result other than an error re-enables logging, so each
                                    // streak of connect errors is logged only once.
                                    connectErrorLog = true;
                                    break;
                                case ConnectRetVal.Connecting:
                                    // No wait is set for Connecting, so the next pass calls the
                                    // native connect again right away.
                                    UpdateStatus(P2PActiveClientStatus.Connecting);
                                    connectErrorLog = true;
                                    break;
                                case ConnectRetVal.Timeout:
                                    UpdateStatus(P2PActiveClientStatus.ServerNotFound);
                                    connectErrorLog = true;
                                    sleeping = true;
                                    sleepUntil = timeNow + SLEEPING_CONNECT_TIMEOUT;
                                    break;
                                case ConnectRetVal.Error:
                                    {
                                        UpdateStatus(P2PActiveClientStatus.Invalid);
                                        if (connectErrorLog)
                                        {
                                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Error while http client connecting to {0}:{1}{2}", Server, Port, Uri);
                                            connectErrorLog = false;
                                        }
                                    }
                                    break;
                                default:
                                    UpdateStatus(P2PActiveClientStatus.Invalid);
                                    if (connectErrorLog)
                                    {
                                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Error unknown P2PActiveHttpClientConnect return code {0}", retVal);
                                        connectErrorLog = false;
                                    }
                                    break;
                            }
                        }
                        // A successful connect on this pass goes straight on to the first
                        // exchange.
                        if (m_Status == P2PActiveClientStatus.Connected)
                        {
                            IntPtr DataIn1 = IntPtr.Zero;
                            IntPtr DataOut1 = IntPtr.Zero;

                            DataIn.Clear();
                            PrepareDataExchange(DataIn);
                            // The input stream is released right after the native call, and the
                            // output stream right after it has been deserialized.
                            DataIn.SerializeToUnmanaged(out DataIn1);
                            P2PActiveHttpClientDataExchange(m_UnmanagedInst, DataIn1, ref DataOut1);
                            VariantList.VariantListReleaseStream(DataIn1);

                            DataOut.Clear();
                            DataOut.DeserializeFromUnmanaged(DataOut1);
                            VariantList.VariantListReleaseStream(DataOut1);

                            // On failure, only a Connected status becomes NotConnected. Statuses
                            // such as Unauthorized or UriNotFound are kept. The challenge is
                            // cleared so the next connection learns it again.
                            if (!ProcessDataExchangeOut(DataOut))
                            {
                                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Disconnect ProcessDataExchangeOut failed: {0} - Status: {1}", Thread.CurrentThread.ManagedThreadId, m_Status.ToString());

                                if (m_Status == P2PActiveClientStatus.Connected)
                                {
                                    UpdateStatus(P2PActiveClientStatus.NotConnected);
                                }

                                P2PActiveHttpClientDisconnect(m_UnmanagedInst);
                                sleeping = true;
                                sleepUntil = timeNow + SLEEPING_CONNECT_ERROR;

                                CleanAuthData();
                            }
                        }
                        else if ((m_Status != P2PActiveClientStatus.NotConnected) &&
                            (m_Status != P2PActiveClientStatus.Connecting) &&
                            (m_Status != P2PActiveClientStatus.ServerNotFound))
                        {
                            // No connection and not NotConnected, Connecting or ServerNotFound: wait before retrying.
                            sleeping = true;
                            // Unauthorized, UriNotFound and UnsupportedCompression land here, so
                            // the thread keeps waiting 20 s at a time and does not reconnect while
                            // the status stays.
                            sleepUntil = timeNow + SLEEPING_CONNECT_ERROR;
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    // Nothing to do
                }
                catch (Exception ex)
                {
                    // Only the first exception of a streak is logged. The flag is set back to true
                    // by the next connect result that is not an error.
                    if (connectErrorLog)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, "Exception during P2PActiveHttpClientConnect", ex);
                        connectErrorLog = false;
                    }

                    // An exception while connected also drops the connection and clears the
                    // challenge. In every case the thread waits 20 s.
                    if (m_Status == P2PActiveClientStatus.Connected)
                    {
                        UpdateStatus(P2PActiveClientStatus.NotConnected);

                        IntPtr Inst = m_UnmanagedInst;
                        P2PActiveHttpClientDisconnect(Inst);

                        CleanAuthData();
                    }
                    else
                    {
                        UpdateStatus(P2PActiveClientStatus.NotConnected);
                    }

                    sleeping = true;
                    sleepUntil = timeNow + SLEEPING_CONNECT_ERROR;
                }
            }

            // On exit, a connection that is still open is closed. NotConnected and Invalid need no
            // disconnect.
            if ((m_Status != P2PActiveClientStatus.NotConnected) &&
                (m_Status != P2PActiveClientStatus.Invalid))
            {
                UpdateStatus(P2PActiveClientStatus.NotConnected);
                P2PActiveHttpClientDisconnect(m_UnmanagedInst);
            }

            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, "Exit ThreadProc: {0} - Status: {1}", Thread.CurrentThread.ManagedThreadId, m_Status.ToString());
            m_ThreadRunning = false;
        }

        /// <summary>
        /// Resets the GET state and the whole challenge, so the next connection sends a plain GET
        /// and must learn the challenge again.
        /// </summary>
        private void CleanAuthData()
        {
            // reset pertinent variables
            m_GetDone = false;
            m_GetDataTimeoutCount = 0;
            m_Boundry = String.Empty;

            // Reset authentication info
            m_AuthType = String.Empty;
            m_realm = String.Empty;
            m_nonce = String.Empty;
            m_opaque = String.Empty;
            m_algo = String.Empty;
        }
    }
}
