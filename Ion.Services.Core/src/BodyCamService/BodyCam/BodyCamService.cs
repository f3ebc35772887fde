/*
 * Runs the body camera's device-side logic. It turns system events, function-key scenarios and
 * configuration writes into recording instructions, OLED text, LED and haptic feedback, QR-reader
 * control, battery transport handling and auto-shutdown. Most events reach ProcessEvents through
 * the wildcard subscription, go into m_EventQueue, and are handled one by one on the
 * ProcessNotificationQueued worker; a few topics also have direct handlers. Recording requests are
 * queued in m_RecordingInstructions under m_LockRecObject and then the list's own lock, and a
 * second worker is woken through m_RecordingInstructionsResetEvent. The m_Warning flags are shared
 * by every path and rendered by priority in RefreshMainDisplayToDefault. Initialize must run
 * first, since later calls use the screens, threads and timers it creates.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.BodyCamService.Common;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios;
using Ion.Services.Core.BodyCamService.QrCodeHelper;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using Ion.Services.Core.Data;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PowerControl;
using Ion.Services.Core.Security.Cloud;
using Ion.Services.Core.Snmp;
using Ion.Services.Core.Web;
using Ion.Services.Media.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Linq;

namespace Ion.Services.Core.BodyCamService.BodyCam
{
    /// <summary>
    /// Registered as a framework service through the attributes below, with its health check
    /// starting as initializing; Initialize then moves it to healthy or critical. Besides the base
    /// body-cam service it receives events and passes the docking station's data-transfer watcher
    /// through Register and Unregister.
    /// </summary>
    [System.ComponentModel.DisplayName("Body Camera Service")]
    [System.ComponentModel.Description("Body Camera Service")]
    [ServiceIdentifier("BodyCamService")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCamService", "Body Camera", "internalservice", "Internal Services", HealthCheckState.initializing)]
    class BodyCamService : BaseBodyCamService, IEventSubscribers, IDataTransferWatcher
    {
        #region Constants
        /// <summary>
        /// Seconds the QR refresh timer waits before it redraws the main display, after
        /// ManageScannedQRCode has shown a scan message.
        /// </summary>
        private const int QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC = 5;
        #endregion

        #region Private members
        /// <summary>
        /// Holds events handed over by the wildcard subscriber ProcessEvents until the
        /// ProcessNotificationQueued worker takes them, so the topic handlers run on that worker
        /// thread rather than on the publisher's thread.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// Milliseconds each DequeueBlock call may wait. Bounding the wait lets the worker loop
        /// recheck m_StopProcessNotificationQueued, so a stop request from Shutdown is seen within
        /// about this time.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;
        /// <summary>
        /// Thread-manager id of the event worker. (-1) means it was not started; Shutdown stops it
        /// and puts (-1) back.
        /// </summary>
        private int m_ThreadId = (-1);
        /// <summary>
        /// Set by Shutdown to end the ProcessNotificationQueued loop at its next pass.
        /// </summary>
        private bool m_StopProcessNotificationQueued = false;
        /// <summary>
        /// OLED screen set taken from BodyCamDisplayScreens.GetInstance() in Initialize. Many
        /// handlers write to it, and Shutdown disposes and nulls it.
        /// </summary>
        private IBodyCamDisplayScreens m_DisplayScreens;
        /// <summary>
        /// Created in the constructor from the global configuration settings.
        /// UpdateBtnShutdownDisableState uses it to push DisableShutdown; Shutdown disposes and
        /// nulls it.
        /// </summary>
        private PowerControlFacade m_PowerControlFacade;
        /// <summary>
        /// Haptic pattern started by System/Identify. It is kept so that the identify-off event or
        /// the next function-key state change can stop it and restore the default display timeout.
        /// </summary>
        private IHapticsActionInstance m_IdentifyHaptics;
        /// <summary>
        /// Localized QR scan message set by ManageScannedQRCode. While it is non-empty,
        /// RefreshMainDisplayToDefault shows it instead of the normal status. It is cleared when
        /// the QR reader starts and before each scan result is handled.
        /// </summary>
        private string m_QRCodeScanError = null;
        /// <summary>
        /// Latched from the System/RecordOnBoot event. OnPostCpuStart ORs it with the RecordOnBoot
        /// setting to decide whether recording scenarios start at boot.
        /// </summary>
        private bool m_RecordOnBootup = false;
        /// <summary>
        /// Last GPS state from System/GpsStatusChanged. ForceUpdateGpsStatus replays it to the
        /// screen during a full refresh.
        /// </summary>
        private bool m_GpsConnected = false;
        /// <summary>
        /// Bit set of active warnings written by event, scenario, transport and storage code.
        /// RefreshMainDisplayToDefault shows the highest-ranked one and clears a few one-shot flags
        /// once they have been shown.
        /// </summary>
        private BCWarning m_Warning = BCWarning.None;

        #region Recording instructions.
        /// <summary>
        /// Recorder service looked up lazily under the name "RecorderService" by
        /// ContinuousRecordingTriggerInternal and ToggleMuteAudio. A lookup that does not yield an
        /// IMediaRecorder leaves it null.
        /// </summary>
        private IMediaRecorder m_MediaRecorder;
        /// <summary>
        /// Recording state as this service tracks it: None, CRecording or ERecording. It is read
        /// and written under m_LockRecObject in this class and is passed by ref to the instruction
        /// worker in ProcessRecordingInstructions.
        /// </summary>
        private BCRecordingState m_LatestRecState = BCRecordingState.None;
        /// <summary>
        /// Pending start and stop instructions appended by the trigger methods and consumed by the
        /// instruction worker. The list object itself also serves as the second lock.
        /// </summary>
        private readonly List<BodyCamHelper.RecordingInstruction> m_RecordingInstructions = new List<BodyCamHelper.RecordingInstruction>();
        /// <summary>
        /// Wakes the instruction worker. It is set after instructions are queued, on each recording
        /// state change, and by Shutdown; as an AutoResetEvent, each Set releases a single wait.
        /// </summary>
        private readonly AutoResetEvent m_RecordingInstructionsResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// The instruction worker reads this through a lambda, so a value set later by Shutdown is
        /// visible to the running loop.
        /// </summary>
        private bool m_StopProcessRecordingInstructions = false;
        /// <summary>
        /// Id of the recording-instruction worker, (-1) until Initialize starts it and again after
        /// Shutdown stops it.
        /// </summary>
        private int m_RecordingInstructionsThreadId = (-1);
        /// <summary>
        /// Id of the thread that waits for the recorder and then restarts continuous recording
        /// after undocking; (-1) when no such thread runs.
        /// </summary>
        private int m_ResumeAlwaysRecordThreadId = (-1);
        /// <summary>
        /// Ends ResumeAlwaysRecord's polling loop. It is set on docking and in Shutdown, and
        /// cleared before a new resume thread starts.
        /// </summary>
        private bool m_StopResumeAlwaysRecord = false;
        #endregion
        /// <summary>
        /// Display timeout in milliseconds (10000) restored after temporary overrides such as
        /// identify, QR mode, upload progress and a failed firmware upgrade.
        /// </summary>
        private readonly int m_DefaultDisplayTimeout = 10 * 1000; // 10s
        /// <summary>
        /// Created in Initialize. RefreshAutoShutdownTimer schedules or cancels it, and its expiry
        /// shuts the device down.
        /// </summary>
        private IonTimer m_AutoShutdownTimer = null;
        /// <summary>
        /// True from System/FirmwareUpgradeStarted until System/FirmwareUpgradeFailed. While it is
        /// true, RefreshAutoShutdownTimer cancels the timer.
        /// </summary>
        private bool m_FirmwareUpgradeStarted = false;
        /// <summary>
        /// Count of registered stream sinks whose ids start with Rtp, MediaBufferCallback or
        /// MediaFileWriter. Any value above zero keeps the auto-shutdown timer cancelled.
        /// </summary>
        private int m_RegistredStream = 0;
        /// <summary>
        /// Previous docking state. It is passed by ref to
        /// BodyCamHelper.FireDockingStationStateBroadcast, which can read and replace it between
        /// broadcasts.
        /// </summary>
        private DockerState m_DockerOldState = DockerState.INVALID_STATE;
        /// <summary>
        /// Created in the constructor with FireDockingStationStateBroadcast as its state callback,
        /// and fed the charging, offload and RTSP settings. Once Shutdown nulls it, the setters
        /// guarded on it drop writes and IsDocked returns false.
        /// </summary>
        private BodyCamDockingStation m_DockingStation = null;
        /// <summary>
        /// Guards m_LatestRecState. The trigger methods take it before the instruction-list lock.
        /// </summary>
        private readonly object m_LockRecObject = new object();
        /// <summary>
        /// Logging switch and level for the body cam, set by System/ActivateLog and forwarded to
        /// the function-key workflow and the docking station.
        /// </summary>
        private bool m_LogActive = false;
        private int m_LogLevel = 0;
        // Transport mode thread operation.
        private readonly ManualResetEvent m_TransportModeReset = new ManualResetEvent(false);
        /// <summary>
        /// Id of the battery transport thread. Shutdown stops that thread when the id is not (-1).
        /// </summary>
        private int m_TransportModeThreadId = (-1);
        /// <summary>
        /// True while the transport loop should keep running. It is cleared by Shutdown, by the
        /// thread on exit, and when an unplug triggers shutdown. BatteryTransportModeOn and the
        /// QR-stopped handler check it before they start another thread.
        /// </summary>
        private bool m_TransportModeOn = false;
        /// <summary>
        /// False during the first transport phase, which waits for the battery reading to enter the
        /// 28 to 30 window. True in the second phase, which waits for the cable to be unplugged.
        /// </summary>
        private bool m_TransportModeBatLevelPhaseDone = false;

        #region Privacy mode
        /// <summary>
        /// Set by PrivacyTriggered and reported by IsPrivacyModeEnabled. While it is true,
        /// ManageRtspLiveStreamAudio mutes RTSP audio whatever the docking state.
        /// </summary>
        private bool m_PrivacyEnabled;

        #endregion

        #region Cleaning cache
        /// <summary>
        /// Signalled by Shutdown to end the cache-cleaning loop. The loop's WaitOne on this event
        /// is also its sleep between runs.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        /// <summary>
        /// Id of the cache-cleaning thread, which is started only when the configuration settings
        /// report no emulator.
        /// </summary>
        private int m_CacheCleanShellThreadId = (-1);
        #endregion

        /// <summary>
        /// Readonly and initialised to false, so IsContinuousRecordingEnabled reports false.
        /// </summary>
        private readonly bool m_ContinuousRecEnabled = false;
        /// <summary>
        /// Set once System/CheckStorageAtBootup arrives. Until then, UpdateStorageScreen does not
        /// raise StorageRemoved for an empty profile list.
        /// </summary>
        private bool m_IsStorageReady = false;
        /// <summary>
        /// USB cable state derived from the battery status in ManageSystemResourcesChanged. It is
        /// null until the first battery report, and null counts as disconnected in the
        /// auto-shutdown and access-point decisions.
        /// </summary>
        private bool? m_UsbCableConnected = null;
        /// <summary>
        /// Network state bundle created in Initialize and handed to
        /// BodyCamHelper.UpdateNetworkScreens on network-related events.
        /// </summary>
        private BodyCamHelper.UpdateNetworkScreensInfo m_NetScreenInfo;
        /// <summary>
        /// True while an upload on clearance is in progress. It keeps RefreshMainDisplayToDefault
        /// from drawing the normal status over the progress line.
        /// </summary>
        private bool m_ClearanceIsUploading = false;
        #endregion

        #region QrCode public information.
        /// <summary>
        /// True while the QR reader was started by StartQrCodePublicInfo rather than for initial
        /// setup. It selects the public-info display text and the stop after a rejected scan.
        /// </summary>
        private bool m_QrCodePublicInfo = false;
        /// <summary>
        /// Calls TimerQrRefreshDisplay after QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC to redraw the
        /// main display. It is created in Initialize and unhooked and cancelled in Shutdown.
        /// </summary>
        private IonTimer m_QrRefreshDisplayTimer = null;
        #endregion

        /// <summary>
        /// Registers each property by name with the base service, then creates the power control
        /// facade and the docking station. The docking station has to exist before
        /// InitializeDatabase runs, because that method loads its stored values into it through
        /// m_DockingStation.
        /// </summary>
        public BodyCamService() : base("bodycamera", true)
        {
            AddPropertyRegInfo("WearerIdRequired");
            AddPropertyRegInfo("WearerIdResetWhenCharging");
            AddPropertyRegInfo("CurrentWearerId");
            AddPropertyRegInfo("CurrentWearerLanguage");
            AddPropertyRegInfo("IsSilentModeSupported");
            AddPropertyRegInfo("IsPrivacyModeSupported");
            AddPropertyRegInfo("IsMuteModeSupported");
            AddPropertyRegInfo("IsDoNotDisturbModeSupported");
            AddPropertyRegInfo("Silent");
            AddPropertyRegInfo("DefaultDisplayLanguage");
            AddPropertyRegInfo("OffloadMinLevel");
            AddPropertyRegInfo("HysteresisLevel");
            AddPropertyRegInfo("TricklingTime");
            AddPropertyRegInfo("ChargeTime");
            AddPropertyRegInfo("OffloadPresent");
            AddPropertyRegInfo("AllowRtspStream");
            AddPropertyRegInfo("AllowPlaybackAndDownload");
            AddPropertyRegInfo("PreventPlaybackOverWireless");
            AddPropertyRegInfo("AllowPrivacyMode");
            AddPropertyRegInfo("IsDocked");
            AddPropertyRegInfo("IsPrivacyModeEnabled");
            AddPropertyRegInfo("AutoAccessPoint");
            AddPropertyRegInfo("UsbType");
            AddPropertyRegInfo("MaxCurrent");
            AddPropertyRegInfo("NowCurrent");
            AddPropertyRegInfo("NowVoltage");
            AddPropertyRegInfo("RecordOnBoot");
            AddPropertyRegInfo("AlwaysRecord");
            AddPropertyRegInfo("DisableShutdown");
            // The two auto-shutdown properties are registered together with the
            // IsAutoShutdownSupported method group, the same check that the AutoShutdownEnabled
            // getter applies.
            AddPropertyRegInfo("AutoShutdownEnabled", IsAutoShutdownSupported);
            AddPropertyRegInfo("AutoShutdownTime", IsAutoShutdownSupported);
            m_PowerControlFacade = PowerControlFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);
            m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast);
        }

        #region Init / Shutdown
        /// <summary>
        /// Creates the configuration store from the embedded BodyCamServiceConfiguration.xml
        /// resource, loads it into m_Configuration and copies the docking-station values into
        /// m_DockingStation. Any exception sets the health check to critical with
        /// InitializeDatabaseError and returns false; the exception itself is not logged.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "BodyCamServiceConfiguration.xml" }, new string[] { "BodyCamServiceConfiguration" }, Resource.ResourceManager);

                // The configuration-backed getters below all read m_Configuration, so they depend
                // on this retrieval having succeeded.
                m_Configuration = Framework.Service.Configuration.Retrieve("BodyCamService", GetType().Name, typeof(BodyCamServiceConfiguration), false);

                m_DockingStation?.InitializeDatabaseValue(m_Configuration);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.InitializeDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the offload minimum and hysteresis levels together, then hands the whole batch to
        /// the base class. A value that is missing from the batch, or that fails to convert, falls
        /// back to the stored setting. If the pair sums to more than 80, each of the two submitted
        /// properties is marked INVALID_VALUE. Example: offload 45 with hysteresis 40 gives 85, so
        /// both are marked; hysteresis 20 alone against a stored offload of 45 gives 65 and passes.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Keeps only the two level properties, matched by exact alternate name. GroupBy
            // followed by Last means a batch that repeats a name is judged by its last entry, and
            // ToDictionary then cannot meet a duplicate key.
            var filterProperties = properties.Where(param => string.Compare(param.AlternateName, "bodycamera.offloadminlevel") == 0 || string.Compare(param.AlternateName, "bodycamera.hysteresislevel") == 0)
                            .GroupBy(x => x.AlternateName)
                            .Select(group => group.Last())
                            .ToDictionary(x => x.AlternateName);
            if (filterProperties.Count > 0)
            {
                int hysteresisLevel = HysteresisLevel;
                int minOffloadLevel = OffloadMinLevel;
                if (filterProperties.TryGetValue("bodycamera.hysteresislevel", out PropertyDescription hysteresisPropertyDescription))
                {
                    try
                    {
                        // A value that Convert cannot turn into an int is ignored here, and the
                        // stored level is used for the check instead.
                        hysteresisLevel = Convert.ToInt32(hysteresisPropertyDescription.Value);
                    }
                    catch
                    {
                    }
                }

                if (filterProperties.TryGetValue("bodycamera.offloadminlevel", out PropertyDescription offloadLevelPropertyDescription))
                {
                    try
                    {
                        minOffloadLevel = Convert.ToInt32(offloadLevelPropertyDescription.Value);
                    }
                    catch
                    {
                    }
                }
                // Only properties actually present in the batch are marked. The stored value used
                // for the other half of the sum is left untouched.
                if ((minOffloadLevel + hysteresisLevel) > 80)
                {
                    if (hysteresisPropertyDescription != null)
                    {
                        hysteresisPropertyDescription.Status = AttributeStatus.INVALID_VALUE;
                    }
                    if (offloadLevelPropertyDescription != null)
                    {
                        offloadLevelPropertyDescription.Status = AttributeStatus.INVALID_VALUE;
                    }
                }
            }
            // A write to CurrentWearerId fires the wearer-id ConfigurationChanged event once, even
            // if several entries carry that name. The event fires before base.SetProperties
            // applies the batch.
            foreach (Framework.Service.PropertyDescription p in properties)
            {
                if (p.Name == "CurrentWearerId")
                {
                    SendWearerIdUpdateEvent();
                    break;
                }
            }
            return base.SetProperties(properties);
        }

        /// <summary>
        /// Brings the service up in dependency order: base service, function-key workflow, default
        /// language, display screens and OLED language, the two worker threads, the auto-shutdown
        /// timer, the shutdown-button state, the magnetometer warning, the cache thread, the
        /// network screen state and the QR refresh timer. If base or workflow setup fails it
        /// returns false without changing health. An exception sets health to critical with
        /// InitializeError, is logged, and returns false. Success sets health to healthy.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                    return false;
                if (!InitializeFunctionKeysWorkflow(true))
                    return false;

                // DefaultWearerLanguage is seeded from the stored display language before any
                // wearer logic runs.
                DefaultWearerLanguage = DefaultDisplayLanguage;

                // The screens must exist before UpdateOledLanguage, which writes their Language.
                m_DisplayScreens = BodyCamDisplayScreens.GetInstance();
                UpdateOledLanguage();

                IThreadManager threadManager = ThreadManager.GetInstance();
                // The event worker and the recording-instruction worker run for the life of the
                // service. Shutdown stops them through their stop flags and thread ids.
                m_ThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessEvents", ProcessNotificationQueued, true);
                m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", ProcessRecordingInstructions, true);
                m_AutoShutdownTimer = new IonTimer("BodyCamServiceAutoShutdownTimer");
                m_AutoShutdownTimer.ExpirationCallback += this.OnAutoShutdownTimerExpired;
                // Applies the stored DisableShutdown value to the power button once at start.
                // Later changes arrive through Configuration/ConfigurationChanged.
                UpdateBtnShutdownDisableState();
                // Raises MagnetometerNotCalibrated only when the system property exists and reads
                // false; a missing property raises no warning. The flag is cleared when a
                // configuration change reports calibration.
                PropertyDescription prop = m_ServiceManager.GetPropertyDescription("system.magnetometer.iscalibrated");
                if (prop != null && Convert.ToBoolean(prop.Value) == false)
                {
                    m_Warning |= BCWarning.MagnetometerNotCalibrated;
                }
                // The cache-cleaning thread is started only when not running on the emulator.
                if (ConfigurationSettings.GetInstance().IsEmulator == false)
                {                   
                    m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread, true);
                }
                // Starts with every link reported down and LTE undefined.
                // BodyCamHelper.UpdateNetworkScreens works from this object on each network event.
                m_NetScreenInfo = new BodyCamHelper.UpdateNetworkScreensInfo(m_ServiceManager, SystemService, m_DisplayScreens, QrCodeHelperInst)
                {
                    EthConnected = false,
                    WifiConnected = false,
                    VpnConnected = false,
                    VpnEnable = false,
                    LteState = BodyCamHelper.LteState.Undefined
                };
                // Created here, but only scheduled by RefreshQrDisplayTimer after a QR scan
                // message.
                m_QrRefreshDisplayTimer = new IonTimer("QR Refresh Main Display");
                m_QrRefreshDisplayTimer.ExpirationCallback += TimerQrRefreshDisplay;
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.InitializeError);
                m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, "BodyCamService initialization error:", e);
                return false;
            }
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// After base post-initialisation, pushes the stored wearer id to the command system
        /// manager. It then checks whether a wearer-id QR scan must start or stop, and reapplies
        /// the OLED language, which may now follow the wearer's language.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            m_CmdSystemManager.SetWearerId(CurrentWearerId);
            UpdateWearerId();
            UpdateOledLanguage();
        }

        /// <summary>
        /// Stops each worker thread whose id is not (-1), giving each up to 1000 ms. It then
        /// disposes and nulls the docking station, display screens and power facade, and detaches
        /// and cancels the QR refresh timer before the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            IThreadManager threadManager = ThreadManager.GetInstance();
            // Stop internal threads
            if (m_CacheCleanShellThreadId != (-1))
            {
                // Setting the event ends the cache loop's WaitOne at once instead of waiting out
                // its period, which can be up to 30 minutes.
                m_CacheCleanShellReset.Set();
                threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
            }
            if (m_TransportModeThreadId != (-1))
            {
                // The transport loop tests the flag and waits on the event, so setting both makes
                // its next test fail and returns its current wait at once.
                m_TransportModeOn = false;
                m_TransportModeReset.Set();
                threadManager.StopThread(m_TransportModeThreadId, 1000);
            }
            if (m_ThreadId != (-1))
            {
                // Takes effect when the worker's current DequeueBlock returns, at most
                // m_ProcessQueueTimeout later.
                m_StopProcessNotificationQueued = true;
                threadManager.StopThread(m_ThreadId, 1000);
                m_ThreadId = (-1);
            }
            OledManager.GetInstance().Dispose();
            if (m_ResumeAlwaysRecordThreadId != (-1))
            {
                // Ends ResumeAlwaysRecord's 500 ms polling.
                m_StopResumeAlwaysRecord = true;
                threadManager.StopThread(m_ResumeAlwaysRecordThreadId, 1000);
                m_ResumeAlwaysRecordThreadId = (-1);
            }
            if (m_RecordingInstructionsThreadId != (-1))
            {
                m_StopProcessRecordingInstructions = true;
                // Set after the stop flag, so a worker blocked on this event wakes up and can read
                // the flag.
                m_RecordingInstructionsResetEvent.Set();
                threadManager.StopThread(m_RecordingInstructionsThreadId, 1000);
                m_RecordingInstructionsThreadId = (-1);
            }

            // Dispose unmanaged or shared resources
            m_DockingStation?.Shutdown();
            // Nulled so that the property setters guarded on the docking station ignore writes
            // after shutdown and IsDocked reports false.
            m_DockingStation = null;
            m_DisplayScreens?.Dispose();
            m_DisplayScreens = null;
            m_PowerControlFacade?.Dispose();
            m_PowerControlFacade = null;
            // With the callback removed, a later expiry no longer calls
            // RefreshMainDisplayToDefault, whose screens were disposed above.
            m_QrRefreshDisplayTimer.ExpirationCallback -= TimerQrRefreshDisplay;
            m_QrRefreshDisplayTimer.CancelTimer();

            base.Shutdown();
        }

        #endregion

        #region Cleaning cache
        /// <summary>
        /// Flushes file data with sync and then drops the kernel page cache by writing 1 to
        /// /proc/sys/vm/drop_caches. The first WaitOne has period 0, so the first run is immediate.
        /// Runs follow at 30, 60, 90 and 120 s. The fifth run sets 1800000 ms, so the next run is
        /// at about 32 minutes and every 30 minutes after that. Errors are logged and the loop
        /// continues until m_CacheCleanShellReset is set.
        /// </summary>
        private void CacheCleanShellThread()
        {
            int cleanPeriode = 0;
            int cleanCount = 0;
            while (!m_CacheCleanShellReset.WaitOne(cleanPeriode))
            {
                try
                {
                    // sync writes dirty pages to storage first, because drop_caches only frees
                    // clean pages.
                    string strResult = LinuxHelper.ExecuteLinuxCommand("sync");
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, "CacheCleanShellThread: Sync done {0}", strResult);
                    System.IO.File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, "CacheCleanShellThread: Clean Cache done.");

                    // cleanCount stops at 5, so the 30-minute period holds for the rest of the
                    // thread's life.
                    if (cleanCount < 4)
                    {
                        cleanCount++;
                        cleanPeriode = 30000;
                        m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", cleanPeriode, cleanCount);
                    }
                    else if (cleanCount == 4)
                    {
                        cleanCount++;
                        cleanPeriode = 1800000;
                        m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, "CacheCleanShellThread: Setting the period at {0} ms", cleanPeriode);
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, "CacheCleanShellThread exception: " + e.ToString());
                }
            }
        }
        #endregion

        #region Public properties / Methods

        /// <summary>
        /// Stored flag saying that a wearer id is needed; technicians can read it and admins can
        /// write it. Setting it reruns UpdateWearerId, which can start or stop the wearer-id QR
        /// scan at once.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.weareridrequired", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = true, ReadAccess = (byte)UserLevel.TECHNICIAN, WriteAccess = (byte)UserLevel.ADMIN)]
        public override bool WearerIdRequired
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["WearerIdRequired"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".weareridrequired", value);
                m_Configuration["WearerIdRequired"] = value;
                UpdateWearerId();
            }
        }

        /// <summary>
        /// Stored flag read by UpdateWearerId. When it is true, docking erases a wearer id that is
        /// set.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.weareridresetwhencharging", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = true, ReadAccess = (byte)UserLevel.TECHNICIAN, WriteAccess = (byte)UserLevel.ADMIN)]
        public override bool WearerIdResetWhenCharging
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["WearerIdResetWhenCharging"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".weareridresetwhencharging", value);
                m_Configuration["WearerIdResetWhenCharging"] = value;
            }
        }

        /// <summary>
        /// Wearer id, at most 24 characters by its MaxSize attribute. The setter validates and
        /// stores the value, forwards it to the command system manager, and writes a user-access
        /// log entry. A blank value is logged as DELETED and resets the wearer language to the
        /// default display language, which also reruns UpdateOledLanguage.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.currentwearerid", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false, ReadAccess = (byte)UserLevel.USER, ReadOnly = false, MaxSize = 24)]
        public override string CurrentWearerId
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerId"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".currentwearerid", value);
                m_Configuration["CurrentWearerId"] = value;
                // When m_CmdSystemManager is null the id is not forwarded here. PostInitialize
                // forwards the stored id again.
                if (m_CmdSystemManager != null)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, "CurrentWearerId setting {0}", value);
                    m_CmdSystemManager.SetWearerId(value);
                }
                if (string.IsNullOrWhiteSpace(value))
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACE_SYSTEM, UserAccessAction.ACCESS_ACTION_ERASE_CREDENTIALS, "DELETED");
                    CurrentWearerLanguage = DefaultDisplayLanguage;
                }
                else
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACE_SYSTEM, UserAccessAction.ACCESS_ACTION_ERASE_CREDENTIALS, value);
                }
            }
        }

        /// <summary>
        /// Wearer language, limited to en or fr. Changing it re-evaluates the OLED language, which
        /// uses this value only while a wearer id is set.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.currentwearerlanguage", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false, ReadAccess = (byte)UserLevel.USER, ReadOnly = false, PossibleValues = "en,fr")]
        public override string CurrentWearerLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerLanguage"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".currentwearerlanguage", value);
                m_Configuration["CurrentWearerLanguage"] = value;
                UpdateOledLanguage();
            }
        }

        /// <summary>
        /// Returns m_LatestRecState under m_LockRecObject, the lock the event worker holds while it
        /// changes the state.
        /// </summary>
        public override BCRecordingState CurrentRecordingState
        {
            get
            {
                lock (m_LockRecObject)
                {
                    return m_LatestRecState;
                }
            }
        }

        /// <summary>
        /// Reports INVALID_STATE once Shutdown has released the docking station.
        /// </summary>
        public DockerState CurrentDockingState
        {
            get { return m_DockingStation?.State ?? DockerState.INVALID_STATE; }
        }

        /// <summary>
        /// Language used when no wearer id is set. The setter validates it against en and fr,
        /// updates the OLED language and copies the value into DefaultWearerLanguage.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.defaultdisplaylanguage", HttpServiceName = "system",
                            ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false,
                            IsRebootRequired = false, ReadAccess = (byte)UserLevel.USER, PossibleValues = "en,fr")]
        public String DefaultDisplayLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["DefaultDisplayLanguage"]);
            }
            set
            {
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration["DefaultDisplayLanguage"] = value;

                UpdateOledLanguage();
                DefaultWearerLanguage = value;
            }
        }

        /// <summary>
        /// Silent mode flag. Unlike most setters here it skips AttributeValidation; it stores the
        /// value and applies it at once through ManageSilentMode.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.silent", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false, ReadAccess = (byte)UserLevel.USER)]
        public override bool Silent
        {
            get => Convert.ToBoolean(m_Configuration["Silent"]);
            set
            {
                m_Configuration["Silent"] = value;
                ManageSilentMode(value);
            }
        }

        /// <summary>
        /// Fixed capability flags reported to clients: silent and privacy modes are supported, mute
        /// and do-not-disturb modes are not.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.issilentmodesupported", ReadAccess = (byte)UserLevel.USER, HttpServiceName = "system",
                           ServiceName = "BodyCamService", IsCodeDefined = true, ReadOnly = true)]
        public override bool IsSilentModeSupported => true;

        [Framework.Property(ComponentAttributeName = "#.isprivacymodesupported", ReadAccess = (byte)UserLevel.USER, HttpServiceName = "system",
                            ServiceName = "BodyCamService", IsCodeDefined = true, ReadOnly = true)]
        public override bool IsPrivacyModeSupported => true;

        [Framework.Property(ComponentAttributeName = "#.ismutemodesupported", ReadAccess = (byte)UserLevel.USER, HttpServiceName = "system",
                            ServiceName = "BodyCamService", IsCodeDefined = true, ReadOnly = true)]
        public override bool IsMuteModeSupported => false;

        [Framework.Property(ComponentAttributeName = "#.isdonotdisturbmodesupported", ReadAccess = (byte)UserLevel.USER, HttpServiceName = "system",
                            ServiceName = "BodyCamService", IsCodeDefined = true, ReadOnly = true)]
        public override bool IsDoNotDisturbModeSupported => false;

        /// <summary>
        /// Offload minimum level, 20 to 50 %, copied to the docking station. SetProperties also
        /// checks it against HysteresisLevel.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.offloadminlevel", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
                                            ReadAccess = (byte)UserLevel.USER, MinValue = 20, MaxValue = 50, MeasuringUnit = "%")]
        public int OffloadMinLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["OffloadMinLevel"]);
            }
            set
            {
                // With no docking station the write is dropped entirely, neither validated nor
                // stored. The setters below that test m_DockingStation behave the same way.
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".offloadminlevel", value);
                    m_Configuration["OffloadMinLevel"] = value;
                    m_DockingStation.OffloadMinLevel = value;
                }
            }
        }

        /// <summary>
        /// Hysteresis level, 10 to 30 %, copied to the docking station's BatteryHysteresisLevel. It
        /// is checked together with OffloadMinLevel in SetProperties.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.hysteresislevel", HttpServiceName = "system", ServiceName = "BodyCamService",
                                            IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER, MinValue = 10, MaxValue = 30, MeasuringUnit = "%")]
        public int HysteresisLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["HysteresisLevel"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".hysteresislevel", value);
                    m_Configuration["HysteresisLevel"] = value;
                    m_DockingStation.BatteryHysteresisLevel = value;
                }
            }
        }

        /// <summary>
        /// Trickling time, 120 to 600 seconds, copied to the docking station.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.tricklingtime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
                                            ReadAccess = (byte)UserLevel.USER, MinValue = 120, MaxValue = 600, MeasuringUnit = "sec")]
        public int TricklingTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["TricklingTime"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".tricklingtime", value);
                    m_Configuration["TricklingTime"] = value;
                    m_DockingStation.TricklingTime = value;
                }
            }
        }

        /// <summary>
        /// Charge time, 600 to 2700 seconds, copied to the docking station.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.chargetime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
                                            ReadAccess = (byte)UserLevel.USER, MinValue = 600, MaxValue = 2700, MeasuringUnit = "sec")]
        public int ChargeTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["ChargeTime"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".chargetime", value);
                    m_Configuration["ChargeTime"] = value;
                    m_DockingStation.ChargeTime = value;
                }
            }
        }

        /// <summary>
        /// Stored flag copied to the docking station's OffloadPresent.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.offloadpresent", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool OffloadPresent
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["OffloadPresent"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".offloadpresent", value);
                    m_Configuration["OffloadPresent"] = value;
                    m_DockingStation.OffloadPresent = value;
                }
            }
        }

        /// <summary>
        /// Read by ManageRtspLiveStreamAudio to mute or unmute RTSP audio while docked. The setter
        /// only stores and copies the value; audio is re-evaluated on the next docking broadcast or
        /// privacy change.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.allowrtspstream", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool AllowRtspStream
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AllowRtspStream"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".allowrtspstream", value);
                    m_Configuration["AllowRtspStream"] = value;
                    m_DockingStation.AllowRtspStream = value;
                }
            }
        }

        /// <summary>
        /// Stored flag copied to the docking station's AllowPlaybackAndDownload.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.allowplaybackanddownload", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool AllowPlaybackAndDownload
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AllowPlaybackAndDownload"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".allowplaybackanddownload", value);
                    m_Configuration["AllowPlaybackAndDownload"] = value;
                    m_DockingStation.AllowPlaybackAndDownload = value;
                }
            }
        }

        /// <summary>
        /// Stored flag copied to the docking station's PreventPlaybackOverWireless.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.preventplaybackoverwireless", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool PreventPlaybackOverWireless
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["PreventPlaybackOverWireless"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".preventplaybackoverwireless", value);
                    m_Configuration["PreventPlaybackOverWireless"] = value;
                    m_DockingStation.PreventPlaybackOverWireless = value;
                }
            }
        }

        [Framework.Property(ComponentAttributeName = "#.allowprivacymode", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.TECHNICIAN)]
        public bool AllowPrivacyMode
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AllowPrivacyMode"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowprivacymode", value);
                m_Configuration["AllowPrivacyMode"] = value;
            }
        }

        /// <summary>
        /// The setter only stores the value. UpdateBtnShutdownDisableState applies it to the power
        /// button at Initialize and when a ConfigurationChanged event names
        /// bodycamera.disableshutdown.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.disableshutdown", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.TECHNICIAN)]
        public bool DisableShutdown
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["DisableShutdown"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".disableshutdown", value);
                m_Configuration["DisableShutdown"] = value;
            }
        }

        /// <summary>
        /// Reflects the last PrivacyTriggered call. It is held in memory, not in configuration.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.isprivacymodeenabled", HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true, IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public override bool IsPrivacyModeEnabled => m_PrivacyEnabled;

        /// <summary>
        /// Reports the docking station's DockerFound flag, and false when there is no docking
        /// station. Wearer-id, RTSP-audio and battery logic all read it.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.isdocked", HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true, IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool IsDocked
        {
            get
            {
                if (m_DockingStation == null)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning, "IsDocked property called but DockingStation is null");
                    return false;
                }
                return m_DockingStation?.DockerFound ?? false;
            }
        }

        /// <summary>
        /// When this is true, each System/ResourcesChanged event re-evaluates the access point
        /// through UpdateAccessPointMode.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.autoaccesspoint", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool AutoAccessPoint
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AutoAccessPoint"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoaccesspoint", value);
                m_Configuration["AutoAccessPoint"] = value;
            }
        }

        /// <summary>
        /// Counts as true only when IsAutoShutdownSupported also returns true.
        /// RefreshAutoShutdownTimer schedules only when this getter is true, so without support the
        /// timer is never scheduled.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.autoshutdownenabled", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER)]
        public bool AutoShutdownEnabled
        {
            get
            {
                return (IsAutoShutdownSupported() && Convert.ToBoolean(m_Configuration["AutoShutdownEnabled"]));
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdownenabled", value);
                m_Configuration["AutoShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Minutes, 5 to 300, before the auto-shutdown timer fires. RefreshAutoShutdownTimer
        /// multiplies the value by 60, so 15 gives 900 seconds.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.autoshutdowntime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.USER, MinValue = 5, MaxValue = 300, MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["AutoShutdownTime"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdowntime", value);
                m_Configuration["AutoShutdownTime"] = value;
            }
        }

        /// <summary>
        /// USB supply details read straight from UsbHelper rather than from configuration. They are
        /// read-only, admin-readable and not public.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.usb.type", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.ADMIN, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public PowerSupplyType UsbType
        {
            get => UsbHelper.SupplyType;
        }

        [Framework.Property(ComponentAttributeName = "#.usb.currentmax", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.ADMIN, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public int MaxCurrent
        {
            get => UsbHelper.MaxCurrent;
        }

        [Framework.Property(ComponentAttributeName = "#.usb.currentnow", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.ADMIN, ReadOnly = true, IsPublic = false, MeasuringUnit = "uV")]
        public int NowCurrent
        {
            get => UsbHelper.NowCurrent;
        }

        [Framework.Property(ComponentAttributeName = "#.usb.voltagenow", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = (byte)UserLevel.ADMIN, ReadOnly = true, IsPublic = false)]
        public int NowVoltage
        {
            get => UsbHelper.NowVoltage;
        }

        /// <summary>
        /// Stored flag. OnPostCpuStart starts boot recording in the recording scenarios when this
        /// flag or the System/RecordOnBoot event flag is true.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.recordonboot", ReadAccess = (byte)UserLevel.TECHNICIAN, HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, WriteAccess = (byte)UserLevel.ADMIN)]
        public Boolean RecordOnBoot
        {
            get => Convert.ToBoolean(m_Configuration["RecordOnBoot"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".recordonboot", value);
                m_Configuration["RecordOnBoot"] = value;
            }
        }

        /// <summary>
        /// While set, ContinuousRecordingTriggered does nothing and an on-demand recording turned
        /// off is switched on again. On the EBODYCAM board it also restarts continuous recording
        /// after privacy ends and after undocking. A ConfigurationChanged event naming it starts or
        /// stops continuous recording there.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.alwaysrecord", ReadAccess = (byte)UserLevel.TECHNICIAN, HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, WriteAccess = (byte)UserLevel.ADMIN)]
        public Boolean AlwaysRecord
        {
            get => Convert.ToBoolean(m_Configuration["AlwaysRecord"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".alwaysrecord", value);
                m_Configuration["AlwaysRecord"] = value;
            }
        }
        /// <summary>
        /// Reads videoinput_1:0.recording.isready from the service manager on each call. A missing
        /// property counts as not ready.
        /// </summary>
        private bool RecorderReady()
        {
            bool rtn = false;
            PropertyDescription prop = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
            if (prop != null)
            {
                rtn = Convert.ToBoolean(prop.Value);
            }
            return rtn;
        }
        /// <summary>
        /// Queues event-recording instructions based on the current state and wakes the instruction
        /// worker. With stop set, a running C or E recording gets a CRecording stop. Otherwise
        /// CRecording queues a CRecording start, ERecording queues an ERecording stop, and any
        /// other state queues an ERecording start followed by an ERecording stop. A snapshot tagged
        /// erecording follows. When the recorder is not ready nothing is queued and
        /// RecorderNotReady is shown.
        /// </summary>
        public override void EventRecordingTriggered(bool stop = false)
        {
            if (RecorderReady())
            {
                bool triggerRecording = true;
                // The locks are taken as m_LockRecObject then m_RecordingInstructions, the same
                // order as in ContinuousRecordingTriggerInternal, so the two methods cannot each
                // hold one lock while waiting for the other.
                lock (m_LockRecObject)
                lock (m_RecordingInstructions)
                {
                if (stop)
                {
                    if (m_LatestRecState == BCRecordingState.CRecording ||
                        m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = false,
                        });
                    }
                }
                else
                {
                    // Wake-up stays false only for a state that is neither None, CRecording nor
                    // ERecording. None and both recording states end up true.
                    triggerRecording = (m_LatestRecState == BCRecordingState.None);
                    if (m_LatestRecState == BCRecordingState.CRecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true,
                        });
                        triggerRecording = true;
                    }
                    else if (m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = false,
                        });
                        triggerRecording = true;
                    }
                    else
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = true,
                        });
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = false,
                        });
                    }
                }
                }
                // On the stop path the event is set even when nothing was queued, for example when
                // the state is None.
                if (triggerRecording)
                {
                    m_RecordingInstructionsResetEvent.Set();
                }
                // The snapshot is requested on every call that finds the recorder ready, whether
                // or not instructions were queued.
                SendRecordSnapshot("erecording", "BCFunctionKey/EventRecording");
            }
            else
            {
                // RefreshMainDisplayToDefault clears RecorderNotReady once it has shown it, so the
                // message appears once per failed attempt unless a higher-ranked warning hides it.
                m_Warning |= BCWarning.RecorderNotReady;
                RefreshDisplayScreenInformation();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
        }

        public override bool IsContinuousRecordingEnabled
        {
            get => m_ContinuousRecEnabled;
        }
        /// <summary>
        /// While AlwaysRecord is set, callers of this method neither start nor stop continuous
        /// recording. Internal paths call ContinuousRecordingTriggerInternal directly.
        /// </summary>
        public override void ContinuousRecordingTriggered(bool stop, bool sendEvent)
        {
            if (!AlwaysRecord)
            {
                ContinuousRecordingTriggerInternal(stop, sendEvent);
            }
        }

        /// <summary>
        /// Queues continuous-recording instructions. A stop adds a CRecording stop when C or E
        /// recording is running; any other request adds a CRecording start, whatever the current
        /// state. Unlike EventRecordingTriggered, it wakes the worker after every ready call. When
        /// sendEvent is set it requests a crecording snapshot even if the recorder was not ready.
        /// </summary>
        private void ContinuousRecordingTriggerInternal(bool stop, bool sendEvent)
        {
            // Looked up on first use. If the service is missing or is not an IMediaRecorder the
            // field stays null, and the lookup is repeated on the next call.
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }
            if (RecorderReady())
            {
                lock (m_LockRecObject)
                lock (m_RecordingInstructions)
                {
                if (stop)
                {
                    if (m_LatestRecState == BCRecordingState.CRecording ||
                        m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = false,
                        });
                    }
                }
                else
                {
                    if (m_LatestRecState == BCRecordingState.None)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true,
                        });
                    }
                    else if (m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true,
                        });
                    }
                    else
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true,
                        });
                    }
                }
                }
                m_RecordingInstructionsResetEvent.Set();
            }
            else
            {
                m_Warning |= BCWarning.RecorderNotReady;
                RefreshDisplayScreenInformation();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }

            if (sendEvent)
            {
                SendRecordSnapshot("crecording", "BCFunctionKey/ContinuousRecording");
            }
        }

        /// <summary>
        /// Captures a still image when a media provider and a snapshot recorder exist and snapshots
        /// are enabled on videoinput_1:0. Burst mode is used only for the BCFunctionKey/Snapshot
        /// topic. Otherwise one JPEG is requested into memory, saved to a file, and sent as a
        /// snapshot event with the GPS position when a GPS manager exists, or with null.
        /// </summary>
        public override void SendRecordSnapshot(string token, string topic)
        {
            if (MediaProvider != null && SnapshotRecorder != null && SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
            {
                if (SnapshotRecorder.IsBurstModeEnabled("videoinput_1:0") &&
                        topic == "BCFunctionKey/Snapshot")
                {
                    StartBurstMode(token, topic);
                }
                else
                {
                    MemoryStream memoryStream = null;
                    memoryStream = new MemoryStream();
                    MediaProvider.RequestJpegToStream("videoinput_1:0", memoryStream);
                    // Rewound to 0 after the provider has written, so the file writer reads the
                    // JPEG from its start.
                    memoryStream.Position = 0;
                    IonLogger.GetInstance().Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, "Snapshot file recording STARTED");
                    SnapshotRecorder.SnapshotRecordToFile("videoinput_1:0", memoryStream, default(DateTime));
                    IGpsManager gpsManager = GpsManager.GetInstance();
                    if (gpsManager != null)
                    {
                        SendSnapshotEvent(memoryStream, gpsManager.GpsPosition, topic, token);
                    }
                    else
                    {
                        SendSnapshotEvent(memoryStream, null, topic, token);
                    }
                }
            }
        }

        /// <summary>
        /// Callback given to BodyCamDockingStation in the constructor. The helper receives the old
        /// state by ref, plus the screens, workflow, LEDs and the refresh, raise-event and
        /// wearer-id callbacks. RTSP audio is re-evaluated afterwards because docking changes which
        /// mute rule applies.
        /// </summary>
        public void FireDockingStationStateBroadcast(DockerState state)
        {
            BodyCamHelper.FireDockingStationStateBroadcast(state, ref m_DockerOldState, m_DisplayScreens,
                                                            FunctionKeysWorkflow, LedManagerInst, RefreshMainDisplayToDefault,
                                                            RaiseEvent, UpdateWearerId);
            ManageRtspLiveStreamAudio();
        }

        /// <summary>
        /// Full redraw. Storage flags are recomputed first, so the main display drawn next reflects
        /// them; then docking state, network screens and GPS status are pushed. m_DockingStation is
        /// dereferenced directly here, so it must exist.
        /// </summary>
        public override void RefreshDisplayScreenInformation()
        {
            UpdateStorageScreen();
            RefreshMainDisplayToDefault();
            BodyCamHelper.RefreshDockingStationStatus(m_DockingStation.State, m_DisplayScreens, FunctionKeysWorkflow, LedManagerInst);
            BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo);
            ForceUpdateGpsStatus();
        }

        /// <summary>
        /// Dispatches a function-key scenario. Snapshot shows a one-shot snapshot warning when
        /// snapshots are enabled. DockingMode steps the docking station to its next mode. The mute
        /// and event-recording scenarios toggle. Reset shows the load-default text, reloads LED
        /// hardware settings and fires a reset request with network true and userdata false.
        /// ApnQrCode toggles the public-info QR reader. Other values do nothing.
        /// </summary>
        public override void OnFKScenario(BCFKScenarios fkScenario)
        {
            if (fkScenario == BCFKScenarios.Snapshot)
            {
                if (SnapshotRecorder != null && SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
                {
                    m_Warning |= BCWarning.Snapshot;
                    RefreshMainDisplayToDefault();
                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                }
            }
            else if (fkScenario == BCFKScenarios.DockingMode)
            {
                m_DockingStation?.SetNextDockerStateMode();
            }
            else if (fkScenario == BCFKScenarios.ToggleMuteAudio)
            {
                ToggleMuteAudio();
            }
            else if (fkScenario == BCFKScenarios.ToggleEventRecording)
            {
                ToggleEventRecording();
            }
            else if (fkScenario == BCFKScenarios.Reset)
            {
                m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("loaddefault"));
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                IonLogger.GetInstance().Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, "Run scenario reset config");
                LedManagerInst.HardwareReloadSettings();
                EventManagerArgs args = new EventManagerArgs("BodyCamService");
                args["network"] = true;
                args["userdata"] = false;
                args["info"] = "Bodycam button scenario";
                EventManager.GetInstance().FireAsync("BodyCamService", "System/ResetConfigurationTriggered", args);
            }
            else if (fkScenario == BCFKScenarios.ApnQrCode)
            {
                // Works as a toggle. A running reader is stopped on user demand, which
                // StopQrCodePublicInfo ignores during initial setup; a new reader starts only
                // while nothing is recording.
                if (QrCodeHelperInst.QrCodeReaderStarted)
                {
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
                else
                {
                    if (CurrentRecordingState == BCRecordingState.None)
                    {
                        StartQrCodePublicInfo();
                    }
                }
            }
        }
        /// <summary>
        /// Returns false when there is no docking station, and otherwise the docking station's
        /// result.
        /// </summary>
        public override bool ForceOffload()
        {
            return m_DockingStation?.ForceOffload() ?? false;
        }

        /// <summary>
        /// Starts transport mode when the battery facade is available, the mode is not already on,
        /// and the battery is charging or at 95 % or more. For example, 96 % on battery starts it,
        /// while 80 % and not charging does not. A null battery status changes nothing.
        /// </summary>
        public override void BatteryTransportModeOn()
        {
            IBatteryFacade batteryFacade = SystemService?.GetBatteryFacade();
            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Info, $"BatteryTransportModeOn triggered: is charging: {batteryFacade?.GetBatteryStatus()?.isCharging ?? false}, transport on: {m_TransportModeOn}");

            if (batteryFacade != null && !m_TransportModeOn)
            {
                BatteryStatus batteryStatus = batteryFacade.GetBatteryStatus();

                if (batteryStatus != null)
                {
                    // Meet one of the criteria to trigger transport mode:
                    // the battery level is over 95% or the body cam is being charged.
                    if (batteryStatus.isCharging || batteryStatus.batteryPct >= 95)
                    {
                        StartTransportMode();
                    }
                }
            }
        }
        /// <summary>
        /// Marks transport mode on, restarts the level phase and clears m_TransportModeReset before
        /// starting BatteryTransportThread on a pool thread. A ManualResetEvent stays signalled
        /// once set, so without this reset a new loop would leave on its first wait.
        /// BatteryTransportModeOn and the QR-stopped handler check m_TransportModeOn before calling
        /// this; OnPostCpuStart does not.
        /// </summary>
        private void StartTransportMode()
        {
            // Start the battery charger handler
            m_TransportModeOn = true;
            m_TransportModeBatLevelPhaseDone = false;
            m_TransportModeReset.Reset();
            IThreadManager threadManager = ThreadManager.GetInstance();
            m_TransportModeThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BatteryTransport", BatteryTransportThread, true);
        }

        /// <summary>
        /// Stores the privacy state and fires BodyCamera/OnPrivacyMode with enabled. It then sets
        /// the LEDs (status LED 2 intensity 25 when on, 100 when off), the Privacy warning and the
        /// main screen. Leaving privacy on the EBODYCAM board with AlwaysRecord restarts continuous
        /// recording. RTSP audio is re-evaluated last, so privacy mutes it.
        /// </summary>
        public override void PrivacyTriggered(bool enable)
        {
            m_PrivacyEnabled = enable;

            EventManagerArgs args = new EventManagerArgs("BodyCamService");
            args["enabled"] = m_PrivacyEnabled;
            EventManager.GetInstance().Fire("BodyCamService", "BodyCamera/OnPrivacyMode", args);

            if (!m_PrivacyEnabled)
            {
                LedManagerInst.SetPrivacyMode(false);
                LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, 100);
                if (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM && AlwaysRecord)
                {
                    ContinuousRecordingTriggerInternal(false, true);
                }
                m_Warning &= ~BCWarning.Privacy;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
            else
            {
                LedManagerInst.SetPrivacyMode(true);
                LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, 25);
                m_Warning |= BCWarning.Privacy;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
            ManageRtspLiveStreamAudio();
        }

        /// <summary>
        /// Announces the transport discharge state on System/TransportDischargeMode with a single
        /// enable argument.
        /// </summary>
        private void FireDischargeEvent(bool on)
        {
            var args = new EventManagerArgs("BodyCamService");
            args.Args.Add("enable", on);
            EventManager.GetInstance().Fire(args.Source, "System/TransportDischargeMode", args);
        }

        /// <summary>
        /// Runs transport mode in two phases. First it discharges when the battery is above 30, or
        /// charges at 30 or below, until a reading falls in 28 to 30. It then switches to the ready
        /// charging mode, shows the disconnect warning and waits for the cable to be pulled, which
        /// shuts the device down. Example: from 80 it discharges and a reading of 30 ends phase
        /// one; from 20 it charges until 28. An exception is logged, and m_TransportModeOn is
        /// cleared on every exit.
        /// </summary>
        public void BatteryTransportThread()
        {
            try
            {
                IBatteryFacade batteryFacade = SystemService?.GetBatteryFacade();
                // A missing facade or status reads as 0, which takes the charging branch.
                uint batteryPct = batteryFacade?.GetBatteryStatus()?.batteryPct ?? 0;
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                    "Entering Transport Mode, battery level {0}%", batteryPct);

                if (batteryPct > 30)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                        "Transport Mode Discharging");
                    // Passive low power Mode
                    batteryFacade.SetChargingMode(true, true);
                    FireDischargeEvent(on: true);
                    LedManagerInst.SetTransportDischargeMode(true);
                    m_Warning |= BCWarning.TransportDischarge;
                    // Only one of the three transport warnings is kept set.
                    // RefreshMainDisplayToDefault ranks discharge above charge, and charge above
                    // disconnect.
                    m_Warning &= ~(BCWarning.TransportCharge | BCWarning.TransportDisconnect);
                }
                else
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                        "Transport Mode Charging");
                    batteryFacade.SetChargingMode(false, false);
                    LedManagerInst.SetTransportChargeMode(true);
                    m_Warning |= BCWarning.TransportCharge;
                    m_Warning &= ~(BCWarning.TransportDischarge | BCWarning.TransportDisconnect);
                }
                // The display timeout is set to -1 before the main screen is redrawn, the same
                // value used while a clearance upload shows its progress.
                m_DisplayScreens.DisplayTimeout = -1;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;

                // Polls every 250 ms. Shutdown sets both the flag and the event, so the wait
                // returns at once and the test fails.
                while (m_TransportModeOn && !m_TransportModeReset.WaitOne(250))
                {
                    BatteryStatus batteryStatus = batteryFacade?.GetBatteryStatus();
                    if (!m_TransportModeBatLevelPhaseDone)
                    {
                        batteryPct = (uint)(batteryStatus?.batteryPct ?? 0);
                        // The window is inclusive: readings of 28, 29 and 30 end phase one. Any
                        // other reading keeps the current charging mode.
                        if (batteryPct >= 28 && batteryPct <= 30)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                                "Entering Transport Mode, battery level ok ({0}%)", batteryPct);
                            FireDischargeEvent(on: false);
                            LedManagerInst.SetTransportReady(true);
                            LedManagerInst.SetTransportChargeMode(false);
                            LedManagerInst.SetTransportDischargeMode(false);
                            m_TransportModeBatLevelPhaseDone = true;
                            batteryFacade.SetChargingMode(true, false);
                            m_Warning &= ~BCWarning.TransportCharge;
                            m_Warning &= ~BCWarning.TransportDischarge;
                            m_Warning |= BCWarning.TransportDisconnect;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            // Waits 5 seconds after entering phase two before the unplug check
                            // begins.
                            Thread.Sleep(5000);
                        }
                    }
                    else if (batteryStatus != null && !batteryStatus.isPlugged)
                    {
                        m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                            "Entering Transport Mode, Disconnected shutting down");
                        // Cleared before the shutdown call, so the loop ends at its next test if
                        // Reboot returns.
                        m_TransportModeOn = false;
                        SystemReboot.Reboot(shutdown: true, RebootInfo.UNKNOWN);
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Warning,
                    "BatteryTransportThread exception: {0}", e.ToString());
            }
            m_TransportModeOn = false;
        }

        #endregion

        #region IEventSubscribers

        /// <summary>
        /// The "*" entry sends topics to ProcessEvents and so to the queue worker.
        /// System/BoardStarted and System/NetworkActiveInterfaceChanged have branches in that
        /// worker as well as their direct handlers here. System/BoardStarted is registered with two
        /// handlers, OnCpuStart and OnPostCpuStart.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new System.Collections.Generic.List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
                new EventSubscriberAttribute("System/DockingDetection", OnDockingStationStateChange),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", NetworkActiveInterfaceChange),
                new EventSubscriberAttribute("System/CheckStorageAtBootup", OnStorageReady),
                new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance),
                new EventSubscriberAttribute("System/FirmwareUpgradeResumed", OnFirmwareUpgradeResumed)
            }.GetEnumerator();
        }

        /// <summary>
        /// Stops the reader with a success reason unless ApplyQRCodeInProgress says a QR
        /// configuration is being applied.
        /// </summary>
        public void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
            // Ensure that the barcode reader is stopped when security is ready.

            if (!ApplyQRCodeInProgress)
            {
                QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
            }
        }

        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after board start. It starts the initial-setup QR reader when setup is needed,
        /// starts the function-key workflow, and starts the docking station with the RTSP server.
        /// It then either starts the normal handlers or, for EBODYCAM with product
        /// BODYCAM_BODYCAM_2 and setup already done, starts transport mode. If that product still
        /// needs setup, transport mode starts later, when the QR reader stops.
        /// </summary>
        protected override void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            base.OnPostCpuStart(sender, topicName, e);

            if (InitialSetupNeeded)
            {
                QrCodeHelperInst.StartQrCodeReader(wearerIdConfig: false);
            }

            // Start the Function Key workflow
            FunctionKeysWorkflow.Start();

            // Start the docking station
            m_DockingStation?.Initialize(RtspServerInst);

            // Everything is ready we start other handlers
            if (m_BoardType != (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM || m_ProductId != BoardInfoProductId.BODYCAM_BODYCAM_2)
            {
                // This branch is taken by every board and product pair except EBODYCAM with
                // BODYCAM_BODYCAM_2. It applies silent mode, enables on-demand recording, handles
                // record-on-boot and starts always-on recording.
                ManageSilentMode(Silent);
                BodyCamHelper.EnableOnDemandRecording(m_ServiceManager);
                if (m_RecordOnBootup || RecordOnBoot)
                {
                    // Only scenarios that are FKRecordingScenario instances start boot recording;
                    // other scenario ids are skipped.
                    FunctionKeysWorkflow.GetScenarioIds.ForEach(x =>
                    {
                        if (FunctionKeysWorkflow.GetScenario(x) is FKRecordingScenario recordingScenario)
                        {
                            recordingScenario.StartRecordingOnBootup();
                        }
                    });
                }

                if (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM && AlwaysRecord)
                {
                    ContinuousRecordingTriggerInternal(false, true);
                }
            }
            else if (!InitialSetupNeeded)
            {
                // Start Transport mode for xp10, to charge the battery as fast as possible
                StartTransportMode();
            }
        }

        /// <summary>
        /// Sets DockerFound from the stationState argument. For the board type compared below,
        /// except the excluded product id, docking only switches to the Ethernet screen and returns
        /// before the always-record logic. On EBODYCAM with AlwaysRecord, docking stops the resume
        /// thread, and undocking starts one that restarts continuous recording once the recorder is
        /// ready.
        /// </summary>
        [EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
        {
            bool stationFound = Convert.ToBoolean((e as EventManagerArgs).Args["stationState"]);

            if (m_DockingStation != null)
            {
                m_DockingStation.DockerFound = stationFound;

                // XP10/XP10HD and professional bodycam don't have USB port
                if (stationFound && m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EALIEN && m_ProductId != BoardInfoProductId.CLOUDBOOK_MOBILE)
                {
                    m_DisplayScreens.ActivateEthernetScreen();
                    return;
                }

                if (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM && AlwaysRecord)
                {
                    IThreadManager threadManager = ThreadManager.GetInstance();
                    // IsDocked reads the DockerFound value set just above.
                    if (IsDocked)
                    {
                        m_StopResumeAlwaysRecord = true;
                        threadManager.StopThread(m_ResumeAlwaysRecordThreadId, 1000);
                        m_ResumeAlwaysRecordThreadId = (-1);
                    }
                    else
                    {
                        m_StopResumeAlwaysRecord = false;
                        m_ResumeAlwaysRecordThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceResumeAlwaysRecord", ResumeAlwaysRecord, true);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the module is bodycam, compared without case. enable and level are cast
        /// directly, so arguments of another type throw from this handler.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (e as EventManagerArgs);

            if (string.Compare(args["module"] as string, "bodycam", ignoreCase: true) == 0)
            {
                m_LogActive = (bool)args["enable"];
                m_LogLevel = (int)args["level"];

                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Info, $"BodyCamService: Log Active set to {m_LogActive} at level {m_LogLevel}.");

                FunctionKeysWorkflow.OnActivateLog(m_LogActive, m_LogLevel);
                m_DockingStation?.OnActivateLog(m_LogActive);
            }
        }

        /// <summary>
        /// Passes the new active interface name to the docking station. The same topic also
        /// refreshes the network screens in the queue worker.
        /// </summary>
        [EventSubscriber("System/NetworkActiveInterfaceChanged")]
        public void NetworkActiveInterfaceChange(object sender, string topicName, EventArgs e)
        {
            string activeInterface = (string)((EventManagerArgs)e)["activeInterface"];
            if (m_DockingStation != null)
            {
                m_DockingStation.ActiveInterface = activeInterface;
            }
        }

        /// <summary>
        /// While enabled with a positive total, sets the display timeout to -1 and shows progress
        /// such as "Upload: 3/10 ". Otherwise it restores the default timeout and clears the detail
        /// line. m_ClearanceIsUploading also keeps RefreshMainDisplayToDefault from overwriting the
        /// progress line. Missing or wrongly typed arguments throw into the catch and are logged.
        /// </summary>
        [EventSubscriber("System/UploadingOnClearance")]
        public void OnUploadingOnClearance(object sender, string topicName, EventArgs e)
        {
            try
            {
                var args = (EventManagerArgs)e;

                m_ClearanceIsUploading = (bool)args["enabled"];
                int currentEvidence = (int)args["currentevidence"];
                int totalEvidence = (int)args["totalevidence"];

                if (m_ClearanceIsUploading && totalEvidence > 0)
                {
                    m_DisplayScreens.DisplayTimeout = -1;
                    m_DisplayScreens.RefreshMainDetail($"Upload: {currentEvidence}/{totalEvidence} ");
                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                }
                else
                {
                    m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                    m_DisplayScreens.RefreshMainDetail("");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Draws a Firm.Update... screen directly on OledManager with a 60 s display-on timeout,
        /// bypassing m_DisplayScreens and the warning logic.
        /// </summary>
        [EventSubscriber("System/FirmwareUpgradeResumed")]
        public void OnFirmwareUpgradeResumed(object sender, string topicName, EventArgs e)
        {
            try
            {
                DisplayScreen screen = new DisplayScreen(true);
                DisplayTextItem textItem = new DisplayTextItem("Firm.Update...");
                screen.Add(0, 1, textItem);
                OledManager.GetInstance().DisplayOnTimeout = 60 * 1000;
                OledManager.GetInstance().Screen = screen;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Decides whether RTSP audio is muted. Privacy mutes it. Otherwise it is unmuted when
        /// undocked, or when docked with AllowRtspStream, and muted when docked without it. The two
        /// inner conditions exclude each other and together cover every case, so exactly one call
        /// is made.
        /// </summary>
        private void ManageRtspLiveStreamAudio()
        {
            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug,
                $"ManageRtspLiveStreamAudio: IsPrivacyModeEnabled={IsPrivacyModeEnabled}, IsDocked={IsDocked}, AllowRtspStream={AllowRtspStream}");
            if (IsPrivacyModeEnabled)
            {
                MuteRtspAudio(mute: true);
            }
            else
            {
                if (!IsDocked || (IsDocked && AllowRtspStream))
                {
                    MuteRtspAudio(mute: false);
                }
                if (IsDocked && !AllowRtspStream)
                {
                    MuteRtspAudio(mute: true);
                }
            }
        }

        /// <summary>
        /// Thread body of the instruction worker. The stop flag is passed as a lambda so a later
        /// change by Shutdown is visible, and m_LatestRecState is passed by ref so the helper
        /// updates this field directly.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            BodyCamHelper.ProcessRecordingInstructions(() => m_StopProcessRecordingInstructions, m_RecordingInstructionsResetEvent,
                                                        m_RecordingInstructions, m_MediaRecorder, ref m_LatestRecState,
                                                        RefreshMainDisplayToDefault, m_DisplayScreens, m_ServiceManager);
        }

        /// <summary>
        /// Polls RecorderReady every 500 ms until the recorder is ready or a stop is requested,
        /// then requests continuous recording with a snapshot event.
        /// </summary>
        private void ResumeAlwaysRecord()
        {
            while (!m_StopResumeAlwaysRecord && !RecorderReady())
            {
                Thread.Sleep(500);
            }
            ContinuousRecordingTriggerInternal(false, true);
        }

        /// <summary>
        /// Schedules shutdown after AutoShutdownTime minutes when auto-shutdown is enabled, the
        /// time is positive, no firmware upgrade is running, no counted stream sink is registered,
        /// and USB is not known to be connected. Any other case cancels the timer. Example: enabled
        /// at 20 minutes, no streams and on battery gives 1200 s; registering one RTP sink makes
        /// m_RegistredStream 1, and the next call cancels.
        /// </summary>
        private void RefreshAutoShutdownTimer()
        {
            if (AutoShutdownEnabled && (AutoShutdownTime > 0) && !m_FirmwareUpgradeStarted && m_RegistredStream < 1)
            {
                // A null cable state, before the first battery report, is treated like a
                // disconnected cable.
                if (!m_UsbCableConnected.HasValue || m_UsbCableConnected.Value == false)
                {
                    m_AutoShutdownTimer.ScheduleTaskInSeconds(AutoShutdownTime * 60);
                    return;
                }
            }
            m_AutoShutdownTimer.CancelTimer();
        }

        /// <summary>
        /// Shuts the device down (first argument true, the shutdown flag) with the
        /// AUTO_SHUTDOWN_TIMEOUT reason.
        /// </summary>
        private void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            Ion.Framework.SystemReboot.Reboot(true, Framework.RebootInfo.AUTO_SHUTDOWN_TIMEOUT);
        }

        /// <summary>
        /// Subscriber for every topic. It only enqueues, so publishers do not wait for the handling
        /// in the worker. Arguments that are not EventManagerArgs become null, and the worker skips
        /// them.
        /// </summary>
        void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            m_EventQueue.Enqueue((e as EventManagerArgs));
        }

        /// <summary>
        /// Worker loop that handles queued events one at a time by topic name until Shutdown sets
        /// the stop flag. Each branch updates the warnings, display, LEDs, recording state or
        /// timers for its topic, and topics without a branch are dropped. An exception from one
        /// event is logged and the loop goes on to the next, so a malformed argument does not end
        /// the worker.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    EventManagerArgs args = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                    if (args == null)
                    {
                        continue;
                    }
                    // Board start applies the stored mute setting to the LEDs and arms or cancels
                    // the auto-shutdown timer.
                    if (args.TopicName == "System/BoardStarted")
                    {
                        UpdateMuteAudioMode();
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "BCFunctionKey/StateChange")
                    {
                        if (FunctionKeysWorkflow != null)
                        {
                            // A function-key press ends an identify pattern and restores the
                            // default display timeout before the workflow evaluates the keys.
                            if (m_IdentifyHaptics != null)
                            {
                                m_IdentifyHaptics.Stop();
                                m_IdentifyHaptics = null;
                                m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            }
                            FunctionKeysWorkflow.Evaluate();
                        }
                    }
                    else if (args.TopicName == "VideoInput/RecordingStateChanged")
                    {

                        lock (m_LockRecObject)
                        {
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"VideoInput_RecordingStateChanged 1: {args["state"]} - m_LatestRecState: {m_LatestRecState}");

                            // Any state other than "on" counts as off. "on" only promotes None to
                            // CRecording; an existing CRecording or ERecording value is kept.
                            if (Convert.ToString(args["state"]) == "on")
                            {
                                LedManagerInst.StartRecording();
                                if (m_LatestRecState == BCRecordingState.None)
                                {
                                    m_LatestRecState = BCRecordingState.CRecording;
                                }
                            }
                            else
                            {
                                LedManagerInst.StopRecording();
                                m_LatestRecState = BCRecordingState.None;
                                // UpdateWearerId runs once the state is None, so a wearer id that
                                // is required but missing can start its QR scan now that recording
                                // has stopped.
                                UpdateWearerId();
                            }
                            // Wakes the instruction worker after every state change, while the
                            // lock is still held.
                            m_RecordingInstructionsResetEvent.Set();
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"VideoInput_RecordingStateChanged 2: {args["state"]} - m_LatestRecState: {m_LatestRecState}");

                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                        }
                        // Recording stops a running QR reader with the Recording reason.
                        if (QrCodeHelperInst.QrCodeReaderStarted && m_LatestRecState != BCRecordingState.None)
                        {
                            QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Recording);
                        }
                    }
                    else if (args.TopicName == "Recorder/OnDemandRecording")
                    {
                        lock (m_LockRecObject)
                        {
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Recorder_OnDemandRecording: {args["state"]} - m_LatestRecState: {m_LatestRecState} - client: {args["client"]}");

                            if (Convert.ToString(args["state"]) == "on")
                            {
                                if (Convert.ToString(args["client"]) != "127.0.0.1" && m_LatestRecState == BCRecordingState.ERecording)
                                {
                                    m_LatestRecState = BCRecordingState.CRecording;
                                    RefreshMainDisplayToDefault();
                                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                }
                            }
                            else
                            {
                                // While AlwaysRecord is set, an "off" request is answered by
                                // firing Recorder/OnDemandRecording again with state on and the
                                // same inputs and client. States other than on and off are
                                // ignored.
                                if (AlwaysRecord && Convert.ToString(args["state"]) == "off")
                                {
                                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Info, "Event Recorder_OnDemandRecording required to stop while \"AlwaysRecording\" is enabled. Re-set state to ON.");
                                    EventManagerArgs evntArgs = new EventManagerArgs((string)args.Args["inputs"]);
                                    evntArgs.Source = (string)args.Args["inputs"];
                                    evntArgs["inputs"] = args.Args["inputs"];
                                    evntArgs["state"] = "on";
                                    evntArgs["client"] = args.Args["client"];
                                    EventManager.GetInstance().Fire("Recorder", "Recorder/OnDemandRecording", evntArgs);
                                }
                            }
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Recorder_OnDemandRecording 2: {args["state"]} - m_LatestRecState: {m_LatestRecState}");
                        }
                        // Unlike the recording-state branch, this one goes through
                        // StopQrCodePublicInfo, which does nothing during initial setup.
                        if (QrCodeHelperInst.QrCodeReaderStarted && m_LatestRecState != BCRecordingState.None)
                        {
                            StopQrCodePublicInfo(QrCodeStopReason.Recording);
                        }
                    }
                    // Decodes XML event data
                    else if (args.TopicName == "System/ResourcesChanged")
                    {
                        // Only the XML payload is parsed here. The access-point check runs on
                        // every resources event while AutoAccessPoint is set.
                        if (args["infoxml"] != null)
                        {
                            ManageSystemResourcesChanged(args["infoxml"] as XElement);
                        }
                        if (AutoAccessPoint)
                        {
                            UpdateAccessPointMode();
                        }
                    }
                    else if (args.TopicName == "System/Shutdown")
                    {
                        // Keeps the screen on for 60 s with the Shutdown warning, which ranks
                        // first in the warning chain.
                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
                        m_DisplayScreens.DisplayTimeout = 60 * 1000;
                        m_Warning |= BCWarning.Shutdown;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                    }
                    else if (args.TopicName == "System/MicroCBooted")
                    {
                        // Assigns the current screen to itself so its setter runs again, then
                        // refreshes the LEDs.
                        m_DisplayScreens.CurrentScreen = m_DisplayScreens.CurrentScreen;
                        LedManagerInst.Refresh();
                    }
                    else if (args.TopicName == "System/RebootTriggered")
                    {
                        // The info text is parsed into RebootInfo without regard to case; an
                        // unknown name throws, and the loop's catch drops the event. A shutdown
                        // for LOW_BATTERY sets ShutdownLowBattery, any other shutdown sets
                        // Shutdown, and a reboot sets Reboot.
                        bool shutdownTh = Convert.ToBoolean(args["shutdown"]);
                        RebootInfo infoTh = (Ion.Framework.RebootInfo)Enum.Parse(typeof(Ion.Framework.RebootInfo), Convert.ToString(args["info"]), true);
                        if (shutdownTh && infoTh == RebootInfo.LOW_BATTERY)
                            m_Warning |= BCWarning.ShutdownLowBattery;
                        else if (shutdownTh)
                            m_Warning |= BCWarning.Shutdown;
                        else
                            m_Warning |= BCWarning.Reboot;
                        m_DisplayScreens.DisplayTimeout = 60 * 1000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                    }
                    else if (args.TopicName == "System/FirmwareUpgradeStarted")
                    {
                        // Keeps the display on for 10 minutes. m_FirmwareUpgradeStarted makes the
                        // following RefreshAutoShutdownTimer cancel the timer while the upgrade
                        // runs.
                        m_DisplayScreens.DisplayTimeout = 10 * 60 * 1000;
                        m_Warning |= BCWarning.FirmwareUpdate;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                        m_FirmwareUpgradeStarted = true;
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "System/FirmwareUpgradeFailed")
                    {
                        // FirmwareUpdateFailed is one-shot: RefreshMainDisplayToDefault clears it
                        // after showing it. Clearing m_FirmwareUpgradeStarted lets the
                        // auto-shutdown timer be scheduled again.
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                        m_Warning &= ~BCWarning.FirmwareUpdate;
                        m_Warning |= BCWarning.FirmwareUpdateFailed;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                        m_FirmwareUpgradeStarted = false;
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "System/ResetConfigurationInitiated")
                    {
                        m_DisplayScreens.DisplayTimeout = 60 * 1000;
                        m_Warning |= BCWarning.ResetConfiguration;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStarted")
                    {
                        // Starting the reader clears any old scan message, keeps the display on
                        // for 10 minutes and puts the LEDs into QR mode.
                        m_QRCodeScanError = null;
                        m_DisplayScreens.DisplayTimeout = 10 * 60 * 1000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                        LedManager.GetInstance().QRCodeMode(true);
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, "Event: BodyCam/QrCodeReaderStarted");
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStopped")
                    {
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                        LedManager.GetInstance().QRCodeMode(false);
                        // Leaving QR mode re-evaluates the wearer id, which can start the reader
                        // again if the id is still required and missing.
                        UpdateWearerId();
                        // Start transport mode after QR Code scan done.
                        if (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM && m_ProductId == BoardInfoProductId.BODYCAM_BODYCAM_2 && !m_TransportModeOn)
                        {
                            // For this board and product pair, transport mode starts once scanning
                            // ends, unless it is already running.
                            StartTransportMode();
                        }
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, "Event: BodyCam/QrCodeReaderStopped");
                    }
                    else if (args.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        // Clears the previous scan message before ManageScannedQRCode sets a new
                        // one.
                        m_QRCodeScanError = null;
                        bool active = Convert.ToBoolean(args["isValid"]);
                        AltetixQrCodeConfiguration qrCodeConfig = (AltetixQrCodeConfiguration)args["config"];

                        // Silent mode is lifted for the length of scan handling so that haptic
                        // feedback is felt. It is restored at the end.
                        bool silentModeActive = Silent; // Save previous silent mode and disable Silent Mode temporarily to ensure feedback
                        if (silentModeActive)
                        {
                            ManageSilentMode(false);
                        }

                        // Which types are accepted depends on setup state. During initial setup
                        // only an initial-config code is accepted; afterwards only wearer-id or
                        // network-config codes are. Example: a network-config code scanned during
                        // initial setup is rejected.
                        bool isScanAcceptable = (InitialSetupNeeded && (qrCodeConfig.QrCodeType == QrCodeType.AltetixInitialConfig)) ||
                                                (!InitialSetupNeeded && (qrCodeConfig.QrCodeType == QrCodeType.AltetixWearerIdConfig)) ||
                                                (!InitialSetupNeeded && (qrCodeConfig.QrCodeType == QrCodeType.AltetixNetworkConfig));

                        if (!IsQrCodeConfigAltetix(qrCodeConfig)) // If config doesn't have an Altetix object, do not accept.
                        {
                            isScanAcceptable = false;
                        }

                        m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Debug, $"QrCodeConfigScanned IsValid: {active} / QrCodeAcceptable: {isScanAcceptable} / Type: {qrCodeConfig.QrCodeType}");

                        // The scan message is worked out from the validity flag and codes whether
                        // or not the scan is accepted.
                        ManageScannedQRCode(active, Convert.ToString(qrCodeConfig.ErrorCode), Convert.ToString(qrCodeConfig.InfoCode));
                        if (active && isScanAcceptable)
                        {
                            // If the QR Scan timer is not running and if the QR Code is a wearer id: Stop the QR scan.
                            if (QrCodeHelperInst.QrCodeScanTimer is null && qrCodeConfig.QrCodeType == QrCodeType.AltetixWearerIdConfig)
                            {
                                // Check if this is the end of wearer id operation
                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                                StopQrCodePublicInfo(QrCodeStopReason.Sucess);
                            }

                            // Apply the configuration.
                            ApplyAltetixQrCodeConfiguration(qrCodeConfig);
                            // A second success pattern plays after applying, so a wearer-id scan
                            // that also stopped public-info mode gives two.
                            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);

                            // During initial setup, the reader is stopped after a success only for
                            // the single OEM id checked here. For other OEM ids it keeps running.
                            if (!InitialSetupNeeded || Framework.BoardInfoWrapper.GetOemId() == BoardInfoOemId.BODYCAM_29A7)
                            {
                                QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
                            }
                        }
                        else // In case of apply issue or qr code not aceptable for this implementation.
                        {
                            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                            // A rejected code applies non-silent behaviour without changing the
                            // stored Silent setting. The later restore call turns silent mode on
                            // again when it was on before the scan.
                            ManageSilentMode(false);

                            // After a rejected scan in public-info mode, the reader stops only
                            // when a wearer id is not required. Otherwise scanning goes on for a
                            // valid wearer id.
                            if (m_QrCodePublicInfo && !WearerIdRequired)
                            {
                                StopQrCodePublicInfo(QrCodeStopReason.Sucess);
                            }
                        }

                        if (silentModeActive)
                        {
                            ManageSilentMode(true);
                        }
                    }
                    else if (args.TopicName == "System/RecordOnBoot")
                    {
                        // Latched for OnPostCpuStart; this branch does not start recording itself.
                        m_RecordOnBootup = Convert.ToBoolean(args["active"]);
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Event: {args.TopicName} ( active:{m_RecordOnBootup} )");
                    }
                    else if (args.TopicName == "Recorder/StorageStateChanged")
                    {
                        bool isFull = false;
                        // Only events that carry a full argument change the warning. A haptic
                        // plays on each full report, but the screen redraws only when the flags
                        // actually changed.
                        if (args["full"] != null)
                        {
                            isFull = Convert.ToBoolean(args["full"]);
                            BCWarning oldWarning = m_Warning;
                            if (isFull)
                            {
                                m_Warning |= BCWarning.ArchiveFull;

                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                            }
                            else
                            {
                                m_Warning &= ~BCWarning.ArchiveFull;
                            }
                            if (oldWarning != m_Warning)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            }
                        }
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Event: {args.TopicName} ( full:{isFull} )");
                    }
                    else if (args.TopicName == "System/DriveListChanged")
                    {
                        //DriveListChanged, Action:added Type:Physical Removable Device:/dev/md123 Label:Storage Path:/mnt/exstorage_sd Writable:Yes
                        if (args["action"] != null)
                        {
                            string action = Convert.ToString(args["action"]);
                            bool change = false;
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Event: {args.TopicName} ( {action} )");
                            // removed sets StorageRemoved and redraws only the first time. ready
                            // clears all four storage flags and redraws if any of them was set.
                            // added clears them with no redraw and no haptic.
                            if (action == "removed")
                            {
                                if (!m_Warning.HasFlag(BCWarning.StorageRemoved))
                                {
                                    m_Warning |= BCWarning.StorageRemoved;
                                    change = true;
                                }
                            }
                            else if (action == "ready")
                            {
                                // unfull when storage returns
                                if (m_Warning.HasFlag(BCWarning.StorageFull) ||
                                    m_Warning.HasFlag(BCWarning.StorageRemoved) ||
                                    m_Warning.HasFlag(BCWarning.ArchiveFull) ||
                                    m_Warning.HasFlag(BCWarning.UnformattedStorage))
                                {
                                    m_Warning &= ~BCWarning.UnformattedStorage;
                                    m_Warning &= ~BCWarning.StorageRemoved;
                                    m_Warning &= ~BCWarning.StorageFull;
                                    m_Warning &= ~BCWarning.ArchiveFull;
                                    change = true;
                                }
                            }
                            else if (action == "added")
                            // Next ready event will remove the warning. During MD rebuild, ready event is not come. so we need to delete warning here.
                            {
                                m_Warning &= ~BCWarning.UnformattedStorage;
                                m_Warning &= ~BCWarning.StorageRemoved;
                                m_Warning &= ~BCWarning.StorageFull;
                                m_Warning &= ~BCWarning.ArchiveFull;
                                change = false;
                            }

                            if (change)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                            }
                        }
                    }
                    else if (args.TopicName == "System/GpsStatusChanged")
                    {
                        if (args["status"] != null)
                        {
                            // The status is parsed without regard to case, and only Active counts
                            // as connected. An unknown name throws into the loop's catch.
                            bool bConnect = ((GpsStatus)Enum.Parse(typeof(GpsStatus), (string)args["status"], true)) == GpsStatus.Active;

                            if (bConnect)
                            {
                                m_DisplayScreens.RefreshGPSStatus(true);
                            }
                            else
                            {
                                m_DisplayScreens.RefreshGPSStatus(false);
                            }

                            m_GpsConnected = bConnect;
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Event: {args.TopicName} ( status:{args["status"]} )");
                        }
                    }
                    else if (args.TopicName == "System/NetworkConnectionStatusChanged")
                    {
                        // The three network topics share the same refresh, built from the stored
                        // m_NetScreenInfo.
                        BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (args.TopicName == "System/NetworkActiveInterfaceChanged")
                    {
                        BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (args.TopicName == "System/IpChange")
                    {
                        BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (args.TopicName == "System/Identify")
                    {
                        if (args["state"] != null)
                        {
                            // The duration defaults to 30 seconds, and the display timeout becomes
                            // duration × 1000 ms, so 45 gives 45000. A new "on" stops any earlier
                            // identify pattern before starting another.
                            int duration = 30;
                            if (args["duration"] != null)
                            {
                                duration = Convert.ToInt32(args["duration"]);
                            }
                            if (Convert.ToString(args["state"]) == "on")
                            {
                                m_IdentifyHaptics?.Stop();
                                m_IdentifyHaptics = HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Identify);
                                m_DisplayScreens.DisplayTimeout = duration * 1000;
                                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            }
                            else
                            {
                                if (m_IdentifyHaptics != null)
                                {
                                    m_IdentifyHaptics.Stop();
                                    m_IdentifyHaptics = null;
                                }
                                m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            }
                        }
                    }
                    else if (args.TopicName == "Configuration/ConfigurationChanged")
                    {
                        // Each changed attribute is matched by exact name, and several can be
                        // handled from one event.
                        System.Collections.Generic.List<ConfigurationChangedInfo> changedList =
                                                        (args["ChangedList"] as System.Collections.Generic.List<ConfigurationChangedInfo>);
                        if (changedList != null)
                        {
                            foreach (ConfigurationChangedInfo info in changedList)
                            {
                                if (info.AttributeName.CompareTo("system.magnetometer.iscalibrated") == 0)
                                {
                                    PropertyDescription attributeProp = m_ServiceManager.GetPropertyDescription("system.magnetometer.iscalibrated");
                                    // The magnetometer warning is cleared, with a short vibration
                                    // and a redraw, only when the property now reads true.
                                    if (attributeProp != null && Convert.ToBoolean(attributeProp.Value) == true)
                                    {
                                        m_Warning &= ~BCWarning.MagnetometerNotCalibrated;
                                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Short); // Vibrate
                                        RefreshMainDisplayToDefault();
                                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                    }
                                }
                                else if (info.AttributeName.CompareTo("system.cellular.type") == 0)
                                {
                                    BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo);
                                }
                                else if (info.AttributeName.CompareTo("bodycamera.currentwearerid") == 0)
                                {
                                    UpdateWearerId();
                                }
                                else if (info.AttributeName.CompareTo(MUTE_AUDIO_PROPERTY_NAME) == 0)
                                {
                                    UpdateMuteAudioMode();
                                }
                                else if (info.AttributeName.CompareTo("bodycamera.autoshutdownenabled") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (info.AttributeName.CompareTo("bodycamera.autoshutdowntime") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (info.AttributeName.CompareTo("bodycamera.disableshutdown") == 0)
                                {
                                    UpdateBtnShutdownDisableState();
                                }
                                else if (info.AttributeName.CompareTo("bodycamera.alwaysrecord") == 0 && m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EBODYCAM)
                                {
                                    // Passes !AlwaysRecord as the stop argument: enabling starts
                                    // continuous recording, and disabling queues a stop. This
                                    // happens only on EBODYCAM.
                                    ContinuousRecordingTriggerInternal(!AlwaysRecord, true);
                                }
                            }
                        }
                    }
                    else if (args.TopicName == "Web/ServerReady")
                    {
                        // A ready web server triggers a full redraw of storage, docking, network
                        // and GPS state.
                        RefreshDisplayScreenInformation();
                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                    }
                    else if (args.TopicName == "StreamManager/RegisterSink" || args.TopicName == "StreamManager/UnregisterSink")
                    {
                        string streamId = args["Id"] as string;
                        // Only sinks whose ids start with Rtp, MediaBufferCallback or
                        // MediaFileWriter are counted; registering adds one and unregistering
                        // subtracts one. Example: two RTP sinks registered give 2, and after one
                        // is unregistered the count is 1 and auto-shutdown stays cancelled.
                        if (streamId != null && (streamId.StartsWith("Rtp") || streamId.StartsWith("MediaBufferCallback") || streamId.StartsWith("MediaFileWriter")))
                        {
                            m_RegistredStream += ((args.TopicName == "StreamManager/RegisterSink") ? 1 : -1);
                            RefreshAutoShutdownTimer();
                        }
                    }
                    else if (args.TopicName == "InputPin/StateChange")
                    {
                        // Input pin changes re-evaluate the auto-shutdown timer.
                        RefreshAutoShutdownTimer();
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, "ProcessNotificationQueued exception {0}", e);
                }
            }
        }

        /// <summary>
        /// Applies the recorder's mute property to the LEDs. A missing property counts as not
        /// muted.
        /// </summary>
        private void UpdateMuteAudioMode()
        {
            bool muteAudio = false;

            PropertyDescription muteAudioPropDesc = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            if (muteAudioPropDesc != null)
            {
                muteAudio = Convert.ToBoolean(muteAudioPropDesc.Value);
            }

            LedManagerInst.SetMuteAudioMode(muteAudio);
        }

        /// <summary>
        /// Flips the mute property by writing its negated value to the recorder service and saving
        /// it; nothing happens when the property is missing. UpdateMuteAudioMode runs when a later
        /// ConfigurationChanged event names MUTE_AUDIO_PROPERTY_NAME.
        /// </summary>
        private void ToggleMuteAudio()
        {
            PropertyDescription muteAudioPropDesc = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }
            if (muteAudioPropDesc != null)
            {
                bool muteAudio = Convert.ToBoolean(muteAudioPropDesc.Value);

                PropertyDescription newProp = new PropertyDescription(new PropertyName(muteAudioPropDesc.Name, muteAudioPropDesc.AlternateName), !muteAudio);

                ((IService)m_MediaRecorder).SetProperty(newProp);
                ((IService)m_MediaRecorder).SaveProperties();
            }
        }

        /// <summary>
        /// Turns the first interface's access point on when USB is disconnected or not yet known,
        /// and off when it is connected. For the board and OEM pair checked below, a USB_FLOAT
        /// supply also turns it on. The property is written and saved only when it differs from the
        /// current value.
        /// </summary>
        private void UpdateAccessPointMode()
        {
            PropertyDescription ap = m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");
            if (ap != null)
            {
                bool apCurrent = Convert.ToBoolean(ap.Value);
                bool apNeeded = false;

                if (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EALIEN && m_OemId == BoardInfoOemId.BODYCAM_UVE_MOBILE)
                {
                    if (!m_UsbCableConnected.HasValue || m_UsbCableConnected.Value == false || UsbHelper.SupplyType == PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT)
                    {
                        apNeeded = true;
                    }
                }
                else
                {
                    if (!m_UsbCableConnected.HasValue || m_UsbCableConnected.Value == false)
                    {
                        apNeeded = true;
                    }
                }

                if (apCurrent != apNeeded)
                {
                    PropertyDescription newProp = new PropertyDescription(new PropertyName(ap.Name, ap.AlternateName), apNeeded);
                    this.SystemService.SetProperties(new System.Collections.Generic.List<PropertyDescription> { newProp });
                    this.SystemService.SaveProperties();
                }
            }
        }

        /// <summary>
        /// A state whose numeric value is not 0 is passed as stop=true. A zero state asks
        /// EventRecordingTriggered to start.
        /// </summary>
        private void ToggleEventRecording()
        {
            bool enable = ((uint)m_LatestRecState != 0);
            EventRecordingTriggered(enable);
        }

        /// <summary>
        /// Derives storage warnings from the storage profile list. An empty list raises
        /// StorageRemoved only after System/CheckStorageAtBootup. Otherwise StorageRemoved is
        /// cleared, and UnformattedStorage and StorageFull follow whether any profile is
        /// unformatted (volume name Unformatted, any case) or full. When both apply, the full
        /// status is written last and stays on screen. When neither applies, the percentage shown
        /// comes from ManageSystemResourcesChanged.
        /// </summary>
        private void UpdateStorageScreen()
        {
            System.Collections.Generic.List<StorageProfileInfo> profileListBcs = StorageManager.GetInstance().StorageProfileList();
            if (profileListBcs.Count == 0)
            { // No Storage
                if (m_IsStorageReady)
                {
                    m_Warning |= BCWarning.StorageRemoved;

                    m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                }
            }
            else
            {
                m_Warning &= ~BCWarning.StorageRemoved;

                bool unformatted = false;
                bool isFull = false;
                profileListBcs.ForEach(x =>
                {
                    if (string.Compare(x.VolumeName, "Unformatted", ignoreCase: true) == 0)
                    {
                        unformatted = true;
                    }
                    if (x.IsFull)
                    {
                        isFull = true;
                    }
                });
                if (unformatted)
                {
                    m_DisplayScreens.RefreshStorageStatus(true, false, true, 0);
                    m_Warning |= BCWarning.UnformattedStorage;
                }
                else
                {
                    m_Warning &= ~BCWarning.UnformattedStorage;
                }
                if (isFull)
                {
                    m_DisplayScreens.RefreshStorageStatus(true, true, false, 0);
                    m_Warning |= BCWarning.StorageFull;
                }
                else
                {
                    m_Warning &= ~BCWarning.StorageFull;
                }
            }
        }

        /// <summary>
        /// Turns a scan result into a localized message in m_QRCodeScanError. For invalid results
        /// each error name maps to a message: the four wearer-related errors share one, other
        /// values get a generic one, and an empty error code gives no message. Valid results give a
        /// message only for ApnFound and NoWifi. A message redraws the main screen and schedules
        /// the QR refresh timer. Names are parsed with Enum.Parse, so an unrecognised name throws
        /// to the caller.
        /// </summary>
        private void ManageScannedQRCode(bool isValid, string errorCode, string infoCode)
        {
            if (isValid == false)
            {
                if (!string.IsNullOrEmpty(errorCode))
                {
                    QrCodeErrors error = (QrCodeErrors)Enum.Parse(typeof(QrCodeErrors), errorCode);
                    switch (error)
                    {
                        case QrCodeErrors.InvalidAdminPassword:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidadminpassword");
                            break;
                        case QrCodeErrors.InvalidCloudProvider:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidcloud");
                            break;
                        case QrCodeErrors.InvalidLanguage:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidlanguage");
                            break;
                        case QrCodeErrors.InvalidOemId:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidoemid");
                            break;
                        case QrCodeErrors.InvalidSilentMode:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidsilentmode");
                            break;
                        case QrCodeErrors.InvalidWifiSsidAndPasskey:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifi");
                            break;
                        case QrCodeErrors.InvalidAddApn:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidaddnetwork");
                            break;
                        case QrCodeErrors.MalformedQrCode:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidqrcode");
                            break;
                        case QrCodeErrors.SaveParamsFailed:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsaveparams");
                            break;
                        case QrCodeErrors.SetParamsFailed:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsetparams");
                            break;
                        case QrCodeErrors.UnknownParam:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknownparams");
                            break;
                        case QrCodeErrors.InvalidWearerIdRequired:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                            break;
                        case QrCodeErrors.InvalidWearerIdResetWhenCharging:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                            break;
                        case QrCodeErrors.InvalidCurrentWearerId:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                            break;
                        case QrCodeErrors.InvalidWearerLanguage:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                            break;

                        default:
                            m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknown");
                            break;
                    }
                }
            }
            else
            {
                QrCodeInfos info = (QrCodeInfos)Enum.Parse(typeof(QrCodeInfos), infoCode);
                switch (info)
                {
                    case QrCodeInfos.ApnFound:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrapnfound");
                        break;
                    case QrCodeInfos.NoWifi:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrnoWifi");
                        break;
                        // No default to avoid warning for unused enumerated values since other are used elsewhere.
                }
            }
            if (m_QRCodeScanError != null)
            {
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                RefreshQrDisplayTimer();
            }
        }

        /// <summary>
        /// Reads the memory, battery and storage resource entries from the XML. The battery status
        /// drives the screen, the docking-station level, the battery LEDs, the USB cable state and
        /// the auto-shutdown timer, and can trigger a reboot on high memory use while plugged.
        /// Storage usage is shown only while no storage warning is active.
        /// </summary>
        private void ManageSystemResourcesChanged(XElement root)
        {
            string memoryPercentage = root.Elements("resource")
                                    .FirstOrDefault(x => x.Attribute("name").Value == "memory")?
                                    .Attribute("current")?.Value;
            // Memory use defaults to 0 when it is missing or not an integer, and 0 never meets the
            // memory-reboot thresholds.
            int percentageValue = 0;
            if (!string.IsNullOrWhiteSpace(memoryPercentage))
            {
                int.TryParse(memoryPercentage, out percentageValue);
            }
            XElement battery = root.Elements("resource")
                                    .FirstOrDefault(x => x.Attribute("name").Value == "battery");
            if (battery != null)
            {
                double batteryLevel = Convert.ToDouble(battery.Attribute("level").Value);
                string batteryStatus = Convert.ToString(battery.Attribute("status").Value);
                bool pluggedOrCharging = false;

                m_DisplayScreens.RefreshBatteryStatus(batteryStatus, batteryLevel);

                if (m_DockingStation != null)
                {
                    m_DockingStation.CurrentLevel = batteryLevel;
                    m_DockingStation.BatteryLevelAvailable = true;
                }

                try
                {
                    switch (batteryStatus)
                    {
                        case "Charging":
                        case "Plugged":
                            {
                                // The full-battery LED state is shown from 99 upward.
                                LedManagerInst.BatteryStatus(true, batteryLevel >= 99 ? true : false);
                                pluggedOrCharging = true;

                                bool isUveMobile = (m_BoardType == (BoardInfoBoardType)BodyCamBoardInfo.EALIEN) && (m_OemId == BoardInfoOemId.BODYCAM_UVE_MOBILE);
                                // Reboots when the battery is above 95 and memory is above 85, or,
                                // for the board and OEM pair checked here, when memory is at 95 or
                                // more. Example: battery 97 with memory 90 reboots other boards
                                // but not that pair.
                                if ((batteryLevel > 95) && ((!isUveMobile && (percentageValue > 85)) || (percentageValue >= 95)))
                                {
                                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Critical, $"BodyCamService Memory too low ({percentageValue}%), rebooting");
                                    Ion.Framework.SystemReboot.Reboot(false, Framework.RebootInfo.UNKNOWN);
                                    break;
                                }
                                break;
                            }
                        case "Discharging":
                            {
                                LedManagerInst.BatteryStatus(false, false);
                                // On battery power the device still counts as plugged while it is
                                // docked.
                                pluggedOrCharging = IsDocked;
                                break;
                            }
                        default:
                            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Warning, $"BodyCamService ignoring unsupported battery status '{batteryStatus}'.");
                            break;
                    }
                }
                catch (Exception exBatEvnt)
                {
                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, "ManageSystemResourcesChanged Exception ", exBatEvnt);
                }

                // Stores the cable state on the first report or on a change, and re-evaluates
                // auto-shutdown then.
                if (!m_UsbCableConnected.HasValue || m_UsbCableConnected != pluggedOrCharging)
                {
                    m_UsbCableConnected = pluggedOrCharging;
                    RefreshAutoShutdownTimer();
                }
            }
            if (!m_Warning.HasFlag(BCWarning.StorageFull) && !m_Warning.HasFlag(BCWarning.StorageRemoved) && !m_Warning.HasFlag(BCWarning.UnformattedStorage))
            {
                XElement storage = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "storage");
                if (storage != null && storage.Attribute("totalphysic") != null)
                {
                    // totalphysic is split on ';' with empty parts removed. At least four parts
                    // are required, and parts 1 and 2 are read as available and total MB. Example:
                    // 8000 available out of 32000 gives (32000 − 8000) / 32000 × 100 = 75 %.
                    string[] storageInfo = storage.Attribute("totalphysic").Value.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (storageInfo.Length > 3)
                    {
                        double availableSizeMb = Convert.ToDouble(storageInfo[1]);
                        double totalSizeMb = Convert.ToDouble(storageInfo[2]);
                        // A zero total marks the storage as removed and returns before the
                        // division.
                        if (totalSizeMb == 0)
                        {
                            m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                            m_Warning |= BCWarning.StorageRemoved;
                            return;
                        }
                        double usedPercentage = Math.Round((totalSizeMb - availableSizeMb) / totalSizeMb * 100);
                        m_DisplayScreens.RefreshStorageStatus(true, false, false, (int)usedPercentage);
                    }
                }
            }
        }

        /// <summary>
        /// Applies DisableShutdown to the power button through the power facade, and logs an error
        /// when the facade is missing or refuses the change.
        /// </summary>
        private void UpdateBtnShutdownDisableState()
        {
            if (m_PowerControlFacade != null)
            {
                if (m_PowerControlFacade.SetShutdownDisable(DisableShutdown) == false)
                {
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, "BodyCamService::UpdateBtnShutdownDisableState - Error changing the state of the Shutdown functionality");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.Error, "BodyCamService::UpdateBtnShutdownDisableState - Failed to get reference to the PowerControl.");
            }
        }

        /// <summary>
        /// Marks storage as checked at boot, so a later empty profile list counts as removed
        /// storage.
        /// </summary>
        [EventSubscriber("System/CheckStorageAtBootup")]
        private void OnStorageReady(object sender, string topicName, EventArgs e)
        {
            m_IsStorageReady = true;
        }

        /// <summary>
        /// Applies a silent state to the command manager, the LEDs, the haptics (disabled while
        /// silent) and the display, and fires BCSilentMode/StateChange with on or off. It does not
        /// store the Silent setting, so callers can lift silent mode for a while and restore it.
        /// </summary>
        private void ManageSilentMode(bool active)
        {
            m_CmdSystemManager?.SetSilentMode(active);
            LedManager.GetInstance().SetSilentMode(active);
            HapticFacade?.SetDisable(active);

            m_DisplayScreens.RefreshSilentModeStatus(active);
            EventManagerArgs args1 = new EventManagerArgs("bcservice");
            args1["state"] = active == true ? "on" : "off";
            EventManager.GetInstance().Fire("bcservice", "BCSilentMode/StateChange", args1);
        }

        /// <summary>
        /// Timer callback that redraws the main display.
        /// </summary>
        private void TimerQrRefreshDisplay(object context, TimerEventArgs args)
        {
            RefreshMainDisplayToDefault();
        }

        /// <summary>
        /// Schedules that redraw QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC seconds from now.
        /// </summary>
        public void RefreshQrDisplayTimer()
        {
            m_QrRefreshDisplayTimer.ScheduleTaskInSeconds(QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC);
        }

        /// <summary>
        /// Starts the reader in public-info mode, passing the inverse of WearerIdRequired as
        /// wearerIdConfig.
        /// </summary>
        private void StartQrCodePublicInfo()
        {
            m_QrCodePublicInfo = true;
            QrCodeHelperInst.StartQrCodeReader(wearerIdConfig: !WearerIdRequired);
        }

        /// <summary>
        /// Does nothing during initial setup, so the setup reader keeps running. Otherwise it
        /// leaves public-info mode and stops the reader with the given reason.
        /// </summary>
        private void StopQrCodePublicInfo(QrCodeStopReason reason)
        {
            if (!InitialSetupNeeded)
            {
                m_QrCodePublicInfo = false;
                QrCodeHelperInst.StopQrCodeReader(reason);
            }
        }

        #region Language Set

        /// <summary>
        /// Uses the wearer language while a wearer id is set and the default display language
        /// otherwise. m_DisplayScreens must already exist.
        /// </summary>
        private void UpdateOledLanguage()
        {
            if (string.IsNullOrWhiteSpace(CurrentWearerId))
            {
                m_DisplayScreens.Language = DefaultDisplayLanguage;
            }
            else
            {
                m_DisplayScreens.Language = CurrentWearerLanguage;
            }
            m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Info, "UpdateOledLanguage: The OLED Language is set to {0}", m_DisplayScreens.Language.ToString());
        }

        #endregion

        /// <summary>
        /// Draws the main screen from the recording state and warnings. In normal mode (no QR
        /// reader, no upload, no scan message), no warnings shows the recording status, and
        /// otherwise one warning chosen by the order of the chain below. In QR or upload mode a
        /// scan message wins, then Shutdown, FirmwareUpdate or ResetConfiguration, then the
        /// public-info or initial-setup text.
        /// </summary>
        private void RefreshMainDisplayToDefault()
        {
            if (!QrCodeHelperInst.QrCodeReaderStarted && !m_ClearanceIsUploading && string.IsNullOrEmpty(m_QRCodeScanError))
            {
                // The recording status is redrawn only when no warning is set; with a warning, the
                // warning line is the only update.
                if ((uint)m_Warning == 0)
                {
                    lock (m_LockRecObject)
                    {
                        m_DisplayScreens.RefreshWarningStatus(null);
                        if (m_LatestRecState == BCRecordingState.CRecording)
                        {
                            m_DisplayScreens.RefreshRecordingStatus(true, false);
                        }
                        else if (m_LatestRecState == BCRecordingState.ERecording)
                        {
                            m_DisplayScreens.RefreshRecordingStatus(true, true);
                        }
                        else
                        {
                            m_DisplayScreens.RefreshRecordingStatus(false, false);
                        }
                    }
                }
                else
                {
                    // This check stands apart from the chain, so when a chained flag is also set,
                    // its text overwrites this one.
                    if (m_Warning.HasFlag(BCWarning.ShutdownLowBattery))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdownlowbat"));
                    }

                    if (m_Warning.HasFlag(BCWarning.Shutdown))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.Privacy))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("privacy"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.TransportDischarge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdischarge"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.TransportCharge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportcharge"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.TransportDisconnect))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdisconnect"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.QrWifiConnecting))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("qrconnectingwifi"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.FirmwareUpdate))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.ResetConfiguration))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.StorageFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.ArchiveFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.StorageRemoved))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("enostorage"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.UnformattedStorage))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragenotinit"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.Reboot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("reboot"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.FirmwareUpdateFailed))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdatefailed"));
                        // FirmwareUpdateFailed, Snapshot and RecorderNotReady are cleared once
                        // shown, so the next refresh falls through to the next flag. Example: with
                        // Snapshot and MagnetometerNotCalibrated set, the snapshot text comes
                        // first and the magnetometer text on the following refresh.
                        m_Warning &= ~BCWarning.FirmwareUpdateFailed;
                    }
                    else if (m_Warning.HasFlag(BCWarning.Snapshot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("snapshot"));
                        m_Warning &= ~BCWarning.Snapshot;
                    }
                    else if (m_Warning.HasFlag(BCWarning.MagnetometerNotCalibrated))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("uncalibratedMagnetometer"));
                    }
                    else if (m_Warning.HasFlag(BCWarning.RecorderNotReady))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("recordernotready"));
                        m_Warning &= ~BCWarning.RecorderNotReady;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(m_QRCodeScanError))
                {
                    m_DisplayScreens.RefreshMainDetail(m_QRCodeScanError); // qrcodereadererror
                }
                else
                {
                    if (m_Warning.HasFlag(BCWarning.Shutdown) ||
                        m_Warning.HasFlag(BCWarning.ResetConfiguration) ||
                        m_Warning.HasFlag(BCWarning.FirmwareUpdate))
                    {
                        if (m_Warning.HasFlag(BCWarning.Shutdown))
                        {
                            m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                        }
                        else if (m_Warning.HasFlag(BCWarning.FirmwareUpdate))
                        {
                            m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                        }
                        else if (m_Warning.HasFlag(BCWarning.ResetConfiguration))
                        {
                            m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                        }
                    }
                    else // if this part of the code is executed we are in a QR Code mode
                    {
                        if (m_QrCodePublicInfo)
                        {
                            m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qruseronlystarted")); // qrcodereaderpublicinfostarted
                        }
                        else if (InitialSetupNeeded)
                        {
                            m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qrinitialstarted")); // qrcodereaderstarted
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the wearer-id QR scan in line with docking, the settings and recording. When
        /// docked, it erases a set wearer id if WearerIdResetWhenCharging is on, saving and
        /// announcing the change, and stops any running reader. When undocked, a required but
        /// missing id starts the public-info reader if none is running and nothing is recording. A
        /// running reader stops once an id is set or an id is no longer required.
        /// </summary>
        private void UpdateWearerId()
        {
            if (IsDocked) // When Docked
            {
                // Erase Wearer Id
                if (WearerIdResetWhenCharging && !string.IsNullOrWhiteSpace(CurrentWearerId))
                {
                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Erasing Wearer ID!");
                    // Going through the property setter also writes the erase to the access log
                    // and resets the wearer language.
                    CurrentWearerId = string.Empty;
                    SaveProperties();
                    SendWearerIdUpdateEvent();
                }
                // Stop QR Scan for wearerid if is running.
                if (QrCodeHelperInst.QrCodeReaderStarted)
                {
                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug, $"Stopping the Wearer ID QR scan!");
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
            }
            else // When not docked
            {
                if (WearerIdRequired && string.IsNullOrWhiteSpace(CurrentWearerId)) // Start QR Scan for wearerid if not running and caming is stopped.
                {
                    if (!QrCodeHelperInst.QrCodeReaderStarted && CurrentRecordingState == BCRecordingState.None)
                    {
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug,
                            $"Starting Weared ID scan mode !!! WearerIdRequired={WearerIdRequired}. QRCodeStarted={QrCodeHelperInst.QrCodeReaderStarted}. . CurrentWearerId Empty? {string.IsNullOrWhiteSpace(CurrentWearerId)}");
                        StartQrCodePublicInfo();
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Error, "UpdateWearerId The PublicInfoQrMode is already running.");
                    }
                }
                else if (QrCodeHelperInst.QrCodeReaderStarted && (!string.IsNullOrWhiteSpace(CurrentWearerId)))
                {
                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug,
                            $"Wearer ID was Set with the IonApi, stopping the Wearer ID scan QR mode");
                    // Stop Qr Scan if is running and wearerid is available.
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
                else if (QrCodeHelperInst.QrCodeReaderStarted && (!WearerIdRequired))
                {
                    m_Logger.Log(TraceModule.TRACE_WEB_DEBUG, TraceLevel.Debug,
                            $"Wearer ID was No longer Required, stopping the Wearer ID scan QR mode");
                    // Stop Qr Scan if is running and wearerid is not required (disabled).
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
            }
        }

        /// <summary>
        /// Fires Configuration/ConfigurationChanged with a single CurrentWearerId entry whose
        /// attribute name is ComponentName followed by .currentwearerid.
        /// </summary>
        private void SendWearerIdUpdateEvent()
        {
            System.Collections.Generic.List<ConfigurationChangedInfo> changesInfo =
                            new System.Collections.Generic.List<ConfigurationChangedInfo>();

            ConfigurationChangedInfo changedInfo = new ConfigurationChangedInfo()
            {
                Instance = this,
                PropInfo = this.GetType().GetProperty("CurrentWearerId"),
                AttributeName = this.ComponentName + ".currentwearerid",
                PropertyName = "CurrentWearerId"
            };
            changesInfo.Add(changedInfo);

            Ion.Framework.EventManagerArgs eventManagerArgs2 = new EventManagerArgs(m_ComponentName);
            eventManagerArgs2["ChangedList"] = changesInfo;
            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventManagerArgs2);
        }

        /// <summary>
        /// Replays the last GPS state from m_GpsConnected to the screen.
        /// </summary>
        private void ForceUpdateGpsStatus()
        {
            m_DisplayScreens.RefreshGPSStatus(m_GpsConnected);
        }

        #region Data transfer related

        /// <summary>
        /// Registers class implementing IDataTransferStatus interface to receive updates from the docking
        /// station on data transfer status and progress. This method is thread-safe.
        /// </summary>
        /// <returns>
        /// The client's unique identifier.
        /// </returns>
        public string Register(IDataTransferStatus client)
        {
            // Forwards to the docking station's watcher interface, so it needs the docking
            // station. After Shutdown has nulled m_DockingStation, the call throws a
            // NullReferenceException.
            return ((IDataTransferWatcher)m_DockingStation).Register(client);
        }

        /// <summary>
        /// Unregisters the class implementing the IDataTransferStatus interface instance associated with
        /// this Id.
        /// </summary>
        /// <param name="id">
        /// An identifier to the client to remove (returned by Register method).
        /// </param>
        public void Unregister(string id)
        {
            ((IDataTransferWatcher)m_DockingStation).Unregister(id);
        }
        #endregion
    }
}
