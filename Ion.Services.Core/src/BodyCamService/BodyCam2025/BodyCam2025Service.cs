/*
 * Runs the body camera device service. It loads its configuration, exposes wearer, metadata,
 * language, docking, streaming and auto-shutdown settings as properties, and implements the menu
 * bridge that the on-device OLED menu calls for readings and actions. Events received through the
 * "*" subscription are queued and drained by one background thread, which updates the recording
 * state, LEDs, network info, battery and USB state, QR-code configuration and the auto-shutdown
 * timer. Record requests become instructions in a shared list, guarded by m_LockRecObject and the
 * list itself, and a second thread hands them to BodyCamHelper. LEDs, haptics, speaker, OLED
 * contrast and flashlight all go through ManagePeripheralBehaviour, which applies either the
 * stored levels or fixed do-not-disturb levels.
 */
using FtpServer.Commands;
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Exceptions;
using Ion.Framework.Helpers;
using Ion.Framework.Json;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Bluetooth.Common;
using Ion.Services.Core.BodyCamService.Common;
using Ion.Services.Core.Configuration;
using Ion.Services.Core.Data;
using Ion.Services.Core.DebugControl;
using Ion.Services.Core.Oled;
using Ion.Services.Media.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Ion.Services.Core.BodyCamService.BodyCam2025
{
    /// <summary>
    /// Defines bodycamera service and its settings.
    /// </summary>
    [DisplayName("Body Camera Service")]
    [Description("Body Camera Service")]
    [ServiceIdentifier("BodyCam2025Service")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCam2025Service",
                "Body Camera",
                 "internalservice",
                 "Internal Services",
                 Ion.Framework.HealthCheckState.unknown)]
    internal class BodyCam2025Service : Common.BaseBodyCamService, Bwc2025Menu.Interfaces.IMenuBridge, IEventSubscribers
    {
        #region Constants

        /// <summary>
        /// Menu levels are small discrete indexes, not hardware values. OLED contrast, haptics and
        /// speaker each have two levels (0 and 1) and the LEDs have six (0 to 5).
        /// SetMenuPeripheralSettings rejects anything outside these inclusive bounds, and the
        /// Next...Option methods wrap within them.
        /// </summary>
        private const uint MAX_OLED_CONTRAST_LEVEL = 1;
        private const uint MIN_OLED_CONTRAST_LEVEL = 0;
        private const uint MAX_LED_INTENSITY_LEVEL = 5;
        private const uint MIN_LED_INTENSITY_LEVEL = 0;
        private const uint MAX_HAPTIC_LEVEL = 1;
        private const uint MIN_HAPTIC_LEVEL = 0;
        private const uint MAX_SPEAKER_VOLUME_LEVEL = 1;
        private const uint MIN_SPEAKER_VOLUME_LEVEL = 0;
        /// <summary>
        /// BLE_TIMER_TIMEOUT_MS is the polling period of m_BleTimeoutTimer while the scanner
        /// reports Enabled. BLE_SCANNING_TIMEOUT_MS is passed to the scanner itself in
        /// StartBleScan, so one 60 s scan is polled every 5 s for new devices.
        /// </summary>
        private const int BLE_TIMER_TIMEOUT_MS = 5000;
        private const int BLE_SCANNING_TIMEOUT_MS = 60000;
        /// <summary>
        /// Holster battery levels at or below this value count as low: 10 is low, 11 is not.
        /// </summary>
        private const int BLE_HOLSTER_LOW_BATTERY_LEVEL = 10;
        /// <summary>
        /// Limit passed to the battery facade when transport mode is requested, either from the
        /// menu or through BatteryTransportModeOn.
        /// </summary>
        private const uint TRANSPORT_MODE_MAX_PCT = 30;
        /// <summary>
        /// Length of the one-shot window during which IsSnapshotRecentlyTaken reports true after
        /// TakeSnapshot.
        /// </summary>
        private const int SNAPSHOT_TIMER_MS = 3000;
        /// <summary>
        /// Number of video tag names. NextTagIndex wraps at this count, and GetCurrentTagName names
        /// exactly indexes 0 to 2.
        /// </summary>
        private const int MAX_VIDEO_TAG = 3;
        /// <summary>
        /// Tone settings for the single beep played after the speaker level is changed through its
        /// setter.
        /// </summary>
        private const int FEEDBACK_TONE_DURATION_MS = 200;
        private const int FEEDBACK_TONE_VOLUME = 50;
        /// <summary>
        /// Top of the hardware LED intensity range. SetAllPeripheral scales a menu level L to L *
        /// 30 / 5 in integer arithmetic, so level 3 gives 18 and level 5 gives 30.
        /// </summary>
        private const int LED_INTENSITY_MAX = 30;

        /// <summary>
        /// Fixed levels applied while do-not-disturb is on. The LED value is used for both the
        /// front and top LEDs, giving 1 * 30 / 5 = 6 on each, and ManagePeripheralBehaviour also
        /// forces the flashlight off in this mode.
        /// </summary>
        private const uint DND_MODE_LED_INTENSITY_LEVEL = 1;
        private const uint DND_MODE_SPEAKER_VOLUME_LEVEL = 0;
        private const uint DND_MODE_HAPTIC_LEVEL = 0;
        private const uint DND_MODE_OLED_CONTRAST_LEVEL = 1;

        /// <summary>
        /// Type filter passed to the BLE scanner so that only devices of type "holster" reach the
        /// scanned list.
        /// </summary>
        private static readonly List<string> HOLSTER_TYPE_FILTER = new List<string>() { "holster" };
        #endregion

        #region Fields

        /// <summary>
        /// Docking station handling.
        /// </summary>
        private readonly BodyCam2025DockingStation m_DockingStation;

        /// <summary>
        /// Thread safe event queue.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();

        /// <summary>
        /// -1 means the event-processing thread was never obtained or has already been stopped.
        /// Shutdown checks it before stopping the thread, and the other thread ids below follow the
        /// same convention.
        /// </summary>
        private int m_ThreadId = -1;

        /// <summary>
        /// True when main thread loop needs to be stopped.
        /// </summary>
        private bool m_StopProcessNotificationQueued = false;

        /// <summary>
        /// Timeout period before checking if event queue is empty.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;

        /// <summary>
        /// Value indicates that recorder must be started on bootup.
        /// </summary>
        private bool m_RecordOnBootup = false;

        /// <summary>
        /// Obtained when the agent has started
        /// </summary>
        private IMediaRecorder m_MediaRecorder = null;

        #region bodycam recording states

        /// <summary>
        /// Lists the recording itme to process
        /// </summary>
        private readonly List<BodyCamHelper.RecordingInstruction> m_RecordingInstructions = new List<BodyCamHelper.RecordingInstruction>();
        /// <summary>
        /// Wakes the recording-instruction thread. It is set after new instructions are queued,
        /// after each recording state change from the video input, and by Shutdown so a waiting
        /// thread can see its stop flag. Being auto-reset, one Set releases one wait.
        /// </summary>
        private readonly AutoResetEvent m_RecordingInstructionsResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// the background thread id
        /// </summary>
        private int m_RecordingInstructionsThreadId = -1;

        /// <summary>
        /// the current Recording state
        /// </summary>
        private BCRecordingState m_LatestRecState = BCRecordingState.None;

        /// <summary>
        /// to stop the background thread
        /// </summary>
        private bool m_StopProcessRecordingInstructions = false;

        /// <summary>
        /// Lock for Recording state related actions.
        /// </summary>
        private readonly object m_LockRecObject = new object();

        #endregion

        #region Auto-Shutdown

        /// <summary>
        /// Timer to shutdown device after timeout
        /// </summary>
        private IonTimer m_AutoShutdownTimer = null;

        #endregion

        /// <summary>
        /// board in firmware upgrade
        /// </summary>
        private readonly bool m_FirmwareUpgradeStarted;

        /// <summary>
        /// Simple count of the number registered stream or file recording
        /// </summary>
        private int m_RegistredStream = 0;

        /// <summary>
        /// the pro setting continous setting
        /// </summary>
        private readonly bool m_ContinuousRecEnabled;

        /// <summary>
        /// Used to know if the USB cord in connected or not.
        /// </summary>
        private bool? m_UsbCableConnected = null;

        /// <summary>
        /// regroup all network information (wifi, lte, eth)
        /// </summary>
        private BodyCamHelper.UpdateNetworkInfo m_NetInfo = null;

        /// <summary>
        /// Last battery status string and level (see m_LastBatteryLevel) taken from
        /// System/ResourcesChanged. The menu reads them through BatteryStatusGetter, and they start
        /// as empty and 0 until the first such event.
        /// </summary>
        private string m_LastBatteryStatus = string.Empty;

        /// <summary>
        /// Created in Initialize. Event handlers, the language setters and SetAllPeripheral
        /// dereference it, so they rely on Initialize having run.
        /// </summary>
        private Bwc2025Menu.Bwc2025Menu m_Menu = null;

        /// <summary>
        /// Created in the constructor, it answers dev-mode queries and OnEnableDevMode, and is
        /// disposed and nulled in Shutdown.
        /// </summary>
        private DebugFacade m_DebugFacade = null;

        /// <summary>
        /// Obtained in Initialize and used here only to enter transport mode.
        /// </summary>
        private Ion.Framework.IBatteryFacade m_BatteryFacade;

        private double m_LastBatteryLevel = 0;

        /// <summary>
        /// True only while the last System/GpsStatusChanged status parsed to Connected; it starts
        /// false.
        /// </summary>
        private bool m_LastGpsConnection = false;

        /// <summary>
        /// OnPostCpuStart takes both interfaces from the same "BleCentralService" instance, so
        /// scanning and pairing share one service.
        /// </summary>
        private IBleCentralScanner m_BleScanner;
        private IBleCentralPairing m_BlePairing;
        /// <summary>
        /// Holsters discovered during the current scan session, deduplicated by device name. The
        /// list only grows until ResetCurrentScanIndex clears it.
        /// </summary>
        private readonly List<IBleScannedDeviceInfo> m_BleScannedDeviceInfos = new List<IBleScannedDeviceInfo>();
        private readonly System.Timers.Timer m_BleTimeoutTimer;
        private bool m_IsCurrentlyScanning;
        /// <summary>
        /// m_CurrentScannedIndex indexes m_BleScannedDeviceInfos and m_CurrentHolsterIndex indexes
        /// m_BleDeviceHolsterInfos. Both wrap to 0, and the menu shows them 1-based.
        /// </summary>
        private int m_CurrentScannedIndex;
        private int m_CurrentHolsterIndex;
        /// <summary>
        /// Paired holsters, reloaded from the pairing service at post-start, after pairing and
        /// unpairing results, and on the menu refresh actions.
        /// </summary>
        private List<IBleDeviceHolsterInfo> m_BleDeviceHolsterInfos;
        /// <summary>
        /// The holster whose live state (battery, online, drawn) the menu shows. It is null when no
        /// holster is paired or before RefreshCurrentHolster runs.
        /// </summary>
        private IBleDeviceHolsterInfo m_CurrentBleDeviceInfo;

        /// <summary>
        /// Upload progress from System/UploadingOnClearance, shown by the menu as current of total
        /// evidence.
        /// </summary>
        private bool m_ClearanceIsUploading;
        private int m_ClearanceCurrentEvidence;
        private int m_ClearanceTotalEvidence;
        /// <summary>
        /// Starts as empty metadata so its getters work before InitializeDatabase, which replaces
        /// it with the stored values.
        /// </summary>
        private GarsavikUserMetadata m_GarsavikMetadata = new GarsavikUserMetadata();
        /// <summary>
        /// Cycles 0 to 4 through NextMetadataIndex and selects the field that GetCurrentMetadata
        /// shows.
        /// </summary>
        private int m_CurrentMetadataIndex;
        private int m_CurrentTagIndex;
        /// <summary>
        /// One-shot timer with no Elapsed handler. Only its Enabled flag is read, as a "snapshot
        /// just taken" indicator.
        /// </summary>
        private readonly System.Timers.Timer m_SnapshotTimer;
        /// <summary>
        /// Set by the SpeakerVolumeLevel setter and consumed by SetAllPeripheral, which plays one
        /// beep and clears it.
        /// </summary>
        private bool m_PlayToneFeedbackOnSpeakerSetting;
        /// <summary>
        /// Looked up once in the constructor. SetAllPeripheral copies its name and alternate name
        /// to build each flashlight on/off write.
        /// </summary>
        private readonly PropertyDescription m_FlashlightPropertyDescription;
        /// <summary>
        /// Flashlight state is kept only in memory, not in configuration.
        /// </summary>
        private bool m_FlashlightEnabled;
        private int m_CacheCleanShellThreadId = -1;
        /// <summary>
        /// Signalled in Shutdown to end the wait loop of CacheCleanShellThread. Being manual-reset,
        /// it stays signalled afterwards.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        #endregion

        #region Constructor

        public BodyCam2025Service() : base("bodycamera", true)
        {
            // Registers each code-defined property with the base service. The last four pass a
            // method group, either IsGarsavikOem or IsAutoShutdownSupported, next to the name, and
            // the AutoShutdownEnabled getter applies the same support check again.
            base.AddPropertyRegInfo("WearerIdRequired");
            base.AddPropertyRegInfo("WearerIdResetWhenCharging");
            base.AddPropertyRegInfo("CurrentWearerId");
            base.AddPropertyRegInfo("CurrentWearerLanguage");
            base.AddPropertyRegInfo("IsSilentModeSupported");
            base.AddPropertyRegInfo("IsPrivacyModeSupported");
            base.AddPropertyRegInfo("IsMuteModeSupported");
            base.AddPropertyRegInfo("IsDoNotDisturbModeSupported");
            base.AddPropertyRegInfo("IsMuteModeEnabled");
            base.AddPropertyRegInfo("IsDoNotDisturbModeEnabled");
            base.AddPropertyRegInfo("DefaultDisplayLanguage");
            base.AddPropertyRegInfo("OffloadPresent");
            base.AddPropertyRegInfo("AllowRtspStream");
            base.AddPropertyRegInfo("AutoAccessPoint");
            base.AddPropertyRegInfo("UsbType");
            base.AddPropertyRegInfo("MaxCurrent");
            base.AddPropertyRegInfo("NowCurrent");
            base.AddPropertyRegInfo("NowVoltage");
            base.AddPropertyRegInfo("RecordOnBoot");
            base.AddPropertyRegInfo("GarsavikFieldsIonApi", IsGarsavikOem);
            base.AddPropertyRegInfo("GarsavikLoginIonApi", IsGarsavikOem);
            base.AddPropertyRegInfo("AutoShutdownEnabled", IsAutoShutdownSupported);
            base.AddPropertyRegInfo("AutoShutdownTime", IsAutoShutdownSupported);

            // Process debug facade after this service.
            m_DebugFacade = DebugFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);

            // Ble timer
            m_BleTimeoutTimer = new System.Timers.Timer
            {
                Interval = BLE_TIMER_TIMEOUT_MS,
                AutoReset = true
            };

            // AutoReset false makes this a one-shot timer. It elapses SNAPSHOT_TIMER_MS after
            // Start and then its Enabled flag drops to false, which is what
            // IsSnapshotRecentlyTaken reports.
            m_SnapshotTimer = new System.Timers.Timer
            {
                Interval = SNAPSHOT_TIMER_MS,
                AutoReset = false
            };

            // The BLE timer auto-resets, so once StartBluetoothScanRoutine starts it, it keeps
            // refreshing the scanned list every 5 s until StopBluetoothScanRoutine.
            m_BleTimeoutTimer.Elapsed += (BleTimerTimeout);
            // The docking station is created here, enabled from OffloadPresent in
            // InitializeDatabase and initialized in Initialize.
            m_DockingStation = new BodyCam2025DockingStation();
            // Looked up in the constructor, before InitializeDatabase or Initialize.
            // SetAllPeripheral later builds every flashlight write from this description.
            m_FlashlightPropertyDescription = m_ServiceManager.GetPropertyDescription("illuminator_1:0.activated");
        }

        #endregion

        /// <summary>
        /// Returns false and marks health critical with ConfigLoadError when creating or reading
        /// the configuration throws. A failure confined to parsing the stored metadata is only
        /// logged and replaced by empty metadata, so it does not fail initialization.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // Builds the database from the embedded BodyCam2025ServiceConfiguration.xml
                // resource and then loads m_Configuration from it. Every configuration-backed
                // getter in this class reads m_Configuration, so this must succeed before they are
                // used.
                CreateDatabase(new string[] { "BodyCam2025ServiceConfiguration.xml" },
                                new string[] { "BodyCam2025ServiceConfiguration" },
                                Resource.ResourceManager);
                // Read the database in order to initialize
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("BodyCam2025Service", GetType().Name, typeof(BodyCam2025ServiceConfiguration), false);

                try
                {
                    // Login and fields are stored as two separate serialized strings. Both must
                    // parse, or the whole metadata falls back to empty.
                    m_GarsavikMetadata = new GarsavikUserMetadata(GarsavikLogin.DeserializeGarsavikFieldsArrayFromString(Convert.ToString(m_Configuration["GarsavikLogin"])), GarsavikField.DeserializeGarsavikFieldsArrayFromString(Convert.ToString(m_Configuration["GarsavikFields"])));
                }
                catch (Exception exception)
                {
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, String.Format("Error while deserializing GARSAVIK metadata: {0}", exception));
                    m_GarsavikMetadata = new GarsavikUserMetadata();
                }

                // Must follow the configuration load, because OffloadPresent reads
                // m_Configuration.
                m_DockingStation.SetDockingStationEnable(OffloadPresent);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONSYSTEM, Ion.Framework.Logging.TraceLevel.Error, string.Format("{0}", e));
                HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.critical;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, Ion.Framework.HealthCheckErrorCode.ConfigLoadError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fires the wearer id change event at most once per call, as soon as a CurrentWearerId
        /// entry is found. The event fires before base.SetProperties applies the batch, so
        /// listeners are notified before the new value is written.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            foreach (PropertyDescription newProperty in properties)
            {
                if (newProperty.Name == "CurrentWearerId")
                {
                    SendWearerIdUpdateEvent();
                    break;
                }
            }
            return base.SetProperties(properties);
        }

        /// <summary>
        /// Order matters here. The base and the function-key workflow come first, and either
        /// returning false aborts. The menu is built before the threads start, because the queue
        /// thread pushes notifications to it. Any exception marks health critical and returns
        /// false, and only a complete run sets health to healthy.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                {
                    return false;
                }

                if (!InitializeFunctionKeysWorkflow(false))
                {
                    return false;
                }

                // A saved wearer language takes precedence over the default. An empty saved
                // language falls back to DefaultDisplayLanguage.
                DefaultWearerLanguage = DefaultDisplayLanguage;
                string startupLanguage;
                if (string.IsNullOrEmpty(CurrentWearerLanguage))
                {
                    startupLanguage = DefaultDisplayLanguage;
                }
                else
                {
                    startupLanguage = CurrentWearerLanguage;
                }

                // The menu gets this service as its bridge, so it calls back into the getters and
                // actions in the Menu regions at the end of this class.
                m_Menu = new Bwc2025Menu.Bwc2025Menu(this, startupLanguage);

                // Start Background Processing thread
                var threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
                // Event-processing thread: it drains m_EventQueue until
                // m_StopProcessNotificationQueued is set.
                m_ThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessEvents", ProcessNotificationQueued, true, null);

                // Recording-instruction thread: it passes the shared instruction list, the reset
                // event and the recording state to BodyCamHelper.
                m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", ProcessRecordingInstructions, true, null);

                // The timer is only created here. RefreshAutoShutdownTimer schedules it, first
                // when System/BoardStarted reaches the queue.
                m_AutoShutdownTimer = new IonTimer("BodyCamServiceAutoShutdownTimer");
                m_AutoShutdownTimer.ExpirationCallback += OnAutoShutdownTimerExpired;

                // Cache cleaning writes into the Linux /proc tree, so it is skipped on the
                // emulator and its thread id stays -1.
                if (false == ConfigurationSettings.GetInstance().IsEmulator)
                {
                    m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread, true, null);
                }

                m_BatteryFacade = this.SystemService.GetBatteryFacade();
                m_DockingStation.Initialize();

                // Network flags start false and LTE starts undefined. BodyCamHelper.UpdateNetwork
                // fills them in PostInitialize and on each network event.
                m_NetInfo = new BodyCamHelper.UpdateNetworkInfo(m_ServiceManager, this.SystemService)
                {
                    EthConnected = false,
                    WifiConnected = false,
                    VpnConnected = false,
                    VpnEnable = false,
                    LteState = BodyCamHelper.LteState.Undefined,
                };
            }
            catch (Exception exception)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.critical;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, Ion.Framework.HealthCheckErrorCode.Error);
                m_Logger.Log(TraceModule.BODYCAMERA, "BodyCamService initialization error:", exception);
                return false;
            }

            HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Pushes the stored wearer id to the command system manager and takes the first network
        /// snapshot that the menu getters read.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            m_CmdSystemManager.SetWearerId(CurrentWearerId);
            BodyCamHelper.UpdateNetwork(m_NetInfo, false);
        }

        /// <summary>
        /// Each thread is stopped by raising its stop signal first and then waiting up to 1000 ms
        /// through StopThread. The recording thread's reset event is also set, so a wait on it
        /// returns and the stop flag can be seen. An exception in any step skips the remaining
        /// steps, base.Shutdown included, and is only logged.
        /// </summary>
        public override void Shutdown()
        {
            try
            {
                var threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();

                // Stop the shell cache cleaning
                if (-1 != m_CacheCleanShellThreadId)
                {
                    // Setting the manual-reset event makes WaitOne return true, which ends the
                    // while loop in CacheCleanShellThread.
                    m_CacheCleanShellReset.Set();
                    threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
                    m_CacheCleanShellThreadId = -1;
                }

                // Stop background processing thread
                if (m_ThreadId != -1)
                {
                    // ProcessNotificationQueued checks this flag between dequeue attempts, so the
                    // loop ends after the event currently being handled.
                    m_StopProcessNotificationQueued = true;
                    threadManager.StopThread(m_ThreadId, 1000);
                    m_ThreadId = -1;
                }

                // Remove all menus
                OledManager.GetInstance().Dispose();

                // Stop recording thread
                if (m_RecordingInstructionsThreadId != -1)
                {
                    m_StopProcessRecordingInstructions = true;
                    m_RecordingInstructionsResetEvent.Set();
                    threadManager.StopThread(m_RecordingInstructionsThreadId, 1000);
                    m_RecordingInstructionsThreadId = -1;
                }

                // The debug facade, BLE timer and menu are released after the threads that use
                // them have been asked to stop.
                m_DebugFacade.Dispose();
                m_DebugFacade = null;
                m_BleTimeoutTimer.Stop();
                m_BleTimeoutTimer.Dispose();
                m_Menu.Dispose();
                m_Menu = null;

                base.Shutdown();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONSYSTEM, Ion.Framework.Logging.TraceLevel.Error, $"BodycamService::Shutdown exception appear: {e}");
            }
        }

        /// <summary>
        /// Clean the cached memory
        /// </summary>
        private void CacheCleanShellThread()
        {
            // The first wait is 0 ms, so the first sync and cache drop happen as soon as the
            // thread starts.
            int cacheCleanTime = 0;
            int countMinute = 0;
            // WaitOne with a timeout returns false when the time runs out and true once
            // m_CacheCleanShellReset is set, so each timeout runs one pass and the signal ends the
            // loop.
            while (false == m_CacheCleanShellReset.WaitOne(cacheCleanTime))
            {
                try
                {
                    // sync flushes dirty pages first, so that writing "1" to
                    // /proc/sys/vm/drop_caches can release the page cache.
                    string tmpResult = LinuxHelper.ExecuteLinuxCommand("sync");
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "CacheCleanShellThread: Sync done {0}", tmpResult);
                    System.IO.File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "CacheCleanShellThread: Clean Cache done.");

                    // clean the cached memory every 30 seconds for the first four passes, then every 30 minutes
                    if (4 > countMinute)
                    {
                        // Traced timeline: passes run at 0, 30, 60, 90 and 120 s while countMinute
                        // rises from 1 to 4. The pass at 120 s switches to 1,800,000 ms. From then
                        // on countMinute stays 5, neither branch runs, and the interval stays 30
                        // minutes.
                        countMinute++;
                        cacheCleanTime = 30000;
                        m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", cacheCleanTime, countMinute);
                    }
                    else if (4 == countMinute)
                    {
                        countMinute++;
                        cacheCleanTime = 1800000;
                        m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "CacheCleanShellThread: Setting the period at {0} ms", cacheCleanTime);
                    }
                }
                catch (Exception e)
                {
                    // A failing pass is logged and the loop keeps its current interval.
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, "CacheCleanShellThread exception: " + e.ToString());
                }
            }
        }

        #region Property Handler

        /// <summary>
        /// Metadata to be attached to any recording.
        /// </summary>
        [Property(ComponentAttributeName = "#.iprofields",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Operator,
                    WriteAccess = (uint)PropertyAccessLevel.Service,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = true)]
        public string GarsavikFieldsIonApi
        {
            // Serializes the in-memory fields rather than the stored string, so it reflects the
            // last accepted value.
            get { return GarsavikField.SerializeGarsavikFieldArrayToString(m_GarsavikMetadata.Fields); }
            set
            {
                // Parsing happens before the count check, so a malformed string fails in the
                // deserializer. Either failure leaves both the metadata and the configuration
                // unchanged.
                GarsavikField[] request = GarsavikField.DeserializeGarsavikFieldsArrayFromString(value);

                if (request.Length != 5)
                {
                    throw new InvalidRangeException("The request must have exactly 5 fields");
                }

                m_GarsavikMetadata.Fields = request;

                // The accepted fields are re-serialized for storage, so the configuration holds
                // the serializer's form rather than the raw request text.
                m_Configuration["GarsavikFields"] = GarsavikField.SerializeGarsavikFieldArrayToString(m_GarsavikMetadata.Fields);

                // last task.
                SendGarsavikMetadataEvent();
            }
        }

        /// <summary>
        /// Security token to connect on garsavik server.
        /// </summary>
        [Property(ComponentAttributeName = "#.iprologin",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Operator,
                    WriteAccess = (uint)PropertyAccessLevel.Service,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = true)]
        public string GarsavikLoginIonApi
        {
            // Unlike the fields setter, the login setter does no count or content check before
            // storing and firing the metadata event.
            get { return GarsavikLogin.SerializeGarsavikLoginToString(m_GarsavikMetadata.Login); }
            set
            {
                m_GarsavikMetadata.Login = GarsavikLogin.DeserializeGarsavikFieldsArrayFromString(value);
                m_Configuration["GarsavikLogin"] = GarsavikLogin.SerializeGarsavikLoginToString(m_GarsavikMetadata.Login);

                // last task.
                SendGarsavikMetadataEvent();
            }
        }

        /// <summary>
        /// True when id must be entered at startup.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridrequired",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Operator,
                    WriteAccess = (uint)PropertyAccessLevel.Service,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = true)]
        public override bool WearerIdRequired
        {
            get
            {
                // Configuration values are converted on every read. A null entry gives the Convert
                // default: false here, an empty string for the string properties and 0 for the
                // numbers.
                return Convert.ToBoolean(m_Configuration["WearerIdRequired"]);
            }
            set
            {
                // Validation runs before the value is stored, so a value it rejects never reaches
                // the configuration.
                AttributeValidation.Validate(this, this.ToString() + ".weareridrequired", value);
                m_Configuration["WearerIdRequired"] = value;
            }
        }

        /// <summary>
        /// True when wearer id should be reset when the unit is docked.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridresetwhencharging",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Operator,
                    WriteAccess = (uint)PropertyAccessLevel.Service,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = true)]
        public override bool WearerIdResetWhenCharging
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["WearerIdResetWhenCharging"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".weareridresetwhencharging", value);
                m_Configuration["WearerIdResetWhenCharging"] = value;
            }
        }

        /// <summary>
        /// Id of the person currently carrying the device.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerid",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = false,
                    MaxSize = 24,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = false)]
        public override string CurrentWearerId
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerId"]);
            }
            set
            {
                // The Property attribute limits the id to 24 characters, and validation runs
                // before storage.
                AttributeValidation.Validate(this, this.ToString() + ".currentwearerid", value);
                m_Configuration["CurrentWearerId"] = value;

                // The push is skipped while m_CmdSystemManager is null. PostInitialize pushes the
                // stored id again.
                if (m_CmdSystemManager != null)
                {
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "CurrentWearerId setting {0}", value);
                    m_CmdSystemManager.SetWearerId(value);
                }

                // An empty or whitespace id is treated as a logout. The audit log records
                // "DELETED", and the language returns to the default, which also switches the menu
                // language through the CurrentWearerLanguage setter.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.IONSYSTEM, UserAccessAction.ChangeProperty, "DELETED");

                    CurrentWearerLanguage = DefaultDisplayLanguage;
                }
                else
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.IONSYSTEM, UserAccessAction.ChangeProperty, value);
                }
            }
        }

        /// <summary>
        /// Language setting currently selected by the wearer.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerlanguage",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = false,
                    PossibleValues = "en,fr",
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = false)]
        public override string CurrentWearerLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerLanguage"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".currentwearerlanguage", value);
                // Only "en" and "fr" are listed as possible values. The menu switches language
                // right after the value is stored.
                m_Configuration["CurrentWearerLanguage"] = value;

                m_Menu.ChangeLanguage(value);
            }
        }

        /// <summary>
        /// Current state of the recording.
        /// </summary>
        public override BCRecordingState CurrentRecordingState
        {
            get
            {
                // Uses the same lock as the trigger methods and the queue thread, so a reader
                // never sees the state mid-update.
                lock (m_LockRecObject)
                {
                    return m_LatestRecState;
                }
            }
        }

        /// <summary>
        /// The default display language when there is no user logged.
        /// </summary>
        [Property(ComponentAttributeName = "#.defaultdisplaylanguage",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    IsRebootRequired = false,
                    PossibleValues = "en,fr",
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsExportable = false)]
        public string DefaultDisplayLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["DefaultDisplayLanguage"]);
            }
            set
            {
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration["DefaultDisplayLanguage"] = value;

                // Keeps the base's DefaultWearerLanguage in step. The menu only follows a new
                // default when no wearer language is set, because a wearer's own choice takes
                // precedence.
                DefaultWearerLanguage = value;
                if (string.IsNullOrEmpty(CurrentWearerLanguage))
                {
                    m_Menu.ChangeLanguage(value);
                }
            }
        }

        /// <summary>
        /// True if auto-offload is required
        /// </summary>
        [Property(ComponentAttributeName = "#.offloadpresent",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public bool OffloadPresent
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["OffloadPresent"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".offloadpresent", value);
                m_Configuration["OffloadPresent"] = value;
                // The docking station follows this flag immediately, as it does once at start-up
                // in InitializeDatabase.
                m_DockingStation.SetDockingStationEnable(value);
            }
        }

        /// <summary>
        /// True if RTSP Stream is allow
        /// </summary>
        [Property(ComponentAttributeName = "#.allowrtspstream",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public bool AllowRtspStream
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AllowRtspStream"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".allowrtspstream", value);
                m_Configuration["AllowRtspStream"] = value;
            }
        }

        /// <summary>
        /// True if mute mode audio is enabled
        /// </summary>
        [Property(ComponentAttributeName = "#.ismutemodeenabled",
                    IsCodeDefined = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    ReadOnly = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest)]
        public bool IsMuteModeEnabled
        {
            get
            {
                bool RetVal = false;
                // Reads the live value of the shared mute property rather than this service's
                // configuration. It gives false if the property is not found.
                PropertyDescription desc = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
                if (desc != null)
                {
                    RetVal = Convert.ToBoolean(desc.Value);
                }
                return RetVal;
            }
        }

        /// <summary>
        /// True if do not disturb mode is enabled
        /// </summary>
        [Property(ComponentAttributeName = "#.isdonotdisturbmodeenabled",
                    IsCodeDefined = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    ReadOnly = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest)]
        public bool IsDoNotDisturbModeEnabled
        {
            get
            {
                // Reads the persisted DoNotDisturbMode entry through the private property.
                return DoNotDisturbModeEnabled;
            }
        }

        /// <summary>
        /// True if automatic Access Point mode enabling is required
        /// </summary>
        [Property(ComponentAttributeName = "#.autoaccesspoint",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public bool AutoAccessPoint
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AutoAccessPoint"]);
            }

            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoaccesspoint", value);
                m_Configuration["AutoAccessPoint"] = value;
            }
        }

        /// <summary>
        /// True if auto-shutdown is enabled
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdownenabled",
            IsCodeDefined = true,
            ReadAccess = (uint)PropertyAccessLevel.Guest,
            HttpServiceName = "system",
            ServiceName = "BodyCam2025Service")]
        public bool AutoShutdownEnabled
        {
            get
            {
                // Returns false on boards without auto-shutdown support, whatever value is stored.
                return IsAutoShutdownSupported() && Convert.ToBoolean(m_Configuration["AutoShutdownEnabled"]);
            }

            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoshutdownenabled", value);
                m_Configuration["AutoShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Time in minutes before auto-shutdown
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdowntime",
            IsCodeDefined = true,
            ReadAccess = (uint)PropertyAccessLevel.Guest,
            HttpServiceName = "system",
            ServiceName = "BodyCam2025Service",
            MaxValue = 300,
            MinValue = 5,
            MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            get
            {
                // Minutes, 5 to 300 per the attribute. RefreshAutoShutdownTimer multiplies by 60,
                // so 30 schedules 1800 s. The setter does not touch the timer; the
                // ConfigurationChanged branch of ProcessNotificationQueued refreshes it.
                return Convert.ToInt32(m_Configuration["AutoShutdownTime"]);
            }

            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoshutdowntime", value);
                m_Configuration["AutoShutdownTime"] = value;
            }
        }

        /// <summary>
        /// Power supply type information
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.type",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Service,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsPublic = false,
                    MeasuringUnit = "uA")]
        public PowerSupplyType UsbType
        {
            // These USB readings come live from UsbHelper on each access; nothing is cached here.
            get { return UsbHelper.SupplyType; }
        }

        /// <summary>
        /// Current maximal usb current
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.currentmax",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Service,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsPublic = false,
                    MeasuringUnit = "uA")]
        public int MaxCurrent
        {
            get { return UsbHelper.MaxCurrent; }
        }

        /// <summary>
        /// Current current usb power level
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.currentnow",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Service,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsPublic = false,
                    MeasuringUnit = "uV")]
        public int NowCurrent
        {
            get { return UsbHelper.NowCurrent; }
        }

        /// <summary>
        /// Current tension usb power level
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.voltagenow",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Service,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service",
                    IsPublic = false)]
        public int NowVoltage
        {
            get { return UsbHelper.NowVoltage; }
        }

        /// <summary>
        /// True when recording must be triggered when unit boots.
        /// </summary>
        [Property(ComponentAttributeName = "#.recordonboot",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Operator,
                    WriteAccess = (uint)PropertyAccessLevel.Service,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public bool RecordOnBoot
        {
            get
            {
                // Stored setting. It is separate from m_RecordOnBootup, which is set only from the
                // System/RecordOnBoot event.
                return Convert.ToBoolean(m_Configuration["RecordOnBoot"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".recordonboot", value);
                m_Configuration["RecordOnBoot"] = value;
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Start or Stop the event recording 
        /// </summary>
        /// <param name="stop"></param>
        public override void EventRecordingTriggered(bool stop = false)
        {
            // Does nothing at all, not even the snapshot, when the recorder is not ready.
            if (RecorderReady())
            {

                // Takes m_LockRecObject and then m_RecordingInstructions, the same order
                // ContinuousRecordingTriggered uses. Keeping one order across callers keeps the
                // two methods from deadlocking each other.
                bool startedRecordGoingOn = true;
                lock (m_LockRecObject)
                lock (m_RecordingInstructions)
                {
                // A stop turns either recording kind into a CRecording stop instruction. In any
                // other state nothing is queued, but the thread is still woken.
                if (stop)
                {
                    if (m_LatestRecState == BCRecordingState.CRecording || m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = false
                        });
                    }
                }
                else
                {
                    // A start acts as a toggle on the current state. From CRecording it queues a
                    // CRecording start. From ERecording it queues an ERecording stop. From any
                    // other state it queues an ERecording start followed by an ERecording stop.
                    startedRecordGoingOn = m_LatestRecState == BCRecordingState.None;
                    if (m_LatestRecState == BCRecordingState.CRecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true
                        });
                        startedRecordGoingOn = true;
                    }
                    else if (m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = false
                        });
                        startedRecordGoingOn = true;
                    }
                    else
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = true
                        });
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.ERecording,
                            StartRecording = false
                        });
                    }
                }
                }

                // Start recording only if background thread is not already processing queue.
                if (startedRecordGoingOn)
                {
                    // startedRecordGoingOn is false only for a start request in a state other than
                    // None, CRecording or ERecording. In that case the queued pair waits for the
                    // thread's next wake-up.
                    m_RecordingInstructionsResetEvent.Set();
                }

                // Sent on every call that passes the readiness check, start or stop, with token
                // "erecording". SendRecordSnapshot itself decides whether a snapshot is taken.
                SendRecordSnapshot("erecording", "BCFunctionKey/EventRecording");
            }
        }

        public override bool IsContinuousRecordingEnabled
        {
            get
            {
                return m_ContinuousRecEnabled;
            }
        }

        /// <summary>
        /// Any start request queues a CRecording start, whatever the current state. A stop queues a
        /// CRecording stop only while recording. The snapshot event depends on sendEvent alone, so
        /// it is sent even when the recorder is not ready.
        /// </summary>
        public override void ContinuousRecordingTriggered(bool stop, bool sendEvent)
        {
            if (RecorderReady())
            {
                lock (m_LockRecObject)
                lock (m_RecordingInstructions)
                {
                if (stop)
                {
                    if (m_LatestRecState == BCRecordingState.CRecording || m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = false
                        });
                    }
                }
                else
                {
                    if (m_LatestRecState == BCRecordingState.None)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true
                        });
                    }
                    else if (m_LatestRecState == BCRecordingState.ERecording)
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true
                        });
                    }
                    else
                    {
                        m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction()
                        {
                            BCRecState = BCRecordingState.CRecording,
                            StartRecording = true
                        });
                    }
                }
                }
                // Unlike in EventRecordingTriggered, this wake-up is unconditional whenever the
                // recorder is ready.
                m_RecordingInstructionsResetEvent.Set();
            }
            if (sendEvent)
            {
                SendRecordSnapshot("crecording", "BCFunctionKey/ContinuousRecording");
            }
        }

        /// <summary>
        /// Triggers a snapshot record
        /// </summary>
        /// <param name="token"></param>
        /// <param name="topic"></param>
        public override void SendRecordSnapshot(string token, string topic)
        {
            // A snapshot needs a media provider, a snapshot recorder, and snapshots enabled on
            // "videoinput_1:0". Without all three the call does nothing.
            if (MediaProvider != default(IMediaProvider) && SnapshotRecorder != null &&
                SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
            {
                // Burst mode is only used for the "BCFunctionKey/Snapshot" topic. The recording
                // triggers in this class pass other topics, so they always take the single-frame
                // path.
                if (SnapshotRecorder.IsBurstModeEnabled("videoinput_1:0") && topic == "BCFunctionKey/Snapshot")
                {
                    StartBurstMode(token, topic);
                }
                else
                {
                    // The JPEG is written into memory and rewound to position 0, so the recorder
                    // reads it from the first byte.
                    MemoryStream memStream = new MemoryStream();
                    MediaProvider.RequestJpegToStream("videoinput_1:0", memStream);
                    memStream.Position = 0;

                    IonLogger.GetInstance().Log(TraceModule.BODYCAMERA, TraceLevel.Debug, "Snapshot file recording STARTED");
                    // new DateTime() passes DateTime.MinValue as the time argument.
                    SnapshotRecorder.SnapshotRecordToFile("videoinput_1:0", memStream, new DateTime());
                    IGpsManager gpsManager = GpsManager.GetInstance();
                    // Without a GPS manager the snapshot event is still sent, only with no
                    // position.
                    if (gpsManager != null)
                    {
                        SendSnapshotEvent(memStream, gpsManager.GpsPosition, topic, token);
                    }
                    else
                    {
                        SendSnapshotEvent(memStream, null, topic, token);
                    }
                }
            }
        }

        /// <summary>
        /// Transport mode
        /// </summary>
        public override void BatteryTransportModeOn()
        {
            // Caps the battery at 30 through TRANSPORT_MODE_MAX_PCT.
            m_BatteryFacade.SetTransportMode(TRANSPORT_MODE_MAX_PCT);
        }

        #endregion

        #region Dock actions

        /// <summary>
        /// Button scenarios are forwarded to the menu as the matching interactions, and transport
        /// mode raises a menu notification. MenuButtonPressed is handled by a separate if, and the
        /// else-if chain after it cannot match it again. Haptic feedback follows only the four
        /// "Pressed" scenarios, not holds or transport mode.
        /// </summary>
        public override void OnFKScenario(BCFKScenarios fkScenario)
        {
            m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, $"BodyCam2025Service: Current scenario: {fkScenario}");
            if (fkScenario == BCFKScenarios.Bwc2025MenuButtonPressed)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.MenuButtonPressed);
            }
            if (fkScenario == BCFKScenarios.Bwc2025MenuButtonHold)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.MenuButtonHold);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025SelectButtonPressed)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.SelectButtonPressed);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025SelectButtonHold)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.SelectButtonHold);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025FunctionButtonPressed)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.FunctionButtonPressed);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025PowerButtonPressed)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.PowerButtonPressed);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025FunctionButtonHold)
            {
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.FunctionButtonHold);
            }
            else if (fkScenario == BCFKScenarios.Bwc2025TransportMode)
            {
                m_Menu.PushTransportModeNotification();
            }

            // FeedBack button press
            if (fkScenario == BCFKScenarios.Bwc2025MenuButtonPressed ||
                fkScenario == BCFKScenarios.Bwc2025SelectButtonPressed ||
                fkScenario == BCFKScenarios.Bwc2025FunctionButtonPressed ||
                fkScenario == BCFKScenarios.Bwc2025PowerButtonPressed)
            {
                SendHapticsFeedback(PredifinedHapticsPattern.ButtonPressed);
            }
        }

        #endregion

        #region Actions
        /// <summary>
        /// Peripheral levels are stored as configuration indexes. Each setter goes through
        /// SetMenuPeripheralSettings, which checks the range, persists, and re-applies every
        /// peripheral.
        /// </summary>
        public uint OledContrastLevel
        {
            get { return Convert.ToUInt32(m_Configuration["OledContrastLevel"]); }
            set { SetMenuPeripheralSettings(nameof(OledContrastLevel), value, MIN_OLED_CONTRAST_LEVEL, MAX_OLED_CONTRAST_LEVEL); }
        }

        public uint LedIntensityLevelTop
        {
            get { return Convert.ToUInt32(m_Configuration["LedIntensityLevelTop"]); }
            set { SetMenuPeripheralSettings(nameof(LedIntensityLevelTop), value, MIN_LED_INTENSITY_LEVEL, MAX_LED_INTENSITY_LEVEL); }
        }

        public uint LedIntensityLevelFront
        {
            get { return Convert.ToUInt32(m_Configuration["LedIntensityLevelFront"]); }
            set { SetMenuPeripheralSettings(nameof(LedIntensityLevelFront), value, MIN_LED_INTENSITY_LEVEL, MAX_LED_INTENSITY_LEVEL); }
        }

        public uint HapticIntensityLevel
        {
            get { return Convert.ToUInt32(m_Configuration["HapticIntensityLevel"]); }
            set { SetMenuPeripheralSettings(nameof(HapticIntensityLevel), value, MIN_HAPTIC_LEVEL, MAX_HAPTIC_LEVEL); }
        }

        public uint SpeakerVolumeLevel
        {
            get { return Convert.ToUInt32(m_Configuration["SpeakerVolumeLevel"]); }
            set
            {
                // Arms the one-shot beep before the range check. SetAllPeripheral plays it the
                // next time it runs and then clears the flag.
                m_PlayToneFeedbackOnSpeakerSetting = true;
                SetMenuPeripheralSettings(nameof(SpeakerVolumeLevel), value, MIN_SPEAKER_VOLUME_LEVEL, MAX_SPEAKER_VOLUME_LEVEL);
            }
        }

        /// <summary>
        /// Silent Mode support
        /// </summary>
        [Property(ComponentAttributeName = "#.issilentmodesupported",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public override bool IsSilentModeSupported
        {
            // Capability flags are constants on this device: silent and privacy modes are reported
            // unsupported, while mute and do-not-disturb are reported supported below.
            get { return false; }
        }

        /// <summary>
        /// Privacy mode support
        /// </summary>
        [Property(ComponentAttributeName = "#.isprivacymodesupported",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public override bool IsPrivacyModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Mute mode support
        /// </summary>
        [Property(ComponentAttributeName = "#.ismutemodesupported",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public override bool IsMuteModeSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Do not disturb mode support
        /// </summary>
        [Property(ComponentAttributeName = "#.isdonotdisturbmodesupported",
                    IsCodeDefined = true,
                    ReadAccess = (uint)PropertyAccessLevel.Guest,
                    ReadOnly = true,
                    HttpServiceName = "system",
                    ServiceName = "BodyCam2025Service")]
        public override bool IsDoNotDisturbModeSupported
        {
            get { return true; }
        }

        /// <summary>
        /// True if privacy mode is enabled
        /// </summary>
        public override bool IsPrivacyModeEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// A flashlight has been turned on or off
        /// </summary>
        private bool FlashlightEnabled
        {
            get { return m_FlashlightEnabled; }
            set
            {
                // Not persisted, so after a restart the field starts false and the first
                // ManagePeripheralBehaviour writes the flashlight off.
                m_FlashlightEnabled = value;
                ManagePeripheralBehaviour();
            }
        }

        private bool DoNotDisturbModeEnabled
        {
            get
            {
                // Unlike FlashlightEnabled, do-not-disturb is kept in configuration. Both setters
                // re-apply all peripherals at once.
                return Convert.ToBoolean(this.m_Configuration["DoNotDisturbMode"]);
            }
            set
            {
                m_Configuration["DoNotDisturbMode"] = value;
                ManagePeripheralBehaviour();
            }
        }

        #endregion

        /// <summary>
        /// Get all event that needs to be listened to
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // The "*" entry feeds ProcessEvents, which is how topics such as
            // VideoInput/RecordingStateChanged and System/ResourcesChanged reach the queue thread.
            // System/BoardStarted is also handled there, besides its direct OnCpuStart and
            // OnPostCpuStart entries.
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/NetworkConnectionStatusChanged", OnNetworkStatusChanged),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", OnNetworkActiveInterfaceChanged),
                new EventSubscriberAttribute("System/NetworkInterfaceStateChanged", OnNetworkInterfaceStateChanged),
                new EventSubscriberAttribute(BluetoothBleCentralEvents.BluetoothBleScannerEvent, OnBluetoothScannerStateChanged),
                new EventSubscriberAttribute(BluetoothBleCentralEvents.BluetoothBlePairingEvent, OnBluetoothPairingStateChanged),
                new EventSubscriberAttribute("System/EnableDevMode", OnEnableDevMode),
                new EventSubscriberAttribute("System/ResetConfigurationInitiated", OnResetConfigurationInitiated),
                new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance),
                new EventSubscriberAttribute("System/BodyCamDockingDetection", OnBodyCamDockingDetection),
            }.GetEnumerator();
        }

        #region Event Handler

        /// <summary>
        /// Trigger when board start
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="topicName">Event name</param>
        /// <param name="e">Event parameters</param>
        private void OnCpuStart(Object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Trigger after all services are in place
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="topicName">Event name</param>
        /// <param name="e">Event parameters</param>
        protected override void OnPostCpuStart(Object sender, string topicName, EventArgs e)
        {
            // Runs once all services are up. It starts the function keys, clears the boot message
            // and applies the stored peripheral settings, and only then binds to BLE.
            base.OnPostCpuStart(sender, topicName, e);
            FunctionKeysWorkflow.Start();
            m_Menu.ClearInitMessage();
            ManagePeripheralBehaviour();
            m_BleScanner = ServiceManager.GetInstance().GetService("BleCentralService") as IBleCentralScanner;
            m_BlePairing = ServiceManager.GetInstance().GetService("BleCentralService") as IBleCentralPairing;
            // Both BLE interfaces come from the same service instance. The pairing one is used at
            // once to load the paired holster list that the menu getters read.
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();

            // Fires the metadata loaded in InitializeDatabase, so subscribers receive the state at
            // start-up.
            SendGarsavikMetadataEvent();
        }

        [EventSubscriber("System/ActivateLog")]
        private void OnActivateLog(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            // Process topic only for current module
            if (string.Compare(args["module"] as string, "bodycam", true) == 0)
            {
                // Only reacts when the module is "bodycam", compared case-insensitively. The flag
                // and level are only logged here.
                bool zip = (bool)args["enable"];
                int level = (int)args["level"];
                m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Info, "BodyCamService: Log Active set to {0} at level {1}.", zip, level);
            }
        }

        private void OnNetworkStatusChanged(Object sender, string topicName, EventArgs e)
        {
            // All three network events run the same full refresh of m_NetInfo, which every network
            // menu getter reads.
            BodyCamHelper.UpdateNetwork(m_NetInfo, false);
        }

        private void OnNetworkActiveInterfaceChanged(Object sender, string topicName, EventArgs e)
        {
            BodyCamHelper.UpdateNetwork(m_NetInfo, false);
        }

        private void OnNetworkInterfaceStateChanged(Object sender, string topicName, EventArgs e)
        {
            BodyCamHelper.UpdateNetwork(m_NetInfo, false);
        }

        private void OnBluetoothScannerStateChanged(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            // The status arrives as a string and is parsed by name. Enabled starts the 5 s polling
            // timer, and Na, Disabled and Error stop it; Na and Error also log a warning.
            var scannerStatus = (BleScannerStatus)Enum.Parse(typeof(BleScannerStatus), (string)args["status"]);

            switch (scannerStatus)
            {
                case BleScannerStatus.Na:
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Warning, "BodyCam2025Service::ScannerStateChanged: Ble State changed to Na, disabling bluetooth scan.");
                    StopBluetoothScanRoutine();
                    break;
                case BleScannerStatus.Disabled:
                    StopBluetoothScanRoutine();
                    break;
                case BleScannerStatus.Enabled:
                    StartBluetoothScanRoutine();
                    break;
                case BleScannerStatus.Error:
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Warning, "BodyCam2025Service::ScannerStateChanged: Ble State changed to Error, disabling bluetooth scan.");
                    StopBluetoothScanRoutine();
                    break;
            }
        }

        private void OnBluetoothPairingStateChanged(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            var pairingStatus = (PairingStatus)Enum.Parse(typeof(PairingStatus), (string)args["status"]);

            // A missing pairing service is only logged. The ?. calls below then set the holster
            // list to null.
            if (m_BlePairing == null)
            {
                m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Critical, "BodyCam2025Service::OnBluetoothPairingStateChanged: m_BlePairing is null");
            }

            switch (pairingStatus)
            {
                // Na and UnpairingFailure report failure to the menu, and UnpairingSuccess reports
                // BluetoothPairingSucceed. Success only reloads the list, and PairingEvent is only
                // logged.
                case PairingStatus.Na:
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Warning, "BodyCam2025Service::OnBluetoothPairingStateChanged: Pairing status is Na.");
                    m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.BluetoothPairingFailed);
                    break;
                case PairingStatus.Success:
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    break;
                case PairingStatus.UnpairingSuccess:
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.BluetoothPairingSucceed);
                    break;
                case PairingStatus.UnpairingFailure:
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.BluetoothPairingFailed);
                    break;
                case PairingStatus.PairingEvent:
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Verbose, "BodyCam2025Service::ScannerStateChanged: Pairing Event received.");
                    break;
            }
        }
        private void OnEnableDevMode(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            m_DebugFacade.EnableDevMode(Convert.ToBoolean(args["enable"]));
        }

        private void OnResetConfigurationInitiated(Object sender, string topicName, EventArgs e)
        {
            m_Menu.PushFactoryDefaultNotification();
        }

        private void OnUploadingOnClearance(Object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = (EventManagerArgs)e;
                // The three values are unboxed with direct casts, so a missing or differently
                // typed entry throws. Any assignment made before the throw has already taken
                // effect when the error is logged.
                m_ClearanceIsUploading = (bool)args["enabled"];
                m_ClearanceCurrentEvidence = (int)args["currentevidence"];
                m_ClearanceTotalEvidence = (int)args["totalevidence"];
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, exception.ToString());
            }
        }

        private void OnBodyCamDockingDetection(Object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = (EventManagerArgs)e;

                string stationState = (string)args["stationState"];
                // Any docking change wakes the screen. "Charging" turns the display to
                // ORIENTATION_0 with a short haptic pulse, which is skipped when HapticFacade is
                // null. Every other station state turns it to ORIENTATION_1.
                m_Menu.WakeUpScreen();
                // charging
                if (stationState == "Charging")
                {
                    m_Menu.ChangeOrientation(Orientation.ORIENTATION_0);
                    HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Short);
                }
                else
                {
                    m_Menu.ChangeOrientation(Orientation.ORIENTATION_1);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, exception.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Set all menu peripheral settings for a configuration name, min value and max value handling
        /// </summary>
        /// <param name="configName">configuration name</param>
        /// <param name="value">value to set</param>
        /// <param name="minValue">minimal valid value</param>
        /// <param name="maxValue">maximal valid value</param>
        private void SetMenuPeripheralSettings(string configName, uint value, uint minValue, uint maxValue)
        {
            // Bounds are inclusive. For the LEDs, 0 to 5 pass, while 6 is logged as bad and
            // ignored, leaving the stored level and the peripherals untouched.
            if (value <= maxValue && value >= minValue)
            {

                m_Configuration[configName] = value;
                // Persisted explicitly right after storing, and only then applied to the hardware.
                m_Configuration.Persist();

                ManagePeripheralBehaviour();
            }
            else
            {
                m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, $"Received bad {configName} level: {value} min: {minValue} max: {maxValue}");
            }
        }

        /// <summary>
        /// Whether board is an garsaVik
        /// </summary>
        /// <returns>true if board is an garsaVik</returns>
        private static bool IsGarsavikOem()
        {
            return BoardInfoWrapper.GetOemId() == BoardInfoOemId.GARSAVIK;
        }

        /// <summary>
        /// True if recorder component is ready to record
        /// </summary>
        /// <returns></returns>
        private bool RecorderReady()
        {
            bool RetVal = false;

            // The recorder exposes readiness as a property. When the property cannot be found, the
            // recorder counts as not ready and both trigger methods do nothing.
            PropertyDescription desc = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
            if (desc != null)
            {
                RetVal = Convert.ToBoolean(desc.Value);

            }
            return RetVal;
        }

        /// <summary>
        /// Do background processing of recording instructions.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            // The stop check is a delegate, so the helper reads the flag's current value each
            // time. m_LatestRecState is passed by ref, so the helper updates the shared state
            // directly. The other arguments are the values held when the thread starts.
            BodyCamHelper.ProcessRecordingInstructions(delegate { return m_StopProcessRecordingInstructions; }, m_RecordingInstructionsResetEvent, m_RecordingInstructions, m_MediaRecorder, ref m_LatestRecState, null, null, m_ServiceManager, false);
        }



        #region Auto-Shutdown

        /// <summary>
        /// Called on board start, on USB connection changes, on input pin changes, on counted
        /// stream sink changes and on auto-shutdown configuration changes. Each call reschedules
        /// from now, so every such event restarts the countdown. Example: enabled, 30 min,
        /// undocked, no stream gives a timer of 1800 s, while docking cancels it.
        /// </summary>
        private void RefreshAutoShutdownTimer()
        {
            // Is auto-shutdown enabled
            // Time defined and not zero
            // Not in firmware upgrade
            // No RTSP stream established
            if (AutoShutdownEnabled && AutoShutdownTime > 0 && !m_FirmwareUpgradeStarted && m_RegistredStream < 1)
            {
                // Restart time if unit is not docked
                if (m_UsbCableConnected == null || m_UsbCableConnected == false)
                {
                    // ScheduleTaskInSeconds takes seconds, so the stored minutes are multiplied by
                    // 60.
                    m_AutoShutdownTimer.ScheduleTaskInSeconds(AutoShutdownTime * 60);
                }
                else
                {
                    m_AutoShutdownTimer.CancelTimer();
                }
            }
            else
            {
                m_AutoShutdownTimer.CancelTimer();
            }
        }

        private static void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            // Static and uses no instance state. When the timer expires it reboots with
            // RebootInfo.AutoShutdown.
            SystemReboot.Reboot(true, RebootInfo.AutoShutdown);
        }
        #endregion

        /// <summary>
        /// Queues every received event for the processing thread.
        /// </summary>
        private void ProcessEvents(Object sender, string topicName, EventArgs e)
        {
            // Only enqueues, so all the handling below runs on the single processing thread in
            // queue order.
            m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        /// <summary>
        /// Main processing thread that handles all incoming events.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            // Handles one event per pass, matched by exact topic string. An exception in any
            // branch is logged, and the loop continues with the next event.
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    // A null result just loops back to re-check the stop flag. Shutdown is
                    // therefore noticed between waits of m_ProcessQueueTimeout (250 ms).
                    EventManagerArgs args = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                    if (args == null) continue;

                    // If topic is from board and board is started, we can unblock calling thread
                    if (args.TopicName == "System/BoardStarted")
                    {
                        // Re-applies the stored mute setting once the board has started and starts
                        // the first auto-shutdown countdown.
                        UpdateMuteAudioMode();

                        // Start Timer
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "VideoInput/RecordingStateChanged")
                    {
                        lock (m_LockRecObject)
                        {
                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"VideoInput_RecordingStateChanged 1: {args["state"]} - m_LatestRecState: {m_LatestRecState}");

                            // "on" while the state is None is taken as continuous recording, and
                            // any other value counts as stopped and resets the state to None. LEDs
                            // and menu notifications follow the same split.
                            if (Convert.ToString(args["state"]) == "on")
                            {
                                LedManagerInst.StartRecording();
                                m_Menu.PushRecordingStartNotification();

                                // check for auto start recording upon wearer login
                                if (m_LatestRecState == BCRecordingState.None)
                                {
                                    m_LatestRecState = BCRecordingState.CRecording;
                                }
                            }
                            else
                            {
                                LedManagerInst.StopRecording();
                                m_Menu.PushRecordingStopNotification();

                                m_LatestRecState = BCRecordingState.None;
                            }

                            // Woken after every state change, still inside the lock, so the
                            // instruction thread can act on the updated state.
                            m_RecordingInstructionsResetEvent.Set();

                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"VideoInput_RecordingStateChanged 2: {args["state"]} - m_LatestRecState: {m_LatestRecState}");
                        }
                    }
                    else if (args.TopicName == "Recorder/OnDemandRecording")
                    {
                        lock (m_LockRecObject)
                        {
                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"Recorder_OnDemandRecording: {args["state"]} - m_LatestRecState: {m_LatestRecState}" +
                                $" - client: {args["client"]}");

                            //sdm-21684, sdm-21684, if not a local api (127.0.0.1), switch to CRecording state if state is ERecording, to avoid stop event recording
                            if (Convert.ToString(args["state"]) == "on" && Convert.ToString(args["client"]) != "127.0.0.1" && m_LatestRecState == BCRecordingState.ERecording)
                            {
                                m_LatestRecState = BCRecordingState.CRecording;
                            }

                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"Recorder_OnDemandRecording 2: {args["state"]} - m_LatestRecState: {m_LatestRecState}");
                        }

                        // The state is read outside the lock here. While any recording is active,
                        // a running QR reader is stopped with reason Recording.
                        if (QrCodeHelperInst.QrCodeReaderStarted && m_LatestRecState != BCRecordingState.None)
                        {
                            QrCodeHelperInst.StopQrCodeReader(QrCodeHelper.Interfaces.QrCodeStopReason.Recording);
                        }
                    }
                    else if (args.TopicName == "BCFunctionKey/StateChange")
                    {
                        //Re-Evaluates the condition
                        FunctionKeysWorkflow?.Evaluate();
                    }
                    else if (args.TopicName == "System/ResourcesChanged")
                    {
                        if (args["infoxml"] != null)
                        {
                            // The info XML carries the memory and battery readings. Processing it
                            // first updates m_UsbCableConnected, which UpdateAccessPointMode reads
                            // next.
                            ManageSystemResourcesChanged((XElement)args["infoxml"]);
                        }

                        // A resource change re-evaluates the access point only when
                        // AutoAccessPoint is set.
                        if (AutoAccessPoint) { UpdateAccessPointMode(); }
                    }
                    else if (args.TopicName == "System/MicroCBooted")
                    {
                        // Force all leds to be at their rightful value
                        m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, "BodyCam2025Service: System_MicroCBooted Event");
                        // Re-sends every LED state through LedManagerInst.Refresh after
                        // System/MicroCBooted.
                        LedManagerInst.Refresh();
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStarted")
                    {
                        // The LED manager enters QR mode while the reader runs, and it leaves QR
                        // mode on stop whatever the reason.
                        LedManager.GetInstance().QRCodeMode(true);

                        m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, "Event: BodyCam/QrCodeReaderStarted");
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStopped")
                    {
                        // The reason arrives as an integer and is cast to the enum. 0 is logged as
                        // undefined, and every reason except Sucess ends as QrCodeScanFailed in
                        // the menu.
                        QrCodeHelper.Interfaces.QrCodeStopReason stopReason = (QrCodeHelper.Interfaces.QrCodeStopReason)Convert.ToInt32(args["reason"]);

                        LedManager.GetInstance().QRCodeMode(false);
                        if (stopReason == QrCodeHelper.Interfaces.QrCodeStopReason.Sucess)
                        {
                            m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.QrCodeScanSucceed);
                        }
                        else
                        {
                            if (stopReason == 0)
                            {
                                m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Warning, $"We received an undefined Qr Scan stop reason, we interpret it as a failure. Consider giving a reason.");
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Warning, $"Qr code stop for reason: {stopReason}");
                            }
                            m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.QrCodeScanFailed);
                        }


                        m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, "Event: BodyCam/QrCodeReaderStopped");
                    }

                    // Configuration Event
                    else if (args.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        bool isValid = Convert.ToBoolean(args["isValid"]);
                        QrCodeHelper.Interfaces.IQrCodeConfiguration config = (QrCodeHelper.Interfaces.IQrCodeConfiguration)args["config"];

                        m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"Event: BodyCam/QrCodeConfigScanned ( isValid:{isValid} )");

                        // Initial-configuration codes are accepted only while the base still needs
                        // initial setup. Every other code type is always allowed.
                        bool configurationIsAllowed = false;
                        if(config.QrCodeType == QrCodeHelper.Interfaces.QrCodeType.AltetixInitialConfig)
                        {
                            if (BaseBodyCamService.InitialSetupNeeded == true)
                            {
                                configurationIsAllowed = true;
                            }
                        }
                        else
                        {
                            configurationIsAllowed = true;
                        }

                        QrCodeHelper.Interfaces.QrCodeStopReason stopReason;
                        // Any invalid, disallowed or unrecognized code stops the reader with
                        // InvalidQrCode.
                        if (isValid && configurationIsAllowed)
                        {
                            if(Ion.Services.Core.BodyCamService.Common.BaseBodyCamService.IsQrCodeConfigAltetix(config))
                            {
                                ApplyAltetixQrCodeConfiguration((Ion.Services.Core.BodyCamService.QrCodeHelper.AltetixQrCodeConfiguration)config);
                                stopReason = QrCodeHelper.Interfaces.QrCodeStopReason.Sucess;
                            }
                            else if (config.QrCodeType == QrCodeHelper.Interfaces.QrCodeType.GarsavikConfig)
                            {
                                stopReason = QrCodeHelper.Interfaces.QrCodeStopReason.Sucess;
                                QrCodeHelper.GarsavikQrCodeConfiguration garsavikConfig = (QrCodeHelper.GarsavikQrCodeConfiguration)config;

                                // The wearer id is stored first, then the login, then the fields.
                                // Each setter fires its own events as it runs.
                                CurrentWearerId = garsavikConfig.GarsavikOfficerLogin.Id;
                                GarsavikLoginIonApi = GarsavikLogin.SerializeGarsavikLoginToString(garsavikConfig.GarsavikOfficerLogin);
                                // Only the first five custom fields are passed on. The
                                // GarsavikFieldsIonApi setter requires exactly 5 and throws
                                // InvalidRangeException for fewer; the loop's catch then logs that
                                // exception.
                                GarsavikFieldsIonApi = GarsavikField.SerializeGarsavikFieldArrayToString(garsavikConfig.CustomField.Take(5).ToArray());
                                // Reached only when all three setters succeed. If the fields
                                // setter throws, this Persist and the StopQrCodeReader call below
                                // are skipped, while the wearer id and login already set stay in
                                // effect.
                                m_Configuration.Persist();
                            }
                            else
                            {
                                stopReason = QrCodeHelper.Interfaces.QrCodeStopReason.InvalidQrCode;
                            }
                        }
                        else
                        {
                            stopReason = QrCodeHelper.Interfaces.QrCodeStopReason.InvalidQrCode;
                        }

                        QrCodeHelperInst.StopQrCodeReader(stopReason);
                    }

                    // System RecordOnBoot Event
                    else if (args.TopicName == "System/RecordOnBoot")
                    {
                        // Only the in-memory flag changes here; the stored RecordOnBoot property
                        // is not touched.
                        m_RecordOnBootup = Convert.ToBoolean(args["active"]);
                        m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"Event: System/RecordOnBoot ( active:{m_RecordOnBootup} )");
                    }
                    // System IpChange Event
                    else if (args.TopicName == "System/IpChange")
                    {
                        BodyCamHelper.UpdateNetwork(m_NetInfo, false);
                    }
                    else if (args.TopicName == "Configuration/ConfigurationChanged")
                    {
                        List<Ion.Framework.Helpers.ConfigurationChangedInfo> cciList = args["ChangedList"] as List<Framework.Helpers.ConfigurationChangedInfo>;
                        if (cciList != null)
                        {
                            // Maps changed attribute names to refresh actions. Each matching entry
                            // in the list runs its action, so a name listed twice runs twice.
                            // Names not in the map are ignored, including the ".currentwearerid"
                            // change that SendWearerIdUpdateEvent fires.
                            Dictionary<string, Action> confChangedAction =
                                new Dictionary<string, Action>()
                                {
                                    {
                                        "system.cellular.type",
                                        () => { BodyCamHelper.UpdateNetwork(m_NetInfo, false); }
                                    },
                                    {
                                        MUTE_AUDIO_PROPERTY_NAME,
                                        () => { UpdateMuteAudioMode(); }
                                    },
                                    {
                                        "bodycamera.autoshutdownenabled",
                                        () => { RefreshAutoShutdownTimer(); }
                                    },
                                    {
                                        "bodycamera.autoshutdowntime",
                                        () => { RefreshAutoShutdownTimer(); }
                                    }
                                };

                            cciList.Where(cci => confChangedAction.ContainsKey(cci.AttributeName)).ToList().ForEach(cci => confChangedAction[cci.AttributeName]());
                        }

                    }
                    else if (args.TopicName == "StreamManager/RegisterSink" || args.TopicName == "StreamManager/UnregisterSink")
                    {
                        string streamId = args["Id"] as string;
                        // Only sink ids starting with Rtp, MediaBufferCallback or MediaFileWriter
                        // are counted. Example: registering two such sinks and unregistering one
                        // leaves 1, which still keeps auto-shutdown cancelled.
                        if (streamId != null && (streamId.StartsWith("Rtp") || streamId.StartsWith("MediaBufferCallback") || streamId.StartsWith("MediaFileWriter")))
                        {
                            m_RegistredStream += (args.TopicName == "StreamManager/RegisterSink" ? 1 : -1);
                            RefreshAutoShutdownTimer();
                        }
                    }
                    else if (args.TopicName == "InputPin/StateChange")
                    {
                        // Input pin changes count as activity: each one reschedules or cancels the
                        // auto-shutdown timer.
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "System/GpsStatusChanged")
                    {
                        if (args["status"] != null)
                        {
                            // Parsed case-insensitively. A status name not in GpsStatus throws,
                            // and the loop's catch logs it.
                            GpsStatus status = (GpsStatus)Enum.Parse(typeof(GpsStatus), (string)(args["status"]), true);
                            m_LastGpsConnection = status == GpsStatus.Connected;
                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, $"Event: System/GpsStatusChanged ( status:{args["status"]} )");
                        }
                    }
                    else if (args.TopicName == "System/OnAgentStarted")
                    {
                        // Obtain a reference to the Media recorder (C# Service)
                        m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
                    }
                }
                catch (Exception exception)
                {
                    m_Logger.Log(TraceModule.IONSYSTEM, TraceLevel.Error, "ProcessNotificationQueued exception {0}", exception);
                }
            }
        }

        /// <summary>
        /// Updates MuteMode audio feature with stored value.
        /// </summary>
        private void UpdateMuteAudioMode()
        {
            // Force stored value
            PropertyDescription desc = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            // Re-applies the stored value to the RTSP audio path; nothing is written back.
            if (desc != null)
            {
                bool value = Convert.ToBoolean(desc.Value);
                MuteRtspAudio(value);
            }
        }

        /// <summary>
        /// Toggles current MuteMode audio setting.
        /// </summary>
        private void ToggleMuteAudio()
        {
            // Get stored value and toggle
            PropertyDescription desc = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            if (desc != null)
            {
                // Inverts the stored value, writes it through the recorder service and saves it,
                // then applies it to RTSP audio. It relies on m_MediaRecorder having been set by
                // System/OnAgentStarted.
                bool value = !Convert.ToBoolean(desc.Value);
                PropertyDescription propDesc = new PropertyDescription(new PropertyName(desc.Name, desc.AlternateName), value);
                m_MediaRecorder.SetProperty(propDesc);
                m_MediaRecorder.SaveProperties(null);

                MuteRtspAudio(value);
            }
        }
        private void UpdateAccessPointMode()
        {

            PropertyDescription accessPointProperty = m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");
            if (accessPointProperty != null)
            {
                bool isConnected = Convert.ToBoolean(accessPointProperty.Value);
                // toBeConnected starts false, so a unit known to be on USB turns its access point
                // off unless the branch below sets it true.
                bool toBeConnected = false;
                if (m_BoardType == BoardInfoBoardType.Test && m_OemId == BoardInfoOemId.Lornedex)
                {
                    // ---------------------------------------------------------
                    // If it is a Dev kit and OemId is 23, we should not disable the access point, else we can not use it.
                    // ---------------------------------------------------------
                    if (m_UsbCableConnected == null || m_UsbCableConnected == false || UsbHelper.SupplyType == PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT)
                    {
                        toBeConnected = true;
                    }
                }
                else
                {
                    // ---------------------------------------------------------
                    //Normal flow check for cabling
                    // ---------------------------------------------------------
                    if (m_UsbCableConnected == null || m_UsbCableConnected == false)
                    {
                        toBeConnected = true;
                    }
                }

                // Writes and saves only when the live state differs from the target, so repeated
                // resource events cause no redundant writes.
                if (isConnected != toBeConnected)
                {
                    PropertyDescription propertyDescription = new PropertyDescription(new PropertyName(accessPointProperty.Name, accessPointProperty.AlternateName), toBeConnected);
                    SystemService.SetProperties(new List<PropertyDescription>() { propertyDescription });
                    SystemService.SaveProperties(null);
                }
            }
        }

        private void ManageSystemResourcesChanged(XElement root)
        {
            // Memory status
            string tmpvalue = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "memory")?.Attribute("current")?.Value;
            // A missing or unparsable memory value leaves ram_percent at 0, which can never
            // trigger the low-memory reboot below.
            int ram_percent = 0;
            if (!String.IsNullOrWhiteSpace(tmpvalue))
            {
                int.TryParse(tmpvalue, out ram_percent);
            }

            // Battery Status
            XElement battery = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");
            if (battery != null)
            {
                // A battery element without a level or status attribute throws here, outside the
                // inner try. The queue loop then logs it and m_UsbCableConnected is not updated.
                m_LastBatteryLevel = Convert.ToDouble(battery.Attribute("level").Value);
                
                m_LastBatteryStatus = Convert.ToString(battery.Attribute("status").Value);

                bool connected = false;

                try
                {
                    switch (m_LastBatteryStatus)
                    {
                        case "Charging":
                        case "Plugged":
                            // The full-charge LED state is shown from a level of 99 upwards.
                            LedManagerInst.BatteryStatus(true, m_LastBatteryLevel >= 99);
                            connected = true;
                            // The flag is true only on a test board whose OEM id is
                            // BoardInfoOemId.Lornedex. It only selects which RAM limit applies
                            // below.
                            bool IsOemIdGarsavik = m_BoardType == BoardInfoBoardType.Test && m_OemId == BoardInfoOemId.Lornedex;
                            // && binds tighter than ||, so this reads: battery above 95 and either
                            // (not a test Lornedex board and RAM above 85%) or RAM at 95% or more.
                            // On a test Lornedex board only the 95% RAM limit applies.
                            if (m_LastBatteryLevel > 95 && (!IsOemIdGarsavik && ram_percent > 85 || ram_percent >= 95))
                            {
                                // Example: battery 97 with RAM at 90% reboots a normal board but
                                // not a test Lornedex board, which needs RAM of 95% or more. At a
                                // battery level of exactly 95 nothing reboots.
                                m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Critical, $"BodyCamService Memory too low ({ram_percent}%), rebooting");
                                // not reboot in charging mode due to usb hot plug bug
                                SystemReboot.Reboot(false, RebootInfo.UserDemand);
                            }
                            break;
                        case "Discharging":
                            LedManagerInst.BatteryStatus(false, false);
                            break;
                        default:
                            m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Warning, "BodyCamService ignoring unsupported battery status '" + m_LastBatteryStatus + "'.");
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // An exception leaves connected at whatever value it had reached, and the USB
                    // update below still runs.
                    m_Logger.Log(TraceModule.BODYCAMERA, TraceLevel.Debug, "ManageSystemResourcesChanged Exception ", exception);
                }

                // Only Charging and Plugged count as connected. The first reading, or any later
                // change, updates m_UsbCableConnected and restarts or cancels the auto-shutdown
                // timer.
                if (m_UsbCableConnected == null || m_UsbCableConnected != connected)
                {
                    m_UsbCableConnected = connected;
                    RefreshAutoShutdownTimer();
                }
            }
        }

        #region NotHandle PCP 3.O actions

        /// <summary>
        /// Fires an event with the current GARSAVIK metadata.
        /// </summary>
        private void SendGarsavikMetadataEvent()
        {
            EventManagerArgs eventArgs = new EventManagerArgs(DateTime.UtcNow, "BodyCam2025Service");
            // The event carries Clone() of the metadata rather than the field itself.
            eventArgs["data"] = m_GarsavikMetadata.Clone();

            Framework.Core.EventManager.GetInstance().Fire("BodyCam2025Service", "System/NewGarsavikMetadata", eventArgs);
        }

        /// <summary>
        /// The single point that pushes settings to the hardware. Do-not-disturb replaces every
        /// stored level with the fixed DND values and turns the flashlight off; otherwise the
        /// stored levels and the flashlight flag apply. Runs after every peripheral, flashlight or
        /// DND change and at board post-start.
        /// </summary>
        private void ManagePeripheralBehaviour()
        {
            // Dnd
            if (IsDoNotDisturbModeEnabled)
            {
                SetAllPeripheral(DND_MODE_LED_INTENSITY_LEVEL, DND_MODE_LED_INTENSITY_LEVEL, DND_MODE_HAPTIC_LEVEL, DND_MODE_SPEAKER_VOLUME_LEVEL, DND_MODE_OLED_CONTRAST_LEVEL, false);
            }
            // Normal Operation
            else
            {
                SetAllPeripheral(LedIntensityLevelFront, LedIntensityLevelTop, HapticIntensityLevel, SpeakerVolumeLevel, OledContrastLevel, FlashlightEnabled);
            }
        }

        private void SetAllPeripheral(uint ledFrontLevel, uint ledTopLevel, uint hapticLevel, uint speakerVolumeLevel, uint oledContrastLevel, bool flashlightEnable)
        {
            // LED setting [0..30]
            LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_1, (int)(ledFrontLevel * LED_INTENSITY_MAX / MAX_LED_INTENSITY_LEVEL));
            // Both LEDs scale by the same formula. Example: front level 2 gives 2 * 30 / 5 = 12,
            // and top level 5 gives 30.
            LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, (int)(ledTopLevel * LED_INTENSITY_MAX / MAX_LED_INTENSITY_LEVEL));

            // Setting for Haptic
            HapticFacade?.SetDisable(hapticLevel == 0);

            // Speaker setting
            bool isSpeakerConfiguredAsSilent = (speakerVolumeLevel == 0);
            // Level 0 means silent and any higher level means not silent. With only levels 0 and
            // 1, the speaker has no graded volume here.
            m_CmdSystemManager?.SetSilentMode(isSpeakerConfiguredAsSilent);

            if (m_PlayToneFeedbackOnSpeakerSetting)
            {
                // Plays once per armed change and then disarms, so re-applying the settings for
                // other reasons stays silent.
                m_CmdSystemManager?.GenerateTone(CmdSystemManager.ToneType.TONE_PROP_BEEP, FEEDBACK_TONE_VOLUME, FEEDBACK_TONE_DURATION_MS);
                m_PlayToneFeedbackOnSpeakerSetting = false;
            }

            // The divider is the level plus one: contrast 0 gives 1 and contrast 1 gives 2, and
            // the DND contrast of 1 also gives 2.
            m_Menu.SetContrastDivider(oledContrastLevel + 1);

            // Change the light on/off using the Property
            PropertyDescription propertyDescription = new PropertyDescription(new PropertyName(m_FlashlightPropertyDescription.Name, m_FlashlightPropertyDescription.AlternateName), flashlightEnable);
            // Written on every call, even when unchanged, using the name captured in the
            // constructor.
            SystemService?.SetProperties(new List<PropertyDescription>() { propertyDescription });
        }

        private void SendWearerIdUpdateEvent()
        {
            // Builds the same ConfigurationChangedInfo shape that configuration changes use,
            // naming "<component>.currentwearerid". Subscribers to
            // Configuration/ConfigurationChanged therefore see a wearer id change.
            var cciList = new List<Ion.Framework.Helpers.ConfigurationChangedInfo>();
            var cci = new Ion.Framework.Helpers.ConfigurationChangedInfo
            {
                Instance = this,
                PropInfo = this.GetType().GetProperty(nameof(this.CurrentWearerId)),
                AttributeName = $"{this.ComponentName}.currentwearerid",
                PropertyName = nameof(this.CurrentWearerId),
            };
            cciList.Add(cci);

            EventManagerArgs eventArgs = new EventManagerArgs(m_ComponentName);
            eventArgs["ChangedList"] = cciList;
            Ion.Framework.Core.EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
        }
        #endregion

        #region Menu

        private void StartBluetoothScanRoutine()
        {
            // The flag is what IsCurrentlyScanningGetter reports to the menu, and the timer drives
            // UpdateScannedDeviceList.
            m_BleTimeoutTimer.Start();
            m_IsCurrentlyScanning = true;
        }

        private void StopBluetoothScanRoutine()
        {
            m_BleTimeoutTimer.Stop();
            m_IsCurrentlyScanning = false;
        }

        private void BleTimerTimeout(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on a thread-pool thread, not on the queue thread.
            UpdateScannedDeviceList();
        }

        /// <summary>
        /// Names already in the list are skipped, so a device is added once per session even when
        /// seen repeatedly. Devices are matched by name only, and the list only grows until
        /// ResetCurrentScanIndex.
        /// </summary>
        private void UpdateScannedDeviceList()
        {
            // Get the new discovered device
            List<IBleScannedDeviceInfo> listDeviceScanned = m_BleScanner.GetScannedBleDeviceInfos(HOLSTER_TYPE_FILTER, null);
            // Get the already scanned device name
            List<string> alreadyScannedDeviceNames = m_BleScannedDeviceInfos.Select(d => d.DeviceDesc.Name).ToList();

            // Find all device that are not already listed and add them to our list
            foreach (IBleScannedDeviceInfo device in listDeviceScanned.Where(d => !alreadyScannedDeviceNames.Contains(d.DeviceDesc.Name)).ToList())
            {
                m_BleScannedDeviceInfos.Add(device);
            }
        }

        public void StartQrScan()
        {
            QrCodeHelperInst.StartQrCodeReader(true);
        }

        public void ForceStopQrScanIfStillRunning()
        {
            QrCodeHelperInst.StopQrCodeReader(QrCodeHelper.Interfaces.QrCodeStopReason.UserDemand);
        }

        public void ResetCurrentScanIndex()
        {
            m_BleScannedDeviceInfos.Clear();
            // Clears the discovered devices and the index together, so index 0 matches the next
            // session's list.
            m_CurrentScannedIndex = 0;
        }

        public void StartBleScan()
        {
            // Starts a 60 s scan and immediately pulls what the scanner already knows, without
            // waiting for the first 5 s timer tick.
            m_BleScanner.StartBleScanner(BLE_SCANNING_TIMEOUT_MS);
            UpdateScannedDeviceList();
        }

        public void StopBleScan()
        {
            m_BleScanner.StopBleScanner();
        }

        public void ResetCurrentPairIndex()
        {
            // Get the latest paired list
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
            // Reloads the paired list before resetting, so index 0 refers to the current pairings.
            m_CurrentHolsterIndex = 0;
        }

        public void StartPairingOnCurrentIndex()
        {
            // With an empty list nothing happens. Otherwise it pairs by MAC the device at the
            // current scan index.
            if (m_BleScannedDeviceInfos.Count > 0)
            {
                m_BlePairing.PairDevice(m_BleScannedDeviceInfos[m_CurrentScannedIndex].DeviceDesc.Mac);
            }
        }

        public void StartUnpairingOnCurrentIndex()
        {
            // With no paired holster nothing happens. Otherwise it unpairs by MAC the holster at
            // the current index, and the result arrives later as a pairing event.
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                m_BlePairing.UnpairDevice(m_BleDeviceHolsterInfos[m_CurrentHolsterIndex].DeviceDesc.Mac);
            }
        }

        /// <summary>
        /// Example: with 3 scanned devices the index goes 0, 1, 2, 0. With an empty list it goes 1
        /// and is reset to 0.
        /// </summary>
        public void NextScanIndex()
        {
            m_CurrentScannedIndex++;
            if (m_CurrentScannedIndex >= m_BleScannedDeviceInfos.Count)
            {
                m_CurrentScannedIndex = 0;
            }
        }

        /// <summary>
        /// Wrapping past the last paired holster also asks the menu for a component change.
        /// Example: with 2 holsters, index 1 moves to 0 and the menu is told.
        /// </summary>
        public void NextPairIndex()
        {
            m_CurrentHolsterIndex++;
            if (m_CurrentHolsterIndex >= m_BleDeviceHolsterInfos.Count)
            {
                m_CurrentHolsterIndex = 0;
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.MenuActionAskForComponentChange);
            }
        }

        public void ResetMetadataIndex()
        {
            m_CurrentMetadataIndex = 0;
        }

        public void NextMetadataIndex()
        {
            // Wraps after index 4, which matches the five fields required by GarsavikFieldsIonApi.
            m_CurrentMetadataIndex = (m_CurrentMetadataIndex + 1) % 5;
        }

        public void ToggleBluetooth()
        {
            // The description is generated fresh, set to the inverse of the current Bluetooth
            // state, then set and saved in one call.
            PropertyDescription PropDesc = m_ServiceManager.GeneratePropertyDescription("bluetooth.bluetoothenabled");

            if (PropDesc != null)
            {
                PropDesc.Value = !IsBluetoothEnabled();
                m_ServiceManager.SetAndSaveProperties(new List<PropertyDescription> { PropDesc });
            }
        }

        public void NextContrastOption()
        {
            // Cycles through the levels and wraps: contrast 1 becomes (1 + 1) % 2 = 0. Each
            // assignment goes through the setter, so the new level is persisted and applied.
            OledContrastLevel = (OledContrastLevel + 1) % (MAX_OLED_CONTRAST_LEVEL + 1);
        }

        public void NextLedIntensityTopOption()
        {
            // LED levels wrap after 5: (5 + 1) % 6 = 0, so the next press turns the LED intensity
            // to zero.
            LedIntensityLevelTop = (LedIntensityLevelTop + 1) % (MAX_LED_INTENSITY_LEVEL + 1);
        }

        public void NextLedIntensityFrontOption()
        {
            LedIntensityLevelFront = (LedIntensityLevelFront + 1) % (MAX_LED_INTENSITY_LEVEL + 1);
        }

        public void RefreshCurrentHolster()
        {
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                // Fetches fresh info for the selected paired holster by MAC, so battery, online
                // and drawn state reflect the pairing service at refresh time rather than the
                // cached list.
                m_CurrentBleDeviceInfo = m_BlePairing.GetPairedDeviceInfo<IBleDeviceHolsterInfo>(m_BleDeviceHolsterInfos[m_CurrentHolsterIndex].DeviceDesc.Mac);
            }
            else
            {
                m_CurrentBleDeviceInfo = null;
            }
        }

        public void RefreshHolsterList()
        {
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
        }

        public void EnableTransportMode()
        {
            BatteryTransportModeOn();
        }

        public void TakeSnapshot()
        {
            // Recorder settings when taking a snapshot are managed by the recorder
            if (m_SnapshotTimer != null)
            {
                // Stopping and starting restarts the 3 s window, so repeated calls extend it from
                // the latest call.
                m_SnapshotTimer.Stop();
                // Can't update the interval otherwise C# Timer will enable itself
                m_SnapshotTimer.Interval = SNAPSHOT_TIMER_MS;
                m_SnapshotTimer.Start();
            }
        }

        public void ResetVideoTagIndex()
        {
            m_CurrentTagIndex = 0;
        }

        public void NextTagIndex()
        {
            m_CurrentTagIndex++;

            // MAX_VIDEO_TAG is 3, so indexes run 0, 1, 2, and wrapping back to 0 asks the menu for
            // a component change.
            if (m_CurrentTagIndex >= MAX_VIDEO_TAG)
            {
                m_CurrentTagIndex = 0;
                m_Menu.HandleMenuInteraction(Bwc2025Menu.MenuInteraction.MenuActionAskForComponentChange);
            }
        }

        public void TagCurrentIndex()
        {
        }

        public void ToggleFlashlight()
        {
            // Goes through the property, so the change reaches the hardware at once through
            // ManagePeripheralBehaviour.
            FlashlightEnabled = !FlashlightEnabled;
        }

        public void ToggleMute()
        {
            ToggleMuteAudio();
        }

        public void ToggleDoNotDisturb()
        {
            // Toggling stores the new DND state and immediately switches all peripherals between
            // the DND values and the stored levels.
            DoNotDisturbModeEnabled = !DoNotDisturbModeEnabled;
        }

        public void NextHapticLevelOption()
        {
            // Haptic and speaker levels only toggle between 0 and 1, since both maximums are 1.
            HapticIntensityLevel = (HapticIntensityLevel + 1) % (MAX_HAPTIC_LEVEL + 1);
        }

        public void NextSpeakerVolumeLevelOption()
        {
            SpeakerVolumeLevel = (SpeakerVolumeLevel + 1) % (MAX_SPEAKER_VOLUME_LEVEL + 1);
        }

        #endregion
        #region Menu Interface Impl
        public string LteConnectionMenuGetter(string language)
        {
            // Returns the enum name of the last LTE state held in m_NetInfo.
            return m_NetInfo.LteState.ToString();
        }

        public string LteCarrierMenuGetter()
        {
            // The SIM-related getters all read the first SIM status entry and return an empty
            // string when there is none.
            if (m_NetInfo.LteSimStatus.Count > 0)
            {
                return m_NetInfo.LteSimStatus[0].Carrier;
            }
            return "";
        }

        public string LteIpMenuGetter()
        {
            return m_NetInfo.LteIp;
        }

        public string LteImeiMenuGetter()
        {
            if (m_NetInfo.LteSimStatus.Count > 0)
            {
                return m_NetInfo.LteSimStatus[0].Imei.ToString();
            }
            return "";
        }

        public string LteSimIdMenuGetter()
        {
            if (m_NetInfo.LteSimStatus.Count > 0)
            {
                return m_NetInfo.LteSimStatus[0].SimNumber;
            }
            return "";
        }

        public string LteEnabledMenuGetter(string language)
        {
            // Boolean readings are returned as fixed English words, "True"/"False" or
            // "Connected"/"Disconnected".
            if (!m_NetInfo.LteEnabled) return "False";
            return "True";
        }

        public string WifiIpMenuGetter()
        {
            return m_NetInfo.WifiIpAddress;
        }
        public string WifiConnectionStatusMenuGetter(string language)
        {
            if (!m_NetInfo.WifiConnected) return "Disconnected";
            return "Connected";
        }

        public string WifiMac()
        {
            // Hyphens are removed from MAC addresses and from the serial number before display.
            return m_NetInfo.WifiMacAddr.Replace("-", "");
        }

        public string WifiSsid()
        {
            // In access point mode the SSID shown is the access point's own rather than the joined
            // network's.
            if (m_NetInfo.AccessPoint) return m_NetInfo.AccessPointSsid;
            return m_NetInfo.WifiSsid;
        }

        public string WifiSignal(string language)
        {
            return m_NetInfo.WifiLevel.ToString();
        }

        public string WifiEnabled(string language)
        {
            if (!m_NetInfo.WifiEnabled) return "False";
            return "True";
        }

        public string EthernetConnectionStatusMenuGetter(string language)
        {
            if (!m_NetInfo.EthConnected) return "Disconnected";
            return "Connected";
        }
        public string EthernetIpMenuGetter()
        {
            return m_NetInfo.EthIpAddress;
        }

        public string EthernetMacMenuGetter()
        {
            return m_NetInfo.EthMacAddr.Replace("-", "");
        }

        public string EthernetDnsMenuGetter()
        {
            return "0.0.0.0";
        }

        public string EthernetGatewayMenuGetter()
        {
            return "0.0.0.0";
        }

        public string DevSerialMenuGetter()
        {
            return SystemService.SerialNum.Replace("-", "");
        }

        public string DevFirmwareMenuGetter()
        {
            return BoardInfoWrapper.GetFirmwareVersion().ToString();
        }

        public string DevHardwareMenuGetter()
        {
            return BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Local).ToString();
        }

        public string DevImageMenuGetter()
        {
            // The image version is read for the local CPU id and formatted through IonVersion.
            return new Ion.Framework.IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId())).ToString();
        }

        public void NetworkSignalGetter(out string networkInterface, out SignalQuality signalQuality)
        {
            networkInterface = null;
            // Interface priority is AP, then Wi-Fi, then Ethernet, then LTE. With none of them
            // active the interface stays null.
            if (m_NetInfo.AccessPoint) networkInterface = "AP";
            else if (m_NetInfo.WifiConnected) networkInterface = "Wifi";
            else if (m_NetInfo.EthConnected) networkInterface = "Ethernet";
            else if (m_NetInfo.LteConnected) networkInterface = "Lte";

            signalQuality = SignalQuality.Na;

            // Only Wi-Fi and LTE supply a signal quality. AP, Ethernet and no connection report
            // Na.
            if (networkInterface == "Wifi")
            {
                signalQuality = m_NetInfo.WifiSq;
            }
            else if (networkInterface == "Lte")
            {
                signalQuality = m_NetInfo.LteSignalQuality;
            }
        }

        public bool IsGpsLockGetter()
        {
            return m_LastGpsConnection;
        }

        public void BatteryStatusGetter(out int batteryLevel, out string batteryStatus)
        {
            // The cast truncates, so a level of 87.9 is shown as 87. Both values come from the
            // last System/ResourcesChanged event.
            batteryLevel = (int)m_LastBatteryLevel;
            batteryStatus = m_LastBatteryStatus;
        }

        public TimeSpan RecordingTimeGetter()
        {
            // m_MediaRecorder is only set when System/OnAgentStarted reaches the queue; this
            // getter and NumberOfRecordingGetter both dereference it.
            return m_MediaRecorder.GetInputRecordingTime("videoinput_1:0");
        }

        public uint NumberOfRecordingGetter()
        {
            return m_MediaRecorder.TotalNumberOfClip;
        }

        public bool IsRecordingGetter()
        {
            // Any state other than None counts as recording, whether continuous or event
            // recording.
            return m_LatestRecState != BCRecordingState.None;
        }

        public uint RemainingRecordingHoursGetter()
        {
            return 777;
        }

        public uint RemainingSdCardPercent()
        {
            return 99;
        }

        public uint NumberOfPairedHolsterGetter()
        {
            return (uint)m_BleDeviceHolsterInfos.Count;
        }

        public uint PairedHolsterCurrentIndexGetter()
        {
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                // Positions are shown 1-based: with three holsters and index 0 the menu shows 1 of
                // 3, and an empty list shows 0.
                return (uint)(m_CurrentHolsterIndex + 1);
            }
            return 0;
        }

        public string PairedHolsterCurrentIdGetter()
        {
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                return m_BleDeviceHolsterInfos[m_CurrentHolsterIndex].DeviceDesc.Name;
            }
            return "";
        }

        public uint NumberOfScannedHolsterGetter()
        {
            return (uint)m_BleScannedDeviceInfos.Count;
        }

        public uint ScannedHolsterCurrentIndexGetter()
        {
            if (m_BleScannedDeviceInfos.Count > 0)
            {
                // Same 1-based display as the paired list, over the devices found in the current
                // scan session.
                return (uint)(m_CurrentScannedIndex + 1);
            }
            return 0;
        }

        public string ScannedHolsterCurrentIdGetter()
        {
            if (m_BleScannedDeviceInfos.Count > 0)
            {
                return m_BleScannedDeviceInfos[m_CurrentScannedIndex].DeviceDesc.Name;
            }
            return "";
        }

        public bool IsCurrentlyScanningGetter()
        {
            return m_IsCurrentlyScanning;
        }

        public string CurrentTimeGetter()
        {
            // "hh" is a 12-hour clock without AM/PM, so 14:05 reads "02:05". The ":" and "/" in
            // these patterns are replaced by the current culture's separators.
            return DateTime.Now.ToString("hh:mm");
        }

        public string CurrentDateGetter()
        {
            return DateTime.Now.ToString("dd/MM/yy");
        }

        public uint CurrentOledContrastLevel()
        {
            return OledContrastLevel;
        }

        public uint OledContrastMaxIndex()
        {
            // The maximum indexes let the menu draw each scale: OLED 1, LED 5, haptic 1 and
            // speaker 1.
            return MAX_OLED_CONTRAST_LEVEL;
        }

        public uint CurrentBatteryLevel()
        {
            // Battery of the currently selected holster as of the last RefreshCurrentHolster, or 0
            // when no holster is selected.
            if (m_CurrentBleDeviceInfo != null)
            {
                return (uint)m_CurrentBleDeviceInfo.BatteryLevel;
            }
            return 0;
        }

        public bool IsBluetoothEnabled()
        {
            return Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("bluetooth.bluetoothenabled").Value);
        }

        public bool IsHolsterPresent()
        {
            return m_BleDeviceHolsterInfos.Count > 0;
        }

        public bool IsCurrentWeaponDrawn()
        {
            // A missing current holster counts as disconnected, but neither as drawn nor as low on
            // battery.
            return m_CurrentBleDeviceInfo != null && m_CurrentBleDeviceInfo.HolsterState == WeaponHolsterState.Drawn;
        }

        public bool IsCurrentHolsterDisconnected()
        {
            return m_CurrentBleDeviceInfo == null || m_CurrentBleDeviceInfo.IsOnline == false;
        }

        public bool IsCurrentHolsterLowBattery()
        {
            // Inclusive threshold, so a holster at exactly 10 is reported as low.
            return m_CurrentBleDeviceInfo != null && m_CurrentBleDeviceInfo.BatteryLevel <= BLE_HOLSTER_LOW_BATTERY_LEVEL;
        }

        public bool IsAtLeastOneWeaponDrawn()
        {
            // These checks cover every paired holster in the cached list, not only the selected
            // one, and return false for an empty list.
            return m_BleDeviceHolsterInfos.Any(x => x.HolsterState == WeaponHolsterState.Drawn);
        }

        public bool IsAtLeastOneHolsterDisconnected()
        {
            return m_BleDeviceHolsterInfos.Any(x => x.IsOnline == false);
        }

        public bool IsAtLeastOneHolsterLowBattery()
        {
            return m_BleDeviceHolsterInfos.Any(x => x.BatteryLevel <= BLE_HOLSTER_LOW_BATTERY_LEVEL);
        }

        public bool IsCurrentBluetoothScanIndexValid()
        {
            return m_BleScannedDeviceInfos.Count > 0;
        }

        public bool IsClearanceUploading()
        {
            // The clearance values reflect the last System/UploadingOnClearance event and start as
            // false and 0.
            return m_ClearanceIsUploading;
        }

        public int CurrentClearanceEvidence()
        {
            return m_ClearanceCurrentEvidence;
        }

        public int TotalClearanceEvidence()
        {
            return m_ClearanceTotalEvidence;
        }

        public uint CurrentLedIntensityTop()
        {
            return LedIntensityLevelTop;
        }

        public uint CurrentLedIntensityFront()
        {
            return LedIntensityLevelFront;
        }

        public uint LedIntensityMaxIndex()
        {
            return MAX_LED_INTENSITY_LEVEL;
        }

        public void GetCurrentMetadata(out string field, out string value)
        {
            field = "UNSPECIFIED";
            value = "UNSPECIFIED";

            if (m_GarsavikMetadata != null)
            {
                // The index comes from NextMetadataIndex (0 to 4). An empty label or value keeps
                // "UNSPECIFIED" for that part.
                GarsavikField currentGarsavikField = m_GarsavikMetadata.Fields[m_CurrentMetadataIndex];
                if (!String.IsNullOrEmpty(currentGarsavikField.Label))
                {
                    field = currentGarsavikField.Label;
                }
                if (!String.IsNullOrEmpty(currentGarsavikField.Value))
                {
                    value = currentGarsavikField.Value;
                }
            }
        }

        public bool IsSnapshotRecentlyTaken()
        {
            // True during the 3 s after the last TakeSnapshot, because the one-shot timer disables
            // itself when it elapses.
            return m_SnapshotTimer.Enabled;
        }

        public string GetCurrentTagName()
        {
            // Names for indexes 0 to 2, matching MAX_VIDEO_TAG. Any other index gives
            // "UNSPECIFIED".
            switch (m_CurrentTagIndex)
            {
                case 0: return "Pursuit";
                case 1: return "Traffic Stop";
                case 2: return "Arrest";
                default: return "UNSPECIFIED";
            }
        }

        public uint CurrentHapticLevel()
        {
            return HapticIntensityLevel;
        }

        public uint HapticLevelMaxIndex()
        {
            return MAX_HAPTIC_LEVEL;
        }

        public uint CurrentSpeakerVolumeLevel()
        {
            return SpeakerVolumeLevel;
        }

        public uint SpeakerVolumeLevelMaxIndex()
        {
            return MAX_SPEAKER_VOLUME_LEVEL;
        }

        public bool IsMuteModeEnabledGetter()
        {
            return IsMuteModeEnabled;
        }

        public bool IsDoNotDisturbModeEnabledGetter()
        {
            return IsDoNotDisturbModeEnabled;
        }

        public bool IsDevModeEnabledGetter()
        {
            return m_DebugFacade.IsDevModeEnabled();
        }
        #endregion
    }
}
