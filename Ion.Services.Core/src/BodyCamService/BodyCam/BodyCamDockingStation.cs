/*
 * Runs a body camera's docking-station state machine on a pool thread, moving the device between
 * undocked (INITIAL_STATE), charging and offload states. Public setters record dock, battery,
 * interface and permission inputs, then wake the loop through m_StateChanged and m_DockerMutex;
 * the loop runs at least every 200 ms under m_StateLock and hands control to the automatic or
 * manual handlers. Every state change goes through UpdateState, which damps rapid toggling,
 * switches network interfaces and CPU docking mode, suspends or resumes the recorder, refreshes
 * permissions, updates the display and broadcasts the state. Initialize must be called to start
 * the loop, and Shutdown stops it.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core.BodyCamService.Common;
using Ion.Services.Media.Common;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

#endregion

namespace Ion.Services.Core.BodyCamService.BodyCam
{
    /// <summary>
    /// Also acts as an IDataTransferWatcher: transfer clients that register here keep the offload
    /// state alive while a transfer is active, and they are asked to re-check their permissions
    /// when inputs or the state change.
    /// </summary>
    internal class BodyCamDockingStation : IDataTransferWatcher
    {
        /// <summary>
        /// Restarted on every broadcast, so the periodic broadcast in the loop fires 10 s after the
        /// most recent one.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch        m_StateBroadcastStopwatch             = new Stopwatch();
        /// <summary>
        /// Measures the time since the last state change. UpdateState uses it to decide whether
        /// m_StateChangeFlickerCount is reset.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch        m_StateChangeFlickerStopwatch         = new Stopwatch();
        /// <summary>
        /// Rate-limits ChargingSanityCheck to one sysfs check every 60 s.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch        m_ChargingSanityStopwatch             = new Stopwatch();
        /// <summary>
        /// Time spent in the current automatic state. It is compared against ChargeTime and
        /// TricklingTime and restarted on state entries, on a switch back to Automatic mode, and
        /// during playback, download or transfer activity.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch        m_StateStopwatch                      = new Stopwatch();
        /// <summary>
        /// Restarted by OffloadModeInit and on each online pass that sees eth0, so it measures how
        /// long the wired interface has been missing while offloading.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch        m_Eth0Stopwatch                       = new Stopwatch();
        private          DockerState                         m_State;
        /// <summary>
        /// Counts consecutive state changes that each came less than 30 s after the previous one.
        /// </summary>
        private          int                                 m_StateChangeFlickerCount;
        /// <summary>
        /// Pool thread id returned by the thread manager. -1 means no loop thread is running.
        /// </summary>
        private          int                                 m_DockerStationThreadId               = -1;
        private          DockingMode                         m_Mode;
        private          bool                                m_DockerFound;
        private          int                                 m_OffloadMinLevel;
        private          int                                 m_BatteryHysteresisLevel;
        private          double                              m_CurrentLevel;
        private          string                              m_ActiveInterface;
        /// <summary>
        /// Seconds the automatic offload state may stay idle before it falls back to charging.
        /// </summary>
        private          int                                 m_TricklingTime;
        /// <summary>
        /// Seconds the automatic charging state waits before it tries to go online again.
        /// </summary>
        private          int                                 m_ChargeTime;
        /// <summary>
        /// Set on leaving INITIAL_STATE in automatic mode, so the charging handler can go online as
        /// soon as CanSwitchToOnline allows instead of waiting ChargeTime. It is cleared on the
        /// first online pass.
        /// </summary>
        private          bool                                m_NoWaitOnline;
        private          bool                                m_OffloadPresent;
        private          bool                                m_AllowRtspStream;
        private          bool                                m_AllowPlaybackAndDownload;
        private          bool                                m_PreventPlaybackOverWireless;
        private readonly bool                                m_TestConfig;
        private          DockerStateMode                     m_DockerStateMode;

        /// <summary>
        /// Manual-reset flag meaning "inputs changed". It stays set until the loop resets it and
        /// calls RefreshState.
        /// </summary>
        private readonly ManualResetEvent    m_StateChanged          = new ManualResetEvent(false);
        /// <summary>
        /// An auto-reset event used as a wake-up signal, not as a lock. Setters,
        /// SetNextDockerStateMode and Shutdown set it so the loop does not wait the full 200 ms.
        /// </summary>
        private readonly AutoResetEvent      m_DockerMutex           = new AutoResetEvent(false);
        private readonly IThreadManager      m_ThreadMgr             = Ion.Framework.Helpers.ThreadManager.GetInstance();
        private          bool                m_DockerStationThreadRunning;
        private readonly ICpuManager         m_CpuManager;
        private readonly Ion.Framework.Logging.ILogger  m_Logger;
        private readonly Object              m_RestartDiscoveryLock  = new Object();
        /// <summary>
        /// True while a discovery-restart worker is looping. It is read and written under
        /// m_RestartDiscoveryLock, except in Shutdown and the worker's loop condition.
        /// </summary>
        private          bool                m_RestartDiscoveryInProgress;
        /// <summary>
        /// Restarted each time RestartDiscovery is called. The worker re-enables discovery once 10
        /// s pass with no further restart.
        /// </summary>
        private readonly Stopwatch           m_RestartDiscoveryStopwatch = new Stopwatch();
        private          IBodyCamDisplayScreens m_Screen;
        private          bool                   m_ForceOffload = false;
        /// <summary>
        /// Gates the whole state machine: the loop does nothing with the state until this is set
        /// true.
        /// </summary>
        private          bool                   m_BatteryLevelAvailable = false;
        private readonly System.Action<DockerState> m_StateBroadcastCallback;
        private          IRtspServer            m_RtspServer     = null;
        private          IMediaRecorder         m_Recorder       = null;
        private          SystemService          m_SystemService  = null;
        private          IBaseVideoInputManager m_videoInputMgr  = null;
        private          object                 m_LockDataTransfert= new Object();
        /// <summary>
        /// Serialises each loop pass with SetNextDockerStateMode, so a user mode change never lands
        /// in the middle of a pass.
        /// </summary>
        private readonly object                 m_StateLock      = new Object();
        /// <summary>
        /// Transfer clients keyed by the GUID returned from Register. The loop thread and the
        /// callers of Register and Unregister access it under m_LockDataTransfert.
        /// </summary>
        private          System.Collections.Generic.Dictionary<String,IDataTransferStatus> m_DataTransfertClients = new System.Collections.Generic.Dictionary<string, IDataTransferStatus>();

        #region Constructor/Destructor

        /// <summary>
        /// Constructeur
        /// </summary>
        public BodyCamDockingStation(System.Action<DockerState> stateBroadcastCallback, bool testConfig = false)
        {
            // Battery level 0 and offload enabled until configuration or the battery source
            // provide real values.
            m_CurrentLevel                 =  0;
            m_OffloadPresent               =  true;
            m_AllowRtspStream              =  false;
            m_ForceOffload                 =  false;
            m_BatteryLevelAvailable        =  false;
            m_CpuManager                   =  CpuManager.GetInstance();
            m_State                        =  DockerState.INITIAL_STATE;
            // The initial docked flag is read from the CPU manager. Later updates arrive through
            // the DockerFound setter.
            m_DockerFound                  =  m_CpuManager.CheckDockingState();
            m_OffloadMinLevel              =  0;
            m_BatteryHysteresisLevel       =  0;
            m_TricklingTime                =  0;
            m_ChargeTime                   =  0;
            m_Logger                       =  IonLogger.GetInstance();
            m_StateBroadcastCallback       =  stateBroadcastCallback;
            m_TestConfig                   =  testConfig;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initialize database value to set OffloadMinLevel
        /// </summary>
        /// <param name="configuration"></param>
        public void InitializeDatabaseValue(Ion.Framework.IConfiguration configuration)
        {
            // Values are converted in order, so an unconvertible value throws and leaves the
            // fields after it untouched. A null value converts to 0 or false. Unlike the property
            // setters, this method does not wake the loop.
            m_OffloadMinLevel               = Convert.ToInt32(configuration["OffloadMinLevel"]);
            m_BatteryHysteresisLevel        = Convert.ToInt32(configuration["HysteresisLevel"]);
            m_TricklingTime                 = Convert.ToInt32(configuration["TricklingTime"]);
            m_ChargeTime                    = Convert.ToInt32(configuration["ChargeTime"]);
            m_OffloadPresent                = Convert.ToBoolean(configuration["OffloadPresent"]);
            m_AllowRtspStream               = Convert.ToBoolean(configuration["AllowRtspStream"]);
            m_AllowPlaybackAndDownload      = Convert.ToBoolean(configuration["AllowPlaybackAndDownload"]);
            m_PreventPlaybackOverWireless   = Convert.ToBoolean(configuration["PreventPlaybackOverWireless"]);
        }

        /// <summary>
        /// Entry point and initial state of the state machine
        /// </summary>
        /// <param name="rtspServer">Streaming server</param>
        public bool Initialize(IRtspServer rtspServer)
        {
            Boolean result = true;
            // The mode is forced so the CPU manager receives CHARGER_MODE even if m_Mode already
            // holds that value.
            SetMode(DockingMode.CHARGER_MODE, true);
            m_RtspServer = rtspServer;
            // Broadcasts the constructor's INITIAL_STATE before the loop thread exists.
            m_StateBroadcastCallback?.Invoke(m_State);

            // Init and create the docker station thread
            m_DockerStationThreadRunning = true;
            // The id is kept so Shutdown can stop this thread.
            m_DockerStationThreadId      = m_ThreadMgr.GetPoolThread( m_ThreadMgr.SystemThreadPoolId, "DockingStationProcess", new ThreadStart(DockingStationThread), true );

            return result;
        }

        /// <summary>
        /// Method of shuting down
        /// </summary>
        public void Shutdown()
        {
            // Clearing the flag ends the discovery-restart worker's loop. Discovery is re-enabled
            // here because the worker will not do it after exiting early.
            if (m_RestartDiscoveryInProgress)
            {
                m_RestartDiscoveryInProgress = false;
                m_SystemService.DiscoveryTemporaryDisable = false;
            }
            // The flag is cleared before the event is set, so the woken loop sees it and exits
            // without running another pass.
            m_DockerStationThreadRunning = false;
            m_DockerMutex.Set();
            if (-1 != m_DockerStationThreadId)
            {
                m_ThreadMgr.StopThread(m_DockerStationThreadId, 500);
                m_DockerStationThreadId = -1;
            }
        }

        /// <summary>
        /// Get/Set OffloadMinLevel
        /// </summary>
        public int OffloadMinLevel
        {
            get
            {
                return m_OffloadMinLevel;
            }
            set
            {
                this.m_OffloadMinLevel = value;
            }
        }
        /// <summary>
        /// Get/Set Battery hysteresis level to set OffloadMinLevel
        /// </summary>
        public int BatteryHysteresisLevel
        {
            get
            {
                return m_BatteryHysteresisLevel;
            }
            set
            {
                m_BatteryHysteresisLevel = value;
            }
        }

        public int TricklingTime
        {
            get
            {
                return m_TricklingTime;
            }
            set
            {
                m_TricklingTime = value;
            }
        }

        public int ChargeTime
        {
            get
            {
                return m_ChargeTime;
            }
            set
            {
                m_ChargeTime = value;
            }
        }

        /// <summary>
        /// Is an streaming server connected 
        /// </summary>
        public bool OffloadPresent
        {
            get
            {
                return m_OffloadPresent;
            }
            set
            {
                m_OffloadPresent = value;
                // Each setter below both marks the inputs as changed and wakes the loop, so
                // permissions are refreshed and the state is re-evaluated within one pass.
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Is an streaming server connected 
        /// </summary>
        public bool AllowRtspStream
        {
            get
            {
                return m_AllowRtspStream;
            }
            set
            {
                m_AllowRtspStream = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        public bool AllowPlaybackAndDownload
        {
            get
            {
                return m_AllowPlaybackAndDownload;
            }
            set
            {
                m_AllowPlaybackAndDownload = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        public bool PreventPlaybackOverWireless
        {
            get
            {
                return m_PreventPlaybackOverWireless;
            }
            set
            {
                m_PreventPlaybackOverWireless = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Setter for current battery level
        /// </summary>
        public double   CurrentLevel
        {
            set
            {
                m_CurrentLevel = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Is a docker connected
        /// </summary>
        public bool     DockerFound
        {
            get
            {
                return m_DockerFound;
            }
            set
            {
                m_DockerFound = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Setting this true is what lets the loop begin driving states. Setting it does not wake
        /// the loop; the next timed pass picks it up.
        /// </summary>
        public bool BatteryLevelAvailable
        {
            set { m_BatteryLevelAvailable = value; }
        }

        /// <summary>
        /// Action from user to switch to the next state
        /// </summary>
        public void SetNextDockerStateMode()
        {
            // DockerFound is read here outside m_StateLock, so the logged value may differ from
            // the one tested under the lock.
            if(m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, string.Format("SetNextDockerStateMode. Docked: {0}", DockerFound));
            // Cycles Automatic → Manual_Charging → Manual_Offload → Automatic. Each step applies a
            // state at once, and the loop's next pass then applies the mode's own rule. For
            // example, Manual_Charging first lands in INITIAL_STATE and is moved to CHARGING_STATE
            // on the next pass. Changes made here count toward the toggle damping in UpdateState.
            lock (m_StateLock)
            if (DockerFound)
            {
                if (m_DockerStateMode == DockerStateMode.Automatic)
                {
                    m_DockerStateMode = DockerStateMode.Manual_Charging;
                    UpdateState(DockerState.INITIAL_STATE);
                }
                else if (m_DockerStateMode == DockerStateMode.Manual_Charging)
                {
                    m_DockerStateMode = DockerStateMode.Manual_Offload;
                    UpdateState(DockerState.OFFLOAD_STATE);
                }
                else
                {
                    // On the next pass the loop sees the mode change to Automatic and restarts the
                    // state stopwatch, so the charging handler waits a full ChargeTime unless
                    // m_NoWaitOnline or a forced offload applies.
                    m_DockerStateMode = DockerStateMode.Automatic;
                    UpdateState(DockerState.CHARGING_STATE);
                }
                SetOledStatus(true);
                m_DockerMutex.Set();
            }
            // else - the Video Pro isn't connected so do nothing with the new mode
        }

        /// <summary>
        /// Action from user to force to the offline state
        /// </summary>
        /// <return> true if the desire state will be change, false if the request is refused (busy transfert,...)</return>
        public bool ForceOffload()
        {
            // Refused when undocked, when offload is disabled, or when CanSwitchToOnline fails at
            // request time. It returns true without setting anything when already offloading.
            if (    DockerState.INITIAL_STATE != m_State
                &&  m_OffloadPresent
                &&  CanSwitchToOnline()
                )
            {
                if (DockerState.OFFLOAD_STATE != m_State)
                {
                    // Consumed only by ManageAutomaticChargingState, which clears it after one
                    // pass. Entering CHARGING_STATE also clears it, so a request made in manual
                    // mode lasts until one of these happens.
                    m_ForceOffload = true;
                    m_StateChanged.Set();
                    m_DockerMutex.Set();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Getter for the current state
        /// </summary>
        public DockerState State 
        {
            get
            {
                return m_State;
            }
        }

        /// <summary>
        /// Getter for the active interface (Valid for Offload or charging mode)
        /// </summary>
        public string ActiveInterface 
        {
            get
            {
                return m_ActiveInterface;
            }
            set
            {
                m_ActiveInterface = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Enables the verbose transition logging used throughout the state machine.
        /// </summary>
        private Boolean  m_LogActive = false;
        public void OnActivateLog(Boolean activate)
        {
            m_LogActive = activate;
        }

        #endregion

        /// <summary>
        /// Main thread to managed the docking station state machine
        /// </summary>
        private void DockingStationThread()
        {
            // Services are resolved on the loop thread. RefreshState dereferences the recorder and
            // video input manager, so it depends on this lookup having run.
            m_Recorder       = ServiceManager.GetInstance().GetService("RecorderService") as Ion.Services.Media.Common.IMediaRecorder;
            m_SystemService  = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            m_videoInputMgr  = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IBaseVideoInputManager;

            // Any signals raised before the thread started are discarded, because the state is
            // refreshed right after.
            m_StateChanged.Reset();
            RefreshState();
            SetOledStatus(false);

            m_StateStopwatch.Start();
            m_Eth0Stopwatch.Start();
            m_StateChangeFlickerStopwatch.Start();
            m_StateBroadcastStopwatch.Start();
            m_ChargingSanityStopwatch.Start();

            // Tracks the mode from the previous pass, so a switch back to Automatic can be
            // detected below.
            DockerStateMode lastMode = m_DockerStateMode;
            while (m_DockerStationThreadRunning)
            {
                // Returns on a signal or after 200 ms, so the state machine is evaluated at least
                // five times per second.
                m_DockerMutex.WaitOne(200);
                if (m_DockerStationThreadRunning)
                {
                    // The whole pass runs under m_StateLock. An exception is logged and the loop
                    // carries on with the next pass; in that case lastMode is not updated.
                    lock (m_StateLock)
                    try
                    {
                        // Re-enables discovery left temporarily disabled by a restart worker that
                        // finished while no network was available.
                        if (m_SystemService.DiscoveryTemporaryDisable && !m_RestartDiscoveryInProgress && NetworkInterface.GetIsNetworkAvailable())
                        {
                            m_SystemService.DiscoveryTemporaryDisable = false;
                        }
                        if (m_StateBroadcastStopwatch.ElapsedMilliseconds >= 10000)
                        {
                            m_StateBroadcastStopwatch.Restart();
                            m_StateBroadcastCallback?.Invoke(m_State);
                        }
                        if (lastMode != m_DockerStateMode)
                        {
                            // Re-entering Automatic mode restarts both timers, so ChargeTime,
                            // TricklingTime and the eth0 check are measured from the switch rather
                            // than from an earlier state.
                            if (DockerStateMode.Automatic == m_DockerStateMode)
                            {
                                m_StateStopwatch.Restart();
                                m_Eth0Stopwatch.Restart();
                            }
                        }
                        // Polls the change flag without blocking.
                        if (m_StateChanged.WaitOne(0))
                        {
                            m_StateChanged.Reset();
                            RefreshState();
                        }
                        if (m_BatteryLevelAvailable)
                        {
                            // Losing the dock overrides any manual mode and forces the undocked
                            // state.
                            if (!DockerFound)
                            {
                                //Docker no longer available, switch to undocked
                                m_DockerStateMode = DockerStateMode.Automatic;
                                SetOledStatus(false);
                                if (DockerState.INITIAL_STATE != m_State)
                                {
                                    UpdateState(DockerState.INITIAL_STATE);
                                }
                            }
                            else if (DockerStateMode.Automatic == m_DockerStateMode)
                            {
                                ManageAutomaticDockingStationState();
                            }
                            else // In manual mode ?
                            {
                                ManageManualDockingStationState();
                            }
                        }
                        // Set at the end so that mode changes made during the pass, such as the
                        // manual offload handler falling back to Automatic, are seen as a change
                        // on the next pass.
                        lastMode = m_DockerStateMode;
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.LOG_MODULE_GENERAL, TraceLevel.Error, "The docking station thread crash: {0}", ex);
                    }
                }
            }
            // Reached only after Shutdown clears the running flag.
            m_StateStopwatch.Stop();
            m_Eth0Stopwatch.Stop();
            m_StateChangeFlickerStopwatch.Stop();
            m_StateBroadcastStopwatch.Stop();
            m_ChargingSanityStopwatch.Stop();
        }

        /// <summary>
        /// Implement IDataTransferWatcher interface to register to notify endash/download state
        /// </summary>
        /// <param name="client">>instance of client</param>
        /// <returns>id of authentication </returns>
        public string Register(IDataTransferStatus client)
        {
            // A fresh GUID per call, so registering the same client twice gives two independent
            // entries.
            string l_sId = System.Guid.NewGuid().ToString();
            lock (m_LockDataTransfert)
            m_DataTransfertClients[l_sId] = client;
            return l_sId;
        }

        /// <summary>
        /// Implement IDataTransferStatus interface to unregister to notify endash/download state
        /// </summary>
        /// <param name="id">id of client to remove from list</param>
        public void Unregister(string id)
        {
            // An unknown or already removed id is ignored.
            lock (m_LockDataTransfert)
            if (m_DataTransfertClients.ContainsKey(id))
            {
                m_DataTransfertClients.Remove(id);
            }
        }

        /// <summary>
        /// Returns a snapshot, so callers can invoke clients outside m_LockDataTransfert while
        /// others register or unregister.
        /// </summary>
        private IDataTransferStatus[] GetDataTransfertClients()
        {
            lock (m_LockDataTransfert)
            {
                IDataTransferStatus[] l_clients = new IDataTransferStatus[m_DataTransfertClients.Count];
                m_DataTransfertClients.Values.CopyTo(l_clients, 0);
                return l_clients;
            }
        }

        #region Methods - State Machine Automatic Mode

        /// <summary>
        /// Main state of the state Machine to manage
        /// </summary>
        private void ManageAutomaticDockingStationState()
        {
            // Any other state value is left alone, so the automatic machine does nothing for it.
            switch (m_State)
            {
                case DockerState.INITIAL_STATE://before the docker station
                    ManageAutomaticInitialState();
                    break;
                case DockerState.CHARGING_STATE:
                    ManageAutomaticChargingState();
                    break;
                case DockerState.OFFLOAD_STATE: 
                    ManageAutomaticOnlineState();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Main state of the state Machine to manage the manual mode
        /// </summary>
        private void ManageManualDockingStationState()
        {
            // Manual_Offload does nothing while offload is disabled: the current state stays as it
            // is, and there is no fallback to charging.
            if(m_DockerStateMode == DockerStateMode.Manual_Offload && m_OffloadPresent)
            {
                ManageManualOffloadState();
            }
            else if (m_DockerStateMode == DockerStateMode.Manual_Charging)
            {
                ManageManualChargingState();
            }
        }
        #endregion

        #region Methods - State Automatic

        /// <summary>
        /// Manage the automatic initial state
        /// </summary>
        private void ManageAutomaticInitialState()
        {
            // Chooses the first docked state. With min 20 and hysteresis 5, a level above 25 goes
            // straight to offload, otherwise to charging.
            DockerState l_NewState = DockerState.CHARGING_STATE;
            if (CanSwitchToOnline())
            {
                l_NewState = DockerState.OFFLOAD_STATE;
            }
            if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, String.Format("Going from {0} {1}, level {2} {3} {4}", m_State, l_NewState, m_CurrentLevel, m_OffloadMinLevel, m_BatteryHysteresisLevel));
            UpdateState(l_NewState);
            m_StateStopwatch.Restart();
            // Lets the charging handler go online as soon as the level rises past the threshold,
            // without waiting ChargeTime first.
            m_NoWaitOnline = true;
        }

        /// <summary>
        /// Manage the online state, if the battery level is not enough ,fall in charging mode.
        /// </summary>
        private void ManageAutomaticOnlineState()
        {
            // The no-wait shortcut applies only once after docking, so later charging periods wait
            // the full ChargeTime.
            m_NoWaitOnline = false;
            if (!m_OffloadPresent)
            {
                if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, String.Format("Going from {0} {1}, disabled", m_State, DockerState.CHARGING_STATE));
                UpdateState(DockerState.CHARGING_STATE);
                return;
            }
            // While eth0 is not the active interface, the state falls back to charging based on
            // the eth0 stopwatch, which measures how long eth0 has been missing.
            if ("eth0" != m_ActiveInterface)
            {
                if (m_Eth0Stopwatch.Elapsed.Seconds > 20)
                {
                    if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, String.Format("Going from {0} {1}, not eth {2} {3} {4}", m_State, DockerState.CHARGING_STATE, m_ActiveInterface, m_Eth0Stopwatch.Elapsed.Seconds, 20));
                    UpdateState(DockerState.CHARGING_STATE); 
                    m_StateStopwatch.Restart();
                }
            }
            else if (!m_TestConfig)
            {
                // This runs on the first online pass that sees eth0 after entering offload,
                // because UpdateState clears the flag on every OFFLOAD_STATE entry. That pass
                // copies the Wi-Fi MAC onto Ethernet, restarts discovery and skips the idle
                // checks.
                if (!m_EthMacChanged) // For fast Video Pro docking
                {
                    BoardInfoMacAddress wifiMac = m_SystemService.AndroidGetWifiMac();
                    m_SystemService.AndroidSetEthernetMac(wifiMac);
                    RestartDiscovery();
                    m_EthMacChanged = true;
                }
                else
                {
                    // Check if the streaming server is running a playback
                    if (m_RtspServer.IsPlaybackPlaying() || (null != m_Recorder && m_Recorder.IsDownloadingFile()))
                    {
                        m_StateStopwatch.Restart();
                    }
                    foreach (var l_client in GetDataTransfertClients())
                    {
                        if (l_client.IsTransfertActive)
                        {
                            m_StateStopwatch.Restart();
                            break;
                        }
                    }
                    // For example, with min 20 and trickling time 300: a level of 19 leaves at
                    // once, even during a transfer. Otherwise the device leaves after 300 s
                    // without activity, unless a firmware upload is in progress.
                    if (    (m_CurrentLevel < m_OffloadMinLevel) 
                        ||  (!m_SystemService.IsFirmwareUploadInProgress && (m_StateStopwatch.Elapsed.TotalSeconds > m_TricklingTime)))
                    {
                        // Power level too low or trickling time elapsed, going to charging mode
                        if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, String.Format("Going from {0} {1}, {2} {3} timer {4} {5}", m_State, DockerState.CHARGING_STATE, m_CurrentLevel, m_OffloadMinLevel, m_StateStopwatch.Elapsed.TotalSeconds, m_TricklingTime));
                        UpdateState(DockerState.CHARGING_STATE);
                        m_StateStopwatch.Restart();
                    }
                }
                // Runs on every eth0 pass in the non-test configuration, keeping the missing-eth0
                // timer near zero while wired.
                m_Eth0Stopwatch.Restart();
            }
        }

        /// <summary>
        /// Manage the charging mode
        /// </summary>
        private void ManageAutomaticChargingState()
        {
            // Checked on each charging pass and rate-limited to once a minute inside.
            ChargingSanityCheck();

            if (CanSwitchToOnline())
            {
                // Going online needs CanSwitchToOnline plus one of these: a forced request, the
                // first pass after docking, or ChargeTime seconds spent charging.
                if (m_ForceOffload || m_NoWaitOnline || m_StateStopwatch.Elapsed.TotalSeconds > m_ChargeTime)
                {
                    if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, String.Format("Going from {0} {1}, level {2} {3} {4}, force {5}, timer {6} {7}", m_State, DockerState.OFFLOAD_STATE, m_CurrentLevel, m_OffloadMinLevel, m_BatteryHysteresisLevel, m_ForceOffload, m_StateStopwatch.Elapsed.TotalSeconds, m_ChargeTime));
                    UpdateState(DockerState.OFFLOAD_STATE);
                    m_StateStopwatch.Restart();
                }
            }
            // A forced request lasts only one pass. If the level is not high enough now, the
            // request is dropped.
            if (m_ForceOffload)
            {
                m_ForceOffload = false;
            }
        }
        #endregion

        #region Methods - State Manual

        /// <summary>
        /// Manage the charging mode
        /// </summary>
        public void ManageManualChargingState()
        {
            // UpdateState does nothing if already charging, so calling it on every pass is
            // harmless.
            UpdateState(DockerState.CHARGING_STATE);
        }

        /// <summary>
        /// Manage the offload mode until the battery level is not critically low
        /// </summary>
        public void ManageManualOffloadState()
        {
            // Reapplied on every pass; this does nothing after the first pass.
            UpdateState(DockerState.OFFLOAD_STATE);
            if (!m_TestConfig)
            {
                if (!m_EthMacChanged) // For fast Video Pro docking
                {
                    BoardInfoMacAddress wifiMac = m_SystemService.AndroidGetWifiMac();
                    m_SystemService.AndroidSetEthernetMac(wifiMac);
                    RestartDiscovery();
                    m_EthMacChanged = true;
                }
                else
                {
                    // If battery level is critically low, go back to the automatic mode
                    if (m_CurrentLevel < m_OffloadMinLevel)
                    {
                        if (m_LogActive) m_Logger.Log(TraceModule.LOG_MODULE_ODOC, TraceLevel.Warning, "DockingStationThread - Battery level. Set to automatic.");
                        m_DockerStateMode = DockerStateMode.Automatic;
                        SetOledStatus(false);
                    }
                }
            }
        }

        private void ChargingSanityCheck()
        {
            // The emulator has no power-supply sysfs entries.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;
            if (m_ChargingSanityStopwatch.ElapsedMilliseconds < 60000)
            {
                return;
            }
            // The timer restarts before the read, so a failing read is retried only after another
            // 60 s.
            m_ChargingSanityStopwatch.Restart();
            try
            {
                int onlineVal = int.Parse(System.IO.File.ReadAllText("/sys/class/power_supply/usb/online"));
                int targetCurrent = 1500000; //in uA
                // When USB power is present but the settled input current is below 1,500,000 µA
                // (1.5 A), writing "1" asks the battery driver to rerun AICL.
                if (onlineVal == 1 && int.Parse(System.IO.File.ReadAllText("/sys/class/power_supply/usb/input_current_settled")) < targetCurrent) 
                {
                    m_Logger.Log(TraceModule.LOG_MODULE_GENERAL, TraceLevel.Debug, "USB sinked current is too low, rerunning AICL");
                    System.IO.File.WriteAllText("/sys/class/power_supply/battery/rerun_aicl", "1");
                }

            }
            catch (Exception ex)
            {
                // Covers missing files, unparsable contents and write failures. The check then
                // waits for the next 60 s window.
                m_Logger.Log(TraceModule.LOG_MODULE_GENERAL, TraceLevel.Error, "ChargingSanityCheck() exception: {0}", ex);
            }
        }

        /// <summary>
        /// Pauses discovery for 10 s after the latest call. A call during an active restart only
        /// extends the window, and nothing happens if no restart is running and discovery is
        /// disabled.
        /// </summary>
        private void RestartDiscovery()
        {
            bool launchThread = false;
            lock (m_RestartDiscoveryLock)
            {
                //If a restart hasn't already started, then start a new discovery restart
                if (!m_RestartDiscoveryInProgress && m_SystemService.DiscoveryEnabled)
                {
                    m_RestartDiscoveryInProgress = true;
                    launchThread = true;
                    m_RestartDiscoveryStopwatch.Restart();
                }
                //extend the 10 seconds 
                else if(m_RestartDiscoveryInProgress)
                {
                    m_RestartDiscoveryStopwatch.Restart();
                }
            }
            // The worker is started outside the lock, because its loop takes the same lock.
            if (launchThread)
            {
                Action l_restartDiscoveryThread = () =>
                {
                    // Every 250 ms the worker forces discovery off. After 10 s without a new
                    // restart call it ends and re-enables discovery, but only if a network is
                    // available; otherwise the main loop re-enables it later.
                    while (m_RestartDiscoveryInProgress)
                    {
                        lock (m_RestartDiscoveryLock)
                        {
                            m_SystemService.DiscoveryTemporaryDisable = true;
                            //After 10sec, restart discovery
                            if (m_RestartDiscoveryStopwatch.ElapsedMilliseconds >= 10000)
                            {
                                m_RestartDiscoveryInProgress = false;
                                if (NetworkInterface.GetIsNetworkAvailable())
                                {
                                    m_SystemService.DiscoveryTemporaryDisable = false;
                                }
                            }
                        }
                        Thread.Sleep(250);
                    }
                };
                m_ThreadMgr.GetPoolThread(m_ThreadMgr.SystemThreadPoolId, "DockRestartDiscovery", new ThreadStart(l_restartDiscoveryThread), true);
            }
        }

        /// <summary>
        /// Initialise the offload mode
        /// </summary>
        private void OffloadModeInit()
        {
            // The order matters: wireless links are shut down before the CPU manager switches to
            // LAN mode, and Ethernet is enabled after. Nothing is toggled if eth0 is already
            // active.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;
            // Set the mode in the power management
            if (m_ActiveInterface != "eth0")
            {
                RestartDiscovery();
                m_SystemService.AndroidWifiEnable(false);
                m_SystemService.AndroidLteEnable(false);
            }
            SetMode(DockingMode.LAN_MODE);
            if (m_ActiveInterface != "eth0")
            {
                m_SystemService.AndroidEthernetEnable(true);
            }
            // Gives the offload state a fresh window for eth0 to come up before the online handler
            // falls back.
            m_Eth0Stopwatch.Restart();
        }

        /// <summary>
        /// Initialise the charging mode
        /// </summary>
        private void ChargingModeInit()
        {
            // Mirrors OffloadModeInit: Ethernet is disabled before the charger mode and wireless
            // links are enabled after, unless wlan0 is already active.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;
            // Set the power control in charge-only mode
            if (m_ActiveInterface != "wlan0")
            {
                RestartDiscovery();
                m_SystemService.AndroidEthernetEnable(false);
            }
            SetMode(DockingMode.CHARGER_MODE);
            if (m_ActiveInterface != "wlan0")
            {
                m_SystemService.AndroidWifiEnable(true);
                m_SystemService.AndroidLteEnable(true);
            }
        }

        /// <summary>
        /// Initialise the Charging mode when undocked
        /// </summary>
        private void UndockedModeInit()
        {
            // Unlike ChargingModeInit, the CPU mode is set first and all interface changes follow
            // it.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;
            SetMode(DockingMode.CHARGER_MODE);
            if (m_ActiveInterface != "wlan0")
            {
                RestartDiscovery();
                m_SystemService.AndroidEthernetEnable(false);
                m_SystemService.AndroidWifiEnable(true);
                m_SystemService.AndroidLteEnable(true);
            }
        }

        /// <summary>
        /// Skips the CPU manager call when the mode is unchanged, unless force is set.
        /// </summary>
        private void SetMode(DockingMode mode, bool force = false)
        {
            if (mode != m_Mode || force)
            {
                m_Mode = mode;
                m_CpuManager.SetDockingMode(mode);
            }
        }

        /// <summary>
        /// The screen singleton is fetched lazily and fetched again while it is null. displayOn
        /// also brings the dock screen to the front with its timeout.
        /// </summary>
        private void SetOledStatus(bool displayOn)
        {
            if (null == m_Screen)
            {
                m_Screen = BodyCamDisplayScreens.GetInstance();
            }
            if (null != m_Screen)
            {
                m_Screen.RefreshDockerStatus(m_DockerStateMode, m_State, DockerFound);
                if (displayOn)
                {
                    m_Screen.DisplayTimeout = 10000;
                    m_Screen.CurrentScreen = BCScreens.Dck;
                }
            }
        }

        /// <summary>
        /// Refresh status
        /// </summary>
        private void RefreshState()
        {
            // Asks each permission holder to re-evaluate its permissions. This runs after input
            // changes and after every state change; the RTSP server is skipped before Initialize
            // supplies it.
            if (null != m_RtspServer)
            {
                m_RtspServer.ManagePlaybackPermission();
            }
            m_Recorder.ManageDownloadPermission();
            m_videoInputMgr.ManageStillImgMode();
            foreach(var l_client in GetDataTransfertClients())
            {
                l_client.ManagePermission();
            }
        }

        /// <summary>
        /// Update the state or resume the current
        /// </summary>
        private void UpdateState(DockerState newState)
        {
            // Toggle damping: each change increments the counter. A gap of at least 30 s since the
            // previous change resets it to 0, and once it exceeds 6 the target is replaced by
            // INITIAL_STATE.
            if (newState != m_State)
            {
                // For example, a reset change gives 0, and the next seven changes, each within 30
                // s of the previous one, give 1 to 7. The seventh is forced to undocked.
                m_StateChangeFlickerCount += 1;
                if (m_StateChangeFlickerStopwatch.ElapsedMilliseconds >= 30000)
                {
                    m_StateChangeFlickerCount = 0;
                }
                else if (m_StateChangeFlickerCount > 6 && DockerState.INITIAL_STATE != newState)
                {
                    m_Logger.Log(TraceModule.LOG_MODULE_GENERAL, TraceLevel.Data, "UpdateState: Too much toggling");
                    newState = DockerState.INITIAL_STATE;
                    // When already undocked, the request is dropped after a 10 s sleep under
                    // m_StateLock, which blocks the loop and SetNextDockerStateMode. The flicker
                    // timer is not restarted, so normal changes resume once 30 s pass since the
                    // last real change.
                    if (newState == m_State)
                    {
                        Thread.Sleep(10000);
                        return;
                    }
                }
                m_Logger.Log(TraceModule.LOG_MODULE_GENERAL, TraceLevel.Warning, "UpdateState: {0} -> {1}", m_State, newState);

                DockerState lastState = m_State;
                m_State = newState;
                // Leaving undocked mutes the charging sound, stops on-demand recordings matching
                // the arguments shown and suspends the recorder. Returning to undocked reverses
                // the sound and suspension.
                if (DockerState.INITIAL_STATE == lastState) // Just happen when the docking is connected
                {
                    m_SystemService.AndroidChargingSoundEnable(false);
                    if (m_Recorder != null)
                    {
                        m_Recorder.StopOnDemandRecording("videoinput_*:*", "127.0.0.1", true);
                        m_Recorder.SuspendRecorder = true;
                    }
                }
                else if (DockerState.INITIAL_STATE == m_State)
                {
                    m_SystemService.AndroidChargingSoundEnable(true);
                    if (m_Recorder != null)
                    {
                        m_Recorder.SuspendRecorder = false;
                    }
                }
                switch (m_State)
                {
                    case DockerState.INITIAL_STATE:
                        UndockedModeInit();
                        break;
                    case DockerState.CHARGING_STATE:
                        ChargingModeInit();
                        // Entering charging drops any pending forced offload request.
                        m_ForceOffload = false;
                        break;
                    case DockerState.OFFLOAD_STATE:
                        // Makes the next online pass that sees eth0 copy the MAC and restart
                        // discovery again.
                        m_EthMacChanged = false;
                        OffloadModeInit();
                        break;
                    default:
                        break;
                }
                RefreshState();
                SetOledStatus(true);
                // Broadcasting here restarts the periodic 10 s broadcast timer, and the flicker
                // window starts from this change.
                m_StateBroadcastCallback?.Invoke(m_State);
                m_StateBroadcastStopwatch.Restart();
                m_StateChangeFlickerStopwatch.Restart();
            }
        }

        bool CanSwitchToOnline()
        {
            // Hysteresis: going online needs a level strictly above min plus hysteresis. With min
            // 20 and hysteresis 5, a level of 25 is refused and 25.5 is accepted, while the online
            // handler leaves only below 20.
            return m_OffloadPresent && !m_SystemService.IsFirmwareUploadInProgress && m_CurrentLevel > (m_OffloadMinLevel + m_BatteryHysteresisLevel);
        }

        /// <summary>
        /// Cleared on each OFFLOAD_STATE entry and set once the Ethernet MAC has been copied from
        /// Wi-Fi in the current offload period.
        /// </summary>
        private bool m_EthMacChanged              = false;

        #endregion

    }
}
