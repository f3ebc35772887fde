/*
 * Runs the device's embedded HTTP server as a framework service. It reads ports and authentication
 * settings from a persisted configuration, builds one shared HttpServer with service, protocol and
 * file modules, and opens listeners per board as boards start, stop or register. Listener state
 * lives in two maps: binding info keyed by port and board listener info keyed by board id. These
 * are changed by CreateOrUpdateBindingInfo, StartHttpConnections and StopHttpConnections under
 * m_BoardListenersLock. Initialize creates the server but opens no listener; the board-started
 * event opens them, registers for discovery and starts a watchdog thread that polls an internal
 * loopback listener and feeds Validate. Property setters and SetProperties persist changes and
 * restart listeners, often on a separate thread after a delay, and the service also runs an
 * optional FTP server and exposes statistics.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Transactions;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Http.FormDecoders;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.IonmDns;
using Ion.Services.Core;
using Ion.Services.Core.Authentication;
using Ion.Services.Core.Common;
using Ion.Services.Ftp;
using Ion.Services.Media.SnapshotRecorder;
using Ion.Services.Web.Core;

using WebSocketSharp.Server;
using Ion.Services.Web.Data;
using HttpServer;
using HttpServer.HttpModules;
#endregion

namespace Ion.Services.Web
{
    #region WebServerService
    /// <summary>
    /// Service registered with the framework through these attributes and exposing the IWebServer,
    /// IInternalWebServerService and IStatisticProviders members below; every listener it opens
    /// belongs to the single HttpServer held in m_HttpServer.
    /// </summary>
    [DisplayName("Web Server Service")]
    [Description("Web Server")]
    [ServiceIdentifier("WebServerService")]
    [ServiceCategory("2CADBCC6-2E52-4a5f-B296-D5CED58093C0")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Web.Data.WebServerServiceConfiguration, Ion.Services.Web")]
    [HealthCheck("WebServerService", "WebServer Service", "internalservice", "Internal Services")]
    public sealed class WebServerService : BaseService, IWebServer, IInternalWebServerService, IStatisticProviders
    {
        #region Methodes
        /// <summary>
        /// Registers the configurable property names with the base service and binds event topics
        /// to handlers; 'System/BoardStarted' gets two callbacks, OnCpuStart and OnPostCpuStart.
        /// The certificate-change subscription made here is removed again in Shutdown.
        /// </summary>
        public WebServerService()
            : base("webserver", true)
        {
            m_Logger = IonLogger.GetInstance();

            // If the certificate has been modified, raise an event to rebind the webserver to the https port with the new certificate
            CertManager.GetInstance().OnCertificateStateChanged += new CertificateStateChangedHandler(WebServerService_OnCertificateStateChanged);

            // Each name is a property member declared below; several are passed through the c_
            // constants that also serve as configuration keys and as the item names checked in
            // ValidatePropertyChanges.
            AddPropertyRegInfo("Url");
            AddPropertyRegInfo("ProtocolVersion");
            AddPropertyRegInfo(WebServerService.c_ServerPort);
            AddPropertyRegInfo(WebServerService.c_SslServerPort);
            AddPropertyRegInfo(WebServerService.c_UseHTTPS);
            AddPropertyRegInfo(WebServerService.c_AcceptHttpsOnly);
            AddPropertyRegInfo(WebServerService.c_AuthenticationMode);
            AddPropertyRegInfo(WebServerService.c_DiscoveryDomain);
            AddPropertyRegInfo("HttpDigestNonceTimeout");
            AddPropertyRegInfo("AllowMD5");
            AddPropertyRegInfo("EnableAuthenticationDelayOnFailure");
            AddPropertyRegInfo("AuthenticationDelayOnFailure");
            AddPropertyRegInfo("AuthenticationFailureAttempts");
            AddPropertyRegInfo("EnableFtp");
            AddPropertyRegInfo("FtpServerPort");

            // Every handler bound here except OnPostCpuStart also carries an EventSubscriber
            // attribute naming the same topic.
            AddEventSubscriber("System/ArchiveStorageInitialized", OnArchiveStorageInitialized);
            AddEventSubscriber("System/BoardStarted", OnCpuStart, OnPostCpuStart);
            AddEventSubscriber("System/BoardStopped", OnCpuStop);
            AddEventSubscriber("System/OnAgentStarted", OnAgentStarted);
            AddEventSubscriber("System/InstancesUpdated", OnInstanceUpdate);
            AddEventSubscriber("System/ComponentsChange", OnComponentsChange);
            AddEventSubscriber("System/IpChange", OnIpChange);
            AddEventSubscriber("System/PreIpChange", OnPreIpChange);
            AddEventSubscriber("System/ActivateLog", OnActivateLog);
            AddEventSubscriber("System/PrivateDataStoreChanged", OnDataStoreMoved);
        }
        #endregion


        /// <summary>
        /// Gets the authentication backoff tracker.
        /// </summary>
        /// <value>
        /// The authentication delay on failure tracker.
        /// </value>
        public IAuthenticationBackoffTracker AuthenticationBackoffTracker
        {
            get
            {
                // The same instance is handed to the HttpServer whenever CreateWebServer builds
                // one, so callers see the tracker the server itself uses.
                return m_AuthenticationBackoffTracker;
            }
        }

        #region BaseService Overrides

        /// <summary>
        /// Readonly and created with the service, so the tracker survives a server being dropped in
        /// Shutdown and rebuilt later.
        /// </summary>
        private readonly AuthenticationBackoffTracker m_AuthenticationBackoffTracker = new AuthenticationBackoffTracker();

        /// <summary>
        /// Upper bound of simultaneous clients handed to the HttpServer in CreateWebServer;
        /// Initialize lowers it to 25 on some board types before that happens.
        /// </summary>
        private int m_MaxConcurrentClients = 100;

        /// <summary>
        /// Initializes the service.
        /// Is called once by the <see cref="ServiceManager"/>.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            // Creates the XML-backed configuration store from embedded resources, then loads the
            // configuration object every property accessor reads through m_Configuration. Any
            // exception in this block marks the service critical with invalid_data_format and
            // returns false instead of propagating.
            try
            {
                Ion.Framework.BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.This);
                BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

                CreateDatabase("WebServerConfiguration.xml", "WebServerConfiguration", Resource.ResourceManager);

                // Retrieve the configuration storage object
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("WebServerService", base.GetType().Name, typeof(Ion.Services.Web.Data.WebServerServiceConfiguration), false);

                // Emulator: the stored port is replaced by the override port from
                // ConfigurationSettings and persisted. MP25: the ports 48000 and 48443 are written
                // only while m_DatabaseAlreadyCreated is false, so a store that already existed
                // keeps the ports it had.
                if (boardType == BoardInfoBoardType.Emulator)
                {
                    ServerPort = System.Convert.ToUInt16(ConfigurationSettings.GetInstance().OverrideWebServerPort);
                    m_Configuration.Persist();
                }
                else if (boardType == BoardInfoBoardType.MP25 && !m_DatabaseAlreadyCreated)
                {
                    ServerPort = 48000;
                    SslServerPort = 48443;
                    m_Configuration.Persist();
                }
                // Calls CleanupStore on the firmware update store, the same store CreateWebServer
                // later hands to the multipart and byte-stream form decoders.
                EnvironmentInfo.CleanupStore(SystemConstants.FirmareUpdateStore);
            }
            catch
            {
                Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initializes the service.
        /// Is called once by the <see cref="ServiceManager"/>.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            // Removes one specific HTML file from the web directory when it exists; a missing web
            // directory or missing file is skipped without error.
            if (EnvironmentInfo.GetWebDirectory() is DirectoryInfo di)
            {
                string deFile = Path.Combine(di.FullName, "SilverIon-de.html");
                if (File.Exists(deFile))
                    File.Delete(deFile);
            }


            // Some platforms support only 25 concurrent clients maximum
            Ion.Framework.BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.This);
            bool isMobile = BoardInfoWrapper.IsMobile();
            // Crystal and M120B, plus M42_2, M310, Ch314 and MP24 in the default branch, get 25
            // clients; every other board keeps the field's initial 100.
            switch (boardType)
            {
                case BoardInfoBoardType.Crystal:
                case BoardInfoBoardType.M120B:
                    m_MaxConcurrentClients = 25;
                    break;
                default:
                    if ((boardType == Ion.Framework.BoardInfoBoardType.M42_2) ||
                        (boardType == Ion.Framework.BoardInfoBoardType.M310) ||
                        (boardType == Ion.Framework.BoardInfoBoardType.Ch314) ||
                        (boardType == Ion.Framework.BoardInfoBoardType.MP24))
                        m_MaxConcurrentClients = 25;
                    break;
            }

            // With the ip.camera feature the extra per-board listeners start from 8000 (HTTP) and
            // 8500 (HTTPS) instead of 8080 and 8010, so board 3 would listen on 8003 and 8503
            // rather than 8083 and 8013.
            if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("ip.camera") == true)
            {
                m_MultiCpuStartHttpPort = 8000;
                m_MultiCpuStartSslHttpPort = 8500;
            }

            // Setup the webserve to use the system service to retrieve host info
            m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            // m_SystemService is needed later, for example by the IPv6 bind test in
            // ValidatePropertyChanges; without it the service is marked critical with an
            // initialization error tagged 'System' and initialization stops with false.
            if (m_SystemService == null)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Error, "Cannot access the System service");
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, "System", HealthCheckErrorCode.initialization);
                return false;
            }

            // Prepare the watchdog http request string
            StringBuilder sbUrl = new StringBuilder();
            sbUrl.Append(string.Format("GET /services/system.ion?sel=echo&param={0} HTTP/1.1\r\n", c_ChallengeString));
            sbUrl.Append("ionapiversion: 100\r\n");
            sbUrl.Append("Host: 127.0.0.1\r\n");
            sbUrl.Append("Connection: Close\r\n");
            sbUrl.Append("\r\n");
            m_BufferWatchdogHttpServerRequest = Encoding.ASCII.GetBytes(sbUrl.ToString());

            // CreateWebServer runs only after base initialization succeeds; both failure paths
            // mark the service critical, and only the base failure adds internal_error here
            // because CreateWebServer records its own initialization error code.
            if (base.Initialize() == true)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Verbose, "CreateWebServer");
                if (CreateWebServer() == false)
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    return false;
                }
            }
            else
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        public override void PostInitialize()
        {
            // Registers the HTTP services by type name and path segment; when the render-useless
            // mode is active only the configuration, security and system services are registered.
            // An exception anywhere in this block is only written to the console, so later steps
            // such as websocket start and FTP start are skipped without failing the service.
            try
            {
                base.PostInitialize();

                bool isCpuRenderUseless = ServiceManager.GetInstance().IsRenderUselessActive();

                // Initialize the http services
                HttpServicesManager httpServicesManager = HttpServicesManager.GetInstance();

                httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpConfigurationService", "configuration", true, false);
                if (isCpuRenderUseless == false)
                    httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpConfigurationErrorService", "error", false, false);

                httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpSecurityService", "security", false, false);

                if (isCpuRenderUseless == false)
                    httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpMediaService", "media", true, true);

                httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpSystemService", "system", true, true);

                if (isCpuRenderUseless == false)
                {
                    httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpIOService", "io", true, false);
                    httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpThirdPartiesService", "thirdparties", true, false);

                    // The cloud service is registered only outside render-useless mode and only
                    // when the cloud providers feature is supported.
                    if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("provider.cloudservicesproviders") == true)
                    {
                        httpServicesManager.RegisterHttpService("Ion.Services.Web, Ion.Services.Web.HttpCloudService", "cloud", true, false);
                    }
                }
                // Register and start the websocket services
                WebSocketSharp.Server.WebSocketServiceManager instance = WebSocketSharp.Server.WebSocketServiceManager.GetInstance();
                instance.Add<Ion.Services.Web.WebSocketMediaService>(WebSocketMediaService.Path);
                instance.Add<Ion.Services.Web.WebSocketSystemService>(WebSocketSystemService.Path);
                // Starts the websocket media and system services added just above; Shutdown later
                // stops them with an immediate close.
                instance.Start();

                // Start the singleton here  
                HttpAttributeInfoManager.GetInstance();

                //start FTP server for all ports and bind all ips
                StartFtpServer();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Shuts down this instance.
        /// </summary>
        public override void Shutdown()
        {
            // Tears down in a fixed order: the watchdog's loopback listener first, then the
            // certificate handler, the watchdog stopwatch and thread, and only then the HttpServer
            // with its file module lists. FTP, websocket, HTTP service and event managers follow,
            // with base.Shutdown last. An exception at any step skips the remaining steps and is
            // logged at verbose level.
            try
            {
                // int.MaxValue is the board id CreateWebServer gives to the internal watchdog
                // listener, so only that listener is closed here.
                StopHttpConnections(int.MaxValue);
                CertManager.GetInstance().OnCertificateStateChanged -= WebServerService_OnCertificateStateChanged;
                if (m_StopWatchWatchDog != null)
                {
                    m_StopWatchWatchDog.Stop();
                    m_StopWatchWatchDog.Dispose();
                    m_StopWatchWatchDog = null;
                }
                StopWatchdog();

                if (m_HttpServer != null)
                {
                    // Detaching the diagnostic handler before Stop means no diagnostic raised
                    // afterwards can reach HttpServerDiagnosticThrown and schedule a restart
                    // thread for a server being disposed.
                    m_HttpServer.HttpServerDiagnosticThrown -= m_HttpServerDiagnosticHandler;
                    m_HttpServer.Stop();
                    m_HttpServer.Dispose();
                    m_HttpServer = null;
                    m_HttpServerDiagnosticHandler = null;
                    m_MediaStoreFileModules.Clear();
                    m_SnapshotStoreFileModules.Clear();
                }

                // Cleared so that a later start of board 0 again counts as the first one in
                // OnCpuStart, which registers for discovery and resets authentication on that
                // start.
                m_MainBoardServerStarted = false;

                StopFtpServer();

                // close websocket server immediately
                WebSocketServiceManager.GetInstance().Stop(new WebSocketSharp.CloseEventArgs(), true, true);

                // Dispose services in manager
                HttpServicesManager.GetInstance().Dispose();

                // Dispose HttpEventManager
                HttpEventManager.GetInstance().Dispose();

                base.Shutdown();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Verbose, ex.ToString());
            }
        }

        public override System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> SetProperties(System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> properties)
        {
            // The ports are captured before anything changes so the binding map can be re-keyed
            // afterwards if a port was part of this update.
            bool restartHttpServer;
            bool restartAuthentication;
            bool registerForDiscovery;
            bool mustSave;
            ushort previousPort = ServerPort;
            ushort previousSslPort = SslServerPort;

            // A false result leaves every property unapplied and returns them with the statuses
            // ValidatePropertyChanges set: notwritable for another board's context, or invalid
            // with the current port restored as the value.
            if (ValidatePropertyChanges(properties, out restartHttpServer, out restartAuthentication, out registerForDiscovery, out mustSave) == false)
            {
                return properties;
            }
            // The configuration is enlisted with the mustSave flag from validation, and the base
            // class applies the values inside the same transaction scope; Complete commits only
            // when nothing threw. Any failure is turned into InvalidDataException and the scope is
            // disposed without completing.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    m_Configuration.Enlist(mustSave);
                    base.SetProperties(properties);
                    scope.Complete();
                }
                catch
                {
                    throw new InvalidDataException();
                }
            }

            // Update the ListenerBindingInfo with new port, if needed
            if (previousPort != ServerPort)
            {
                // Replace port key
                ListenerBindingInfo bindingInfo = null;
                // The existing entry is moved, not recreated: the same ListenerBindingInfo object
                // is referenced by its board listener entry, so changing Port in place is what
                // lets the restart pick up the new port. Example: ServerPort changed from 80 to
                // 8081 moves the entry from key 80 to key 8081 and sets its Port to 8081.
                bindingInfo = m_ListenerBindingInfo[previousPort];
                m_ListenerBindingInfo.Remove(previousPort);
                bindingInfo.Port = ServerPort;
                m_ListenerBindingInfo[bindingInfo.Port] = bindingInfo;
            }
            if (previousSslPort != SslServerPort)
            {
                // Replace port key
                ListenerBindingInfo bindingInfo = null;
                // Same re-keying for the HTTPS entry, keyed by the previous SSL port.
                bindingInfo = m_ListenerBindingInfo[previousSslPort];
                m_ListenerBindingInfo.Remove(previousSslPort);
                bindingInfo.Port = SslServerPort;
                m_ListenerBindingInfo[bindingInfo.Port] = bindingInfo;
            }


            // Update the redirection rules
            UpdateHttpsRedirectRule();

            // Restart http server in other thread
            if (restartHttpServer || restartAuthentication)
            {
                // With bid -1 this recomputes the default ports and addresses and updates the
                // IpBind of the entries now keyed under those ports; no board entry is added
                // because bid is negative. The restart then runs on a new thread, sleeps 3
                // seconds, stops every listener and reopens them.
                CreateOrUpdateBindingInfo(-1);
                RestartServerInfo restartServerInfo = new RestartServerInfo()
                {
                    RegisterDiscovery = registerForDiscovery,
                    DelayedStart = true,
                    RestartAuthentication = restartAuthentication
                };
                ThreadManager.GetInstance().CreateThread("StartHttpServer", RestartHttpServer, true, null, restartServerInfo);
            }

            // A discovery-only change, such as DiscoveryDomain alone, re-registers without
            // touching the listeners; when a restart was scheduled, RestartHttpServer starts the
            // discovery registration itself after reopening.
            if (!restartHttpServer && registerForDiscovery)
            {
                ThreadManager.GetInstance().CreateThread("RegisterForDiscovery", new ThreadStart(RegisterForDiscovery), true, null);
            }

            return properties;
        }

        /// <summary>
        /// After the base reloads the named values, a delayed full restart with authentication
        /// reset and discovery registration is always scheduled, whatever properties were named.
        /// </summary>
        public override System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> ReloadProperties(Ion.Framework.PropertyNameList propertyNames)
        {
            var lst = base.ReloadProperties(propertyNames);

            // Restart http server in other thread
            RestartServerInfo restartServerInfo = new RestartServerInfo() { RegisterDiscovery = true, DelayedStart = true, RestartAuthentication = true };
            ThreadManager.GetInstance().CreateThread("StartHttpServer", RestartHttpServer, true, null, restartServerInfo);

            return lst;
        }
        #endregion

        #region Watchdog Part

        /// <summary>
        /// Health check driven by m_WatchdogLoopCountdown. -1 means the watchdog is not armed (no
        /// listener started yet, or StopWatchdog ran), so there is nothing to check. Listener
        /// starts and each valid watchdog reply set it to 5; each call here consumes one. With no
        /// replies: 5 to 4 returns true, then 3, 2, 1 and 0 each return true with a warning, and
        /// the sixth call finds 0 and returns false.
        /// </summary>
        public override bool Validate()
        {
            if (m_WatchdogLoopCountdown == -1)
            {
                // Nothing to validate
                return true;
            }

            if (m_WatchdogLoopCountdown <= 0)
            {
                // Unknown http service state
                return false;
            }

            m_WatchdogLoopCountdown--;

            if (m_WatchdogLoopCountdown <= 3)
            {
                IonLogger.GetInstance().Log(TraceModule.WebServer, TraceLevel.Warning, "Missed an Http Poll server is alive. Count = {0}", m_WatchdogLoopCountdown);
            }

            return true;
        }
        #endregion

        #region IWebServer Methods

        /// <summary>
        /// Gets the listener binding information associated with a port.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public ListenerBindingInfo GetListenerBindingInfo(int port)
        {
            // Returns a new ListenerBindingInfo built from the stored one, so callers do not
            // receive the instance that SetProperties re-keys and mutates; null when nothing is
            // bound to the port.
            if (m_ListenerBindingInfo.ContainsKey(port))
            {
                return new ListenerBindingInfo(m_ListenerBindingInfo[port]);
            }
            return null;
        }

        /// <summary>
        /// Gets the listener binding information from cpu id.
        /// </summary>
        /// <param name="boardId">The assigned cpu id.</param>
        /// <returns></returns>
        public ListenerBindingInfo GetListenerBindingInfoFromBoardId(int boardId)
        {
            // Board ids above 0 map to m_MultiCpuStartHttpPort + id, so board 2 with the default
            // base 8080 looks up key 8082; 0 and negative ids fall back to the main ServerPort
            // entry. A new ListenerBindingInfo is returned, or null when the key is absent.
            if (boardId > 0)
            {
                int key = m_MultiCpuStartHttpPort + boardId;
                if (m_ListenerBindingInfo.ContainsKey(key) == true)
                {
                    return new ListenerBindingInfo(m_ListenerBindingInfo[key]);
                }
            }
            else
            {
                int key = ServerPort;
                if (m_ListenerBindingInfo.ContainsKey(key) == true)
                {
                    return new ListenerBindingInfo(m_ListenerBindingInfo[key]);
                }
            }
            return null;
        }

        #endregion

        #region Internal WebServer Methodes

        public void ExecuteInternalHttpRequest(string request, string payload)
        {
            int serverPort = 0;

            // Pushes a raw request string through the server's ExecuteInternalRequest on the main
            // port, with InternalHttpRequestStreamReader supplying m_BufferHttpInternalRequest as
            // the request bytes. The lock keeps a concurrent call from replacing the shared buffer
            // while the server is still reading it.
            lock (m_LockService)
            {
                serverPort = ServerPort;

                ReadStreamHandler readStreamHandler = InternalHttpRequestStreamReader;
                WriteStreamHandler writeStreamHandler = InternalHttpRequestStreamWriter;
                m_BufferHttpInternalRequest = Encoding.ASCII.GetBytes(request);
                m_HttpServer.ExecuteInternalRequest(serverPort, readStreamHandler, writeStreamHandler);
            }
        }

        /// <summary>
        /// Copies the whole pending request into the server's buffer at position 0 and reports its
        /// full length as the number of bytes read.
        /// </summary>
        public int InternalHttpRequestStreamReader(byte[] buffer, int offset, int size)
        {
            Buffer.BlockCopy(m_BufferHttpInternalRequest, 0, buffer, 0, m_BufferHttpInternalRequest.Length);
            return m_BufferHttpInternalRequest.Length;
        }

        public void InternalHttpRequestStreamWriter(byte[] buffer, int offset, int size)
        {
            string response = Encoding.ASCII.GetString(buffer);
        }

        #endregion

        #region Register and Unregister HttpModules

        /// <summary>
        /// Adds the module to the shared server and then starts it; the object overloads below cast
        /// and delegate here.
        /// </summary>
        public void RegisterHttpModule(HttpModule httpModule)
        {
            m_HttpServer.Add(httpModule);
            httpModule.Start();
        }

        /// <summary>
        /// The module is removed from the server before it is stopped.
        /// </summary>
        public void UnRegisterHttpModule(HttpModule httpModule)
        {
            m_HttpServer.Remove(httpModule);
            httpModule.Stop();
        }

        /// <summary>
        /// Accepts any object but throws a plain Exception when it is not an HttpModule; null
        /// throws as well because the 'as' cast yields null.
        /// </summary>
        public void RegisterHttpModule(object httpModule)
        {
            HttpModule module = httpModule as HttpModule ?? throw new Exception();
            RegisterHttpModule(module);
        }

        public void UnRegisterHttpModule(object httpModule)
        {
            HttpModule module = httpModule as HttpModule ?? throw new Exception();
            UnRegisterHttpModule(module);
        }
        #endregion


        #region Event Subscribers

        // Called when a new media store is available
        [EventSubscriber("System/ArchiveStorageInitialized")]
        public void OnArchiveStorageInitialized(object sender, string topicName, EventArgs e)
        {
            // Rebuilds the media and snapshot store file modules from the current archive base
            // paths whenever a store is initialized.
            SetArchiveStorageFileModule();
        }

        // Called when a remote, local or emulated CPU is started
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            // Handles the start of board boardId. For a new non-external board it creates the
            // board's binding info and opens its listeners; for board 0 it also registers for
            // discovery, marks the main server started and starts the watchdog. For a new external
            // board it only adds the onvif module on Emulator and MP25 boards, where
            // CreateWebServer left it out. Starts not flagged as new are ignored, and a missing
            // IsExternal counts as false.
            ProfilerHelper.Start("OnCpuStart", "WebServerService");
            Ion.Framework.EventManagerArgs eventArgs = (Ion.Framework.EventManagerArgs)e;
            int boardId = Convert.ToInt32(eventArgs[EventArgsNames.BoardId]);
            bool isNew = Convert.ToBoolean(eventArgs[EventArgsNames.IsNew]);
            bool isExternal = false;

            if (eventArgs[EventArgsNames.IsExternal] != null)
            {
                isExternal = Convert.ToBoolean(eventArgs[EventArgsNames.IsExternal]);
            }

            try
            {
                if (isNew == true)
                {
                    if (isExternal == false)
                    {
                        CreateOrUpdateBindingInfo(boardId);

                        bool registerForDiscovery = false;
                        if (boardId == 0 && m_MainBoardServerStarted == false)
                        {
                            registerForDiscovery = true;
                        }
                        // The second argument is RestartHttpServer's authentication-reset flag, so
                        // the digest and onvif authentication modules are installed only on the
                        // first start of board 0 while m_MainBoardServerStarted is still false;
                        // later board starts keep the existing modules.
                        RestartHttpServer(false, registerForDiscovery);
                        // Register to discovery is the one board is main cpu
                        if (boardId == 0)
                        {
                            // Discovery registration runs on its own ThreadManager thread; the
                            // watchdog starts only after the restart above has opened the
                            // listeners, including the loopback watchdog listener.
                            ThreadManager.GetInstance().CreateThread("RegisterForDiscovery", new ThreadStart(RegisterForDiscovery), true, null);
                            m_MainBoardServerStarted = true;

                            // The http server gets restarted... Start the watchdog thread as last call
                            StartWatchdog();
                        }
                    }
                    else
                    {
                        switch (BoardInfoWrapper.GetBoardType(BoardInfoBoard.This))
                        {
                            case BoardInfoBoardType.Emulator:
                            case BoardInfoBoardType.MP25:
                                // IsHttpModuleRegistered keeps a second onvif module from being
                                // added when several external boards start.
                                if (m_HttpServer.IsHttpModuleRegistered("onvif") == false)
                                {
                                    if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("onvif.protocol") == true)
                                    {
                                        m_HttpServer.Add(new HttpOnVifServiceModule());
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Service, ex);
            }
            ProfilerHelper.Stop("OnCpuStart", "WebServerService");
        }

        /// <summary>
        /// Second callback of the board-started topic: for a new board it rebuilds the HTTP
        /// attribute metadata and then fires 'Web/ServerReady' with source 'WebServer'. Exceptions
        /// are logged, not rethrown.
        /// </summary>
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnPostCpuStart", "WebServerService");
            bool isNew = Convert.ToBoolean(((Ion.Framework.EventManagerArgs)e)[EventArgsNames.IsNew]);

            try
            {
                if (isNew == true)
                {
                    // Initialize each attribute metadata
                    HttpAttributeInfoManager.GetInstance().BuildHttpComponentCollections();

                    // Notify to any other components the webserver ready

                    Ion.Framework.EventManagerArgs webServerEventArgs = new Ion.Framework.EventManagerArgs("WebServer");
                    Ion.Framework.Core.EventManager.GetInstance().Fire("WebServer", "Web/ServerReady", webServerEventArgs);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Service, ex);
            }
            ProfilerHelper.Stop("OnPostCpuStart", "WebServerService");
        }

        /// <summary>
        /// Occurs when [cpu stop].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            // A board id of 0 or less is ignored, so a stop of the main board leaves its listeners
            // open. For other boards, under the board lock, the listeners are stopped and both
            // current ports are removed from the binding map before the board entry is dropped;
            // any exception is swallowed.
            int boardId = Convert.ToInt32(((Ion.Framework.EventManagerArgs)e)[EventArgsNames.BoardId]);

            if (boardId > 0)
            {
                try
                {
                    lock (m_BoardListenersLock)
                    {
                        StopHttpConnections(boardId);
                        BoardListenerInfo bli;
                        if (m_BoardListeners.TryGetValue(boardId, out bli) == true)
                        {
                            m_ListenerBindingInfo.Remove(bli.CurrentPort);
                            m_ListenerBindingInfo.Remove(bli.CurrentSslPort);
                            m_BoardListeners.Remove(boardId);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Called when [agent started].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/OnAgentStarted")]
        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            // Only records a profiler start and stop pair; no listener state changes.
            ProfilerHelper.Start("OnAgentStarted", "WebServer");
            ProfilerHelper.Stop("OnAgentStarted", "WebServer");
        }

        /// <summary>
        /// Occurs when notification is received that the Instances collection was updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/InstancesUpdated")]
        public void OnInstanceUpdate(object sender, string topicName, EventArgs e)
        {
            Ion.Framework.EventManagerArgs eventArgs = (Ion.Framework.EventManagerArgs)e;
            // Only logs the source of the update at verbose level.
            m_Logger.Log(TraceModule.WebServer, TraceLevel.Verbose, "Instance update required by {0}", eventArgs.Source);
        }

        /// <summary>
        /// Joins the component names with commas into an XML fragment and sends it to HTTP event
        /// subscribers as 'componentschange'. Example: ['io', 'media'] with status 'added' gives
        /// &lt;components status='added'&gt;io,media&lt;/components&gt;. A null or empty list sends
        /// nothing.
        /// </summary>
        private static void FireHttpEvent(List<string> Components, string Status)
        {
            if (Components != null && Components.Count > 0)
            {
                StringBuilder updatedComponents = new StringBuilder();

                bool first = true;
                foreach (string s in Components)
                {
                    // append , between elements
                    if (!first)
                    {
                        updatedComponents.Append(",");
                    }
                    updatedComponents.Append(s);
                    first = false;
                }
                // append the components name
                Ion.Framework.EventManagerArgs httpEventArgs = new Ion.Framework.EventManagerArgs("system");
                string eventSubType = string.Format("<components status='{0}'>{1}</components>", Status, updatedComponents);

                HttpEventManager.GetInstance().SendEvent("System/ComponentsChange", "componentschange", eventSubType, httpEventArgs);
            }
        }

        /// <summary>
        /// Occurs when notification is received that the collection of service is changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/ComponentsChange")]
        public void OnComponentsChange(object sender, string topicName, EventArgs e)
        {
            // Sends up to three separate events in the order removed, updated, added; each list is
            // read with 'as', so a missing or non-list value counts as no change for that status.
            Ion.Framework.EventManagerArgs eventArgs = (Ion.Framework.EventManagerArgs)e;
            List<string> compList = eventArgs[EventArgsNames.Removed] as List<string>;

            if (compList != null && compList.Count > 0)
            {
                FireHttpEvent(compList, "removed");
            }

            compList = eventArgs[EventArgsNames.Updated] as List<string>;
            if (compList != null && compList.Count > 0)
            {
                FireHttpEvent(compList, "updated");
            }

            compList = eventArgs[EventArgsNames.Added] as List<string>;

            if (compList != null && compList.Count > 0)
            {
                FireHttpEvent(compList, "added");
            }
        }

        /// <summary>
        /// This event is fired from the SystemService when the IP address detected in the system has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("System/IpChange")]
        public void OnIpChange(object sender, string topicName, EventArgs e)
        {
            Ion.Framework.EventManagerArgs eventArgs = (Ion.Framework.EventManagerArgs)e;

            bool isPublic = Convert.ToBoolean(eventArgs[EventArgsNames.IsPublic]);
            if (isPublic == true && m_MainBoardServerStarted == true)
            {
                lock (m_LockService)
                {
                }
            }
        }

        [EventSubscriber("System/PreIpChange")]
        public void OnPreIpChange(object sender, string topicName, EventArgs e)
        {
            if (m_MainBoardServerStarted == true)
            {
                Ion.Framework.EventManagerArgs eventArgs = (Ion.Framework.EventManagerArgs)e;
            }
        }

        private void VerifyWebServerStatus(object unused)
        {
            lock (m_LockService)
            {
                m_WatcherTimer.Dispose();
                m_WatcherTimer = null;

                if (m_HttpServer == null || m_HttpServer.IsStarted == false)
                {
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Warning, "Http server has been restarted by the internal watcher");

                    // Restart Http Server
                    RestartServerInfo restartServerInfo = new RestartServerInfo { RegisterDiscovery = true, DelayedStart = false, IpChanged = true };
                    RestartHttpServer(restartServerInfo);

                    // Restart the watchdog thread
                    StartWatchdog();
                }
            }
        }

        #endregion

        #region Callback

        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs evtArgs = (EventManagerArgs)e;
            // Reacts only when the module name is 'http', compared case-insensitively; Enable is
            // cast directly to bool, so a non-bool value throws. The flag is kept in m_LogActive
            // so a server created later by CreateWebServer starts with the same setting.
            if (string.Compare(evtArgs[EventArgsNames.Module] as string, "http", true) == 0)
            {
                m_LogActive = (bool)evtArgs[EventArgsNames.Enable];
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Http: Log Active set to {0}.", m_LogActive);
                m_HttpServer.LoggerActive = m_LogActive;
            }
        }

        [EventSubscriber("System/PrivateDataStoreChanged")]
        public void OnDataStoreMoved(object sender, string topicName, EventArgs e)
        {
            IThreadManager threadMgr = ThreadManager.GetInstance();
            // ProcessDataStoreMove runs on a system pool thread, not in the event dispatch; a
            // thread id of -1 means no thread was obtained and the move is not processed.
            int threadId = threadMgr.GetPoolThread(threadMgr.SystemThreadPoolId, "WebServerDataStoreMove",
                                                            new ThreadStart(ProcessDataStoreMove), true, null);
            if (threadId == -1)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Error, "Error while creating ProcessDataStoreMove thread");
            }
        }
        #endregion

        #region Mjpeg
        /// <summary>
        /// Get the count of the mjpeg streaming clients
        /// </summary>
        /// <param name="videoInput">the media source ("input.x")</param>
        /// <returns></returns>
        public int GetMjpegClientCount(string videoInput)
        {
            // Total across both transports: HTTP MJPEG clients plus websocket MJPEG clients for
            // the same input.
            return HttpMediaService.GetMjpegClientCount(videoInput) + WebSocketMediaService.GetMjpegClientCount(videoInput);
        }
        #endregion

        #region Local Definitions

        /// <summary>
        /// The single embedded server; null before CreateWebServer and after Shutdown, which is why
        /// several setters check it before pushing values.
        /// </summary>
        private HttpServer.HttpServer m_HttpServer;
        /// <summary>
        /// Kept so Shutdown can detach the exact delegate instance it attached.
        /// </summary>
        private HttpServerDiagnosticHandler m_HttpServerDiagnosticHandler;
        /// <summary>
        /// Set by a valid watchdog reply; its value is handed to each listener started afterwards
        /// and forwarded to the server through ExternalConnection.
        /// </summary>
        private bool m_IsWatchdogValidated;
        /// <summary>
        /// Last rule added by UpdateHttpsRedirectRule, kept so it can be removed before a new one
        /// is added.
        /// </summary>
        private HttpServer.Rules.HttpsRedirectRule m_HttpsRedirectRule;
        /// <summary>
        /// Counts listener restarts after diagnostic failures on the main HTTP port; reported as
        /// httpserver/start.restart.
        /// </summary>
        private int m_RestartCounter;
        private SystemService m_SystemService;
        /// <summary>
        /// True once board 0 has opened its listeners; OnCpuStart uses it to treat only the first
        /// board-0 start as the one that resets authentication.
        /// </summary>
        private bool m_MainBoardServerStarted;
        /// <summary>
        /// Binding info keyed by port: main HTTP and HTTPS ports, each extra board's ports and the
        /// internal watchdog port. Entries are shared with m_BoardListeners, so in-place changes
        /// are seen through both maps.
        /// </summary>
        private readonly Dictionary<int, ListenerBindingInfo> m_ListenerBindingInfo = new Dictionary<int, ListenerBindingInfo>();
        /// <summary>
        /// Board listener state keyed by board id: 0 for the main board, positive ids for extra
        /// boards, int.MaxValue for the watchdog listener. Started tells StartHttpConnections which
        /// boards still need listeners.
        /// </summary>
        private readonly Dictionary<int, BoardListenerInfo> m_BoardListeners = new Dictionary<int, BoardListenerInfo>();
        /// <summary>
        /// Held by StartHttpConnections, StopHttpConnections and the board register, unregister and
        /// stop paths while they read or change m_BoardListeners.
        /// </summary>
        private readonly object m_BoardListenersLock = new object();
        /// <summary>
        /// Base ports for extra boards: board n listens on base + n for HTTP and the SSL base + n
        /// for HTTPS; Initialize may switch both bases.
        /// </summary>
        private int m_MultiCpuStartHttpPort = 8080;
        private int m_MultiCpuStartSslHttpPort = 8010;
        /// <summary>
        /// -1 means not armed; listener starts and valid watchdog replies set it to 5, and Validate
        /// counts it down.
        /// </summary>
        private int m_WatchdogLoopCountdown = -1;
        /// <summary>
        /// Id of the polling thread, -1 when none; StartWatchdog checks it so only one polling
        /// thread exists.
        /// </summary>
        private int m_WatchdogThreadId = -1;
        /// <summary>
        /// Created once in StartWatchdog and kept for the service's lifetime; see
        /// WatchdogThreadStop.
        /// </summary>
        private ThreadManagerStopHandler m_WatchdogThreadStopHandler;
        /// <summary>
        /// Signalled by StopWatchdog to end the wait in PollServerIsAlive; null when no watchdog
        /// thread runs.
        /// </summary>
        private ManualResetEvent m_WatchdogResetEventStop;
        /// <summary>
        /// Bound once in CreateWebServer and reused by every poll.
        /// </summary>
        private ReadStreamHandler m_WatchdogHttpServerStreamReader;
        private WriteStreamHandler m_WatchdogHttpServerStreamWriter;
        /// <summary>
        /// Pre-encoded request built in Initialize and replayed on every poll.
        /// </summary>
        private byte[] m_BufferWatchdogHttpServerRequest;
        /// <summary>
        /// Request bytes for the current ExecuteInternalHttpRequest call, written only while
        /// m_LockService is held.
        /// </summary>
        private byte[] m_BufferHttpInternalRequest;
        /// <summary>
        /// Media and asset store file modules currently added to the server, tracked so they can be
        /// removed when stores change.
        /// </summary>
        private readonly List<FileModule> m_MediaStoreFileModules = new List<FileModule>();
        private readonly List<FileModule> m_SnapshotStoreFileModules = new List<FileModule>();
        private System.Threading.Timer m_WatcherTimer;
        /// <summary>
        /// Null when FTP is off or its start failed; read and written only under m_FtpLock.
        /// </summary>
        private FtpServer.Net.FtpServer<AltetixFtpSession> m_FtpServer;
        private readonly object m_FtpLock = new object();
        /// <summary>
        /// Created on the first watchdog poll that finds a server and disposed in Shutdown.
        /// </summary>
        private IonStopWatch m_StopWatchWatchDog;
        private bool m_LogActive;

        /// <summary>
        /// Milliseconds between watchdog polls, i.e. 15 seconds.
        /// </summary>
        private const int c_WatcherTimeout = 15000;

        /// <summary>
        /// Configuration keys; the same strings name the items that ValidatePropertyChanges
        /// inspects and the names passed to AddPropertyRegInfo.
        /// </summary>
        private const string c_ServerPort = "ServerPort";
        private const string c_SslServerPort = "SslServerPort";
        private const string c_UseHTTPS = "UseHTTPS";
        private const string c_AcceptHttpsOnly = "AcceptHttpsOnly";
        private const string c_DiscoveryDomain = "DiscoveryDomain";
        private const string c_AuthenticationMode = "AuthenticationMode";
        private const string c_EnableFtp = "EnableFtp";
        private const string c_FtpServerPort = "FtpServerPort";
        /// <summary>
        /// WatchdogHttpServerStreamWriter checks the reply with the same text written as a literal,
        /// so changing this constant means changing that literal too.
        /// </summary>
        private const string c_ChallengeString = "Watchdog.Validate";
        private const int c_WatchdogLoopCountdown = 5;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.url",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public string Url
        {
            // Constant relative path of the HTML5 entry page; there is no setter.
            get { return "html5/index.html"; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.protocolversion",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public string ProtocolVersion
        {
            // Reported from the HTTP services manager rather than stored in configuration.
            get { return HttpServicesManager.GetInstance().IonApiVersion.ToString(); }
        }

        /// <summary>
        /// Gets and sets the server port.
        /// </summary>
        /// <value>The webserver port.</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.port",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public UInt16 ServerPort
        {
            // Resolution order: a call handled for another board (call-context 'tid' holding
            // binding info with BoardId above 0 and a registered board entry) gets that board's
            // current port; otherwise the emulator, or any override other than -1, wins; otherwise
            // the stored configuration value is returned.
            get
            {
                // Different handling for virtual cpus to support multi-heads using onvif
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    ListenerBindingInfo bindingInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                    if (bindingInfo.BoardId > 0)    // Check if called from another board than the main board
                    {
                        BoardListenerInfo bli;
                        if(m_BoardListeners.TryGetValue(bindingInfo.BoardId,out bli) == true)
                        {
                            return (ushort)bli.CurrentPort;
                        }
                    }
                }

                IConfigurationSettings configSettings = ConfigurationSettings.GetInstance();
                if (configSettings.IsEmulator == true ||
                    configSettings.OverrideWebServerPort != -1)
                {
                    return (UInt16)configSettings.OverrideWebServerPort;
                }
                return System.Convert.ToUInt16(m_Configuration[c_ServerPort]);
            }
            set
            {

                // Writes only when the value differs from the stored one, and 0 throws
                // InvalidRangeException. Only configuration changes here; the binding map is
                // re-keyed by SetProperties and listeners reopen on the next restart.
                if (!m_Configuration[c_ServerPort].Equals(value))
                {
                    if (value > 0)
                    {
                        // Define the new port into the configuration structure
                        m_Configuration[c_ServerPort] = value;
                    }
                    else
                    {
                        throw new InvalidRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the secured server port.
        /// </summary>
        /// <value>The webserver port.</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.sslport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public UInt16 SslServerPort
        {
            // Same resolution order as ServerPort, using the board's current HTTPS port and the
            // SSL override setting.
            get
            {
                // Different handling for virtual cpus to support multi-heads using onvif
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    ListenerBindingInfo bindingInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                    if (bindingInfo.BoardId > 0)    // Check if called from another board than the main board
                    {
                        BoardListenerInfo bli;
                        if(m_BoardListeners.TryGetValue(bindingInfo.BoardId, out bli) == true)
                        {
                            return (ushort)bli.CurrentSslPort;
                        }
                    }
                }

                IConfigurationSettings configSettings = ConfigurationSettings.GetInstance();
                if (configSettings.IsEmulator == true ||
                    configSettings.OverrideSSLServerPort != -1)
                {
                    return (UInt16)configSettings.OverrideSSLServerPort;
                }
                return (UInt16)m_Configuration[c_SslServerPort];
            }
            set
            {
                if (!m_Configuration[c_SslServerPort].Equals(value))
                {
                    if (value > 0 && value <= 65535)
                    {
                        // Define the new port into the configuration structure
                        m_Configuration[c_SslServerPort] = value;
                    }
                    else
                    {
                        throw new InvalidRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Read-only on two board types; the UseHTTPS attribute names this member in
        /// DynamicReadOnly, and the UseHTTPS setter enforces it with NotSupportedException.
        /// </summary>
        private bool UseHTTPSReadOnly
        {
            get
            {
                Ion.Framework.BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.This);
                return (boardType == BoardInfoBoardType.Mx7M6582 || boardType == BoardInfoBoardType.MX7M6592);

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the secured web server is used.
        /// </summary>
        /// <value>if set to <c>true</c> [use HTTPS].</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.usehttps",
            DynamicReadOnly = "UseHTTPSReadOnly",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public bool UseHTTPS
        {
            // Changing this through SetProperties schedules a listener restart and discovery
            // update; setting the property directly only stores the value.
            get { return Convert.ToBoolean(m_Configuration[c_UseHTTPS]); }
            set
            {
                if (UseHTTPSReadOnly == true)
                {
                    throw new NotSupportedException();
                }
                m_Configuration[WebServerService.c_UseHTTPS] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether only HTTPS connections are accepted.
        /// </summary>
        /// <value>if set to <c>true</c> [accept HTTPS only].</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.accepthttpsonly",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public bool AcceptHttpsOnly
        {
            // UpdateHttpsRedirectRule reads this to decide whether a redirect rule from ServerPort
            // to SslServerPort is installed.
            get { return Convert.ToBoolean(m_Configuration[c_AcceptHttpsOnly]); }
            set
            {
                m_Configuration[c_AcceptHttpsOnly] = value;
            }
        }

        /// <summary>
        /// Gets and sets the authentication mode.
        /// </summary>
        /// <value>The authentication mode.</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.authenticationmode",
            PossibleValues = "Digest",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            IsExportable = false
            )]
        public AuthenticationMode AuthenticationMode
        {
            // Stored as text and parsed back into the enum on every read; a stored name that is
            // not an AuthenticationMode member makes Enum.Parse throw.
            get { return (AuthenticationMode)Enum.Parse(typeof(AuthenticationMode), m_Configuration[c_AuthenticationMode].ToString()); }
            set
            {
                // Checked against the property's attribute metadata, whose PossibleValues list
                // only 'Digest', before storing.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".authenticationmode", value);
                m_Configuration[c_AuthenticationMode] = value;
            }
        }

        /// <summary>
        /// Gets the realm.
        /// </summary>
        /// <value>The web server realm.</value>
        public string Realm
        {
            get
            {
                // Read from the board's OEM name on every access; nothing is cached.
                BoardInfoString oemName = new BoardInfoString();
                BoardInfoWrapper.GetOemName(ref oemName);
                return oemName.ToString();
            }
        }
        /// <summary>
        /// Gets and Sets the mDNS discovery domain.
        /// </summary>
        /// <value>The discovery domain.</value>
        [Ion.Framework.Property(ComponentAttributeName = "#.discoverydomain",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            MinSize = 0,
            MaxSize = 63
            )]
        public string DiscoveryDomain
        {
            get
            {
                // A stored 'local' in exactly that case reads as empty. The setter compares
                // case-insensitively, so changing only the letter case, such as 'Site' to 'site',
                // stores nothing.
                if (string.Compare((string)m_Configuration[c_DiscoveryDomain], "local") == 0)
                {
                    return string.Empty;
                }
                return (string)m_Configuration[c_DiscoveryDomain];
            }
            set
            {
                if (string.Compare((string)m_Configuration[c_DiscoveryDomain], value, true) != 0)
                {
                    m_Configuration[c_DiscoveryDomain] = value;
                }
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.httpdigestnoncetimeout",
            MinValue = 0,
            MaxValue = 1800,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            MeasuringUnit = "sec"
            )]
        public Int32 HttpDigestNonceTimeout
        {
            // Seconds; RestartHttpServer multiplies it by 1000 for the authentication modules, so
            // 300 becomes 300000.
            get { return (Int32)m_Configuration["HttpDigestNonceTimeout"]; }
            set
            {
                // Validated against the attribute range of 0 to 1800 seconds before it is stored.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, "webserver.httpdigestnoncetimeout", value);
                m_Configuration["HttpDigestNonceTimeout"] = value;

                // update now
                lock (m_LockService)
                {
                    // Applied at once on the caller's thread without the 3-second delay; the
                    // restart stops every listener and rebuilds the authentication modules so the
                    // new timeout takes effect.
                    RestartServerInfo restartServerInfo = new RestartServerInfo()
                    {
                        DelayedStart = false,
                        IpChanged = false,
                        RegisterDiscovery = false,
                        RestartAuthentication = true
                    };
                    RestartHttpServer(restartServerInfo);
                }
            }
        }
        [Ion.Framework.Property(ComponentAttributeName = "#.allowmd5",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService"
            )]
        public Boolean AllowMD5
        {
            get { return (Boolean)m_Configuration["AllowMD5"]; }
            set
            {
                m_Configuration["AllowMD5"] = value;

                // update now
                if (m_HttpServer != null)
                {
                    // Updated in place on the existing digest modules; other authentication
                    // modules are skipped by the 'as' cast. Modules created by a later
                    // authentication reset read AllowMD5 again.
                    foreach (AuthModule module in m_HttpServer.AuthenticationModules)
                    {
                        DigestAuthentication digestModule = module as DigestAuthentication;
                        if (digestModule != null)
                        {
                            digestModule.AllowMD5 = AllowMD5;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable authentication delay on failure].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable authenticate delay on failure]; otherwise, <c>false</c>.
        /// </value>
        [Ion.Framework.Property(ComponentAttributeName = "#.enableauthenticationdelayonfailure",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService"
            )]
        public Boolean EnableAuthenticationDelayOnFailure
        {
            get
            {
                return (Boolean)m_Configuration["EnableAuthenticationDelayOnFailure"];
            }
            set
            {
                m_Configuration["EnableAuthenticationDelayOnFailure"] = value;

                // update now
                if (m_HttpServer != null)
                {
                    // Pushed to the running server when one exists; CreateWebServer reads the
                    // stored value when it builds a new server.
                    m_HttpServer.AuthenticationDelayOnFailureEnabled = EnableAuthenticationDelayOnFailure;
                }
            }
        }

        /// <summary>
        /// Gets or sets the amount of time to delay in between authentication failure attempts.
        /// </summary>
        /// <value>
        /// The amount of time to delay in seconds.
        /// </value>
        [Ion.Framework.Property(ComponentAttributeName = "#.authenticationdelayonfailure",
            MinValue = 10,
            MaxValue = 600,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService",
            MeasuringUnit = "sec"
            )]
        public Int32 AuthenticationDelayOnFailure
        {
            get
            {
                return (Int32)m_Configuration["AuthenticationDelayOnFailure"];
            }
            set
            {
                Ion.Framework.Helpers.AttributeValidation.Validate(this, "webserver.authenticationdelayonfailure", value);
                m_Configuration["AuthenticationDelayOnFailure"] = value;

                // update now
                if (m_HttpServer != null)
                {
                    // Pushed to the running server when one exists, after validation against the
                    // 10 to 600 second range.
                    m_HttpServer.AuthenticationDelayOnFailure = AuthenticationDelayOnFailure;
                }
            }
        }

        /// <summary>
        /// Gets or sets the amount of authentication failures occurrences to allow before the backoff occurs..
        /// </summary>
        /// <value>
        /// The amount of attemps.
        /// </value>
        [Ion.Framework.Property(ComponentAttributeName = "#.authenticationfailureattempts",
           MinValue = 1,
           MaxValue = 10,
           ReadAccess = IonRole.User,
           HttpServiceName = "system",
           ServiceName = "WebServerService"
           )]
        public Int32 AuthenticationFailureAttempts
        {
            get
            {
                return (Int32)m_Configuration["AuthenticationFailureAttempts"];
            }
            set
            {
                Ion.Framework.Helpers.AttributeValidation.Validate(this, "webserver.authenticationfailureattempts", value);
                m_Configuration["AuthenticationFailureAttempts"] = value;

                // update now
                if (m_HttpServer != null)
                {
                    // Pushed to the running server when one exists, after validation against the 1
                    // to 10 attempt range.
                    m_HttpServer.AuthenticationFailureAttempt = AuthenticationFailureAttempts;
                }
            }
        }

        /// <summary>
        /// Gets or Sets whether FTP server should start when WebHost service start.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.enableftp",
            ReadAccess = IonRole.System,
            HttpServiceName = "system",
            ServiceName = "WebServerService"
            )]
        public bool EnableFtp
        {
            get { return Convert.ToBoolean(m_Configuration[c_EnableFtp]); }
            set
            {
                // Starts or stops FTP at once; StartFtpServer reads EnableFtp again, which already
                // returns the new value.
                m_Configuration[c_EnableFtp] = value;

                // update now
                if (value)
                {
                    StartFtpServer();
                }
                else
                {
                    StopFtpServer();
                }
            }
        }

        /// <summary>
        /// Gets and sets the port to use for FTP server
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.ftpport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "WebServerService"
            )]
        public UInt16 FtpServerPort
        {
            get { return Convert.ToUInt16(m_Configuration[c_FtpServerPort]); }
            set
            {
                // 0 is rejected; any other value restarts the FTP server on the new port, and the
                // start does nothing while FTP is disabled.
                if (value == 0)
                {
                    throw new InvalidRangeException();
                }
                m_Configuration[c_FtpServerPort] = value;

                // The server (when enabled) starts again on the new port.
                StopFtpServer();
                StartFtpServer();
            }
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether the watchdog has validated the web server.
        /// </summary>
        /// <value><c>true</c> if validated; otherwise, <c>false</c>.</value>
        public bool IsWatchdogValidated
        {
            get
            {
                return m_IsWatchdogValidated;
            }
            private set
            {
                // Forwards each change to the server when it exists; listeners opened afterwards
                // also get the current value in StartHttpWebServer and StartHttpsWebServer.
                m_IsWatchdogValidated = value;
                m_HttpServer?.ExternalConnection(m_IsWatchdogValidated);
            }
        }

        public void Stop()
        {
            // Stops the whole server without touching board entries, so their Started flags keep
            // their values.
            m_HttpServer.Stop();
        }

        private void RegisterForDiscovery()
        {
            // Looks up the system service again and passes the current ports, HTTPS flags and
            // discovery domain; called on threads created by OnCpuStart, SetProperties and
            // RestartHttpServer.
            SystemService systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            systemService.ReRegisterForDiscovery(ServerPort, SslServerPort, UseHTTPS, AcceptHttpsOnly, DiscoveryDomain);
        }

        public void RegisterHttpAttributes(string attributes)
        {
            // Loads the attribute definitions into the shared HttpAttributeInfoManager singleton.
            HttpAttributeInfoManager attrInfoMgr = HttpAttributeInfoManager.GetInstance();
            attrInfoMgr.LoadHttpAttributes(attributes);
        }

        public bool IsHttpListernerRegistered(int bid, IPAddress ipBind, IPAddress ipBindSSL, int port, int sslPort)
        {
            // True when the HTTP port is bound to ipBind or the HTTPS port to ipBindSSL, so a
            // match on either port is enough. A non-negative bid must also have a board entry,
            // while a negative bid skips that check. Example: port 8082 bound to ipBind but board
            // 2 absent from m_BoardListeners gives false.
            bool found = false;

            lock (m_BoardListenersLock)
            {
                // Checks if the port exists in the table and that the ip address is the same
                ListenerBindingInfo bindingInfo;
                if (m_ListenerBindingInfo.TryGetValue(port, out bindingInfo) == true &&
                    bindingInfo.IpBind.Equals(ipBind))
                {
                    found = true;
                }

                ListenerBindingInfo bindingInfoSsl;
                if (m_ListenerBindingInfo.TryGetValue(sslPort, out bindingInfoSsl) == true &&
                    bindingInfoSsl.IpBind.Equals(ipBindSSL))
                {
                    found = true;
                }

                // Check also that it is recorded under the board id
                if (found == true &&
                    bid >= 0 &&
                    m_BoardListeners.ContainsKey(bid) == false)
                {
                    found = false;
                }
            }
            return found;
        }

        public void RegisterHttpListener(int bid, IPAddress ipBind, IPAddress ipBindSSL, int port, int sslPort)
        {
            // Records the caller's ports and addresses for the board, opens listeners for every
            // board not yet started, then announces the board id and ports with
            // 'Web/HttpListenerRegistered'. For a port already in the map only the bind addresses
            // change.
            CreateOrUpdateBindingInfo(bid, port, sslPort, ipBind, ipBindSSL);
            StartHttpConnections();

            // Fire Event which show the port/sslport and the bid to other service
            EventManagerArgs args = new EventManagerArgs("WebServerService");
            args[EventArgsNames.BoardId] = bid;
            args[EventArgsNames.Port] = port;
            args[EventArgsNames.SslPort] = sslPort;
            EventManager.GetInstance().Fire("WebServerService", "Web/HttpListenerRegistered", args);
        }

        public void UnRegisterHttpListener(int bid)
        {
            // Announces 'Web/HttpListenerUnregistered' with the ports the board currently uses
            // before closing them, then removes both port keys and the board entry; an unknown
            // board id does nothing.
            lock (m_BoardListenersLock)
            {
                BoardListenerInfo bli;
                if (m_BoardListeners.TryGetValue(bid, out bli) == true)
                {
                    EventManagerArgs args = new EventManagerArgs("WebServerService");
                    args[EventArgsNames.BoardId] = bid;
                    args[EventArgsNames.Port] = bli.CurrentPort;
                    args[EventArgsNames.SslPort] = bli.CurrentSslPort;
                    Ion.Framework.Core.EventManager.GetInstance().Fire("WebServerService", "Web/HttpListenerUnregistered", args);
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, string.Format("UnRegisterHttpListener - bid: {0}", bid));


                    StopHttpConnections(bid);

                    m_ListenerBindingInfo.Remove(bli.CurrentPort);
                    m_ListenerBindingInfo.Remove(bli.CurrentSslPort);
                    m_BoardListeners.Remove(bid);
                }
            }
        }

        public void ClearSession(IHttpSession session)
        {
            // Session removal is delegated to the server.
            m_HttpServer.ClearSession(session);
        }

        private void StartWatchdog()
        {
            // Creates the polling thread only when no id is recorded, so repeated calls do not add
            // threads. A fresh stop event is made for each new thread, and the stop handler
            // delegate is created once and reused.
            lock (m_LockService)
            {
                if (m_WatchdogThreadStopHandler == null)
                {
                    m_WatchdogThreadStopHandler = WatchdogThreadStop;
                }
                if (-1 == m_WatchdogThreadId)
                {
                    m_WatchdogResetEventStop = new ManualResetEvent(false);
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "StartWatchdog thread");
                    m_WatchdogThreadId = ThreadManager.GetInstance().CreateThread("WebServerWatchdog", PollServerIsAlive, true, m_WatchdogThreadStopHandler);
                }
            }
        }

        private void StopWatchdog()
        {
            // Order matters: the countdown drops to -1 first so Validate reports healthy while the
            // thread winds down, and the id is cleared before the stop request so
            // WatchdogThreadStop sees -1. The event is then signalled to end the poll wait,
            // StopThread waits up to 250 ms, and the event is closed.
            if (m_WatchdogThreadId != -1)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "StopWatchdog thread");

                // Notify that the thread is not required anymore
                m_WatchdogLoopCountdown = -1;

                // Get the threadId, just in case the watchdogthread reset it while this block is not locked
                int threadId = m_WatchdogThreadId;
                m_WatchdogThreadId = -1;

                // Stop the watchdog thread and wait for it
                m_WatchdogResetEventStop.Set();
                ThreadManager.GetInstance().StopThread(threadId, 250);
                m_WatchdogResetEventStop.Close();
                m_WatchdogResetEventStop = null;
            }
        }

        /// <summary>
        /// WatchdogThreadStop delegate: Called when the thread is being stoped
        /// This handler is required to keep the reference allocated to the ThreadStop callback
        /// A ThreadStop called does not guarantee that the thread will stop in the grace period,
        /// so we must keep the reference to WatchdogThreadStop to prevent crash after the end of the thread
        /// </summary>
        /// <param name="threadId">physical CLR thread id</param>
        /// <returns>If true, ThreadManager will leave the CLR thread running, if false ThreadManager Abort the thread</returns>
        private bool WatchdogThreadStop(int threadId, Exception e)
        {
            // If the ThreadManager try to stop the thread but the thread should still be running then return true
            if (m_WatchdogThreadId == -1)
            {
                return true;
            }
            return false;
        }

        private void PollServerIsAlive()
        {
            // The first pass runs at once because waitResult starts true and short-circuits
            // WaitOne; later passes wait up to 15 s on the stop event, and the loop ends when the
            // event is signalled. Each pass sends the pre-built request to the internal watchdog
            // port through ExecuteInternalRequest with the stored reader and writer; exceptions
            // are logged and polling goes on.
            int httpPortToUse;
            bool waitResult = true;
            // Sleeps for the poll duration, and ckeck if its the end. Don't check at the first loop
            while (true == waitResult || false == m_WatchdogResetEventStop.WaitOne(WebServerService.c_WatcherTimeout, true))
            {
                waitResult = false;
                try
                {
                    httpPortToUse = Constants.InternalWebServerChannelPort;

                    if (m_HttpServer != null)
                    {
                        lock (m_LockService)
                        {
                            // The stopwatch is created once, on the first pass that finds a
                            // server.
                            if (null == m_StopWatchWatchDog)
                                m_StopWatchWatchDog = IonStopWatch.StartNew();
                        }

                        m_HttpServer.ExecuteInternalRequest(httpPortToUse, m_WatchdogHttpServerStreamReader, m_WatchdogHttpServerStreamWriter);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.WebServer, ex);
                }
            }
        }

        /// <summary>
        /// Validates the streamReader data from the webserver http request
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public int WatchdogHttpServerStreamReader(byte[] buffer, int offset, int size)
        {
            // Supplies the whole pre-built request at position 0 and returns its length as the
            // byte count.
            Buffer.BlockCopy(m_BufferWatchdogHttpServerRequest, 0, buffer, 0, m_BufferWatchdogHttpServerRequest.Length);
            return m_BufferWatchdogHttpServerRequest.Length;
        }

        /// <summary>
        /// Validates the response from the webserver http request
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        public void WatchdogHttpServerStreamWriter(byte[] buffer, int offset, int size)
        {
            // A reply counts only if it starts with the XML declaration and contains the echoed
            // challenge inside a param element past position 0. A match re-arms Validate with 5
            // and marks the server validated, which also calls ExternalConnection(true); any other
            // reply changes nothing, so the countdown keeps falling.
            string response = Encoding.ASCII.GetString(buffer);

            if (response.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\" ?>"))
            {
                if (response.IndexOf("<param name='param'>Watchdog.Validate</param>") > 0)
                {
                    m_WatchdogLoopCountdown = 5;
                    IsWatchdogValidated = true;
                }
            }
        }

        #region IStatisticProviders

        public object StatisticDataCollector(Ion.Framework.Core.StatisticElement element)
        {
            // HTTPSERVER
            switch (element.Name)
            {
                case "wsserver/services/media/mjpeg/active.connection":
                    return WebSocketMediaService.GetMjpegActiveConnection();
                case "httpserver/start.time":
                    // Formatted as year-month-day and 24-hour hours:minutes:seconds.
                    return m_HttpServer.StartTime.ToString("yyyy-MM-dd HH:mm:ss");

                case "httpserver/start.restart":
                    return m_RestartCounter;

                case "httpserver/total.request":
                    return m_HttpServer.NbRequests;

                case "httpserver/total.active.clients":
                    return m_HttpServer.ActiveClient;

                case "httpserver/total.free.pool.httpcontext":
                    return m_HttpServer.AvailableItemsHttpContextPool;

                case "httpserver/total.free.pool.httpcomponent":
                    return HttpComponentPool.FreeItems;

                case "httpserver/total.free.pool.httpattribute":
                    return HttpAttributePool.FreeItems;

                case "httpserver/total.free.pool.httprequestargs":
                    return HttpRequestArgsPool.FreeItems;

                case "httpserver/total.free.pool.propertydescription":
                    return PropertyDescriptionPool.FreeItems;
                case "httpserver/listeners":
                    return m_HttpServer.ActiveListenerReport;
                // MDNS
                case "mdns/internal.threads/recordreaper.running":
                case "mdns/closed":
                case "mdns/socket.error":
                case "mdns/internal.threads/prober.running":
                case "mdns/internal.threads/announcer.running":
                case "mdns/internal.threads/responder.running":
                case "mdns/internal.threads/renewer.running":
                case "mdns/services":
                case "mdns/cache.records":
                    {
                        // All mDNS names share this path: each discovery client is asked about the
                        // same name and each non-null answer becomes one line, so two answering
                        // clients give two lines.
                        SystemService service = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                        StringBuilder answer = new StringBuilder();

                        foreach (mDNSImpl client in service.GetDiscoveryClientList())
                        {
                            object result = client.StatusReport(element.Name);
                            if (result != null)
                                answer.AppendLine(Convert.ToString(result));
                        }
                        return answer.ToString();
                    }
                default:
                    return string.Empty;

            }
        }

        /// <summary>
        /// WebServer Statistics attributes
        /// </summary>
        [Ion.Framework.Statistic("httpserver")]
        public List<Ion.Framework.Core.StatisticElement> WebServerStatistics
        {
            get
            {
                // Builds a new list on every read; all elements share the one delegate instance
                // created here.
                List<Ion.Framework.Core.StatisticElement> sList = new List<Ion.Framework.Core.StatisticElement>();
                // reuse one declaration if possible for any new statistic element
                // (to avoid to have many item for parameter Ion.Framework.Core.StatisticDataCollectorDelegate) 
                Ion.Framework.Core.StatisticDataCollectorDelegate StatisticDataCollectorDelegate = StatisticDataCollector;

                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/start.time", StatisticDataCollectorDelegate));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/start.restart", StatisticDataCollectorDelegate));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.request", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.active.clients", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.free.pool.httpcontext", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.free.pool.httpcomponent", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.free.pool.httpattribute", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.free.pool.httprequestargs", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/total.free.pool.propertydescription", StatisticDataCollectorDelegate, false, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("httpserver/listeners", StatisticDataCollectorDelegate, true, true));

                return sList;
            }
        }

        /// <summary>
        /// MDNS Statistics attributes
        /// </summary>
        [Ion.Framework.Statistic("mdns")]
        public List<Ion.Framework.Core.StatisticElement> MDnsStatistics
        {
            get
            {
                // Same pattern as WebServerStatistics, for the mDNS names handled by the shared
                // branch of StatisticDataCollector.
                List<Ion.Framework.Core.StatisticElement> sList = new List<Ion.Framework.Core.StatisticElement>();
                // reuse one declaration if possible for any new statistic element
                // (to avoid to have many item for parameter Ion.Framework.Core.StatisticDataCollectorDelegate) 
                Ion.Framework.Core.StatisticDataCollectorDelegate StatisticDataCollectorDelegate = StatisticDataCollector;

                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/closed", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/socket.error", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/internal.threads/prober.running", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/internal.threads/announcer.running", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/internal.threads/renewer.running", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/internal.threads/recordreaper.running", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/internal.threads/responder.running", StatisticDataCollectorDelegate, false));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/services", StatisticDataCollectorDelegate, true));
                sList.Add(new Ion.Framework.Core.StatisticElement("mdns/cache.records", StatisticDataCollectorDelegate, true));

                return sList;


            }
        }

        /// <summary>
        /// WSserver Statistics attributes
        /// </summary>
        [Ion.Framework.Statistic("wsserver")]
        public List<Ion.Framework.Core.StatisticElement> WebSocketMediaServiceStatistics
        {
            get
            {
                List<Ion.Framework.Core.StatisticElement> sList = new List<Ion.Framework.Core.StatisticElement>();
                // reuse one declaration if possible for any new statistic element
                // (to avoid to have many item for parameter Ion.Framework.Core.StatisticDataCollectorDelegate) 
                Ion.Framework.Core.StatisticDataCollectorDelegate StatisticDataCollectorDelegate = StatisticDataCollector;
                sList.Add(new Ion.Framework.Core.StatisticElement("wsserver/services/media/mjpeg/active.connection", StatisticDataCollectorDelegate, false, true));
                return sList;
            }
        }

        /// <summary>
        /// WSserver Statistics attributes
        /// </summary>
        [Ion.Framework.Statistic("wsserver", true)]
        public List<Ion.Framework.Core.StatisticElement> WebSocketMediaServiceStatistics2
        {
            get
            {
                // Built from the current client list on each read, with three elements per client
                // numbered from 1. Example: the second client yields .../client/id.2/ip,
                // .../id.2/start.time and .../id.2/input. No clients gives an empty list.
                List<Ion.Framework.Core.StatisticElement> sList = new List<Ion.Framework.Core.StatisticElement>();
                Ion.Framework.Core.StatisticElement cStat;

                MJpegClientInfo[] clientList = WebSocketMediaService.GetMjpegClientList();
                if (clientList.Length > 0)
                {
                    int iInc = 1;
                    foreach (var i in clientList)
                    {
                        sList.Add(cStat = new Ion.Framework.Core.StatisticElement("wsserver/services/media/mjpeg/client/id." + iInc.ToString() + "/ip", false, true));
                        cStat.Value = i.IP;
                        sList.Add(cStat = new Ion.Framework.Core.StatisticElement("wsserver/services/media/mjpeg/client/id." + iInc.ToString() + "/start.time", false, true));
                        // Time parts are separated by dots here, unlike the colon format used for
                        // httpserver/start.time.
                        cStat.Value = i.StartDate.ToString("yyyy-MM-ddTHH.mm.ss");

                        sList.Add(cStat = new Ion.Framework.Core.StatisticElement("wsserver/services/media/mjpeg/client/id." + iInc.ToString() + "/input", false, true));
                        cStat.Value = i.Source;
                        iInc++;
                    }
                }
                return sList;
            }
        }

        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            // Four providers, two of them under 'wsserver'; each wraps a lambda, so its list is
            // built when the provider is queried, not when this method runs.
            List<StatisticAttribute> list = new List<StatisticAttribute>()
            {
                new StatisticAttribute("wsserver", () => { return this.WebSocketMediaServiceStatistics; }),
                new StatisticAttribute("wsserver", true, () => { return this.WebSocketMediaServiceStatistics2; }),
                new StatisticAttribute("httpserver", () => { return this.WebServerStatistics; }),
                new StatisticAttribute("mdns", () => { return this.MDnsStatistics; })
            };

            return list.GetEnumerator();
        }

        #endregion


        #region Object Pools

        /// <summary>
        /// Static pools shared by every instance of the service; their free counts are exposed
        /// through the httpserver/total.free.pool statistics.
        /// </summary>
        static public SimpleObjectPool<HttpRequestArgs> HttpRequestArgsPool = new SimpleObjectPool<HttpRequestArgs>(50, () => { return new HttpRequestArgs(); }, false, 50);
        static public SimpleObjectPool<HttpComponent> HttpComponentPool = new SimpleObjectPool<HttpComponent>(100, () => { return new HttpComponent(); }, false, 200);
        static public SimpleObjectPool<HttpAttribute> HttpAttributePool = new SimpleObjectPool<HttpAttribute>(500, () => { return new HttpAttribute(); }, false, 500);
        static public SimpleObjectPool<PropertyDescription> PropertyDescriptionPool = new SimpleObjectPool<PropertyDescription>(500, () => { return new PropertyDescription(); }, false, 500);

        #endregion



        private void CreateOrUpdateBindingInfo(int bid)
        {
            // Derives default ports and addresses for a board and forwards them. Boards above 0
            // get base + id, so board 4 with the default bases gets 8084 and 8014; 0 and -1 keep
            // ServerPort and SslServerPort. On the emulator both addresses are loopback, elsewhere
            // any address.
            int port = ServerPort;
            int sslPort = SslServerPort;
            
            IPAddress ipAddress = IPAddress.Any;
            IPAddress ipAddressSSL = IPAddress.Any;


            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.This) == BoardInfoBoardType.Emulator)
            {
                // In the emulator, we ALWAYS bind on loop back
                ipAddress = IPAddress.Loopback;
                ipAddressSSL = IPAddress.Loopback;
            }

            if (bid > 0)
            {
                // Change the port and ssl port if we are creating the info for a listener from a board with id > 0
                port = m_MultiCpuStartHttpPort + bid;
                sslPort = m_MultiCpuStartSslHttpPort + bid;
            }

            CreateOrUpdateBindingInfo(bid, port, sslPort, ipAddress, ipAddressSSL);
        }

        private void CreateOrUpdateBindingInfo(int bid, int port, int sslPort, IPAddress ipBind, IPAddress ipBindSSL)
        {
            // Create the ListenerBindingInfo for the http listener and store it by port number.
            // This binding info object is used later on to start each http listener
            if (!m_ListenerBindingInfo.ContainsKey(port))
            {
                m_ListenerBindingInfo[port] = new ListenerBindingInfo(ipBind, port, bid);

                // Also create the binding information for the SSL
                if (ipBindSSL != null)
                {
                    m_ListenerBindingInfo[sslPort] = new ListenerBindingInfo(ipBindSSL, sslPort, bid);
                }
            }
            else // Update the ip binding from the http listener
            {
                m_ListenerBindingInfo[port].IpBind = ipBind;
                if (ipBindSSL != null)
                {
                    m_ListenerBindingInfo[sslPort].IpBind = ipBindSSL;
                }
            }

            lock (m_BoardListenersLock)
            {
                // Register new Board listener info
                if (bid >= 0 && m_BoardListeners.ContainsKey(bid) == false)
                {
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, string.Format("Register Board Listener Info - bid: {0}, HTTP port: {1}, SSL Port: {2}", bid, port, sslPort));
                    BoardListenerInfo bli = new BoardListenerInfo()
                    {
                        BoardId = bid,
                        Started = false,
                        BindingInfo = m_ListenerBindingInfo[port],
                        BindingInfoSsl = ipBindSSL != null ? m_ListenerBindingInfo[sslPort] : null
                    };
                    m_BoardListeners[bid] = bli;
                }
            }
        }

        /// <summary>
        /// Creates the web server with content dynamically generated by html files
        /// </summary>
        private bool CreateWebServer()
        {
            try
            {
                // Builds the server only once; a call while m_HttpServer exists does nothing and
                // returns true. Modules are added in a set order, service and protocol modules
                // before the root file module and the store file modules. No listener is opened
                // here; StartHttpConnections does that later. Any exception marks the service
                // critical with an initialization error and returns false.
                if (m_HttpServer == null)
                {
                    // Stored in fields once and passed on every poll by PollServerIsAlive.
                    m_WatchdogHttpServerStreamReader = WatchdogHttpServerStreamReader;
                    m_WatchdogHttpServerStreamWriter = WatchdogHttpServerStreamWriter;

                    // Create the binding info for the internal watch dog connection, !!Order of instructions is important!!
                    CreateOrUpdateBindingInfo(int.MaxValue, Constants.InternalWebServerChannelPort, 0, IPAddress.Loopback, null);

                    // Create the web server with an initial port
                    m_HttpServer = new HttpServer.HttpServer()
                    {
                        MaxConcurrentClients = m_MaxConcurrentClients,
                        LoggerActive = m_LogActive,
                        AuthenticationDelayOnFailureEnabled = EnableAuthenticationDelayOnFailure,
                        AuthenticationFailureAttempt = AuthenticationFailureAttempts,
                        AuthenticationDelayOnFailure = AuthenticationDelayOnFailure,
                        AuthenticationBackoffTracker = m_AuthenticationBackoffTracker
                    };

                    m_HttpServerDiagnosticHandler = HttpServerDiagnosticThrown;
                    m_HttpServer.HttpServerDiagnosticThrown += m_HttpServerDiagnosticHandler;

                    m_HttpServer.Add(new HttpServiceModule());
                    m_HttpServer.WebSocketServerProcessor = new IonWebSocketServerProcessor();
                    if (ConfigurationSettings.GetInstance().IsPlatform(BoardInfoBoardType.M120B,
                                                                       Ion.Framework.BoardInfoProductId.ZENMERIO_ST,
                                                                       Ion.Framework.BoardInfoOemId.ZENMERIO_DVR))
                    {
                        m_HttpServer.Add(new HttpSOLRONIXServiceModule());
                    }

                    // Protocol modules are not registered on this platform
                    Ion.Framework.BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.This);
                    // On every other board each protocol module is gated by its product feature;
                    // the onvif module is left out on Emulator and MP25 here and added by
                    // OnCpuStart when an external board starts.
                    if (boardType != Ion.Framework.BoardInfoBoardType.MlcMx6)
                    {
                        if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("lantedor.protocol") == true)
                        {
                            HttpLantedorServiceModule module = new HttpLantedorServiceModule();
                            m_HttpServer.Add(module);
                        }

                        if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("psia.protocol") == true)
                        {
                            HttpPSIAServiceModule module = new HttpPSIAServiceModule(true, OnPsiaCache);
                            m_HttpServer.Add(module);
                        }

                        switch (boardType)
                        {
                            case BoardInfoBoardType.Emulator:
                            case BoardInfoBoardType.MP25:
                                break;
                            default:
                                if (Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("onvif.protocol") == true)
                                {
                                    m_HttpServer.Add(new HttpOnVifServiceModule());
                                }
                                break;
                        }
                    }

                    // The file module is added after the service modules in order to not override the top level handler
                    AltetixFileModule ionFileModule = new AltetixFileModule("/", "www/");
                    // Extends the default MIME map with the types listed here, mapping the font
                    // extensions to text/plain and both xap and php to text/html.
                    ionFileModule.AddDefaultMimeTypes();
                    ionFileModule.MimeTypes.Add("xml", "application/xml");
                    ionFileModule.MimeTypes.Add("xap", "text/html");
                    ionFileModule.MimeTypes.Add("scss", "text/css");
                    ionFileModule.MimeTypes.Add("json", "application/json");
                    ionFileModule.MimeTypes.Add("php", "text/html");
                    ionFileModule.MimeTypes.Add("svg", "image/svg+xml");
                    ionFileModule.MimeTypes.Add("map", "application/octet-stream");
                    ionFileModule.MimeTypes.Add("cab", "application/vnd.ms-cab-compressed");
                    ionFileModule.MimeTypes.Add("ttf", "text/plain");
                    ionFileModule.MimeTypes.Add("woff", "text/plain");
                    ionFileModule.MimeTypes.Add("woff2", "text/plain");
                    m_HttpServer.Add(ionFileModule);


                    // Store file modules are added after the root file module.
                    SetArchiveStorageFileModule();

                    // The HttpServer gets the private store path to know where can be the upload files and untar files
                    DirectoryInfo dirStore = EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true);
                    string strStoreName = null;
                    strStoreName = dirStore.FullName;
                    HttpServer.HttpServer.PrivateStore = EnvironmentInfo.GetPrivateTmpDataStoreDirectory(SystemConstants.FirmareUpdateStore).FullName;

                    m_HttpServer.FormDecoderProviders.Add(new MultipartDecoder(strStoreName));
                    m_HttpServer.FormDecoderProviders.Add(new ByteStreamDecoder(strStoreName));

                    m_HttpServer.BackLog = 5;
                    // If another TCP listener already holds the configured port, the next free
                    // port is taken and written back through the setter; with 80 busy and 81 free,
                    // ServerPort becomes 81.
                    ServerPort = VerifyHttpPortAvaibility(ServerPort);

                    // Remove error when starting
                    HealthCheckManager.GetInstance().RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

                    //make sure redirection rule is created
                    UpdateHttpsRedirectRule();
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Critical, string.Format("Cannot create the webserver: {0}", ex.Message));
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return false;
            }
            return true;
        }

        /// <summary>
        ///  This will iterate until an unused port is found.
        /// </summary>
        private ushort VerifyHttpPortAvaibility(ushort suggestedPort)
        {
            // Takes one snapshot of the active TCP listeners and steps up from the suggested port
            // until no listener in it uses the port, logging each busy one. Example: listeners on
            // 8080 and 8081 with 8080 suggested return 8082. Listeners opened after the snapshot
            // are not seen.
            ushort port = suggestedPort;

            bool portScanOnGoing = true;
            List<IPEndPoint> activeEndPointList = new List<IPEndPoint>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners());
            while (portScanOnGoing == true)
            {
                bool isAvalaible = true;

                // Do a lambda like verification... + client http connections will not be accepted while this operation
                activeEndPointList.ForEach(delegate(IPEndPoint x)
                {
                    if (x.Port == port)
                    {
                        isAvalaible = false;
                    }
                });

                if (isAvalaible == false)
                {
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Critical, string.Format("Cannot create the webserver - port already in use: {0}", port));
                    port++;
                    if (port > 65535)
                    {
                        throw new InvalidDataException();
                    }
                }
                else
                {
                    portScanOnGoing = false;
                }
            }
            return port;
        }

        private void OnPsiaCache()
        {
            // Callback handed to the PSIA module: commits the configuration in a transaction with
            // saving requested, turning any failure into InvalidDataException.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    m_Configuration.Enlist(true);
                    scope.Complete();
                }
                catch
                {
                    throw new InvalidDataException();
                }
            }
        }

        /// <summary>
        ///  Called when the store used to upload the files is changed.  
        /// </summary>
        private void ProcessDataStoreMove()
        {
            // When we process the move we should remove the old file modules before add new file modules
            if (m_HttpServer != null && m_MediaStoreFileModules != null && m_MediaStoreFileModules.Count > 0)
            {
                // Remove all file modules for media
                foreach (FileModule mediaModule in m_MediaStoreFileModules)
                {
                    // Every tracked media and snapshot module is detached and disposed here, not
                    // only those SetArchiveStorageFileModule recognizes by MIME type, before the
                    // modules are rebuilt for the new store.
                    m_HttpServer.Remove(mediaModule);
                    mediaModule.Dispose();
                }
                m_MediaStoreFileModules.Clear();
            }
            // Remove snapshot module
            if (m_HttpServer != null && m_SnapshotStoreFileModules != null && m_SnapshotStoreFileModules.Count > 0)
            {
                foreach (FileModule snapshotModule in m_SnapshotStoreFileModules)
                {
                    m_HttpServer.Remove(snapshotModule);
                    snapshotModule.Dispose();
                }
                m_SnapshotStoreFileModules.Clear();
            }
            // Add new file modules
            SetArchiveStorageFileModule();

            // The HttpServer needs the private store path to know where can be the upload files and untar files
            DirectoryInfo dirStore = EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true);
            // PrivateStore is pointed at the store's directory after the move.
            HttpServer.HttpServer.PrivateStore = dirStore.FullName;
        }

        private void HttpServerDiagnosticThrown(object source, HttpServerDiagnosticCode diagnosticCode, Exception exception)
        {
            // Failure codes mark the service critical with the port as detail. A failure on the
            // main HTTP port increments m_RestartCounter and restarts that listener on a new
            // thread; a failure on another known port restarts it only if CpuManager reports the
            // owning board alive, and unknown ports are left alone. ListenerActive removes the
            // initialization error code.
            if (diagnosticCode == HttpServerDiagnosticCode.AcceptFailed || diagnosticCode == HttpServerDiagnosticCode.MaximumConcurrentClients || diagnosticCode == HttpServerDiagnosticCode.StartListenerFailed)
            {
                // The server reports the affected port as the source object.
                int port = (int)source;
                

                // Update the health check interface
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, port.ToString(), HealthCheckErrorCode.initialization);

                // If we get an accept failure for the webserver, restart it
                // If we get an accept failure for a cpu, request a cpu restart
                if (ServerPort == port)
                {
                    m_RestartCounter++;
                    // Restart the failed listener
                    ThreadManager.GetInstance().CreateThread("RestartHttpServerAfterCrash", RestartHttpServerAfterCrash, true, null, port);
                }
                else if (m_ListenerBindingInfo.ContainsKey(port))
                {
                    // Before restart, check if the Cpu id is actually alive...
                    if (CpuManager.GetInstance().IsAlive(m_ListenerBindingInfo[port].BoardId) == true)
                    {
                        // The board is not responding normally... restart the listener on its port...
                        ThreadManager.GetInstance().CreateThread("RestartHttpServerAfterCrash", RestartHttpServerAfterCrash, true, null, port);
                    }
                }
            }
            else if (diagnosticCode == HttpServerDiagnosticCode.ListenerActive)
            {
                int port = (int)source;
                HealthCheckManager.GetInstance().RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            }
        }

        /// <summary>
        /// Starts the FTP server
        /// </summary>
        private void StartFtpServer()
        {
            // Does nothing while a server runs or FTP is disabled. The field is set only after
            // Start succeeds, so a failed start leaves it null and the next call tries again; the
            // server roots at the media store directory and a failure is logged, not thrown.
            lock (m_FtpLock)
            {
                if (m_FtpServer != null || !EnableFtp)
                {
                    return;
                }

                try
                {
                    // The users sign in with the access control service's users (AltetixFtpSession)
                    // and see the media store.
                    FtpServer.Net.FtpServer<AltetixFtpSession> ftpServer = new FtpServer.Net.FtpServer<AltetixFtpSession>(EnvironmentInfo.GetMediaStoreDirectory().FullName);
                    ftpServer.Start(FtpServerPort);
                    m_FtpServer = ftpServer;
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Starting the FTP server on port: " + FtpServerPort);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Error, "Cannot start the FTP server: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Stops the FTP server
        /// </summary>
        private void StopFtpServer()
        {
            // Disposes and clears under the same lock as StartFtpServer, so a later start creates
            // a new server.
            lock (m_FtpLock)
            {
                if (m_FtpServer != null)
                {
                    m_FtpServer.Dispose();
                    m_FtpServer = null;
                }
            }
        }

        /// <summary>
        ///  Validates the property changes. If there is an issue (invalid range)...  
        ///  correct the property value, set the property status and return false.
        /// </summary>
        private bool ValidatePropertyChanges(List<PropertyDescription> properties, out bool restartHttpServer, out bool restartAuthentication, out bool registerForDiscovery, out bool mustSave)
        {
            // Sets the four out flags from the item names: HTTPS flags and port changes need a
            // restart, discovery update and save; DiscoveryDomain needs only discovery;
            // AuthenticationMode and AllowMD5 need an authentication reset and save. Returning
            // false makes SetProperties apply nothing.
            PropertyDescription httpsProperty = null;
            PropertyDescription httpsOnlyProperty = null;
            restartHttpServer = false;
            restartAuthentication = false;
            registerForDiscovery = false;
            mustSave = false;

            // Writes arriving in another board's context are refused: every item is marked
            // notwritable.
            if (AltetixCallContext.GetInstance()["tid"] != null)
            {
                // Properties called from a virtual cpu cannot be set
                ListenerBindingInfo bindingInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                if (bindingInfo.BoardId > 0)
                {
                    foreach (PropertyDescription property in properties)
                    {
                        property.Status = AttributeStatus.notwritable;
                    }
                    return false;
                }
            }

            foreach (PropertyDescription item in properties)
            {
                if (item.Name == c_UseHTTPS || item.Name == c_AcceptHttpsOnly)
                {
                    restartHttpServer = true;
                    registerForDiscovery = true;
                    mustSave = true;
                    if (item.Name == c_AcceptHttpsOnly)
                    {
                        httpsOnlyProperty = item;
                    }
                    else if (item.Name == c_UseHTTPS)
                    {
                        httpsProperty = item;
                    }

                }
                else if (item.Name == c_DiscoveryDomain)
                {
                    registerForDiscovery = true;
                }
                else if (item.Name == c_ServerPort || item.Name == c_SslServerPort)
                {
                    // Check the port range
                    try
                    {
                        if (item.Name == c_ServerPort)
                        {
                            // Only a changed port is checked. It must not be held by any active
                            // TCP listener, which shows as VerifyHttpPortAvaibility returning a
                            // different port, and when IPv6 is supported a test bind on the IPv6
                            // any address must succeed.
                            if (item.Value.ToString() != ServerPort.ToString())
                            {
                                if (VerifyHttpPortAvaibility(Convert.ToUInt16(item.Value)) != Convert.ToUInt16(item.Value))
                                    throw new Exception();

                                if (m_SystemService.IsIpV6Supported == true)
                                {
                                    Socket listener = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                                    listener.Bind(new IPEndPoint(IPAddress.IPv6Any, Convert.ToInt32(item.Value)));
                                    listener.Close();
                                }
                            }
                        }
                        if (item.Name == c_SslServerPort)
                        {
                            if (item.Value.ToString() != SslServerPort.ToString())
                            {
                                if (VerifyHttpPortAvaibility(Convert.ToUInt16(item.Value)) != Convert.ToUInt16(item.Value))
                                    throw new Exception();

                                if (m_SystemService.IsIpV6Supported == true)
                                {
                                    Socket listener = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                                    listener.Bind(new IPEndPoint(IPAddress.IPv6Any, Convert.ToInt32(item.Value)));
                                    listener.Close();
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A failed check marks the item invalid, restores the current port as its
                        // value and ends validation at once, so later items are not examined.
                        item.Status = AttributeStatus.invalid;
                        if (item.Name == c_ServerPort)
                        {
                            item.Value = ServerPort.ToString();
                        }
                        else
                        {
                            item.Value = SslServerPort.ToString();
                        }
                        return false;
                    }
                    restartHttpServer = true;
                    registerForDiscovery = true;
                    mustSave = true;
                }
                else if (item.Name == c_AuthenticationMode ||
                         item.Name == "AllowMD5")
                {
                    restartAuthentication = true;
                    mustSave = true;
                }
            }

            // Check if the configuration is not conflicting
            if (httpsProperty != null && httpsOnlyProperty != null)
            {
                // if we enable accept https, also enable ssl
                bool isHttps = Convert.ToBoolean(httpsProperty.Value);
                // UseHTTPS false together with AcceptHttpsOnly true is rejected by marking the
                // items invalid; when only one of them is submitted, its new value is compared
                // with the stored value of the other. The method still returns true in these
                // cases.
                bool isHttpsOnly = Convert.ToBoolean(httpsOnlyProperty.Value);
                if (isHttps == false && isHttpsOnly == true)
                {
                    httpsProperty.Status = AttributeStatus.invalid;
                    httpsOnlyProperty.Status = AttributeStatus.invalid;
                }
            }
            else if (httpsProperty != null)
            {
                // Changing https, check if https only is already true
                bool isHttps = Convert.ToBoolean(httpsProperty.Value);
                if (isHttps == false && AcceptHttpsOnly == true)
                {
                    httpsProperty.Status = AttributeStatus.invalid;
                }
            }
            else if (httpsOnlyProperty != null)
            {
                // Changing https only, check if https is already true
                bool isHttpsOnly = Convert.ToBoolean(httpsOnlyProperty.Value);
                if (isHttpsOnly == true && UseHTTPS == false)
                {
                    httpsOnlyProperty.Status = AttributeStatus.invalid;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens a listener from a prepared HttpListener, passing forceStartListener through.
        /// </summary>
        private void StartCustomHttpServer(HttpServer.HttpListener httpListener, bool forceStartListener)
        {
            m_HttpServer.Start(httpListener, forceStartListener);
        }

        private void StopCustomHttpServer(HttpServer.HttpListener httpListener)
        {
            m_HttpServer.Stop(httpListener.ListeningPort);
        }

        private void RestartHttpServer(Object data)
        {
            // Thread entry for restarts scheduled from SetProperties, ReloadProperties and
            // certificate changes. It returns when no server exists, optionally sleeps 3 s, then
            // always passes true as the restart flag so every listener is stopped and reopened,
            // resetting authentication when requested, and finally starts a discovery thread if
            // asked. Exceptions are logged as critical.
            RestartServerInfo info = (RestartServerInfo)data;
            try
            {
                if (m_HttpServer == null)
                    return;

                if (info.DelayedStart == true)
                {
                    Thread.Sleep(3000);
                }
                RestartHttpServer(true, info.RestartAuthentication);

                if (info.RegisterDiscovery == true)
                    ThreadManager.GetInstance().CreateThread("RegisterForDiscovery", new ThreadStart(RegisterForDiscovery), true, null);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Critical, "RestartHttpServer exception: " + e.Message);
                m_Logger.Log(TraceModule.WebServer, e);
            }
        }

        private void RestartHttpServer(bool restart, bool PortRestart)
        {
            try
            {
                // restart or PortRestart stops every listener, the watchdog's included; otherwise
                // only boards whose configured ports differ from the ports they listen on are
                // stopped. Example: board 2 listening on 8082 whose binding now says 8092 is
                // stopped and reopened, while an unchanged board keeps running.
                if (m_HttpServer == null)
                {
                    return;
                }

                // Check there is a setting change
                if (restart == true || PortRestart == true)
                {
                    // Stop all http connection
                    StopHttpConnections(-1);
                }
                else
                {
                    lock (m_BoardListenersLock)
                    {
                        foreach (BoardListenerInfo info in m_BoardListeners.Values)
                        {
                            if ((info.BindingInfo.Port != info.CurrentPort) ||
                                ((info.BindingInfoSsl != null) && (info.BindingInfoSsl.Port != info.CurrentSslPort)))
                            {
                                // One of the current use port has changed, restart all
                                StopHttpConnections(info.BoardId);
                            }
                        }
                    }
                }


                if (PortRestart == true)
                {
                    // Clears the authentication modules, then adds digest access control, whose
                    // predicate accepts every request, and the onvif module; the nonce timeout in
                    // seconds becomes milliseconds, so 60 becomes 60000.
                    m_HttpServer.ResetAuthentication();

                    // Set the authentication module (asynchronous callback)
                    // User will always have to authenticate with credential
                    m_HttpServer.AuthenticationModules.Add(
                        new AccessControlDigestAuthenticationModule(request => true)
                        {
                            // input in  seconds
                            AuthenticationTokenTimeout = HttpDigestNonceTimeout * 1000,
                            AllowMD5 = AllowMD5
                        });
                    m_HttpServer.AuthenticationModules.Add(new OnVifAuthenticationModule()
                    {
                        // input in  seconds
                        AuthenticationTokenTimeout = HttpDigestNonceTimeout * 1000,
                    });
                }



                // Start http connection
                StartHttpConnections();

            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Critical, "RestartHttpServer failed: " + e.Message);
                m_Logger.Log(TraceModule.WebServer, e);
            }
        }

        // Start each http connection defined in the ListenerBindingInfo members
        private void StartHttpConnections()
        {
            // Opens listeners for each board entry with Started false. The watchdog entry
            // (int.MaxValue) gets a loopback listener through StartWatchdogHttp; other boards open
            // HTTPS first and then HTTP, each only when its port is above 0. CurrentPort and
            // CurrentSslPort record what was opened, and StopHttpConnections and the port check in
            // RestartHttpServer rely on them.
            lock (m_BoardListenersLock)
            {
                foreach (BoardListenerInfo info in m_BoardListeners.Values)
                {
                    // If no start previously required, start it now
                    if (info.Started == false)
                    {
                        m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, string.Format("StartHttpConnections - RegisterHttpListener, BoardId: {0}, Address: {1}, Port: {2}, SSL: {3}", info.BoardId, info.BindingInfo.IpBind, info.BindingInfo?.Port, info.BindingInfoSsl?.Port));

                        if (info.BoardId == int.MaxValue)
                        {
                            m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, string.Format("StartHttpConnections - Special handling for Watchdog, Address: {0}, Port: {1}", info.BindingInfo.IpBind, info.BindingInfo?.Port));

                            // Special event handling for the Watchdog 
                            info.CurrentPort = info.BindingInfo.Port;
                            StartWatchdogHttp(info.BindingInfo.IpBind, info.BindingInfo.Port);
                            info.Started = true;
                        }
                        else
                        {

                            // Start SSL listener
                            if (info.BindingInfoSsl?.Port > 0)
                            {
                                info.CurrentSslPort = info.BindingInfoSsl.Port;
                                StartHttpsWebServer(info.BindingInfoSsl.IpBind, info.CurrentSslPort);
                                info.Started = true;
                            }

                            // Start regular http listener
                            if (info.BindingInfo?.Port > 0)
                            {
                                info.CurrentPort = info.BindingInfo.Port;
                                StartHttpWebServer(info.BindingInfo.IpBind, info.CurrentPort);
                                info.Started = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// stops the http connections that match the given board id.
        /// -1 as board id will stop all connections.
        /// </summary>
        /// <param name="boardId">The board id.</param>
        private void StopHttpConnections(int boardId, bool onlyHttps = false)
        {
            // Define a predicate in order to stop the connection listening for each MultiCPU port and the webserver port
            Action<BoardListenerInfo, bool> stopMultiCpuHttpConnections = delegate (BoardListenerInfo bli, bool httpsOnly)
            {
                // Boards not started are skipped. The HTTPS port is stopped whenever the board has
                // an HTTPS binding; onlyHttps keeps the HTTP port open but still marks the board
                // not started, so the next StartHttpConnections opens both ports again. Ports come
                // from CurrentPort and CurrentSslPort, the ports actually opened, not from the
                // bindings.
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, string.Format("StopHttpConnections - UnRegisterHttpListener - bid: {0}, Http: {1}, SSL: {2}", boardId, bli?.BindingInfo.Port, bli.BindingInfoSsl?.Port));
                if (bli.Started == true)
                {
                    if (!httpsOnly)
                        m_HttpServer.Stop(bli.CurrentPort);

                    if (bli.BindingInfoSsl != null)
                        m_HttpServer.Stop(bli.CurrentSslPort);

                    bli.Started = false;
                }
            };


            lock (m_BoardListenersLock)
            {
                // -1 covers every board entry, the watchdog and main board included; any other id
                // touches only that board, and an unknown id does nothing.
                if (-1 == boardId)
                {
                    foreach (BoardListenerInfo bli in m_BoardListeners.Values)
                    {
                        stopMultiCpuHttpConnections(bli, onlyHttps);
                    }
                }
                else
                {
                    BoardListenerInfo bli;
                    if (m_BoardListeners.TryGetValue(boardId, out bli) == true)
                    {
                        stopMultiCpuHttpConnections(bli, onlyHttps);
                    }
                }
            }
        }

        /// <summary>
        /// Start an internal Http connection that will be used by the watchdog
        /// </summary>
        /// <param name="ipBind"></param>
        /// <param name="port"></param>
        private void StartWatchdogHttp(IPAddress ipBind, int port)
        {
            // Opens the loopback watchdog listener with forced start and arms Validate by setting
            // the countdown to 5.
            HttpServer.HttpListener httpListener = new HttpServer.HttpListener(ipBind, port);
            StartCustomHttpServer(httpListener, true);

            m_WatchdogLoopCountdown = 5;
            m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Starting the Watchdog WebServer on port: " + port);
        }

        private void StartHttpWebServer(IPAddress ipBind, int port)
        {
            // Passes the current watchdog validation state with the address and port; the null
            // certificate marks a plain HTTP listener. Each listener start re-arms the Validate
            // countdown.
            m_HttpServer.Start(ipBind, port, IsWatchdogValidated, null);

            m_WatchdogLoopCountdown = 5;
            m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Starting the WebServer on port: " + port);
        }

        private void StartHttpsWebServer(IPAddress ipBind, int sslPort)
        {
            // Skipped without logging when HTTPS is off, and logged as an error without starting
            // when the certificate manager or its server certificate is missing; otherwise the
            // listener opens with that certificate.
            if (UseHTTPS == false)
            {
                return;
            }

            if (Ion.Common.CertManager.GetInstance() == null)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Error, "Web Security error 1");
                return;
            }


            X509Certificate2 certificate = Ion.Common.CertManager.GetInstance().ServerCertificate;
            if (certificate == null)
            {
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Error, "Web Security error 2");
                return;
            }

            m_HttpServer.Start(ipBind, sslPort, IsWatchdogValidated, certificate);

            m_WatchdogLoopCountdown = 5;
            m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Starting the secured WebServer on port: " + sslPort);
        }

        /// <summary>
        /// Called in a seperate thread, its purpose to restart a server after a crash
        /// </summary>
        /// <param name="data"></param>
        private void RestartHttpServerAfterCrash(Object data)
        {
            // Retries without limit: after a first 2 s pause, each failed Restart is logged and
            // retried 5 s later until one succeeds.
            Int32 port = (int)data;

            // Wait to leave the previous timeout exception
            Thread.Sleep(2000);

            // In case of exception, this function will retry until it works.
            while (true)
            {
                try
                {
                    m_HttpServer.Restart(port);
                }

                // if the listener cannot be restarted, retry in 5 seconds
                catch
                {
                    m_Logger.Log(TraceModule.WebServer, TraceLevel.Information, "Unable to restart the WebServer on port: " + port);
                    Thread.Sleep(5000);
                    continue;
                }

                break;

            } // End of exception loop
        }

        private void SetArchiveStorageFileModule()
        {
            // Remove all modules
            List<FileModule> mediaStoreFileModuleList = new List<FileModule>(m_MediaStoreFileModules);
            List<FileModule> snapshotStoreFileModuleList = new List<FileModule>(m_SnapshotStoreFileModules);

            foreach (FileModule module in mediaStoreFileModuleList)
            {
                if (module.MimeTypes.ContainsKey("asf") == true)
                {
                    m_HttpServer.Remove(module);
                    m_MediaStoreFileModules.Remove(module);
                    module.Dispose();
                }
            }

            foreach (FileModule module in snapshotStoreFileModuleList)
            {
                if (module.MimeTypes.ContainsKey("jpg") == true)
                {
                    m_HttpServer.Remove(module);
                    m_SnapshotStoreFileModules.Remove(module);
                    module.Dispose();
                }
            }

            if (ProductManager.GetInstance().IsFeatureSupported("video.recorder") == true)
            {
                IList<string> mediaVideoBasePathList = VideoArchiveIndex.GetInstance().ArchiveBasePathList;
                foreach (string basePath in mediaVideoBasePathList)
                {
                    // Each archive base path gets its own module under the same /mediastore/
                    // prefix.
                    AltetixFileModule mediaStoreModule = new AltetixFileModule("/mediastore/", basePath + "/");
                    m_MediaStoreFileModules.Add(mediaStoreModule);

                    // Support both ASF and MP4 media extensions by default
                    mediaStoreModule.MimeTypes.Add("asf", "video/x-ms-asf");
                    mediaStoreModule.MimeTypes.Add("mp4", "video/mp4");
                    mediaStoreModule.MimeTypes.Add("xml", "application/xml");

                    m_HttpServer.Add(mediaStoreModule);
                }
            }

            // Add assets archiving access when feature is there.
            if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.ProviderAssetArchiverServices) == true)
            {
                AltetixFileModule assetsStoreModule = new AltetixFileModule("/assetsstore/", "/");
                // The assets module is kept in the media list, so its 'asf' type lets the next
                // call remove it along with the media modules.
                m_MediaStoreFileModules.Add(assetsStoreModule);

                // Support both ASF and MP4 media extensions by default
                assetsStoreModule.MimeTypes.Add("asf", "video/x-ms-asf");
                assetsStoreModule.MimeTypes.Add("mp4", "video/mp4");
                assetsStoreModule.MimeTypes.Add("xml", "application/xml");

                if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.AltetixAssetsManagement) == true) 
                {
                    assetsStoreModule.MimeTypes.Add("metadata", "application/json");
                    assetsStoreModule.MimeTypes.Add("jpg", "snapshot/x-ms-jpg");
                }


                m_HttpServer.Add(assetsStoreModule);
            }

            if (ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder") == true)
            {
                IList<string> mediaSnapShotBasePathList = SnapshotIndex.GetInstance().ArchiveBasePathList;
                foreach (string basePath in mediaSnapShotBasePathList)
                {
                    AltetixFileModule snapshotStoreModule = new AltetixFileModule("/snapshotstore/", basePath + "/");
                    m_SnapshotStoreFileModules.Add(snapshotStoreModule);

                    snapshotStoreModule.MimeTypes.Add("jpg", "snapshot/x-ms-jpg");
                    m_HttpServer.Add(snapshotStoreModule);
                }
            }
        }

        private void WebServerService_OnCertificateStateChanged()
        {
            // Without a certificate, outside the emulator and MP25, only the HTTPS side of every
            // board is stopped and the boards are marked not started. With a certificate, a
            // delayed full restart runs on a new thread without discovery or authentication
            // changes, so the HTTPS listeners reopen with the new certificate.
            if (Ion.Common.CertManager.GetInstance().ServerCertificate == null)
            {
                if (ConfigurationSettings.GetInstance().IsEmulator == false)
                {
                    // This situation is ignored in an emulated box, the emulator will only run the watchdog,
                    // it will never run a valid server, the certificate won't be loaded on the emulator
                    BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.This);
                    if (boardType != BoardInfoBoardType.MP25)
                    {
                        // Stop listener for ssl connection, it cannot start without a certificate
                        StopHttpConnections(-1, true);
                    }
                }
                return;
            }
            else
            {
                // The certificate changed => restart http server 
                RestartServerInfo restartServerInfo = new RestartServerInfo()
                {
                    RegisterDiscovery = false,
                    DelayedStart = true,
                    RestartAuthentication = false
                };
                ThreadManager.GetInstance().CreateThread("StartHttpServer", RestartHttpServer, true, null, restartServerInfo);
            }
        }

        /// <summary>
        /// Update redirection rule depending on which ports are currently selected and http only feature
        /// Add or remove then
        /// Return false when the add operation fails, true otherwise and remove success
        /// </summary>
        /// <returns></returns>
        private bool UpdateHttpsRedirectRule()
        {
            //remove any rule as a start
            m_HttpServer?.RemoveServerRules(m_HttpsRedirectRule);

            //assume success
            bool bSuccess = true;

            //add a rule only if feature is active
            if (AcceptHttpsOnly && m_HttpServer != null)
            {
                // construct the redirect rule
                m_HttpsRedirectRule = new HttpServer.Rules.HttpsRedirectRule(ServerPort, SslServerPort);

                //try to add it
                bSuccess = m_HttpServer?.AddServerRules(m_HttpsRedirectRule) ?? true;

                //log...
                TraceLevel iLevel = bSuccess ? TraceLevel.Debug : TraceLevel.Warning;

                // The rule maps ServerPort to SslServerPort as read at this moment, which is why
                // SetProperties calls this after re-keying; a failed add is logged as a warning
                // and returned as false.
                m_Logger.Log(TraceModule.WebServer, iLevel, $"Attempted to add Https redirection rule: {m_HttpsRedirectRule} - {(bSuccess ? "Succes" : "Failed")}");
            }
            else
            {
                //nothing to do cause all rules already deleted
                m_HttpsRedirectRule = null;

                // With no rule to install, only the field is reset and true is returned.
                m_Logger.Log(TraceModule.WebServer, TraceLevel.Debug, "Removed Https redirection rule");
            }

            //return success state
            return bSuccess;
        }
    }
    #endregion
}
