/*
 * Holds the shell's process-wide state in a singleton that is created on first use, and keeps that
 * state in step with the local device agent. ConnectToEvents reads the full configuration on a
 * pool thread and then subscribes to device event topics. A configuration event re-reads
 * parameters through m_Client, and UpdateModels then updates display outputs, views, data sources
 * and OSDs under m_ConfigurationLock, on the UI thread when there is one. The change events are
 * raised afterwards on the refreshing thread. When the events connection ends, a full refresh runs
 * and the connection reopens after a delay, until CancelEvents sets the cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Logging;
using IonApi;
using VelmeRio.Config;

namespace VelmeRio
{
    /// <summary>
    /// The shell's single context: its start flags, its connection to the local agent's ION HTTP
    /// API, the device configuration and the models built from it (display outputs, views,
    /// data sources, OSDs), and the events that the windows follow.
    /// </summary>
    public class ShellContext
    {
        #region Delegates

        public delegate void ConfigurationChangedHandler(IIonApiConfiguration configuration);

        public delegate void ConfigurationResetHandler();

        public delegate void EventsConnectionActiveChangedHandler(bool active);

        public delegate void SystemOverloadDetectedHandler(SystemOverloadStatus status);

        #endregion

        #region Constants

        /// <summary>
        /// Delay before an events connection that ended is opened again.
        /// </summary>
        private const int EVENTS_RECONNECT_DELAY_MS = 2000;

        /// <summary>
        /// View ids from this one on are view sequences (see DisplayView).
        /// </summary>
        private const int MIN_SEQUENCE_VIEW_ID = 1000;

        /// <summary>
        /// Device event topics the shell subscribes to.
        /// </summary>
        private static readonly string[] s_EventTopics =
        {
            "Configuration/ConfigurationChanged",
            "Configuration/ReloadConfiguration",
            "System/IdentifyDisplays",
            "System/DiagnosticMode",
            "System/HealthConditionChanged",
            "Media/SelectTile",
            "Media/ResumeDisplayOutputSnapshots"
        };

        #endregion

        #region Members

        /// <summary>
        /// Guards both creation and release, so a GetInstance that runs during ReleaseInstance
        /// waits and then creates a fresh context.
        /// </summary>
        private static readonly object s_InstanceLock = new object();
        private static ShellContext s_Instance;

        private readonly object m_ConfigurationLock = new object();
        /// <summary>
        /// Client for the request and reply calls: parameter reads and writes, health status and
        /// snapshots. Each events subscription gets its own client from CreateClient instead of
        /// this one.
        /// </summary>
        private readonly IonApiClient m_Client;
        /// <summary>
        /// Client of the current events subscription. Each OpenEvents replaces it, and CancelEvents
        /// swaps it to null before cancelling it.
        /// </summary>
        private IonApiClient m_EventsClient;
        private volatile bool m_EventsActive;
        /// <summary>
        /// Starts true, so no events connection opens before ConnectToEvents clears it. OpenEvents
        /// and OnEventsComplete check it to end the reconnect loop. Both flags are volatile because
        /// pool and event threads read and write them.
        /// </summary>
        private volatile bool m_EventsCancelled = true;
        /// <summary>
        /// Set after the first successful refresh has run UpdateModels. Nothing in this class
        /// clears it.
        /// </summary>
        private bool m_ConfigurationLoaded;
        /// <summary>
        /// Last overload flags reported, so SystemOverloadDetected fires only on a change. As an
        /// enum field it starts at 0, the normal state.
        /// </summary>
        private SystemOverloadStatus m_OverloadStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// The credentials must be read before CreateClient, which assigns ShellUsername and
        /// ShellPassword to the new client.
        /// </summary>
        private ShellContext()
        {
            Logger = IonLogger.GetInstance();
            Statistics = new DiagnosticStatistics();
            ShellUsername = ConfigurationManager.AppSettings["ShellUsername"];
            ShellPassword = ConfigurationManager.AppSettings["ShellPassword"];
            m_Client = CreateClient();
        }

        /// <summary>
        /// The context is created on first use.
        /// </summary>
        public static ShellContext GetInstance()
        {
            // The lock ensures that concurrent first calls create only one context.
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new ShellContext();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Closes the events connection and stops the data sources; the next GetInstance makes a
        /// new context.
        /// </summary>
        public static void ReleaseInstance()
        {
            lock (s_InstanceLock)
            {
                if (s_Instance != null)
                {
                    // Cancelling first keeps the events connection from reopening on the context
                    // being released.
                    s_Instance.CancelEvents();
                    foreach (BaseDataSource dataSource in s_Instance.DataSources.Values)
                    {
                        // Entries can be null because UpdateDataSource stores null for a data type
                        // it cannot create.
                        dataSource?.Dispose();
                    }
                    s_Instance = null;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised, off the UI thread, with the whole configuration after each refresh.
        /// </summary>
        public event ConfigurationChangedHandler ConfigurationChanged;

        /// <summary>
        /// Raised when the device reloads or resets its configuration, before the refresh.
        /// </summary>
        public event ConfigurationResetHandler ConfigurationReset;

        /// <summary>
        /// Raised from the events threads, only on a transition from ended to receiving or back,
        /// because SetEventsActive suppresses repeats.
        /// </summary>
        public event EventsConnectionActiveChangedHandler EventsConnectionActiveChanged;

        /// <summary>
        /// Raised when the device's CPU or system health condition changes; a status of 0 means
        /// it is back to normal.
        /// </summary>
        public event SystemOverloadDetectedHandler SystemOverloadDetected;

        /// <summary>
        /// Raised when a refresh changes the resolution or orientation of a display output.
        /// </summary>
        public event ConfigurationChangedHandler DisplayOutputResolutionChanged;

        #endregion

        #region Properties

        public ILogger Logger { get; private set; }

        public DiagnosticStatistics Statistics { get; private set; }

        public bool IsShellMode { get; set; }

        public int ScreenCount { get; set; } = 1;

        public bool IsDiagnosticMode { get; set; }

        /// <summary>
        /// In safe mode no data source is enabled.
        /// </summary>
        public bool IsSafeMode { get; set; }

        public string ShellUsername { get; set; }

        public string ShellPassword { get; set; }

        /// <summary>
        /// One window per display output, keyed "displayoutput_N".
        /// </summary>
        public Dictionary<string, DecoderShellWindow> ShellWindows { get; } = new Dictionary<string, DecoderShellWindow>();

        public DesktopMonitor ShellDesktopMonitor { get; set; }

        /// <summary>
        /// Each refresh passes this same object to ParamList and casts it to IonApiConfiguration,
        /// so any replacement must be of that class.
        /// </summary>
        public IIonApiConfiguration ShellConfiguration { get; private set; } = new IonApiConfiguration();

        public Dictionary<int, DisplayOutput> DisplayOutputs { get; } = new Dictionary<int, DisplayOutput>();

        public Dictionary<int, View> Views { get; } = new Dictionary<int, View>();

        public Dictionary<int, BaseDataSource> DataSources { get; } = new Dictionary<int, BaseDataSource>();

        public Dictionary<int, Osd> Osds { get; } = new Dictionary<int, Osd>();

        /// <summary>
        /// This property and ConnectionManagerConfig get a new object on every refresh instead of
        /// being edited, so a reader holding the old object never sees it change partway.
        /// </summary>
        public BranoZoConfig BranoZoConfig { get; private set; } = new BranoZoConfig();

        public ConnectionManagerConfig ConnectionManagerConfig { get; private set; } = new ConnectionManagerConfig();

        /// <summary>
        /// Number of display outputs the configuration names.
        /// </summary>
        public int DisplayOutputCount
        {
            // The lock is taken because UpdateModels may be adding outputs on the UI thread at the
            // same time.
            get { lock (m_ConfigurationLock) { return DisplayOutputs.Count; } }
        }

        /// <summary>
        /// True once the configuration was read from the device.
        /// </summary>
        public bool IsConfigurationViewAvailable
        {
            // Read without the lock because the flag only ever goes from false to true.
            get { return m_ConfigurationLoaded; }
        }

        /// <summary>
        /// True once a decoder's configuration holds display outputs and views.
        /// </summary>
        public bool IsDisplayViewAvailable
        {
            get
            {
                lock (m_ConfigurationLock)
                {
                    // True only with a loaded configuration that holds at least one output and one
                    // view, and never on a gateway board, whatever the configuration holds.
                    return m_ConfigurationLoaded && DisplayOutputs.Count > 0 && Views.Count > 0 &&
                           BoardInfoWrapper.GetBoardFamily() != BoardInfoBoardFamily.BOARD_FAMILY_GATEWAY;
                }
            }
        }

        /// <summary>
        /// True on a gateway, whose shell shows the dashboard instead of video.
        /// </summary>
        public bool IsGatewayViewAvailable
        {
            get { return BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_GATEWAY; }
        }

        #endregion

        #region Device events

        /// <summary>
        /// Reads the configuration and opens the events connection, which reopens itself until
        /// <see cref="CancelEvents"/>.
        /// </summary>
        public void ConnectToEvents()
        {
            // Cleared before the work is queued, so the OpenEvents on the pool thread is not
            // stopped by the flag's initial true value.
            m_EventsCancelled = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                // The full read comes before the subscription, so the models exist before the
                // first event arrives. A failed read is only logged, and the subscription still
                // opens.
                RefreshConfiguration();
                OpenEvents();
            });
        }

        public void CancelEvents()
        {
            // The flag is set before the client is cancelled, so an OnEventsComplete that follows
            // sees it and does not reconnect.
            m_EventsCancelled = true;
            IonApiClient client = m_EventsClient;
            m_EventsClient = null;
            client?.CancelEvents();
        }

        private void OpenEvents()
        {
            if (m_EventsCancelled)
            {
                return;
            }
            // Each connection gets a new client, and the handlers are attached before Events
            // starts.
            IonApiClient client = CreateClient();
            client.EventsReceived += OnEventsReceived;
            client.EventsComplete += OnEventsComplete;
            m_EventsClient = client;
            client.Events(s_EventTopics);
        }

        private void OnEventsComplete(IonApiCallStatus callStatus)
        {
            // Runs on whatever thread the client uses to report the end. The delay, the refresh
            // and the next OpenEvents all happen on that same thread.
            SetEventsActive(false);
            Logger.Log(TraceModule.SHELL, TraceLevel.Info, "Events connection ended ({0}).", callStatus);
            if (!m_EventsCancelled)
            {
                // The delay keeps an agent that keeps failing from being retried in a tight loop.
                // The loop stops only once m_EventsCancelled is set.
                Thread.Sleep(EVENTS_RECONNECT_DELAY_MS);
                // What changed while the connection was down is read again.
                RefreshConfiguration();
                OpenEvents();
            }
        }

        private void OnEventsReceived(IonApiCallStatus callStatus, IonApiEvent ev)
        {
            // Any event marks the connection active, even one of a type handled below by nothing.
            SetEventsActive(true);
            // Each handler runs inside this catch, so a malformed event is logged instead of
            // propagating out of the EventsReceived handler.
            try
            {
                switch (ev.Type)
                {
                    case "configurationchange":
                        // Only the parameter names listed in the event's param elements are
                        // re-read. An event with none gives an empty array, which
                        // RefreshConfiguration treats as a full read.
                        RefreshConfiguration(ev.Element.Elements("param").Select(p => p.Value).ToArray());
                        break;

                    case "reloadconfiguration":
                        // Listeners hear of the reset before the full re-read, which then raises
                        // ConfigurationChanged.
                        ConfigurationReset?.Invoke();
                        RefreshConfiguration();
                        break;

                    case "identifydisplays":
                        // Identification runs on the UI thread through the dispatcher. Without a
                        // WPF Application the event is dropped.
                        Application.Current?.Dispatcher.BeginInvoke(new System.Action(DisplayLibWrap.IdentifyDisplays));
                        break;

                    case "diagmode":
                        // Any value other than "true" in any letter case turns diagnostic mode
                        // off, including a missing element, which casts to null.
                        bool enable = string.Equals((string)ev.Element.Element("enable"), "true", StringComparison.OrdinalIgnoreCase);
                        // The values are copied first, so a window that is added or removed
                        // meanwhile does not break the enumeration.
                        foreach (DecoderShellWindow window in ShellWindows.Values.ToArray())
                        {
                            window?.SetDiagnosticMode(enable);
                        }
                        break;

                    case "healthconditionchanged":
                        OnHealthConditionChanged(ev.Element.Element("status"));
                        break;

                    case "selecttile":
                        XElement selectTile = ev.Element.Element("selecttile");
                        // Parsed here on the events thread: a missing attribute converts to 0, and
                        // a non-numeric one throws into the catch below instead of failing on the
                        // UI thread.
                        int displayId = Convert.ToInt32((string)selectTile.Attribute("displayid"));
                        int tileId = Convert.ToInt32((string)selectTile.Attribute("tileid"));
                        Application.Current?.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            // Every window receives the same display id and tile id.
                            foreach (DecoderShellWindow window in ShellWindows.Values)
                            {
                                window?.SelectTile(displayId, tileId);
                            }
                        }));
                        break;

                    case "resumedisplayoutputsnapshots":
                        XElement resume = ev.Element.Element("resumedisplayoutputsnapshots");
                        // The attribute names a window key such as "displayoutput_1". A missing
                        // attribute becomes an empty key instead of null, because TryGetValue
                        // throws on a null key.
                        if (ShellWindows.TryGetValue((string)resume.Attribute("output") ?? string.Empty, out DecoderShellWindow output))
                        {
                            // A missing countdown converts to 0. A negative or non-numeric
                            // countdown throws and is logged.
                            output?.ResumeDisplayOutputSnapshots(Convert.ToUInt32((string)resume.Attribute("countdown")));
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Log(TraceModule.SHELL, "Error while handling a device event.", e);
            }
        }

        /// <summary>
        /// A health event without a status element leaves the last reported status unchanged.
        /// </summary>
        private void OnHealthConditionChanged(XElement status)
        {
            if (status == null)
            {
                return;
            }
            // The flags are rebuilt from scratch, so an attribute that is missing or not "true"
            // clears its bit. For example, cpu="true" with system="false" gives HighCpu alone.
            SystemOverloadStatus overload = 0;
            if (string.Equals((string)status.Attribute("cpu"), "true", StringComparison.OrdinalIgnoreCase))
            {
                overload |= SystemOverloadStatus.HighCpu;
            }
            if (string.Equals((string)status.Attribute("system"), "true", StringComparison.OrdinalIgnoreCase))
            {
                overload |= SystemOverloadStatus.HighMemory;
            }
            // Two events in a row that both report cpu="true" give only one notification.
            if (overload != m_OverloadStatus)
            {
                m_OverloadStatus = overload;
                SystemOverloadDetected?.Invoke(overload);
            }
        }

        private void SetEventsActive(bool active)
        {
            // Only transitions are raised, so each received event does not raise
            // EventsConnectionActiveChanged(true) again.
            if (m_EventsActive != active)
            {
                m_EventsActive = active;
                EventsConnectionActiveChanged?.Invoke(active);
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Reads the whole configuration from the device, rebuilds the models and raises
        /// <see cref="ConfigurationChanged"/>.
        /// </summary>
        public void RefreshConfiguration()
        {
            RefreshConfiguration(null);
        }

        /// <summary>
        /// Reads the named parameters (all when null or empty), rebuilds the models and raises
        /// <see cref="ConfigurationChanged"/>.
        /// </summary>
        private void RefreshConfiguration(string[] parameters)
        {
            var configuration = (IonApiConfiguration)ShellConfiguration;
            // For example, names "view_1.name" and "view_1.type" become "view_1.name,view_1.type",
            // and a null or empty array asks for "*".
            string list = parameters == null || parameters.Length == 0 ? "*" : string.Join(",", parameters);

            // On failure nothing is rebuilt and no event is raised, so listeners keep the previous
            // models.
            IonApiCallStatus status = m_Client.ParamList(list, configuration);
            if (status != IonApiCallStatus.Completed)
            {
                Logger.Log(TraceModule.SHELL, TraceLevel.Warning, "Reading the configuration ({0}) failed: {1}.", list, status);
                return;
            }

            // Captured by the lambda. Dispatcher.Invoke is synchronous, so the flag holds the
            // result by the time it is read below.
            bool resolutionChanged = false;
            // The models are bound to the windows, so they change on the UI thread when there is
            // one.
            System.Action update = () =>
            {
                lock (m_ConfigurationLock)
                {
                    resolutionChanged = UpdateModels(configuration);
                    m_ConfigurationLoaded = true;
                }
            };
            if (Application.Current != null)
            {
                // Invoke blocks until the UI thread has run the update, so the refreshing thread
                // waits while the UI thread holds m_ConfigurationLock.
                Application.Current.Dispatcher.Invoke(update);
            }
            else
            {
                update();
            }

            // The resolution event comes before ConfigurationChanged, and both run on the
            // refreshing thread outside the lock.
            if (resolutionChanged)
            {
                DisplayOutputResolutionChanged?.Invoke(configuration);
            }
            ConfigurationChanged?.Invoke(configuration);
        }

        /// <summary>
        /// Sends the current values of the given comma-separated parameters to the device.
        /// </summary>
        public void SetConfiguration(string parameters)
        {
            // ValuesOf takes the current values of the named parameters from the shared
            // configuration. Nothing is sent when it returns none.
            var values = ((IonApiConfiguration)ShellConfiguration).ValuesOf(parameters);
            if (values.Count == 0)
            {
                return;
            }
            // Failures are only logged, and the caller gets no result.
            IonApiCallStatus status = m_Client.SetParams(values);
            if (status != IonApiCallStatus.Completed)
            {
                Logger.Log(TraceModule.SHELL, TraceLevel.Warning, "Setting {0} failed: {1}.", parameters, status);
            }
        }

        /// <summary>
        /// Makes the device store its configuration.
        /// </summary>
        public void SaveConfiguration()
        {
            IonApiCallStatus status = m_Client.SaveParams();
            if (status != IonApiCallStatus.Completed)
            {
                Logger.Log(TraceModule.SHELL, TraceLevel.Warning, "Saving the configuration failed: {0}.", status);
            }
        }

        /// <summary>
        /// Asks the device to return to its factory settings (configuration.ion resettofactory).
        /// </summary>
        public void ResetToFactorySettings(bool includeNetworkSettings)
        {
            // The flag is sent as lower-case "true" or "false". The response is not used, and the
            // status is only logged.
            IonApiCallStatus status = m_Client.Call("configuration", "resettofactory",
                "resetnetwork=" + includeNetworkSettings.ToString().ToLowerInvariant(), out XElement response);
            Logger.Log(TraceModule.SHELL, TraceLevel.Info, "Reset to factory settings (network: {0}): {1}.", includeNetworkSettings, status);
        }

        /// <summary>
        /// Reads the device's health status (system.ion healthstatus); null when it cannot be read.
        /// </summary>
        public XElement RefreshHealthStatus()
        {
            // Any status other than Completed yields null instead of a partial response.
            return m_Client.Call("system", "healthstatus", null, out XElement response) == IonApiCallStatus.Completed ? response : null;
        }

        /// <summary>
        /// Sends a JPEG of a display output to the device (media.ion setdisplayoutputsnapshot).
        /// </summary>
        public void RefreshDisplayOutputSnapshot(string displayOutputName, byte[] snapshot)
        {
            if (snapshot != null && snapshot.Length > 0)
            {
                // The output name is URI-escaped because it goes into the parameter string. An
                // empty or null snapshot is not sent, and the reply is ignored.
                m_Client.Post("media", "setdisplayoutputsnapshot", "output=" + Uri.EscapeDataString(displayOutputName), snapshot, "image/jpeg", out XElement response);
            }
        }

        /// <summary>
        /// Sends a JPEG of the selected tile to the device (media.ion setselectedtilesnapshot).
        /// </summary>
        public void RefreshSelectedTileSnapshot(byte[] snapshot)
        {
            if (snapshot != null && snapshot.Length > 0)
            {
                // Only the image body is posted, with no parameters, and the reply is ignored.
                m_Client.Post("media", "setselectedtilesnapshot", null, snapshot, "image/jpeg", out XElement response);
            }
        }

        public bool IsSequenceView(int viewId)
        {
            // For example, view 1000 or 1001 is a sequence, and view 999 is an ordinary view.
            return viewId >= MIN_SEQUENCE_VIEW_ID;
        }

        /// <summary>
        /// Ends the process so that the scheduled restart task starts a fresh shell.
        /// </summary>
        public void RestartShell()
        {
            Logger.Log(TraceModule.SHELL, TraceLevel.Error, "Restarting the shell.");
            // Statistics are printed as the last step before Environment.Exit ends the process
            // with exit code 1.
            Statistics.Print(TraceLevel.Info);
            Environment.Exit(1);
        }

        #endregion

        #region Models

        /// <summary>
        /// Builds or updates the models from the flat configuration. Returns true when a display
        /// output's resolution or orientation changed.
        /// </summary>
        private bool UpdateModels(IIonApiConfiguration configuration)
        {
            // Models are only added or updated, never removed, so an id that leaves the
            // configuration keeps its model. Each field uses the configured value when the key is
            // present and parses, and keeps its current value otherwise.
            bool resolutionChanged = false;
            foreach (int id in ComponentIds(configuration, "displayoutput"))
            {
                string name = "displayoutput_" + id;
                if (!DisplayOutputs.TryGetValue(id, out DisplayOutput output))
                {
                    output = new DisplayOutput { Component = name, Name = name };
                    DisplayOutputs[id] = output;
                }
                // Resolution and orientation are worked out before they are assigned, so they can
                // be compared with the old values. For example, an orientation of 0 that now reads
                // 1 sets resolutionChanged.
                string resolution = configuration[name + ".resolution"] ?? output.Resolution;
                int orientation = ToInt(configuration[name + ".orientation"], output.Orientation);
                resolutionChanged |= resolution != output.Resolution || orientation != output.Orientation;

                output.Connected = ToBool(configuration[name + ".connected"], output.Connected);
                output.BgColor = configuration[name + ".bgcolor"] ?? output.BgColor;
                output.Resolution = resolution;
                output.Orientation = orientation;
                output.OverlayVisibility = configuration[name + ".overlayvisibility"] ?? output.OverlayVisibility;
                output.ShowStreamDetails = ToBool(configuration[name + ".showstreamdetails"], output.ShowStreamDetails);
                output.SelectedView = ToInt(configuration[name + ".selectedview"], output.SelectedView);
                output.ShowTileIds = configuration[name + ".showtileids"] ?? output.ShowTileIds;
            }

            foreach (int id in ComponentIds(configuration, "view"))
            {
                string name = "view_" + id;
                if (!Views.TryGetValue(id, out View view))
                {
                    view = new View { Component = name };
                    Views[id] = view;
                }
                view.Type = configuration[name + ".type"] ?? view.Type;
                view.Name = configuration[name + ".name"] ?? view.Name;
                view.TileLayout = configuration[name + ".tilelayout"] ?? view.TileLayout;
                view.CustomTileLayout = configuration[name + ".customtilelayout"] ?? view.CustomTileLayout;
                view.TileBorders = ToInt(configuration[name + ".tileborders"], view.TileBorders);
                view.StretchTileContent = ToBool(configuration[name + ".stretchtilecontent"], view.StretchTileContent);
                view.ViewSequence = configuration[name + ".viewsequence"] ?? view.ViewSequence;
                view.ViewSequenceInterval = ToInt(configuration[name + ".viewsequenceinterval"], view.ViewSequenceInterval);
                // Every view has 16 tiles, so a tile the configuration leaves out reads as empty.
                for (int tileNumber = 1; tileNumber <= 16; tileNumber++)
                {
                    // Tiles persist across refreshes, so a partial refresh that names one tile
                    // leaves the ids of the other tiles as they were.
                    if (!view.Tiles.TryGetValue(tileNumber, out Tile tile))
                    {
                        tile = new Tile();
                        view.Tiles[tileNumber] = tile;
                    }
                    string tileName = name + ".tile_" + tileNumber;
                    // A tile with no datasource key keeps its previous id, or the Tile default for
                    // a new tile.
                    tile.DataSourceId = ToInt(configuration[tileName + ".datasource"], tile.DataSourceId);
                    tile.OsdId = ToInt(configuration[tileName + ".osd"], tile.OsdId);
                }
            }

            foreach (int id in ComponentIds(configuration, "datasource"))
            {
                UpdateDataSource(configuration, id);
            }

            foreach (int id in ComponentIds(configuration, "osd"))
            {
                UpdateOsd(configuration, id);
            }

            UpdateGatewayConfigs(configuration);
            return resolutionChanged;
        }

        private void UpdateDataSource(IIonApiConfiguration configuration, int id)
        {
            string name = "datasource_" + id;
            string dataTypeText = configuration[name + ".datatype"];
            // The parse ignores case. A missing or unrecognised datatype becomes
            // DataSourceType.Unknown, for which CreateDataSource returns null.
            if (!Enum.TryParse(dataTypeText, true, out DataSourceType dataType))
            {
                dataType = DataSourceType.Unknown;
            }

            // dataSource is null both for an id seen for the first time and for one stored as null
            // earlier.
            DataSources.TryGetValue(id, out BaseDataSource dataSource);
            // The object is replaced only when the type changes. Otherwise the existing source is
            // updated in place.
            if (dataSource == null || dataSource.DataType != dataType)
            {
                BaseDataSource created = CreateDataSource(dataType);
                if (created == null)
                {
                    // The null entry keeps the id present without a usable source, and the
                    // previous source, if any, is disposed.
                    DataSources[id] = null;
                    dataSource?.Dispose();
                    return;
                }
                if (dataSource != null)
                {
                    // The old source is stopped and disposed before the new one is stored under
                    // the same id.
                    dataSource.Stop();
                    dataSource.Dispose();
                }
                dataSource = created;
                dataSource.Component = name;
                dataSource.DataType = dataType;
                DataSources[id] = dataSource;
            }

            dataSource.Name = configuration[name + ".name"] ?? dataSource.Name;
            dataSource.Enabled = ToBool(configuration[name + ".enabled"], dataSource.Enabled);
            dataSource.ConnectionUri = configuration[name + ".sourceuri"] ?? dataSource.ConnectionUri;
            dataSource.Username = configuration[name + ".username"] ?? dataSource.Username;
            dataSource.Password = configuration[name + ".password"] ?? dataSource.Password;
            dataSource.RtspStreamMode = configuration[name + ".rtspstreammode"] ?? dataSource.RtspStreamMode;
            dataSource.StreamMode = configuration[name + ".streammode"] ?? dataSource.StreamMode;
            dataSource.StreamMulticastGroup = configuration[name + ".streammulticastgroup"] ?? dataSource.StreamMulticastGroup;
            dataSource.StreamMulticastSource = configuration[name + ".streammulticastsource"] ?? dataSource.StreamMulticastSource;
            dataSource.StreamPort = ToInt(configuration[name + ".streamport"], dataSource.StreamPort);
            dataSource.StreamAddress = configuration[name + ".streamaddress"] ?? dataSource.StreamAddress;
            dataSource.Host = configuration[name + ".host"] ?? dataSource.Host;
            dataSource.HttpPort = ToInt(configuration[name + ".httpport"], dataSource.HttpPort);
            dataSource.ProfileToken = configuration[name + ".profiletoken"] ?? dataSource.ProfileToken;
            dataSource.PtzEnabled = ToBool(configuration[name + ".ptzenabled"], dataSource.PtzEnabled);
            dataSource.ImageCarousel = configuration[name + ".imagecarousel"] ?? dataSource.ImageCarousel;
            dataSource.ImageCarouselInterval = ToInt(configuration[name + ".imagecarouselinterval"], dataSource.ImageCarouselInterval);
            dataSource.StretchCarouselImages = ToBool(configuration[name + ".stretchcarouselimages"], dataSource.StretchCarouselImages);
            dataSource.DefaultCodec = configuration[name + ".defaultcodec"] ?? dataSource.DefaultCodec;

            // PTZ capabilities change only when the value is present and names a
            // DatasourcePtzCapabilities member, compared without regard to case.
            string ptzCapabilities = configuration[name + ".ptzcapabilities"];
            if (!string.IsNullOrEmpty(ptzCapabilities) && Enum.TryParse(ptzCapabilities, true, out DatasourcePtzCapabilities capabilities))
            {
                dataSource.PtzCapabilities = capabilities;
            }
        }

        /// <summary>
        /// Creates the data source class of a configured type; null for an unknown type.
        /// </summary>
        private static BaseDataSource CreateDataSource(DataSourceType dataType)
        {
            switch (dataType)
            {
                case DataSourceType.VideoOnvif:
                    return new DataSourceOnvifVideo();
                case DataSourceType.VideoRtsp:
                    return new DataSourceRtspVideo();
                case DataSourceType.VideoRtp:
                    return new DataSourcePassiveRtpVideo();
                case DataSourceType.VideoHttp:
                    return new DataSourceHttpVideo();
                case DataSourceType.VideoMilestone:
                    return new DataSourceMilestoneVideo();
                case DataSourceType.VideoFile:
                    return new DataSourceVideoFile();
                case DataSourceType.ImageCarousel:
                    return new DataSourceImageCarousel();
                case DataSourceType.WebContent:
                    return new DataSourceWebContent();
                default:
                    return null;
            }
        }

        private void UpdateOsd(IIonApiConfiguration configuration, int id)
        {
            string name = "osd_" + id;
            if (!Osds.TryGetValue(id, out Osd osd))
            {
                osd = new Osd();
                Osds[id] = osd;
            }
            osd.Name = configuration[name + ".name"] ?? osd.Name;
            osd.Enabled = ToBool(configuration[name + ".enabled"], osd.Enabled);
            // The system-wide GMT offset is copied into every OSD on each refresh that includes
            // it.
            osd.GMTOffset = ToInt(configuration["system.gmtoffset"], osd.GMTOffset);
            // Colours arrive as unsigned integer text. An absent or unparsable value leaves the
            // current colour.
            if (uint.TryParse(configuration[name + ".backgroundcolor"], out uint background))
            {
                osd.BackgroundColor = osd.UIntToColor(background);
            }
            if (uint.TryParse(configuration[name + ".foregroundcolor"], out uint foreground))
            {
                osd.ForegroundColor = osd.UIntToColor(foreground);
            }

            // The keys run from osd_N.string1 through osd_N.string4offset. Each of the four
            // strings uses the same six settings: text, alignment, font, size, position and
            // offset.
            string prefix = name + ".string";
            osd.String1 = configuration[prefix + "1"] ?? osd.String1;
            osd.String1Alignment = ToEnum(configuration[prefix + "1alignment"], osd.String1Alignment);
            osd.String1Font = ToEnum(configuration[prefix + "1font"], osd.String1Font);
            osd.String1Size = ToEnum(configuration[prefix + "1size"], osd.String1Size);
            ToPair(configuration[prefix + "1position"], x => osd.String1PositionX = x, y => osd.String1PositionY = y);
            ToPair(configuration[prefix + "1offset"], x => osd.String1OffsetX = x, y => osd.String1OffsetY = y);
            osd.String2 = configuration[prefix + "2"] ?? osd.String2;
            osd.String2Alignment = ToEnum(configuration[prefix + "2alignment"], osd.String2Alignment);
            osd.String2Font = ToEnum(configuration[prefix + "2font"], osd.String2Font);
            osd.String2Size = ToEnum(configuration[prefix + "2size"], osd.String2Size);
            ToPair(configuration[prefix + "2position"], x => osd.String2PositionX = x, y => osd.String2PositionY = y);
            ToPair(configuration[prefix + "2offset"], x => osd.String2OffsetX = x, y => osd.String2OffsetY = y);
            osd.String3 = configuration[prefix + "3"] ?? osd.String3;
            osd.String3Alignment = ToEnum(configuration[prefix + "3alignment"], osd.String3Alignment);
            osd.String3Font = ToEnum(configuration[prefix + "3font"], osd.String3Font);
            osd.String3Size = ToEnum(configuration[prefix + "3size"], osd.String3Size);
            ToPair(configuration[prefix + "3position"], x => osd.String3PositionX = x, y => osd.String3PositionY = y);
            ToPair(configuration[prefix + "3offset"], x => osd.String3OffsetX = x, y => osd.String3OffsetY = y);
            osd.String4 = configuration[prefix + "4"] ?? osd.String4;
            osd.String4Alignment = ToEnum(configuration[prefix + "4alignment"], osd.String4Alignment);
            osd.String4Font = ToEnum(configuration[prefix + "4font"], osd.String4Font);
            osd.String4Size = ToEnum(configuration[prefix + "4size"], osd.String4Size);
            ToPair(configuration[prefix + "4position"], x => osd.String4PositionX = x, y => osd.String4PositionY = y);
            ToPair(configuration[prefix + "4offset"], x => osd.String4OffsetX = x, y => osd.String4OffsetY = y);
        }

        /// <summary>
        /// Cloud (branozo.*) and access-point (system.networkinterface_N.accesspoint*) settings of
        /// the gateway dashboard.
        /// </summary>
        private void UpdateGatewayConfigs(IIonApiConfiguration configuration)
        {
            // Nothing is carried over from the previous object: every field comes from the
            // configuration, with false or empty when the key is absent. SimIccid is the first
            // non-empty value among the names ending in ".simnumber", in the order of
            // configuration.Names.
            var cloud = new BranoZoConfig
            {
                Enabled = ToBool(configuration["branozo.enabled"], false),
                RegistrationComplete = ToBool(configuration["branozo.registrationcomplete"], false),
                ConnectionStatus = configuration["branozo.connectionstatus"] ?? string.Empty,
                Pin = configuration["branozo.pin"] ?? string.Empty,
                CloudConnectionInterface = configuration["branozo.cloudconnectioninterface"] ?? string.Empty,
                MacAddress = configuration["system.networkinterface_1.macaddress"] ?? string.Empty,
                SimIccid = configuration.Names.Where(n => n.EndsWith(".simnumber", StringComparison.OrdinalIgnoreCase))
                                        .Select(n => configuration[n]).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? string.Empty
            };
            BranoZoConfig = cloud;

            var connectionManager = new ConnectionManagerConfig();
            // ComponentIds returns the ids in ascending order, so the lowest-numbered interface
            // with accesspoint=true supplies the SSID and passkey, and later interfaces are not
            // checked.
            foreach (int id in ComponentIds(configuration, "system.networkinterface"))
            {
                string name = "system.networkinterface_" + id;
                if (ToBool(configuration[name + ".accesspoint"], false))
                {
                    connectionManager.AccessPointModeEnabled = true;
                    connectionManager.AccessPointModeSsid = configuration[name + ".accesspointssid"] ?? string.Empty;
                    connectionManager.AccessPointModePasskey = configuration[name + ".accesspointpasskey"] ?? string.Empty;
                    break;
                }
            }
            ConnectionManagerConfig = connectionManager;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The client of the local agent: 127.0.0.1 on the web server's configured port.
        /// </summary>
        private IonApiClient CreateClient()
        {
            // Each call makes a new client with the credentials current at that moment. A change
            // to ShellUsername or ShellPassword therefore reaches only the clients created
            // afterwards, not m_Client.
            return new IonApiClient
            {
                DeviceAddress = IPAddress.Loopback,
                DevicePort = GetServerPort(),
                Protocol = IonApiProtocol.Http,
                Username = ShellUsername,
                Password = ShellPassword
            };
        }

        /// <summary>
        /// ServerPort of &lt;DatabaseDir&gt;/WebServerConfiguration.xml, 80 without it.
        /// </summary>
        private static int GetServerPort()
        {
            try
            {
                string file = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "WebServerConfiguration.xml");
                if (File.Exists(file))
                {
                    // Expects data/configuration/configurationentry elements, with
                    // name="ServerPort" holding the port as text. A missing element, an absent
                    // entry or a non-numeric value throws, and the fallback below applies.
                    XElement port = XDocument.Load(file).Element("data").Element("configuration").Elements("configurationentry")
                                             .First(x => (string)x.Attribute("name") == "ServerPort");
                    return Convert.ToInt32(port.Value);
                }
            }
            catch (Exception)
            {
                // A missing or unreadable file leaves the default port.
            }
            return 80;
        }

        /// <summary>
        /// Ids N of the components "prefix_N" that the configuration names, in order.
        /// </summary>
        private static IEnumerable<int> ComponentIds(IIonApiConfiguration configuration, string prefix)
        {
            // For example, with prefix "view", the names "view_10.type", "view_2.name" and
            // "view_2.type" give 2 and then 10. "view_x.name", "view_.a" and "view_3", which has
            // no dot, are skipped.
            string start = prefix + "_";
            var ids = new SortedSet<int>();
            foreach (string name in configuration.Names)
            {
                if (name.StartsWith(start, StringComparison.OrdinalIgnoreCase))
                {
                    int end = name.IndexOf('.', start.Length);
                    if (end > start.Length && int.TryParse(name.Substring(start.Length, end - start.Length), out int id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids;
        }

        private static bool ToBool(string value, bool fallback)
        {
            // Accepts "true" or "false" in any letter case. Anything else, null included, returns
            // the fallback.
            return bool.TryParse(value, out bool result) ? result : fallback;
        }

        private static int ToInt(string value, int fallback)
        {
            // Uses the invariant culture, so "-5" parses the same on every locale. Null or "1.5"
            // gives the fallback.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : fallback;
        }

        private static T ToEnum<T>(string value, T fallback) where T : struct
        {
            // Ignores case, and Enum.TryParse also accepts numeric text such as "2". Null or an
            // unknown name gives the fallback.
            return Enum.TryParse(value, true, out T result) ? result : fallback;
        }

        /// <summary>
        /// Splits an "x,y" value and passes both numbers on; a value that is not such a pair is
        /// ignored.
        /// </summary>
        private static void ToPair(string value, Action<double> setX, Action<double> setY)
        {
            // For example, "0.25,0.75" sets x to 0.25 and y to 0.75, while "0.25" or "a,b" sets
            // neither, so both coordinates change together or not at all.
            string[] parts = value?.Split(',');
            if (parts != null && parts.Length == 2 &&
                double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x) &&
                double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
            {
                setX(x);
                setY(y);
            }
        }

        #endregion
    }
}
