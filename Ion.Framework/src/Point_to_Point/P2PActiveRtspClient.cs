/*
 * Runs one RTSP session for a video stream by driving a native client from a pooled worker thread.
 * On each pass, ThreadProc connects through the native side if needed, asks PrepareDataExchange
 * for the next request (OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN, GET_PARAMETER or a keep-alive
 * OPTIONS), sends it through P2PActiveRtspClientDataExchange, and passes the returned entries to
 * ProcessDataExchangeOut and on to the reply parsers. The parsers move ClientState from Init to
 * Ready, Playing, Teardown and TeardownDone, and fill shared fields: the session ID, control URI,
 * payload type, sprop and RTP/RTCP ports that CheckAndAllocateRessources hands to the native side.
 * Basic or Digest challenges from 401 replies are stored and added to later requests, and liveness
 * events and certificate changes feed back into the loop. Activate must run before anything
 * happens; Shutdown stops the thread and Dispose deletes the native instance.
 */
using System.Collections.Generic;
using System;
using System.Net;
using System.Globalization;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using Ion.Framework.Http.Authentication;

using Ion.Framework.Core;

using Ion.Framework.Logging;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Implements IEventSubscribers so the event manager can route "RTSP/StreamLiveness" events to
    /// OnRtspStreamLiveness. The constructor registers the instance and Dispose unregisters it, so
    /// every constructed client must be disposed to leave the event manager.
    /// </summary>
    public class P2PActiveRtspClient : P2PActiveClient, IEventSubscribers
    {
#region ExternalUnmanagedFunctions
        /// <summary>
        /// Creates the native client for one stream. The returned handle is stored in
        /// m_UnmanagedInst and is the first argument of every other import below.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern IntPtr P2PActiveRtspClientCreate(UInt32 StreamId, UInt32 StreamStopTimeoutCount, bool useStreamManager);

        /// <summary>
        /// Polled from ThreadProc while the status is NotConnected, Connecting, ServerNotFound or
        /// Invalid. A Connecting result means the same call is made again on a later pass.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern ConnectRetVal P2PActiveRtspClientConnect(IntPtr Inst, string ServerName, UInt16 Port);

        /// <summary>
        /// Receives the decoded SPS and PPS as two unmanaged buffers with their byte counts. A
        /// non-zero return is treated as failure by CheckAndAllocateRessources, which frees both
        /// buffers as soon as the call returns.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern int P2PActiveRtspClientSetSpsPps(IntPtr Inst, IntPtr Sps, int SpsSize, IntPtr Pps, int PpsSize);

        /// <summary>
        /// The two client ports are passed by ref; the values written back are stored as the ports
        /// in use. A non-zero return is treated as failure of the allocation.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern int P2PActiveRtspClientCheckAndAllocateRessources(IntPtr Inst, int Codec, int PayloadType, string Addr, ref UInt32 ClientPortRtp, ref UInt32 ClientPortRtcp, UInt32 ServerPortRtp, UInt32 ServerPortRtcp, UInt32 Ttl, bool useSSM, string SrcAddr, bool sendReceiverReports);

        /// <summary>
        /// Called from ShutdownAndCleanClient and after a 401 reply that carries "Connection:
        /// close".
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern void P2PActiveRtspClientDisconnect(IntPtr Inst);

        /// <summary>
        /// Called from Dispose and when the worker thread cannot be started; each caller sets the
        /// handle to IntPtr.Zero right after it.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern void P2PActiveRtspClientDelete(IntPtr Inst);

        /// <summary>
        /// DataIn is a serialized VariantList holding the request built by PrepareDataExchange.
        /// DataOut receives a stream that the caller deserializes and then releases with
        /// VariantListReleaseStream.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern void P2PActiveRtspClientDataExchange(IntPtr Inst, IntPtr DataIn, ref IntPtr DataOut);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern void P2PActiveRtspClientSetFramerateBitrateAndProfileId(IntPtr Inst, double frameRate, int bitRate, string profileId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern double P2PActiveRtspClientGetShortAverageFramerate(IntPtr Inst);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurityAttribute]
        static extern double P2PActiveRtspClientGetLongAverageBitrate(IntPtr Inst);
#endregion

#region TypeDefinition
        /// <summary>
        /// Integer values mirror the native connect result, so the order of members fixes their
        /// numbers 0 to 3 and must not change.
        /// </summary>
        private enum ConnectRetVal : int
        {
            Connected = 0,
            Connecting,
            Timeout,
            Error
        }

        /// <summary>
        /// Passed as an int to the native allocation call; CheckAndAllocateRessources passes H264
        /// there.
        /// </summary>
        public enum RtpActiveClientCodec :int
        {
            H264 = 0
        }

        /// <summary>
        /// Connection progress after OPTIONS and DESCRIBE: Init means SETUP is next, Ready means
        /// PLAY is next, Teardown means a TEARDOWN is to be sent, and TeardownDone tells ThreadProc
        /// to clean up and reconnect.
        /// </summary>
        public enum ClientState : int
        {
            Init = 0,
            Ready,
            Playing,
            Teardown,
            TeardownDone
        }

        /// <summary>
        /// Identifiers of the entries the native exchange returns; ProcessDataExchangeOut handles
        /// each one and treats any other value as an error.
        /// </summary>
        private enum DataExchangeOutId : UInt32
        {
            None = 0,
            NewData,
            Timeout,
            SocketError
        }

        /// <summary>
        /// Tags for the single entry PrepareDataExchange writes: DataToSend carries the request
        /// text, SkipReceiveData is used when teardown has nothing to send, ContentLength carries
        /// the number of body bytes to read, and None means nothing is due.
        /// </summary>
        private enum DataExchangeInId : UInt32
        {
            None = 0,
            DataToSend,
            SkipReceiveData,
            ContentLength
        }

        #endregion

        #region Constants

        /// <summary>
        /// Longest single sleep of ThreadProc while waiting out a delay, and the poll interval of
        /// TestConnection.
        /// </summary>
        private const int SLEEPING_TIME_MS       = 250;

        /// <summary>
        /// Delay before the next connect attempt after the native connect timed out.
        /// </summary>
        private const int SLEEPING_CONNECT_TIMEOUT = 10000;
        /// <summary>
        /// Cap on the retry backoff, computed as Math.Min(connectRetryCount * 1000, 20000): 1 s, 2
        /// s, 3 s and so on, reaching 20 s at the twentieth consecutive failure.
        /// </summary>
        private const int SLEEPING_CONNECT_ERROR   = 20000;

        /// <summary>
        /// Pause after a finished teardown before the loop connects again.
        /// </summary>
        private const int SLEEPING_TEARDOWN_DONE   = 750;

        // If no data has been received the RTSP connection will be closed after this time.
        private const int TIME_WITHOUT_DATA_MS     = 5000;
        // After a connection has been established then this time will be used instead until a first frame has been received.
        private const int TIME_WITHOUT_DATA_FIRST_FRAME_MS  = 20000;

        /// <summary>
        /// RTSP line terminator; ProcessNewData also splits replies on its two characters
        /// separately, so bare LF lines are handled too.
        /// </summary>
        private const string LINE_FEED      = "\r\n";
        /// <summary>
        /// Header prefixes matched case-insensitively at the start of each reply line by
        /// ProcessRtspOk.
        /// </summary>
        private const string CSEQ           = "CSeq:";
        private const string TRANSPORT      = "Transport:";
        private const string SESSION        = "Session:";
        private const string CONTENT_TYPE   = "Content-Type:";
        private const string CONTENT_LEN    = "Content-Length:";
        private const string PUBLIC         = "Public:";


        #endregion

        /// <summary>
        /// Loop condition of ThreadProc. StartThread sets it, StopThread clears it, and
        /// ThreadStopHandler reports it to the thread manager.
        /// </summary>
        private bool m_ThreadRunning;
        private ThreadManagerStopHandler m_ThreadStopHandler;
        /// <summary>
        /// Counts Timeout entries while no reply is outstanding; above m_SessionTimeout * 4 (240
        /// with the 60 s default) the connection is dropped. Reset by None and NewData entries.
        /// </summary>
        private uint m_GetDataTimeoutCount;
        /// <summary>
        /// Counts Timeout entries while a reply is outstanding; above 120 the connection is
        /// dropped. Reset each time a request is sent.
        /// </summary>
        private uint m_WaitingDataTimeoutCount;
        /// <summary>
        /// Set when a request is handed to the native side and cleared when NewData arrives. While
        /// set, PrepareDataExchange sends nothing, so at most one request is outstanding and CSeq
        /// matching stays simple.
        /// </summary>
        private bool m_WaitingForData;
        /// <summary>
        /// Backing field of State; written by the worker thread and by StopThread on the caller's
        /// thread.
        /// </summary>
        private ClientState m_State;


        /// <summary>
        /// Port set by ForceMulticast; ProcessRtspContent uses the configured group only when this
        /// is non-zero and the address is IPv4 multicast.
        /// </summary>
        private int m_ConfiguredMulticastPort;
        /// <summary>
        /// When true, ProcessRtspContent leaves m_MulticastAddr unset, so SETUP asks for unicast.
        /// </summary>
        private bool m_ForceUnicast;
        private bool m_UseSSM;
        private string m_SrcAddr;
        /// <summary>
        /// Multicast group chosen from configuration, the SDP or the SETUP reply. Non-null switches
        /// both the SETUP Transport header and the native allocation to multicast.
        /// </summary>
        private IPAddress m_MulticastAddr;
        private IPAddress m_ServerAddr;
        private int m_Ttl;
        /// <summary>
        /// Unicast client and server port pairs. Client ports come from native allocation before
        /// SETUP; all four are then overwritten from the SETUP reply.
        /// </summary>
        private int m_ClientRtpPort;
        private int m_ClientRtcpPort;
        private int m_ServerRtpPort;
        private int m_ServerRtcpPort;
        /// <summary>
        /// Multicast RTP/RTCP pair; the RTCP port is taken as RTP + 1 where none is given.
        /// </summary>
        private int m_RtpPort;
        private int m_RtcpPort;
        /// <summary>
        /// Target URI of SETUP, taken from the SDP control attribute or the base URI path.
        /// </summary>
        private string m_ControlUri;
        private string m_UserAgent;
        /// <summary>
        /// Session ID from the first SETUP reply. It is echoed in every later request, and a reply
        /// carrying another ID is rejected.
        /// </summary>
        private string m_SessionID;
        /// <summary>
        /// Methods listed in the OPTIONS reply. Null means OPTIONS is still due;
        /// PrepareDataExchange tests it first.
        /// </summary>
        private List<string> m_Options;
        /// <summary>
        /// SDP lines of the video track. Null means DESCRIBE is still due.
        /// </summary>
        private List<string> m_TrackDef;
        /// <summary>
        /// Non-zero means the next NewData is a message body of this many bytes rather than a reply
        /// header.
        /// </summary>
        private uint m_ContentLength;
        /// <summary>
        /// Value of sprop-parameter-sets from the SDP, expected as two base64 parts separated by a
        /// comma.
        /// </summary>
        private string m_Sprop;
        /// <summary>
        /// Liveness flags written by OnRtspStreamLiveness and read by ThreadProc to detect a
        /// stalled stream.
        /// </summary>
        private bool m_ReceivingData;
        private bool m_ReceiveFirstFrameOfConnection;
        /// <summary>
        /// Set by RequestIFrame and cleared when the GET_PARAMETER request is built.
        /// </summary>
        private bool m_RequestIFrame;
        /// <summary>
        /// Tick count of the last request sent; the keep-alive OPTIONS is due once half the session
        /// timeout has passed since it.
        /// </summary>
        private int m_LastTickCount;
        /// <summary>
        /// Kept so ActivateInternal can start again on a certificate change without a new Activate
        /// call.
        /// </summary>
        private string m_FullUri;


        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        #region Public functions
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private static bool ms_SendRtcpReceiverReports = true;
        /// <summary>
        /// Null until a DESCRIBE reply has been accepted, and null again after
        /// ShutdownAndCleanClient.
        /// </summary>
        public override string Sprop
        {
            get { return m_Sprop; }
        }

        /// <summary>
        /// -1 means no pool thread is held; StartThread and StopThread test it.
        /// </summary>
        private int m_ThreadId = -1;
        /// <summary>
        /// IntPtr.Zero when creation returned nothing, after a failed thread start, or after
        /// Dispose.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;
        private ILogger m_Logger = IonLogger.GetInstance();

        // Authentication routine
        private string m_AuthType = string.Empty;                // To be extracted from the server response
        /// <summary>
        /// Digest parameters from the last 401 challenge. An empty m_realm marks that no challenge
        /// has been answered yet on this connection.
        /// </summary>
        private string m_realm = string.Empty;
        private string m_nonce = string.Empty;
        private string m_opaque = string.Empty;
        private string m_algo = string.Empty;
        private string m_ConfiguredMulticastAddress = string.Empty;
        private int m_PayloadType = -1;
        /// <summary>
        /// Multiplier of the retry backoff; incremented after each failure and reset to 1 when PLAY
        /// is sent.
        /// </summary>
        private int connectRetryCount = 1;

        /// <summary>
        /// Sent with every request; ProcessNewData increments it after each RTSP reply, and
        /// ProcessRtspOk only accepts a reply whose CSeq equals it.
        /// </summary>
        private uint m_CSeq = 1;
        /// <summary>
        /// Session timeout in seconds, taken from the SETUP reply. Keep-alive is due after half of
        /// it, and the idle timeout is four times it counted in Timeout entries.
        /// </summary>
        private int m_SessionTimeout = 60;
        /// <summary>
        /// Tick count from which a stall in Playing is measured.
        /// </summary>
        private int m_ReceiveDataLostSince = Environment.TickCount;

        /// <summary>
        /// Sets RTSP defaults, builds the User-Agent from the base class names, creates the native
        /// instance at once and subscribes to events and certificate changes. The worker thread
        /// starts only in Activate.
        /// </summary>
        public P2PActiveRtspClient(UInt32 StreamId, List<P2PActiveClientSupportedCodec> SupportedCodecList, UInt32 StreamStopTimeoutCount, bool useStreamManager = true)
            : base(StreamId, SupportedCodecList)
        {
            m_ProtocolPrefix = RTSP_PREFIX;
            m_Protocol = P2PActiveProtocol.Rtsp;
            m_Port = 554;
            m_UserAgent = String.Format("{0}/{1} ({2} {3} {4}.{5})", P2PActiveClient.m_ProductName, P2PActiveClient.m_Version, P2PActiveClient.m_OemName, P2PActiveClient.m_ProductName, P2PActiveClient.m_Version, P2PActiveClient.m_Build);

            // The handle is not checked here; ActivateInternal does not start the thread while it
            // is IntPtr.Zero.
            m_UnmanagedInst = P2PActiveRtspClientCreate(StreamId, StreamStopTimeoutCount, useStreamManager);

            EventManager.GetInstance().Register(this);
            
            // A certificate change calls ActivateInternal, which starts the client once the
            // certificate manager becomes valid.
            Ion.Common.CertManager.GetInstance().OnCertificateStateChanged += new Ion.Common.CertificateStateChangedHandler(P2PActiveRtspClient_OnCertificatesStateChanged);
        }

        /// <summary>
        /// Detaches both subscriptions before base cleanup and deletes the native instance last.
        /// Removing a freshly created delegate works because C# delegate equality compares target
        /// and method.
        /// </summary>
        public override void Dispose()
        {
            Ion.Common.CertManager.GetInstance().OnCertificateStateChanged -= new Ion.Common.CertificateStateChangedHandler(P2PActiveRtspClient_OnCertificatesStateChanged);
            EventManager.GetInstance().Unregister(this);

            base.Dispose();

            // Guard so a second Dispose, or one after a failed start, does not delete the native
            // instance twice.
            if (m_UnmanagedInst != IntPtr.Zero)
            {
                P2PActiveRtspClientDelete(m_UnmanagedInst);
                m_UnmanagedInst = IntPtr.Zero;
            }
        }      

        /// <summary>
        /// 554 is the standard RTSP port, matching the value the constructor puts in m_Port.
        /// </summary>
        public override UInt16 DefaultPort
        {
            get
            {
                return 554;
            }
        }

        /// <summary>
        /// Read by CheckAndAllocateRessources and passed to the native allocation call.
        /// </summary>
        public static bool SendRtcpReports
        {
            get
            {
                return ms_SendRtcpReceiverReports;
            }

            set
            {
                ms_SendRtcpReceiverReports = value;
            }
        }

        //------------------------------------------------------------------------
        public override bool Activate(string FullUri)
        {
            // Returns false when the client is already active, the URI is empty, the certificate
            // manager is not valid, ParseUri fails, or no thread could be started.
            m_FullUri = FullUri;
            return ActivateInternal();
        }

        /// <summary>
        /// Blocking probe: activates, waits once, then polls every 250 ms while the status is
        /// Connecting, and shuts the client down before returning the last known status in lower
        /// case.
        /// </summary>
        public string TestConnection(string FullUri)
        {
            Activate(FullUri);

            Thread.Sleep(SLEEPING_TIME_MS);
            while (m_Status == P2PActiveClientStatus.Connecting)
            {
                Thread.Sleep(SLEEPING_TIME_MS);
            }

            // m_LastKnownStatus is used because ThreadProc copies m_Status into it on connect
            // timeout, connect error, failed exchange, finished teardown and in Ready or Playing.
            string retVal = m_LastKnownStatus.ToString().ToLower();

            Shutdown();

            return retVal;
        }

        //------------------------------------------------------------------------
        public override void Shutdown()
        {
            // Only stops the worker thread; the native instance stays, so a later Activate can
            // start again.
            StopThread();
        }

        //------------------------------------------------------------------------
        public override void RequestIFrame()
        {
            // Read on the worker thread by PrepareDataExchange, which sends the request only when
            // no reply is outstanding, the setup steps are done and no teardown is pending.
            m_RequestIFrame = true;
        }

        public override bool ForceUnicast()
        {
            // Takes effect when the next DESCRIBE reply is parsed; the configured multicast
            // settings are kept but ignored while this is set.
            m_ForceUnicast = true;
            return true;
        }

        public override bool ForceMulticast(string IpAddr, UInt16 Port, bool useSSM, string srcAddr)
        {
            bool retVal = true;
            IPAddressEx ipAddr = IPAddressEx.TryParse(IpAddr);
            if (ipAddr == null) 
            {
                retVal = false;
            }
            else if (!ipAddr.IsIPv4Multicast && !ipAddr.IsIPv6Multicast)
            {
                retVal = false;
            }
            else if (useSSM && !IpAddr.StartsWith("232."))
            {
                retVal = false;
            }
            else if (useSSM && srcAddr == null)
            {
                retVal = false;
            }
            else
            {
                    
                m_ConfiguredMulticastAddress = IpAddr;
                m_ConfiguredMulticastPort = Port;
                m_UseSSM = useSSM;
                m_SrcAddr = srcAddr;
                m_ForceUnicast = false;
            }
            return retVal;
        }

        /// <summary>
        /// True only in Playing, so the teardown states and the setup steps report no stream.
        /// </summary>
        public override bool Streaming
        {
            get
            {
                return (State == ClientState.Playing);
            }
        }

        /// <summary>
        /// The setter logs a line only on a real change, so repeated writes of the same state stay
        /// silent.
        /// </summary>
        public ClientState State
        {
            get
            {
                return m_State;
            }

            set
            {
                if (m_State != value)
                {
                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Verbose, String.Format("P2PActiveRtspClient.State {0} -> {1} (streamID = {2})", m_State, value, m_StreamId));                
                    m_State = value;
                }
            }
        }

        /// <summary>
        /// Returns the raw native handle, which is IntPtr.Zero when no native instance exists.
        /// </summary>
        public IntPtr GetUnmanagedRtspClient()
        {
            return m_UnmanagedInst;
        }

        /// <summary>
        /// Forwards the values straight to the native instance.
        /// </summary>
        public override void SetFramerateBitrateAndProfileId(double frameRate, int bitRate, string profileId)
        {
            P2PActiveRtspClientSetFramerateBitrateAndProfileId(m_UnmanagedInst, frameRate, bitRate, profileId);
        }

        /// <summary>
        /// Both rate getters return 0 when no native instance exists instead of calling into it.
        /// </summary>
        public override double ShortAverageFrameRate
        {
            get
            {
                if (m_UnmanagedInst == IntPtr.Zero)
                {
                    return 0;
                }
                return P2PActiveRtspClientGetShortAverageFramerate(m_UnmanagedInst);
            }
        }

        public override double LongAverageBitRate
        {
            get
            {
                if (m_UnmanagedInst == IntPtr.Zero)
                {
                    return 0;
                }
                return P2PActiveRtspClientGetLongAverageBitrate(m_UnmanagedInst);
            }
        }



        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        #endregion

        #region Private functions
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private bool ActivateInternal()
        {
            bool retVal = false;

            // While the certificate manager is invalid nothing starts; the certificate-change
            // handler calls this method again later.
            if (!m_Active && !string.IsNullOrEmpty(m_FullUri) && Ion.Common.CertManager.GetInstance().IsCertificateManagerValid)
            {
                CleanAuthData();

                if (ParseUri(m_FullUri))
                {
                    if (m_UnmanagedInst != IntPtr.Zero)
                    {
                        retVal = StartThread();
                        if (retVal)
                        {
                            m_Active = true;
                        }
                        else
                        {
                            P2PActiveRtspClientDelete(m_UnmanagedInst);
                            m_UnmanagedInst = IntPtr.Zero;
                        }
                    } 
                }
            }
            return retVal;
        }

        /// <summary>
        /// Requests a pool thread only when none is held, so repeated calls do not start a second
        /// loop. The stop handler delegate is created once and reused.
        /// </summary>
        private bool StartThread()
        {
            if (m_ThreadStopHandler == null)
            {
                m_ThreadStopHandler = ThreadStopHandler;
            }

            if (-1 == m_ThreadId)
            {
                // Thread name is built as "{Protocol}//{Server}{Uri}" from base class values.
                string threadName = String.Format("{0}//{1}{2}", Protocol, Server, Uri);
                // Set before the pool thread is requested, since ThreadProc exits at once if it
                // sees the flag false.
                m_ThreadRunning = true;
                m_ThreadId = ThreadManager
                    .GetInstance()
                    .GetPoolThread(P2PActiveClient.ms_ThreadpoolId, threadName, new ThreadStart(ThreadProc), true, m_ThreadStopHandler);
            }
            // True when a thread is now held, including one held from an earlier call.
            return !(-1 == m_ThreadId);
        }

        /// <summary>
        /// If the client is streaming, it first sets Teardown so the loop sends TEARDOWN, then
        /// clears the run flag, asks the thread manager to stop the thread within 2000 ms and marks
        /// the client inactive.
        /// </summary>
        private void StopThread()
        {
            if (m_ThreadId != -1)
            {
                if (State == ClientState.Playing)
                {
                    // try teadown before stopping thread

                    State = ClientState.Teardown;

                    DateTime tStart = DateTime.Now;
                    // Polls every 50 ms until the loop leaves Teardown (ThreadProc moves it to
                    // TeardownDone and then Init) or 2 seconds pass.
                    while (this.State == ClientState.Teardown && (DateTime.Now - tStart).TotalSeconds < 2)
                    {
                        Thread.Sleep(50);
                    }
                }

                m_ThreadRunning = false;

                ThreadManager
                    .GetInstance()
                    .StopThread(m_ThreadId, 2000);
                m_ThreadId = -1;
                m_Active = false;
            }
        }

        /// <summary>
        /// Reports to the thread manager whether the stop was requested: true only once
        /// m_ThreadRunning has been cleared.
        /// </summary>
        private bool ThreadStopHandler(int threadId, Exception e)
        {
            if (!m_ThreadRunning)
                return true;
            return false;
        }

        /// <summary>
        /// Drops the native connection and resets all per-session fields, so the next connection
        /// starts again with OPTIONS at CSeq 1. The payload type, configured multicast settings and
        /// unicast override are kept. The NotConnected status makes ThreadProc reconnect on a later
        /// pass.
        /// </summary>
        private void ShutdownAndCleanClient()
        {
            P2PActiveRtspClientDisconnect(m_UnmanagedInst);

            CleanAuthData();

            State = ClientState.Init;
            m_MulticastAddr = null;
            m_ServerAddr = null;
            m_Ttl = 0;
            m_ClientRtpPort = 0;
            m_ClientRtcpPort = 0;
            m_ServerRtpPort = 0;
            m_ServerRtcpPort = 0;
            m_RtpPort = 0;
            m_RtcpPort = 0;
            m_ControlUri = null;
            m_CSeq = 1;
            m_SessionID = null;
            // Nulling both lists sends PrepareDataExchange back to OPTIONS and then DESCRIBE.
            m_Options = null;
            m_TrackDef = null;
            m_ContentLength = 0;
            m_Sprop = null;
            m_GetDataTimeoutCount = 0;
            m_WaitingDataTimeoutCount = 0;
            m_WaitingForData = false;
            UpdateStatus(P2PActiveClientStatus.NotConnected);
        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private string GenerateAuthString(string Method)
        {
            string authInfo = string.Empty;
            if (m_AuthType.CompareTo("Basic") == 0)
            {
                string authDataString = String.Format("{0}:{1}", m_Username, m_Password);
                // Convert to base64 byte array
                authDataString = Convert.ToBase64String(Encoding.UTF8.GetBytes(authDataString));
                authInfo = String.Format("Authorization: {0} {1}", m_AuthType, authDataString);
            }
            else if (m_AuthType.CompareTo("Digest") == 0)
            {
                string uri = String.Format("rtsp://{0}:{1}{2}", Server, Port, Uri);
                string responseValue = DigestAuthenticationHelper.Encrypt(m_realm, m_Username, m_Password, Method, uri, null, m_nonce, null, m_opaque, DigestAlgorithm.MD5);
                authInfo = String.Format("Authorization: {0} username=\"{1}\", realm=\"{2}\", nonce=\"{3}\", uri=\"{4}\", response=\"{5}\"",
                    m_AuthType,
                    m_Username,
                    m_realm,
                    m_nonce,
                    uri,
                    responseValue);
            }
            return authInfo;
        }

        /// <summary>
        /// Writes exactly one entry into DataIn. With a reply outstanding it writes None; with a
        /// body pending it writes ContentLength; otherwise it picks the next request from the
        /// else-if chain, whose order follows protocol progress: OPTIONS, DESCRIBE, SETUP, PLAY,
        /// TEARDOWN, key-frame request, keep-alive.
        /// </summary>
        private void PrepareDataExchange(VariantList DataIn)
        {
            if (m_WaitingForData == false)
            {
                if (m_ContentLength == 0)
                {
                    string method = string.Empty;
                    StringBuilder sbBuffer = new StringBuilder();
                    StringBuilder sbHeaders = new StringBuilder(); 
                    string uri = String.Format("rtsp://{0}:{1}{2}", Server, Port, Uri);
                    string content = string.Empty;

                    // Subtraction of int tick counts wraps, so the difference stays right when
                    // Environment.TickCount overflows.
                    int deltaTickCount = Environment.TickCount - m_LastTickCount;

                    if (m_Options == null)
                    {
                        sbBuffer.AppendFormat("OPTIONS {0} RTSP/1.0{1}", uri, LINE_FEED);
                        method = "OPTIONS";
                    }
                    else if (m_TrackDef == null)
                    {
                        sbBuffer.AppendFormat("DESCRIBE {0} RTSP/1.0{1}", uri, LINE_FEED);
                        sbHeaders.AppendFormat("Accept: application/sdp{0}", LINE_FEED);
                        method = "DESCRIBE";
                    }
                    else if (State == ClientState.Init)
                    {
                        // SETUP goes to the control URI from the SDP, the other requests to the
                        // base URI.
                        sbBuffer.AppendFormat("SETUP {0} RTSP/1.0{1}", m_ControlUri, LINE_FEED);
                        // The Transport header is built in pieces: "Transport: RTP/AVP", then the
                        // multicast or unicast parameters, then CRLF after the branch.
                        sbHeaders.AppendFormat("Transport: {0}", "RTP/AVP");
                        method = "SETUP";


                        if (m_MulticastAddr != null)
                        {
                            string Destination = null;
                            string Ttl = null;
                            string Port = null;

                            if (m_MulticastAddr != null)
                            {
                                Destination = m_MulticastAddr.ToString();
                            }

                            if (m_Ttl != 0)
                            {
                                Ttl = m_Ttl.ToString();
                            }

                            // Fills in RTCP as RTP + 1 where needed: m_RtpPort 5000 with
                            // m_RtcpPort 0 gives ";port=5000-5001".
                            if (m_RtpPort != 0)
                            {
                                if (m_RtcpPort == 0)
                                {
                                    m_RtcpPort = m_RtpPort + 1;
                                }
                                Port = String.Format("{0}-{1}", m_RtpPort, m_RtcpPort); 
                            }

                            sbHeaders.AppendFormat(";multicast");
                            if (Destination != null)
                            {
                                sbHeaders.AppendFormat(";destination={0}", Destination);
                            }
                            if (Port != null)
                            {
                                sbHeaders.AppendFormat(";port={0}", Port);
                            }
                            if (Ttl != null)
                            {
                                sbHeaders.AppendFormat(";ttl={0}", Ttl);
                            }
                            

                        }
                        else
                        {
                            // For unicast, local ports are allocated before sending so client_port
                            // carries the ports written back by the native side; for example 50000
                            // and 50001 give ";unicast;client_port=50000-50001".
                            m_ServerAddr = ProcessServerName(Server);
                            CheckAndAllocateRessources();
                            sbHeaders.AppendFormat(";unicast;client_port={0}-{1}", m_ClientRtpPort, m_ClientRtcpPort);
                        }

                        sbHeaders.AppendFormat("{0}", LINE_FEED);
                    }
                    else if (State == ClientState.Ready)
                    {
                        sbBuffer.AppendFormat("PLAY {0} RTSP/1.0{1}", uri, LINE_FEED);
                        sbHeaders.AppendFormat("Range: npt=0.000-{0}", LINE_FEED);
                        method = "PLAY";
                        // Reaching PLAY counts as a successful connection, so the retry backoff
                        // restarts at 1 s.
                        connectRetryCount = 1;
                    }
                    else if (State == ClientState.Teardown)
                    {
                        // Without a session there is nothing to tear down: the native side is told
                        // to skip receiving and the state jumps to TeardownDone, which ThreadProc
                        // turns into a cleanup.
                        if (m_SessionID != null && m_SessionID != string.Empty)
                        {
                            sbBuffer.AppendFormat("TEARDOWN {0} RTSP/1.0{1}", uri, LINE_FEED);
                            method = "TEARDOWN";
                        }
                        else
                        {
                            DataIn.Insert(0, (uint)DataExchangeInId.SkipReceiveData);
                            State = ClientState.TeardownDone;
                        }
                    }
                    else if (m_RequestIFrame)
                    {
                        // Requests a key frame with a GET_PARAMETER whose body is "keyframe", so
                        // Content-Length is 8.
                        content = "keyframe";
                        sbBuffer.AppendFormat("GET_PARAMETER {0} RTSP/1.0{1}", uri, LINE_FEED);
                        sbHeaders.AppendFormat("Content-Type: text/parameters{0}", LINE_FEED);
                        sbHeaders.AppendFormat("Content-Length: {0}{1}", content.Length, LINE_FEED);
                        method = "GET_PARAMETER";
                        m_RequestIFrame = false;
                    }
                    else if (deltaTickCount > ((m_SessionTimeout / 2) * 1000))
                    {
                        sbBuffer.AppendFormat("OPTIONS {0} RTSP/1.0{1}", uri, LINE_FEED);
                        method = "OPTIONS";
                    }

                    // Common headers follow in a fixed order: CSeq, Authorization when a challenge
                    // is stored, User-Agent, Session when known, then the method headers, the
                    // blank line and the body.
                    if (sbBuffer.Length != 0)
                    {
                        sbBuffer.AppendFormat("CSeq: {0}{1}", m_CSeq, LINE_FEED);

                        if (m_AuthType != string.Empty)
                        {
                            sbBuffer.AppendFormat("{0}{1}", GenerateAuthString(method), LINE_FEED);
                        }

                        sbBuffer.AppendFormat("User-Agent: {0}{1}", m_UserAgent, LINE_FEED);

                        if (m_SessionID != null && m_SessionID != string.Empty)
                        {
                            sbBuffer.AppendFormat("Session: {0}{1}", m_SessionID, LINE_FEED);
                        }

                        if (sbHeaders.Length != 0)
                        {
                            sbBuffer.Append(sbHeaders.ToString());
                        }

                        sbBuffer.Append(LINE_FEED);

                        if (content != string.Empty)
                        {
                            sbBuffer.Append(content);
                        }
                    }

                    if (sbBuffer.Length != 0)
                    {
                        // Marks the request as outstanding, restarts the reply timeout count and
                        // stamps the send time for the keep-alive check.
                        m_WaitingForData = true;
                        m_WaitingDataTimeoutCount = 0;
                        m_LastTickCount = Environment.TickCount;
                        DataIn.InsertAsciiString(sbBuffer.ToString(), (uint)DataExchangeInId.DataToSend);
                    }
                    else
                    {
                        DataIn.Insert(0, (uint)DataExchangeInId.None);
                    }
                }
                else
                {
                    // Asks the native side to read m_ContentLength body bytes; they come back as
                    // NewData and ProcessNewData routes them to ProcessRtspContent.
                    DataIn.Insert(m_ContentLength, (uint)DataExchangeInId.ContentLength);
                }
            }
            else
            {
                DataIn.Insert(0, (uint)DataExchangeInId.None);
            }

        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private bool ProcessDataExchangeOut(VariantList DataOut)
        {
            bool retVal = true;

            for (int i = 0; i < DataOut.Count; i++)
            {
                DataExchangeOutId identifier = (DataExchangeOutId)DataOut[i].Identifier;
                switch (identifier)
                {
                    case DataExchangeOutId.NewData:
                        m_WaitingForData = false;
                        m_GetDataTimeoutCount = 0;
                        retVal = ProcessNewData(DataOut[i].Data);
                        break;

                    // Two budgets: with a reply outstanding more than 120 Timeout entries fail;
                    // otherwise more than m_SessionTimeout * 4 entries fail, which is 240 for a 60
                    // s session.
                    case DataExchangeOutId.Timeout:
                        {
                            bool timeoutDetected = false;
                            if (m_WaitingForData)
                            {
                                m_WaitingDataTimeoutCount++;
                                if (m_WaitingDataTimeoutCount > 120)
                                {
                                    timeoutDetected = true;
                                }
                            }
                            else
                            {
                                m_GetDataTimeoutCount++;
                                if (m_GetDataTimeoutCount > (m_SessionTimeout * 4))
                                {
                                    timeoutDetected = true;
                                }
                            }

                            if (timeoutDetected)
                            {
                                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Connection timed out");
                                retVal = false;
                            }
                            break;
                        }

                    // A None entry counts as activity and restarts the idle count.
                    case DataExchangeOutId.None:
                        m_GetDataTimeoutCount = 0;
                        break;

                    // Marks the status Invalid; the failed result makes ThreadProc clean up, and
                    // the Invalid status leads to a reconnect.
                    case DataExchangeOutId.SocketError:
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Socket Error");
                        retVal = false;
                        UpdateStatus(P2PActiveClientStatus.Invalid);
                        break;

                    default:
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Error unknown P2PActiveRtspClientDataExchange value {0}", DataOut[i].Identifier);

                        UpdateStatus(P2PActiveClientStatus.Invalid);
                        // Setting i to the count ends the loop, so entries after an unknown
                        // identifier are not handled.
                        i = DataOut.Count;
                        retVal = false;
                        break;
                }
            }


            return retVal;
        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private bool ProcessSetupResponce(string Transport, string Session, string Timeout)
        {
            int i;
            bool success = true;
            bool tcp = false;
            bool unicast = false;
            bool multicast = false;
            IPAddressEx destination = null;
            int ttl = -1;

            int clientPortRtp = -1;
            int clientPortRtcp = -1;
            int serverPortRtp = -1;
            int serverPortRtcp = -1;
            int unicastPortRtp = -1;
            int unicastPortRtcp = -1;

            int tcpChanelRtp = -1;
            int tcpChanelRtcp = -1;
            string[] uFields = new string[0];

            if (String.IsNullOrEmpty(Transport))
            {
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Transport string is null or empty.");
                success = false;
            }

            if (success)
            {
                // Empty entries are removed, so doubled or trailing semicolons are tolerated.
                uFields = Transport.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (uFields.Length == 0)
                {
                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid Transport string : " + Transport);
                    success = false;
                }
            }

            // The first token must be one of the three RTP/AVP transport names; anything else
            // fails.
            if (success && uFields[0].CompareTo("RTP/AVP") != 0 &&
                uFields[0].CompareTo("RTP/AVP/UDP") != 0 &&
                uFields[0].CompareTo("RTP/AVP/TCP") != 0)
            {
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid Transport medium {0}", uFields[0]);
                success = false;
            }

            if (success && uFields[0].CompareTo("RTP/AVP/TCP") == 0)
            {
                // Intreleaved data not yet supported
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Intreleaved data not yet supported");
                success = false;
            }

            if (success)
            {
                for (i = 1; (success) && (i < uFields.Length); i++)
                {
                    if (uFields[i].StartsWith("unicast"))
                    {
                        unicast = true;
                    }
                    else if (uFields[i].StartsWith("multicast"))
                    {
                        multicast = true;
                    }
                    else if (uFields[i].StartsWith("client_port"))
                    {
                        // "client_port=50000-50001" splits on '=' and '-' into three fields; a
                        // single port such as "client_port=50000" gives two and fails.
                        string[] pFields = uFields[i].Split(new char[] { '=', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 3)
                        {
                            clientPortRtp = int.Parse(pFields[1]);
                            clientPortRtcp = int.Parse(pFields[2]);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid client_port field {0}", uFields[i]);
                            success = false;
                        }
                    }
                    else if (uFields[i].StartsWith("server_port"))
                    {
                        string[] pFields = uFields[i].Split(new char[] { '=', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 3)
                        {
                            serverPortRtp = int.Parse(pFields[1]);
                            serverPortRtcp = int.Parse(pFields[2]);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid server_port field {0}", uFields[i]);
                            success = false;
                        }
                    }
                    else if (uFields[i].StartsWith("port"))
                    {
                        string[] pFields = uFields[i].Split(new char[] { '=', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 3)
                        {
                            unicastPortRtp = int.Parse(pFields[1]);
                            unicastPortRtcp = int.Parse(pFields[2]);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid port field {0}", uFields[i]);
                            success = false;
                        }
                    }
                    else if (uFields[i].StartsWith("interleaved"))
                    {
                        string[] pFields = uFields[i].Split(new char[] { '=', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 3)
                        {
                            tcpChanelRtp = int.Parse(pFields[1]);
                            tcpChanelRtcp = int.Parse(pFields[2]);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid interleaved field {0}", uFields[i]);
                            success = false;
                        }
                    }
                    else if (uFields[i].StartsWith("destination"))
                    {
                        string[] pFields = uFields[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 2)
                        {
                            IPAddress rawAddr;
                            if (IPAddress.TryParse(pFields[1], out rawAddr))
                            {
                                // An IPv4-mapped IPv6 address is turned back into IPv4 so the
                                // IsIPv4Multicast test below can accept it.
                                if (rawAddr.IsIPv4MappedToIPv6)
                                {
                                    rawAddr = rawAddr.MapToIPv4();
                                }
                                destination = new IPAddressEx(rawAddr.GetAddressBytes());
                            }

                            if (destination == null)
                            {
                                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid destination IPAddress {0}", pFields[1]);
                                success = false;
                            }
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid destination field {0}", uFields[i]);
                            success = false;
                        }
                    }

                    else if (uFields[i].StartsWith("ttl"))
                    {
                        string[] pFields = uFields[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pFields.Length == 2)
                        {
                            ttl = int.Parse(pFields[1]);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid ttl field {0}", uFields[i]);
                            success = false;
                        }
                    }
                }
            }

            if (success)
            {
                // Not (  multicast XOR unicast )
                if (!(multicast ^ unicast) && !tcp)
                {
                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Transport neither unicast nor multicast nor tcp");
                    success = false;
                }
                else if (tcp)
                {
                    if (tcpChanelRtp == -1 || tcpChanelRtcp == -1)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Tcp channels not defined");
                        success = false;
                    }
                }
                else if (unicast)
                {
                    if (clientPortRtp == -1 || clientPortRtcp == -1 || serverPortRtp == -1 || serverPortRtcp == -1)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Unicast ports invalid");
                        success = false;
                    }

                    if (success)
                    {
                        // The server address is resolved again so the following allocation targets
                        // it.
                        m_ServerAddr = ProcessServerName(Server);

                        m_ClientRtpPort = clientPortRtp;
                        m_ClientRtcpPort = clientPortRtcp;
                        m_ServerRtpPort = serverPortRtp;
                        m_ServerRtcpPort = serverPortRtcp;
                    }
                }
                else if (multicast)
                {
                    if (unicastPortRtp == -1 || unicastPortRtcp == -1)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Multicast ports invalid");
                        success = false;
                    }
                    else if (destination == null)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "No multicast destination");
                        success = false;
                    }
                    else if (!destination.IsIPv4Multicast)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "IPAddress not multicast {0}", destination.ToString());
                        success = false;
                    }

                    if (success)
                    {
                        // Converted back to a plain IPAddress through its text form.
                        m_MulticastAddr = IPAddress.Parse(destination.ToString());
                        m_RtpPort = unicastPortRtp;
                        m_RtcpPort = unicastPortRtcp;
                        if (ttl != -1)
                        {
                            m_Ttl = ttl;
                        }
                    }
                }
            }

            // The session ID and timeout are taken only when none is known yet, even if the
            // Transport parse failed. int.TryParse writes 0 on failure, so a non-numeric timeout
            // sets m_SessionTimeout to 0.
            if (m_SessionID == null)
            {
                m_SessionID = Session;
                int.TryParse(Timeout, out m_SessionTimeout);
            }

            return success;
        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private bool CheckAndAllocateRessources()
        {
            bool retVal = true;
            bool isMulticast = false;
            System.Net.IPAddress destination = null;
            uint dPortRtp = (UInt32)m_ClientRtpPort;
            uint dPortRtcp = (UInt32)m_ClientRtcpPort;
            uint sPortRtp = (UInt32)m_ServerRtpPort;
            uint sPortRtcp = (UInt32)m_ServerRtcpPort;
            uint TTL = (UInt32)m_Ttl;
            
            // Multicast uses the group address and the same port pair for client and server sides,
            // with a TTL of at least 1 (0 becomes 1).
            if (m_MulticastAddr != null)
            {
                isMulticast = true;
                destination = m_MulticastAddr;
                dPortRtp = (UInt32)m_RtpPort;
                dPortRtcp = (UInt32)m_RtcpPort;
                sPortRtp = (UInt32)m_RtpPort;
                sPortRtcp = (UInt32)m_RtcpPort;
                if (TTL < 1)
                {
                    TTL = 1;
                }
            }
            else
            {
                destination = m_ServerAddr;
            }
            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Verbose, String.Format("P2PActiveRtspClient.CheckAndAllocateRessources dest = {0}, isMulticast = {1}, clientRtpPort = {2}, clientRtcpPort = {3}, serverRtpPort = {4}, serverRtcpPort = {5}, streamID = {6}", destination != null ? destination.ToString() : "NULL", isMulticast, dPortRtp, dPortRtcp, sPortRtp, sPortRtcp, m_StreamId));

            IntPtr managedSps = IntPtr.Zero;
            IntPtr managedPps = IntPtr.Zero;

            if (!String.IsNullOrEmpty(m_Sprop))
            {
                // Only a value with exactly two comma-separated parts is used; other shapes skip
                // SPS/PPS without failing.
                string[] spsPpsStrings = m_Sprop.Split(new char[] { ',' });
                if (spsPpsStrings.Length == 2)
                {
                    // Both parts are decoded before any memory is allocated, so invalid base64
                    // throws before anything needs freeing.
                    byte[] managedSpsBytes = Convert.FromBase64String(spsPpsStrings[0]);
                    byte[] managedPpsBytes = Convert.FromBase64String(spsPpsStrings[1]);

                    managedSps = Marshal.AllocHGlobal(managedSpsBytes.Length);
                    managedPps = Marshal.AllocHGlobal(managedPpsBytes.Length);

                    Marshal.Copy(managedSpsBytes, 0, managedSps, managedSpsBytes.Length);
                    Marshal.Copy(managedPpsBytes, 0, managedPps, managedPpsBytes.Length);

                    if (P2PActiveRtspClientSetSpsPps(m_UnmanagedInst, managedSps, managedSpsBytes.Length, managedPps, managedPpsBytes.Length) != 0)
                    {
                        retVal = false;
                    }
                }
            }

            // The buffers are freed whatever the native call returned.
            if (managedSps != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(managedSps);
            }
            if (managedPps != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(managedPps);
            }

            // Allocation is attempted only if the SPS/PPS step did not fail; the native side may
            // change the client ports passed by ref.
            if (retVal && P2PActiveRtspClientCheckAndAllocateRessources(m_UnmanagedInst, (int)RtpActiveClientCodec.H264, m_PayloadType, destination.ToString(), ref dPortRtp,
               ref dPortRtcp, sPortRtp, sPortRtcp, TTL, m_UseSSM, m_SrcAddr, SendRtcpReports) != 0)
            {
                retVal = false;
            }

            // Ports written back go to the multicast pair or the unicast client pair, matching the
            // mode chosen above.
            if (retVal && isMulticast)
            {
                m_RtpPort = (int)dPortRtp;
                m_RtcpPort = (int)dPortRtcp;
            }
            else if (retVal)
            {
                m_ClientRtpPort = (int)dPortRtp;
                m_ClientRtcpPort = (int)dPortRtcp;
            }
            else
            {
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Error, "CheckAndAllocateRessources Error"); 
            }

            return retVal;
        }

        //------------------------------------------------------------------------
        private bool ProcessRtspOk(string[] Resp)
        {
            bool retVal = false;
            int i;

            // Read the response (values)
            string sessionID = null;
            string transport = null;
            string conType = null;
            string conLength = null;
            string options = null;
            string sessionTimeout = null;
            bool csRespOk = false;

            for (i = 1; i < Resp.Length; i++) // Skip first segement (StatusLine)
            {
                if (Resp[i].StartsWith(CSEQ, StringComparison.InvariantCultureIgnoreCase))
                {
                    // "CSeq: 3" splits into ["CSeq", "3"]; UInt32.Parse throws on a non-numeric
                    // value, which ThreadProc's catch handles.
                    string[] cFields = Resp[i].Split(new char[] { ':', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (cFields.Length == 2)
                    {
                        if (UInt32.Parse(cFields[1]) == m_CSeq)
                        {
                            csRespOk = true;
                        }
                    }
                }
                else if (Resp[i].StartsWith(CONTENT_TYPE, StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] cFields = Resp[i].Split(new char[] { ':', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (cFields.Length == 2)
                    {
                        if (String.Compare(cFields[1], "application/sdp") == 0)
                        {
                            conType = cFields[1];
                        }
                        else if (String.Compare(cFields[1], "text/parameters") == 0)
                        {
                            conType = cFields[1];
                        }
                    }
                }
                
                else if (Resp[i].StartsWith(CONTENT_LEN, StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] cFields = Resp[i].Split(new char[] { ':', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (cFields.Length == 2)
                    {
                        conLength = cFields[1];
                    }
                }
                else if (Resp[i].StartsWith(SESSION, StringComparison.InvariantCultureIgnoreCase))
                {
                    // "Session: 12345678;timeout=60" splits into three fields giving ID "12345678"
                    // and timeout "60"; without a timeout part, 60 is used.
                    string[] sFields = Resp[i].Split(new char[] { ':', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    if (sFields.Length == 2 || sFields.Length == 3)
                    {
                        sessionID = sFields[1];

                        if (sFields.Length == 3)
                        {
                            sessionTimeout = sFields[2].Split(new char[] { '=' })[1];
                        }
                        else
                        {
                            sessionTimeout = "60";
                        }
                    }
                }
                else if (Resp[i].StartsWith(TRANSPORT, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Takes everything after the prefix, trimming only colons and spaces, so the
                    // semicolon-separated parameters stay intact for ProcessSetupResponce.
                    string sfield = Resp[i].Substring(TRANSPORT.Length).Trim(": ".ToCharArray());
                    if (string.IsNullOrEmpty(sfield) == false)
                    {
                        transport = sfield;
                    }
                }
                else if (Resp[i].StartsWith(PUBLIC, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Splits on ':' only, so "Public: OPTIONS, DESCRIBE, SETUP" gives two fields
                    // and the method list is split later on commas and spaces.
                    string[] cFields = Resp[i].Split(new char[] { ':' },StringSplitOptions.RemoveEmptyEntries);
                    if (cFields.Length == 2)
                    {
                        options = cFields[1];
                    }
                }
            }

            if (m_SessionID != null && sessionID != null && (string.Compare(m_SessionID, sessionID) != 0))
            {
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Invalid Session ID {0} {1}", m_SessionID, sessionID);
                csRespOk = false;
            }

            if (csRespOk)
            {
                if (m_Options == null)
                {
                    // An OPTIONS reply without a Public header leaves the result false, which
                    // drops the connection.
                    if (options != null)
                    {
                        m_Options = new List<string>(options.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries));
                        retVal = true;
                    }
                }
                else if (m_TrackDef == null)
                {
                    // A DESCRIBE reply is accepted only with an SDP content type; its
                    // Content-Length is stored so the next exchange reads the SDP body. A missing
                    // length makes UInt32.Parse throw.
                    if (string.Compare(conType, "application/sdp") == 0)
                    {
                        m_ContentLength = UInt32.Parse(conLength);
                        retVal = true;
                    }
                    else
                    {
                        UpdateStatus(P2PActiveClientStatus.UnsupportedCompression);
                    }

                }
                else
                {
                    switch (State)
                    {
                        // SETUP reply: after a good Transport header resources are allocated; if
                        // that fails, the result stays true but the state becomes Teardown so the
                        // loop sends TEARDOWN, and the status is set to ResourcesUnavailable.
                        case ClientState.Init:
                            retVal = ProcessSetupResponce(transport, sessionID, sessionTimeout);

                            if (retVal == true)
                            {
                                if (CheckAndAllocateRessources())
                                {
                                    State = ClientState.Ready;
                                }
                                else
                                {
                                    State = ClientState.Teardown;
                                    UpdateStatus(P2PActiveClientStatus.ResourcesUnavailable);
                                }
                            }
                            break;

                        // Any accepted reply in Ready is the answer to PLAY.
                        case ClientState.Ready:
                            retVal = true;
                            State = ClientState.Playing;
                            break;

                        // Replies while streaming answer GET_PARAMETER or keep-alive; a
                        // text/parameters body length is stored so the body is read and then
                        // discarded by ProcessRtspContent.
                        case ClientState.Playing:
                            if (String.Compare(conType, "text/parameters") == 0)
                            {
                                m_ContentLength = 0;
                                if (conLength != null)
                                {
                                    m_ContentLength = UInt32.Parse(conLength);
                                }
                            }
                            retVal = true;
                            break;
                    }
                }
            }
            return retVal;
        }

        //------------------------------------------------------------------------
        private bool ProcessRtspUnauthorized(string[] Resp)
        {
            bool retVal = false;
            int i;
            bool close = false;
            bool wwwAuth = false;
            bool staleAuth = false;
            string realm = string.Empty;
            string nonce = string.Empty;
            string opaque = string.Empty;
            string algo = string.Empty;

            // Read authorization info from response
            for (i = 1; i < Resp.Length; i++) // skip first segment (StatusLine) 
            {
                // 'WWW-Authenticate: Digest realm="cam", nonce="abc"' splits on ',' and ':' into
                // the header name, ' Digest realm="cam"' and ' nonce="abc"'; the scheme is cut off
                // the second field, which becomes 'realm="cam"'.
                string[] fields = Resp[i].Split(new char[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Matches the whole line case-insensitively, so extra text after "close" is not
                // recognised.
                if (String.Compare(Resp[i], "Connection: close", true) == 0)
                {
                    close = true;
                }
                else if (fields.Length > 1 && fields[0].ToLower().StartsWith("www-authenticate", true, CultureInfo.CurrentCulture))
                {
                    wwwAuth = true;  // if we are here, there is at least WWW Autenticate

                    // Make sure it's a digest response
                    // start by spliting the first response line in to 2
                    // first one will be the autentication method
                    if (fields.Length >= 2)
                    {
                        string stale = string.Empty;
                        // Discard spaces in the string
                        string discardSpaces = fields[1].Trim();
                        int index = discardSpaces.IndexOf(' ');
                        if (discardSpaces.StartsWith("Basic") || discardSpaces.StartsWith("Digest"))
                        {
                            if (index > 0)
                            {
                                // The scheme is stored at once, even when the challenge is then
                                // not accepted.
                                m_AuthType = discardSpaces.Substring(0, index);
                                fields[1] = discardSpaces.Substring(index + 1);

                                for (int j = 1; j < fields.Length; j++)
                                {
                                    // Quotes are removed and each field is split at the first '='
                                    // only, so 'nonce="ab=="' gives key "nonce" and value "ab=="
                                    // with its padding intact.
                                    string[] authFields = fields[j].Replace("\"", "").Split("=".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                                    if (authFields.Length == 2)
                                    {
                                        string key = authFields[0].Trim();
                                        if (key.CompareTo("realm") == 0)        // prupose of request iD
                                        {
                                            realm = authFields[1];
                                        }
                                        else if (key.CompareTo("nonce") == 0)   // identify the request
                                        {
                                            nonce = authFields[1];
                                        }
                                        else if (key.CompareTo("opaque") == 0)  // allow replay origin server to restore state information
                                        {
                                            opaque = authFields[1];
                                        }
                                        else if (key.CompareTo("stale") == 0)   // Update the param if stale client
                                        {
                                            stale = authFields[1];
                                        }
                                        else if (key.CompareTo("algorithm") == 0)
                                        {
                                            algo = authFields[1];
                                        }
                                    }
                                }

                                if (string.Compare(stale, "true", true) == 0)
                                {
                                    staleAuth = true;	// stale credentials, used to respond with the new nonse which the server accept
                                }
                            }
                        }
                    }
                }
            }


            if (wwwAuth == true)        // if response contain WWW Auth
            {
                if ( String.IsNullOrEmpty( m_realm ) || (m_AuthType.CompareTo("Digest") == 0 && staleAuth))
                {
                    m_realm = realm;
                    m_nonce = nonce;
                    m_opaque = opaque;
                    m_algo = algo;
                    retVal = true;
                    // When the server also closes the connection, the native link is dropped and
                    // the status set to NotConnected, so ThreadProc reconnects and repeats the
                    // request with credentials.
                    if (close)
                    {
                        UpdateStatus(P2PActiveClientStatus.NotConnected);
                        P2PActiveRtspClientDisconnect(m_UnmanagedInst);
                    }
                }
            }

            return retVal;
        }

        //------------------------------------------------------------------------
        private bool ProcessRtspContent(string[] Lines)
        {
            bool retVal = true;

            if ((m_Options != null) && (m_TrackDef == null) && (State == ClientState.Init))
            {
                retVal = false;
                int i;

                bool videoTrack = false;
                int tPort = -1;
                IPAddress sAddr = null;
                string transport = null;
                int tPayloadType = -1;
                string control = null;
                bool compressionSupported = false;
                string sprop = null;

                for (i = 0; i < Lines.Length; i++)
                {
                    if (Lines[i].StartsWith("m="))
                    {
                        // "m=video 0 RTP/AVP 96" splits on '=' and ' ' into ["m", "video", "0",
                        // "RTP/AVP", "96"]: port 0, transport RTP/AVP, payload type 96. Any other
                        // media line ends the video section.
                        string[] mFields = Lines[i].Split(new char[] { '=', ' ' });

                        if (String.Compare(mFields[1], "video") == 0)
                        {
                            m_TrackDef = new List<string>();
                            m_TrackDef.Add(Lines[i]);

                            videoTrack = true;
                            tPort = int.Parse(mFields[2]);
                            transport = mFields[3];
                            tPayloadType = int.Parse(mFields[4]);

                            if (tPayloadType == 26)	// Means Motion JPEG compression
                            {
                                compressionSupported = true;
                            }
                        }
                        else
                        {
                            videoTrack = false;
                        }
                    }

                    if (Lines[i].StartsWith("c=") && videoTrack)
                    {
                        m_TrackDef.Add(Lines[i]);

                        string[] cFields = Lines[i].Split(new char[] { '=', ' ', '/' });

                        if (String.Compare(cFields[1], "IN") == 0 && String.Compare(cFields[2], "IP4") == 0)
                        {
                            // add ip v6 support if required (only ip v4 for the moment)
                            IPAddressEx multicastAddress = IPAddressEx.TryParse(cFields[3]);
                            if (multicastAddress != null && multicastAddress.IsIPv4Multicast)
                            {
                                sAddr = multicastAddress;
                            }
                        }
                    }
                    if (Lines[i].StartsWith("a=control:") && videoTrack)
                    {
                        m_TrackDef.Add(Lines[i]);

                        string surl = Lines[i].Substring("a=control:".Length);
                        if (surl.StartsWith(RTSP_PREFIX))
                        {
                            control = surl;
                        }
                        else
                        {
                            control = String.Format("rtsp://{0}:{1}{2}", Server, Port, Uri) + "/" + surl;
                        }
                    }
                    if (Lines[i].StartsWith("a=rtpmap:"))
                    {
                        // "a=rtpmap:96 H264/90000" splits into ["a", "rtpmap", "96",
                        // "H264/90000"]; the line counts only when its payload type matches the
                        // video track, and the codec is then checked against the supported list.
                        string[] aFields = Lines[i].Split(new char[] { '=', ':', ' ' });
                        if (string.Compare(aFields[2], tPayloadType.ToString()) == 0)
                        {
                            m_TrackDef.Add(Lines[i]);

                            if (String.Compare(aFields[3], "H264/90000") == 0)
                            {
                                compressionSupported = IsCodecSupported(P2PActiveClientSupportedCodec.H264);
                            }
                            else if (String.Compare(aFields[3], "H265/90000") == 0)
                            {
                                compressionSupported = IsCodecSupported(P2PActiveClientSupportedCodec.H265);
                            }
                        }
                    }
                    if (Lines[i].StartsWith("a=fmtp:")) //format attributes
                    {
                        // "a=fmtp:96 packetization-mode=1;sprop-parameter-sets=X,Y" loses its "a="
                        // and splits on ';', ':' and ' ', so field 1 is the payload type and later
                        // fields are parameters; X,Y becomes the sprop.
                        string[] attributeFields = Lines[i].Substring(2).Split(new char[] { ';', ':', ' ' });
                        if (String.Compare(attributeFields[1], tPayloadType.ToString()) == 0)
                        {
                            m_TrackDef.Add(Lines[i]);

                            for (int j = 2; j < attributeFields.Length; j++)
                            {
                                if (attributeFields[j].StartsWith("sprop-parameter-sets="))
                                {
                                    sprop = attributeFields[j].Substring("sprop-parameter-sets=".Length);
                                }
                            }
                        }
                    }
                }

                // The track is accepted only with a payload type, the RTP/AVP transport and a
                // supported codec.
                if ((tPayloadType != -1) && (String.Compare(transport, "RTP/AVP") == 0) 
                    && compressionSupported)
                {
                    retVal = true;

                    m_PayloadType = tPayloadType;
                    m_Sprop = sprop;

                    if (!String.IsNullOrEmpty(control))
                    {
                        m_ControlUri = control;
                    }
                    else
                    {
                        // Without a control attribute, SETUP uses the base URI path.
                        m_ControlUri = Uri;
                    }

                    if (m_ForceUnicast == false)
                    {
                        bool useConfiguredMulticastAddresseElseSdp = false;

                        IPAddressEx configuredMulticastAddress = IPAddressEx.TryParse(m_ConfiguredMulticastAddress);
                        if (configuredMulticastAddress != null && configuredMulticastAddress.IsIPv4Multicast && m_ConfiguredMulticastPort != 0)
                        {
                            useConfiguredMulticastAddresseElseSdp = true;
                        }

                        if (useConfiguredMulticastAddresseElseSdp)
                        {
                            m_MulticastAddr = configuredMulticastAddress;
                            m_RtpPort = m_ConfiguredMulticastPort;
                            m_RtcpPort = m_ConfiguredMulticastPort + 1;
                        }
                        else if (sAddr != null)
                        {
                            m_MulticastAddr = sAddr;
                            if (tPort != 0)
                            {
                                m_RtpPort = tPort;
                                m_RtcpPort = tPort + 1;
                            }
                        }
                    }
                }
                else
                {
                    UpdateStatus(P2PActiveClientStatus.UnsupportedCompression);
                    retVal = false;
                }
            }

            // Reset on every path, including when the body was not SDP.
            m_ContentLength = 0;

            return retVal;
        }

        //------------------------------------------------------------------------
        private bool ProcessNewData(byte[] InData)
        {
            bool retVal = true;

            string svalue = System.Text.Encoding.ASCII.GetString(InData);
            string[] lines = svalue.Split(LINE_FEED.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (m_ContentLength == 0)
            {
                string statusLine = lines[0];

                if (svalue.StartsWith("RTSP"))
                {
                    // Any reply, including an error, ends the teardown so the loop cannot wait on
                    // it forever.
                    if (State == ClientState.Teardown)
                    {
                        // even if the teardown failed, it'a always considered successful not to loop forever...
                        State = ClientState.TeardownDone;
                    }
                    else
                    {
                        // "RTSP/1.0 200 OK" splits into ["RTSP/1.0", "200", "OK"]; field 1 is the
                        // status code.
                        string[] statusFields = statusLine.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        int statusCode;

                        if (int.TryParse(statusFields[1], out statusCode))
                        {
                            switch (statusCode)
                            {
                                case 200:
                                    retVal = ProcessRtspOk(lines);
                                    break;

                                case 401:
                                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, String.Format("RTSP Client - Unauthorized ({0}){1}{2}", m_StreamId, Environment.NewLine, svalue));
                                    retVal = ProcessRtspUnauthorized(lines);
                                    if (!retVal)
                                    {
                                        UpdateStatus(P2PActiveClientStatus.Unauthorized);
                                    }
                                    break;

                                // Sets UriNotFound; ThreadProc then keeps the connection and
                                // resends after the backoff instead of cleaning up.
                                case 404:
                                    retVal = false;
                                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, String.Format("RTSP Client - UriNotFound ({0}){1}{2}", m_StreamId, Environment.NewLine, svalue));
                                    UpdateStatus(P2PActiveClientStatus.UriNotFound);
                                    break;

                                // 451 is the RTSP "Parameter Not Understood" code; it is accepted
                                // without further handling, so the connection stays up.
                                case 451:
                                    retVal = true;
                                    break;

                                default:
                                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, String.Format("Get returned code {0} {1}({2}){3}{4}", statusFields[1], statusFields[2],m_StreamId, Environment.NewLine, svalue));
                                    retVal = false;
                                    break;

                            }
                        }
                    }


                    // increment CSeq 


                    m_CSeq++;
                }
                else
                {
                    UpdateStatus(P2PActiveClientStatus.NotConnected);
                    return false;
                }
            }
            else
            {
                retVal = ProcessRtspContent(lines);
            }

            return retVal;
        }

        //------------------------------------------------------------------------
        private void ThreadProc()
        {
            int tickCount = Environment.TickCount;
            bool sleeping = false;
            int wakeupAt = 0;

            VariantList tmpIn = new VariantList();
            VariantList tmpOut = new VariantList();
            
            bool log = true;
            // Starting from Invalid makes the first pass try to connect.
            m_Status = P2PActiveClientStatus.Invalid;
            State = ClientState.Init;
            m_LastTickCount = Environment.TickCount;
            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, "Start ThreadProc: {0} - Status: {1}", Thread.CurrentThread.ManagedThreadId, m_Status.ToString());

            while (m_ThreadRunning)
            {
                try
                {
                    tickCount = Environment.TickCount;

                    // Time since data was last known lost or since the last connect, used by the
                    // stall check below.
                    int deltaTickCountDataLiveliness = tickCount - m_ReceiveDataLostSince;

                    // Delays are served in slices of at most 250 ms, so the loop re-checks
                    // m_ThreadRunning often while waiting.
                    if (sleeping)
                    {
                        int sleepyTime = wakeupAt - tickCount;
                        if (sleepyTime < 0)
                        {
                            sleeping = false;
                        }
                        else
                        {
                            Thread.Sleep(Math.Min(SLEEPING_TIME_MS, sleepyTime));
                        }
                    }
                    else
                    {
                        // A playing stream without data is torn down after 5 s, or after 20 s
                        // before the first frame of the connection. No exchange runs on this pass;
                        // the next pass sends TEARDOWN.
                        if (State == ClientState.Playing && !m_ReceivingData)
                        {
                            int timeout = TIME_WITHOUT_DATA_MS;
                            if (!m_ReceiveFirstFrameOfConnection)
                            {
                                timeout = TIME_WITHOUT_DATA_FIRST_FRAME_MS;
                            }

                            if (deltaTickCountDataLiveliness > timeout)
                            {
                                m_ReceiveDataLostSince = Environment.TickCount;
                                State = ClientState.Teardown;
                            }
                        }
                        else
                        {
                            // These statuses mean no usable connection, so a connect attempt is
                            // made.
                            if (m_Status == P2PActiveClientStatus.NotConnected
                                || m_Status == P2PActiveClientStatus.Connecting
                                || m_Status == P2PActiveClientStatus.ServerNotFound
                                || m_Status == P2PActiveClientStatus.Invalid)
                            {
                                UpdateStatus(P2PActiveClientStatus.Connecting);

                                ConnectRetVal rv = P2PActiveRtspClientConnect(m_UnmanagedInst, Server, Port);

                                switch (rv)
                                {
                                    case ConnectRetVal.Connected:
                                        UpdateStatus(P2PActiveClientStatus.Connected);
                                        log = true;
                                        // A fresh connection restarts the stall clock and waits
                                        // again for its first frame.
                                        m_ReceiveDataLostSince = Environment.TickCount;
                                        m_ReceiveFirstFrameOfConnection = false;
                                        break;

                                    case ConnectRetVal.Connecting:
                                        UpdateStatus(P2PActiveClientStatus.Connecting);
                                        log = true;
                                        break;

                                    // The server did not answer: status ServerNotFound and a 10 s
                                    // pause before the next attempt.
                                    case ConnectRetVal.Timeout:
                                        UpdateStatus(P2PActiveClientStatus.ServerNotFound);
                                        m_LastKnownStatus = m_Status;
                                        log = true;
                                        sleeping = true;
                                        wakeupAt = tickCount + SLEEPING_CONNECT_TIMEOUT;
                                        break;

                                    case ConnectRetVal.Error:
                                        UpdateStatus(P2PActiveClientStatus.Invalid);
                                        m_LastKnownStatus = m_Status;
                                        // Only the first error of a run is logged; log becomes
                                        // true again when a connect succeeds or is pending.
                                        if (log)
                                        {
                                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Error while rtsp client connecting to {0}:{1}{2}", Server, Port, Uri);
                                            log = false;
                                        }
                                        break;
                                    default:
                                        UpdateStatus(P2PActiveClientStatus.Invalid);
                                        m_LastKnownStatus = m_Status;
                                        if (log)
                                        {
                                            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Warn, "Error unknown P2PActiveRtspClientConnect return code {0}", rv);
                                            log = false;
                                        }
                                        break;
                                }
                            }

                            // The exchange also runs in UriNotFound, so the request is repeated on
                            // a later pass.
                            if (m_Status == P2PActiveClientStatus.Connected
                                || m_Status == P2PActiveClientStatus.UriNotFound)
                            {
                                IntPtr managedInBuffer = IntPtr.Zero;
                                IntPtr managedOutBuffer = IntPtr.Zero;

                                P2PActiveClientStatus oldstatus = m_Status;

                                // tmpOut carries the outgoing request into the native call and
                                // tmpIn receives the native results; both are cleared so no entry
                                // from the last pass is sent or handled twice.
                                tmpOut.Clear();
                                tmpIn.Clear();
                                PrepareDataExchange(tmpOut);
                                try
                                {
                                    // The finally block releases both native streams even if
                                    // serialization or the exchange throws.
                                    tmpOut.SerializeToUnmanaged(out managedInBuffer);
                                    P2PActiveRtspClientDataExchange(m_UnmanagedInst, managedInBuffer, ref managedOutBuffer);

                                    tmpIn.DeserializeFromUnmanaged(managedOutBuffer);
                                }
                                finally
                                {
                                    if (managedInBuffer != IntPtr.Zero)
                                    {
                                        VariantList.VariantListReleaseStream(managedInBuffer);
                                    }
                                    if (managedOutBuffer != IntPtr.Zero)
                                    {
                                        VariantList.VariantListReleaseStream(managedOutBuffer);
                                    }
                                }

                                // Unless the URI was not found, a failed exchange ends the
                                // session; a pending Teardown becomes TeardownDone so StopThread's
                                // wait ends, and the client is cleaned before the backoff.
                                if (!ProcessDataExchangeOut(tmpIn))
                                {
                                    if (m_Status != P2PActiveClientStatus.UriNotFound)
                                    {
                                        if (State == ClientState.Teardown)
                                        {
                                            State = ClientState.TeardownDone;
                                        }
                                        m_LastKnownStatus = m_Status;
                                        // err
                                        ShutdownAndCleanClient();
                                    }
                                    sleeping = true;
                                    // Backoff grows by 1 s per consecutive failure: the third
                                    // gives 3000 ms and from the twentieth on it stays at 20000
                                    // ms.
                                    wakeupAt = tickCount + Math.Min(connectRetryCount * 1000, SLEEPING_CONNECT_ERROR);
                                    connectRetryCount++;

                                    m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Info, "Disconnect ProcessDataExchangeOut failed: {0} - Old Status: {1} - New Status: {2} (State : {3})", Thread.CurrentThread.ManagedThreadId, oldstatus.ToString(), m_Status.ToString(), State.ToString());
                                }
                                else if (State == ClientState.TeardownDone)
                                {
                                    // A finished teardown cleans the client and pauses 750 ms; the
                                    // loop then reconnects unless it is being stopped.
                                    m_LastKnownStatus = m_Status;
                                    // still ok
                                    ShutdownAndCleanClient();
                                    sleeping = true;
                                    wakeupAt = tickCount + SLEEPING_TEARDOWN_DONE;
                                }
                                else if (State == ClientState.Ready || State == ClientState.Playing)
                                {
                                    m_LastKnownStatus = m_Status;
                                }
                            }
                            else if (m_Status != P2PActiveClientStatus.NotConnected &&
                                     m_Status != P2PActiveClientStatus.Connecting &&
                                     m_Status != P2PActiveClientStatus.ServerNotFound)
                            {
                                sleeping = true;
                                wakeupAt = tickCount + Math.Min(connectRetryCount * 1000, SLEEPING_CONNECT_ERROR);
                                connectRetryCount++;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    if (log)
                    {
                        m_Logger.Log(TraceModule.PointToPoint, "Exception during P2PActiveRtspClientConnect", ex);
                        log = false;
                    }

                    if (m_Status == P2PActiveClientStatus.Connected ||
                        m_Status == P2PActiveClientStatus.UriNotFound)
                    {
                        m_LastKnownStatus = m_Status;
                        ShutdownAndCleanClient();
                    }
                    else
                    {
                        UpdateStatus(P2PActiveClientStatus.NotConnected);
                    }

                    sleeping = true;
                    wakeupAt = tickCount + Math.Min(connectRetryCount * 1000, SLEEPING_CONNECT_ERROR);
                    connectRetryCount++;
                }
            }

            // On exit the status becomes NotConnected unless it is already NotConnected or
            // Invalid, and the native connection is dropped.
            if (m_Status != P2PActiveClientStatus.NotConnected &&
                m_Status != P2PActiveClientStatus.Invalid)
            {
                UpdateStatus(P2PActiveClientStatus.NotConnected);
            }

            ShutdownAndCleanClient();

            m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Debug, "Exit ThreadProc: {0} - Status: {1}", Thread.CurrentThread.ManagedThreadId, m_Status.ToString());
            m_ThreadRunning = false;
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Just execute before each connection
        /// </summary>
        private void CleanAuthData()
        {
            m_GetDataTimeoutCount = 0;
            m_AuthType = string.Empty;
            m_realm = string.Empty;
            m_nonce = string.Empty;
            m_opaque = string.Empty;
            m_algo = string.Empty;
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// We receive this event from the rtsp transmitter when the liveness of a stream changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        public void OnRtspStreamLiveness(object sender, String topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            bool newState = true;
            uint streamId = (uint)args["StreamId"];

            if (m_StreamId == streamId)
            {
                string value = args["IsAlive"] as string;
                if (value == "yes")
                {
                    newState = true;
                }
                else if (value == "no")
                {
                    newState = false;
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.Video, TraceLevel.Debug, "Unknown/invalid event argument IsAlive = {0}", args["IsAlive"] as string);
                }

                if (newState)
                {
                    m_ReceivingData = true;
                    m_ReceiveFirstFrameOfConnection = true;
                }
                else
                {
                    m_ReceivingData = false;
                    m_ReceiveDataLostSince = Environment.TickCount;
                }
            }
        }

        //------------------------------------------------------------------------
        void P2PActiveRtspClient_OnCertificatesStateChanged()
        {
            ActivateInternal();
        }


        #endregion
        

        /// <summary>
        /// Builds a new list on each call with one subscription, mapping the "RTSP/StreamLiveness"
        /// topic to OnRtspStreamLiveness.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> toRet = new List<EventSubscriberAttribute>();
            toRet.Add(new EventSubscriberAttribute("RTSP/StreamLiveness", this.OnRtspStreamLiveness));
            return toRet.GetEnumerator();
        }


    }
}
