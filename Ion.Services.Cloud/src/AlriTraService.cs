/*
 * Keeps one AlriTra sync client, either v2 or v3, set up from persisted settings, and publishes
 * its connection state as service events and health check states. Property setters write into
 * m_Configuration and publish ConnectionClosed. SetProperties and the agent-started event both end
 * in ConfigureClientSerialized. Under m_ConfigureLock it disconnects the client, swaps its type to
 * match ApiVersion, loads credentials and reconnects, and for v2 it may first download an API key
 * over HTTP. m_ShutdownCts is shared between Shutdown and configuration so a shutdown aborts
 * pending work, and Initialize replaces a cancelled source so the service can start again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud
{
    [DisplayName("AlriTra Cloud Service")]
    [Description("AlriTra Cloud Service")]
    [ServiceIdentifier("AlriTraService")]
    [ServiceCategory("5B15651D-3725-407D-A877-384970C06AC8")]
    [ServiceVersion("1.0")]
    [HealthCheck("AlriTraService", "AlriTra Cloud", "internalservice", "Internal Services")]
    public class AlriTraService : BaseService, ICloudSyncClient, IEventSubscribers
    {
        public AlriTraService() : base("cloudalritra", true)
        {
            // Registers the eight property names that this class exposes through Property
            // attributes below.
            AddPropertyRegInfo("Provider");
            AddPropertyRegInfo("SyncEnabled");
            AddPropertyRegInfo("ApiVersion");
            AddPropertyRegInfo("Username");
            AddPropertyRegInfo("Password");
            AddPropertyRegInfo("ApiKey");
            AddPropertyRegInfo("RefreshToken");
            AddPropertyRegInfo("CurrentConnectionStatus");
        }

        #region Base class implementation

        /// <summary>
        /// Must succeed before any property is read, since every getter and setter indexes
        /// m_Configuration. Any exception marks the service critical with an initialization error
        /// code and returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new[] { "AlriTraServiceConfiguration.xml" },
                    new[] { "AlriTraServiceConfiguration" }, Resources.ResourceManager);

                m_Configuration = Configuration.Retrieve("AlriTraService", GetType().Name,
                    typeof(AlriTraServiceConfiguration));
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier,
                    HealthCheckErrorCode.initialization);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            try
            {
                // After a Shutdown the source is already cancelled, and ConfigureClientSerialized
                // would then skip every configuration run. Swapping it under the same lock that
                // configuration uses keeps a run from seeing a disposed source.
                lock (m_ConfigureLock)
                {
                    if (m_ShutdownCts.IsCancellationRequested)
                    {
                        m_ShutdownCts.Dispose();
                        m_ShutdownCts = new System.Threading.CancellationTokenSource();
                    }
                }

                // Shutdown removes this handler, so an Initialize that follows a Shutdown adds
                // only one subscription.
                m_Client.OnConnectionChanged += OnCloudConnectionChanged;
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier,
                        HealthCheckErrorCode.initialization);
                    return false;
                }
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier,
                    HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.AgentGeneral, "Initialization error", e);
                return false;
            }

            // Reached only when both the source reset and base.Initialize completed without
            // failure.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Cancelling before taking the lock lets a configuration run that holds it abort its
            // API key download and return early, instead of holding the lock for up to the request
            // timeout.
            m_ShutdownCts.Cancel();
            lock (m_ConfigureLock)
            {
                if (m_Client != null)
                {
                    m_Client.Disconnect();
                    m_Client.OnConnectionChanged -= OnCloudConnectionChanged;
                }
            }
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            var property = base.SetProperties(properties);

            // Coalesces bursts of changes. Exchange returns the previous flag, so only the caller
            // that sees 0 queues a task. For example, three quick SetProperties calls queue one
            // run, which reads all three new values. The flag is cleared once that run holds the
            // lock, so a change made during configuration queues one more run.
            if (System.Threading.Interlocked.Exchange(ref m_ConfigurePending, 1) == 0)
                System.Threading.Tasks.Task.Run(() => ConfigureClientSerialized());

            return property;
        }

        public override bool Validate()
        {
            // Accepts any state here; individual values are checked in the setters through
            // AttributeValidation.
            return true;
        }

        #endregion

        #region Properties

        [Property(ComponentAttributeName = "#.provider",
            ReadAccess = IonRole.User, ReadOnly = true, HttpServiceName = "cloud",
            ServiceName = "AlriTraService", IsExportable = false)]
        public CloudProvider Provider => CloudProvider.AlriTra;

        [Property(ComponentAttributeName = "#.syncenabled",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "cloud",
            ServiceName = "AlriTraService")]
        public bool SyncEnabled
        {
            get => Convert.ToBoolean(m_Configuration["SyncEnabled"]);
            set
            {
                m_Configuration["SyncEnabled"] = value;
                // Only publishes a closed status. The client itself is reconfigured by
                // ConfigureClientSerialized, which SetProperties queues after base.SetProperties
                // returns.
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
            }
        }

        /// <summary>
        /// ConfigureClient switches on exactly "v2" and "v3". Any other stored value leaves the
        /// client type and credentials unchanged before Connect is called.
        /// </summary>
        [Property(ComponentAttributeName = "#.apiversion", ReadAccess = IonRole.User,
            WriteAccess = IonRole.User, PossibleValues = "v2,v3", HttpServiceName = "cloud",
            ServiceName = "AlriTraService", IsExportable = false)]
        public string ApiVersion
        {
            get => Convert.ToString(m_Configuration["ApiVersion"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".apiversion", value);
                m_Configuration["ApiVersion"] = value;
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
            }
        }

        [Property(ComponentAttributeName = "#.username", ReadAccess = IonRole.User,
            WriteAccess = IonRole.User, HttpServiceName = "cloud", ServiceName = "AlriTraService",
            MaxSize = 255)]
        public string Username
        {
            get => Convert.ToString(m_Configuration["Username"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".username", value);
                m_Configuration["Username"] = value;
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
            }
        }

        [Property(ComponentAttributeName = "#.password", ReadAccess = IonRole.User,
            WriteAccess = IonRole.User, HttpServiceName = "cloud", ServiceName = "AlriTraService",
            IsPassword = true, MaxSize = 32, IsExportable = false)]
        public string Password
        {
            // Stored as Base64 of the ASCII bytes and decoded on read, so "abc" is kept as "YWJj"
            // and read back as "abc".
            get { return System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(Convert.ToString(m_Configuration["Password"]))); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".password", value);
                m_Configuration["Password"] = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(value.ToCharArray()));
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
            }
        }

        [Property(ComponentAttributeName = "#.apikey", ReadAccess = IonRole.Administrator,
            WriteAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "AlriTraService",
            IsPassword = true, MaxSize = 64, IsExportable = false)]
        public string ApiKey
        {
            // Uses the same Base64-over-ASCII storage as Password.
            get { return System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(Convert.ToString(m_Configuration["ApiKey"]))); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".apikey", value);

                // ConfigureClient assigns this property on every v2 run. Writing and persisting
                // only on a change avoids a Persist call when the key is the same, and no status
                // event is raised from here.
                if (String.Compare(ApiKey, value) != 0)
                {
                    m_Configuration["ApiKey"] = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(value.ToCharArray()));
                    Persist();
                }
            }
        }

        [Property(ComponentAttributeName = "#.refreshtoken", ReadAccess = IonRole.User,
            WriteAccess = IonRole.User, HttpServiceName = "cloud", ServiceName = "AlriTraService",
            IsPassword = true, MaxSize = 255, IsExportable = false)]
        public string RefreshToken
        {
            // Stored as plain text, unlike Password and ApiKey.
            get => Convert.ToString(m_Configuration["RefreshToken"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".refreshtoken", value);
                m_Configuration["RefreshToken"] = value;
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
            }
        }

        [Property(ComponentAttributeName = "#.connectionstatus", ReadOnly = true,
            ReadAccess = IonRole.User, HttpServiceName = "cloud", ServiceName = "AlriTraService")]
        public string CurrentConnectionStatus => m_ConnectionStatus.ToString();

        #endregion

        #region Automatic topic subscribers

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Subscribes to a single topic, so configuration also runs once the agent has started.
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/PostOnAgentStarted", OnAgentStarted),
            }.GetEnumerator();
        }

        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            // Runs on the event's own thread and blocks until m_ConfigureLock is free and
            // configuration has finished.
            ConfigureClientSerialized();
        }

        #endregion

        #region Client event handling

        /// <summary>
        /// Serves both as the client's event handler and as a local call with a null provider.
        /// Stores the status, then raises Cloud/ConnectionStateChanged carrying it as the
        /// ConnectionState argument.
        /// </summary>
        public void OnCloudConnectionChanged(ICloudProvider provider, ConnectionStatus connectionStatus)
        {
            m_ConnectionStatus = connectionStatus;
            var args = new EventManagerArgs("AlriTraService");
            args[EventArgsNames.ConnectionState] = connectionStatus.ToString();
            RaiseOnEventFired("AlriTraService", "Cloud/ConnectionStateChanged", args);
        }

        /// <summary>
        /// Hooked up only to v3 clients. Unlike the RefreshToken setter, it persists at once and
        /// raises no status change, so a token rotation does not report the connection as closed.
        /// </summary>
        public void OnRefreshTokenChanged(string refreshToken)
        {
            m_Configuration["RefreshToken"] = refreshToken;
            Persist();
        }

        public void ForceResync()
        {
            // Forwards to whichever client instance is current, without taking m_ConfigureLock.
            m_Client.ForceResync();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exceptions are logged and not rethrown, because this runs either on a thread-pool task
        /// or inside an event callback.
        /// </summary>
        private void ConfigureClientSerialized()
        {
            try
            {
                lock (m_ConfigureLock)
                {
                    // Cleared inside the lock so that any SetProperties call made after this point
                    // queues a fresh run.
                    System.Threading.Interlocked.Exchange(ref m_ConfigurePending, 0);
                    if (!m_ShutdownCts.IsCancellationRequested)
                        ConfigureClient(m_ShutdownCts.Token);
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.CloudServices, e);
            }
        }

        private void ConfigureClient(System.Threading.CancellationToken token)
        {
            // Disconnects on every run, so turning sync off leaves the client disconnected.
            m_Client.Disconnect();

            if (!SyncEnabled)
            {
                m_Logger.Log(TraceModule.CloudServices, TraceLevel.Debug,
                    "AlriTra synchronization disabled.");
                OnCloudConnectionChanged(null, ConnectionStatus.ConnectionClosed);
                return;
            }
            switch (ApiVersion)
            {
                case "v2":
                    {
                        // Moves the connection handler to the new instance so status changes from
                        // the old client stop reaching this service.
                        if (!(m_Client is AlriTraClientv2))
                        {
                            m_Client.OnConnectionChanged -= OnCloudConnectionChanged;
                            m_Client = new AlriTraClientv2();
                            m_Client.OnConnectionChanged += OnCloudConnectionChanged;
                        }
                        // The API key lookup runs only when both credentials are set. Otherwise
                        // the stored key is passed to the client unchanged.
                        if (!String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password))
                        {
                            OnCloudConnectionChanged(null, ConnectionStatus.Starting);
                            // Check for configured AlriTra API, default to AlriTra if configuration is not found
                            var alriTraApiKey = GetAlriTraApiKeyFromCloud(token);
                            // A shutdown during the download returns without touching ApiKey and
                            // without connecting.
                            if (token.IsCancellationRequested)
                            {
                                return;
                            }
                            // Resolution order is downloaded key, then stored key, then the
                            // built-in default. For example, a failed download returns null, so
                            // the stored key is kept, and the default is used only if that stored
                            // key is empty. Each assignment persists only on change.
                            ApiKey = alriTraApiKey ?? ApiKey;
                            if (String.IsNullOrEmpty(ApiKey))
                                ApiKey = AlriTraConstants.s_AlriTraDefaultApiKey;
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.CloudServices, TraceLevel.Debug,
                                "AlriTra integration not configured, skip updating the API key.");
                        }
                        m_Client.Username = Username;
                        m_Client.Password = Password;
                        m_Client.ApiKey = ApiKey;

                        break;
                    }
                case "v3":
                    {
                        if (!(m_Client is AlriTraClientv3))
                        {
                            m_Client.OnConnectionChanged -= OnCloudConnectionChanged;
                            m_Client.OnRefreshTokenChanged -= OnRefreshTokenChanged;
                            m_Client = new AlriTraClientv3();
                            m_Client.OnConnectionChanged += OnCloudConnectionChanged;
                            m_Client.OnRefreshTokenChanged += OnRefreshTokenChanged;
                        }

                        // v3 takes its client credentials from constants, Base64-decoded as UTF-8,
                        // instead of the user's Username and Password. The user-supplied value
                        // here is RefreshToken.
                        m_Client.Username = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(AlriTraConstants.s_AlriTraClientId));
                        m_Client.Password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(AlriTraConstants.s_AlriTraClientSecret));
                        m_Client.RefreshToken = RefreshToken;
                        break;
                    }
            }
            // Reached for v2, for v3 and for any other ApiVersion value, but not when sync is
            // disabled or the download was cancelled.
            m_Client.Connect();
        }

        /// <summary>
        /// Returns the whole response body, untrimmed, only on HTTP 200. Any other outcome, such as
        /// an error status, a timeout, an abort or an exception, is logged at debug level and
        /// yields null.
        /// </summary>
        private string GetAlriTraApiKeyFromCloud(System.Threading.CancellationToken token)
        {
            var filename = "AlriTraApiKey.txt";
            var filepath = $"https://storage.example/fenrero-share/data/{filename}?{AzureConstants.s_AltetixFENREROSas}";
            string response = null;

            try
            {
                var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(filepath);

                request.Method = "GET";
                // The same limit applies to getting the response and to each stream read.
                request.Timeout = c_ApiKeyRequestTimeoutMs;
                request.ReadWriteTimeout = c_ApiKeyRequestTimeoutMs;

                // Cancelling the token aborts the request, which makes GetResponse or the read
                // throw into the catch below. The registration is disposed once the response has
                // been handled.
                using (token.Register(request.Abort))
                using (var httpResponse = (System.Net.HttpWebResponse)request.GetResponse())
                {
                    if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        using (var dataStream = httpResponse.GetResponseStream())
                        using (var reader = new System.IO.StreamReader(dataStream))
                            response = reader.ReadToEnd();
                    }
                }


            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.CloudServices, TraceLevel.Debug, $"GetAlriTraApiKeyFromCloud - {ex}");
            }

            return response;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Timeout in milliseconds for the API key download, 15 seconds.
        /// </summary>
        private const int c_ApiKeyRequestTimeoutMs = 15000;

        /// <summary>
        /// Starts as a v2 client so Initialize can subscribe before any configuration has run.
        /// ConfigureClient replaces it when ApiVersion needs the other type.
        /// </summary>
        private AlriTraClientBase m_Client = new AlriTraClientv2();
        /// <summary>
        /// 1 while a configuration run is queued and not yet started, 0 otherwise; it is changed
        /// only through Interlocked.Exchange.
        /// </summary>
        private int m_ConfigurePending = 0;
        private ConnectionStatus m_ConnectionStatus = ConnectionStatus.ConnectionClosed;
        /// <summary>
        /// Guards client replacement, each configuration run, the disconnect in Shutdown and the
        /// replacement of m_ShutdownCts.
        /// </summary>
        private readonly object m_ConfigureLock = new object();
        /// <summary>
        /// Cancelled by Shutdown and replaced by Initialize. Its token is passed to ConfigureClient
        /// for the API key download.
        /// </summary>
        private System.Threading.CancellationTokenSource m_ShutdownCts = new System.Threading.CancellationTokenSource();

        #endregion
    }
}
