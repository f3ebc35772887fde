/*
 * Runs the body-camera service. It exposes stored settings as registered properties and turns
 * function-key, recorder and system events into recording instructions, LED, haptic and OLED
 * updates. It also runs battery transport mode, auto shutdown, page-cache cleaning and wearer-id
 * QR scanning. ProcessEvents queues events from every topic, and one worker started in Initialize
 * handles them in order; a second worker hands queued recording instructions to BodyCamHelper.
 * InitializeDatabase must run before any property is read, Initialize creates the managers most
 * handlers use, and PostInitialize applies the stored wearer id and language to them. Shutdown
 * wakes and stops each worker before disposing the display and QR helper.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Core.Data;
using Ion.Services.Core.Haptics;
using Ion.Services.Core.Oled;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using BoardInfo = Ion.Framework.BoardInfoWrapper;
using Ion.Framework.Utils;

namespace Ion.Services.Core
{
    /// <summary>
    /// The class is the service, an event subscriber and a data-transfer watcher.
    /// GetEventSubscribers gives the event manager its handlers, and the watcher calls are passed
    /// on to the docking station.
    /// </summary>
    [DisplayName("Body Camera Service")]
    [Description("Body Camera Service")]
    [ServiceIdentifier("BodyCamService")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCamService", "Body Camera", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class BodyCamService : BaseService, IBodyCamService, IEventSubscribers, IDataTransfertWatcher
    {
        #region Private fields

        /// <summary>
        /// Holds the event arguments that ProcessEvents receives from the wildcard subscription
        /// until the notification worker takes them out. This queue is the only route by which a
        /// topic reaches the switch in ProcessNotificationQueued.
        /// </summary>
        private readonly Ion.Framework.Helpers.SampleBlockingQueue<EventManagerArgs> m_EventQueue = new Ion.Framework.Helpers.SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// Used as MaxSize in the CurrentWearerId property attribute.
        /// </summary>
        private const int WEARERID_MAXLENGTH = 24;
        private FunctionKeysWorkflow m_FunctionKeysWorkflow;
        /// <summary>
        /// Set only by Shutdown. The notification loop tests it between dequeues, so it ends once
        /// the current event is handled and, at most, one 250 ms dequeue timeout has passed.
        /// </summary>
        private bool m_StopProcessNotificationQueued;
        private BodyCamDisplayScreens m_DisplayScreens;
        private LedManager m_LedManager;
        private Haptics.HapticsManager m_HapticsManager;
        /// <summary>
        /// Handle of the identify haptics pattern started by a System/Identify "on" event. It is
        /// kept so that a later identify event or any function-key change can stop it, and it is
        /// null when no pattern is running.
        /// </summary>
        private IHapticsActionInstance m_IdentifyHaptics;
        private readonly QrCodeHelper m_QrCodeHelper;
        /// <summary>
        /// Message produced by the last QR scan. While it is non-empty, RefreshMainDisplayToDefault
        /// shows it in the main area instead of warnings or recording status. A QR reader start or
        /// a new scan sets it back to null.
        /// </summary>
        private string m_QRCodeScanError;
        /// <summary>
        /// Set from the System/RecordOnBoot event. OnPostCpuStart ORs it with the stored
        /// RecordOnBoot setting, so either one can start the boot-time recording scenarios.
        /// </summary>
        private bool m_RecordOnBootup;
        /// <summary>
        /// Last GPS state seen in System/GpsStatusChanged. ForceUpdateGpsStatus replays it to the
        /// display when every screen is redrawn.
        /// </summary>
        private bool m_GpsConnected;
        /// <summary>
        /// Bit set of pending warnings shared by all handlers. A handler sets or clears flags and
        /// then calls RefreshMainDisplayToDefault, which picks what to show and clears the one-shot
        /// flags it has shown.
        /// </summary>
        private BCWarning m_Warning;
        /// <summary>
        /// These three services are looked up from the service manager on first use. Each stays
        /// null until a method needs it and the lookup succeeds, and every use repeats the lookup
        /// while it is still null.
        /// </summary>
        private IMediaRecorder m_MediaRecorder;
        private IMediaProvider m_MediaProvider;
        private ISnapshotRecorder m_SnapshotRecorder;
        private ISystemService m_SystemService;
        /// <summary>
        /// Kind of recording the service believes is active: None, continuous (CRecording) or event
        /// (ERecording). The event worker writes it under m_LockRecObject, and the
        /// recording-instructions helper receives it by reference and can change it too.
        /// </summary>
        private BCRecordingState m_LatestRecState;
        /// <summary>
        /// Instructions added by EventRecordingTriggered and ContinuousRecordingTriggered and
        /// consumed in order by the recording worker.
        /// </summary>
        private readonly List<BodyCamHelper.RecordingInstruction> m_RecordingInstructions = new List<BodyCamHelper.RecordingInstruction>();
        private bool m_StopProcessRecordingInstructions;
        /// <summary>
        /// Wakes the recording worker. Being auto-reset, one Set releases one wait, and several
        /// Sets made before the worker waits again count as a single wake-up.
        /// </summary>
        private readonly AutoResetEvent m_RecordingInstructionsResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// A value of -1 means this worker is not running, and Shutdown then skips stopping it.
        /// </summary>
        private int m_RecordingInstructionsThreadId = -1;
        /// <summary>
        /// Read once in the constructor from the product feature list. When it is false,
        /// AutoShutdownEnabled reads false whatever is stored, so RefreshAutoShutdownTimer always
        /// takes its cancel branch.
        /// </summary>
        private readonly bool m_AutoShutdownSupported;
        /// <summary>
        /// Created in Initialize and only scheduled or cancelled by RefreshAutoShutdownTimer. Its
        /// expiry powers the device off.
        /// </summary>
        private IonTimer m_AutoShutdownTimer;
        /// <summary>
        /// True from System/FirmwareUpgradeStarted until System/FirmwareUpgradeFailed. While it is
        /// true, RefreshAutoShutdownTimer cancels the countdown.
        /// </summary>
        private bool m_FirmwareUpgradeStarted;
        /// <summary>
        /// Count of open Rtp, MediaBufferCallback and MediaFileWriter sinks, kept up to date from
        /// StreamManager register and unregister events.
        /// </summary>
        private int m_RegistredStream;
        /// <summary>
        /// Display timeout in milliseconds (10 s). It is restored after the identify, clearance
        /// upload, QR reader and firmware-failure cases, which set a longer or endless timeout.
        /// </summary>
        private readonly int m_DefaultDisplayTimeout = 10000;
        /// <summary>
        /// Created in Initialize. The wearer-id and silent-mode setters only reach it once it
        /// exists, which is why PostInitialize pushes the stored wearer id.
        /// </summary>
        private CmdSystemManager m_CmdSystemManager;
        /// <summary>
        /// Built in the constructor with FireDockingStationStateBroadcast as its state callback.
        /// Several property setters write their values straight into it.
        /// </summary>
        private readonly BodyCamDockingStation m_DockingStation;
        /// <summary>
        /// Last values received in System/ActivateLog. They are passed on to the function-key
        /// workflow and the docking station.
        /// </summary>
        private bool m_LogActive;
        private int m_LogLevel;
        /// <summary>
        /// Guards m_LatestRecState between the event worker, the CurrentRecordingState getter and
        /// the idle-warning branch of RefreshMainDisplayToDefault.
        /// </summary>
        private readonly object m_LockRecObject = new object();
        /// <summary>
        /// Previous docking state. It is passed by reference to
        /// BodyCamHelper.FireDockingStationStateBroadcast, which can update it, and it starts at
        /// INVALID_STATE.
        /// </summary>
        private DockerState m_DockerOldState = DockerState.INVALID_STATE;
        /// <summary>
        /// True while a transport-mode thread is meant to run. BatteryTransportModeOn and the
        /// QR-stopped handler check it to avoid starting a second thread, and clearing it ends that
        /// thread's loop.
        /// </summary>
        private bool m_TransportModeOn;
        /// <summary>
        /// False during the charge or discharge phase of transport mode. It is set once the battery
        /// reaches its target window, after which the loop only watches for the cable being
        /// unplugged.
        /// </summary>
        private bool m_TransportModeBatLevelPhaseDone;
        /// <summary>
        /// Set only by PrivacyTriggered and exposed through IsPrivacyModeEnabled.
        /// </summary>
        private bool m_PrivacyEnabled;
        private readonly bool m_ContinuousRecEnabled;
        /// <summary>
        /// True while HandleSnapshotBurstMode runs. SendRecordSnapshot does not start another burst
        /// thread while it is set.
        /// </summary>
        private bool m_BurstModeCurrentlyRunning;
        /// <summary>
        /// Manual-reset event that ends the transport wait early. StartTransportMode resets it
        /// before each run and Shutdown sets it.
        /// </summary>
        private readonly ManualResetEvent m_TransportModeReset = new ManualResetEvent(false);
        /// <summary>
        /// Set by System/CheckStorageAtBootup and never cleared. Until then, UpdateStorageScreen
        /// does not treat an empty volume list as removed storage.
        /// </summary>
        private bool m_IsStorageReady;
        /// <summary>
        /// Null until the first battery report. It is then true while the battery is charging or
        /// plugged, or while discharging and docked. Auto shutdown and the access-point rule both
        /// read it.
        /// </summary>
        private bool? m_UsbCableConnected;
        /// <summary>
        /// Ends the cache-cleaning loop. Shutdown sets it, and because the event is manual-reset it
        /// stays set, so the loop cannot resume.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        private int m_ThreadId = -1;
        private int m_CacheCleanShellThreadId = -1;
        private int m_TransportModeThreadId = -1;
        /// <summary>
        /// Dequeue timeout of the notification worker in milliseconds. It bounds how long Shutdown
        /// waits for that worker to notice its stop flag.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;
        private readonly ServiceManager m_ServiceManager;
        /// <summary>
        /// Board identity read in InitializeDatabase. It selects the dock-station access-point
        /// rule, the memory reboot threshold, the Ethernet screen and the transport-mode boot path.
        /// </summary>
        private BoardInfoOemId m_OemId;
        private BoardInfoBoardType m_BoardType;
        private BoardInfoProductId m_ProductId;
        /// <summary>
        /// Network flags passed to BodyCamHelper.UpdateNetworkScreens on every network-related
        /// event. Initialize resets each field to disconnected.
        /// </summary>
        private readonly BodyCamHelper.UpdateNetworkScreensInfo m_NetScreenInfo;
        /// <summary>
        /// Set from System/UploadingOnClearance. While it is true, RefreshMainDisplayToDefault
        /// leaves the upload progress text in the main area.
        /// </summary>
        private bool m_ClearanceIsUploading;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BodyCamService()
            : base("bodycamera", true)
        {
            // Each name listed here is registered with the base service so that the property can
            // be read and written through the property system. nameof keeps each registration in
            // step with its member name.
            AddPropertyRegInfo(nameof(WearerIdRequired));
            AddPropertyRegInfo(nameof(WearerIdResetWhenCharging));
            AddPropertyRegInfo(nameof(CurrentWearerId));
            AddPropertyRegInfo(nameof(CurrentWearerLanguage));
            AddPropertyRegInfo(nameof(Silent));
            AddPropertyRegInfo(nameof(DefaultDisplayLanguage));
            AddPropertyRegInfo(nameof(OffloadMinLevel));
            AddPropertyRegInfo(nameof(HysteresisLevel));
            AddPropertyRegInfo(nameof(TricklingTime));
            AddPropertyRegInfo(nameof(ChargeTime));
            AddPropertyRegInfo(nameof(OffloadPresent));
            AddPropertyRegInfo(nameof(AllowRtspStream));
            AddPropertyRegInfo(nameof(AllowPlaybackAndDownload));
            AddPropertyRegInfo(nameof(PreventPlaybackOverWireless));
            AddPropertyRegInfo(nameof(AllowPrivacyMode));
            AddPropertyRegInfo(nameof(IsDocked));
            AddPropertyRegInfo(nameof(IsPrivacyModeEnabled));
            AddPropertyRegInfo(nameof(AutoAccessPoint));
            AddPropertyRegInfo(nameof(UsbType));
            AddPropertyRegInfo(nameof(MaxCurrent));
            AddPropertyRegInfo(nameof(NowCurrent));
            AddPropertyRegInfo(nameof(NowVoltage));
            AddPropertyRegInfo(nameof(RecordOnBoot));

            // The auto-shutdown properties are registered only when the product supports the
            // feature, and AutoShutdownEnabled reads false otherwise.
            m_AutoShutdownSupported = ProductManager.GetInstance().IsFeatureSupported("autoshutdown").GetValueOrDefault();
            if (m_AutoShutdownSupported)
            {
                AddPropertyRegInfo(nameof(AutoShutdownEnabled));
                AddPropertyRegInfo(nameof(AutoShutdownTime));
            }

            // The QR helper is a shared instance; Initialize gives it the default language, and
            // Shutdown disposes it.
            m_QrCodeHelper = QrCodeHelper.GetInstance();

            // The docking station reports state changes through FireDockingStationStateBroadcast,
            // which can run before Initialize has created the display and LED managers.
            m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast, false);
            // The service manager is used throughout to look up other services and to read
            // properties of other components by name.
            m_ServiceManager = ServiceManager.GetInstance();

            // The network screen info lives for the whole service. Initialize sets its flags, and
            // the network handlers pass it to BodyCamHelper.
            m_NetScreenInfo = new BodyCamHelper.UpdateNetworkScreensInfo();
        }

        #endregion

        /// <summary>
        /// Loads the stored configuration and the board identity. Every property getter below reads
        /// m_Configuration, so this must succeed before any of them is used.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // A failure reading the configuration is reported as NO_STORAGE and stops
                // initialisation.
                CreateDatabase(new[] { "BodyCamServiceConfiguration.xml" }, new[] { "BodyCamServiceConfiguration" }, Resource.ResourceManager);
                // m_Configuration, from the base service, is then the backing store that each
                // property getter and setter reads and writes by key.
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("BodyCamService", this.GetType().Name, typeof(BodyCamServiceConfiguration));

                // The board identity is read once here and kept for the life of the service. No
                // later handler reads it again from the board, except the QR stop call, which
                // queries the OEM id directly.
                m_OemId = BoardInfo.GetOemId();
                m_BoardType = BoardInfo.GetBoardType(BoardInfoBoard.BoardInfo_Undefined);
                m_ProductId = BoardInfo.GetProductId();

                // The docking station takes its own stored settings from the same configuration
                // object.
                m_DockingStation.InitializeDatabaseValue(m_Configuration);
            }
            catch
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.degraded;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.NO_STORAGE);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the offload minimum and hysteresis levels together before handing the whole list
        /// to the base class. Entries that fail the pair check are marked Invalid in place, and the
        /// list returned by the base class is returned to the caller.
        /// </summary>
        public override List<Ion.Framework.Service.PropertyDescription> SetProperties(List<Ion.Framework.Service.PropertyDescription> properties)
        {
            // used here instead of StandardPropertyValidation because of the comparison between both
            Dictionary<string, Ion.Framework.Service.PropertyDescription> updatedProperties = properties.Where(param =>
            string.Compare(param.AlternateName, "bodycamera.offloadminlevel") == 0 || string.Compare(param.AlternateName, "bodycamera.hysteresislevel") == 0)
                .GroupBy(x => x.AlternateName)
                .Select(group => group.Last())
                .ToDictionary(x => x.AlternateName);

            // Only the two level entries are picked out, and GroupBy with Last keeps only the last
            // of any repeated name. With two hysteresis entries, the later value is the one
            // checked. When neither name is present, no pair check runs.
            if (updatedProperties.Count > 0)
            {
                int hysLevel = this.HysteresisLevel;
                int minOffLevel = this.OffloadMinLevel;
                Ion.Framework.Service.PropertyDescription hysteresis;
                if (updatedProperties.TryGetValue("bodycamera.hysteresislevel", out hysteresis))
                {
                    try
                    {
                        hysLevel = Convert.ToInt32(hysteresis.Value);
                    }
                    catch
                    {
                        //ignore
                    }

                }

                Ion.Framework.Service.PropertyDescription offload;
                if (updatedProperties.TryGetValue("bodycamera.offloadminlevel", out offload))
                {
                    try
                    {
                        minOffLevel = Convert.ToInt32(offload.Value);
                    }
                    catch
                    {
                        //ignore
                    }
                }

                // The two levels are checked as a pair: with offload minimum 50 and hysteresis 31
                // the sum is 81, so both entries are flagged Invalid even though each lies in its
                // own range. A value missing from the request, or one that does not convert, is
                // taken from the stored setting, so a single change is still checked against the
                // other stored value.
                if (minOffLevel + hysLevel > 80)
                {
                    // Only entries present in the request are marked. A stored value that adds to
                    // the excess is not itself flagged.
                    if (hysteresis != null)
                    {
                        hysteresis.Status = Ion.Framework.AttributeStatus.Invalid;
                    }

                    if (offload != null)
                    {
                        offload.Status = Ion.Framework.AttributeStatus.Invalid;
                    }
                }
            }

            foreach (Ion.Framework.Service.PropertyDescription prop in properties)
            {
                // The wearer-change event fires once however many CurrentWearerId entries are
                // present, and it fires before the base class stores the new value.
                if (prop.Name == "CurrentWearerId")
                {
                    this.SendWearerIdUpdateEvent();
                    break;
                }
            }

            // The full list, including any entries just marked Invalid, goes to the base class,
            // and its result is returned.
            return base.SetProperties(properties);
        }

        #region Public methods - Service Life Cycle Management

        /// <summary>
        /// Creates the managers, starts the notification and recording workers and the cache
        /// cleaner, and creates the auto-shutdown timer. A failure here, including one from
        /// base.Initialize, leaves the health state degraded with NOT_INITIALIZED and returns
        /// false.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.degraded;
                    HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.NOT_INITIALIZED);

                    return false;
                }

                this.m_CmdSystemManager = new CmdSystemManager();
                // The QR helper gets the stored default language before the OLED language is
                // worked out.
                this.m_QrCodeHelper.DefaultLanguage = this.DefaultDisplayLanguage;
                this.m_HapticsManager = HapticsManager.GetInstance();
                // The display screens must exist before UpdateOledLanguage runs, because that
                // method writes their Language property.
                this.m_DisplayScreens = BodyCamDisplayScreens.GetInstance();
                this.UpdateOledLanguage();
                this.m_LedManager = LedManager.GetInstance();
                this.m_FunctionKeysWorkflow = new FunctionKeysWorkflow();

                Ion.Framework.Helpers.ThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
                // Events go through a queue read by this worker, so the shared event-subscriber
                // thread is never blocked by display or LED calls.
                this.m_ThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessEvents", new ThreadStart(this.ProcessNotificationQueued), true);
                // Recording instructions run on their own worker, so a slow recorder or display
                // call made while carrying out an instruction does not hold up the event queue.
                this.m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", new ThreadStart(ProcessRecordingInstructions), true);
                // The timer is created but not scheduled. RefreshAutoShutdownTimer starts it on
                // System/BoardStarted and on each later event that calls it.
                this.m_AutoShutdownTimer = new Ion.Framework.TimerManager.IonTimer("BodyCamServiceAutoShutdownTimer");
                this.m_AutoShutdownTimer.ExpirationCallback += this.OnAutoShutdownTimerExpired;

                //Be aware magnetometer information
                Ion.Framework.Service.PropertyDescription isCalibrated = this.m_ServiceManager.GetPropertyDescription("system.magnetometer.iscalibrated");
                // The calibration warning is set once here and cleared only by a later
                // configuration change that reports calibration.
                if (isCalibrated != null && !Convert.ToBoolean(isCalibrated.Value))
                {
                    this.m_Warning |= BCWarning.MagnetometerNotCalibrated;
                }

                // The cache cleaner writes to /proc, so it is not started on the emulator.
                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    this.m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", new ThreadStart(this.CacheCleanShellThread), true);
                }

                // This can stay null if the system service is not registered yet.
                // BatteryTransportModeOn and UpdateAccessPointMode look it up again while it is
                // null.
                m_SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;

                m_NetScreenInfo.EthConnected = false;
                m_NetScreenInfo.WifiConnected = false;
                m_NetScreenInfo.VpnConnected = false;
                m_NetScreenInfo.VpnEnable = false;
                m_NetScreenInfo.LteState = BodyCamHelper.LteState.Undefined;
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.degraded;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.NOT_INITIALIZED);
                m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, "BodyCamService initialization error:", e);
                return false;
            }

            // Healthy is reported only when every step above has completed without an exception.
            HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;

            return true;
        }

        /// <summary>
        /// Runs after Initialize. The docking station starts here, and then the wearer id and
        /// language are applied to the managers that Initialize created.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            m_DockingStation.Initialize();
            // The wearer id is pushed to the command manager here because the property setter
            // skips that step before Initialize creates it.
            this.m_CmdSystemManager.SetWearerId(this.CurrentWearerId);
            // UpdateWearerId may erase the id on a docked device, or start a wearer QR scan when
            // an id is required and none is set.
            this.UpdateWearerId();
            // Runs after the wearer check, so the OLED shows the wearer's language when a wearer
            // is set and the default language otherwise.
            this.UpdateOledLanguage();
        }

        /// <summary>
        /// Stops the workers in a fixed order, allowing each up to 1000 ms. It then shuts down the
        /// docking station and disposes the display screens and QR helper before the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            Ion.Framework.Helpers.ThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();

            // The workflow is null if Initialize failed before creating it, hence the
            // null-conditional call.
            m_FunctionKeysWorkflow?.Dispose();

            // Each worker's wake-up event is set before StopThread so that it leaves its wait
            // instead of using up the 1000 ms stop timeout.
            if (-1 != this.m_CacheCleanShellThreadId)
            {
                this.m_CacheCleanShellReset.Set();
                threadManager.StopThread(this.m_CacheCleanShellThreadId, 1000);
            }
            
            // m_TransportModeOn is cleared before Set so that the transport loop ends whichever of
            // its two conditions it checks first.
            if (-1 != this.m_TransportModeThreadId)
            {
                this.m_TransportModeOn = false;
                this.m_TransportModeReset.Set();
                threadManager.StopThread(this.m_TransportModeThreadId, 1000);
            }

            if (this.m_ThreadId != -1)
            {
                // The notification worker has no wake-up event. It notices this flag at its next
                // dequeue timeout, which is at most 250 ms away.
                this.m_StopProcessNotificationQueued = true;
                threadManager.StopThread(this.m_ThreadId, 1000);
                this.m_ThreadId = -1;
            }

            // The OLED is disposed before the recording worker stops, and that worker refreshes
            // the display, so a refresh can still reach a disposed display during those 1000 ms.
            OledManager.GetInstance().Dispose();

            if (m_RecordingInstructionsThreadId != -1)
            {
                // The stop flag must be set before the event: the worker checks the flag after it
                // wakes.
                m_StopProcessRecordingInstructions = true;
                m_RecordingInstructionsResetEvent.Set();
                threadManager.StopThread(m_RecordingInstructionsThreadId, 1000);
                m_RecordingInstructionsThreadId = -1;
            }

            m_DockingStation?.Shutdown();
            this.m_DisplayScreens.Dispose();
            this.m_QrCodeHelper.Dispose();
            base.Shutdown();
        }

        /// <summary>
        /// Always reports valid; the only cross-property rule, the sum of the two docking levels,
        /// is checked in SetProperties.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Worker that flushes filesystem buffers and drops the kernel page cache on a schedule
        /// until m_CacheCleanShellReset is set. An exception in a pass is logged and does not end
        /// the loop.
        /// </summary>
        private void CacheCleanShellThread()
        {
            int sleepTime = 0;
            int cleanCount = 0;
            // The first pass runs at once (wait 0), then four passes 30 s apart, then every 30 min
            // from the fifth pass on. After the switch cleanCount stays at 5 and the period does
            // not change again.
            while (!this.m_CacheCleanShellReset.WaitOne(sleepTime))
            {
                try
                {
                    // sync runs before drop_caches so that dirty pages are written out first.
                    // Writing "1" drops only the page cache.
                    string response = LinuxHelper.ExecuteLinuxCommand("sync");
                    this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "CacheCleanShellThread: Sync done {0}", response);

                    File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "CacheCleanShellThread: Clean Cache done.");

                    if (4 > cleanCount)
                    {
                        cleanCount++;
                        sleepTime = 30000;
                        this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", sleepTime, cleanCount);
                    }
                    else if (4 == cleanCount)
                    {
                        cleanCount++;
                        sleepTime = 1800000;
                        this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "CacheCleanShellThread: Setting the period at {0} ms", sleepTime);
                    }
                }
                catch (Exception e)
                {
                    this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_ERROR, "CacheCleanShellThread exception: " + e.ToString());
                }
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// True until access-control security has been initialised. OnPostCpuStart uses it to start
        /// the setup QR reader, and also to decide whether one board and product pairing enters
        /// transport mode.
        /// </summary>
        public bool InitialSetupNeeded
        {
            get
            {
                return !AccessControlService.IsSecurityInitialized;
            }
        }

        /// <summary>
        /// Stored flag. Changing it re-runs UpdateWearerId at once, which can start a wearer QR
        /// scan when no id is set or stop one that is no longer needed.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridrequired", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = true,
         ReadAccess = 4, WriteAccess = 16)]
        public bool WearerIdRequired
        {
            get { return Convert.ToBoolean(m_Configuration["WearerIdRequired"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".weareridrequired", value);
                m_Configuration["WearerIdRequired"] = value;
                UpdateWearerId();
            }
        }

        /// <summary>
        /// Read by UpdateWearerId when docked. If it is set, a docked device has its wearer id
        /// erased, saved and announced.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridresetwhencharging", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = true,
         ReadAccess = 4, WriteAccess = 16)]
        public bool WearerIdResetWhenCharging
        {
            get { return Convert.ToBoolean(m_Configuration["WearerIdResetWhenCharging"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".weareridresetwhencharging", value);
                m_Configuration["WearerIdResetWhenCharging"] = value;
            }
        }

        /// <summary>
        /// Setting this does not call UpdateWearerId itself. The Configuration/ConfigurationChanged
        /// event for bodycamera.currentwearerid does that later on the notification worker. Each
        /// change is written to the user-access log, with DELETED for a blank id.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerid", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false,
            ReadAccess = 1, ReadOnly = false, MaxSize = WEARERID_MAXLENGTH)]
        public string CurrentWearerId
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerId"]);
            }

            set
            {
                AttributeValidation.Validate(this, ToString() + ".currentwearerid", value);
                m_Configuration["CurrentWearerId"] = value;
                if (this.m_CmdSystemManager != null)
                {
                    this.m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "CurrentWearerId setting {0}", value);
                    this.m_CmdSystemManager.SetWearerId(value);
                }

                // Clearing the wearer brings the language back to the default display language,
                // which also refreshes the OLED language.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ((IUserAccessLogger)this.m_Logger).Log(TraceModule.TRCMOD_BDVR, UserAccessAction.WEARER_CHANGED, "DELETED");
                    this.CurrentWearerLanguage = this.DefaultDisplayLanguage;
                }
                else
                {
                    ((IUserAccessLogger)this.m_Logger).Log(TraceModule.TRCMOD_BDVR, UserAccessAction.WEARER_CHANGED, value);
                }
            }
        }

        /// <summary>
        /// This language only reaches the OLED while a wearer id is set; with none,
        /// UpdateOledLanguage uses DefaultDisplayLanguage. Its possible values include es, which
        /// the default display language does not list.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerlanguage", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false,
            ReadAccess = 1, ReadOnly = false, PossibleValues = "en,fr,es")]
        public string CurrentWearerLanguage
        {
            get { return Convert.ToString(m_Configuration["CurrentWearerLanguage"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".currentwearerlanguage", value);
                m_Configuration["CurrentWearerLanguage"] = value;
                UpdateOledLanguage();
            }
        }

        /// <summary>
        /// Read under m_LockRecObject, so the caller waits for any recording-state update in
        /// progress on the event worker.
        /// </summary>
        public BCRecordingState CurrentRecordingState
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
        /// Comes straight from the docking station object, with no caching here.
        /// </summary>
        public DockerState CurrentDockingState
        {
            get
            {
                return m_DockingStation.State;
            }
        }

        /// <summary>
        /// Validated under a literal attribute name instead of ToString(). Storing it refreshes the
        /// OLED language, which changes the display only when no wearer is set, and then passes the
        /// value to the QR helper.
        /// </summary>
        [Property(ComponentAttributeName = "#.defaultdisplaylanguage", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false, IsRebootRequired = false,
          ReadAccess = 1, PossibleValues = "en,fr")]
        public string DefaultDisplayLanguage
        {
            get { return Convert.ToString(m_Configuration["DefaultDisplayLanguage"]); }
            set
            {
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration["DefaultDisplayLanguage"] = value;
                UpdateOledLanguage();
                this.m_QrCodeHelper.DefaultLanguage = value;
            }
        }

        /// <summary>
        /// Stored without validation. ManageSilentMode then applies the value to the command
        /// manager, LEDs, haptics and display, and announces it on BCSilentMode/StateChange.
        /// </summary>
        [Property(ComponentAttributeName = "#.silent", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, IsExportable = false, ReadAccess = 1)]
        public bool Silent
        {
            get { return Convert.ToBoolean(m_Configuration["Silent"]); }
            set
            {
                m_Configuration["Silent"] = value;
                ManageSilentMode(value);
            }
        }

        #region Docking Station

        /// <summary>
        /// Limited to 20–50% by the attribute. Each change is also pushed to the docking station.
        /// The pair check in SetProperties keeps it plus HysteresisLevel at 80 or less.
        /// </summary>
        [Property(ComponentAttributeName = "#.offloadminlevel", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 1, MinValue = 20, MaxValue = 50, MeasuringUnit = "%")]
        public int OffloadMinLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["OffloadMinLevel"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".offloadminlevel", value);
                m_Configuration["OffloadMinLevel"] = value;
                m_DockingStation.OffloadMinLevel = value;
            }
        }

        /// <summary>
        /// Limited to 10–30% by the attribute. With both levels at their maxima the sum is 50 + 30
        /// = 80, which the pair check in SetProperties still allows.
        /// </summary>
        [Property(ComponentAttributeName = "#.hysteresislevel", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 1, MinValue = 10, MaxValue = 30, MeasuringUnit = "%")]
        public int HysteresisLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["HysteresisLevel"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".hysteresislevel", value);
                m_Configuration["HysteresisLevel"] = value;
                m_DockingStation.BatteryHysteresisLevel = value;
            }
        }

        /// <summary>
        /// Seconds, 120–600 (2 to 10 minutes), pushed to the docking station on every change.
        /// </summary>
        [Property(ComponentAttributeName = "#.tricklingtime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
        ReadAccess = 1, MinValue = 120, MaxValue = 600, MeasuringUnit = "sec")]
        public int TricklingTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["TricklingTime"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".tricklingtime", value);
                m_Configuration["TricklingTime"] = value;
                m_DockingStation.TricklingTime = value;
            }
        }

        /// <summary>
        /// Seconds, 600–2700 (10 to 45 minutes), pushed to the docking station on every change.
        /// </summary>
        [Property(ComponentAttributeName = "#.chargetime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
        ReadAccess = 1, MinValue = 600, MaxValue = 2700, MeasuringUnit = "sec")]
        public int ChargeTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["ChargeTime"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".chargetime", value);
                m_Configuration["ChargeTime"] = value;
                m_DockingStation.ChargeTime = value;
            }
        }

        /// <summary>
        /// Stored and pushed to the docking station, like the other docking-station flags in this
        /// region.
        /// </summary>
        [Property(ComponentAttributeName = "#.offloadpresent", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool OffloadPresent
        {
            get { return Convert.ToBoolean(m_Configuration["OffloadPresent"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".offloadpresent", value);
                m_Configuration["OffloadPresent"] = value;
                m_DockingStation.OffloadPresent = value;
            }
        }

        /// <summary>
        /// Stored and pushed to the docking station.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowrtspstream", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool AllowRtspStream
        {
            get { return Convert.ToBoolean(m_Configuration["AllowRtspStream"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowrtspstream", value);
                m_Configuration["AllowRtspStream"] = value;
                m_DockingStation.AllowRtspStream = value;
            }
        }

        /// <summary>
        /// Stored and pushed to the docking station.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowplaybackanddownload", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool AllowPlaybackAndDownload
        {
            get { return Convert.ToBoolean(m_Configuration["AllowPlaybackAndDownload"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowplaybackanddownload", value);
                m_Configuration["AllowPlaybackAndDownload"] = value;
                m_DockingStation.AllowPlaybackAndDownload = value;
            }
        }

        /// <summary>
        /// Stored and pushed to the docking station.
        /// </summary>
        [Property(ComponentAttributeName = "#.preventplaybackoverwireless", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool PreventPlaybackOverWireless
        {
            get { return Convert.ToBoolean(m_Configuration["PreventPlaybackOverWireless"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".preventplaybackoverwireless", value);
                m_Configuration["PreventPlaybackOverWireless"] = value;
                m_DockingStation.PreventPlaybackOverWireless = value;
            }
        }

        /// <summary>
        /// Stored only. Unlike the flags above it is not passed to the docking station, and
        /// PrivacyTriggered does not read it.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowprivacymode", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool AllowPrivacyMode
        {
            get { return Convert.ToBoolean(m_Configuration["AllowPrivacyMode"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowprivacymode", value);
                m_Configuration["AllowPrivacyMode"] = value;
            }
        }

        /// <summary>
        /// Reflects the last PrivacyTriggered call; it is not stored in the configuration, so it
        /// reads false after a restart.
        /// </summary>
        [Property(ComponentAttributeName = "#.isprivacymodeenabled", HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true, IsCodeDefined = true, ReadAccess = 1)]
        public bool IsPrivacyModeEnabled
        {
            get { return m_PrivacyEnabled; }
        }

        /// <summary>
        /// False when there is no docking station object. Otherwise it returns the docker-found
        /// flag that OnDockingStationStateChange writes. UpdateWearerId and the discharging battery
        /// case both read it.
        /// </summary>
        [Property(ComponentAttributeName = "#.isdocked", HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true, IsCodeDefined = true, ReadAccess = 1)]
        public bool IsDocked
        {
            get
            {
                if (m_DockingStation == null)
                {
                    return false;
                }

                return m_DockingStation.DockerFound;
            }
        }

        #endregion

        /// <summary>
        /// When true, each System/ResourcesChanged event runs UpdateAccessPointMode, which may
        /// switch the first network interface's access point on or off.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoaccesspoint", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool AutoAccessPoint
        {
            get { return Convert.ToBoolean(m_Configuration["AutoAccessPoint"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoaccesspoint", value);
                m_Configuration["AutoAccessPoint"] = value;
            }
        }

        /// <summary>
        /// The setter stores the value even when the feature is unsupported, but the getter still
        /// reads false in that case. A change reaches the timer through the ConfigurationChanged
        /// handler, not through this setter.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdownenabled", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1)]
        public bool AutoShutdownEnabled
        {
            get
            {
                return this.m_AutoShutdownSupported && Convert.ToBoolean(m_Configuration["AutoShutdownEnabled"]);
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdownenabled", value);
                m_Configuration["AutoShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Minutes, 5–300. RefreshAutoShutdownTimer multiplies by 60, so the maximum of 300 minutes
        /// schedules 18000 seconds. A change reaches the timer through the ConfigurationChanged
        /// handler.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdowntime", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true, ReadAccess = 1,
        MinValue = 5, MaxValue = 300, MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            get { return Convert.ToInt32(m_Configuration["AutoShutdownTime"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdowntime", value);
                m_Configuration["AutoShutdownTime"] = value;
            }
        }

        /// <summary>
        /// Read live from UsbHelper on each get and never stored. UpdateAccessPointMode checks the
        /// same supply type for the floating-USB case.
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.type", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 16, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public PowerSupplyType UsbType
        {
            get
            {
                return UsbHelper.SupplyType;
            }
        }

        /// <summary>
        /// Live reading from UsbHelper; not stored.
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.currentmax", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 16, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public int MaxCurrent
        {
            get
            {
                return UsbHelper.MaxCurrent;
            }
        }

        /// <summary>
        /// Live reading from UsbHelper; not stored.
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.currentnow", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 16, ReadOnly = true, IsPublic = false, MeasuringUnit = "uV")]
        public int NowCurrent
        {
            get
            {
                return UsbHelper.NowCurrent;
            }
        }

        /// <summary>
        /// Live reading from UsbHelper; not stored.
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.voltagenow", HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
            ReadAccess = 16, ReadOnly = true, IsPublic = false)]
        public int NowVoltage
        {
            get
            {
                return UsbHelper.NowVoltage;
            }
        }

        /// <summary>
        /// Stored setting that, together with the boot-time event flag, makes OnPostCpuStart start
        /// the recording scenarios on boot.
        /// </summary>
        [Property(ComponentAttributeName = "#.recordonboot", ReadAccess = 4, HttpServiceName = "system", ServiceName = "BodyCamService", IsCodeDefined = true,
         WriteAccess = 16)]
        public bool RecordOnBoot
        {
            get { return Convert.ToBoolean(m_Configuration["RecordOnBoot"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".recordonboot", value);
                m_Configuration["RecordOnBoot"] = value;
            }
        }

        #endregion

        #region IBodyCamService implementation

        /// <summary>
        /// Null until Initialize has created the function-key workflow.
        /// </summary>
        public List<string> GetFKScenarioIds()
        {
            return m_FunctionKeysWorkflow?.GetScenarioIds;
        }

        /// <summary>
        /// Null until Initialize has created the function-key workflow; otherwise the workflow's
        /// own lookup decides the result for an unknown identifier.
        /// </summary>
        public IFKScenarioDescription GetFKScenarioDescription(string identifier)
        {
            return m_FunctionKeysWorkflow?.GetScenarioDescription(identifier);
        }

        #endregion

        #region "Actions: Main events handler"

        /// <summary>
        /// Reads the recorder's isready property for the first video input through the service
        /// manager. A missing property counts as not ready, so both triggers then show
        /// RecorderNotReady instead of queuing anything.
        /// </summary>
        private bool RecorderReady()
        {
            bool isReady = false;

            Ion.Framework.Service.PropertyDescription isReadyProp = this.m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
            if (isReadyProp != null)
            {
                isReady = Convert.ToBoolean(isReadyProp.Value);
            }

            return isReady;
        }

        /// <summary>
        /// Queues event-recording instructions based on the last known recording state, then wakes
        /// the recording worker. With stop, only an active recording gets a stop instruction.
        /// Otherwise an active continuous recording gets a restart instruction, an active event
        /// recording is cancelled, and from idle an event start followed by an event stop is
        /// queued.
        /// </summary>
        public void EventRecordingTriggered(bool stop)
        {
            if (RecorderReady())
            {
                bool waitBeforeNextAction = true;
                if (stop)
                {
                    //Cancel if we have an ERecording operation queue
                    if (m_LatestRecState == BCRecordingState.CRecording || m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.CRecording, StartRecording = false });
                    }
                }
                else
                {
                    //No latest state - start normally an erecording
                    waitBeforeNextAction = (m_LatestRecState == BCRecordingState.None);

                    if (m_LatestRecState == BCRecordingState.CRecording)
                    {
                        //Ok we have a continuous recording in progress:
                        //1. Stop this one
                        //2. Start the erecording
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.CRecording, StartRecording = true });
                        waitBeforeNextAction = true; // We force the wait for the next execution
                    }

                    else if (m_LatestRecState == BCRecordingState.ERecording)
                    {
                        //Ok we have a erecording scenario in progress. Press again to cancel current recording.
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.ERecording, StartRecording = false });
                        waitBeforeNextAction = true; // We force the wait for the next execution to stop the previous one
                    }

                    else
                    {
                        //Ok we have no previous state - start normally an erecording
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.ERecording, StartRecording = true });
                        // Both instructions are in the list before the worker is woken, so it
                        // finds them together and runs them in the order added.
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.ERecording, StartRecording = false });
                    }
                }

                // Here if we have something with waitBeforeNextAction to true, the previous command would be done before the other one !!!
                if (waitBeforeNextAction)
                {
                    m_RecordingInstructionsResetEvent.Set();
                }

                // The snapshot is sent whether or not a recording instruction was queued, so each
                // trigger produces an "erecording" snapshot event when snapshots are enabled.
                this.SendRecordSnapshot("erecording", "BCFunctionKey/EventRecording");
            }
            else
            {
                // RecorderNotReady is cleared again as soon as RefreshMainDisplayToDefault shows
                // it, so it appears once per failed trigger.
                m_Warning |= BCWarning.RecorderNotReady;
                // The full redraw shows the one-shot RecorderNotReady warning and clears it, and
                // the main screen is then brought forward.
                RefreshDisplayScreenInformation();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
        }

        public bool IsContinuousRecordingEnabled
        {
            get
            {
                return this.m_ContinuousRecEnabled;
            }
        }

        /// <summary>
        /// Queues a continuous-recording instruction and always wakes the worker when the recorder
        /// is ready. sendEvent only controls the crecording snapshot, which is sent even when the
        /// recorder was not ready.
        /// </summary>
        public void ContinuousRecordingTriggered(bool stop, bool sendEvent)
        {
            // The recorder service is looked up on the first call and cached for later calls.
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }

            if (RecorderReady())
            {
                if (stop)
                {
                    //Cancel if we have an ERecording operation queue
                    if (m_LatestRecState == BCRecordingState.CRecording || m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.CRecording, StartRecording = false });
                    }
                }
                else
                {

                    // All three branches queue the same continuous start, so a trigger while not
                    // stopping always (re)starts a continuous recording, whatever the previous
                    // state.
                    switch (m_LatestRecState)
                    {
                        case BCRecordingState.None:

                            //Ok we have no previous state - start normally an normal recording
                            m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                            {
                                BCRecState = BCRecordingState.CRecording,
                                StartRecording = true
                            });
                            break;

                        case BCRecordingState.ERecording:

                            //Ok the eventrecording is in progress we should restart a normal recording !
                            m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                            {
                                BCRecState = BCRecordingState.CRecording,
                                StartRecording = true
                            });
                            break;

                        default:
                            //Should be a normal recording in progress - Restart
                            m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction
                            {
                                BCRecState = BCRecordingState.CRecording,
                                StartRecording = true
                            });
                            break;

                    }
                }

                // Unlike the event-recording path, the worker is always woken here.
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
                this.SendRecordSnapshot("crecording", "BCFunctionKey/ContinuousRecording");
            }
        }

        /// <summary>
        /// Takes a JPEG from the first video input, records it to a file and fires it as an event
        /// on the given topic. For the Snapshot topic with burst mode on, the work goes to a
        /// separate thread instead. Nothing happens when snapshots are disabled or either service
        /// cannot be found.
        /// </summary>
        public void SendRecordSnapshot(string token, string topic)
        {
            if (m_MediaProvider == null)
            {
                m_MediaProvider = m_ServiceManager.GetService("VideoInputManagerService") as IMediaProvider;
            }

            if (m_SnapshotRecorder == null)
            {
                m_SnapshotRecorder = m_ServiceManager.GetService("SnapshotRecorderService") as ISnapshotRecorder;
            }

            if (m_MediaProvider != null && m_SnapshotRecorder != null && m_SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
            {
                if (m_SnapshotRecorder.IsBurstModeEnabled("videoinput_1:0") && topic == "BCFunctionKey/Snapshot")
                {
                    // Burst Mode is ON only for Snapshot recording and not for eventrecording
                    if (m_SnapshotRecorder != null && !m_BurstModeCurrentlyRunning)
                    {
                        Ion.Framework.Helpers.ThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
                        // The burst runs on its own pool thread, so the caller returns at once
                        // while several frames are captured.
                        threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceHandleSnapshotBurstMode", () => this.HandleSnapshotBurstMode(token, topic), true);
                    }
                }
                else
                {
                    // The whole JPEG is held in memory. SendSnapshotEvent later copies it into the
                    // event with ToArray.
                    MemoryStream ms = new MemoryStream();

                    //Grab a snapshot
                    m_MediaProvider.RequestJpegToStream("videoinput_1:0", ms);
                    // The stream is rewound before recording to a file; SendSnapshotEvent rewinds
                    // it again before copying.
                    ms.Position = 0;

                    //Record into a file
                    if (m_SnapshotRecorder != null)
                    {
                        IonLogger.GetInstance().Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Snapshot file recording STARTED");
                        m_SnapshotRecorder.SnapshotRecordToFile("videoinput_1:0", ms);
                    }

                    //...and notify it
                    GpsManager manager = GpsManager.GetInstance();
                    // When the GPS manager instance is unavailable, the event carries the default
                    // GPS values written by SendSnapshotEvent.
                    if (manager != null)
                    {
                        SendSnapshotEvent(ms, manager.GpsPosition, topic, token);
                    }
                    else
                    {
                        SendSnapshotEvent(ms, null, topic, token);
                    }
                }
            }
        }

        /// <summary>
        /// The docking station state notification
        /// </summary>
        /// <param name="state">The state of the station</param>
        public void FireDockingStationStateBroadcast(DockerState state)
        {
            // All docking-state work is done by BodyCamHelper. The callbacks let it redraw the
            // main area, raise events and re-run the wearer check, and m_DockerOldState is passed
            // by reference so the helper's update is kept here.
            BodyCamHelper.FireDockingStationStateBroadcast(state, ref this.m_DockerOldState, this.m_DisplayScreens, this.m_FunctionKeysWorkflow, this.m_LedManager, this.RefreshMainDisplayToDefault, this.RaiseEvent, UpdateWearerId);
        }

        /// <summary>
        /// Redraws the storage, main, network and GPS areas. UpdateStorageScreen runs first because
        /// it sets the storage warning flags that the main refresh reads when choosing a warning.
        /// </summary>
        public void RefreshDisplayScreenInformation()
        {
            //Storage
            UpdateStorageScreen();

            //Main
            RefreshMainDisplayToDefault();

            // Network processing
            BodyCamHelper.UpdateNetworkScreens(this.m_NetScreenInfo, false);

            //Gps
            ForceUpdateGpsStatus();
        }

        /// <summary>
        /// Handles the function-key scenarios that are not recordings; other values are ignored.
        /// Snapshot only raises the one-shot Snapshot warning here, and only when snapshots are
        /// enabled for the first video input.
        /// </summary>
        public void OnFKScenario(BCFKScenarios fkScenario)
        {
            if (fkScenario == BCFKScenarios.Snapshot)
            {
                if (m_SnapshotRecorder == null)
                {
                    m_SnapshotRecorder = m_ServiceManager.GetService("SnapshotRecorderService") as ISnapshotRecorder;
                }

                if (m_SnapshotRecorder != null && m_SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
                {
                    m_Warning |= BCWarning.Snapshot;
                    RefreshMainDisplayToDefault();
                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                }
            }
            else if (fkScenario == BCFKScenarios.DockingMode)
            {
                m_DockingStation.SetNextDockerStateMode();
            }
            else if (fkScenario == BCFKScenarios.ToggleMuteAudio)
            {
                ToggleMuteAudio();
            }
            else if (fkScenario == BCFKScenarios.ToggleEventRecording)
            {
                ToggleEventRecording();
            }
        }

        /// <summary>
        /// Passed to the function-key workflow, so Initialize must have run first.
        /// </summary>
        public void IoRemap(int io1, int io2)
        {
            m_FunctionKeysWorkflow.IoRemap(io1, io2);
        }

        /// <summary>
        /// Returns the docking station's own result.
        /// </summary>
        public bool ForceOffload()
        {
            return m_DockingStation.ForceOffload();
        }

        /// <summary>
        /// Entry point for a transport-mode request. The system service is looked up again if
        /// Initialize did not find it, and nothing happens when it is still missing.
        /// </summary>
        public void BatteryTransportModeOn()
        {
            if (m_SystemService == null)
            {
                m_SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;
            }

            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_INFO, $"BatteryTransportModeOn triggered: is charging: {m_SystemService?.GetBatteryHelper()?.IsCharging()}, transpont on: {m_TransportModeOn}");
            if (m_SystemService != null && !m_TransportModeOn)
            {
                IBatteryHelper batteryHelper = m_SystemService.GetBatteryHelper();
                int batteryLevel = batteryHelper.GetBatteryLevel();
                // Transport mode starts only while charging or at 95% or above, and never while it
                // is already running.
                if (batteryHelper.IsCharging() || batteryLevel >= 95)
                {
                    StartTransportMode();
                }
            }
        }

        /// <summary>
        /// The thread id is kept so that Shutdown can wake and stop this worker; a later start
        /// replaces it.
        /// </summary>
        private void StartTransportMode()
        {
            // The flag is set and the event is reset before the thread starts, so the thread's
            // loop does not exit at once on a reset left over from a previous run.
            this.m_TransportModeOn = true;
            this.m_TransportModeBatLevelPhaseDone = false;
            this.m_TransportModeReset.Reset();
            Ion.Framework.Helpers.ThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
            this.m_TransportModeThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BatteryTransport", new ThreadStart(this.BatteryTransportThread), true);
        }

        /// <summary>
        /// Applies the requested state whatever the previous one was, so a repeated call fires the
        /// privacy event and sets the LEDs and warning again.
        /// </summary>
        public void PrivacyTriggered(bool enable)
        {
            m_PrivacyEnabled = enable;

            // Listeners receive the new state under the "enabled" key.
            EventManagerArgs eMA = new EventManagerArgs("BodyCamService");
            eMA["enabled"] = m_PrivacyEnabled;
            EventManager.GetInstance().Fire("BodyCamService", "BodyCamera/OnPrivacyMode", eMA);

            // Leaving privacy mode sets LED intensity back to 100 and entering it sets 25, and the
            // event fires before the LEDs change.
            if (m_PrivacyEnabled == false)
            {
                m_LedManager.SetPrivacyMode(false);
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_2, 100);
                //Remove privacy
                this.m_Warning &= ~BCWarning.Privacy;

                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
            else
            {
                m_LedManager.SetPrivacyMode(true);
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_2, 25);

                //Warn privacy
                m_Warning |= BCWarning.Privacy;

                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
        }

        #endregion

        #region "Specific and private methods"

        /// <summary>
        /// Announces the transport discharge state on System/TransportDischargeMode, with the flag
        /// under the "enable" key.
        /// </summary>
        private void FireDischargeEvent(bool on)
        {
            EventManagerArgs eMA = new EventManagerArgs("BodyCamService");
            eMA.Args.Add("enable", on);
            EventManager.GetInstance().Fire(eMA.Source, "System/TransportDischargeMode", eMA);
        }

        /// <summary>
        /// Moves the battery into the 28–30% window for transport, then waits for the cable to be
        /// removed and powers the device off. It is started only through StartTransportMode, which
        /// sets m_TransportModeOn before the thread begins.
        /// </summary>
        public void BatteryTransportThread()
        {
            try
            {
                // A null system service throws here. The catch below logs it and the mode ends
                // with m_TransportModeOn cleared.
                IBatteryHelper batteryHelper = this.m_SystemService.GetBatteryHelper();
                int batteryLevel = batteryHelper.GetBatteryLevel();
                m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "Entering Transport Mode, battery level {0}%", batteryLevel);

                // Above 30% the battery first discharges down to the 28–30% window. At 30% or
                // below it charges up to that window instead.
                if (batteryLevel > 30.0)
                {
                    m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "Transport Mode Discharging");
                    batteryHelper.SetTransportMode(true, true);
                    FireDischargeEvent(true);
                    m_LedManager.SetTransportDischargeMode(true);
                    m_Warning |= BCWarning.TransportDischarge;
                    m_Warning &= ~BCWarning.TransportCharge;
                    m_Warning &= ~BCWarning.TransportDisconnect;
                }
                else
                {
                    m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "Transport Mode Charging");
                    batteryHelper.SetTransportMode(false);
                    m_LedManager.SetTransportChargeMode(true);
                    m_Warning |= BCWarning.TransportCharge;
                    m_Warning &= ~BCWarning.TransportDischarge;
                    m_Warning &= ~BCWarning.TransportDisconnect;
                }

                // A timeout of -1 keeps the transport warning on screen for the whole procedure,
                // instead of the default 10 s.
                m_DisplayScreens.DisplayTimeout = -1;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                // Restart discharge when SoC
                while (this.m_TransportModeOn && !m_TransportModeReset.WaitOne(250))
                {
                    // In the first phase the level is polled every 250 ms until a reading falls
                    // inside the window.
                    if (!m_TransportModeBatLevelPhaseDone)
                    {
                        batteryLevel = batteryHelper.GetBatteryLevel();

                        // The window is inclusive on both ends. A level that passes the window
                        // between two readings (for example 31 then 27) is not caught here.
                        if (batteryLevel >= 28.0 && batteryLevel <= 30.0)
                        {
                            m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "Entering Transport Mode, battery level ok ({0}%)", batteryLevel);

                            FireDischargeEvent(false);
                            // The LEDs move from the charge or discharge pattern to the ready
                            // pattern, and the warning changes to the disconnect prompt.
                            m_LedManager.SetTransportReady(true);
                            m_LedManager.SetTransportChargeMode(false);
                            m_LedManager.SetTransportDischargeMode(false);
                            m_TransportModeBatLevelPhaseDone = true;
                            batteryHelper.SetTransportMode(true);
                            m_Warning &= ~(BCWarning.TransportCharge | BCWarning.TransportDischarge);
                            m_Warning |= BCWarning.TransportDisconnect;

                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            // Keeps the "disconnect" prompt on screen for 5 s before the thread
                            // starts polling for unplugging.
                            Thread.Sleep(5 * 1000);
                        }
                    }
                    else
                    {
                        // After the level is reached, unplugging the cable powers the device off,
                        // which leaves the battery in the target window for transport.
                        if (!batteryHelper.IsPlugged())
                        {
                            m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "Entering Transport Mode, Disconnected shutting down");
                            m_TransportModeOn = false;
                            SystemReboot.Reboot(true, RebootInfo.Standard);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_WARNING, "BatteryTransportThread exception: {0}", e.ToString());
            }

            // Cleared on every exit path, including exceptions, so BatteryTransportModeOn can
            // start the mode again.
            this.m_TransportModeOn = false;
        }

        #endregion

        #region Event Manager Internal Methods

        /// <summary>
        /// The "*" subscription sends every topic to ProcessEvents for the queued worker, while the
        /// listed topics also get direct handlers. System/BoardStarted and
        /// System/NetworkActiveInterfaceChanged, for example, reach both a direct handler and the
        /// queue.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();

            subscribers.Add(new EventSubscriberAttribute("*", ProcessEvents));
            subscribers.Add(new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart));
            subscribers.Add(new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized));

            subscribers.Add(new EventSubscriberAttribute("System/DockingDetection", OnDockingStationStateChange));
            subscribers.Add(new EventSubscriberAttribute("System/ActivateLog", OnActivateLog));
            subscribers.Add(new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", NetworkActiveInterfaceChange));
            subscribers.Add(new EventSubscriberAttribute("System/CheckStorageAtBootup", OnStorageReady));
            subscribers.Add(new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance));

            return subscribers.GetEnumerator();
        }

        /// <summary>
        /// Runs as a direct handler instead of through the queue.
        /// </summary>
        public void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
            // The setup QR reader is stopped once security is initialised, unless a QR code is
            // being applied at that moment.
            if (!m_QrCodeHelper.ApplyQRCodeInProgress)
            {
                m_QrCodeHelper.StopQrCodeReader(false);
            }
        }

        /// <summary>
        /// Empty first-phase handler for System/BoardStarted; the work is done in OnPostCpuStart.
        /// </summary>
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Second-phase board-start handler. It starts the setup QR reader when security is not yet
        /// initialised, starts the function-key workflow, and then either sets up LEDs and
        /// recording or, for one board and product pairing, enters transport mode.
        /// </summary>
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            if (InitialSetupNeeded)
            {
                m_QrCodeHelper.StartQrCodeReader();
            }

            //Start FK workflow
            m_FunctionKeysWorkflow.Start();

            // One board and product pairing skips the LED, on-demand and record-on-boot setup. It
            // enters transport mode once setup is done, or when the QR reader stops.
            if (m_BoardType != BoardInfoBoardType.BoardInfo_Achilles || m_ProductId != BoardInfoProductId.BodyCamProto2)
            {
                //Update all leds
                ManageSilentMode(Silent);

                // update mode on-demand
                BodyCamHelper.EnableOnDemandRecording(this.m_ServiceManager);

                // Either the boot-time event or the stored setting starts the recording scenarios.
                // Scenarios that are not recording scenarios are skipped.
                if (m_RecordOnBootup || RecordOnBoot)
                {
                    //Start bootup recording scenario if relevant
                    m_FunctionKeysWorkflow.GetScenarioIds.ForEach(x =>
                    {
                        // GetScenario may return another scenario type, which the as cast turns
                        // into null.
                        FKRecordingScenario fk = m_FunctionKeysWorkflow.GetScenario(x) as FKRecordingScenario;
                        //VOD-3848, a no-op when not a recorder scenario
                        fk?.StartRecordingOnBootup();
                    });
                }
            }
            else if (!InitialSetupNeeded)
            {
                this.StartTransportMode();
            }
        }

        [EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
        {
            // The docking flag is passed on even when the station is missing; the Ethernet screen
            // is activated only on one board type.
            bool dockerFound = Convert.ToBoolean((e as EventManagerArgs).Args["stationState"]);

            if (m_DockingStation != null)
            {
                // The flag is updated before the Ethernet screen is activated, so IsDocked already
                // reads the new value.
                m_DockingStation.DockerFound = dockerFound;

                if (dockerFound)
                {
                    if (m_BoardType == BoardInfoBoardType.BoardInfo_AchillesV2)
                    {
                        m_DisplayScreens.ActivateEthernetScreen();
                    }
                }
            }
        }

        /// <summary>
        /// Only events whose module is "bodycam", in any letter case, change the log settings;
        /// other modules are ignored.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eMA = (EventManagerArgs)e;
            if (string.Compare(eMA["module"] as string, "bodycam", true) == 0)
            {
                // The casts throw if "enable" or "level" is missing or of another type.
                m_LogActive = (bool)eMA["enable"];
                m_LogLevel = (int)eMA["level"];

                m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_INFO, "BodyCamService: Log Active set to {0} at level {1}.", m_LogActive, m_LogLevel);

                // propagation
                m_FunctionKeysWorkflow.OnActivateLog(m_LogActive, m_LogLevel);
                m_DockingStation.OnActivateLog(m_LogActive);
            }
        }

        /// <summary>
        /// Passes the new active interface name to the docking station. The queued copy of the same
        /// topic refreshes the network screens separately.
        /// </summary>
        [EventSubscriber("System/NetworkActiveInterfaceChanged")]
        public void NetworkActiveInterfaceChange(object sender, string topicName, EventArgs e)
        {
            string activeInterface = (string)((EventManagerArgs)e)["activeInterface"];
            m_DockingStation.ActiveInterface = activeInterface;
        }

        /// <summary>
        /// Shows evidence upload progress in the main area: current 3 and total 10 display as
        /// "Upload: 3/10 ". A malformed event is logged instead of thrown.
        /// </summary>
        [EventSubscriber("System/UploadingOnClearance")]
        public void OnUploadingOnClearance(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eMA = (EventManagerArgs)e;
                m_ClearanceIsUploading = (bool)eMA["enabled"];
                int currentEvidence = (int)eMA["currentevidence"];
                int totalEvidence = (int)eMA["totalevidence"];

                // An upload with zero items shows no progress and brings back the default display
                // timeout.
                if (m_ClearanceIsUploading && totalEvidence > 0)
                {
                    m_DisplayScreens.DisplayTimeout = -1;
                    m_DisplayScreens.RefreshMainDetail(string.Format("Upload: {0}/{1} ", currentEvidence, totalEvidence));
                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                }
                else
                {
                    m_DisplayScreens.DisplayTimeout = this.m_DefaultDisplayTimeout;
                    m_DisplayScreens.RefreshMainDetail("");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_ERROR, ex.ToString());
            }
        }

        /// <summary>
        /// Fires one snapshot event carrying the JPEG bytes, the token and the GPS fields. Defaults
        /// are written first and replaced when a position is given, so listeners always find every
        /// gps key.
        /// </summary>
        private void SendSnapshotEvent(MemoryStream ms, IGpsPosition gpsPosition, string topic, string token)
        {
            ms.Position = 0;
            // The event is stamped with the current UTC time and the "bcservice" source.
            EventManagerArgs eMA = new EventManagerArgs(DateTime.UtcNow, "bcservice");
            if (ms != null)
            {
                eMA["data"] = ms.ToArray();
            }

            eMA.TopicName = topic;
            eMA["token"] = token;

            // Set GPS info to default value if gpsPosition is NULL
            eMA["gps.ticks"] = 0;
            eMA["gps.status"] = GpsStatus.Stopped.ToString();
            eMA["gps.acc"] = 0;
            eMA["gps.speed"] = 0;
            eMA["gps.latitude"] = 0;
            eMA["gps.longitude"] = 0;
            eMA["gps.heading"] = 0;
            eMA["gps.accuracy"] = 0;

            // Actual GPs value in eMA
            if (null != gpsPosition)
            {
                eMA["gps.ticks"] = gpsPosition.Timestamp.Ticks;
                eMA["gps.status"] = gpsPosition.Status.ToString();
                eMA["gps.acc"] = gpsPosition.Acceleration;
                eMA["gps.speed"] = gpsPosition.Speed;
                eMA["gps.latitude"] = gpsPosition.Latitude;
                eMA["gps.longitude"] = gpsPosition.Longitude;
                eMA["gps.heading"] = gpsPosition.Heading;
                eMA["gps.accuracy"] = gpsPosition.Accuracy;
            }

            EventManager.GetInstance().Fire("bcservice", topic, eMA);
        }

        /// <summary>
        /// Runs on its own pool thread. The snapshot recorder records the burst to file and is
        /// given both streams to fill; then two events are fired on the same topic and token, one
        /// from each stream.
        /// </summary>
        private void HandleSnapshotBurstMode(string token, string topic)
        {
            m_BurstModeCurrentlyRunning = true;
            MemoryStream snapshot = new MemoryStream();
            MemoryStream burstlast = new MemoryStream();
            IGpsPosition burstlastGps = null;
            IGpsPosition snapshotGps = null;

            // get photos
            IonLogger.GetInstance().Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Snapshot Burst recording STARTED");
            // The GPS arguments are passed as null, so both burst events carry the default GPS
            // values.
            m_SnapshotRecorder.BurstModeSnapshotRecordToFile("videoinput_1:0", snapshot, burstlast, m_MediaProvider, snapshotGps, burstlastGps);

            //send first
            burstlast.Position = 0;
            this.SendSnapshotEvent(snapshot, snapshotGps, topic, token);
            this.SendSnapshotEvent(burstlast, burstlastGps, topic, token);

            IonLogger.GetInstance().Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Snapshot Burst recording ENDED");
            m_BurstModeCurrentlyRunning = false;
        }

        /// <summary>
        /// Create a background process to make sure the blocking methods from the Display class does not block the main thread
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            // All recording instructions run on this one thread, in the order they were added. The
            // wait handle wakes it; instructions added without a Set stay queued until a later Set
            // or a recording state change wakes the thread.
            BodyCamHelper.ProcessRecordingInstructions(() => m_StopProcessRecordingInstructions, m_RecordingInstructionsResetEvent, m_RecordingInstructions, m_MediaRecorder, ref m_LatestRecState, RefreshMainDisplayToDefault, m_DisplayScreens, this.m_ServiceManager);
        }

        private void RefreshAutoShutdownTimer()
        {
            // The timer runs only when enabled, the time is positive, no firmware upgrade is in
            // progress, no counted stream is open and USB is not known to be connected. An unknown
            // cable state (null) does not block it. Every call reschedules from now, so each event
            // that calls this restarts the full countdown: 5 minutes means 300 s.
            if (this.AutoShutdownEnabled && this.AutoShutdownTime > 0 && !this.m_FirmwareUpgradeStarted && this.m_RegistredStream < 1 && !(this.m_UsbCableConnected.HasValue && this.m_UsbCableConnected.Value))
            {
                // AutoShutdownTime is in minutes and the timer takes seconds, so 30 min gives 1800
                // s.
                this.m_AutoShutdownTimer.ScheduleTaskInSeconds(this.AutoShutdownTime * 60);
            }
            else
            {
                this.m_AutoShutdownTimer.CancelTimer();
            }
        }

        private void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            // Expiry powers the device off with reason AutoShutdown rather than rebooting.
            SystemReboot.Reboot(true, RebootInfo.AutoShutdown);
        }

        #endregion

        #region "Notification handler"

        /// <summary>
        /// Processes evebts and put them in a event queue for a background thread to handle.
        /// This is done to prevent from blocking the 24/7 event subscriber thread
        /// </summary>
        /// <param name="sender">The originator</param>
        /// <param name="topicName">The topic of the notification</param>
        /// <param name="e">Event arguments</param>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Every topic is queued, and topics with no case are dropped by the worker.
            this.m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        /// <summary>
        /// Function running into a dedicated thread in backgroung
        /// </summary>
        private void ProcessNotificationQueued()
        {
            // An exception from one event is logged and the loop goes on to the next, so one bad
            // event does not stop event handling. Events are handled strictly one at a time in
            // arrival order.
            while (!this.m_StopProcessNotificationQueued)
            {
                try
                {
                    // Dequeues with a 250 ms timeout, so the stop flag is checked at least that
                    // often.
                    EventManagerArgs eventArgs = this.m_EventQueue.DequeueBlock(this.m_ProcessQueueTimeout);
                    if (eventArgs == null)
                    {
                        continue;
                    }

                    switch (eventArgs.TopicName)
                    {
                        // On board start, the stored mute state is applied to the LEDs and the
                        // auto-shutdown countdown is evaluated.
                        case "System/BoardStarted":
                            UpdateMuteAudioMode();
                            RefreshAutoShutdownTimer();
                            break;

                        case "BCFunctionKey/StateChange":
                            // The workflow is null until Initialize creates it, and key events
                            // before that are dropped.
                            if (this.m_FunctionKeysWorkflow != null)
                            {
                                // Any function-key press cancels an identify pattern in progress
                                // and brings the display timeout back to the default.
                                if (this.m_IdentifyHaptics != null)
                                {
                                    this.m_IdentifyHaptics.Stop();
                                    this.m_IdentifyHaptics = null;
                                    this.m_DisplayScreens.DisplayTimeout = this.m_DefaultDisplayTimeout;
                                }

                                // Key evaluation runs on this worker thread, in order with the
                                // other queued events.
                                m_FunctionKeysWorkflow.Evaluate();
                            }

                            break;

                        case "VideoInput/RecordingStateChanged":
                            lock (m_LockRecObject)
                            {
                                this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"VideoInput_RecordingStateChanged 1: {eventArgs["state"]} - m_LatestRecState: {m_LatestRecState}");
                                // Only "on" moves the state forward, and only from None. An event
                                // recording already tracked as ERecording keeps that state when
                                // the recorder confirms it.
                                if (Convert.ToString(eventArgs["state"]) == "on")
                                {
                                    // The recording LED is switched on for any started recording,
                                    // whatever kind is tracked.
                                    this.m_LedManager.StartRecording();

                                    //We don't know anymore which kind of recording was requested from FK notification...
                                    if (m_LatestRecState == BCRecordingState.None)
                                    {
                                        // The recorder's event does not say which kind of
                                        // recording started, so an unexplained start is shown as
                                        // continuous.
                                        m_LatestRecState = BCRecordingState.CRecording;
                                    }
                                }
                                else
                                {
                                    this.m_LedManager.StopRecording();
                                    // Any state other than "on" is treated as stopped.
                                    // UpdateWearerId runs afterwards because a wearer scan is not
                                    // started during a recording and may now be due.
                                    m_LatestRecState = BCRecordingState.None;
                                    UpdateWearerId();
                                }

                                // (RemoteWebLib) - update of the recording instruction list
                                m_RecordingInstructionsResetEvent.Set();

                                this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"VideoInput_RecordingStateChanged 2: {eventArgs["state"]} - m_LatestRecState: {m_LatestRecState}");

                                // Monitor locks are re-entrant, so the nested lock in
                                // RefreshMainDisplayToDefault does not block while this handler
                                // holds m_LockRecObject.
                                this.RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            }

                            // A QR scan for wearer info is stopped as soon as any recording is
                            // active.
                            if (this.m_QrCodeHelper.QrCodeReaderStarted && m_LatestRecState != BCRecordingState.None)
                            {
                                this.m_QrCodeHelper.StopPublicInfoQrMode();
                            }

                            break;

                        case "Recorder/OnDemandRecording":
                            lock (m_LockRecObject)
                            {
                                this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Recorder_OnDemandRecording: {eventArgs["state"]} - m_LatestRecState: {m_LatestRecState} - client: {eventArgs["client"]}");
                                if (Convert.ToString(eventArgs["state"]) == "on")
                                {
                                    // A remote on-demand start (any client other than loopback)
                                    // during an event recording turns it into a continuous
                                    // recording on screen. Local requests leave the state as it
                                    // is.
                                    if (Convert.ToString(eventArgs["client"]) != "127.0.0.1" && m_LatestRecState == BCRecordingState.ERecording)
                                    {
                                        m_LatestRecState = BCRecordingState.CRecording;
                                        this.RefreshMainDisplayToDefault();
                                        m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                    }
                                }
                                this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Recorder_OnDemandRecording 2: {eventArgs["state"]} - m_LatestRecState: {m_LatestRecState}");
                            }

                            if (this.m_QrCodeHelper.QrCodeReaderStarted && m_LatestRecState != BCRecordingState.None)
                            {
                                this.m_QrCodeHelper.StopPublicInfoQrMode();
                            }

                            break;

                        // The resource report arrives as XML under "infoxml" and carries the
                        // battery, memory and storage figures.
                        case "System/ResourcesChanged":
                            if (eventArgs["infoxml"] != null)
                            {
                                ManageSystemResourcesChanged((XElement)eventArgs["infoxml"]);
                            }

                            if (AutoAccessPoint)
                            {
                                UpdateAccessPointMode();
                            }

                            break;

                        // The Shutdown warning gets a 60 s display timeout, and
                        // RefreshMainDisplayToDefault shows it even while a QR reader or upload
                        // owns the main area.
                        case "System/Shutdown":
                            m_HapticsManager.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
                            m_DisplayScreens.DisplayTimeout = 60000;
                            m_Warning |= BCWarning.Shutdown;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            break;

                        case "System/MicroCBooted":
                            //Refresh ALL STATUS Leds uppon MicroC reboot
                            m_DisplayScreens.CurrentScreen = m_DisplayScreens.CurrentScreen;
                            m_LedManager.Refresh();
                            break;

                        case "System/RebootTriggered":
                        {
                            // A missing shutdown value converts to false, which is handled as a
                            // reboot.
                            bool shutdown = Convert.ToBoolean(eventArgs["shutdown"]);
                            // Enum.Parse throws on an unknown or missing "info", and the loop's
                            // catch logs it, so no warning is shown for that event.
                            RebootInfo info = (RebootInfo)Enum.Parse(typeof(RebootInfo), Convert.ToString(eventArgs["info"]), true);
                            if (shutdown && info == RebootInfo.LowBattery)
                            {
                                m_Warning |= BCWarning.ShutdownLowBattery;
                            }
                            else if (shutdown)
                            {
                                m_Warning |= BCWarning.Shutdown;
                            }
                            else
                            {
                                m_Warning |= BCWarning.Reboot;
                            }

                            m_DisplayScreens.DisplayTimeout = 60000;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            break;
                        }

                        case "System/FirmwareUpgradeStarted":
                            // 600000 ms keeps the update warning on screen for 10 minutes, and the
                            // auto-shutdown countdown is cancelled while the upgrade runs.
                            m_DisplayScreens.DisplayTimeout = 600000;
                            m_Warning |= BCWarning.FirmwareUpdate;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            this.m_FirmwareUpgradeStarted = true;
                            this.RefreshAutoShutdownTimer();
                            break;

                        case "System/FirmwareUpgradeFailed":
                            // Clears the in-progress warning and raises the one-shot failure
                            // warning with a long haptic pulse, then lets auto shutdown resume.
                            m_DisplayScreens.DisplayTimeout = this.m_DefaultDisplayTimeout;
                            m_Warning &= ~BCWarning.FirmwareUpdate;
                            m_Warning |= BCWarning.FirmwareUpdateFailed;
                            this.RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                            this.m_FirmwareUpgradeStarted = false;
                            this.RefreshAutoShutdownTimer();
                            break;

                        case "System/ResetConfiguration":
                            // A 60 s display timeout with the ResetConfiguration warning, which
                            // RefreshMainDisplayToDefault also shows while a QR reader is active.
                            m_DisplayScreens.DisplayTimeout = 60000;
                            m_Warning |= BCWarning.ResetConfiguration;
                            this.RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            break;

                        case "BodyCam/QrCodeReaderStarted":
                            // A reader start clears any old scan message, holds the display for 10
                            // minutes (600000 ms) and puts the LEDs in QR mode.
                            m_QRCodeScanError = null;
                            m_DisplayScreens.DisplayTimeout = 600000;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            LedManager.GetInstance().QRCodeMode(true);
                            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Event: BodyCam/QrCodeReaderStarted");

                            break;

                        case "BodyCam/QrCodeReaderStopped":
                            // A reader stop restores the default timeout and the normal LEDs, and
                            // UpdateWearerId may start a wearer scan again if an id is still
                            // required.
                            m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            LedManager.GetInstance().QRCodeMode(false);
                            UpdateWearerId();
                            if (m_BoardType == BoardInfoBoardType.BoardInfo_Achilles && m_ProductId == BoardInfoProductId.BodyCamProto2 && !m_TransportModeOn)
                            {
                                StartTransportMode();
                            }
                            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Event: BodyCam/QrCodeReaderStopped");

                            break;

                        case "BodyCam/QrCodeConfigScanned":
                            m_QRCodeScanError = null;
                            bool isValid = Convert.ToBoolean(eventArgs["isValid"]);
                            bool stopAcquisition = Convert.ToBoolean(eventArgs["stopAcquisition"]);
                            this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Event: BodyCam/QrCodeConfigScanned ( isValid:{isValid} / stopAcquisition:{stopAcquisition})");
                            // Silent mode is lifted during handling so that the success or error
                            // feedback is felt. On success it is restored; on failure Silent is
                            // turned off and saved.
                            bool silentMode = this.Silent;
                            if (silentMode)
                            {
                                this.ManageSilentMode(false);
                            }

                            ManageScannedQRCode(isValid, Convert.ToString(eventArgs["errorCode"]), Convert.ToString(eventArgs["infoCode"]));
                            if (isValid)
                            {
                                m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                                if (stopAcquisition)
                                {
                                    // The argument passed depends on the OEM id read from the
                                    // board.
                                    m_QrCodeHelper.StopQrCodeReader(BoardInfoWrapper.GetOemId() == BoardInfoOemId.Renlato);
                                }

                                if (silentMode)
                                {
                                    this.ManageSilentMode(true);
                                }
                            }
                            else
                            {
                                m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                                this.Silent = false;
                                if (this.m_QrCodeHelper.QrCodeAddPublicInfo && !this.m_QrCodeHelper.WaitValidWearerId)
                                {
                                    if (stopAcquisition)
                                    {
                                        this.m_QrCodeHelper.StopQrCodeReader(false);
                                    }
                                }
                            }
                            break;

                        case "BodyCam/QrCodeWearerIdChanged":
                            // With no scan timer running, the wearer-id scan ends immediately with
                            // success feedback.
                            if (this.m_QrCodeHelper.QrCodeScanTimer == null)
                            {
                                m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                                this.m_QrCodeHelper.StopQrCodeReader(false);
                            }

                            string wearerId = Convert.ToString(eventArgs["wearerId"]);
                            string language = Convert.ToString(eventArgs["language"]);
                            this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_WARNING, "Event: BodyCam/QrCodeWearerIdChanged ( wearerId:" + wearerId + ", language:" + language + " )");
                            break;

                        case "System/RecordOnBoot":
                            m_RecordOnBootup = Convert.ToBoolean(eventArgs["active"]);
                            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Event: System/RecordOnBoot ( active:{m_RecordOnBootup} )");
                            break;

                        // An event without "full" is only logged, as not full, and leaves the
                        // warnings unchanged.
                        case "Recorder/StorageStateChanged":
                            bool isFull = false;
                            if (eventArgs["full"] != null)
                            {
                                isFull = Convert.ToBoolean(eventArgs["full"]);
                                var previousWarning = m_Warning;
                                if (isFull)
                                {
                                    this.m_Warning |= BCWarning.ArchiveFull;
                                    m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                                }
                                else
                                {
                                    this.m_Warning &= ~BCWarning.ArchiveFull;
                                }

                                // The screen is refreshed only when the flag changed, so repeated
                                // reports of the same state do not redraw.
                                if (previousWarning != m_Warning)
                                {
                                    RefreshMainDisplayToDefault();
                                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                }
                            }

                            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Event: Recorder/StorageStateChanged ( full:{isFull} )");
                            break;

                        case "System/DriveListChanged":
                            if (eventArgs["action"] != null)
                            {
                                string action = Convert.ToString(eventArgs["action"]);
                                bool refreshMainScreen = false;
                                this.m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Event: System/DriveListChanged ( " + action + " )");
                                // A repeated "removed" finds the flag already set and neither
                                // redraws nor pulses again.
                                if (action == "removed")
                                {
                                    if (!m_Warning.HasFlag(BCWarning.StorageRemoved))
                                    {
                                        this.m_Warning |= BCWarning.StorageRemoved;
                                        refreshMainScreen = true;
                                    }
                                }
                                else if (action == "ready")
                                {
                                    // "ready" clears the storage warnings only if one is set, so
                                    // the screen refresh and haptic pulse happen only on a real
                                    // change.
                                    if (m_Warning.HasFlag(BCWarning.StorageFull) || m_Warning.HasFlag(BCWarning.StorageRemoved) || m_Warning.HasFlag(BCWarning.ArchiveFull) || m_Warning.HasFlag(BCWarning.UnformattedStorage))
                                    {
                                        this.m_Warning &= ~BCWarning.UnformattedStorage;
                                        this.m_Warning &= ~BCWarning.StorageFull;
                                        this.m_Warning &= ~BCWarning.StorageRemoved;
                                        this.m_Warning &= ~BCWarning.ArchiveFull;
                                        refreshMainScreen = true;
                                    }
                                }
                                else if (action == "added")
                                {
                                    this.m_Warning &= ~BCWarning.UnformattedStorage;
                                    this.m_Warning &= ~BCWarning.StorageFull;
                                    this.m_Warning &= ~BCWarning.StorageRemoved;
                                    this.m_Warning &= ~BCWarning.ArchiveFull;
                                    // "added" clears the warnings without a refresh; the following
                                    // "ready" or resource update redraws the screen.
                                    refreshMainScreen = false;
                                }

                                if (refreshMainScreen)
                                {
                                    this.RefreshMainDisplayToDefault();
                                    m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                    this.m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                                }
                            }

                            break;

                        case "System/GpsStatusChanged":
                            if (eventArgs["status"] != null)
                            {
                                // An unknown status name makes Enum.Parse throw, which the loop
                                // logs. Only Started counts as connected.
                                bool connected = ((GpsStatus)Enum.Parse(typeof(GpsStatus), (string)eventArgs["status"], true)) == GpsStatus.Started;
                                if (connected)
                                {
                                    m_DisplayScreens.RefreshGPSStatus(true);
                                }
                                else
                                {
                                    m_DisplayScreens.RefreshGPSStatus(false);
                                }

                                if (m_GpsConnected != connected)
                                {
                                    m_GpsConnected = connected;
                                }

                                m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Event: System/GpsStatusChanged ( status:{eventArgs["status"]} )");
                            }

                            break;

                        // All three network topics lead to the same redraw from m_NetScreenInfo.
                        case "System/NetworkConnectionStatusChanged":
                        case "System/NetworkActiveInterfaceChanged":
                        case "System/IpChange":
                            BodyCamHelper.UpdateNetworkScreens(this.m_NetScreenInfo, false);
                            break;

                        case "System/Identify":
                            if (eventArgs["state"] != null)
                            {
                                // With no duration the identify pattern lasts 30 s, and the
                                // display timeout is given in ms (30 s = 30000).
                                int seconds = 30;
                                if (eventArgs["duration"] != null)
                                {
                                    seconds = Convert.ToInt32(eventArgs["duration"]);
                                }

                                if (Convert.ToString(eventArgs["state"]) == "on")
                                {
                                    // A new "on" stops any pattern still running before starting
                                    // another, so only one handle is kept.
                                    this.m_IdentifyHaptics?.Stop();
                                    this.m_IdentifyHaptics = this.m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.Identify);
                                    this.m_DisplayScreens.DisplayTimeout = seconds * 1000;
                                    this.m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                }
                                else
                                {
                                    if (this.m_IdentifyHaptics != null)
                                    {
                                        this.m_IdentifyHaptics.Stop();
                                        this.m_IdentifyHaptics = null;
                                    }

                                    this.m_DisplayScreens.DisplayTimeout = this.m_DefaultDisplayTimeout;
                                }
                            }

                            break;

                        // Only the listed attribute names are acted on. The list can also be the
                        // one SendWearerIdUpdateEvent builds for this service's own wearer-id
                        // change.
                        case "Configuration/ConfigurationChanged":
                            List<ConfigurationChangedInfo> configInfoList = eventArgs["ChangedList"] as List<ConfigurationChangedInfo>;
                            if (configInfoList != null)
                            {
                                foreach (ConfigurationChangedInfo configInfo in configInfoList)
                                {
                                    if (configInfo.AttributeName.CompareTo("system.magnetometer.iscalibrated") == 0)
                                    {
                                        Ion.Framework.Service.PropertyDescription isCalibrated = this.m_ServiceManager.GetPropertyDescription("system.magnetometer.iscalibrated");
                                        if (isCalibrated != null && Convert.ToBoolean(isCalibrated.Value))
                                        {
                                            this.m_Warning &= ~BCWarning.MagnetometerNotCalibrated;
                                            this.m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.Short);
                                            RefreshMainDisplayToDefault();
                                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                                        }
                                    }
                                    else if (configInfo.AttributeName.CompareTo("system.cellular.type") == 0)
                                    {
                                        BodyCamHelper.UpdateNetworkScreens(this.m_NetScreenInfo, false);
                                    }
                                    else if (configInfo.AttributeName.CompareTo("bodycamera.currentwearerid") == 0)
                                    {
                                        // Covers wearer-id changes from any source, including the
                                        // erase inside UpdateWearerId. After an erase the id is
                                        // empty, so this second call does not erase again.
                                        this.UpdateWearerId();
                                    }
                                    else if (configInfo.AttributeName.CompareTo("videoinput_1:0.recording.muteaudio") == 0)
                                    {
                                        this.UpdateMuteAudioMode();
                                    }
                                    else if (configInfo.AttributeName.CompareTo("bodycamera.autoshutdownenabled") == 0)
                                    {
                                        this.RefreshAutoShutdownTimer();
                                    }
                                    else if (configInfo.AttributeName.CompareTo("bodycamera.autoshutdowntime") == 0)
                                    {
                                        this.RefreshAutoShutdownTimer();
                                    }
                                }
                            }

                            break;

                        // Web server readiness triggers a redraw of every screen area, then brings
                        // the main screen forward.
                        case "Web/ServerReady":
                            RefreshDisplayScreenInformation();
                            m_DisplayScreens.CurrentScreen = BCScreens.Main;
                            break;

                        case "StreamManager/RegisterSink":
                        case "StreamManager/UnregisterSink":
                            string id = eventArgs["Id"] as string;
                            // The Id is read with "as string", so an Id that is not a string is
                            // ignored instead of throwing.
                            if (id != null && (id.StartsWith("Rtp") || id.StartsWith("MediaBufferCallback") || id.StartsWith("MediaFileWriter")))
                            {
                                // Only Rtp, MediaBufferCallback and MediaFileWriter sinks are
                                // counted. Every register/unregister pair keeps the count at zero
                                // when idle, and any value of 1 or more blocks auto shutdown.
                                m_RegistredStream += eventArgs.TopicName == "StreamManager/RegisterSink" ? 1 : -1;

                                this.RefreshAutoShutdownTimer();
                            }

                            break;

                        case "InputPin/StateChange":
                            // Any input pin change counts as activity and restarts the
                            // auto-shutdown countdown.
                            this.RefreshAutoShutdownTimer();
                            break;


                        // Redraws the main area without changing the current screen.
                        case "BodyCam/StopTimerQrRefreshDisplay":
                            this.RefreshMainDisplayToDefault();
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // ResetAbort cancels the abort so the loop continues; only the stop flag ends
                    // it.
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.TRCMOD_BDVR, TraceLevel.TRCLVL_ERROR, "ProcessNotificationQueued exception {0}", ex);
                }
            }
        }

        /// <summary>
        /// Mirrors the recorder's muteaudio property on the LEDs. A missing property shows audio as
        /// not muted.
        /// </summary>
        private void UpdateMuteAudioMode()
        {
            bool isMuteAudio = false;
            Ion.Framework.Service.PropertyDescription muteAudioProp = this.m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.muteaudio");
            if (muteAudioProp != null)
            {
                isMuteAudio = Convert.ToBoolean(muteAudioProp.Value);
            }

            this.m_LedManager.SetMuteAudioMode(isMuteAudio);
        }

        private void ToggleMuteAudio()
        {
            // When the mute property is missing, nothing is toggled or saved.
            Ion.Framework.Service.PropertyDescription muteAudioProp = this.m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.muteaudio");

            if (this.m_MediaRecorder == null)
            {
                this.m_MediaRecorder = this.m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }

            if (muteAudioProp != null)
            {
                // The mute flag is toggled through the recorder service and saved at once. If the
                // recorder service cannot be found, the cast call throws.
                bool muteAudio = Convert.ToBoolean(muteAudioProp.Value);
                var prop = new Ion.Framework.Service.PropertyDescription(new PropertyName(muteAudioProp.Name, muteAudioProp.AlternateName), !muteAudio);
                ((IService)this.m_MediaRecorder).SetProperty(prop);
                ((IService)this.m_MediaRecorder).SaveProperties();
            }
        }

        /// <summary>
        /// Works out whether the access point of the first network interface should be on, and
        /// writes the value only if it differs. An unknown or disconnected cable gives on, and a
        /// connected cable gives off. On the dock-station board and OEM pairing, a floating USB
        /// supply also gives on.
        /// </summary>
        private void UpdateAccessPointMode()
        {
            Ion.Framework.Service.PropertyDescription apPorp = this.m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");

            if (this.m_SystemService == null)
            {
                this.m_SystemService = this.m_ServiceManager.GetService("SystemService") as ISystemService;
            }

            // With no access-point property, nothing is changed.
            if (apPorp != null)
            {
                bool currentApVal = Convert.ToBoolean(apPorp.Value);
                bool apExpectedVal = false;

                // only for Dock Station, the access point is activated if powered in DC.
                if (m_BoardType == BoardInfoBoardType.BoardInfo_AchillesV2 && m_OemId == BoardInfoOemId.Torravo)
                {
                    if (!(this.m_UsbCableConnected.HasValue && this.m_UsbCableConnected.Value) || UsbHelper.SupplyType == PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT)
                    {
                        apExpectedVal = true;
                    }
                }
                else if (!(this.m_UsbCableConnected.HasValue && this.m_UsbCableConnected.Value))
                {
                    apExpectedVal = true;
                }

                // Properties are written and saved only on a change, so repeated resource events
                // do not save over and over.
                if (currentApVal != apExpectedVal)
                {
                    Ion.Framework.Service.PropertyDescription prop = new Ion.Framework.Service.PropertyDescription(new PropertyName(apPorp.Name, apPorp.AlternateName), apExpectedVal);
                    this.m_SystemService.SetProperties(new List<Ion.Framework.Service.PropertyDescription> { prop });
                    this.m_SystemService.SaveProperties();
                }
            }
        }

        private void ToggleEventRecording()
        {
            // Any active recording, continuous or event, counts as recording, so the toggle stops
            // it.
            bool isRecording = m_LatestRecState != BCRecordingState.None;
            EventRecordingTriggered(isRecording);
        }

        /// <summary>
        /// Sets the storage warning flags from the storage manager's volume list and draws the
        /// storage status. Any volume named Unformatted, in any letter case, sets
        /// UnformattedStorage, and any full volume sets StorageFull. When both hold, the full
        /// status is drawn last and is the one that stays on screen.
        /// </summary>
        private void UpdateStorageScreen()
        {
            List<StorageManager.StorageProfileInfo> volumeInfoList = StorageManager.GetInstance().StorageProfileList();
            // An empty list raises StorageRemoved only once boot-time storage checking has
            // reported in. Before that, having no volumes is expected.
            if (volumeInfoList.Count == 0)
            {
                if (this.m_IsStorageReady)
                {
                    this.m_Warning |= BCWarning.StorageRemoved;
                    m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                }
            }
            else
            {
                this.m_Warning &= ~BCWarning.StorageRemoved;
                bool unformatted = false;
                bool isFull = false;
                volumeInfoList.ForEach(x =>
                {
                    if (string.Compare(x.VolumeName, "Unformatted", true) == 0)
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
                    this.m_Warning |= BCWarning.UnformattedStorage;
                }
                else
                {
                    this.m_Warning &= ~BCWarning.UnformattedStorage;
                }

                if (isFull)
                {
                    m_DisplayScreens.RefreshStorageStatus(true, true, false, 0);
                    this.m_Warning |= BCWarning.StorageFull;
                }
                else
                {
                    this.m_Warning &= ~BCWarning.StorageFull;
                }
            }
        }

        /// <summary>
        /// Turns the scan result into a localised message in m_QRCodeScanError. The four
        /// wearer-related errors share one message, and any other parsed error gives the
        /// unknown-error message.
        /// </summary>
        private void ManageScannedQRCode(bool isValid, string errorCode, string infoCode)
        {
            if (!isValid)
            {
                // An invalid code with no error code leaves the message empty, so nothing is
                // shown. An unknown error name makes Enum.Parse throw.
                if (!String.IsNullOrEmpty(errorCode))
                {
                    QrCodeErrors error = (QrCodeErrors)Enum.Parse(typeof(QrCodeErrors), errorCode);
                    if (error == QrCodeErrors.InvalidAdminPassword)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidadminpassword");
                    }
                    else if (error == QrCodeErrors.InvalidCloudProvider)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidcloud");
                    }
                    else if (error == QrCodeErrors.InvalidLanguage)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidlanguage");
                    }
                    else if (error == QrCodeErrors.InvalidOemId)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidoemid");
                    }
                    else if (error == QrCodeErrors.InvalidSilentMode)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidsilentmode");
                    }
                    else if (error == QrCodeErrors.InvalidWifiSsidAndPasskey)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifi");
                    }
                    else if (error == QrCodeErrors.InvalidAddApn)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidaddnetwork");
                    }
                    else if (error == QrCodeErrors.MalformedQrCode)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidqrcode");
                    }
                    else if (error == QrCodeErrors.SaveParamsFailed)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsaveparams");
                    }
                    else if (error == QrCodeErrors.SetParamsFailed)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsetparams");
                    }
                    else if (error == QrCodeErrors.UnknownParam)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknownparams");
                    }
                    else if (error == QrCodeErrors.InvalidWearerIdRequired)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                    }
                    else if (error == QrCodeErrors.InvalidWearerIdResetWhenCharging)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                    }
                    else if (error == QrCodeErrors.InvalidCurrentWearerId)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                    }
                    else if (error == QrCodeErrors.InvalidWearerLanguage)
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                    }
                    else
                    {
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknown");
                    }
                }
            }
            else
            {
                // For a valid scan infoCode must name a QrCodeInfos value, or Enum.Parse throws.
                // Only ApnFound and NoWifi produce a message.
                QrCodeInfos info = (QrCodeInfos)Enum.Parse(typeof(QrCodeInfos), infoCode);
                if (info == QrCodeInfos.ApnFound)
                {
                    m_QRCodeScanError = m_DisplayScreens.GetString("qrapnfound");
                }
                else if (info == QrCodeInfos.NoWifi)
                {
                    m_QRCodeScanError = m_DisplayScreens.GetString("qrnoWifi");
                }
            }

            // Any message holds the main area until the QR display timer clears it.
            if (m_QRCodeScanError != null)
            {
                this.RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                this.m_QrCodeHelper.RefreshDisplayTimer();
            }
        }

        /// <summary>
        /// Reads the memory, battery and storage entries from the resource report. Each entry is
        /// optional, and a missing memory figure counts as 0%, which never triggers the memory
        /// reboot.
        /// </summary>
        private void ManageSystemResourcesChanged(XElement root)
        {
            //Memory signals sometimes high level (OVER), critical to reboot BodyCam
            string memoryCurrentStr = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "memory")?.Attribute("current")?.Value;
            int memCurrent = 0;
            if (!String.IsNullOrWhiteSpace(memoryCurrentStr))
            {
                // A value that does not parse leaves memCurrent at 0.
                int.TryParse(memoryCurrentStr, out memCurrent);
            }

            //Display battery status
            XElement batteryResource = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");
            if (batteryResource != null)
            {
                if (m_LedManager == null)
                {
                    m_LedManager = LedManager.GetInstance();
                }

                // Both the level and status attributes must exist, or the lookup throws before the
                // try below, and the notification loop logs the exception.
                double level = Convert.ToDouble(batteryResource.Attribute("level").Value);
                string status = Convert.ToString(batteryResource.Attribute("status").Value);
                bool usbCableConnected = false;

                m_DisplayScreens.RefreshBatteryStatus(status, level);
                // The docking station receives the level and is told that a reading is now
                // available.
                this.m_DockingStation.CurrentLevel = level;
                this.m_DockingStation.BatteryLevelAvailable = true;

                try
                {
                    switch (status)
                    {
                        case "Charging":
                        case "Plugged":
                            // The second argument marks the battery as full from 99% upward.
                            m_LedManager.BatteryStatus(true, level >= 99.0);
                            usbCableConnected = true;
                            //Check if too high
                            bool isDockStation = this.m_BoardType == BoardInfoBoardType.BoardInfo_AchillesV2 && this.m_OemId == BoardInfoOemId.Torravo;
                            // The reboot needs the battery above 95%, and memory above 85% on
                            // other boards or at least 95% on the dock-station pairing. Level 97
                            // with memory 90 reboots a body camera but not the dock station.
                            if (level > 95.0 && ((!isDockStation && memCurrent > 85) || memCurrent >= 95))
                            {
                                m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_CRITICAL, $"BodyCamService Memory too low ({memCurrent}%), rebooting");
                                SystemReboot.Reboot(false, RebootInfo.Standard);
                            }

                            break;

                        case "Discharging":
                            m_LedManager.BatteryStatus(false, false);
                            // On battery the cable counts as connected while docked, so docking
                            // also holds off auto shutdown.
                            usbCableConnected = this.IsDocked;
                            break;

                        default:
                            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_WARNING, "BodyCamService ignoring unsupported battery status '" + status + "'.");
                            break;

                    }

                }
                catch (Exception e) { m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "ManageSystemResourcesChanged Exception ", e); }

                // The first battery report always sets the cable state (null before), so the
                // auto-shutdown timer is evaluated at least once after boot. After that it runs
                // only on a change.
                if (!this.m_UsbCableConnected.HasValue || usbCableConnected != this.m_UsbCableConnected.Value)
                {
                    this.m_UsbCableConnected = usbCableConnected;
                    this.RefreshAutoShutdownTimer();
                }

            }

            // The percentage display is skipped while a storage warning is active, so a bad volume
            // is not shown as a usage figure.
            if (!m_Warning.HasFlag(BCWarning.StorageFull) && !m_Warning.HasFlag(BCWarning.StorageRemoved) && !m_Warning.HasFlag(BCWarning.UnformattedStorage))
            {
                //Display storage status
                XElement storageResource = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "storage");
                if (storageResource != null && storageResource.Attribute("totalphysic") != null)
                {
                    string[] splitValues = storageResource.Attribute("totalphysic").Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // At least four fields are needed, and fields 1 and 2 are read as free and
                    // total. With free 25 and total 100 the display shows 75% used. A total of 0
                    // is treated as removed storage and avoids dividing by zero.
                    if (splitValues.Length > 3)
                    {
                        double free = Convert.ToDouble(splitValues[1]);
                        double total = Convert.ToDouble(splitValues[2]);
                        if (total == 0)
                        {
                            m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                            this.m_Warning |= BCWarning.StorageRemoved;
                        }
                        else
                        {
                            double percent = Math.Round((total - free) / total * 100.0);
                            m_DisplayScreens.RefreshStorageStatus(true, false, false, (int)percent);
                        }
                    }
                }
            }
        }

        [EventSubscriber("System/CheckStorageAtBootup")]
        private void OnStorageReady(object sender, string topicName, EventArgs e)
        {
            this.m_IsStorageReady = true;
        }

        private void ManageSilentMode(bool active)
        {
            // Silent mode reaches the command manager, LEDs, haptics and display, and is then
            // announced on BCSilentMode/StateChange.
            this.m_CmdSystemManager?.SetSilentMode(active);
            LedManager.GetInstance().SetSilentMode(active);
            this.m_HapticsManager?.SetSilentMode(active);
            m_DisplayScreens.RefreshSilentModeStatus(active);

            EventManagerArgs eMA = new EventManagerArgs("bcservice");
            eMA["state"] = active ? "on" : "off";
            EventManager.GetInstance().Fire("bcservice", "BCSilentMode/StateChange", eMA);
        }

        /// <summary>
        /// The default language for OLED display depends of the CurrentWearerId capability
        /// </summary>
        private void UpdateOledLanguage()
        {
            // With no wearer the default language is used; otherwise the wearer's own language is
            // used.
            if (String.IsNullOrWhiteSpace(this.CurrentWearerId))
            {
                m_DisplayScreens.Language = this.DefaultDisplayLanguage;
            }
            else
            {
                m_DisplayScreens.Language = this.CurrentWearerLanguage;
            }

            m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_INFO, "UpdateOledLanguage: The OLED Language is set to {0}", m_DisplayScreens.Language.ToString());
        }

        /// <summary>
        /// Central redraw of the main OLED area, called by most handlers after a state change. It
        /// reads m_Warning, m_LatestRecState and the QR and upload flags, and clears the one-shot
        /// warnings once they are shown.
        /// </summary>
        private void RefreshMainDisplayToDefault()
        {
            // While a QR reader, a clearance upload or a QR message owns the main area, only the
            // QR message or the shutdown, firmware-update and reset warnings are shown.
            if (!m_QrCodeHelper.QrCodeReaderStarted && !m_ClearanceIsUploading && String.IsNullOrEmpty(m_QRCodeScanError))
            {
                // The recording indicator is read under the recording lock so that it matches the
                // state written by the event thread.
                if ((BCWarning.None == m_Warning))
                {
                    lock (m_LockRecObject)
                    {
                        // Passing null clears any warning text before the recording status is
                        // drawn.
                        m_DisplayScreens.RefreshWarningStatus(null);
                        if (m_LatestRecState == BCRecordingState.CRecording)
                        {
                            // The two flags encode three states: continuous draws (true, false),
                            // event draws (true, true) and idle draws (false, false).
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
                    // When several warnings are set, only the first flag in this order is shown.
                    // Snapshot, FirmwareUpdateFailed and RecorderNotReady are one-shot: they are
                    // cleared once shown, while the others stay until their handler clears them.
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
                // In this branch a scan message comes first, then the three blocking warnings.
                // Failing both, the main area names the active QR mode: the wearer-info scan or
                // the initial setup.
                if (!string.IsNullOrEmpty(m_QRCodeScanError))
                {
                    m_DisplayScreens.RefreshMainDetail(m_QRCodeScanError);
                }
                else if (m_Warning.HasFlag(BCWarning.Shutdown) ||
                    m_Warning.HasFlag(BCWarning.ResetConfiguration) || m_Warning.HasFlag(BCWarning.FirmwareUpdate))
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
                else
                {
                    if (m_QrCodeHelper.QrCodeAddPublicInfo)
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qruseronlystarted"));
                    }
                    else if (m_QrCodeHelper.InitialSetupNeeded)
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qrinitialstarted"));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the wearer QR scan and the stored id in line with docking, the required flag and
        /// the current id. It is called from property setters, PostInitialize, docking changes,
        /// recording stops and QR reader stops, and each branch acts only when the current state
        /// calls for it.
        /// </summary>
        private void UpdateWearerId()
        {
            if (this.IsDocked)
            {
                // When the wearer id is erased on docking, the change is saved and announced so
                // that clients see it without refreshing.
                if (WearerIdResetWhenCharging && !string.IsNullOrWhiteSpace(CurrentWearerId))
                {
                    // erase for security when docked if the flag is needed to avoid this behavior
                    m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Erasing Wearer ID!");
                    // Assigning through the property also logs the deletion and resets the wearer
                    // language to the default.
                    CurrentWearerId = string.Empty;

                    this.SaveProperties();

                    // fire event about CurrentWearerId passes from non-empty to empty,
                    // to avoid having to manually refresh if Ion is used
                    this.SendWearerIdUpdateEvent();
                }

                if (m_QrCodeHelper.QrCodeReaderStarted)
                {
                    m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Stopping the Wearer ID QR scan!");
                    m_QrCodeHelper.StopPublicInfoQrMode();
                }
            }
            else
            {
                // When a wearer is required and none is set, a wearer scan starts unless a scan is
                // already running or a recording is in progress.
                if (WearerIdRequired && string.IsNullOrWhiteSpace(CurrentWearerId))
                {
                    // Set even when the scan cannot start, so that a later invalid QR scan does
                    // not stop a reader that is waiting for a valid id.
                    this.m_QrCodeHelper.WaitValidWearerId = true;
                    // start the info QR scan mode
                    // do not start if already scanning or if a recording is in progress
                    if (!m_QrCodeHelper.QrCodeReaderStarted && CurrentRecordingState == BCRecordingState.None)
                    {
                        m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, $"Starting Weared ID scan mode !!! WearerIdRequired={WearerIdRequired}. QRCodeStarted={m_QrCodeHelper.QrCodeReaderStarted}. . CurrentWearerId Empty? {String.IsNullOrWhiteSpace(CurrentWearerId)}");
                        m_QrCodeHelper?.StartPublicInfoQrMode();
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_ERROR, "UpdateWearerId The PublicInfoQrMode is already running.");
                    }
                }
                else
                {
                    // The scan is stopped when an id arrives by another route, or when a wearer id
                    // is no longer required.
                    if (m_QrCodeHelper.QrCodeReaderStarted && !string.IsNullOrWhiteSpace(CurrentWearerId))
                    {
                        m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Wearer ID was Set with the IonApi, stopping the Wearer ID scan QR mode");
                        m_QrCodeHelper?.StopPublicInfoQrMode();
                    }
                    else if (m_QrCodeHelper.QrCodeReaderStarted && !WearerIdRequired)
                    {
                        m_Logger.Log(TraceModule.TRCMOD_ALWAYSLOG, TraceLevel.TRCLVL_DEBUG, "Wearer ID was No longer Required, stopping the Wearer ID scan QR mode");
                        m_QrCodeHelper?.StopPublicInfoQrMode();
                    }
                }
            }
        }

        /// <summary>
        /// Fires Configuration/ConfigurationChanged with one entry for the wearer id. The attribute
        /// name is built from ComponentName, so it matches the queued handler's
        /// bodycamera.currentwearerid case only when the component name is bodycamera.
        /// </summary>
        private void SendWearerIdUpdateEvent()
        {
            List<ConfigurationChangedInfo> configInfoList = new List<ConfigurationChangedInfo>();
            var configInfo = new ConfigurationChangedInfo
            {
                Instance = this,
                PropInfo = this.GetType().GetProperty("CurrentWearerId"),
                AttributeName = ComponentName + ".currentwearerid",
                PropertyName = "CurrentWearerId",
            };
            configInfoList.Add(configInfo);

            EventManagerArgs eMA = new EventManagerArgs(m_ComponentName);
            eMA["ChangedList"] = configInfoList;
            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eMA);
        }

        /// <summary>
        /// Redraws the GPS icon from the cached state without waiting for a new GPS event.
        /// </summary>
        private void ForceUpdateGpsStatus()
        {
            m_DisplayScreens.RefreshGPSStatus(m_GpsConnected);
        }

        #endregion

        #region Event Subscriptions

        /// <summary>
        /// The data-transfer watcher is implemented by the docking station, and the registration id
        /// comes from it.
        /// </summary>
        public string Register(IDataTransfertStatus client)
        {
            return ((IDataTransfertWatcher)m_DockingStation).Register(client);
        }

        public void Unregister(string id)
        {
            ((IDataTransfertWatcher)m_DockingStation).Unregister(id);
        }

        #endregion
    }
}
