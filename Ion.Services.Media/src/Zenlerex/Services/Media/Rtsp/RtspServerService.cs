/*
 * Runs an RTSP server: it binds TCP listeners on the configured port, gives each accepted client
 * its own pool thread running an RtspClientSession, and tracks clients in a table keyed by remote
 * endpoint, or by a caller id for RTSP tunnelled over HTTP. A second table maps URIs to media
 * sessions built from video sources, audio inputs and outputs, playback and metadata. Event
 * handlers rebuild that table and close the clients it strands when instances or settings change.
 * Requests pass through Digest authentication with backoff and throttled audit entries, and two
 * watchdog threads probe the server and report whether clients are present. Code that holds both
 * tables locks the media session table first.
 */
namespace Ion.Services.Media.Rtsp
{
    using Ion.Services.Media.Data;
    using Ion.Services.Media.Recorder;
    using Ion.Framework;
	using Ion.Framework.Core;
	using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.Http;
    using Ion.Framework.Http.Authentication;
    using Ion.Services.Core;
    using Ion.Services.Core.Authentication;
    using Ion.Services.Core.Common;
    using Ion.Services.Media.Common;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Security.Principal;

    /// <summary>
    /// Implements IRtspServer and passes itself to every RtspClientSession it creates.
    /// InitializeDatabase loads the configuration that Initialize and the properties read.
    /// Listening starts from the System/BoardStarted handler, or earlier from Initialize when an
    /// override port goes through the ServerPort setter, and Shutdown tears down listeners,
    /// clients, sessions and the thread pool.
    /// </summary>
    [DisplayName("Rtsp Server")]
    [Description("This is the Rtsp Server Service")]
    [ServiceIdentifier("RtspServerService")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration(typeof(RtspServerServiceConfiguration))]
    [HealthCheck("RtspServerService", "RTSP Server", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public sealed class RtspServerService : BaseService, IRtspServer, IEventSubscribers, IStatisticProviders
    {
        /// <summary>
        /// Placed in the 400 Bad Request reply that ProcessAuthentication builds for an
        /// Authorization header with no space after the scheme, as the list of methods the server
        /// handles.
        /// </summary>
        public static readonly string RtspAllowedCommands = "DESCRIBE, GET_PARAMETER, SET_PARAMETER, SETUP, PLAY, PAUSE, TEARDOWN, OPTIONS";
        /// <summary>
        /// Length of the pending-connection queue given to Listen, for both the IPv4 and the IPv6
        /// socket.
        /// </summary>
        private static readonly int DefaultBackLog = 5;
        private static readonly int DefaultListenTimeout = 250000; // 250 milliseconds

        /// <summary>
        /// Upper bound on the entries in m_AuthAuditTimes. ShouldAuditLogin evicts the oldest keys
        /// once it is exceeded, so many distinct client and user pairs cannot grow the table
        /// without limit.
        /// </summary>
        private const int AUTH_AUDIT_MAX_ENTRIES = 256;
        /// <summary>
        /// Serves both as the age after which an audit key expires and as the quiet period during
        /// which a repeat of the same key writes no new audit entry.
        /// </summary>
        private static readonly TimeSpan s_LoginAuditWindow = TimeSpan.FromMinutes(5);

        /// <summary>
        /// IPv4 listener bound to every local address. It is null whenever the server is not
        /// listening, and the accept loop checks for that before each Select.
        /// </summary>
        private Socket m_ListeningSocket;
        /// <summary>
        /// IPv6 counterpart, created only when the system service reports IPv6 support, so it can
        /// stay null while the IPv4 socket is live.
        /// </summary>
        private Socket m_ListeningSocketIPv6;
        /// <summary>
        /// Set by StopListening to end the accept loop. ProcessIncomingTcpConnectionThreadStop
        /// reports the thread as stoppable only once this is true.
        /// </summary>
        private bool m_IncomingConnectionThreadStopped;
        /// <summary>
        /// Both stop handlers are created on the first StartListening and reused for every later
        /// restart of the accept and end-of-stream threads.
        /// </summary>
        private ThreadManagerStopHandler m_ProcessTimersThreadStopHandler;
        private ThreadManagerStopHandler m_ProcessTimersThreadStopHandlerEndStream;
        /// <summary>
        /// Resolved in Initialize, which fails without it. The server watchdog also reads the admin
        /// password from it for its loopback probe.
        /// </summary>
        private IAccessControlService m_AccessCtrlSvc;
        /// <summary>
        /// These managers are fetched from the service manager on first use and cached. Any of them
        /// stays null if that service is not registered.
        /// </summary>
        private IVideoInputManager m_VideoInputManager;
        private IAudioInputManager m_AudioInputManager;
        private IAudioOutputManager m_AudioOutputManager;
        private ISystemService m_SystemService;
        private IMetadataService m_MetadataService;
        /// <summary>
        /// Set in OnServicesRegistered. Until then, or if the web server is absent, authentication
        /// backoff is off.
        /// </summary>
        private IWebServer m_WebServer;
        /// <summary>
        /// Handed to every media subsession created here, so that a subsession can ask this service
        /// to start or release its source. It is assigned in Initialize.
        /// </summary>
        private RequestStreamDelegate m_RequestStreamDelegate;
        /// <summary>
        /// Both values come from the System/ActivateLog event and are copied into every client
        /// session. A level above 75 also turns on the verbose accept-loop traces.
        /// </summary>
        private bool m_LogActive;
        private int m_LogLevel;
        /// <summary>
        /// Makes only the first refusal for too many video streams log at product level. Later
        /// refusals log at information level for the life of the instance.
        /// </summary>
        private bool m_LoggedTooManyStreams;

        /// <summary>
        /// TCP clients are keyed by the string form of their remote endpoint and tunnelled clients
        /// by the caller's id. The dictionary object itself is the lock for every client access.
        /// </summary>
        private readonly Dictionary<string, RtspClientInfo> m_ClientDictionary = new Dictionary<string, RtspClientInfo>();
        /// <summary>
        /// Guards m_AuthModules. The AuthenticationMode and AllowMD5 setters and Initialize write
        /// under it, and readers take a copy through AuthModules.
        /// </summary>
        private readonly object m_AuthModulesLock = new object();
        private readonly List<AuthModule> m_AuthModules = new List<AuthModule>();
        /// <summary>
        /// Maps an action|address|user key to the UTC time that key was last seen, for audit
        /// throttling. It is guarded by m_AuthAuditLock.
        /// </summary>
        private readonly Dictionary<string, DateTime> m_AuthAuditTimes = new Dictionary<string, DateTime>();
        private readonly object m_AuthAuditLock = new object();
        /// <summary>
        /// Id of the pool created in Initialize that supplies one thread per accepted TCP client.
        /// It is -1 before creation and after Shutdown.
        /// </summary>
        private int m_PoolThreadId = -1;
        /// <summary>
        /// Enabled is kept only in this field. The video, audio and playback flags below gate new
        /// stream starts in RequestMediaStreamDelegate and are switched by the Enable and Disable
        /// methods.
        /// </summary>
        private bool m_Enabled = true;
        private bool m_AudioEnabled = true;
        private bool m_VideoEnabled = true;
        private bool m_PlaybackEnabled = true;

        #region Properties
        /// <summary>
        /// Returns the live dictionary rather than a copy. Every method here locks on that same
        /// object before touching it, so outside callers need the same lock to read it
        /// consistently.
        /// </summary>
        public Dictionary<string, MediaSession> MediaSessionDictionary
        {
            get
            {
                return m_MediaSessionDictionary;
            }
        }

        public List<AuthModule> AuthModules
        {
            get
            {
                // The copy is built under the lock, so callers can enumerate it while the
                // AuthenticationMode setter clears and refills the real list.
                List<AuthModule> modules = new List<AuthModule>();
                lock (m_AuthModulesLock)
                {
                    foreach (AuthModule item in m_AuthModules)
                    {
                        modules.Add(item);
                    }
                }
                return modules;
            }
        }

        public string Realm
        {
            get
            {
                // The OEM name is read from the board on every call, so the realm used in
                // challenges and in Authenticate always reflects the current board value.
                BoardInfoString oemName = default(BoardInfoString);
                BoardInfoWrapper.GetOemName(ref oemName);
                return oemName.ToString();
            }
        }

        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, WriteAccess = 4, ReadAccess = 4, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public override bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
            }
        }

        /// <summary>
        /// Read-only and constant: the value is always getparameter, and there is no setter.
        /// </summary>
        [Property(ComponentAttributeName = "#.keyframerequestmethod", IsPublic = false, ReadAccess = 4, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public string KeyFrameRequestMethod
        {
            get
            {
                return "getparameter";
            }
        }

        [Property(PossibleValues = "Digest", ComponentAttributeName = "#.authenticationmode", IsPublic = true, ReadOnly = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public AuthenticationMode AuthenticationMode
        {
            get
            {
                // Parsed from the stored configuration text on every read. Enum.Parse throws
                // ArgumentException if the stored text matches no AuthenticationMode member.
                return (AuthenticationMode)Enum.Parse(typeof(AuthenticationMode), m_Configuration["AuthenticationMode"].ToString());
            }
            set
            {
                // Validation runs before anything changes, so a rejected value leaves both the
                // configuration and the module list untouched.
                AttributeValidation.Validate(this, this.ToString() + ".authenticationmode", value);
                m_Configuration["AuthenticationMode"] = value;
                lock (m_AuthModulesLock)
                {
                    // Clearing and refilling under the lock means a reader copying AuthModules
                    // sees either the old module list or the new one, never a half-built one.
                    m_AuthModules.Clear();
                    // The Digest module is rebuilt whenever the mode changes. Its predicate reads
                    // the current mode on each request, so it stops demanding authentication once
                    // the mode is changed.
                    if (AuthenticationMode == AuthenticationMode.Digest)
                    {
                        m_AuthModules.Add(new AccessControlDigestAuthenticationModule((IHttpRequest request) => { return AuthenticationMode == AuthenticationMode.Digest; })
                        {
                            AllowMD5 = AllowMD5
                        });
                    }
                }
            }
        }

        [Property(MinValue = 1, MaxValue = 65535, ComponentAttributeName = "#.port", IsPublic = true, WriteAccess = 4, ReadAccess = 1, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public ushort ServerPort
        {
            get
            {
                // Convert.ToUInt16 throws OverflowException if the stored value lies outside 0 to
                // 65535.
                return Convert.ToUInt16(m_Configuration["ServerPort"]);
            }
            set
            {
                // The port is first test-bound on IPv4 so an occupied port is rejected before the
                // running listener is stopped. Zero is rejected as out of range.
                if (value > 0)
                {
                    try
                    {
                        // The test socket is closed at once. It only shows that the port can be
                        // bound on the IPv4 any-address.
                        Socket testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        testSocket.Bind(new IPEndPoint(IPAddress.Any, value));
                        testSocket.Close();
                    }
                    catch (SocketException)
                    {
                        // Any bind failure, such as a port already in use, reaches the caller as a
                        // range error.
                        throw new InvalidRangeException();
                    }

                    // The listener is restarted on the new port, and the configuration is saved
                    // only if that restart succeeds. On failure, the server is left not listening.
                    lock (this)
                    {
                        // Locking this instance serialises concurrent port changes, so two setter
                        // calls cannot interleave their stop and restart steps.
                        StopListening();
                        // StartListening restarts the accept thread, the end-of-stream thread and
                        // both watchdogs on the new port. It returns false rather than throwing
                        // when the bind fails.
                        if (StartListening(value))
                        {
                            m_Configuration["ServerPort"] = value;
                            return;
                        }
                        throw new InvalidRangeException();
                    }
                }
                throw new InvalidRangeException();
            }
        }

        [Property(MinValue = 1, MaxValue = 120, ComponentAttributeName = "#.sessiontimeout", IsPublic = true, WriteAccess = 4, ReadAccess = 4, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public int SessionTimeout
        {
            get
            {
                // The setter below always stores an int, and Convert.ToInt32 also accepts any
                // other numeric or string form that may be stored.
                return Convert.ToInt32(m_Configuration["SessionTimeout"]);
            }
            set
            {
                // Mirrors the MinValue and MaxValue of the property attribute. For example, 0 or
                // 121 throws before any session or the configuration is touched.
                if (value < 1 || value > 120)
                {
                    throw new InvalidRangeException();
                }
                // The new timeout is pushed to all live sessions as well as saved, so existing
                // clients pick it up without reconnecting.
                lock (m_ClientDictionary)
                {
                    foreach (RtspClientInfo item in m_ClientDictionary.Values)
                    {
                        item.ClientSession.SessionTimeout = value;
                    }
                }
                m_Configuration["SessionTimeout"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.sendrtcpreports", IsPublic = true, WriteAccess = 4, ReadAccess = 4, HttpServiceName = "media", ServiceName = "RtspServerService")]
        public bool SendRtcpReports
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["SendRtcpReports"]);
            }
            set
            {
                m_Configuration["SendRtcpReports"] = value;
                // The P2P RTSP client reads this static flag, so it is updated together with the
                // stored setting. Initialize also copies the stored value there at startup.
                Ion.Framework.Point_to_Point.P2PActiveRtspClient.SendRtcpReports = value;
            }
        }

        private ISystemService SystemServiceInst
        {
            get
            {
                // Fetched on first use and cached. It supplies the streaming MTU, the SPS/PPS
                // marker flag, IPv6 support and the ICC network state used throughout this class.
                if (m_SystemService == null)
                {
                    m_SystemService = (ISystemService)m_SvcMgr.GetService("SystemService");
                }
                return m_SystemService;
            }
        }

        [Property(ComponentAttributeName = "#.allowmd5", ReadAccess = 4, HttpServiceName = "system", ServiceName = "WebServerService")]
        public bool AllowMD5
        {
            get
            {
                // The stored object is unboxed directly, so it must already be a bool. Any other
                // stored type throws InvalidCastException.
                return (bool)m_Configuration["AllowMD5"];
            }
            set
            {
                m_Configuration["AllowMD5"] = value;
                lock (m_AuthModulesLock)
                {
                    foreach (AuthModule item in m_AuthModules)
                    {
                        // Only modules that derive from DigestAuthentication carry the flag. The
                        // as-cast gives null for the others, and they are skipped.
                        DigestAuthentication digest = item as DigestAuthentication;
                        if (digest != null)
                        {
                            // This applies the setting to live Digest modules, so MD5 acceptance
                            // changes without rebuilding the modules.
                            digest.AllowMD5 = AllowMD5;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed cap that the accept loop compares with the global count of open video streams
        /// before it takes on each new TCP client.
        /// </summary>
        public uint MaximumVideoStreams
        {
            get
            {
                return 80;
            }
        }
        #endregion

        public RtspServerService()
            : base("rtspserver", true)
        {
            // Each call registers one of the public properties declared above by its name, so
            // renaming a property means changing the matching string here.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("KeyFrameRequestMethod");
            AddPropertyRegInfo("AuthenticationMode");
            AddPropertyRegInfo("ServerPort");
            AddPropertyRegInfo("SessionTimeout");
            AddPropertyRegInfo("SendRtcpReports");
            AddPropertyRegInfo("AllowMD5");

            m_AudioEnabled = true;
            m_VideoEnabled = true;

            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RtspServerService constructor called.");
        }

        public override bool InitializeDatabase()
        {
            try
            {
                // The configuration file is created from the embedded resource if needed. The
                // stored settings are then loaded into m_Configuration, which every property here
                // reads.
                CreateDatabase("RtspServerConfiguration.xml", "RtspServerConfiguration", Media.Resource.ResourceManager);
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("RtspServerService", GetType().Name, typeof(RtspServerServiceConfiguration), false);

                // Body cameras use port 48554 instead of the default RTSP port 554.
                if (Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Host) == Ion.Framework.BoardInfoBoardType.BODYCAMERA)
                {
                    // The port is rewritten only on the first database creation and only while it
                    // still equals 554, so a port the user configured is never overwritten.
                    if ( m_DatabaseAlreadyCreated == false && Convert.ToInt32(m_Configuration["ServerPort"]) == 554 )
                    {
                        // For example, a body camera on its first start with the stock 554 stored
                        // ends up at 48554. A later start, or any other stored port, keeps its
                        // value.
                        m_Configuration["ServerPort"] = 48554;
                        // Persist writes the rewritten port back, so the next start finds 48554
                        // already stored.
                        this.Persist ();
                    }
                }
            }
            catch
            {
                // Any exception while creating or loading the configuration marks the service
                // critical with an invalid data format code and reports failure to the caller.
                Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            // success starts true but takes the base result. Each later check can only turn it
            // false.
            bool success = true;

            try
            {
                success = base.Initialize();

                // A missing access control service fails initialization, which also skips the
                // override port, auth module and thread pool setup below.
                m_AccessCtrlSvc = m_SvcMgr.GetService("AccessControlService") as IAccessControlService;
                if (m_AccessCtrlSvc == null)
                {
                    m_Logger.Log(Framework.Logging.TraceModule.RTSPSERVICE, Framework.Logging.TraceLevel.TRACE_HIGH, "RtspServerService::Initialize() AccessControlService is not available.");
                    success = false;
                }

                if (success)
                {
                    // The emulator flag and override port come from global configuration settings,
                    // not from this service's stored configuration.
                    IConfigurationSettings cfg = ConfigurationSettings.GetInstance();
                    // On the emulator, or when an override port is configured, the override
                    // replaces the stored port. This goes through the setter, so the port is
                    // tested and the listener is started here.
                    if (cfg.IsEmulator || cfg.OverrideRTSPServerPort != -1)
                    {
                        // If the override port cannot be bound, the setter throws
                        // InvalidRangeException. The outer catch turns that into a critical health
                        // state and a false return.
                        ServerPort = (ushort)cfg.OverrideRTSPServerPort;
                    }

                    // Copies the stored setting into the static P2P flag at startup, as the
                    // SendRtcpReports setter does on later changes.
                    Ion.Framework.Point_to_Point.P2PActiveRtspClient.SendRtcpReports = SendRtcpReports;
                    // The method group is turned into a delegate once here and reused for every
                    // subsession created later.
                    m_RequestStreamDelegate = RequestMediaStreamDelegate;

                    lock (m_AuthModulesLock)
                    {
                        // The list is appended to without clearing. It is empty on a new instance,
                        // so the first Initialize leaves at most one Digest module.
                        if (AuthenticationMode == AuthenticationMode.Digest)
                        {
                            m_AuthModules.Add(new AccessControlDigestAuthenticationModule((Ion.Framework.Http.IHttpRequest request) => { return AuthenticationMode == AuthenticationMode.Digest; })
                            {
                                AllowMD5 = AllowMD5
                            });
                        }
                    }

                    // The pool feeds one thread to each accepted TCP client. A -1 id means no pool
                    // exists, and initialization fails.
                    m_PoolThreadId = ThreadManager.GetInstance().CreateThreadPool("RTSP", 20, true, 5);
                    if (-1 == m_PoolThreadId)
                    {
                        success = false;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception path returns directly, but it sets the same critical state and
                // initialization error code as the false path below, and also logs the exception.
                Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.RTSPSERVICE, "Initialization error", e);
                return false;
            }

            if (success == false)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            }
            else
            {
                // Healthy here means initialized. StartListening may still add the port conflict
                // code later if the bind fails.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            }

            return success;
        }

        public override void Shutdown()
        {
            // Listening stops first, so no new client can be accepted while the tables are being
            // emptied.
            StopListening();

            // Clients are copied out and the dictionary is cleared under its own lock. They are
            // then closed under the media session lock, which is always taken before the client
            // lock elsewhere.
            Dictionary<string, RtspClientInfo> ClientList = new Dictionary<string, RtspClientInfo>();

            lock (m_ClientDictionary)
            {
                foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                {
                    ClientList[ci.Key] = ci.Value;
                }
                // Clearing the table before closing the sessions means the cleanup in
                // ProcessNewClient finds no entry and does not dispose the client a second time.
                m_ClientDictionary.Clear();
            }

            lock (m_MediaSessionDictionary)
            {
                foreach (KeyValuePair<string, RtspClientInfo> item in ClientList)
                {
                    item.Value.CloseClientSession();
                    item.Value.Dispose();
                }

                // Media sessions are disposed only after every client that was using them has been
                // closed.
                foreach (MediaSession mediaSession in m_MediaSessionDictionary.Values)
                {
                    mediaSession.Dispose();
                }
                m_MediaSessionDictionary.Clear();
            }

            // The pool is destroyed last, after every client session is shut down, waiting up to
            // 5000 ms for its threads.
            ThreadManager.GetInstance().DestroyThreadPool(m_PoolThreadId, 5000);
            // Marks the pool as gone once it has been destroyed.
            m_PoolThreadId = -1;

            // The base shutdown runs last, after this service has released its sockets, threads,
            // clients and sessions.
            base.Shutdown();
        }

        /// <summary>
        /// Reports the server watchdog state. PollServerIsAlive lowers m_WatchdogLoopCountdown on
        /// each probe and restores it to 5 on an OK reply, so validation fails only after five
        /// probes in a row without one.
        /// </summary>
        public override bool Validate()
        {
            // Fail validation if the watchdog has exceeded its retry limit.
            if (m_WatchdogLoopCountdown <= 0)
                return false;

            return true;
        }

        #region Public_Methods
        /// <summary>
        /// Uses an exact, case-sensitive match on the URI key, and returns null when no session is
        /// stored under that name.
        /// </summary>
        public MediaSession LookupMediaSession(string name)
        {
            MediaSession mediaSession = null;
            lock (m_MediaSessionDictionary)
            {
                if (m_MediaSessionDictionary.ContainsKey(name) == true)
                {
                    mediaSession = m_MediaSessionDictionary[name];
                }
            }
            return mediaSession;
        }

        /// <summary>
        /// The type argument can combine flags, as DisableAudio does with AudioIn and AudioOut.
        /// Which clients match is decided by HaveStreamOfType on each session.
        /// </summary>
        public void CloseStreamOfType(RtspClientSession.StreamType type)
        {
            try
            {
                // Keys are collected during enumeration and removed afterwards, because the
                // dictionary cannot change while it is being enumerated.
                List<string> clientToRemove = new List<string>();
                // Close all current streams
                lock (m_ClientDictionary)
                {
                    foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                    {
                        if (ci.Value.ClientSession.HaveStreamOfType(type))
                        {
                            // Each matching client is shut down and disposed while still under the
                            // client lock, before its key is removed.
                            ci.Value.ClientSession.Shutdown();
                            ci.Value.Dispose();
                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "DisableVideo: Closing client {0}.", ci.Value.ClientSession.RemoteEndpoint);
                            clientToRemove.Add(ci.Key);
                        }
                    }
                    foreach (string item in clientToRemove)
                    {
                        m_ClientDictionary.Remove(item);
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServerService:DisableVideo() exception {0}", e);
            }
        }

        public void DisableVideo()
        {
            // The flag is cleared before existing streams close, so RequestMediaStreamDelegate
            // already refuses new video starts while the close is running.
            m_VideoEnabled = false;
            // Close current video streams
            CloseStreamOfType(RtspClientSession.StreamType.Video);
        }

        public void DisableAudio()
        {
            // Returns early if audio is already off, so repeated calls do not close streams or
            // rebuild sessions again.
            if (m_AudioEnabled == false)
            {
                return;
            }
            m_AudioEnabled = false;
            // The media session lock is taken before the client lock. Other methods that hold both
            // use the same order, which avoids a deadlock between them.
            lock (m_MediaSessionDictionary)
            {
                // CloseStreamOfType takes the client lock again. Monitor locks are re-entrant on
                // the same thread, so this nested acquisition does not block.
                lock (m_ClientDictionary)
                {
                    // Close current audio streams
                    CloseStreamOfType(RtspClientSession.StreamType.AudioIn | RtspClientSession.StreamType.AudioOut);
                    try
                    {
                        // With audio now disabled, UpdateVideoMediaSession sees an empty
                        // association list, so it keeps existing audio subsessions and adds no new
                        // ones.
                        List<IVideoInput> videoInputs = m_MediaSessionDictionary.Select(ms => ms.Value.VideoInput).Where(vi => vi != null).Distinct().ToList();
                        foreach (IVideoInput videoInput in videoInputs)
                        {
                            bool resetClients = false;
                            // resetClients is not acted on here, because the audio clients were
                            // already closed just above.
                            UpdateVideoMediaSession(videoInput, ref resetClients);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServerService:DisableAudio() exception {0}", e);
                    }
                }
            }
        }

        public void DisablePlayback()
        {
            m_PlaybackEnabled = false;
            // CloseAllPlayback ends every playback subsession and closes the clients streaming
            // from them.
            CloseAllPlayback();
        }

        public void EnableVideo()
        {
            // Only the flag changes. Clients closed by DisableVideo are not reconnected, but new
            // video starts are allowed again.
            m_VideoEnabled = true;
        }

        public void EnableAudio()
        {
            if (m_AudioEnabled == true)
            {
                return;
            }
            // The flag must be true before UpdateVideoMediaSession runs, because that method reads
            // m_AudioEnabled to decide whether to load the association lists.
            m_AudioEnabled = true;
            lock (m_MediaSessionDictionary)
            {
                lock (m_ClientDictionary)
                {
                    List<IVideoInput> videoInputs = m_MediaSessionDictionary.Select(ms => ms.Value.VideoInput).Where(vi => vi != null).Distinct().ToList();
                    foreach (IVideoInput videoInput in videoInputs)
                    {
                        bool resetClients = false;
                        // The reset flag is not acted on, so no client is closed here even if a
                        // subsession is removed.
                        UpdateVideoMediaSession(videoInput, ref resetClients);
                    }
                }
            }
        }

        public void EnablePlayback()
        {
            // Only the flag changes. Playback clients closed earlier stay closed.
            m_PlaybackEnabled = true;
        }

        public bool IsVideoEnabled()
        {
            return m_VideoEnabled;
        }

        public bool IsAudioEnabled()
        {
            return m_AudioEnabled;
        }

        public bool IsPlaybackEnabled()
        {
            return m_PlaybackEnabled;
        }

        public bool IsPlaybackPlaying()
        {
            lock (m_ClientDictionary)
            {
                // True when any registered client, TCP or tunnelled, holds a playback video
                // stream. The check runs under the client lock.
                return m_ClientDictionary.Any(x => x.Value.ClientSession.HaveStreamOfType(RtspClientSession.StreamType.VideoPlayback));
            }
        }

        public void CloseAllPlayback()
        {
            try
            {
                // Keys of clients to drop. They are removed only after the enumeration ends.
                List<string> clientToRemove = new List<string>();
                // Stream ids of the playback subsessions just ended, used to find every client
                // attached to them.
                List<uint> mediaStreakToClose = new List<uint>();
                // Close all current playback streams
                lock (m_ClientDictionary)
                {
                    // Playback subsessions are ended first, and their stream ids are kept so that
                    // every client using one of them can be closed afterwards.
                    foreach (KeyValuePair<string, MediaSession> item in m_MediaSessionDictionary)
                    {
                        // Every session is scanned, not only playback sessions, and a subsession
                        // qualifies only through IsPlayback.
                        foreach (MediaSubsession ms in item.Value.SubsessionList)
                        {
                            if (ms.IsPlayback() == true)
                            {
                                ms.OnEndOfStream();
                                mediaStreakToClose.Add(ms.StreamId);
                            }
                        }
                    }

                    foreach (uint streamId in mediaStreakToClose)
                    {
                        foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                        {
                            // Clients are matched by stream id, so every client holding an ended
                            // playback stream is closed, whichever session URI it used.
                            if (ci.Value.ClientSession.HaveMediaStreamId(streamId))
                            {
                                ci.Value.ClientSession.Shutdown();
                                ci.Value.Dispose();
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media stream x{0:X08} closed. Closing client {1}.", streamId, ci.Value.ClientSession.RemoteEndpoint);
                                clientToRemove.Add(ci.Key);
                            }
                        }
                    }

                    foreach (string item in clientToRemove)
                    {
                        m_ClientDictionary.Remove(item);
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServerService:CloseAllPlayback() exception {0}", e);
            }
        }

        public void ManagePlaybackPermission()
        {
            // Returns at once until the service has started, so the property lookups below are not
            // attempted during startup.
            if (m_sd.IsStarted == false)
            {
                return;
            }

            try
            {
                // A missing property gives a null value through the null-conditional access, and
                // Convert.ToBoolean of null is false, so an absent setting counts as false.
                var preventPlayback = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.preventplaybackoverwireless")?.Value);
                var allowPlaybackDownload = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.allowplaybackanddownload")?.Value);
                var isDocked = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.isdocked")?.Value);
                // Unlike the three lookups above, this one dereferences Value directly. A missing
                // system.activeinterface property therefore throws, and the catch below logs it
                // and leaves the playback state unchanged.
                string activeInterface = Convert.ToString(m_SvcMgr.GetPropertyDescription("system.activeinterface").Value);

                // If playback over wireless is forbidden, it is disabled on any interface other
                // than eth0. Otherwise it is disabled when download is disallowed, the device is
                // docked and wlan0 is active. In every other case playback is enabled.
                if (preventPlayback == true && activeInterface != "eth0")
                {
                    // For example, preventPlayback true with wlan0 active disables playback. With
                    // eth0 active the code moves on to the dock check, and ends in EnablePlayback
                    // unless that check applies.
                    if (IsPlaybackEnabled() == true)
                    {
                        DisablePlayback();
                    }
                    return;
                }
                else if (allowPlaybackDownload == false && activeInterface == "wlan0" && isDocked == true)
                {
                    // Dock disabled & activated over wireless
                    if (IsPlaybackEnabled() == true)
                    {
                        DisablePlayback();
                    }
                    return;
                }
                // Reached only when neither restriction applies. It sets the flag each time, even
                // if playback is already enabled.
                EnablePlayback();
            }
            catch (Exception e)
            {
                // Failures are logged at information level and swallowed, so the caller never sees
                // an exception from this method.
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, e.ToString());
            }
        }

        /// <summary>
        /// This method enumerates the current connections to check if the StreamingId is used by one of the client.
        /// </summary>
        /// <param name="StreamId">Stream Id to check</param>
        /// <returns>If the stream Id is present in one client session</returns>
        public bool HaveClientMediaStreamId(uint StreamId)
        {
            bool found = false;
            lock (m_ClientDictionary)
            {
                // Checks every registered client, TCP and tunnelled alike, under the client lock.
                found = m_ClientDictionary.Values.Any(v => v.ClientSession.HaveMediaStreamId(StreamId));
            }
            return found;
        }

        public IEnumerable<MediaSubsession> CreateDynamicMediaSubSession(MediaSession mediaSession, int trackId)
        {
            // Each subsession created is both added to mediaSession and returned in this list. An
            // empty list means nothing was added.
            List<MediaSubsession> subSessionList = new List<MediaSubsession>();

            // Subsessions are created dynamically only for playback and metadata sessions. Live
            // video, audio-in and audio-out sessions return an empty list.
            if (mediaSession.VideoInput != null)
            {
                return subSessionList;
            }
            if (mediaSession.AudioInput != null)
            {
                return subSessionList;
            }
            if (mediaSession.AudioOutput != null)
            {
                return subSessionList;
            }

            if (mediaSession.VideoPlaybackInput != null)
            {
                // Create Playback media session dynamically at the first client setup request!!

                PlaybackMediaSubsessionManager subSessionMgr = new PlaybackMediaSubsessionManager(mediaSession.VideoPlaybackInput);
                // The executing assembly's name is joined with a class name to form the type
                // string the reflection helper instantiates. A null result counts as failure and
                // is only logged.
                string AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;

                // A track id of 0 creates both playback tracks. A track id of 1 creates only the
                // video track, and 2 creates only the audio track. The track numbers match those
                // used in CreatePlaybackMediaSession.
                if (trackId == 0 || trackId == 1)
                {
                    // The manager built just above is shared by the video and audio playback
                    // subsessions created in this call.
                    MediaSubsession VideoPlaybackMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(AssemblyName + ", Ion.Services.Media.Rtsp.VideoPlaybackMediaSubsession", subSessionMgr, mediaSession, m_RequestStreamDelegate);
                    if (VideoPlaybackMediaSubsession != null)
                    {
                        subSessionList.Add(VideoPlaybackMediaSubsession);
                        mediaSession.AddSubsession(VideoPlaybackMediaSubsession);
                        VideoPlaybackMediaSubsession.SetTrackId(1);
                        // IsDynamic marks subsessions built on demand, as opposed to the ones
                        // created together with the session.
                        VideoPlaybackMediaSubsession.IsDynamic = true;
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateDynamicMediaSubSession: Added video playback media subsession <{0}> to <{1}>.", "videoPlayback", mediaSession.Description);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateDynamicMediaSubSession: Cannot add video playback media subsession <{0}> to <{1}>.", "videoPlayback", mediaSession.Description);
                    }
                }
                // A trackId other than 0, 1 or 2 creates no playback subsession and returns an
                // empty list.
                if (trackId == 0 || trackId == 2)
                {
                    MediaSubsession AudioPlaybackMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(AssemblyName + ", Ion.Services.Media.Rtsp.AudioPlaybackMediaSubsession", subSessionMgr, mediaSession, m_RequestStreamDelegate);
                    if (AudioPlaybackMediaSubsession != null)
                    {
                        subSessionList.Add(AudioPlaybackMediaSubsession);
                        mediaSession.AddSubsession(AudioPlaybackMediaSubsession);
                        AudioPlaybackMediaSubsession.SetTrackId(2);
                        AudioPlaybackMediaSubsession.IsDynamic = true;
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateDynamicMediaSubSession: Added audio playback media subsession <{0}> to <{1}>.", "audioPlayback", mediaSession.Description);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateDynamicMediaSubSession: Cannot add audio playback media subsession <{0}> to <{1}>.", "audioPlayback", mediaSession.Description);
                    }
                }
                // Playback sessions always return here, so the metadata branch below is never
                // reached for them.
                return subSessionList;
            }

            // Metadata subsessions are created only while the session's metadata service is
            // enabled.
            if (mediaSession.MetadataService != null && mediaSession.MetadataService.Enabled == true)
            {
                // Create Meta media session dynamically at the first client setup request!!

                string AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // Unlike the per-input metadata subsession in CreateVideoMediaSession, this one is
                // given no video input component name.
                MediaSubsession metaMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(AssemblyName + ", Ion.Services.Media.Rtsp.MetaMediaSubsession", mediaSession, MetadataProvider.All, m_RequestStreamDelegate);
                if (metaMediaSubsession != null)
                {
                    subSessionList.Add(metaMediaSubsession);
                    mediaSession.AddSubsession(metaMediaSubsession);
                    metaMediaSubsession.IsDynamic = true;
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateDynamicMediaSubSession: Added meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateDynamicMediaSubSession: Cannot add meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
                }

                return subSessionList;
            }

            // Reached when the session has none of the media sources handled above, or when its
            // metadata service is disabled.
            return subSessionList;
        }

        public IRtspHttpClientInfo CreateRtspHttpSession(string id, IHttpStream getChannel, bool isSecure = false)
        {
            // An RTSP-over-HTTP session reuses the HTTP GET channel as its streaming socket. It is
            // registered under the caller's id rather than a remote endpoint, and with thread id
            // -1 because it takes no pool thread.
            RtspClientSession cs = new RtspClientSession(this)
            {
                RtspMode = RtspMode.tunnelling,
                LogActive = m_LogActive,
                SessionTimeout = SessionTimeout,
                StreamingSocket = getChannel.Socket,
                StreamingChannel = getChannel as Stream,
                IsSecureConnection = isSecure
            };
            // The session gets its log level and is initialized before it is registered, so other
            // threads never find an uninitialized tunnelled session in the table.
            cs.SetLogLevel(m_LogLevel);
            cs.Initialize();
            // The HTTP GET channel is kept on the client info, so later lookups by the same id can
            // reach it.
            RtspClientInfo clientInfo = new RtspClientInfo(cs, -1) { GetChannel = getChannel };
            lock (m_ClientDictionary)
            {
                // Indexer assignment means a second create with the same id replaces the earlier
                // entry in the table.
                m_ClientDictionary[id] = clientInfo;
            }
            // The object returned is the same instance stored in the table, not a copy.
            return clientInfo;
        }

        public void ReleaseRtspHttpSession(string id)
        {
            // Blank or null ids are ignored, and so are ids not in the table, so releasing the
            // same id twice does nothing the second time.
            if (string.IsNullOrWhiteSpace(id))
            {
                return;
            }
            lock (m_ClientDictionary)
            {
                if (m_ClientDictionary.ContainsKey(id))
                {
                    // The session is shut down and disposed while still under the client lock,
                    // then dropped from the table.
                    m_ClientDictionary[id].ClientSession.Shutdown();
                    m_ClientDictionary[id].Dispose();
                    m_ClientDictionary.Remove(id);
                }
            }
        }

        public IRtspHttpClientInfo GetRtspHttpSession(string id)
        {
            // Returns null for a blank or unknown id. A found entry is the live object in the
            // table.
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }
            lock (m_ClientDictionary)
            {
                if (m_ClientDictionary.ContainsKey(id))
                {
                    return m_ClientDictionary[id];
                }
            }
            return null;
        }

        public void StartRtspHttpSession(string id, Stream initialRtspCommand)
        {
            RtspClientInfo clientInfo = null;
            lock (m_ClientDictionary)
            {
                if (m_ClientDictionary.ContainsKey(id))
                {
                    // The lookup happens under the lock, but StartRtspOverHttp is called after the
                    // lock is released, so the client lock is not held while the session handles
                    // the command.
                    clientInfo = m_ClientDictionary[id];
                }
            }
            // Nothing happens if the id was never created or has already been released.
            clientInfo?.ClientSession.StartRtspOverHttp(initialRtspCommand);
        }
        #endregion

        #region Internal_ Methods
        /// <summary>
        /// Generate an URL asked by DESCRIBE command and the SDP
        /// </summary>
        /// <param name="mediaSessionName">Name of the requested session</param>
        /// <param name="serverIpAddr">IPAddress of the client to put in the SDP</param>
        /// <param name="serverPort">Port to put in SDP</param>
        /// <returns>URL or null if the session doesn't exist</returns>
        internal string GenerateRtspUrl(string mediaSessionName, string serverIpAddr, int serverPort)
        {
			UriBuilder u = new UriBuilder("rtsp", serverIpAddr, serverPort) { Path = mediaSessionName };
            return u.ToString();
        }

        /// <summary>
        /// Process the Authentication
        /// </summary>
        /// <param name="cmdName">Name of the request</param>
        /// <param name="cSeq">Sequence number</param>
        /// <param name="authorization">Athentification string from REST command</param>
        /// <param name="response">Response string to send on error</param>
        /// <returns>true if ok, false otherwise</returns>
        internal bool ProcessAuthentication(string cmdName, string cSeq, string authorization, string clientAddress, out IonPrincipal currentPrincipal, out string response)
        {
            // Both outputs are reset first, so every return path leaves them defined.
            currentPrincipal = null;
            response = null;

            // An OPTIONS request without an Authorization header is answered without a login. This
            // lets clients discover the allowed commands before they authenticate.
            if (String.Equals(cmdName, "OPTIONS", StringComparison.OrdinalIgnoreCase) && String.IsNullOrEmpty(authorization))
            {
                currentPrincipal = Thread.CurrentPrincipal as IonPrincipal;
                return true;
            }

            // This works on a copy of the module list, so AuthenticationMode or AllowMD5 setters
            // running on other threads cannot change it during the loop.
            List<AuthModule> authModules = AuthModules;
            // Stays null unless the lock path or Authenticate fills it. CreateResponse then
            // receives it to shape the challenge.
            object[] parameters = null;
            // With mode None or an empty module list, the whole block is skipped and the request
            // succeeds with the principal the thread already carries.
            if (AuthenticationMode != AuthenticationMode.None && authModules.Count > 0)
            {
                bool isAuthorizationAttemp = false;
                object user = null;
                // A null header skips straight to the challenge below. It is not an authentication
                // attempt, so it never counts toward backoff or audit.
                if (authorization != null)
                {
                    isAuthorizationAttemp = true;
                    // The scheme name is the text before the first space, for example "Digest" in
                    // "Digest username=...". A header with no space gets 400 Bad Request instead
                    // of a challenge.
                    int index = authorization.IndexOf(' ');
                    // Without a space there is no scheme to match, so the reply is 400 rather than
                    // a 401 challenge.
                    if (index == -1)
                    {
                        response = string.Format(Constants.Rtsp.Commands.BadRequest.RespFmt, cSeq, RtspAllowedCommands);
                        return false;
                    }
                    // The scheme is lowercased before comparison, so "Digest" and "DIGEST" both
                    // match a module whose Name is the lowercase scheme.
                    string name = authorization.Substring(0, index).ToLower();
                    AuthModule authModule = null;
                    foreach (AuthModule item in authModules)
                    {
                        // A module matches only when its lowercase Name equals the scheme and it
                        // currently requires authentication. An unknown scheme leaves authModule
                        // null, and the code falls through to the challenge below.
                        if (item.Name != name || !item.AuthenticationRequired(null))
                        {
                            continue;
                        }
                        authModule = item;
                        break;
                    }
                    if (authModule != null)
                    {
                        // Decoded from the raw header, not from a verified identity, so a failed
                        // attempt can still be audited under the name the client sent.
                        string attemptedUserName = GetDigestUserName(authorization);
                        DateTime attemptTime = DateTime.UtcNow;
                        // Backoff uses the web server's tracker, so lock state for an address is
                        // kept there rather than in this service.
                        bool backoffEnabled = IsAuthenticationBackoffEnabled();
                        IAuthenticationBackoffTracker backoffTracker = backoffEnabled ? m_WebServer.AuthenticationBackoffTracker : null;
                        // The lock state is checked before Authenticate. While a client is locked,
                        // even correct credentials are rejected with a fresh challenge. Without an
                        // address the backoff check is skipped entirely.
                        if (backoffEnabled && !string.IsNullOrEmpty(clientAddress))
                        {
                            // UpdateLockState receives the attempt time and returns the address's
                            // state, which is acted on for Locked and Expired. Any other state
                            // continues to Authenticate.
                            AuthenticationBackoffState backoffState = backoffTracker.UpdateLockState(clientAddress, attemptTime);
                            if (backoffState == AuthenticationBackoffState.Locked)
                            {
                                // Passing false as the first parameter to CreateResponse builds
                                // the challenge for a locked client.
                                parameters = new object[] { false };
                                if (!String.IsNullOrEmpty(attemptedUserName))
                                {
                                    AuditLoginFailure(clientAddress, attemptedUserName);
                                }
                                // A locked client still receives a 401 with a challenge built by
                                // the matched module, and Authenticate is never called for it.
                                string[] lockedChallenges = authModule.CreateResponse(Realm, parameters);
                                response = CreateNotAuthorizedResponse(cSeq, lockedChallenges);
                                return false;
                            }
                            else if (backoffState == AuthenticationBackoffState.Expired)
                            {
                                // Expired is only logged. The attempt then continues to
                                // Authenticate like any other.
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RTSP authentication lock expired for client={0}.", clientAddress);
                            }
                        }
                        // A principal returned here means success. Anything else is a failure
                        // unless the out parameters say otherwise, as checked next.
                        user = authModule.Authenticate(clientAddress, authorization, Realm, cmdName, out parameters);
                        IPrincipal principal = user as IPrincipal;
                        if (principal != null)
                        {
                            // Setting the thread principal is how success reaches the caller,
                            // because the final lines read it back into currentPrincipal.
                            Thread.CurrentPrincipal = principal;
                            // The name is normalized the same way as the attempted name, so
                            // success and failure audits for one user share a name form.
                            string loginName = NormalizeDigestUserName(principal.Identity.Name);
                            AuditLogin(clientAddress, loginName);
                        }
                        else if (!(parameters != null && parameters.Length > 0 && parameters[0] is bool && (bool)parameters[0]))
                        {
                            // Failure audits need a decoded user name. A header without one is
                            // still counted toward backoff below.
                            if (!String.IsNullOrEmpty(attemptedUserName))
                            {
                                AuditLoginFailure(clientAddress, attemptedUserName);
                            }
                            // RecordFailure receives the attempt limit and delay from the web
                            // server settings, or 3 attempts and 180 seconds when no web server is
                            // registered. It returns true when this failure triggers the lock.
                            if (backoffEnabled && backoffTracker.RecordFailure(clientAddress, attemptTime, GetAuthenticationFailureAttempts(), TimeSpan.FromSeconds(GetAuthenticationDelayOnFailure())))
                            {
                                // Logged only on the failure that causes the lock, not on every
                                // failure made while locked.
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RTSP authentication locked for client={0}.", clientAddress);
                            }
                        }
                    }
                }
                // When no user was authenticated, the first module that requires authentication
                // supplies the 401 challenge. If none requires it, a 401 is still sent on an
                // explicit attempt, built from the first module.
                if (user == null)
                {
                    // Reached for a missing header, an unknown scheme or a failed login. Any
                    // parameters returned by Authenticate or set by the lock path go into the
                    // challenge.
                    foreach (AuthModule item in authModules)
                    {
                        if (item.AuthenticationRequired(null))
                        {
                            string[] challenges = item.CreateResponse(Realm, parameters);
                            response = CreateNotAuthorizedResponse(cSeq, challenges);
                            return false;
                        }
                    }
                    // With no module requiring authentication, a request without a header passes,
                    // but one that sent credentials still gets a 401.
                    if (isAuthorizationAttemp)
                    {
                        string[] challenges = authModules[0].CreateResponse(Realm, parameters);
                        response = CreateNotAuthorizedResponse(cSeq, challenges);
                        return false;
                    }
                }
            }

            // Success returns whatever principal is attached to the current thread. That is the
            // one just set, or whatever the thread already carried when authentication is off.
            currentPrincipal = Thread.CurrentPrincipal as IonPrincipal;
            return true;
        }

        /// <summary>
        /// For example, cSeq "3" with one challenge gives the status line, "CSeq: 3", one
        /// WWW-Authenticate line and a blank line, each ended by CRLF. Null or empty challenges are
        /// skipped.
        /// </summary>
        private static string CreateNotAuthorizedResponse(string cSeq, string[] challenges)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("RTSP/1.0 401 Unauthorized\r\nCSeq: ");
            sb.Append(cSeq);
            sb.Append("\r\n");
            bool addedChallenge = false;
            // A null array is treated the same as an array with no usable challenge text.
            if (challenges != null)
            {
                foreach (string item in challenges)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        sb.Append("WWW-Authenticate: ");
                        sb.Append(item);
                        sb.Append("\r\n");
                        addedChallenge = true;
                    }
                }
            }
            // An empty WWW-Authenticate header is still emitted when no challenge text exists, so
            // the 401 response always carries the header.
            if (!addedChallenge)
            {
                sb.Append("WWW-Authenticate: \r\n");
            }
            // The blank line ends the header block, as RTSP message framing requires, and no body
            // follows.
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// The user name is taken from the Digest header only for auditing. Any decode error yields
        /// null, and a null name suppresses the failure audit.
        /// </summary>
        private static string GetDigestUserName(string authorization)
        {
            try
            {
                // Decode reads the Digest parameters as UTF-8. A null token table gives a null
                // name through the null-conditional index.
                var responseTokens = DigestAuthenticationHelper.Decode(authorization, Encoding.UTF8);
                return NormalizeDigestUserName(responseTokens?["username"]);
            }
            catch (Exception)
            {
                // Catching every exception keeps a malformed header from breaking authentication.
                // Only the audit loses the name.
                return null;
            }
        }

        private static string NormalizeDigestUserName(string userName)
        {
            // Uses the Digest module's own normalization, so names in audit keys match the form
            // the module works with.
            return AccessControlDigestAuthenticationModule.NormalizeUserName(userName);
        }

        private bool IsAuthenticationBackoffEnabled()
        {
            // Backoff is active only when the web server is registered and its delay-on-failure
            // setting is on.
            return m_WebServer != null && m_WebServer.EnableAuthenticationDelayOnFailure;
        }

        private int GetAuthenticationFailureAttempts()
        {
            // Attempts allowed before the tracker locks an address. The value 3 applies only when
            // no web server is registered.
            return m_WebServer != null ? m_WebServer.AuthenticationFailureAttempts : 3;
        }

        private int GetAuthenticationDelayOnFailure()
        {
            // Lock duration in seconds, which the caller turns into a TimeSpan. The value 180,
            // three minutes, applies only when no web server is registered.
            return m_WebServer != null ? m_WebServer.AuthenticationDelayOnFailure : 180;
        }

        private void AuditLogin(string clientAddress, string userName)
        {
            // The entry text is "RTSP : " followed by the address and user name. It is written
            // only when ShouldAuditLogin allows this key.
            if (ShouldAuditLogin("login", clientAddress, userName))
            {
                ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.RTSPSERVICE, UserAccessAction.Login, string.Concat("RTSP : ", clientAddress, " user=", userName));
            }
        }

        private void AuditLoginFailure(string clientAddress, string userName)
        {
            // Same format as AuditLogin, but logged as LoginFailed and throttled under its own
            // key.
            if (ShouldAuditLogin("loginfailed", clientAddress, userName))
            {
                ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.RTSPSERVICE, UserAccessAction.LoginFailed, string.Concat("RTSP : ", clientAddress, " user=", userName));
            }
        }

        private bool ShouldAuditLogin(string action, string clientAddress, string userName)
        {
            // Audit keys combine action, client address and user name, so a successful login and a
            // failed login from the same client and user are throttled independently.
            string key = action + "|" + clientAddress + "|" + userName;
            // UTC is used so that local clock changes such as daylight saving do not move the
            // five-minute window.
            DateTime now = DateTime.UtcNow;
            lock (m_AuthAuditLock)
            {
                // Expired keys are collected first and removed afterwards, because a Dictionary
                // cannot be modified while it is being enumerated.
                List<string> expiredKeys = new List<string>();
                // Each call scans the whole table, at most AUTH_AUDIT_MAX_ENTRIES entries, to drop
                // keys older than the window.
                foreach (var item in m_AuthAuditTimes)
                {
                    if (now - item.Value > s_LoginAuditWindow)
                    {
                        expiredKeys.Add(item.Key);
                    }
                }
                foreach (string expiredKey in expiredKeys)
                {
                    m_AuthAuditTimes.Remove(expiredKey);
                }

                // An audit entry is written only if this key was not seen within the last five
                // minutes. The timestamp is refreshed on every attempt, so a client retrying at
                // least once every five minutes stays silent after its first entry.
                bool shouldAudit = !m_AuthAuditTimes.TryGetValue(key, out DateTime lastAuditTime) || now - lastAuditTime > s_LoginAuditWindow;
                m_AuthAuditTimes[key] = now;

                // This caps the audit table at AUTH_AUDIT_MAX_ENTRIES by evicting the oldest
                // timestamps first. With 257 keys inside the window, the one with the earliest
                // time is dropped. That key's next attempt is then audited again.
                while (m_AuthAuditTimes.Count > AUTH_AUDIT_MAX_ENTRIES)
                {
                    // Each pass scans for the smallest timestamp. Only one key is added per call,
                    // so at most one eviction runs.
                    string oldestKey = null;
                    DateTime oldestTime = DateTime.MaxValue;
                    foreach (var item in m_AuthAuditTimes)
                    {
                        if (item.Value < oldestTime)
                        {
                            oldestKey = item.Key;
                            oldestTime = item.Value;
                        }
                    }
                    m_AuthAuditTimes.Remove(oldestKey);
                }

                return shouldAudit;
            }
        }

        /// <summary>
        /// Generate a session Id
        /// </summary>
        /// <returns>Session Id</returns>
        internal string GenerateSessionId()
        {
            // This builds two 4-byte random draws, each formatted as two uppercase hex digits per
            // byte, giving a 16-character session id such as "3FA01C7B9E22D405".
            byte[] buffer = new byte[4];
            // The same four-byte buffer is refilled for the second draw, so each id carries 64
            // random bits from the shared cryptographic generator.
            StringBuilder stringBuilder = new StringBuilder();
            m_SessionIdentifierGenerator.GetBytes(buffer);
            foreach (byte value in buffer)
            {
                // Each byte becomes two uppercase hex digits. For example, 0x3F becomes "3F" and
                // 0x05 becomes "05".
                stringBuilder.AppendFormat("{0:X2}", value);
            }

            m_SessionIdentifierGenerator.GetBytes(buffer);
            foreach (byte value in buffer)
            {
                stringBuilder.AppendFormat("{0:X2}", value);
            }
            return stringBuilder.ToString();
        }
        #endregion

        #region Private_Methods
        /// <summary>
        /// Reconciles the session table with the instances one service reports. Sessions of that
        /// service's type whose instance vanished are removed together with their clients, and
        /// instances without a session get one. An unrecognized service name leaves videoTag empty,
        /// so nothing is removed or created.
        /// </summary>
        private void UpdateMediaSession(string serviceName)
        {
            IService instance = m_SvcMgr.GetService(serviceName);
            string videoTag = string.Empty;
            int streamCount = 0;
            // The tag is both the argument to GetInstanceNames and the prefix that marks a session
            // key as belonging to this service.
            if ("VideoInputManagerService" == serviceName)
            {
                videoTag = "videoinput";
            }
            else if ("AudioInputManagerService" == serviceName)
            {
                videoTag = "audioinput";
            }
            else if ("VideoPlaybackService" == serviceName)
            {
                videoTag = "videoplayback";
            }
            else if ("MetadataService" == serviceName)
            {
				videoTag = "metadata";
                // Metadata has no instance names. A stream count of 1 is set only in case
                // GetInstanceNames returns null; otherwise the returned array length replaces it.
                streamCount = 1;
            }
            else if ("AudioOutputManagerService" == serviceName)
            {
                videoTag = "audiooutput";
            }

            // An unregistered service makes the whole reconciliation a no-op.
            if (instance != null)
            {
                string[] streams = instance.GetInstanceNames(videoTag);
                if (streams != null)
                {
                    streamCount = streams.Length;
                }
                else
                {
                    // When GetInstanceNames returns null, streams becomes an array of streamCount
                    // null entries: none for most services and one for metadata, which drives a
                    // single creation pass below.
                    streams = new string[streamCount];
                }

                // Media session lock first, then client lock, the same order every other two-lock
                // path here uses.
                lock (m_MediaSessionDictionary)
                {
                    lock (m_ClientDictionary)
                    {
                        // Remove the MediaSession that are not anymore present
                        foreach (string key in new List<string>(m_MediaSessionDictionary.Keys))
                        {
                            bool found = false;

                            // Session names such as "/videoinput_1.0/..." are split on '/' and
                            // '.', and the first part is compared against instance names. The
                            // prefix before '_' then decides whether this service owns the
                            // session.
                            string[] instanceNames = key.Split("/.".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // A key made only of separators splits to nothing and is left
                            // untouched.
                            if (instanceNames.Length > 0)
                            {
                                for (int i = 0; i < streamCount; i++)
                                {
                                    if (0 == string.Compare(streams[i], instanceNames[0]))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                // For example, first part "videoinput_1" gives type "videoinput",
                                // so an AudioInputManagerService update can never remove a video
                                // session.
                                string type = instanceNames[0].Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
                                // Sessions of other types are left alone even when their first
                                // part matches no reported instance.
                                if (!found && videoTag == type)
                                {
                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media instance {0} not present anymore, removing uri {1}.", key, instanceNames[0]);
                                    // The session is taken out of the table before its clients
                                    // close, and it is disposed only after they are gone.
                                    MediaSession mediaSession = m_MediaSessionDictionary[key];
                                    m_MediaSessionDictionary.Remove(key);

                                    List<string> clientToRemove = new List<string>();
                                    // Find associated clients
                                    foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                                    {
                                        // HaveUri matches clients on the removed URI key, whatever
                                        // transport they use.
                                        if (ci.Value.ClientSession.HaveUri(key))
                                        {
                                            // Close that client because their Uri doesn't exist anymore.
                                            ci.Value.ClientSession.Shutdown();
                                            ci.Value.Dispose();
                                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media uri {0} removed. Closing client {1}.", key, ci.Value.ClientSession.RemoteEndpoint);
                                            clientToRemove.Add(ci.Key);
                                        }
                                    }
                                    // Remove all client
                                    foreach (string Item in clientToRemove)
                                    {
                                        m_ClientDictionary.Remove(Item);
                                    }
                                    mediaSession.Dispose();
                                }
                            }
                        }

                        // Add the missing
                        for (int i = 0; i < streamCount; i++)
                        {
                            // For each reported instance, the loop looks for any session whose
                            // name begins with it.
                            bool found = false;
                            foreach (KeyValuePair<string, MediaSession> NameMediaSessionKvp in m_MediaSessionDictionary)
                            {
                                // Matching uses the first part of each session's Name, not its
                                // key. A new instance gets sessions only if no session name starts
                                // with it.
                                string[] nameMediaSession = NameMediaSessionKvp.Value.Name.Split
                                ("/.".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (nameMediaSession.Length > 0 && 0 == string.Compare(streams[i], nameMediaSession[0]))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                if ("VideoInputManagerService" == serviceName)
                                {
                                    IVideoInput videoInput = (instance as IVideoInputManager).GetVideoInput(streams[i]);
                                    // Disabled or unknown video inputs are skipped and get no
                                    // session on this pass.
                                    if (videoInput != null && videoInput.Enabled)
                                    {
                                        CreateVideoMediaSession(videoInput);
                                    }
                                }
                                else if ("AudioInputManagerService" == serviceName)
                                {
                                    IAudioInput audioInput = (instance as IAudioInputManager).GetAudioInput(streams[i]);
                                    // Audio inputs need to be present and enabled, as video inputs
                                    // do.
                                    if (audioInput != null && audioInput.Enabled)
                                    {
                                        CreateAudioMediaSession(audioInput);
                                    }
                                }
                                else if ("AudioOutputManagerService" == serviceName)
                                {
                                    IAudioOutput audioOutput = (instance as IAudioOutputManager).GetAudioOutput(streams[i]);
                                    if (audioOutput != null && audioOutput.Enabled)
                                    {
                                        CreateAudiauOutMediaSession(audioOutput);
                                    }
                                }
                                else if ("VideoPlaybackService" == serviceName)
                                {
                                    IVideoPlaybackInput videoPlayback = (instance as IVideoPlaybackService).GetVideoPlaybackInput(streams[i]);
                                    // Playback inputs have no enabled check, so any input the
                                    // service returns gets a session.
                                    if (videoPlayback != null)
                                    {
                                        CreatePlaybackMediaSession(videoPlayback);
                                    }
                                }
                                else if ("MetadataService" == serviceName)
                                {
                                    IMetadataService metadataService = instance as IMetadataService;
                                    // For metadata the service itself is the instance, and a
                                    // disabled service creates nothing.
                                    if (metadataService != null && metadataService.Enabled)
                                    {
                                        CreateMetadataMediaSession(metadataService);
                                    }
                                }
                                // A change of audio input or output instances rebuilds the audio
                                // subsessions of every enabled video input. Clients on any video
                                // input whose subsessions were removed are closed.
                                if ("AudioInputManagerService" == serviceName || "AudioOutputManagerService" == serviceName)
                                {
                                    // The video input manager is fetched again each time this
                                    // block runs.
                                    IVideoInputManager videoInputMgr = (IVideoInputManager)m_SvcMgr.GetService("VideoInputManagerService");
                                    if (videoInputMgr != null)
                                    {
                                        List<string> streamsName = videoInputMgr.VideoInputNameList;
                                        // With no video inputs listed there is nothing to rebuild.
                                        if (streamsName.Count > 0)
                                        {
                                            foreach (string streamName in streamsName)
                                            {
                                                // A new close list is made for each video input, so
                                                // clients are closed only for inputs whose audio
                                                // subsessions changed.
                                                Dictionary<string, RtspClientInfo> CloseClientList = new Dictionary<string, RtspClientInfo>();
                                                IVideoInput videoInput = videoInputMgr.GetVideoInput(streamName);
                                                if (videoInput != null && videoInput.Enabled)
                                                {
                                                    bool resetClients = false;
                                                    UpdateVideoMediaSession(videoInput, ref resetClients);
                                                    // HaveMediaStream matches any client streaming from
                                                    // this video input, even one that was not using the
                                                    // removed audio.
                                                    if (resetClients)
                                                    {
                                                        foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                                                        {
                                                            if (ci.Value.ClientSession.HaveMediaStream(videoInput))
                                                            {
                                                                CloseClientList[ci.Key] = ci.Value;
                                                            }
                                                        }
                                                    }
                                                    // Closing runs over the separate list, so removing
                                                    // entries from the client table here does not
                                                    // disturb an enumeration.
                                                    foreach (KeyValuePair<string, RtspClientInfo> ci in CloseClientList)
                                                    {
                                                        ci.Value.ClientSession.Shutdown();
                                                        ci.Value.Dispose();
                                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media assocation changed. Closing client {0}.", ci.Value.ClientSession.RemoteEndpoint);
                                                        m_ClientDictionary.Remove(ci.Key);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a user live session from the names of its audio source, audio output and video encoder.
        /// </summary>
        /// <param name="uri">Uri of the session.</param>
        /// <param name="audioSrcName">Name of the audio input.</param>
        /// <param name="audioOutName">Name of the audio output.</param>
        /// <param name="videoEncName">Name of the video source.</param>
        /// <param name="metadata">Whether metadata is added to the session.</param>
        public void CreateUserMediaSession(string uri, string audioSrcName, string audioOutName, string videoEncName, bool metadata)
        {
            // The managers are fetched on first use and cached in fields shared with
            // RequestMediaStream and the other session builders.
            if (m_AudioInputManager == null)
                m_AudioInputManager = m_SvcMgr.GetService("AudioInputManagerService") as IAudioInputManager;
            if (m_AudioOutputManager == null)
                m_AudioOutputManager = m_SvcMgr.GetService("AudioOutputManagerService") as IAudioOutputManager;
            if (m_VideoInputManager == null)
                m_VideoInputManager = m_SvcMgr.GetService("VideoInputManagerService") as IVideoInputManager;
            if (m_MetadataService == null)
                m_MetadataService = m_SvcMgr.GetService("MetadataService") as IMetadataService;

            // Metadata is attached only when the caller asks for it and the metadata service is
            // registered.
            IMetadataService ms = metadata == true ? m_MetadataService : null;

            IAudioSource audioSrc = null;
            if (m_AudioInputManager != null && !String.IsNullOrEmpty(audioSrcName))
            {
                // The first audio source of the named input is used. An unknown input name makes
                // GetAudioInput return null, and this line then throws.
                audioSrc = m_AudioInputManager.GetAudioInput(audioSrcName).AudioSourceList.FirstOrDefault();
            }

            IAudioOutput ao = null;
            if (m_AudioOutputManager != null && !String.IsNullOrEmpty(audioOutName))
            {
				// Only the part before the first '.' is used as the audio output instance name.
				ao = m_AudioOutputManager.GetAudioOutput(audioOutName.Split(new[] { '.' }).FirstOrDefault());
            }

            IVideoSource vs = null;
            // The same name is used both to look up the video input and to pick its source by
            // ComponentName. If no source matches, the session gets no video.
            if (m_VideoInputManager != null && !String.IsNullOrEmpty(videoEncName))
            {
                var vi = m_VideoInputManager.GetVideoInput(videoEncName);
                if (vi != null)
                {
                    vs = vi.VideoSourceList.Where(vSrc => vSrc.ComponentName == videoEncName).FirstOrDefault();
                }
            }

            // Any part that resolved to null is left out of the session.
            CreateUserMediaSession(uri, audioSrc, ao, vs, ms);
        }

        /// <summary>
        /// This method removes a user live session.
        /// </summary>
        /// <param name="uri">IAudioOutput.Path for audio output.</param>
        public void RemoveUserMediaSession(string uri)
        {
            lock (m_MediaSessionDictionary)
            {
                lock (m_ClientDictionary)
                {
                    // An unknown URI does nothing, which lets CreateUserMediaSession call this
                    // method unconditionally before it builds a replacement.
                    if (m_MediaSessionDictionary.ContainsKey(uri) == true)
                    {
                        List<string> clientToRemove = new List<string>();
                        // Find associated clients
                        foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                        {
                            if (ci.Value.ClientSession.HaveUri(uri))
                            {
                                // Close that client because their Uri doesn't exist anymore.
                                ci.Value.ClientSession.Shutdown();
                                ci.Value.Dispose();
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media uri {0} removed. Closing client {1}.", uri, ci.Value.ClientSession.RemoteEndpoint);
                                clientToRemove.Add(ci.Key);
                            }
                        }
                        // Remove all client
                        foreach (string Item in clientToRemove)
                        {
                            m_ClientDictionary.Remove(Item);
                        }
                        // Disposed only after its clients are closed, then dropped from the table.
                        m_MediaSessionDictionary[uri].Dispose();
                        m_MediaSessionDictionary.Remove(uri);
                    }
                }
            }
        }

        /// <summary>
        /// This method is used by audiooutput, used for sending PCM messages (audio back channel).
        /// This method create a new live session.
        /// </summary>
        /// <param name="uri">IAudioOutput.Path for audio output.</param>
        /// <param name="audioSrc">IAudioSource instance for audio out.</param>
        /// <param name="ao">IAudioOutput instance for audio out.</param>
        /// <param name="vs">IVideoSource instance for video out.</param>
        /// <param name="metadata">IMetadataService instance for metadata</param>
        private void CreateUserMediaSession(string uri, IAudioSource audioSrc, IAudioOutput ao, IVideoSource vs, IMetadataService metadata)
        {
            // Builds a session under a caller-chosen URI from already resolved parts, after
            // removing any session stored under that URI.
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            string description = "RTSP User Session";

            // remove possible media session which precedently use created with the same uri
            RemoveUserMediaSession(uri);

            // The session is built outside any lock and becomes visible only when it is stored at
            // the end of this method.
            MediaSession mediaSession = new MediaSession(uri, description, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added User media session <{0}>.", mediaSession.Name);

            if (vs != null)
            {
                Ion.Services.Media.Common.VideoSourceType Type = vs.VideoSourceType;
                // VideoSourceType values other than these three add no video subsession, and
                // nothing is logged for them.
                switch (Type)
                {
                    case Ion.Services.Media.Common.VideoSourceType.h265:
                        {
                            MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgH265MediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                            if (mediaSubsession != null)
                            {
                                mediaSession.AddSubsession(mediaSubsession);

                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added h265 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add h265 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                        }
                        break;

                    case Ion.Services.Media.Common.VideoSourceType.h264:
                        {
                            MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgH264MediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                            if (mediaSubsession != null)
                            {
                                mediaSession.AddSubsession(mediaSubsession);

                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added h264 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add h264 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                        }
                        break;

                    case Ion.Services.Media.Common.VideoSourceType.mjpeg:
                        {
                            MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgMjpegMediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                            if (mediaSubsession != null)
                            {
                                mediaSession.AddSubsession(mediaSubsession);

                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added mjpeg media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add mjpeg media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                            }
                        }
                        break;
                }
            }

            if (audioSrc != null)
            {
                MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgAudioMediaSubsession", mediaSession, audioSrc, m_RequestStreamDelegate);
                // If the audio subsession is already registered, the duplicate is not added and
                // this is logged as a failure.
                if (mediaSubsession != null && !mediaSession.IsSubsessionRegistered(mediaSubsession))
                {
                    mediaSession.AddSubsession(mediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added audio media subsession <{0}> to <{1}>.", audioSrc.ToString(), mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add audio media subsession <{0}> to <{1}>.", audioSrc.ToString(), mediaSession.Name);
                }
            }

            // The audio output subsession is added without the duplicate check used for the audio
            // source above.
            if (ao != null)
            {
                MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.AudioOutputMediaSubsession", mediaSession, ao, m_RequestStreamDelegate);
                if (mediaSubsession != null)
                {
                    mediaSession.AddSubsession(mediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added audio output media subsession <{0}> to <{1}>.", ao.FullName, mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add audio output media subsession <{0}> to <{1}>.", ao.FullName, mediaSession.Name);
                }
            }

            if (metadata != null)
            {
                // User sessions get a metadata subsession built from the same arguments that
                // CreateMetadataMediaSession uses.
                MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.MetaMediaSubsession", mediaSession, MetadataProvider.All, m_RequestStreamDelegate);
                if (mediaSubsession != null)
                {
                    mediaSession.AddSubsession(mediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateUserMediaSession: Added meta media subsession <{0}> to <{1}>.", metadata.ToString(), mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateUserMediaSession: Cannot add meta media subsession <{0}> to <{1}>.", metadata.ToString(), mediaSession.Name);
                }
            }

            // Indexer assignment stores the session under its Name, replacing any entry already
            // under that key.
            lock (m_MediaSessionDictionary)
            {
                m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
            }
        }

        private void CreateAudiauOutMediaSession(IAudioOutput ao)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            string description = "RTSP Session with audiobackchannel";
            MediaSession mediaSession = new MediaSession(ao, ao.Uri, description, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added audio output media session <{0}>.", mediaSession.Name);

            MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.AudioOutputMediaSubsession", mediaSession, ao, m_RequestStreamDelegate);
            if (mediaSubsession != null)
            {
                mediaSession.AddSubsession(mediaSubsession);

                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateAudiauOutMediaSession: Added audio output media subsession <{0}> to <{1}>.", "audio output", mediaSession.Name);
            }
            else
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateAudiauOutMediaSession: Cannot add audio output media subsession <{0}> to <{1}>.", "audio output", mediaSession.Name);
            }

            // The session is stored even if its subsession could not be created, in which case it
            // has no subsessions.
            lock (m_MediaSessionDictionary)
            {
                m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
            }
        }

        /// <summary>
        /// Builds one session for a video input. With a source, the session carries that source's
        /// video subsession plus metadata and associated audio. With no source, it is a
        /// metadata-only session. With neither, nothing is created.
        /// </summary>
        private void CreateVideoMediaSession(IVideoInput vi, IVideoSource vs, IMetadataService metadata)
        {
            string videoStreamName;
            string streamName;
            IAudioInputManager aim = null;
            IAudioOutputManager aom = null;
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            // A source takes precedence: when vs is set, the session is named after its URI, and
            // metadata only adds a subsession.
            if (vs != null)
            {
                streamName = vs.Uri;
                videoStreamName = vs.Uri;
            }
            else if (metadata != null)
            {
                // A disabled metadata service returns before any session is built in the
                // metadata-only case.
                if (metadata.Enabled == false)
                {
                    return;
                }
                // The key is "/" plus the input's component name plus the path the metadata
                // service returns.
                streamName = "/" + vi.ComponentName + metadata.GetMetadataRtspStreamingUriPath();
                videoStreamName = streamName;
            }
            else
            {
                return;
            }

            MediaSession mediaSession = new MediaSession(vi, videoStreamName, streamName, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added video media session <{0}>.", mediaSession.Name);

            // Video source types other than h265, h264 and mjpeg leave the session without a video
            // subsession, though metadata can still be added below.
            if (vs != null && vs.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h265)
            {
                MediaSubsession h265MediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgH265MediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                if (h265MediaSubsession != null)
                {
                    mediaSession.AddSubsession(h265MediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added h265 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add h265 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
            }
            else if (vs != null && vs.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h264)
            {
                MediaSubsession h264MediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgH264MediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                if (h264MediaSubsession != null)
                {
                    mediaSession.AddSubsession(h264MediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added h264 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add h264 media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
            }
            else if (vs != null && vs.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg)
            {
                MediaSubsession mjpegMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgMjpegMediaSubsession", mediaSession, vs, m_RequestStreamDelegate);
                if (mjpegMediaSubsession != null)
                {
                    mediaSession.AddSubsession(mjpegMediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added mjpeg media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add mjpeg media subsession <{0}> to <{1}>.", vs.ToString(), mediaSession.Name);
                }
            }

            if (metadata != null)
            {
                // This metadata subsession receives the input's component name in addition to the
                // arguments used elsewhere, tying it to this video input.
                MediaSubsession metaMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.MetaMediaSubsession", mediaSession, MetadataProvider.All, vi.ComponentName, m_RequestStreamDelegate);
                if (metaMediaSubsession != null)
                {
                    mediaSession.AddSubsession(metaMediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
                }
            }

            // Audio associations are attached only when at least one video or metadata subsession
            // exists. A disabled audio setting leaves the association list empty.
            if (mediaSession.SubsessionList.Count > 0)
            {
                // Starts as an empty array, so the loop below runs zero times when audio is
                // disabled.
                string[] strMediaAssoc = new string[0];

                if (m_AudioEnabled == true)
                {
                    // MediaAssociation is a comma-separated, case-insensitive list, for example
                    // "audioinput_1,audiooutput_1". Empty entries are dropped.
                    strMediaAssoc = vi.MediaAssociation.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                }

                if (strMediaAssoc != null)
                {
                    for (int i = 0; i < strMediaAssoc.Length; i++)
                    {
                        string strAssoc = strMediaAssoc[i];
                        // IndexOf finds the prefix anywhere in the entry, and entries with neither
                        // prefix are ignored.
                        if (strAssoc.IndexOf("audioinput_") != -1)
                        {
                            if (aim == null)
                            {
                                // Audio managers are fetched only when an association needs them,
                                // then reused for the remaining entries.
                                aim = m_SvcMgr.GetService("AudioInputManagerService") as IAudioInputManager;
                            }

                            if (aim != null)
                            {
                                // The lowercased association entry is used as the instance name
                                // for the lookup.
                                IAudioInput audioInput = aim.GetAudioInput(strAssoc);
                                if (audioInput != null && audioInput.Enabled == true)
                                {
                                    // Only the first audio source of an associated input is
                                    // streamed.
                                    IAudioSource audioSource = audioInput.AudioSourceList[0];
                                    MediaSubsession audioMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgAudioMediaSubsession", mediaSession, audioSource, m_RequestStreamDelegate); if (audioMediaSubsession != null)
                                    {
                                        mediaSession.AddSubsession(audioMediaSubsession);

                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added audio media subsession <{0}> to <{1}>.", audioSource.ToString(), mediaSession.Name);
                                    }
                                    else
                                    {
                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add audio media subsession <{0}> to <{1}>.", audioSource.ToString(), mediaSession.Name);
                                    }
                                }
                            }
                        }
                        else if (strAssoc.IndexOf("audiooutput_") != -1)
                        {
                            if (aom == null)
                            {
                                aom = m_SvcMgr.GetService("AudioOutputManagerService") as IAudioOutputManager;
                            }

                            if (aom != null)
                            {
                                // A missing or disabled output contributes nothing and logs
                                // nothing.
                                IAudioOutput audioOutput = aom.GetAudioOutput(strAssoc);

                                if (audioOutput != null && audioOutput.Enabled == true)
                                {
                                    MediaSubsession audioOutputMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.AudioOutputMediaSubsession", mediaSession, audioOutput, m_RequestStreamDelegate);
                                    if (audioOutputMediaSubsession != null)
                                    {
                                        mediaSession.AddSubsession(audioOutputMediaSubsession);

                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added audio output media subsession <{0}> to <{1}>.", audioOutput.ToString(), mediaSession.Name);
                                    }
                                    else
                                    {
                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add audio output media subsession <{0}> to <{1}>.", audioOutput.ToString(), mediaSession.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            lock (m_MediaSessionDictionary)
            {
                m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
            }
        }

        private void CreateVideoMediaSession(IVideoInput vi)
        {
            // Fetched once and passed to every call below, so each source session can carry
            // metadata.
            if (m_MetadataService == null)
                m_MetadataService = m_SvcMgr.GetService("MetadataService") as IMetadataService;

            // This creates one session per video source, followed by one metadata-only session for
            // the input. That last session is skipped when metadata is disabled or the metadata
            // service is absent.
            for (int i = 0; i < vi.Base.VideoSourceList.Count; i++)
            {
                CreateVideoMediaSession(vi, vi.Base.VideoSourceList[i], m_MetadataService);
            }

            // The final call with a null source creates the metadata-only session for the input.
            CreateVideoMediaSession(vi, null, m_MetadataService);
        }

        /// <summary>
        /// Creates one session per audio source of the input. A failed subsession still leaves its
        /// session stored.
        /// </summary>
        private void CreateAudioMediaSession(IAudioInput ai)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            foreach (IAudioSource source in ai.AudioSourceList)
            {
                string streamName = source.Uri;
                // The source URI serves as both the session name and the stream name.
                MediaSession mediaSession = new MediaSession(ai, source.Uri, streamName, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added audio media session <{0}>.", mediaSession.Name);

                MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgAudioMediaSubsession", mediaSession, source, m_RequestStreamDelegate);
                if (mediaSubsession != null)
                {
                    mediaSession.AddSubsession(mediaSubsession);

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateVideoMediaSession: Added audio media subsession <{0}> to <{1}>.", source.ToString(), streamName);
                }
                else
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateVideoMediaSession: Cannot add audio media subsession <{0}> to <{1}>.", source.ToString(), streamName);
                }

                // Each session is stored as soon as it is built, taking the lock once per source.
                lock (m_MediaSessionDictionary)
                {
                    m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
                }
            }
        }

        /// <summary>
        /// The session carries a video playback subsession on track 1 and an audio one on track 2,
        /// and both share one PlaybackMediaSubsessionManager.
        /// </summary>
        private void CreatePlaybackMediaSession(IVideoPlaybackInput vpi)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            string streamName = vpi.Uri;
            MediaSession mediaSession = new MediaSession(vpi, vpi.Uri, streamName, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added playback media session <{0}>.", mediaSession.Name);
            // Playback sessions are marked dynamic, so further subsessions can be built on SETUP
            // through CreateDynamicMediaSubSession.
            mediaSession.IsMediaSubSessionDynamic = true;

            // One manager serves both tracks built here. CreateDynamicMediaSubSession builds its
            // own manager when it adds tracks later.
            PlaybackMediaSubsessionManager subSessionMgr = new PlaybackMediaSubsessionManager(vpi);

            MediaSubsession mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.VideoPlaybackMediaSubsession", subSessionMgr, mediaSession, m_RequestStreamDelegate);
            if (mediaSubsession != null)
            {
                mediaSession.AddSubsession(mediaSubsession);
                // Track 1 is the same number CreateDynamicMediaSubSession gives the video playback
                // track.
                mediaSubsession.SetTrackId(1);

                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreatePlaybackMediaSession: Added video playback media subsession <{0}> to <{1}>.", "videoPlayback", mediaSession.Description);
            }
            else
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreatePlaybackMediaSession: Cannot add video playback media subsession <{0}> to <{1}>.", "videoPlayback", mediaSession.Description);
            }

            // The variable is reused for the audio track, and the video subsession is already in
            // the session by then.
            mediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.AudioPlaybackMediaSubsession", subSessionMgr, mediaSession, m_RequestStreamDelegate);
            if (mediaSubsession != null)
            {
                mediaSession.AddSubsession(mediaSubsession);
                // Track 2 matches the audio track number used by CreateDynamicMediaSubSession.
                mediaSubsession.SetTrackId(2);

                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreatePlaybackMediaSession: Added audio playback media subsession <{0}> to <{1}>.", "audioPlayback", mediaSession.Description);
            }
            else
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreatePlaybackMediaSession: Cannot add audio playback media subsession <{0}> to <{1}>.", "audioPlayback", mediaSession.Description);
            }

            lock (m_MediaSessionDictionary)
            {
                m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
            }
        }

        private void CreateMetadataMediaSession(IMetadataService metadataService)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            // The path for all providers serves as both the name and the stream name of the
            // session.
            string path = metadataService.GetMetadataRtspStreamingUriPath(MetadataProvider.All);
            MediaSession mediaSession = new MediaSession(metadataService, path, path, SystemServiceInst.StreamingMtu, SystemServiceInst.AddSpsPpsRtpMarker);
            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Added metadata media session <{0}>.", mediaSession.Name);

            // Marked dynamic, so CreateDynamicMediaSubSession can add further meta subsessions on
            // SETUP.
            mediaSession.IsMediaSubSessionDynamic = true;

            MediaSubsession metaMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.MetaMediaSubsession", mediaSession, MetadataProvider.All, m_RequestStreamDelegate);
            if (metaMediaSubsession != null)
            {
                mediaSession.AddSubsession(metaMediaSubsession);

                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::CreateMetadataMediaSession: Added meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
            }
            else
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::CreateMetadataMediaSession: Cannot add meta media subsession <{0}> to <{1}>.", "metadata", mediaSession.Description);
            }

            lock (m_MediaSessionDictionary)
            {
                m_MediaSessionDictionary[mediaSession.Name] = mediaSession;
            }
        }

        /// <summary>
        /// For each source session of the input, this drops audio subsessions whose input or output
        /// is disabled or no longer listed in MediaAssociation, then adds associated enabled ones
        /// not yet registered. resetClients reports whether anything was dropped. Sessions not
        /// keyed by a source URI, such as the metadata-only one, are not touched.
        /// </summary>
        private void UpdateVideoMediaSession(IVideoInput vi, ref bool resetClients)
        {
            MediaSession mediaSession = null;

            // Cleared at entry, so callers see true only if this call removed something.
            resetClients = false;

            List<MediaSubsession> subsessionsToRemove = new List<MediaSubsession>();

            // With audio disabled this stays empty. Every audio subsession then fails the
            // association check below and is removed, and none is added.
            string[] strMediaAssoc = new string[0];
            IAudioInputManager aim = null;
            IAudioOutputManager aom = null;
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            if (m_AudioEnabled == true)
            {
                strMediaAssoc = vi.MediaAssociation.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            }

            // The media session lock is taken per source. Callers that already hold it re-enter it
            // on the same thread.
            foreach (IVideoSource vs in vi.Base.VideoSourceList)
            {
                lock (m_MediaSessionDictionary)
                {
                    // Sources without a session are skipped. The session is looked up by the
                    // source URI.
                    if (m_MediaSessionDictionary.TryGetValue(vs.Uri, out mediaSession))
                    {
                        if (mediaSession.SubsessionList.Count > 0)
                        {
                            // The removal list is reused across sources, so it is cleared for each
                            // session.
                            subsessionsToRemove.Clear();
                            foreach (MediaSubsession msItem in mediaSession.SubsessionList)
                            {
                                // The first subsession is treated as the video one and is never
                                // removed by association checks.
                                if (msItem != mediaSession.SubsessionList[0]) // don't look at video media subsessions
                                {
                                    // Only audio input and audio output subsessions are checked,
                                    // and any other kind always stays.
                                    if ((msItem.AudioSource != null || msItem.AudioOutput != null) && strMediaAssoc != null)
                                    {
                                        // Make media assoc easier to find
                                        Dictionary<string, string> mediaAssoc = new Dictionary<string, string>();
                                        foreach (string s in strMediaAssoc)
                                        {
                                            // Associations without a ":" index get ":0" appended,
                                            // so "audioinput_1" matches an input whose name ends
                                            // in ":0".
                                            if (!s.Contains(":"))
                                            {
                                                string withId = s + ":0";
                                                mediaAssoc[withId] = withId;
                                            }
                                            else
                                            {
                                                mediaAssoc[s] = s;
                                            }
                                        }

                                        // An audio input subsession goes if its input is disabled
                                        // or its lowercased name is not a key. For example,
                                        // association "audioinput_1" becomes "audioinput_1:0" and
                                        // keeps an input whose name reads audioinput_1:0.
                                        if (msItem.AudioSource != null)
                                        {
                                            if (
                                                !msItem.AudioSource.ReferencedAudioInput().Enabled ||
                                                !mediaAssoc.ContainsKey(msItem.AudioSource.ReferencedAudioInput().ToString().ToLower())
                                            )
                                            {
                                                subsessionsToRemove.Add(msItem);
                                            }
                                        }
                                        // Output subsessions are matched on the output's own
                                        // lowercased ToString text, with the same ':0' rule.
                                        if (msItem.AudioOutput != null)
                                        {
                                            if (
                                                !msItem.AudioOutput.Enabled ||
                                                !mediaAssoc.ContainsKey(msItem.AudioOutput.ToString().ToLower())
                                            )
                                            {
                                                subsessionsToRemove.Add(msItem);
                                            }
                                        }
                                    }
                                }
                            }

                            foreach (MediaSubsession item in subsessionsToRemove)
                            {
                                // Any removed audio subsession sets resetClients, so callers close
                                // clients still streaming from this video input.
                                resetClients = true;
                                mediaSession.RemoveSubsession(item);
                                // A removed subsession has either an audio source or an audio
                                // output, because only those are collected above.
                                string audsrc = item.AudioSource != null ? item.AudioSource.ToString() : item.AudioOutput.ToString();
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Removed media subsession <{0}> from <{1}>.", audsrc, mediaSession.Name);
                            }

                            // Additions use the raw association entries, without the ':0' suffix,
                            // as instance names.
                            if (strMediaAssoc != null)
                            {
                                foreach (string strAssoc in strMediaAssoc)
                                {
                                    if (strAssoc.IndexOf("audioinput_") != -1)
                                    {
                                        if (aim == null)
                                        {
                                            aim = m_SvcMgr.GetService("AudioInputManagerService") as IAudioInputManager;
                                        }

                                        if (aim != null)
                                        {
                                            IAudioInput audioInput = aim.GetAudioInput(strAssoc);
                                            if (audioInput != null && audioInput.Enabled == true)
                                            {
                                                IAudioSource audioSource = audioInput.AudioSourceList[0];
                                                // A new instance is always created.
                                                // IsSubsessionRegistered decides whether it is
                                                // added, and one that is not added is dropped.
                                                MediaSubsession audioMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ",Ion.Services.Media.Rtsp.MgAudioMediaSubsession", mediaSession, audioSource, m_RequestStreamDelegate);
                                                if (audioMediaSubsession == null)
                                                {
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::UpdateVideoMediaSession: Cannot create audio input media subsession <{0}> for <{1}>.", audioSource.ToString(), mediaSession.Name);
                                                }
                                                else if (!mediaSession.IsSubsessionRegistered(audioMediaSubsession))
                                                {
                                                    mediaSession.AddSubsession(audioMediaSubsession);
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::UpdateVideoMediaSession: Audio input media subsession <{0}> added to <{1}>.", audioSource.ToString(), mediaSession.Name);
                                                }
                                                else
                                                {
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::UpdateVideoMediaSession: Audio input media subsession <{0}> is already added to <{1}>.", audioSource.ToString(), mediaSession.Name);
                                                }
                                            }
                                        }
                                    }
                                    else if (strAssoc.IndexOf("audiooutput_") != -1)
                                    {
                                        if (aom == null)
                                        {
                                            aom = m_SvcMgr.GetService("AudioOutputManagerService") as IAudioOutputManager;
                                        }

                                        if (aom != null)
                                        {
                                            // Outputs are also looked up by the raw association
                                            // text.
                                            IAudioOutput audioOutput = aom.GetAudioOutput(strAssoc);
                                            if (audioOutput != null && audioOutput.Enabled == true)
                                            {
                                                MediaSubsession audioOutputMediaSubsession = (MediaSubsession)Ion.Framework.Helpers.Reflection.CreateInstance(assemblyName + ", Ion.Services.Media.Rtsp.AudioOutputMediaSubsession", mediaSession, audioOutput, m_RequestStreamDelegate);
                                                if (audioOutputMediaSubsession == null)
                                                {
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "RtspServer::UpdateVideoMediaSession: Cannot create audio output media subsession <{0}> for <{1}>.", audioOutput.ToString(), mediaSession.Name);
                                                }
                                                else if (!mediaSession.IsSubsessionRegistered(audioOutputMediaSubsession))
                                                {
                                                    mediaSession.AddSubsession(audioOutputMediaSubsession);
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::UpdateVideoMediaSession: Audio output media subsession <{0}> added to <{1}>.", audioOutput.ToString(), mediaSession.Name);
                                                }
                                                else
                                                {
                                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RtspServer::UpdateVideoMediaSession: Audio output media subsession <{0}> is already added to <{1}>.", audioOutput.ToString(), mediaSession.Name);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void StartRtspServer()
        {
            while (true)
            {
                try
                {
                    // This retries every 2 seconds until the port binds. The method blocks its own
                    // thread, created on board start, and swallows all exceptions.
                    if (StartListening(ServerPort))
                    {
                        // Healthy replaces the critical state that StartListening set on any
                        // earlier failed attempt.
                        Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.healthy;
                        break;
                    }
                    Thread.Sleep(2000);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Never reset, so it counts every failed bind over the life of the instance.
        /// </summary>
        int m_StartListenerFailed = 0;

        /// <summary>
        /// Start to listen on a port
        /// </summary>
        /// <param name="port">port to listen to</param>
        /// <returns>true is ok, false if port already in use</returns>
        private bool StartListening(ushort port)
        {
            // Stopping first means old threads, watchdogs and sockets are gone before new ones
            // bind to the port.
            StopListening();
            try
            {
                m_ListeningSocket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                m_ListeningSocket.Bind(new IPEndPoint(IPAddress.Any, port));
                // The IPv4 socket listens before IPv6 is attempted. If IPv6 then fails, the catch
                // closes both and the whole start fails.
                m_ListeningSocket.Listen(DefaultBackLog);

				if (SystemServiceInst.IsIpV6Supported)
				{
					m_ListeningSocketIPv6 = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
					m_ListeningSocketIPv6.Bind(new IPEndPoint(IPAddress.IPv6Any, port));
					m_ListeningSocketIPv6.Listen(DefaultBackLog);
				}
			}
            catch (System.Exception ex)
            {
                // The bind failure is logged only the first time, but every failure is counted in
                // the start.listener.failed statistic.
                if (m_StartListenerFailed == 0)
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, "Failed to bind the RTSP server to the RTSP port.", ex);
                }

                // Either socket may already exist when the other fails, so both are closed and set
                // to null.
                if (m_ListeningSocket != null)
                {
                    m_ListeningSocket.Close();
                    m_ListeningSocket = null;
                }
                if (m_ListeningSocketIPv6 != null)
                {
                    m_ListeningSocketIPv6.Close();
                    m_ListeningSocketIPv6 = null;
                }

                m_StartListenerFailed++;
                Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.critical;
                // The port is attached to the conflict error code, so health reports show which
                // port failed.
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, port.ToString(), HealthCheckErrorCode.network_port_conflict);

                return false;
            }

            if (m_ProcessTimersThreadStopHandler == null)
            {
                m_ProcessTimersThreadStopHandler = new ThreadManagerStopHandler(ProcessIncomingTcpConnectionThreadStop);
            }

            // A successful bind clears any port conflict code left by an earlier attempt.
            Ion.Framework.Core.HealthCheckManager.GetInstance().RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.network_port_conflict);
            // Cleared before the thread starts, otherwise the accept loop would exit at once.
            m_IncomingConnectionThreadStopped = false;
            // The accept thread runs ProcessIncomingTcpConnection and uses the shared stop handler
            // to learn when it may stop.
            m_IncomingConnectionThreadId = ThreadManager.GetInstance().CreateThread("RtspProcessIncomingCx", ProcessIncomingTcpConnection, true, m_ProcessTimersThreadStopHandler);

            if (m_ProcessTimersThreadStopHandlerEndStream == null)
            {
                m_ProcessTimersThreadStopHandlerEndStream = new ThreadManagerStopHandler(ProcessMediaEndOfStreamThreadStop);
            }

            // The end-of-stream event is reset before the thread starts, so a stale signal from a
            // previous run does not wake it immediately.
            m_EndOfStreamResetEvent.Reset();
            // Set before the thread is created, because ProcessMediaEndOfStreamThread loops only
            // while it is true.
            m_EndOfStreamEventThreadRunning = true;
            m_EndOfStreamEventThreadId = ThreadManager.GetInstance().CreateThread("RtspProcessEndStream", ProcessMediaEndOfStreamThread, true, m_ProcessTimersThreadStopHandlerEndStream);

            // Both watchdogs start only after a successful bind. Each Start method does nothing if
            // its thread is already running.
            StartWatchdog();
            StartRtspClientWatchdog();
            return true;
        }

        /// <summary>
        /// Stop listening
        /// </summary>
        private void StopListening()
        {
            // The watchdogs stop first, then the accept thread, then the end-of-stream thread, and
            // the sockets close last. Each step is skipped when its thread id is -1 or its socket
            // is null.
            StopWatchdog();
            StopRtspClientWatchdog();

            if (m_IncomingConnectionThreadId != -1)
            {
                // The flag is set before StopThread, so the stop handler reports true and the loop
                // ends within one 250 ms Select wait.
                m_IncomingConnectionThreadStopped = true;
                ThreadManager.GetInstance().StopThread(m_IncomingConnectionThreadId, 1000);
                m_IncomingConnectionThreadId = -1;
            }

            if (m_EndOfStreamEventThreadId != -1)
            {
                m_EndOfStreamEventThreadRunning = false;
                // Setting the event wakes the end-of-stream thread at once instead of after its
                // 500 ms wait.
                m_EndOfStreamResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_EndOfStreamEventThreadId, 1000);
                m_EndOfStreamEventThreadId = -1;
            }

            if (m_ListeningSocket != null)
            {
                m_ListeningSocket.Close();
                m_ListeningSocket = null;
            }
            if (m_ListeningSocketIPv6 != null)
            {
                m_ListeningSocketIPv6.Close();
                m_ListeningSocketIPv6 = null;
            }
        }

        private void ProcessNewClient(object data)
        {
            // The argument is the RtspClientSession that the accept loop passed to StartThread.
            RtspClientSession cs = data as RtspClientSession;
            try
            {
                if (m_LogActive && m_LogLevel > 75)
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, string.Format("Starting client {0}", cs.RemoteEndpoint));
                }
                cs.Start();
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, ex);
            }
            finally
            {
                // The session is always shut down and unregistered when Start returns or throws.
                // It is found by its remote endpoint, which is the key used when it was added.
                cs.Shutdown();
                lock (m_ClientDictionary)
                {
                    string key = cs.RemoteEndpoint.ToString();
                    // A client already removed elsewhere, for example by CloseStreamOfType, is not
                    // found here and is not disposed a second time.
                    if (m_ClientDictionary.TryGetValue(key, out RtspClientInfo rtspClientInfo))
                    {
                        // Dispose runs under the client lock, just before the entry is removed.
                        rtspClientInfo.Dispose();
                        m_ClientDictionary.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether StopListening has asked the accept thread to stop.
        /// </summary>
        private bool ProcessIncomingTcpConnectionThreadStop(int threadId, Exception e)
        {
            if (m_IncomingConnectionThreadStopped)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accept loop: it waits on the listening sockets, accepts ready connections, filters them
        /// and hands each accepted client to a pool thread. Each accept has its own try, so a
        /// failure closes only that socket and the loop continues.
        /// </summary>
        private void ProcessIncomingTcpConnection()
        {
            Socket acceptSocket = null;
            RtspClientSession cs = null;
            RtspClientInfo ClientInfo = null;
            IPEndPoint client = null;
            IPEndPoint local = null;
            try
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Started processing incoming tcp connections");
                while (!m_IncomingConnectionThreadStopped)
                {
                    try
                    {
                        // Per-iteration state is cleared, so a socket from an earlier pass is
                        // never closed again by a later catch.
                        acceptSocket = null;
                        client = null;
                        local = null;
                        cs = null;
                        ClientInfo = null;
                        // Poll to do not block and continue to check if we have to close
                        // We wait 250 ms before retrying.
                        List<Socket> ReadList = new List<Socket>();
                        // The socket fields are read again on each pass, so a restart that
                        // replaces them is picked up.
                        if (null != m_ListeningSocket)
                        {
                            ReadList.Add(m_ListeningSocket);
                        }
                        if (null != m_ListeningSocketIPv6)
                        {
                            ReadList.Add(m_ListeningSocketIPv6);
                        }
                        if (ReadList.Count == 0)
                        {
                            // With no listener yet, or after the listeners closed, a short sleep
                            // avoids a busy loop until sockets appear or the stop flag is set.
                            Thread.Sleep(50);
                            continue;
                        }
                        if (m_LogActive && m_LogLevel > 75)
                        {
                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, string.Format("ProcessIncomingTcpConnection poll: sockets={0}", ReadList.Count));
                        }
                        // Select waits up to 250000 microseconds (250 ms) and removes non-ready
                        // sockets from ReadList. The loop then accepts only from ready listeners,
                        // which lets it re-check the stop flag regularly.
                        Socket.Select(ReadList, null, null, DefaultListenTimeout);
                        // Now find which socket is ready to read
						for (int i = 0; i < ReadList.Count; i++)
                        {
                            try
                            {
                                if (m_LogActive && m_LogLevel > 75)
                                {
                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Accepting Connection");
                                }
                                // Here the call to the RtspClientSession must return in order to process monitor & end-of-life timer.
                                acceptSocket = ReadList[i].Accept();
                                // Endpoints are captured at once. client becomes the key for the
                                // duplicate check and for the table.
                                client = acceptSocket.RemoteEndPoint as IPEndPoint;
                                local = acceptSocket.LocalEndPoint as IPEndPoint;
                                if (m_LogActive && m_LogLevel > 75)
                                {
                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, string.Format("Connection accepted {0} -> {1}", client, local));
                                    // Diagnostic only: lists every registered client with its
                                    // thread id when verbose logging is on.
                                    lock (m_ClientDictionary)
                                    {
                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, string.Format("Other Clients ({0}):", m_ClientDictionary.Count));
                                        foreach (KeyValuePair<string, RtspClientInfo> kvps in m_ClientDictionary)
                                        {
                                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, string.Format("\n {0} tid {1}", kvps.Key, kvps.Value.ClientThreadId));
                                        }
                                    }
                                }
                            }
                            catch (SocketException)
                            {
                                // This means that the socket has been closed since the poll.
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Communication with client was interrupted.");
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Client session stopped.");
                                if (acceptSocket != null)
                                {
                                    acceptSocket.Close();
                                    acceptSocket = null;
                                }
                            }
                            // Reached only with a socket that was accepted and not closed by the
                            // catch above.
                            if (acceptSocket != null)
                            {
                                // Until security is initialized, only loopback clients are accepted.
                                if (!AccessControlService.IsSecurityInitialized)
                                {
                                    //only allow loopback address
                                    var ip = client.Address;
                                    // Only loopback connections pass before security is
                                    // initialized, such as the server watchdog's own probe on
                                    // 127.0.0.1.
                                    if (!IPAddress.IsLoopback(ip))
                                    {
                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, string.Format("Refused the connection for {0}. The security is not initialized", client));
                                        acceptSocket.Close();
                                        acceptSocket = null;
                                        continue;
                                    }
                                }
                                try
                                {
                                    int threadId = -1;
                                    long CurrentNumberOfVideo = 0;
                                    lock (m_ClientDictionary)
                                    {
                                        // Check if the client is already registered
                                        if (m_ClientDictionary.ContainsKey(client.ToString()))
                                        {
                                            // A second connection from the same address and port
                                            // is refused, because the table holds one entry per
                                            // endpoint.
                                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "The following client {0} is already registered. Refused the connection.", client.ToString());
                                            acceptSocket.Close();
                                            acceptSocket = null;
                                            continue;
                                        }
                                        // The global video stream count is read under the client
                                        // lock, and the accept decision is made after the lock is
                                        // released.
                                        CurrentNumberOfVideo = RtspClientSession.CurrentNbVideoStreams;
                                    }

                                    // The limit is 80 open video streams across all clients. A
                                    // refusal is logged at product level only the first time.
                                    if (CurrentNumberOfVideo < MaximumVideoStreams)
                                    {
                                        // dynamically create thread to process new client
                                        // Each client have its own thread now to make RTCP handling inside the session.
                                        threadId = ThreadManager.GetInstance().GetPoolThread(m_PoolThreadId, client.Port.ToString(), ProcessNewClient, false, null);
                                        if (m_LogActive && m_LogLevel > 75)
                                        {
                                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, string.Format("Got thread {0} for connection {1}", threadId, client));
                                        }
                                        // A -1 thread id means the pool had no thread to give, and
                                        // the socket is closed.
                                        if (-1 != threadId)
                                        {
                                            // The session takes over the accepted socket from here
                                            // and inherits the current log settings and session
                                            // timeout.
                                            cs = new RtspClientSession(this, acceptSocket) 
                                            {  
                                                LogActive = m_LogActive,
                                                SessionTimeout = SessionTimeout
                                            };
                                            cs.SetLogLevel(m_LogLevel);
                                            cs.Initialize();
                                            ClientInfo = new RtspClientInfo(cs, threadId);

                                            // Registered before StartThread, so the entry exists
                                            // by the time ProcessNewClient runs and later removes
                                            // it.
                                            lock (m_ClientDictionary)
                                            {
                                                // Register the client
                                                m_ClientDictionary.Add(cs.RemoteEndpoint.ToString(), ClientInfo);
                                            }
                                            // Start to process it
                                            ThreadManager.GetInstance().StartThread(threadId, new object[] { cs });
                                            if (m_LogActive && m_LogLevel > 75)
                                            {
                                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, string.Format("Thread {0} for connection {1} started", threadId, client));
                                            }
                                        }
                                        else
                                        {
                                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "No more threads in the ThreadPool.");
                                            acceptSocket.Close();
                                            acceptSocket = null;
                                        }
                                    }
                                    else
                                    {
                                        TraceLevel tl = TraceLevel.TRACE_INFORMATION;
                                        if (!m_LoggedTooManyStreams)
                                        {
                                            m_LoggedTooManyStreams = true;
                                            tl = TraceLevel.TRACE_PRODUCT;
                                        }
                                        // The message gives the limit and the refused client's
                                        // endpoint.
                                        m_Logger.Log(TraceModule.RTSPSERVICE, tl, "Maximum video streams ({0}) reached. Closing client at {1}.", MaximumVideoStreams, client.ToString());
                                        acceptSocket.Close();
                                        acceptSocket = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure while building the session closes the accepted
                                    // socket, so the client sees a dropped connection.
                                    m_Logger.Log(TraceModule.RTSPSERVICE, ex);
                                    if (acceptSocket != null)
                                    {
                                        acceptSocket.Close();
                                        acceptSocket = null;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, e);
                        if (acceptSocket != null)
                        {
                            acceptSocket.Close();
                            acceptSocket = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, e);
            }
            finally
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Stopping thread <{0}>.", Thread.CurrentThread.Name);
            }
        }

        /// <summary>
        /// This method manage Media Instance state (e.g Start & Stop)
        /// </summary>
        private bool RequestMediaStreamDelegate(MediaSubsession SubSession, bool Start)
        {
            // Called by subsessions through m_RequestStreamDelegate: Start true asks for the
            // source and false releases it. The first non-null source in the order video, audio,
            // playback, metadata, audio output decides which enable flag applies.
            bool Res;
            string support = string.Empty;

            // Streams are refused while the ICC network is down, unless the board has a single
            // CPU.
            if (!SystemServiceInst.IsIccNetworkConnected() && !Ion.Framework.BoardInfoWrapper.IsSingleCpu())
            {
                return false;
            }
            if(SubSession.VideoSource != null)
            {
                support = SubSession.VideoSource.FullName;

                // Only starting a stream is blocked while its media type is disabled. Releasing a
                // stream is always allowed.
                if (!m_VideoEnabled & Start)
                {
                    if (!m_VideoEnabled)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RequestMediaStreamDelegate for video when it is disabled");
                    }
                    return false;
                }
            }
            else if(SubSession.AudioSource != null)
            {
                // Audio input starts are refused while audio is disabled.
                support = SubSession.AudioSource.FullName;

                if (!m_AudioEnabled & Start)
                {
                    if (!m_AudioEnabled)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RequestMediaStreamDelegate for audio when it is disabled");
                    }
                    return false;
                }
            }
            else if(SubSession.PlaybackSource != null)
            {
                // Playback starts are refused while playback is disabled, which
                // ManagePlaybackPermission can set.
                support = SubSession.PlaybackSource.FullName;

                if (!m_PlaybackEnabled & Start)
                {
                    if (!m_PlaybackEnabled)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RequestMediaStreamDelegate for playback when it is disabled");
                    }
                    return false;
                }
            }
            else if(SubSession.MetatdataSource != null)
            {
                // Metadata has no enable flag, so its start is never refused here.
                support = SubSession.MetatdataSource.FullName;
            }
            else if (SubSession.AudioOutput != null)
            {
                // Audio output uses the same audio flag as audio input.
                support = SubSession.AudioOutput.FullName;

                if (!m_AudioEnabled & Start)
                {
                    if (!m_AudioEnabled)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "RequestMediaStreamDelegate for audio out when it is disabled");
                    }
                    return false;
                }
            }

            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "RequestMediaStreamDelegate for {0} ({1}).", support, Start);

            if (Start == true)
            {
                // Request the stream
                Res = RequestMediaStream(SubSession);
            }
            else
            {
                // Release the stream
                Res = ReleaseMediaStream(SubSession);
            }
            // A release always yields false here, because ReleaseMediaStream never sets its result
            // to true.
            return Res;
        }

        /// <summary>
        /// This method use to request the stream used by a media subsession
        /// </summary>
        /// <param name="SubSession">MediaSubsession to request</param>
        /// <returns>Request result - True : Success ,False : Failure</returns>
        private bool RequestMediaStream(MediaSubsession SubSession)
        {
            // Starts true, so subsessions with nothing to request, such as playback, metadata or
            // audio output, succeed without a call.
            bool Res = true;
            if (m_VideoInputManager == null)
                m_VideoInputManager = m_SvcMgr.GetService("VideoInputManagerService") as IVideoInputManager;
            if (m_AudioInputManager == null)
                m_AudioInputManager = m_SvcMgr.GetService("AudioInputManagerService") as IAudioInputManager;
            if (m_MetadataService == null)
                m_MetadataService = m_SvcMgr.GetService("MetadataService") as IMetadataService;

            // The same ICC check as in RequestMediaStreamDelegate is applied again here.
            if (!SystemServiceInst.IsIccNetworkConnected() && !Ion.Framework.BoardInfoWrapper.IsSingleCpu())
            {
                return false;
			}

            // Playback, metadata and audio output subsessions skip this block and return true.
            if (SubSession.VideoSource != null || SubSession.AudioSource != null)
            {
                try
                {
                    if (SubSession.VideoSource != null)
                    {
                        // Video is requested as a re-encoded stream of the referenced input, at
                        // the source's index.
                        m_VideoInputManager.RequestStream(SubSession.VideoSource.Base.ReferencedVideoInput().ToString(), Ion.Services.Media.Common.VideoSourceType.Reencode, SubSession.VideoSource.VideoSourceIndex);
                    }
                    else if (SubSession.AudioSource != null)
                    {
                        // Audio is requested by the referenced input's name only.
                        m_AudioInputManager.RequestStream(SubSession.AudioSource.ReferencedAudioInput().ToString());
                    }
                }
                catch (VideoInputException)
                {
                    // A VideoInputException fails the request without logging, while other
                    // exceptions are logged together with the subsession.
                    Res = false;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, SubSession.ToString(), ex);
                    Res = false;
                }
            }

            return Res;
        }

        /// <summary>
        /// This method use to Release the stream used by a media subsession
        /// </summary>
        /// <param name="SubSession">MediaSubsession to request</param>
        /// <returns>Request result - True : Success ,False : Failure</returns>
        private bool ReleaseMediaStream(MediaSubsession SubSession)
        {
            // This returns false even when the release succeeds, because Result is never set to
            // true.
            bool Result = false;
            // The managers are fetched the same way as in RequestMediaStream.
            if (m_VideoInputManager == null)
                m_VideoInputManager = m_SvcMgr.GetService("VideoInputManagerService") as IVideoInputManager;
            if (m_AudioInputManager == null)
                m_AudioInputManager = m_SvcMgr.GetService("AudioInputManagerService") as IAudioInputManager;
            if (m_MetadataService == null)
                m_MetadataService = m_SvcMgr.GetService("MetadataService") as IMetadataService;

            if (SubSession.VideoSource != null || SubSession.AudioSource != null)
            {
                try
                {
                    if (SubSession.VideoSource != null)
                    {
                        // Mirrors the request call with the same input, type and index.
                        m_VideoInputManager.ReleaseStream(SubSession.VideoSource.Base.ReferencedVideoInput().ToString(), Ion.Services.Media.Common.VideoSourceType.Reencode, SubSession.VideoSource.VideoSourceIndex);
                    }
                    else if (SubSession.AudioSource != null)
                    {
                        m_AudioInputManager.ReleaseStream(SubSession.AudioSource.ReferencedAudioInput().ToString());
                    }
                }
                catch (VideoInputException)
                {
                    Result = false;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, ex.ToString());
                    Result = false;
                }
            }
            return Result;
        }
        #endregion

        #region Ievent_suscriber_method

        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            // Profiling brackets the handler. The server start runs on a separate thread, so it is
            // not included in the timing.
            ProfilerHelper.Start("OnCpuStart", "RtspServer");
            EventManagerArgs eventArgs = (EventManagerArgs)e;
            // The event arguments are read outside the try, so a missing or unconvertible value
            // throws to the caller.
            int boardId = Convert.ToInt32(eventArgs[EventArgsNames.BoardId]);
            bool isNew = Convert.ToBoolean(eventArgs[EventArgsNames.IsNew]);

            try
            {
                // The server starts only when board 0 starts for the first time. Startup runs on
                // its own thread because StartRtspServer loops until the bind succeeds.
                if ((isNew == true) && (boardId == 0))// The master module is Cpu0 or Host
                {
                    // The thread is not tracked. StartRtspServer ends once the bind succeeds.
                    ThreadManager.GetInstance().CreateThread("StartRtspServer", StartRtspServer, true, null);
                }
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICEMANAGER, ex);
            }
            ProfilerHelper.Stop("OnCpuStart", "RtspServer");
        }

        [EventSubscriber("VideoInput/VideoSource/VideoSourceType")]
        public void OnVideoSourceTypeChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            // Both the input and the changed source must be present in the arguments, otherwise
            // nothing happens.
            if (eventArgs.Args.ContainsKey("videoinput") && eventArgs.Args.ContainsKey("videosource"))
            {
                IVideoInput videoInput = eventArgs.Args["videoinput"] as IVideoInput;
                IVideoSource videoSource = eventArgs.Args["videosource"] as IVideoSource;

                lock (m_MediaSessionDictionary)
                {
                    lock (m_ClientDictionary)
                    {
                        // Holds the current URIs of all the input's sources. Sessions of this
                        // input not keyed by one of them are treated as stale.
                        IEnumerable<string> uriList = videoInput.VideoSourceList.Select(vs => vs.Uri);
                        // Sessions of this video input whose URI no longer matches any of its
                        // sources are removed, and their clients closed. A session is then created
                        // for the changed source.
                        List<string> uriListToRemove = (m_MediaSessionDictionary.Where(ms => ms.Value.VideoInput == videoInput).Select(ms => ms.Key).Except(uriList).ToList());

                        // Find associated clients
                        foreach (string uri in uriListToRemove)
                        {
                            m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media instance {0} not present anymore, removing uri.", uri);
                            m_MediaSessionDictionary.Remove(uri);

                            // A new list per stale URI collects the keys of clients to drop after
                            // the scan.
                            List<string> clientToRemove = new List<string>();

                            // Find associated clients
                            foreach (var item in m_ClientDictionary)
                            {
                                if (item.Value.ClientSession.HaveUri(uri))
                                {
                                    item.Value.ClientSession.Shutdown();
                                    item.Value.Dispose();
                                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media uri {0} removed. Closing client {1}.", uri, item.Value.ClientSession.RemoteEndpoint);
                                    clientToRemove.Add(item.Key);
                                }
                            }
                            // Remove all client
                            foreach (string item in clientToRemove)
                            {
                                m_ClientDictionary.Remove(item);
                            }
                        }

                        // Indexer assignment inside CreateVideoMediaSession replaces any session
                        // already stored under the same key.
                        CreateVideoMediaSession(videoInput, videoSource, m_MetadataService);
                    }
                }
            }
        }

        /// <summary>
        /// EventArgs eventArgs class is EventManagerArgs
        /// </summary>
        [EventSubscriber("System/InstancesUpdated")]
        public void OnInstanceUpdate(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs updatedArgs = (EventManagerArgs)e;
                // Only instance changes from these four services are handled. Others are ignored,
                // and failures are logged without being rethrown.
                if ((updatedArgs.Source == "VideoInputManagerService") ||
                    (updatedArgs.Source == "AudioInputManagerService") ||
                    (updatedArgs.Source == "VideoPlaybackService") ||
                    (updatedArgs.Source == "AudioOutputManagerService")
                   )
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "Instance update required by {0}", updatedArgs.Source);
                    UpdateMediaSession(updatedArgs.Source);
                }
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, ex);
            }
        }

        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Captured here because the web server may register after this service, and
                // backoff and its limits depend on it.
                m_WebServer = m_SvcMgr.GetService("WebServerService") as IWebServer;
                if (m_WebServer == null)
                {
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_HIGH, "WebServerService is not registered.");
                }

                IMetadataService metadataService = m_SvcMgr.GetService("MetadataService") as IMetadataService;
                // Metadata sessions are built once services are registered, and only while the
                // metadata service is enabled.
                if (metadataService != null && metadataService.Enabled)
                {
                    UpdateMediaSession("MetadataService");
                }
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, ex);
            }
        }

        [EventSubscriber("VideoInput/VideoSource/StreamingConfigurationChanged")]
        public void OnVideoSourceStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs streamingArgs = e as EventManagerArgs;
            // Video and audio source streaming changes share one handler, which decides whether
            // multicast clients must close.
            OnMulticastConfigurationChanged(streamingArgs);
        }

        [EventSubscriber("AudioInput/AudioSource/StreamingConfigurationChanged")]
        public void OnAudioSourceStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs streamingArgs = e as EventManagerArgs;
            // Handled the same way as video source changes.
            OnMulticastConfigurationChanged(streamingArgs);
        }

        [EventSubscriber("System/StreamingConfigurationChanged")]
        public void OnSystemStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs streamingArgs = e as EventManagerArgs;
            // MTU and SPS/PPS marker changes apply only to new streams, so all clients are closed
            // before the new values are pushed to every session.
            if (streamingArgs.Args.ContainsKey("StreamingMtu") || streamingArgs.Args.ContainsKey("AddSpsPpsRtpMarker"))
            {
                // Every client is closed, not only the ones on sessions affected by the change.
                List<string> clientsToClose = new List<string>();
                lock (m_ClientDictionary)
                {
                    foreach (KeyValuePair<string, RtspClientInfo> item in m_ClientDictionary)
                    {
                        item.Value.ClientSession.Shutdown();
                        item.Value.Dispose();
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "StreamingMtu configuration changed. Closing client {0}.", item.Value.ClientSession.RemoteEndpoint);
                        clientsToClose.Add(item.Key);
                    }
                    foreach (string client in clientsToClose)
                    {
                        m_ClientDictionary.Remove(client);
                    }
                }

                lock (m_MediaSessionDictionary)
                {
                    foreach (MediaSession item in m_MediaSessionDictionary.Values)
                    {
                        // New values are pushed to each session after the clients are closed, so
                        // clients that connect afterwards get them.
                        item.Mtu = SystemServiceInst.StreamingMtu;
						item.AddSpsPpsMarker = SystemServiceInst.AddSpsPpsRtpMarker;
                    }
                }
            }
        }

        [EventSubscriber("MediaInput/EndOfStream")]
        public void OnMediaEndOfStream(object sender, string topicName, EventArgs e)
        {
            lock (m_EndOfStreamEventQueue)
            {
                // End-of-stream events are queued and handled on a separate thread, so the
                // publisher is not blocked by client shutdown.
                m_EndOfStreamEventQueue.Add(new EndOfStreamEvent(sender, topicName, e));
                // The event is set while the queue lock is held and after the item is added, so a
                // woken consumer always finds the item.
                m_EndOfStreamResetEvent.Set();
            }
        }

        /// <summary>
        /// Shared cryptographic generator for session ids. GenerateSessionId draws eight bytes from
        /// it per id.
        /// </summary>
        private readonly RandomNumberGenerator m_SessionIdentifierGenerator = RandomNumberGenerator.Create();
        /// <summary>
        /// Declared here, but field initializers run before the constructor body, so it exists for
        /// every method.
        /// </summary>
        private readonly Dictionary<string, MediaSession> m_MediaSessionDictionary = new Dictionary<string, MediaSession>();

        /// <summary>
        /// Captures one end-of-stream notification so it can be handled later on the end-of-stream
        /// thread.
        /// </summary>
        private class EndOfStreamEvent
        {
            public readonly object Sender;
            public readonly string TopicName;
            public readonly EventArgs Event;
            public EndOfStreamEvent(object sender, string topicName, EventArgs e)
            {
                Sender = sender;
                TopicName = topicName;
                Event = e;
            }
        }

        /// <summary>
        /// Guarded by its own lock. OnMediaEndOfStream appends to it and
        /// ProcessMediaEndOfStreamThread drains it.
        /// </summary>
        private readonly List<EndOfStreamEvent> m_EndOfStreamEventQueue = new List<EndOfStreamEvent>();
        /// <summary>
        /// -1 means the thread is not running, and StopListening then skips stopping it.
        /// </summary>
        private int m_IncomingConnectionThreadId = -1;
        private int m_EndOfStreamEventThreadId = -1;
        /// <summary>
        /// Manual reset: it stays signalled until the consumer resets it.
        /// </summary>
        private readonly ManualResetEvent m_EndOfStreamResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Consumer loop for queued end-of-stream events, started by StartListening and stopped by
        /// StopListening.
        /// </summary>
        public void ProcessMediaEndOfStreamThread()
        {
            while (m_EndOfStreamEventThreadRunning)
            {
                // The wait times out every 500 ms so the loop notices when
                // m_EndOfStreamEventThreadRunning is cleared.
                if (m_EndOfStreamResetEvent.WaitOne(500))
                {
                    // Resetting before taking the lock means an event queued after the reset
                    // signals again, so nothing queued is missed.
                    m_EndOfStreamResetEvent.Reset();
                    lock (m_EndOfStreamEventQueue)
                    {
                        foreach (var item in m_EndOfStreamEventQueue)
                        {
                            // Events are handled while the queue lock is held, so publishers
                            // calling OnMediaEndOfStream wait until the whole batch is processed.
                            ProcessMediaEndOfStream(item.Sender, item.Event);
                        }
                        // The queue is cleared only after every event in it has been handled.
                        m_EndOfStreamEventQueue.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Set true before the thread starts and false by StopListening. Both the loop and the stop
        /// handler read it.
        /// </summary>
        bool m_EndOfStreamEventThreadRunning = false;
        private bool ProcessMediaEndOfStreamThreadStop(int threadId, Exception e)
        {
            if (!m_EndOfStreamEventThreadRunning)
            {
                return true;
            }
            return false;
        }

        public void ProcessMediaEndOfStream(object sender, EventArgs e)
        {
            try
            {
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_FINE, "OnMediaEndOfStream");

                EventManagerArgs streamingArgs = e as EventManagerArgs;
                // Events without a streamId argument are ignored.
                if (streamingArgs.Args.ContainsKey("streamId"))
                {
                    // The stream id arrives as a hexadecimal string, for example "0000001A" gives
                    // 26.
                    uint streamId = Convert.ToUInt32((string)streamingArgs.Args["streamId"], 16);
                    
                    List<string> clientToRemove = new List<string>();

                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media stream x{0:X08} closed, closing all its clients.", streamId);

                    lock (m_ClientDictionary)
                    {
                        // Only the first subsession with this id is ended, and the search stops
                        // there.
                        bool found = false;
                        foreach (var item in m_MediaSessionDictionary.Values)
                        {
                            foreach (MediaSubsession subsession in item.SubsessionList)
                            {
                                if (streamId == subsession.StreamId)
                                {
                                    subsession.OnEndOfStream();
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                            {
                                break;
                            }
                        }

                        // Find associated clients
                        foreach (KeyValuePair<string, RtspClientInfo> item in m_ClientDictionary)
                        {
                            // All clients holding the stream id are closed, even if no subsession
                            // matched above.
                            if (item.Value.ClientSession.HaveMediaStreamId(streamId))
                            {
                                item.Value.ClientSession.Shutdown();
                                item.Value.Dispose();
                                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media stream x{0:X08} closed. Closing client {1}.", streamId, item.Value.ClientSession.RemoteEndpoint);
                                clientToRemove.Add(item.Key);
                            }
                        }
                        // Remove all client
                        foreach (string item in clientToRemove)
                        {
                            m_ClientDictionary.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and dropped, so the end-of-stream thread keeps running.
                m_Logger.Log(TraceModule.MEDIASERVICE, TraceLevel.TRACE_INFORMATION, "RtspServerService:OnEndOfStream() exception {0}", ex.ToString());

            }
        }

        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            // Handles two kinds of change. A MediaAssociation change on a video input rebuilds
            // that input's audio subsessions and closes its clients if any were removed. A
            // recorder.encryptionkey change is passed to all playback sources.
            EventManagerArgs arg = e as EventManagerArgs;
            if (arg.Args.ContainsKey("ChangedList"))
            {
                List<Ion.Framework.Helpers.ConfigurationChangedInfo> cil =
                    arg.Args["ChangedList"] as List<Ion.Framework.Helpers.ConfigurationChangedInfo>;
                if (cil != null)
                {
                    // Fetched once, and used only on SINGLE_NVR boards to map audio changes to a
                    // video input.
                    IVideoInputManager vim = m_SvcMgr.GetService("VideoInputManagerService") as IVideoInputManager;
                    for (int i = 0; i < cil.Count; i++)
                    {
                        IVideoInput vi = cil[i].Instance as IVideoInput;
						// On a SINGLE_NVR board, an audio change with no video input is applied to
						// "videoinput_1:0".
						if (Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Host) == Ion.Framework.BoardInfoBoardType.SINGLE_NVR)
						{
							if (cil[i].Instance is IAudioInput || cil[i].Instance is IAudioOutput)
							{
								// Applied only when the changed instance is not itself a video
								// input.
								if (vi == null)
								{
									vi = vim.GetVideoInput("videoinput_1:0");
								}
							}
						}

						IVideoInput vis = null;
                        var CloseClientList = new Dictionary<string, RtspClientInfo>();

                        // Both a video input and the MediaAssociation property name are required,
                        // and the name comparison is case-sensitive.
                        if (vi != null && cil[i].PropertyName.Equals("MediaAssociation"))
                        {
                            lock (m_MediaSessionDictionary)
                            {
                                lock (m_ClientDictionary)
                                {
                                    // Confirms that some session belongs to vi. Only a session
                                    // with at least one subsession can match, because the check
                                    // sits inside the subsession loop.
                                    foreach (KeyValuePair<string, MediaSession> Item in m_MediaSessionDictionary)
                                    {
                                        foreach (MediaSubsession ms in Item.Value.SubsessionList)
                                        {
                                            MediaSession mediaSession = Item.Value;
                                            if (mediaSession != null && mediaSession.VideoInput == vi)
                                            {
                                                vis = vi;
                                                break;
                                            }
                                        }
                                        if (vis != null)
                                        {
                                            break;
                                        }
                                    }

                                    // Nothing is rebuilt for an input without sessions, and no
                                    // client is closed then.
                                    if (vis != null)
                                    {
                                        bool resetClients = false;
                                        UpdateVideoMediaSession(vis, ref resetClients);
                                        if (resetClients)
                                        {
                                            foreach (KeyValuePair<string, RtspClientInfo> kvp in m_ClientDictionary)
                                            {
                                                if (kvp.Value.ClientSession.HaveMediaStream(vis))
                                                {
                                                    CloseClientList[kvp.Key] = kvp.Value;
                                                }
                                            }
                                        }
                                    }

                                    // Close clients
                                    foreach (KeyValuePair<string, RtspClientInfo> kvp in CloseClientList)
                                    {
                                        kvp.Value.ClientSession.Shutdown();
                                        kvp.Value.Dispose();
                                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Media assocation changed. Closing client {0}.", kvp.Value.ClientSession.RemoteEndpoint);
                                        m_ClientDictionary.Remove(kvp.Key);
                                    }
                                }
                            }
                        }
                    }

                    // Found by exact, case-sensitive attribute name, and only the first such
                    // change is applied.
                    Ion.Framework.Helpers.ConfigurationChangedInfo change = cil.Where(x => string.Compare(x.AttributeName, "recorder.encryptionkey") == 0).FirstOrDefault();
                    if (change != null)
                    {
                        // The new recorder key is read from the changed property and passed to
                        // every playback source, including ones currently in use.
                        string backupKey = Convert.ToString(change.PropInfo.GetValue(change.Instance, null));

                        lock (m_MediaSessionDictionary)
                        {
                            lock (m_ClientDictionary)
                            {
                                foreach (KeyValuePair<string, MediaSession> Item in m_MediaSessionDictionary)
                                {
                                    foreach (MediaSubsession ms in Item.Value.SubsessionList)
                                    {
                                        if (ms != null)
                                        {
                                            if (ms.PlaybackSource != null)
                                            {
                                                // Every playback source in every session gets the
                                                // new key, whether or not a client is using it.
                                                ms.PlaybackSource.UpdatePassword(backupKey);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        [EventSubscriber("AccessControl/UserRemoved")]
        public void OnUserRemoved(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs arg = e as EventManagerArgs;
            string userName;
            Dictionary<string, RtspClientInfo> CloseClientList = new Dictionary<string, RtspClientInfo>();

            userName = arg.Args["username"] as string;

            lock (m_ClientDictionary)
            {
                foreach (KeyValuePair<string, RtspClientInfo> ci in m_ClientDictionary)
                {
                    IonPrincipal principal = ci.Value.ClientSession.CurrentPrincipal;
                    // Only clients with a principal are checked, and the user name comparison is
                    // exact and case-sensitive.
                    if (principal != null && principal.Identity.Name.Equals(userName))
                    {
                        CloseClientList[ci.Key] = ci.Value;
                    }
                }

                // Close the clients
                foreach (KeyValuePair<string, RtspClientInfo> ci in CloseClientList)
                {
                    // Closing runs over the separate list, so the table can be modified without
                    // disturbing the scan.
                    ci.Value.ClientSession.Shutdown();
                    ci.Value.Dispose();
                    m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "User has been removed. Closing client {0}.", ci.Value.ClientSession.RemoteEndpoint);
                    m_ClientDictionary.Remove(ci.Key);
                }
            }
        }

        [EventSubscriber("RTSP/RtpTcpSocketError")]
        public void OnRtpSocketError(object sender, string topicName, EventArgs e)
        {
            // The Id argument is compared with each session's SyncInstName.
            string key = (((e as EventManagerArgs).Args)["Id"] as string);

            lock (m_ClientDictionary)
            {
                // Find associated clients
                foreach (var item in m_ClientDictionary)
                {
                    // Only the first client with a matching sync instance name is notified.
                    if (key.CompareTo(item.Value.ClientSession.SyncInstName) == 0)
                    {
                        item.Value.ClientSession.OnRtpSocketError();
                        break;
                    }
                }
            }
        }

        private void OnMulticastConfigurationChanged(EventManagerArgs streamingArgs)
        {
            // Only changes to multicast address, port or TTL close clients, and only clients that
            // have multicast streams.
            bool reRegistration = streamingArgs.Args.ContainsKey("MulticastIPAddress");
            // Any one of the four multicast keys is enough to close multicast clients. Other keys
            // close nothing.
            reRegistration |= streamingArgs.Args.ContainsKey("MulticastIPv6Address");
            reRegistration |= streamingArgs.Args.ContainsKey("MulticastPort");
            reRegistration |= streamingArgs.Args.ContainsKey("MulticastTTL");

            // Close clients
            List<string> clientsToClose = new List<string>();
            lock (m_ClientDictionary)
            {
                foreach (KeyValuePair<string, RtspClientInfo> item in m_ClientDictionary)
                {
                    if (reRegistration && item.Value.ClientSession.HaveMulticastStreams())
                    {
                        item.Value.ClientSession.Shutdown();
                        item.Value.Dispose();
                        m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, "Multicast configuration changed. Closing client {0}.", item.Value.ClientSession.RemoteEndpoint);
                        clientsToClose.Add(item.Key);
                    }
                }

                foreach (string client in clientsToClose)
                {
                    m_ClientDictionary.Remove(client);
                }
            }
        }

        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs activateLogArgs = (EventManagerArgs)e;
            // Only events for the rtsp module, compared case-insensitively, change the settings.
            string sActive = activateLogArgs["module"] as string;
            if (string.Compare(sActive, "rtsp", true) == 0)
            {
                // These casts require the enable and level arguments to be a bool and an int, and
                // other types throw.
                m_LogActive = (bool)activateLogArgs["enable"];
                m_LogLevel = (int)activateLogArgs["level"];
                m_Logger.Log(TraceModule.RTSPSERVICE, TraceLevel.TRACE_INFORMATION, string.Format("Rtsp: Log Active set to {0} at level {1}.", m_LogActive, m_LogLevel));
                lock (m_ClientDictionary)
                {
                    // Changing session properties while enumerating the keys is allowed, because
                    // the dictionary itself is not modified.
                    foreach (string sKey in m_ClientDictionary.Keys)
                    {
                        m_ClientDictionary[sKey].ClientSession.LogActive = m_LogActive;
                        m_ClientDictionary[sKey].ClientSession.SetLogLevel(m_LogLevel);
                    }
                }
            }
        }
        #endregion

        #region Watchdog
        /// <summary>
        /// With a 15 s poll, five failures in a row mean roughly 75 s without an OK reply before
        /// Validate fails.
        /// </summary>
        const int c_WatchdogLoopCountdown = 5;  // The number of polls the watchdog will attempt before setting its status to Bad.

        private ThreadManagerStopHandler m_WatchdogThreadStopHandler;
        /// <summary>
        /// Decremented on each probe by PollServerIsAlive and read by Validate.
        /// </summary>
        private int m_WatchdogLoopCountdown = c_WatchdogLoopCountdown;
        /// <summary>
        /// -1 while no server watchdog thread runs.
        /// </summary>
        private int m_WatchdogThreadId = -1;
        /// <summary>
        /// Cleared by StopWatchdog. Both the poll loop and the stop handler read it.
        /// </summary>
        private bool m_WatchdogLoop = true;
        /// <summary>
        /// Set to wake the poll thread from its 15 s wait when stopping.
        /// </summary>
        private readonly System.Threading.ManualResetEvent m_WatchdogResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Starts the Server Watchdog thread.
        /// </summary>
        private void StartWatchdog()
        {
            if (m_WatchdogThreadStopHandler == null)
            {
                m_WatchdogThreadStopHandler = new ThreadManagerStopHandler(WatchdogThreadStop);
            }

            // Only one server watchdog thread runs, so a call while it is running changes nothing.
            if (-1 == m_WatchdogThreadId)
            {
                m_WatchdogLoop = true;
                // Reset so that a Set left by the last StopWatchdog does not wake the new thread
                // at once.
                m_WatchdogResetEvent.Reset();
                m_WatchdogThreadId = ThreadManager.GetInstance().CreateThread("RtspServerWatchdog", PollServerIsAlive, true, m_WatchdogThreadStopHandler);
            }
        }

        /// <summary>
        /// Stops the watchdog thread.
        /// </summary>
        private void StopWatchdog()
        {
            if (m_WatchdogThreadId != -1)
            {
                // The loop flag is cleared and the event set before StopThread, so the thread
                // leaves both its wait and its loop.
                m_WatchdogLoop = false;
                m_WatchdogResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_WatchdogThreadId, 1250);
                m_WatchdogThreadId = -1;
            }
        }

        /// <summary>
        /// Watchdog stop handler.
        /// </summary>
        /// <param name="threadId"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool WatchdogThreadStop(int threadId, Exception e)
        {
            // Reports the thread as stoppable only after StopWatchdog has cleared the flag.
            if (m_WatchdogLoop == false)
            {
                return true;
            }
            return false;
        }

        private void PollServerIsAlive()
        {
            // One client object is reused for every probe. Its host, port, mode and credentials
            // are set again each time.
            RtspClient client = new RtspClient();
            // Passed with each OPTIONS request as the caller's label.
            string source = "Watchdog.Validate";

            while (m_WatchdogLoop == true)
            {
                // The server is polled every 15 s with an OPTIONS request over loopback as admin.
                // A successful reply resets the countdown, which Validate checks.
                if (m_WatchdogResetEvent.WaitOne(15000) == false)
                {
                    // While no accept thread exists, the countdown is held at its maximum so
                    // startup does not count as a failure.
                    if (this.m_IncomingConnectionThreadId == -1)
                    {
                        // Do not decrement the countdown, server initialisation is not complete.
                        m_WatchdogLoopCountdown = c_WatchdogLoopCountdown;
                        continue;
                    }

                    // Decremented before the probe, so a probe that cannot connect or gets a
                    // non-OK reply counts as a failure. For example, starting at 5, five such
                    // polls in a row reach 0.
                    m_WatchdogLoopCountdown--;

                    // Poll the service.
                    client.Host = "127.0.0.1";
                    // The probe uses the currently configured port, so it follows a port change.
                    client.Port = ServerPort;
                    client.ServerAuthenticationMode = AuthenticationMode;

                    if (m_AccessCtrlSvc != null)
                    {
                        string acPass;
                        string[] roles;

                        // The admin password is read on each probe, so a changed password is used
                        // at once.
                        m_AccessCtrlSvc.GetUserByName("admin", out acPass, out roles);
                        client.Username = "admin";
                        client.Password = acPass;

                        // A failed connection leaves the countdown lowered.
                        if (client.OpenConnection())
                        {
                            int result = 0;
                            Dictionary<string, string> returnHeaders = new Dictionary<string, string>();

                            // Only an OK status restores the countdown. Any other status,
                            // including 401, counts as a failure.
                            if (client.SendOptionsCmd(source, ref result, returnHeaders))
                            {
                                if (result == Constants.Rtsp.StatusCode.Ok)
                                {
                                    m_WatchdogLoopCountdown = c_WatchdogLoopCountdown;
                                }
                            }
                            client.CloseConnection();
                        }
                    }
                }
            }
        }

        #region RTSP Client Watchdog

        ThreadManagerStopHandler m_RtspClientWatchdogThreadStopHandler;
        /// <summary>
        /// Created anew on each start and closed on stop, so it is null while the thread is not
        /// running.
        /// </summary>
        System.Threading.ManualResetEvent m_RtspClientWatchdogStopEvent;
        /// <summary>
        /// -1 while the client watchdog thread is not running, and the stop handler tests it.
        /// </summary>
        int m_RtspClientWatchdogThreadId = -1;

        private void StartRtspClientWatchdog()
        {
            if (m_RtspClientWatchdogThreadStopHandler == null)
            {
                m_RtspClientWatchdogThreadStopHandler = new ThreadManagerStopHandler(RtspClientWatchdogThreadStop);
            }

            if (-1 == m_RtspClientWatchdogThreadId)
            {
                // A new event per start, because StopRtspClientWatchdog closes the previous one.
                m_RtspClientWatchdogStopEvent = new System.Threading.ManualResetEvent(false);
                m_RtspClientWatchdogThreadId = ThreadManager.GetInstance().CreateThread("RtspClientWatchdog", RtspClientWatchdog, true, m_RtspClientWatchdogThreadStopHandler);
            }
        }

        private void StopRtspClientWatchdog()
        {
            if (m_RtspClientWatchdogThreadId != -1)
            {
                Int32 id = m_RtspClientWatchdogThreadId;
                // The id is cleared before the stop event is set, so the stop handler reports the
                // thread as stoppable.
                m_RtspClientWatchdogThreadId = -1;
                m_RtspClientWatchdogStopEvent.Set();
                ThreadManager.GetInstance().StopThread(id, 2000);
            }
            // Closed even when no thread id was set, so a leftover event is always released.
            if (m_RtspClientWatchdogStopEvent != null)
            {
                m_RtspClientWatchdogStopEvent.Close();
                m_RtspClientWatchdogStopEvent = null;
            }
        }

        /// <summary>
        /// Stoppable once StopRtspClientWatchdog has cleared the id.
        /// </summary>
        private bool RtspClientWatchdogThreadStop(int threadId, Exception e)
        {
            if (m_RtspClientWatchdogThreadId == -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fires NVR heartbeat events depending on whether any RTSP client is connected, checking
        /// every NvrRtspWatchdogTimeout seconds while that watchdog is enabled. Exceptions are
        /// swallowed so the loop keeps running.
        /// </summary>
        private void RtspClientWatchdog()
        {
            int nTimeout = 2000;                // Default 2 seconds
            ISystemService server = null;
            bool bConnectedState = false;
            // Makes the first enabled check with no clients fire a lost event, even though no
            // connected state was seen before.
            bool bFirstTime = true;
            try
            {
                // The interval starts at 2 s and then follows NvrRtspWatchdogTimeout, in seconds,
                // converted to ms.
                while (!(m_RtspClientWatchdogStopEvent.WaitOne(nTimeout, true)))
                {
                    try
                    {
                        if (server == null)
                        {
                            server = m_SvcMgr.GetService("SystemService") as ISystemService;
                            if (server != null)
                            {
                                // For example, a timeout setting of 10 gives a 10000 ms wait.
                                nTimeout = (server.NvrRtspWatchdogTimeout * 1000);
                            }
                            // The pass that finds the system service only records its timeout, and
                            // checks start on the next pass.
                            continue;
                        }
                        // When disabled, nothing fires and bFirstTime stays true, so the first
                        // enabled check behaves like a fresh start.
                        if (server.NvrRtspWatchdogEnabled)
                        {
                            lock (m_ClientDictionary)
                            {
                                if (m_ClientDictionary.Count == 0)
                                {
                                    // Heartbeat lost is fired on the first check with no clients
                                    // and on every connected-to-empty transition. Restored is
                                    // fired once when clients reappear.
                                    if (bFirstTime || bConnectedState == true)
                                    {
                                        EventManagerArgs args = new EventManagerArgs("NvrWatchdog");
                                        args.Args.Add("NvrServerDetectMethod", RecorderService.NvrServerDetectMethod.RtspServerApiHeartbeat);
                                        EventManager.GetInstance().Fire(this, "System/NvrServerApiHeartbeatLost", args);
                                        bConnectedState = false;
                                    }
                                }
                                else
                                {
                                    // Restored fires once per change from empty to connected, and
                                    // also on the first check that finds clients, because
                                    // bConnectedState starts false.
                                    if (bConnectedState == false)
                                    {

                                        EventManagerArgs args = new EventManagerArgs("NvrWatchdog");
                                        args.Args.Add("NvrServerDetectMethod", RecorderService.NvrServerDetectMethod.RtspServerApiHeartbeat);
                                        EventManager.GetInstance().Fire(this, "System/NvrServerApiHeartbeatRestored", args);
                                        bConnectedState = true;
                                    }
                                }

                            }
                            bFirstTime = false;
                            // Read again after each enabled check, so a changed setting takes
                            // effect on the next wait.
                            nTimeout = (server.NvrRtspWatchdogTimeout * 1000);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #endregion

        #region IStatisticProviders

        [StatisticAttribute("media", true)]
        public List<StatisticElement> Statistics
        {
            get
            {
                // Built under the client lock, so the client count and the per-client entries
                // agree.
                List<StatisticElement> statValues = new List<StatisticElement>();
                lock (m_ClientDictionary)
                {
                    try
                    {
                        // Each client's statistics are numbered from 1 in dictionary order, so the
                        // numbers can shift between calls.
                        statValues.Add(StatisticElement.CreateValue("media/rtsp/start.listener.failed", m_StartListenerFailed, needTrap: false, resetOnServiceReboot: true));

                        statValues.Add(StatisticElement.CreateValue("media/rtsp/total.clients", m_ClientDictionary.Values.Count, needTrap: false, resetOnServiceReboot: true));

                        statValues.Add(StatisticElement.CreateValue("media/rtsp/destination.already.registered", s_DestinationAlreadyRegisteredCounter, needTrap: false, resetOnServiceReboot: true));

                        statValues.Add(StatisticElement.CreateValue("media/rtsp/channel.already.used", s_ChannelAlreadyUsedCounter, needTrap: false, resetOnServiceReboot: true));

                        statValues.Add(StatisticElement.CreateValue("media/rtsp/session.timedout", s_SessionTimedoutCounter, needTrap: false, resetOnServiceReboot: true));

                        statValues.Add(StatisticElement.CreateValue("media/rtsp/no.session.in.client", s_NoMoreSessionInClientCounter, needTrap: false, resetOnServiceReboot: true));

                        int clientCounter = 0;
                        foreach (RtspClientInfo item in m_ClientDictionary.Values)
                        {
                            clientCounter++;
                            // Each client appends its own values under a prefix such as
                            // media/rtsp/client.1.
                            item.ClientSession.GetStatistics("media/rtsp/client." + clientCounter.ToString(), statValues);
                        }
                    }
                    catch (System.Exception e)
                    {
                        m_Logger.Log(TraceModule.RTSPSERVICE, Ion.Framework.Logging.TraceLevel.TRACE_IMPORTANT, e.ToString());
                    }
                }
                return statValues;
            }
        }

        /// <summary>
        /// Static counter shared by every instance and published as
        /// media/rtsp/destination.already.registered. The setter writes under s_CounterLockObject.
        /// </summary>
        public static long DestinationAlreadyRegistered
        {
            get
            {
                return s_DestinationAlreadyRegisteredCounter;
            }
            set
            {
                lock (s_CounterLockObject)
                {
                    s_DestinationAlreadyRegisteredCounter = value;
                }
            }
        }

        /// <summary>
        /// Static counter published as media/rtsp/channel.already.used, and set under the shared
        /// counter lock.
        /// </summary>
        public static long ChannelAlreadyUsed
        {
            get
            {
                return s_ChannelAlreadyUsedCounter;
            }
            set
            {
                lock (s_CounterLockObject)
                {
                    s_ChannelAlreadyUsedCounter = value;
                }
            }
        }

        /// <summary>
        /// Static counter published as media/rtsp/session.timedout, and set under the shared
        /// counter lock.
        /// </summary>
        public static long SessionTimedOut
        {
            get
            {
                return s_SessionTimedoutCounter;
            }
            set
            {
                lock (s_CounterLockObject)
                {
                    s_SessionTimedoutCounter = value;
                }
            }
        }

        /// <summary>
        /// Static counter published as media/rtsp/no.session.in.client, and set under the shared
        /// counter lock.
        /// </summary>
        public static long NoMoreSessionsInClient
        {
            get
            {
                return s_NoMoreSessionInClientCounter;
            }
            set
            {
                lock (s_CounterLockObject)
                {
                    s_NoMoreSessionInClientCounter = value;
                }
            }
        }

        /// <summary>
        /// The counters start at 0 when the type loads, and this class never resets them.
        /// </summary>
        private static long s_DestinationAlreadyRegisteredCounter = 0;
        private static long s_ChannelAlreadyUsedCounter = 0;
        private static long s_SessionTimedoutCounter = 0;
        private static long s_NoMoreSessionInClientCounter = 0;
        private static readonly object s_CounterLockObject = new object();

        #endregion

        #region IEventSubscribers
        /// <summary>
        /// Lists the handlers explicitly, one entry for each of the twelve methods marked with
        /// EventSubscriber above.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();

            subscribers.Add(new EventSubscriberAttribute("System/BoardStarted", OnCpuStart));

            subscribers.Add(new EventSubscriberAttribute("System/InstancesUpdated", OnInstanceUpdate));
            subscribers.Add(new EventSubscriberAttribute("VideoInput/VideoSource/StreamingConfigurationChanged", OnVideoSourceStreamingConfigurationChanged));
            subscribers.Add(new EventSubscriberAttribute("AudioInput/AudioSource/StreamingConfigurationChanged", OnAudioSourceStreamingConfigurationChanged));
            subscribers.Add(new EventSubscriberAttribute("System/StreamingConfigurationChanged", OnSystemStreamingConfigurationChanged));
            subscribers.Add(new EventSubscriberAttribute("MediaInput/EndOfStream", OnMediaEndOfStream));
            subscribers.Add(new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChange));
            subscribers.Add(new EventSubscriberAttribute("AccessControl/UserRemoved", OnUserRemoved));
            subscribers.Add(new EventSubscriberAttribute("RTSP/RtpTcpSocketError", OnRtpSocketError));
            subscribers.Add(new EventSubscriberAttribute("System/ActivateLog", OnActivateLog));

            subscribers.Add(new EventSubscriberAttribute("VideoInput/VideoSource/VideoSourceType", OnVideoSourceTypeChanged));
            subscribers.Add(new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered));
            return subscribers.GetEnumerator();
        }

        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            List<StatisticAttribute> sa = new List<StatisticAttribute>();
            // The lambda reads Statistics on each call, so every poll gets fresh values.
            sa.Add(new StatisticAttribute("media", true, () => Statistics));
            return sa.GetEnumerator();
        }
        #endregion

    }
}
