/*
 * Runs a background thread that keeps the camera in one of three docking states (initial/undocked,
 * charging, or offload) and applies each state's side effects. Setters store a value and usually
 * signal two events so the loop wakes within its 200 ms wait. Under m_StateLock the loop refreshes
 * permissions when a change was signalled, and once a battery level is available it hands off to
 * the automatic or manual handlers. Every transition goes through UpdateState, which limits
 * toggling, suspends or resumes the recorder, switches Wi-Fi, Ethernet and CPU docking mode,
 * refreshes permissions, updates the screen and broadcasts the state. Initialize starts the thread
 * and Shutdown stops it; registered data transfer clients keep the offload state alive while they
 * transfer.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.Common;
using Ion.Services.Media.Common;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.IO;
using Action = System.Action;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core.PerceptServices.BodyCam
{
    /// <summary>
    /// Acts as the IDataTransferWatcher through Register and Unregister, whose clients are asked
    /// for permission refreshes and transfer activity.
    /// </summary>
    internal class BodyCamDockingStation : IDataTransferWatcher
    {
        /// <summary>
        /// Time since the last state broadcast; the loop rebroadcasts after 10 s, and every
        /// transition restarts it.
        /// </summary>
        private readonly Stopwatch m_StateBroadcastStopwatch = new Stopwatch();
        /// <summary>
        /// Time since the last real transition; with m_StateChangeFlickerCount it detects more than
        /// six transitions within 30 s.
        /// </summary>
        private readonly Stopwatch m_StateChangeFlickerStopwatch = new Stopwatch();
        /// <summary>
        /// Limits ChargingSanityCheck to at most one hardware check every 60 s.
        /// </summary>
        private readonly Stopwatch m_ChargingSanityStopwatch = new Stopwatch();

        /// <summary>
        /// Written only by UpdateState, so every change gets the side effects that go with the
        /// state.
        /// </summary>
        private DockerState m_State;
        /// <summary>
        /// -1 means no docking thread is running; Shutdown resets it to this value after stopping
        /// the thread.
        /// </summary>
        private int m_DockerStationThreadId = -1;
        private int m_StateChangeFlickerCount;
        private readonly ICpuManager m_CpuManager;
        private readonly ILogger m_Logger;
        private DockingMode m_Mode;
        /// <summary>
        /// Manual-reset event that stays set until the loop consumes it, so several setter calls
        /// between passes cause a single RefreshState.
        /// </summary>
        private readonly ManualResetEvent m_StateChanged = new ManualResetEvent(false);
        /// <summary>
        /// Used only as a wake-up signal, not for mutual exclusion: each Set releases the loop's
        /// current or next 200 ms wait early.
        /// </summary>
        private readonly AutoResetEvent m_DockerMutex = new AutoResetEvent(false);
        private bool m_DockerFound;
        /// <summary>
        /// Guards m_RestartDiscoveryInProgress and m_RestartDiscoveryStopwatch, which are shared
        /// between RestartDiscovery and its helper thread.
        /// </summary>
        private readonly object m_RestartDiscoveryLock = new object();
        private readonly Stopwatch m_RestartDiscoveryStopwatch = new Stopwatch();
        private bool m_RestartDiscoveryInProgress;
        private int m_OffloadMinLevel;
        private int m_BatteryHysteresisLevel;
        private IPerceptDisplayScreens m_Screen;
        private double m_CurrentLevel;
        private bool m_ForceOffload;
        private string m_ActiveInterface;
        private bool m_EthernetConnected;
        private int m_TricklingTime;
        private int m_ChargeTime;
        /// <summary>
        /// Set after the automatic initial decision so the charging handler can go online as soon
        /// as the level allows, without waiting ChargeTime; the online handler clears it.
        /// </summary>
        private bool m_NoWaitOnline;
        private bool m_OffloadPresent;
        private bool m_AllowRtspStream;
        private bool m_AllowPlaybackAndDownload;
        private bool m_PreventPlaybackOverWireless;
        /// <summary>
        /// Until this is true, the loop only refreshes permissions and broadcasts, and no state
        /// handler runs.
        /// </summary>
        private bool m_BatteryLevelAvailable;
        private bool m_DockerStationThreadRunning;
        private readonly Action<DockerState> m_StateBroadcastCallback;
        private readonly IThreadManager m_ThreadMgr = ThreadManager.GetInstance();
        private IRtspServer m_RtspServer;
        private IMediaRecorder m_Recorder;
        private SystemService m_SystemService;
        private IBaseVideoInputManager m_videoInputMgr;
        /// <summary>
        /// Cleared on each entry to the offload state; the first offload pass after that copies the
        /// Wi-Fi MAC to Ethernet and sets it again.
        /// </summary>
        private bool m_EthMacChanged;
        private bool m_LogActive;
        private readonly bool m_TestConfig;
        private DockerStateMode m_DockerStateMode;

        /// <summary>
        /// Guards m_DataTransfertClients, which callers may change from other threads while the
        /// loop reads it.
        /// </summary>
        private object m_LockDataTransfert = new object();
        /// <summary>
        /// Serializes a whole loop pass with SetNextDockerStateMode so a manual mode change never
        /// lands halfway through a pass.
        /// </summary>
        private readonly object m_StateLock = new object();
        /// <summary>
        /// Keyed by the GUID string that Register returns.
        /// </summary>
        private Dictionary<string, IDataTransferStatus> m_DataTransfertClients = new Dictionary<string, IDataTransferStatus>();

        // This stopwatch measures the delay in the current state (mainly the online state banner)
        private readonly Stopwatch m_StateStopwatch = new Stopwatch();
        // This one is dedicated to the delay spent with the USB network down.
        private readonly Stopwatch m_Eth0Stopwatch = new Stopwatch();

        /// <summary>
        /// Only prepares fields; the thread starts in Initialize. The dock flag comes from the CPU
        /// manager, and offload defaults to present until configuration says otherwise.
        /// </summary>
        public BodyCamDockingStation(Action<DockerState> stateBroadcastCallback, bool testConfig = false)
        {
            m_State = DockerState.INITIAL_STATE;
            m_CpuManager = CpuManager.GetInstance();
            m_DockerFound = m_CpuManager.CheckDockingState();
            m_OffloadMinLevel = 0;
            m_BatteryHysteresisLevel = 0;
            m_TricklingTime = 0;
            m_ChargeTime = 0;
            m_CurrentLevel = 0;
            m_OffloadPresent = true;
            m_AllowRtspStream = false;
            m_ForceOffload = false;
            m_BatteryLevelAvailable = false;
            m_Logger = IonLogger.GetInstance();
            m_StateBroadcastCallback = stateBroadcastCallback;
            m_TestConfig = testConfig;
        }

        /// <summary>
        /// Writes the fields directly, not through the properties, so the thread is not woken and
        /// picks the values up on its next pass. Convert turns a null value into 0 or false and
        /// throws FormatException on text that does not parse.
        /// </summary>
        public void InitializeDatabaseValue(IConfiguration configuration)
        {
            // Get values from the database
            m_OffloadMinLevel = Convert.ToInt32(configuration["OffloadMinLevel"]);
            m_BatteryHysteresisLevel = Convert.ToInt32(configuration["HysteresisLevel"]);
            m_TricklingTime = Convert.ToInt32(configuration["TricklingTime"]);
            m_ChargeTime = Convert.ToInt32(configuration["ChargeTime"]);
            m_OffloadPresent = Convert.ToBoolean(configuration["OffloadPresent"]);
            m_AllowRtspStream = Convert.ToBoolean(configuration["AllowRtspStream"]);
            m_AllowPlaybackAndDownload = Convert.ToBoolean(configuration["AllowPlaybackAndDownload"]);
            m_PreventPlaybackOverWireless = Convert.ToBoolean(configuration["PreventPlaybackOverWireless"]);
        }

        /// <summary>
        /// Returns true in every case. The forced SetMode sends charger mode to the CPU manager
        /// even when m_Mode already holds that value.
        /// </summary>
        public bool Initialize(IRtspServer rtspServer)
        {
            var ret = true;

            SetMode(DockingMode.CHARGER_MODE, true);
            m_RtspServer = rtspServer;

            // We must initialize the display
            m_StateBroadcastCallback?.Invoke(m_State);

            // Let's run the docking station manager thread now
            m_DockerStationThreadRunning = true;
            // The running flag is set before this call so the new thread does not leave its loop
            // at once.
            m_DockerStationThreadId = m_ThreadMgr.GetPoolThread(m_ThreadMgr.SystemThreadPoolId, "DockingStationProcess", DockingStationThread, true, null);
            return ret;
        }

        public void Shutdown()
        {
            // Clearing the flag ends the RestartDiscovery helper loop, and discovery is re-enabled
            // here instead of waiting for its 10 s window.
            if (m_RestartDiscoveryInProgress)
            {
                m_RestartDiscoveryInProgress = false;
                m_SystemService.DiscoveryTemporaryDisable = false;
            }

            m_DockerStationThreadRunning = false; // Check must be done AFTER the signal, else Docking station thread might crash when receiving signal and not believing is there to exit.
            m_DockerMutex.Set();

            if (-1 != m_DockerStationThreadId)
            {
                m_ThreadMgr.StopThread(m_DockerStationThreadId, 500);
                m_DockerStationThreadId = -1;
            }
        }

        // Services: getters and setters, poking the docking station thread to go handle the change.
        #region Services

        public int OffloadMinLevel
        {
            get
            {
                return m_OffloadMinLevel;
            }
            // No signal is sent; the new threshold is read on a later pass, within about 200 ms.
            set
            {
                m_OffloadMinLevel = value;
            }
        }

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

        public bool OffloadPresent
        {
            get
            {
                return m_OffloadPresent;
            }
            // Sets both events: m_StateChanged makes the loop call RefreshState, and m_DockerMutex
            // wakes it at once instead of after the 200 ms timeout.
            set
            {
                m_OffloadPresent = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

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

        public double CurrentLevel
        {
            // Write-only; the thresholds in CanSwitchToOnline and the online handler compare
            // against this value.
            set
            {
                m_CurrentLevel = value;

                // Docker mutation may cause a state change
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        public bool DockerFound
        {
            get
            {
                return m_DockerFound;
            }
            // Besides waking the loop, it fires an asynchronous event so pre-recording permission
            // is evaluated again whenever the dock flag is written, even with an unchanged value.
            set
            {
                m_DockerFound = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
                var evMessage = new EventManagerArgs(@"BodyCamService");
                evMessage["reason"] = "DockerFoundChanged";
                Framework.Core.EventManager.GetInstance().FireAsync(@"BodyCamService", @"System/ForcePreRecordingPermissionEvaluation", evMessage);
            }
        }

        public bool BatteryLevelAvailable
        {
            // Not signalled: it only opens the gate that lets the loop run the state handlers.
            set
            {
                m_BatteryLevelAvailable = value;
            }
        }

        /// <summary>
        /// Each call while docked moves to the next mode in the cycle Automatic, Manual_Charging,
        /// Manual_Offload, Automatic; when undocked it only logs. Going to Manual_Charging first
        /// passes through INITIAL_STATE, and the manual charging handler then moves to charging on
        /// the next pass.
        /// </summary>
        public void SetNextDockerStateMode()
        {
            if (m_LogActive)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.L_INFO, string.Format("SetNextDockerStateMode. Docked: {0}", DockerFound));
            }

            // Holds the same lock as a loop pass, so UpdateState here cannot interleave with a
            // handler running on the thread.
            lock (m_StateLock)
            if (DockerFound)
            {
                if (DockerStateMode.Automatic == m_DockerStateMode)
                {
                    m_DockerStateMode = DockerStateMode.Manual_Charging;
                    UpdateState(DockerState.INITIAL_STATE, "Manual mode change: Automatic -> Manual_Charging");
                }
                else if (DockerStateMode.Manual_Charging == m_DockerStateMode)
                {
                    m_DockerStateMode = DockerStateMode.Manual_Offload;
                    UpdateState(DockerState.OFFLOAD_STATE, "Manual mode change: Manual_Charging -> Manual_Offload");
                }
                else
                {
                    // Any mode other than the two above, Manual_Offload included, returns to
                    // Automatic and starts from charging.
                    m_DockerStateMode = DockerStateMode.Automatic;
                    UpdateState(DockerState.CHARGING_STATE, "Manual mode change: Manual_Offload -> Automatic");
                }

                // Shows the dock screen for 10 s so the user sees the newly chosen mode.
                SetOledStatus(true);
                m_DockerMutex.Set();
            }
        }

        /// <summary>
        /// Returns true when offload is allowed now, including when already in offload, where no
        /// flag is set. Returns false in the initial state or when the battery or offload
        /// conditions fail. The flag is used by the automatic charging handler on its next pass.
        /// </summary>
        public bool ForceOffload()
        {
            if ((DockerState.INITIAL_STATE != m_State) && (true == m_OffloadPresent) && CanSwitchToOnline())
            {
                if (m_State != DockerState.OFFLOAD_STATE)
                {
                    m_ForceOffload = true;
                    m_StateChanged.Set();
                    m_DockerMutex.Set();
                }

                return true;
            }

            return false;
        }

        public DockerState State
        {
            get
            {
                return m_State;
            }
        }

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

        public bool EthernetConnected
        {
            get
            {
                return m_EthernetConnected;
            }
            set
            {
                m_EthernetConnected = value;
                m_StateChanged.Set();
                m_DockerMutex.Set();
            }
        }

        public void OnActivateLog(bool activate)
        {
            m_LogActive = activate;
        }

        #endregion Services

        /// <summary>
        /// Thread managing the docking station state
        /// </summary>
        private void DockingStationThread()
        {
            // Services are resolved on the thread itself, so m_Recorder, m_SystemService and
            // m_videoInputMgr stay null until the thread has started.
            m_Recorder = (IMediaRecorder)ServiceManager.GetInstance().GetService("RecorderService");
            m_SystemService = (SystemService)ServiceManager.GetInstance().GetService("SystemService");
            m_videoInputMgr = (IBaseVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            // Drops any pending change signal, since RefreshState is called directly just below.
            m_StateChanged.Reset();

            // Apply the current permissions
            RefreshState();
            // Passing false refreshes the dock status without switching the screen to the dock
            // view.
            SetOledStatus(false);

            // Start the timers
            m_StateStopwatch.Start();
            m_Eth0Stopwatch.Start();
            m_StateChangeFlickerStopwatch.Start();
            m_StateBroadcastStopwatch.Start();
            m_ChargingSanityStopwatch.Start();

            // Tracks the mode across passes so a switch made by SetNextDockerStateMode between
            // passes can be detected.
            DockerStateMode prevDockerStateMode = m_DockerStateMode;

            // Loop until stopped
            while (m_DockerStationThreadRunning)
            {
                // Returns on a signal or after 200 ms, so the handlers' timeouts are checked at
                // least five times per second.
                m_DockerMutex.WaitOne(200);
                // Checked again after waking so that a Shutdown signal exits without running a
                // final pass.
                if (m_DockerStationThreadRunning)
                {
                    lock (m_StateLock)
                    try
                    {
                        // Re-enables discovery that a finished RestartDiscovery helper left
                        // disabled because the network was not yet available then.
                        if (m_SystemService.DiscoveryTemporaryDisable && !m_RestartDiscoveryInProgress && NetworkInterface.GetIsNetworkAvailable())
                        {
                            m_SystemService.DiscoveryTemporaryDisable = false;
                        }

                        // Send state as broadcast periodically
                        if (m_StateBroadcastStopwatch.ElapsedMilliseconds >= 10000)
                        {
                            m_StateBroadcastStopwatch.Restart();
                            m_StateBroadcastCallback?.Invoke(m_State);
                        }

                        // When the mode returns to Automatic, both timeouts start counting from
                        // the switch and not from earlier manual activity.
                        if (prevDockerStateMode != m_DockerStateMode)
                        {
                            if (DockerStateMode.Automatic == m_DockerStateMode)
                            {
                                m_StateStopwatch.Restart();
                                m_Eth0Stopwatch.Restart();
                            }
                        }

                        // Take states into account
                        if (m_StateChanged.WaitOne(0))
                        {
                            m_StateChanged.Reset();
                            RefreshState();
                        }

                        if (m_BatteryLevelAvailable)
                        {
                            // Removing the dock always forces Automatic mode and the initial
                            // state, whatever manual mode was chosen.
                            if (false == DockerFound)
                            {
                                m_DockerStateMode = DockerStateMode.Automatic;

                                SetOledStatus(false);
                                if (m_State != DockerState.INITIAL_STATE)
                                {
                                    UpdateState(DockerState.INITIAL_STATE, "Dock removed");
                                }
                            }
                            else if (DockerStateMode.Automatic == m_DockerStateMode)
                            {
                                ManageAutomaticDockingStationState();
                            }
                            else
                            {
                                ManageManualDockingStationState();
                            }
                        }

                        // Runs only when the pass did not throw; after an exception the next pass
                        // can still see the mode change.
                        prevDockerStateMode = m_DockerStateMode;
                    }
                    catch (Exception exception)
                    {
                        m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.L_ERROR, "The docking station thread crash: {0}", exception);
                    }
                }
            }

            // Stop the timers
            m_StateStopwatch.Stop();
            m_Eth0Stopwatch.Stop();
            m_StateChangeFlickerStopwatch.Stop();
            m_StateBroadcastStopwatch.Stop();
            m_ChargingSanityStopwatch.Stop();
        }
     
        /// <summary>
        /// Register a component that wants to transfert data
        /// </summary>
        /// <param name="client">component</param>
        /// <returns>client id</returns>
        public string Register(IDataTransferStatus client)
        {
            // A new GUID per call, so the same client registered twice gets two entries and is
            // polled twice.
            string id = Guid.NewGuid().ToString();
            lock (m_LockDataTransfert)
            this.m_DataTransfertClients[id] = client;
            return id;
        }

        /// <summary>
        /// Unregister a data transfert client
        /// </summary>
        /// <param name="id">component unique id</param>
        public void Unregister(string id)
        {
            // An unknown id is ignored.
            lock (m_LockDataTransfert)
            if (this.m_DataTransfertClients.ContainsKey(id))
            {
                this.m_DataTransfertClients.Remove(id);
            }
        }

        /// <summary>
        /// Copies the clients under the lock so callers can call into them without holding it, and
        /// Register or Unregister cannot change the collection during the loop.
        /// </summary>
        private IDataTransferStatus[] GetDataTransfertClients()
        {
            lock (m_LockDataTransfert)
            {
                IDataTransferStatus[] clients = new IDataTransferStatus[m_DataTransfertClients.Count];
                m_DataTransfertClients.Values.CopyTo(clients, 0);
                return clients;
            }
        }

        /// <summary>
        /// Any other state value leaves the state unchanged.
        /// </summary>
        private void ManageAutomaticDockingStationState()
        {
            switch (m_State)
            {
                case DockerState.INITIAL_STATE:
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
        /// In Manual_Offload without offload present, nothing is done and the current state is
        /// kept.
        /// </summary>
        private void ManageManualDockingStationState()
        {
            // 3rd state is the manual offload state (DUAL / ETH0)
            if ((DockerStateMode.Manual_Offload == m_DockerStateMode) && m_OffloadPresent)
            {
                ManageManualOffloadState();
                return;
            }

            if (DockerStateMode.Manual_Charging == m_DockerStateMode)
            {
                ManageManualChargingState();
            }
        }

        /// <summary>
        /// Example: level 60, min 30, hysteresis 10 gives 60 &gt; 40, so offload is chosen; at
        /// level 35 it goes to charging. The flag set here lets charging go online as soon as the
        /// level passes 40.
        /// </summary>
        private void ManageAutomaticInitialState()
        {
            // The initial state we want to enter is state 'One'. If the battery level has a correct level, and the offload is enabled, then we go in another state
            DockerState nextState = DockerState.CHARGING_STATE;

            if (CanSwitchToOnline())
            {
                nextState = DockerState.OFFLOAD_STATE;
            }

            UpdateState(nextState, $"Automatic initial state decision based on battery/offload thresholds, levels: {m_CurrentLevel} {m_OffloadMinLevel} {m_BatteryHysteresisLevel}");
            m_StateStopwatch.Restart();
            m_NoWaitOnline = true;
        }

        /// <summary>
        /// Clearing m_NoWaitOnline here means later charging periods must wait ChargeTime before
        /// going online again, unless a forced offload is requested.
        /// </summary>
        private void ManageAutomaticOnlineState()
        {
            m_NoWaitOnline = false;
            if (!m_OffloadPresent)
            {
                // Go to state CHARGER if offload is not present
                UpdateState(DockerState.CHARGING_STATE, "Offload disabled");
                return;
            }

            if (!m_EthernetConnected)
            {
                // m_Eth0Stopwatch is restarted on each pass with the link up and on entry to
                // offload mode, so this checks how long the link has been down since then.
                if (m_Eth0Stopwatch.Elapsed.Seconds > 20)
                {
                    // Go to CHARGER state if eth0 fails to be present within timeout
                    UpdateState(DockerState.CHARGING_STATE, $"Eth0 not connected within timeout. EthernetConnected={m_EthernetConnected}, ActiveInterface={m_ActiveInterface}, Elapsed={m_Eth0Stopwatch.Elapsed.Seconds}s, Timeout={20}s");
                    m_StateStopwatch.Restart();
                }
            }
            else if (!m_TestConfig)
            {
                // We are in a situation where eth0 interface is present

                // This uses MAC address set by PV
                if (!m_EthMacChanged)
                {
                    // Done once per entry to offload: the Ethernet interface gets the Wi-Fi MAC,
                    // and discovery is held off while the interface changes.
                    var wifiMac = m_SystemService.AndroidGetWifiMac();
                    m_SystemService.AndroidSetEthernetMac(wifiMac);
                    RestartDiscovery();
                    m_EthMacChanged = true;
                }
                else
                {
                    // State does not change, update timestamp to not get fooled by ethernet that can have disconnections / reconnections
                    if ((m_RtspServer?.IsPlaybackPlaying() ?? false) || (m_Recorder?.IsDownloadingFile() ?? false))
                    {
                        m_StateStopwatch.Restart();
                    }

                    // Any client reporting an active transfer also restarts the idle timer.
                    foreach (var key in GetDataTransfertClients())
                    {
                        if (key.IsTransfertActive)
                        {
                            m_StateStopwatch.Restart();
                        }
                    }

                    // This handles going back to 'busy' display if no power on the wlan0, or full battery charge threshold crossed
                    // When the power is back, PV sends command to go back to state 2.
                    if ((m_CurrentLevel < m_OffloadMinLevel) || (!(m_SystemService.IsFirmwareUploadInProgress) && (m_StateStopwatch.Elapsed.TotalSeconds > m_TricklingTime)))
                    {
                        string cause = (m_CurrentLevel < m_OffloadMinLevel)
                            ? $"Battery level below offload minimum. Level={m_CurrentLevel}, Min={m_OffloadMinLevel}"
                            : $"Offload trickling timeout reached. Elapsed={m_StateStopwatch.Elapsed.TotalSeconds}s, Timeout={m_TricklingTime}s";
                        UpdateState(DockerState.CHARGING_STATE, cause);
                        m_StateStopwatch.Restart();
                    }
                }

                // Marks the link as seen up on this pass, so the 20 s link timeout starts again.
                m_Eth0Stopwatch.Restart();
            }
        }

        /// <summary>
        /// Goes online once the level allows, either at once when forced or right after the initial
        /// decision, or after ChargeTime seconds in charging. Example: ChargeTime 300 means five
        /// minutes in charging before switching.
        /// </summary>
        private void ManageAutomaticChargingState()
        {
            ChargingSanityCheck();
            if (CanSwitchToOnline())
            {
                if (m_ForceOffload || m_NoWaitOnline || (m_StateStopwatch.Elapsed.TotalSeconds > m_ChargeTime))
                {
                    UpdateState(DockerState.OFFLOAD_STATE, $"Automatic charging completed. ForceOffload={m_ForceOffload}, NoWaitOnline={m_NoWaitOnline}, Elapsed={m_StateStopwatch.Elapsed.TotalSeconds}s, ChargeTime={m_ChargeTime}s, levels: {m_CurrentLevel} {m_OffloadMinLevel} {m_BatteryHysteresisLevel}");
                    m_StateStopwatch.Restart();
                }
            }

            // Cleared after every charging pass, used or not, so a force request only affects the
            // pass that sees it.
            if (m_ForceOffload)
            {
                m_ForceOffload = false;
            }
        }

        /// <summary>
        /// Called on every pass; UpdateState does nothing once the state is already charging.
        /// </summary>
        public void ManageManualChargingState()
        {
            UpdateState(DockerState.CHARGING_STATE, "Manual charging mode");
        }

        /// <summary>
        /// Called on every pass; after the first pass it only watches the battery. Falling below
        /// the minimum returns to Automatic without changing state, and the automatic online
        /// handler then moves to charging.
        /// </summary>
        public void ManageManualOffloadState()
        {
            UpdateState(DockerState.OFFLOAD_STATE, "Manual offload mode");

            if (!m_TestConfig)
            {
                if (!m_EthMacChanged)
                {
                    var wifiMac = m_SystemService.AndroidGetWifiMac();
                    m_SystemService.AndroidSetEthernetMac(wifiMac);
                    RestartDiscovery();
                    m_EthMacChanged = true;
                }
                else
                {
                    if (m_CurrentLevel < m_OffloadMinLevel)
                    {
                        if (m_LogActive)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.L_INFO, "DockingStationThread - Battery level. Set to automatic.");
                        }

                        m_DockerStateMode = DockerStateMode.Automatic;
                        SetOledStatus(false);
                    }
                }
            }
        }

        /// <summary>
        /// On a real device, at most every 60 s, if USB power is online and the settled input
        /// current is below the limit, the driver is asked to rerun its input current detection.
        /// </summary>
        private void ChargingSanityCheck()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            if (m_ChargingSanityStopwatch.ElapsedMilliseconds < 60000)
            {
                return;
            }

            // Restarted before reading, so a failed read also waits the full 60 s before the next
            // try.
            m_ChargingSanityStopwatch.Restart();
            try
            {
                var usb_online = int.Parse(File.ReadAllText("/sys/class/power_supply/usb/online"));

                if (1 == usb_online && int.Parse(File.ReadAllText("/sys/class/power_supply/usb/input_current_settled")) < 1500000)
                {
                    m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.L_FATAL, "USB sinked current is too low, rerunning AICL");
                    File.WriteAllText("/sys/class/power_supply/battery/rerun_aicl", "1");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.L_ERROR, "ChargingSanityCheck() exception: {0}", ex);
            }
        }

        /// <summary>
        /// Holds discovery disabled for a 10 s window and allows only one helper thread at a time;
        /// a call during the window restarts the stopwatch and so extends it. When discovery is
        /// disabled and no window is running, nothing happens.
        /// </summary>
        private void RestartDiscovery()
        {
            var startTask = false;
            lock (m_RestartDiscoveryLock)
            {
                if (!m_RestartDiscoveryInProgress && m_SystemService.DiscoveryEnabled)
                {
                    m_RestartDiscoveryInProgress = true;
                    startTask = true;
                    m_RestartDiscoveryStopwatch.Restart();
                }
                else if (m_RestartDiscoveryInProgress)
                {
                    m_RestartDiscoveryStopwatch.Restart();
                }
            }

            if (startTask)
            {
                var task = new Action(() =>
                {
                    // The flag is read without the lock, so Shutdown or the 10 s expiry below ends
                    // the loop within one 250 ms sleep.
                    while (m_RestartDiscoveryInProgress)
                    {
                        lock (m_RestartDiscoveryLock)
                        {
                            // Set on every iteration, so discovery stays disabled even if the main
                            // loop re-enabled it meanwhile.
                            m_SystemService.DiscoveryTemporaryDisable = true;

                            // Last restart alive message received in the last 10 seconds
                            if (m_RestartDiscoveryStopwatch.ElapsedMilliseconds >= 10000)
                            {
                                m_RestartDiscoveryInProgress = false;

                                // Without a network, discovery is left disabled, and the main loop
                                // re-enables it once the network becomes available.
                                if (NetworkInterface.GetIsNetworkAvailable())
                                {
                                    m_SystemService.DiscoveryTemporaryDisable = false;
                                }
                            }
                        }

                        Thread.Sleep(250);
                    }

                    return;
                });

                m_ThreadMgr.GetPoolThread(m_ThreadMgr.SystemThreadPoolId, "DockRestartDiscovery",
                                          task.Invoke, true, null);
            }
        }

        /// <summary>
        /// Order matters: discovery is held off and Wi-Fi disabled before LAN mode is set, then
        /// Ethernet is enabled. When Ethernet is already connected, both interface switches are
        /// skipped and only the mode and timer change.
        /// </summary>
        private void OffloadModeInit()
        {
            // Ensure Discovery process is off, system settings are updated ASAP
            // Also give some time to the discovery process to shut down.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // When wifi is on the usb ECM cannot come up, so do not switch wifi if already connected
            if (!m_EthernetConnected)
            {
                RestartDiscovery();
                m_SystemService.AndroidWifiEnable(false);
            }

            SetMode(DockingMode.LAN_MODE);

            // Enable ethernet, but not if ETH0 already available
            if (!m_EthernetConnected)
            {
                m_SystemService.AndroidEthernetEnable(true);
            }

            // When entering LAN mode, add here some time before getting into the OFFLOAD state
            m_Eth0Stopwatch.Restart();
        }

        /// <summary>
        /// Mirror of OffloadModeInit: Ethernet is disabled before charger mode is set and Wi-Fi is
        /// enabled after. When wlan0 is already the active interface, both switches are skipped.
        /// </summary>
        private void ChargingModeInit()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // Ensure Discovery process is off, system settings are updated ASAP
            if (m_ActiveInterface != "wlan0")
            {
                RestartDiscovery();
                m_SystemService.AndroidEthernetEnable(false);
            }

            SetMode(DockingMode.CHARGER_MODE);

            // Enable wifi again
            if (m_ActiveInterface != "wlan0")
            {
                m_SystemService.AndroidWifiEnable(true);
            }
        }

        /// <summary>
        /// Unlike ChargingModeInit, charger mode is set first and both interfaces are switched
        /// together afterwards.
        /// </summary>
        private void UndockedModeInit()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            SetMode(DockingMode.CHARGER_MODE);
            if (m_ActiveInterface != "wlan0")
            {
                RestartDiscovery();
                m_SystemService.AndroidEthernetEnable(false);
                m_SystemService.AndroidWifiEnable(true);
            }
        }

        /// <summary>
        /// Calls the CPU manager only when the mode changes, unless forced as in Initialize.
        /// </summary>
        private void SetMode(DockingMode mode, bool force = false)
        {
            if (!(m_Mode == mode) || force)
            {
                m_Mode = mode;
                m_CpuManager.SetDockingMode(mode);
            }
        }

        /// <summary>
        /// Fetches the screen lazily and does nothing while no screen instance is available. With
        /// displayOn, the dock screen is shown with a 10000 display timeout.
        /// </summary>
        private void SetOledStatus(bool displayOn)
        {
            if (null == m_Screen)
            {
                m_Screen = PerceptDisplayScreens.GetInstance();
            }

            if (null != m_Screen)
            {
                m_Screen.RefreshDockerStatus(m_DockerStateMode, m_State, DockerFound);

                if (displayOn)
                {
                    m_Screen.DisplayTimeout = 10000;
                    m_Screen.CurrentScreen = PerceptScreens.Dck;
                }
            }
        }

        // State refreshing right after a state change
        private void RefreshState()
        {
            if (m_RtspServer != null)
            {
                m_RtspServer.ManagePlaybackPermission();
            }

            m_Recorder.ManageDownloadPermission();

            m_videoInputMgr.ManageStillImgMode();

            foreach (var key in GetDataTransfertClients())
            {
                key.ManagePermission();
            }
        }

        /// <summary>
        /// Does nothing when the target equals the current state. Otherwise it counts the change,
        /// resets the count after 30 s without a transition, and redirects non-initial targets to
        /// INITIAL_STATE once the count passes six.
        /// </summary>
        private void UpdateState(DockerState newState, string transitionCause = "Unspecified")
        {
            if (newState != m_State)
            {
                // Example: after a quiet 30 s the first change resets the count to 0; the seventh
                // quick change after it makes the count 7 and is redirected.
                m_StateChangeFlickerCount++;

                if (m_StateChangeFlickerStopwatch.ElapsedMilliseconds >= 30000)
                {
                    m_StateChangeFlickerCount = 0;
                }
                else if ((m_StateChangeFlickerCount > 6) && (DockerState.INITIAL_STATE != newState))
                {
                    m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.L_WARNING, "UpdateState: Too much toggling");

                    var requestedState = newState;
                    newState = DockerState.INITIAL_STATE;
                    transitionCause = $"Transition overridden due to rapid toggling (>6 in 30s). Original request ({requestedState}) was redirected to {DockerState.INITIAL_STATE}";

                    // Already in the initial state: it sleeps 10 s while holding m_StateLock,
                    // stalling the loop, and returns without a transition or a stopwatch restart,
                    // so the 30 s window can run out.
                    if (newState == m_State)
                    {
                        // sleep 10 secondes to avoid high toggling
                        Thread.Sleep(10000);
                        return;
                    }
                }

                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.L_INFO, $"Docking state transition: {m_State} -> {newState}. Cause: {transitionCause}");

                var oldState = m_State;
                m_State = newState;

                // Leaving the Zero state suspends recording, returning to it resumes recording
                if (oldState == DockerState.INITIAL_STATE)
                {
                    m_SystemService.AndroidChargingSoundEnable(false);
                    if (null != m_Recorder)
                    {
                        m_Recorder.StopOnDemandRecording("videoinput_*:*", "127.0.0.1", true);
                        m_Recorder.SuspendRecorder = true;
                    }
                }
                else if (m_State == DockerState.INITIAL_STATE)
                {
                    m_SystemService.AndroidChargingSoundEnable(true);
                    if (null != m_Recorder)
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
                        // Reset force offload at first entry so that we are able to detect that the next change to zero comes from the state command
                        // and not from the state get resetting it
                        m_ForceOffload = false;
                        break;

                    case DockerState.OFFLOAD_STATE:
                        // Cleared so the next offload pass copies the Wi-Fi MAC to Ethernet again.
                        m_EthMacChanged = false;
                        OffloadModeInit();
                        break;
                }

                // Runs after the network and mode changes so components see the final state; the
                // broadcast and flicker timers then count from this transition.
                RefreshState();
                SetOledStatus(true);
                m_StateBroadcastCallback?.Invoke(m_State);
                m_StateBroadcastStopwatch.Restart();
                m_StateChangeFlickerStopwatch.Restart();
            }
        }

        /// <summary>
        /// Strictly greater than minimum plus hysteresis: with min 30 and hysteresis 10, level 40
        /// is refused and 40.5 allowed. A firmware upload in progress or an absent offload also
        /// refuses.
        /// </summary>
        private bool CanSwitchToOnline()
        {
            return m_OffloadPresent && !m_SystemService.IsFirmwareUploadInProgress &&
                   m_CurrentLevel > (m_OffloadMinLevel + m_BatteryHysteresisLevel);
        }
    }
}
