/*
 * Runs the body camera service, which keeps its settings as configuration-backed properties and
 * drives the menu, LEDs, haptics, speaker, docking station and paired BLE holsters. Initialize
 * creates the menu, the event queue thread and the cache cleaning thread, and later steps and
 * handlers use the menu directly, so they need Initialize to have run first. Events of every topic
 * go through ProcessEvents into m_EventQueue and are handled one at a time on the queue thread; a
 * few topics also have direct handlers that run on the publisher's thread. The menu calls back
 * through the bridge methods to cycle settings, scan and pair holsters, start QR scans and read
 * status values. Covert mode, flashlight, recording state and menu levels all end in
 * ManagePeripheralBehaviour, which applies every peripheral again in one pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Bluetooth.Common;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.AssetGenerator;
using Ion.Clearance.Common;
using Ion.Services.Core.DebugControl;
using Ion.Services.Core.Haptics;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using static Ion.Services.Core.PerceptServices.Common.PerceptHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Ion.Framework.TimerManager;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.BodyCam2025
{
    /// <summary>
    /// The HealthCheck attribute registers the service in the unknown state. InitializeDatabase and
    /// Initialize then set it to critical on failure, and Initialize sets it to healthy on success.
    /// </summary>
    [DisplayName("Body Camera Service")]
    [Description("Body Camera Service")]
    [ServiceIdentifier("BodyCam2025Service")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCam2025Service", "Body Camera", "internalservice", "Internal Services", HealthCheckState.unknown)]
    internal class BodyCam2025Service : Common.BaseBodyCamService, IMenuBridge, IEventSubscribers
    {
        #region Constants
        /// <summary>
        /// The length of OLED_CONTRAST_VALUES. The contrast levels run from 0 to this count minus
        /// one.
        /// </summary>
        private const int OLED_CONTRAST_LEVEL_COUNT = 4;
        /// <summary>
        /// Contrast levels are indices into OLED_CONTRAST_VALUES, so this maximum must stay equal
        /// to OLED_CONTRAST_LEVEL_COUNT minus one. The setter range check is what keeps the array
        /// lookup in ManagePeripheralBehaviour in bounds.
        /// </summary>
        private const uint MAX_OLED_CONTRAST_LEVEL = 3;
        private const uint MIN_OLED_CONTRAST_LEVEL = 0;
        /// <summary>
        /// LED levels index LED_INTENSITY_LEVELS in SetAllPeripheral. The inclusive range 0..5
        /// checked by SetMenuPeripheralSettings keeps those lookups inside the six entries.
        /// </summary>
        private const uint MAX_LED_INTENSITY_LEVEL = 5;
        private const uint MIN_LED_INTENSITY_LEVEL = 0;
        /// <summary>
        /// Haptics have only two levels. SetAllPeripheral compares against MIN_HAPTIC_LEVEL, so 0
        /// turns them off and 1 turns them on.
        /// </summary>
        private const uint MAX_HAPTIC_LEVEL = 1;
        private const uint MIN_HAPTIC_LEVEL = 0;
        /// <summary>
        /// Two speaker levels. Level 0 maps to silent mode in the command system, and level 1
        /// clears it.
        /// </summary>
        private const uint MAX_SPEAKER_VOLUME_LEVEL = 1;
        private const uint MIN_SPEAKER_VOLUME_LEVEL = 0;
        /// <summary>
        /// Period of the auto-reset timer that calls UpdateScannedDeviceList while a BLE scan runs.
        /// </summary>
        private const int BLE_TIMER_TIMEOUT_MS = 5000;
        /// <summary>
        /// Passed to StartBleScanner when the menu starts a holster scan.
        /// </summary>
        private const int BLE_SCANNING_TIMEOUT_MS = 60000;
        /// <summary>
        /// A holster whose battery is at or below this value counts as low. For example, 10 is low
        /// and 11 is not.
        /// </summary>
        private const int BLE_HOLSTER_LOW_BATTERY_LEVEL = 10;
        /// <summary>
        /// IsSnapshotRecentlyTaken stays true for this long after each TakeSnapshot, because the
        /// snapshot timer is one-shot.
        /// </summary>
        private const int SNAPSHOT_TIMER_MS = 3000;
        /// <summary>
        /// Number of tag names GetCurrentTagName knows. NextTagIndex wraps when the index reaches
        /// this count.
        /// </summary>
        private const int MAX_VIDEO_TAG = 3;
        /// <summary>
        /// Duration passed to GenerateTone for the speaker confirmation tone in SetAllPeripheral,
        /// together with FEEDBACK_TONE_VOLUME.
        /// </summary>
        private const int FEEDBACK_TONE_DURATION_MS = 200;
        private const int FEEDBACK_TONE_VOLUME = 50;
        // Covert mode peripheral values
        private const uint COVERT_MODE_LED_INTENSITY_LEVEL = 0;
        /// <summary>
        /// Level 0 makes SetAllPeripheral put the command system in silent mode while covert.
        /// </summary>
        private const uint COVERT_MODE_SPEAKER_VOLUME_LEVEL = 0;
        /// <summary>
        /// Level 0 makes SetAllPeripheral disable haptics while covert.
        /// </summary>
        private const uint COVERT_MODE_HAPTIC_LEVEL = 0;
        /// <summary>
        /// Used as an index into OLED_CONTRAST_VALUES, so covert mode uses the first entry, 0.
        /// </summary>
        private const uint COVERT_MODE_OLED_CONTRAST_LEVEL = 0;
        /// <summary>
        /// Covert mode always uses CleanAndClose, whatever the recording state. Outside covert, the
        /// mode follows the recording state.
        /// </summary>
        private const MenuInactivityMode COVERT_MODE_MENU_INACTIVITY_MODE = MenuInactivityMode.CleanAndClose;
        #endregion Constants

        /// <summary>
        /// Maps a stored contrast level to the value passed to SetContrastPercent. For example,
        /// level 1 gives 4 and level 3 gives 100.
        /// </summary>
        private static readonly uint[] OLED_CONTRAST_VALUES = new uint[OLED_CONTRAST_LEVEL_COUNT] { 0, 4, 23, 100 };
        /// <summary>
        /// Indexed by LED level 0..MAX_LED_INTENSITY_LEVEL, so it needs MAX+1 entries.
        /// </summary>
        private static readonly int[] LED_INTENSITY_LEVELS = new int[] { 0, 1, 5, 10, 20, 40 };
        /// <summary>
        /// Filter passed to GetScannedBleDeviceInfos, so only holster-type scan results are
        /// collected into the menu list.
        /// </summary>
        private static readonly List<string> HOLSTER_TYPE_FILTER = new List<string> { "holster" };

        #region Attributes
        /// <summary>
        /// Scanned holsters shown by the menu during pairing. UpdateScannedDeviceList appends to it
        /// both from the timer thread and from StartBleScan, and only ResetCurrentScanIndex empties
        /// it.
        /// </summary>
        private readonly List<IBleScannedDeviceInfo> m_BleScannedDeviceInfos = new List<IBleScannedDeviceInfo>();
        /// <summary>
        /// Created in the constructor and enabled from OffloadPresent. Its DockFound value backs
        /// IsDocked.
        /// </summary>
        private readonly BodyCam2025DockingStation m_DockingStation;
        /// <summary>
        /// Filled by ProcessEvents for every topic and drained by ProcessNotificationQueued on one
        /// pool thread, so queued notifications are handled in arrival order.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// Wait in milliseconds for each dequeue. It also bounds how long the queue loop takes to
        /// notice the stop flag.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;
        /// <summary>
        /// Set only by Shutdown and read by the queue loop before each dequeue.
        /// </summary>
        private bool m_StopProcessNotificationQueued = false;
        /// <summary>
        /// Pool thread id of the queue loop. The value -1 means not started or already stopped, and
        /// Shutdown stops the thread only when it is not -1.
        /// </summary>
        private int m_ThreadId = -1;
        /// <summary>
        /// Returned by LastQrCodeFailureGetter. It is set by the stopped branch of the queue loop
        /// and, for a failed scan in persistent mode, by the config-scanned branch.
        /// </summary>
        private QrCodeStopReason m_LastQrCodeStopReason;
        /// <summary>
        /// Taken from each QrCodeConfigScanned notification, whether the scan was valid or not.
        /// </summary>
        private QrCodeFailureReason m_LastQrCodeFailureReason;
        /// <summary>
        /// Signalled by Shutdown to end the wait in CacheCleanShellThread. No code here resets it,
        /// so a second start in the same instance would return from WaitOne at once.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        /// <summary>
        /// Stays -1 on the emulator or when the thread was never started, and Shutdown skips
        /// stopping it in that case.
        /// </summary>
        private int m_CacheCleanShellThreadId = -1;
        /// <summary>
        /// Set from the active value of each System/RecordOnBoot notification.
        /// </summary>
        private bool m_RecordOnBootup = false;
        /// <summary>
        /// Latest battery level from a System/ResourcesChanged event, read by BatteryStatusGetter
        /// and by the reboot and LED rules in ManageSystemResourcesChanged.
        /// </summary>
        private double m_LastBatteryLevel;
        /// <summary>
        /// Latest battery status string, such as Charging, Plugged or Discharging. It is empty
        /// until the first resources event.
        /// </summary>
        private string m_LastBatteryStatus = string.Empty;
        /// <summary>
        /// Created in Initialize. RefreshAutoShutdownTimer schedules or cancels it.
        /// </summary>
        private IonTimer m_AutoShutdownTimer;
        private readonly bool m_FirmwareUpgradeStarted = false;
        /// <summary>
        /// Count of registered stream sinks whose id has a counted prefix. It is kept by the queue
        /// loop and read by RefreshAutoShutdownTimer.
        /// </summary>
        private int m_RegistredStream = 0;
        private readonly bool m_ContinuousRecEnabled;
        /// <summary>
        /// Null until the first battery reading. After that it is true only when the status was
        /// Charging or Plugged.
        /// </summary>
        private bool? m_UsbCableConnected = null;
        /// <summary>
        /// Network state shared by every UpdateNetwork call and by the network menu getters. It is
        /// created in Initialize with all links down.
        /// </summary>
        private UpdateNetworkInfo m_NetInfo;
        /// <summary>
        /// Created in Initialize and set to null in Shutdown. Most handlers and bridge methods use
        /// it without ?., so they rely on Initialize having run and Shutdown not yet having run.
        /// </summary>
        private Bwc2025Menu.Bwc2025Menu m_Menu;
        private DebugFacade m_DebugFacade;
        /// <summary>
        /// Taken from SystemService in Initialize and used for transport mode.
        /// </summary>
        private IBatteryFacade m_BatteryFacade;
        /// <summary>
        /// Pattern started by a System/Identify on event. It is non-null while identify is active,
        /// which makes OnFKScenario stop identify on any button.
        /// </summary>
        private IHapticsActionInstance m_IdentifyHaptics;
        /// <summary>
        /// True only when the last System/GpsStatusChanged event reported Online.
        /// </summary>
        private bool m_LastGpsConnection = false;
        /// <summary>
        /// Looked up in OnPostCpuStart. It refers to the same BleCentralService instance as
        /// m_BlePairing, seen through another interface.
        /// </summary>
        private IBleCentralScanner m_BleScanner = null;
        private IBleCentralPairing m_BlePairing = null;
        /// <summary>
        /// Auto-reset timer created in the constructor. It is started and stopped with the scan
        /// routine and disposed in Shutdown.
        /// </summary>
        private readonly System.Timers.Timer m_BleTimeoutTimer = null;
        /// <summary>
        /// True between a scanner Running event and the next Idle, Na, error or StopBleScan.
        /// </summary>
        private bool m_IsCurrentlyScanning = false;
        /// <summary>
        /// Index into m_BleScannedDeviceInfos for the menu. NextScanIndex wraps it, and
        /// ResetCurrentScanIndex resets it.
        /// </summary>
        private int m_CurrentScannedIndex = 0;
        /// <summary>
        /// Index into m_BleDeviceHolsterInfos for the menu. NextPairIndex wraps it, and
        /// ResetCurrentPairIndex resets it.
        /// </summary>
        private int m_CurrentHolsterIndex = 0;
        /// <summary>
        /// Paired holsters, null until OnPostCpuStart. The whole list is replaced on pairing events
        /// and refreshes, not edited in place.
        /// </summary>
        private List<IBleDeviceHolsterInfo> m_BleDeviceHolsterInfos;
        /// <summary>
        /// State of the selected holster from RefreshCurrentHolster. Null means none, which the
        /// holster getters treat as disconnected, not drawn and not low on battery.
        /// </summary>
        private IBleDeviceHolsterInfo m_CurrentBleDeviceInfo = null;
        /// <summary>
        /// Latest clearance upload state from OnUploadingOnClearance, read by the menu getters
        /// together with the two counts below.
        /// </summary>
        private bool m_ClearanceIsUploading = false;
        private int m_ClearanceCurrentEvidence = 0;
        private int m_ClearanceTotalEvidence = 0;
        /// <summary>
        /// Replaced in InitializeDatabase. The two metadata property setters then change its Fields
        /// and Login in place.
        /// </summary>
        private GarsavikUserMetadata m_GarsavikMetadata = new GarsavikUserMetadata();
        /// <summary>
        /// Index into the metadata fields. It is kept below GARSAVIK_FIELD_COUNT by
        /// NextMetadataIndex.
        /// </summary>
        private int m_CurrentMetadataIndex = 0;
        /// <summary>
        /// Index of the current tag, 0..2, read by GetCurrentTagName.
        /// </summary>
        private int m_CurrentTagIndex = 0;
        /// <summary>
        /// One-shot timer with AutoReset false and no Elapsed handler, so only its Enabled state is
        /// used. It turns false by itself 3 s after each start.
        /// </summary>
        private readonly System.Timers.Timer m_SnapshotTimer = null;
        /// <summary>
        /// Armed by the SpeakerVolumeLevel setter and cleared by SetAllPeripheral after the tone
        /// plays.
        /// </summary>
        private bool m_PlayToneFeedbackOnSpeakerSetting = false;
        /// <summary>
        /// Looked up once in the constructor. SetAllPeripheral copies its names into each
        /// flashlight write.
        /// </summary>
        private readonly PropertyDescription m_FlashlightPropertyDescription;
        /// <summary>
        /// Held in memory only, so it starts false each time the service is created.
        /// </summary>
        private bool m_FlashlightEnabled;
        /// <summary>
        /// Looked up in Initialize and again in OnConfigurationChanged if it is still null. It is
        /// used to re-evaluate still image mode.
        /// </summary>
        private IBaseVideoInputManager m_VideoInputMgr;
        /// <summary>
        /// Read once in Initialize. It stays null when the calibration property is absent.
        /// </summary>
        private bool? m_IsOrientationCalibrated = null;
        #endregion Attributes

        #region Constructor
        /// <summary>
        /// Registers the properties this service exposes. The entries given IsGarsavikOem or
        /// IsAutoShutdownSupported pass that check along with the name. The timers, dock and
        /// flashlight description are created here, so they exist before any lifecycle method runs.
        /// </summary>
        public BodyCam2025Service()
            : base("bodycamera", true)
        {
            // The haptics facade is created here, before Initialize, so the handlers that use it
            // with ?. find it set.
            HapticFacade = HapticFacade.CreateInstance(ProductManager.GetInstance(), ConfigurationSettings.GetInstance(), m_Logger);
            AddPropertyRegInfo("WearerIdRequired");
            AddPropertyRegInfo("WearerIdResetWhenCharging");
            AddPropertyRegInfo("CurrentWearerId");
            AddPropertyRegInfo("CurrentWearerLanguage");
            AddPropertyRegInfo("IsCovertModeSupported");
            AddPropertyRegInfo("IsPrivacyModeSupported");
            AddPropertyRegInfo("IsMuteModeSupported");
            AddPropertyRegInfo("Covert");
            AddPropertyRegInfo("IsMuteModeEnabled");
            AddPropertyRegInfo("DefaultDisplayLanguage");
            AddPropertyRegInfo("OffloadPresent");
            AddPropertyRegInfo("AllowRtspStream");
            AddPropertyRegInfo("AutoAccessPoint");
            AddPropertyRegInfo("UsbType");
            AddPropertyRegInfo("MaxCurrent");
            AddPropertyRegInfo("NowCurrent");
            AddPropertyRegInfo("NowVoltage");
            AddPropertyRegInfo("RecordOnBoot");
            AddPropertyRegInfo("GarsavikFieldsIonApi", new Func<bool>(IsGarsavikOem));
            AddPropertyRegInfo("GarsavikLoginIonApi", new Func<bool>(IsGarsavikOem));
            AddPropertyRegInfo("AutoShutdownEnabled", new Func<bool>(IsAutoShutdownSupported));
            AddPropertyRegInfo("AutoShutdownTime", new Func<bool>(IsAutoShutdownSupported));
            AddPropertyRegInfo("AllowRecordWhenDocked");
            AddPropertyRegInfo("IsPreRecordingAllowed");
            AddPropertyRegInfo("IsDocked");
            AddPropertyRegInfo("AlwaysRecord");
            // Created here so that OnEnableDevMode and IsDevModeEnabledGetter work from the start.
            // Shutdown disposes it and sets it to null.
            m_DebugFacade = DebugFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);
            // Auto-reset every 5 s. BleTimerTimeout is attached below, so each tick refreshes the
            // scanned list until StopBluetoothScanRoutine stops it.
            m_BleTimeoutTimer = new System.Timers.Timer { Interval = BLE_TIMER_TIMEOUT_MS, AutoReset = true };
            // One-shot with no handler attached. TakeSnapshot restarts it, and
            // IsSnapshotRecentlyTaken reads its Enabled flag.
            m_SnapshotTimer = new System.Timers.Timer { Interval = SNAPSHOT_TIMER_MS, AutoReset = false };
            m_BleTimeoutTimer.Elapsed += BleTimerTimeout;

            m_DockingStation = new BodyCam2025DockingStation();

            // Resolved once here, so the illuminator property must already be known to the service
            // manager when this service is constructed.
            m_FlashlightPropertyDescription = m_ServiceManager.GetPropertyDescription("illuminator_1:0.activated");
        }
        #endregion Constructor

        #region Service Methods

        /// <summary>
        /// A failure to read the Garsavik metadata falls back to empty metadata and does not fail
        /// initialization. Any other failure marks the service red with a broken data file error.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // Creates the configuration database from the embedded XML resource, so the
                // retrieval on the next statement finds the BodyCam2025Service entries.
                CreateDatabase(new string[] { "BodyCam2025ServiceConfiguration.xml" }, new string[] { "BodyCam2025ServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Framework.Service.Configuration.Retrieve("BodyCam2025Service", GetType().Name, typeof(Data.BodyCam2025ServiceConfiguration), false);
                try
                {
                    // Login and fields are parsed from their stored strings. A parse failure is
                    // caught just below, and the service keeps empty metadata instead.
                    m_GarsavikMetadata = new GarsavikUserMetadata(
                        GarsavikLogin.DeserializeGarsavikFieldsArrayFromString(Convert.ToString(m_Configuration["GarsavikLogin"])),
                        GarsavikField.DeserializeGarsavikFieldsArrayFromString(Convert.ToString(m_Configuration["GarsavikFields"])));
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, $"Error while deserializing GARSAVIK metadata: {e}");
                    m_GarsavikMetadata = new GarsavikUserMetadata();
                }
                // The dock is enabled from the stored OffloadPresent value here, before
                // PostInitialize reads the docking state.
                m_DockingStation.SetDockingStationEnable(OffloadPresent);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, $"{e}");
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overrides SetProperties to send a wearer id update event when CurrentWearerId is among the properties set.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Only the first CurrentWearerId entry triggers the event, because of the break. The
            // event is sent before base.SetProperties stores the new value.
            foreach (PropertyDescription property in properties)
            {
                if (property.Name == "CurrentWearerId")
                {
                    SendWearerIdUpdateEvent();
                    break;
                }
            }
            return base.SetProperties(properties);
        }

        /// <summary>
        /// The menu must exist before the queue thread starts, because queued events drive it. The
        /// wearer language wins over the default when it is set.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                // Base initialization must succeed first. A false return leaves the health state
                // as it was and skips everything below.
                if (!base.Initialize())
                    return false;

                // false is passed here, and the workflow itself is started later in
                // OnPostCpuStart.
                if (!InitializeFunctionKeysWorkflow(false))
                    return false;

                // DefaultWearerLanguage is seeded from the stored default, and the
                // DefaultDisplayLanguage setter keeps it in step afterwards.
                DefaultWearerLanguage = DefaultDisplayLanguage;

                m_Menu = new Bwc2025Menu.Bwc2025Menu(this, (string.IsNullOrEmpty(CurrentWearerLanguage)) ? DefaultDisplayLanguage : CurrentWearerLanguage);

                // create Thread to process event queue in order to manage LEDs and
                // other time consuming tasks in a non blocking manner
                IThreadManager threadManager = ThreadManager.GetInstance();
                // The queue loop starts here, after m_Menu exists. Events queued from now on can
                // reach the menu before PostInitialize runs.
                m_ThreadId = threadManager.GetPoolThread(
                    threadManager.SystemThreadPoolId,
                    "BodyCamServiceProcessEvents",
                    ProcessNotificationQueued,
                    true);

                // Starts the base class thread for recording instructions, which Shutdown stops
                // with StopRecordingInstructionProcessing.
                StartRecordingInstructionProcessing("BodyCamServiceProcessRecordingInstructions");

                // The timer is only created here. It is first scheduled when the queue handles
                // System/BoardStarted or another event that refreshes it.
                m_AutoShutdownTimer = new IonTimer("BodyCamServiceAutoShutdownTimer");
                m_AutoShutdownTimer.ExpirationCallback += OnAutoShutdownTimerExpired;

                // On the emulator the cache cleaning thread is never started, so its id stays -1
                // and Shutdown skips it.
                if (!ConfigurationSettings.GetInstance().IsEmulator)
                    m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread, true);

                // Used for BatteryTransportModeOn. It is taken after base.Initialize, so
                // SystemService is already available.
                m_BatteryFacade = SystemService.GetBatteryFacade();

                // Starts with every link down and LTE undefined. UpdateNetwork fills in real
                // values from PostInitialize and from the network events.
                m_NetInfo = new UpdateNetworkInfo(m_ServiceManager, SystemService)
                {
                    EthConnected = false,
                    WifiConnected = false,
                    VpnConnected = false,
                    VpnEnable = false,
                    LteState = LteState.Undefined
                };

                // The direct cast throws if the service has another type. OnConfigurationChanged
                // looks it up again only when it is still null.
                m_VideoInputMgr = (IBaseVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");

                // The calibration state stays null when the property is absent. The getter then
                // reports it as calibrated.
                PropertyDescription isCalibratedPd = m_ServiceManager.GetPropertyDescription("system.orientationsensor.iscalibrated");
                if (isCalibratedPd != null)
                {
                    // Converted once at boot. Later calibration changes only reach
                    // UpdateOrientationSensorCalibrated through the configuration change map.
                    m_IsOrientationCalibrated = Convert.ToBoolean(isCalibratedPd.Value);
                    m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Information,
                        $"BodyCam2025Service: Orientation sensor calibration state at boot: {m_IsOrientationCalibrated}");
                }
            }
            catch (Exception e)
            {
                // Any exception above, including in menu or thread creation, marks the service
                // critical with an initialization error and returns false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.TRACEUSER, "BodyCamService initialization error:", e);
                return false;
            }
            // Reached only when every step above succeeded.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Runs after Initialize, so m_Menu and m_NetInfo exist. The docking state is applied
        /// before the wearer id and network are updated.
        /// </summary>
        public override void PostInitialize()
        {
            // The persisted wearer id is pushed to the command system before UpdateWearerId runs,
            // so both agree from boot.
            base.PostInitialize();

            //CurrentWearerId is persistent and stored into configuration
            //need to transmit it to cmd system
            m_CmdSystemManager.SetWearerId(CurrentWearerId);

            // Applies whatever docking state has been detected so far, before the wearer id is
            // evaluated.
            OnDockingStateChanged();

            UpdateWearerId();

            // First refresh of the shared network info that the menu getters read.
            UpdateNetwork(m_NetInfo);
        }

        /// <summary>
        /// The cache thread and the queue thread are stopped before the menu and OLED they use are
        /// disposed. An exception here is logged and skips the rest of the teardown, including
        /// base.Shutdown.
        /// </summary>
        public override void Shutdown()
        {
            try
            {
                // The dock is shut down before the threads, while everything else is still alive.
                m_DockingStation.Shutdown();
                // shutdown process queue thread
                IThreadManager threadManager = ThreadManager.GetInstance();
                if (-1 != m_CacheCleanShellThreadId)
                {
                    // Set before StopThread so the thread leaves its WaitOne on its own. The 1000
                    // ms stop timeout is the limit for that.
                    m_CacheCleanShellReset.Set();
                    threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
                    m_CacheCleanShellThreadId = -1;
                }

                if (m_ThreadId != -1)
                {
                    // The flag is set first so that the queue loop exits within one 250 ms dequeue
                    // timeout, which is well under the 1000 ms stop timeout.
                    m_StopProcessNotificationQueued = true;
                    threadManager.StopThread(m_ThreadId, 1000);
                    m_ThreadId = -1;
                }

                // Disposed after both threads have been stopped.
                OledManager.GetInstance().Dispose();

                // Stops the recording instruction thread started in Initialize, using the same
                // thread manager.
                StopRecordingInstructionProcessing(threadManager);

                // Disposed and then set to null, so a later IsDevModeEnabledGetter or dev mode
                // event would find no facade.
                m_DebugFacade.Dispose();
                m_DebugFacade = null;

                // Stopped before disposal, so no further scan refresh tick is raised.
                m_BleTimeoutTimer.Stop();
                m_BleTimeoutTimer.Dispose();
                // The menu is disposed last among this class's objects and cleared, and
                // base.Shutdown runs only if every earlier step succeeded.
                m_Menu.Dispose();
                m_Menu = null;
                base.Shutdown();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, $"BodycamService::Shutdown exception appear: {e}");
            }
        }

        /// <summary>
        /// The period starts at 0, so the first pass runs at once. The next four passes run every
        /// 30 s, about 2 min in total, and after that the period is 30 min. Each pass flushes
        /// writes with sync and then asks the kernel to drop the page cache. Shutdown sets the
        /// event, which ends the wait.
        /// </summary>
        private void CacheCleanShellThread()
        {
            // Starting at 0 makes the first WaitOne return immediately with false, so the first
            // pass runs at once.
            int period = 0;
            // Counts the passes that used the 30 s period. It stops at 5, after the 30 min period
            // has been set.
            int enableCacheDrop = 0;

            // WaitOne returns true only when Shutdown sets the event, which ends the loop. A
            // timeout returns false and runs another pass.
            while (!m_CacheCleanShellReset.WaitOne(period))
            {
                try
                {
                    //Flush the writes to disks
                    string output = LinuxHelper.ExecuteLinuxCommand("sync");
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "CacheCleanShellThread: Sync done {0}", output);

                    //Force Cache Cleaning
                    File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "CacheCleanShellThread: Clean Cache done.");
                    
                    //After 2 min, after restart, for a total of 4..
                    if (enableCacheDrop < 4)
                    {
                        // Passes 1 to 4 raise the count to 4 and keep a 30 s period, so passes 2
                        // to 5 run 30 s apart.
                        enableCacheDrop++;
                        period = 30000;
                        m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", period, enableCacheDrop);
                    }
                    //End of 2 min after the reboot, taks started every 30 min after that
                    else if (enableCacheDrop == 4)
                    {
                        // The fifth pass moves the count to 5. After that neither branch matches,
                        // and the 30 min period stays.
                        enableCacheDrop++;
                        period = 1800000;
                        m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "CacheCleanShellThread: Setting the period at {0} ms", period);
                    }
                    
                }
                catch (Exception e)
                {
                    // An exception skips the period update for that pass, so the next pass waits
                    // with whatever period was already in force.
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, "CacheCleanShellThread exception: " + e.ToString());
                }
            }
        }
        #endregion

        #region Ionapis

        [Property(ComponentAttributeName = "#.iprofields", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = true, ReadAccess = 4, WriteAccess = IonRole.Poweruser)]
        public string GarsavikFieldsIonApi
        {
            get
            {
                // Serialized from the in-memory metadata, not read back from configuration.
                return GarsavikField.SerializeGarsavikFieldArrayToString(m_GarsavikMetadata.Fields);
            }
            // Exactly GARSAVIK_FIELD_COUNT fields are required. A wrong count throws before any
            // state changes.
            set
            {
                // The count is checked on the parsed array, so a string that deserializes to more
                // or fewer entries is rejected.
                GarsavikField[] parsedGarsavikFields = GarsavikField.DeserializeGarsavikFieldsArrayFromString(value);
                if (parsedGarsavikFields.Length != GarsavikUserMetadata.GARSAVIK_FIELD_COUNT)
                {
                    throw new InvalidRangeException($"The request must have exactly {GarsavikUserMetadata.GARSAVIK_FIELD_COUNT} fields");
                }
                // The fields are replaced in memory first. Then the configuration gets a
                // re-serialized copy, not the raw input string.
                m_GarsavikMetadata.Fields = parsedGarsavikFields;
                m_Configuration["GarsavikFields"] = GarsavikField.SerializeGarsavikFieldArrayToString(m_GarsavikMetadata.Fields);
                // Listeners get the new metadata through an async event after both stores are
                // done.
                SendGarsavikMetadataEvent();
            }
        }

        [Property(ComponentAttributeName = "#.iprologin", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = true, ReadAccess = 4, WriteAccess = IonRole.Poweruser)]
        public string GarsavikLoginIonApi
        {
            get
            {
                // Serialized from the in-memory login, like the fields getter.
                return GarsavikLogin.SerializeGarsavikLoginToString(m_GarsavikMetadata.Login);
            }
            set
            {
                // Unlike the fields setter, there is no count or content check here before the
                // login is replaced.
                m_GarsavikMetadata.Login = GarsavikLogin.DeserializeGarsavikFieldsArrayFromString(value);
                // Stored re-serialized from the parsed login, and then announced with the same
                // metadata event as the fields.
                m_Configuration["GarsavikLogin"] = GarsavikLogin.SerializeGarsavikLoginToString(m_GarsavikMetadata.Login);
                SendGarsavikMetadataEvent();
            }
        }

        [Property(ComponentAttributeName = "#." + "weareridrequired", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = true, ReadAccess = 4, WriteAccess = IonRole.Poweruser)]
        public override bool WearerIdRequired
        {
            get
            {
                // Read from configuration each time, so a change made through the generic property
                // path is seen at once.
                return Convert.ToBoolean(m_Configuration["WearerIdRequired"]);
            }
            set
            {
                // Validation runs first, and a rejected value throws before anything is stored.
                AttributeValidation.Validate(this, $"{this}.weareridrequired", value);
                // Stored before UpdateWearerId runs, so that call sees the new requirement.
                m_Configuration["WearerIdRequired"] = value;

                // If enabling WearerIdRequired when wearer is not enrolled, need to start QR Code public info
                UpdateWearerId();
            }
        }

        [Property(ComponentAttributeName = "#." + "weareridresetwhencharging", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = true, ReadAccess = 4, WriteAccess = IonRole.Poweruser)]
        public override bool WearerIdResetWhenCharging
        {
            get
            {
                // Only stored here. Any charging reset is decided elsewhere from this flag.
                return Convert.ToBoolean(m_Configuration["WearerIdResetWhenCharging"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.weareridresetwhencharging", value);
                m_Configuration["WearerIdResetWhenCharging"] = value;
            }
        }

        [Property(ComponentAttributeName = "#." + "currentwearerid", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = false, ReadAccess = IonRole.Poweruser, ReadOnly = false, MaxSize = 24)]
        public override string CurrentWearerId
        {
            get
            {
                // Returns an empty string when the stored value is null, because Convert.ToString
                // turns null into empty.
                return Convert.ToString(m_Configuration["CurrentWearerId"]);
            }
            // A value rejected by CanSetWearerId is dropped silently, with no validation error.
            // Clearing the id with an empty or whitespace value resets the wearer language to the
            // default. UpdateWearerId runs last, so it sees the stored value.
            set
            {
                if (CanSetWearerId(value) == false)
                {
                    return;
                }

                AttributeValidation.Validate(this, $"{this}.currentwearerid", value);
                // Stored before the command system and language updates, so both see the same id.
                m_Configuration["CurrentWearerId"] = value;

                // The command system manager can still be null early in start-up, and
                // PostInitialize pushes the stored id to it again anyway.
                if (m_CmdSystemManager != null)
                {
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "CurrentWearerId setting {0}", value);
                    m_CmdSystemManager.SetWearerId(value);
                }
                
                if (string.IsNullOrWhiteSpace(value))
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACEOFF, UserAccessAction.ResourceDeleted, "DELETED");
                    // Assigning through the property validates the default, stores it and switches
                    // the menu language in one step.
                    CurrentWearerLanguage = DefaultDisplayLanguage;
                }
                else
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACEOFF, UserAccessAction.ResourceDeleted, value);

                UpdateWearerId();
            }
        }

        [Property(ComponentAttributeName = "#." + "currentwearerlanguage", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = false, ReadAccess = IonRole.Poweruser, ReadOnly = false, PossibleValues = "en,fr")]
        public override string CurrentWearerLanguage
        {
            get
            {
                // Empty when no wearer language is set. Initialize and the DefaultDisplayLanguage
                // setter then fall back to the default language.
                return Convert.ToString(m_Configuration["CurrentWearerLanguage"]);
            }
            // The language is stored first and then applied to the menu. m_Menu must already
            // exist, which Initialize guarantees.
            set
            {
                // Validation against the allowed values throws before the menu is touched.
                AttributeValidation.Validate(this, $"{this}.currentwearerlanguage", value);
                m_Configuration["CurrentWearerLanguage"] = value;
                // m_Menu must exist, so this setter can only be used after Initialize.
                m_Menu.ChangeLanguage(value);
            }
        }

        [Property(ComponentAttributeName = "#." + "defaultdisplaylanguage", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = false, IsRebootRequired = false, ReadAccess = IonRole.Poweruser, PossibleValues = "en,fr")]
        public string DefaultDisplayLanguage
        {
            get
            {
                // Also read by the wearer id setter when the id is cleared, to reset the wearer
                // language.
                return Convert.ToString(m_Configuration["DefaultDisplayLanguage"]);
            }
            // The menu follows the default only when no wearer language is set, because a wearer
            // language takes priority.
            set
            {
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration["DefaultDisplayLanguage"] = value;
                // DefaultWearerLanguage follows every change here, as well as the value seeded in
                // Initialize.
                DefaultWearerLanguage = value;
                // With a wearer language set, the menu keeps that language even though the default
                // changed.
                if (string.IsNullOrEmpty(CurrentWearerLanguage))
                {
                    m_Menu.ChangeLanguage(value);
                }
            }
        }

        [Property(ComponentAttributeName = "#." + "offloadpresent", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser)]
        public bool OffloadPresent
        {
            get
            {
                // Read at InitializeDatabase to enable the dock at start.
                return Convert.ToBoolean(m_Configuration["OffloadPresent"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.offloadpresent", value);
                m_Configuration["OffloadPresent"] = value;
                // The dock is switched right away, not only at the next InitializeDatabase.
                m_DockingStation.SetDockingStationEnable(value);
            }
        }

        [Property(ComponentAttributeName = "#." + "allowrtspstream", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser)]
        public bool AllowRtspStream
        {
            get
            {
                // Read by ManageRtspLiveStreamAudio when docked. Setting it here does not
                // re-evaluate the audio itself.
                return Convert.ToBoolean(m_Configuration["AllowRtspStream"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.allowrtspstream", value);
                // Only stored. The RTSP audio is re-evaluated on the next configuration change or
                // docking event.
                m_Configuration["AllowRtspStream"] = value;
            }
        }

        [Property(ComponentAttributeName = "#." + "ismutemodeenabled", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true, ReadAccess = IonRole.Poweruser)]
        public bool IsMuteModeEnabled
        {
            get
            {
                // Defaults to false when the mute property is not registered.
                bool enabled = false;
                PropertyDescription propertyMuteAudio = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
                if (propertyMuteAudio != null)
                {
                    enabled = Convert.ToBoolean(propertyMuteAudio.Value);
                }
                return enabled;
            }
        }

        [Property(ComponentAttributeName = "#." + "autoaccesspoint", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser)]
        public bool AutoAccessPoint
        {
            get
            {
                // When true, each System/ResourcesChanged event in the queue loop runs
                // UpdateAccessPointMode.
                return Convert.ToBoolean(m_Configuration["AutoAccessPoint"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.autoaccesspoint", value);
                // Only the flag changes here. The access point is re-evaluated on the next
                // resources event.
                m_Configuration["AutoAccessPoint"] = value;
            }
        }

        [Property(ComponentAttributeName = "#." + "autoshutdownenabled", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser)]
        public bool AutoShutdownEnabled
        {
            // Reads false on boards where auto shutdown is not supported, whatever is stored.
            get { return IsAutoShutdownSupported() && Convert.ToBoolean(m_Configuration["AutoShutdownEnabled"]); }
            set
            {
                AttributeValidation.Validate(this, $"{this}.autoshutdownenabled", value);
                // Nothing here reschedules the timer. The queue loop refreshes it when a
                // configuration change lists bodycamera.autoshutdownenabled.
                m_Configuration["AutoShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Minutes, 5..300, enforced by attribute validation.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "autoshutdowntime", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser, MinValue = 5, MaxValue = 300, MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            // Multiplied by 60 in RefreshAutoShutdownTimer to get the delay in seconds.
            get { return Convert.ToInt32(m_Configuration["AutoShutdownTime"]); }
            set
            {
                AttributeValidation.Validate(this, $"{this}.autoshutdowntime", value);
                m_Configuration["AutoShutdownTime"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.usb.type", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public Common.PowerSupplyType UsbType
        {
            // Passed straight through from UsbHelper at each read. The three properties below read
            // live values the same way.
            get { return Common.UsbHelper.SupplyType; }
        }

        [Property(ComponentAttributeName = "#.usb.currentmax", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public int MaxCurrent
        {
            get { return Common.UsbHelper.MaxCurrent; }
        }

        [Property(ComponentAttributeName = "#.usb.currentnow", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser, ReadOnly = true, IsPublic = false, MeasuringUnit = "uV")]
        public int NowCurrent
        {
            get { return Common.UsbHelper.NowCurrent; }
        }

        [Property(ComponentAttributeName = "#.usb.voltagenow", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = IonRole.Poweruser, ReadOnly = true, IsPublic = false)]
        public int NowVoltage
        {
            get { return Common.UsbHelper.NowVoltage; }
        }

        [Property(ComponentAttributeName = "#." + "recordonboot", ReadAccess = 4, HttpServiceName = "system", ServiceName = "BodyCam2025Service", WriteAccess = IonRole.Poweruser)]
        public bool RecordOnBoot
        {
            get
            {
                // Only the stored flag is returned. The queue loop tracks System/RecordOnBoot
                // separately in m_RecordOnBootup.
                return Convert.ToBoolean(m_Configuration["RecordOnBoot"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.recordonboot", value);
                // Only stored, with no event raised here.
                m_Configuration["RecordOnBoot"] = value;
            }
        }

        [Property(ComponentAttributeName = "#." + "allowrecordwhendocked", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadAccess = 4, WriteAccess = IonRole.Poweruser)]
        public override bool AllowRecordWhenDocked
        {
            get
            {
                // Read by IsPreRecordingAllowed, which both permits docked pre-recording and
                // waives the wearer id rule while docked.
                return Convert.ToBoolean(m_Configuration["AllowRecordWhenDocked"]);
            }
            // Changing this asks other services, through an event, to re-evaluate pre-recording
            // permission, since IsPreRecordingAllowed depends on it.
            set
            {
                AttributeValidation.Validate(this, $"{this}.allowrecordwhendocked", value);
                m_Configuration["AllowRecordWhenDocked"] = value;
                EventManagerArgs eventManagerArgs = new EventManagerArgs("BodyCam2025Service");
                eventManagerArgs["reason"] = "AllowRecordWhenDockedChanged";
                // Fired asynchronously, so the re-evaluation happens after this setter returns.
                EventManager.GetInstance().FireAsync("BodyCam2025Service", "System/ForcePreRecordingPermissionEvaluation", eventManagerArgs);
            }
        }

        [Property(ComponentAttributeName = "#." + "isprerecordingallowed", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true, ReadAccess = IonRole.Poweruser)]
        public override bool IsPreRecordingAllowed
        {
            // Pre-recording needs initial setup done, no privacy mode and no running QR reader.
            // Docked is allowed only with AllowRecordWhenDocked, and the wearer id rule is waived
            // only in that docked case.
            get
            {
                // An initial setup in progress overrides every other condition.
                if (InitialSetupNeeded) return false;
                // For example, docked with AllowRecordWhenDocked true, no privacy mode and no QR
                // reader gives true even without a wearer id. Docked with the flag false gives
                // false at once. Undocked needs IsWearerIdSatisfied.
                return (AllowRecordWhenDocked || !IsDocked) && !IsPrivacyModeEnabled && !(QrCodeHelperInst?.QrCodeReaderStarted ?? false) &&
                       (AllowRecordWhenDocked && IsDocked || IsWearerIdSatisfied());
            }
        }

        [Property(ComponentAttributeName = "#." + "alwaysrecord", ReadAccess = 4, HttpServiceName = "system", ServiceName = "BodyCam2025Service", WriteAccess = IonRole.Poweruser)]
        public override bool AlwaysRecord
        {
            get
            {
                // Stored value only. The queue loop reacts to changes of bodycamera.alwaysrecord.
                return Convert.ToBoolean(m_Configuration["AlwaysRecord"]);
            }
            set
            {
                AttributeValidation.Validate(this, $"{this}.alwaysrecord", value);
                // The configuration change map later calls ContinuousRecordingTriggerInternal with
                // the inverse of the stored flag.
                m_Configuration["AlwaysRecord"] = value;
            }
        }

        /// <summary>
        /// Returns the readonly field, which nothing in this class assigns.
        /// </summary>
        public override bool IsContinuousRecordingEnabled => m_ContinuousRecEnabled;
        #endregion

        #region Synchronous Operations

        public override void BatteryTransportModeOn()
        {
            // Used both by the base class path and by EnableTransportMode from the menu.
            m_BatteryFacade.SetTransportMode();
        }

        protected override void OnRecorderNotReady()
        {
        }

        protected override void ShowRecordingInstructionScreen()
        {
            // No screen available
        }

        /// <summary>
        /// A start always pushes the start notification. A stop while the QR reader runs pushes
        /// nothing.
        /// </summary>
        protected override void OnRecordingStateChanged(bool recordingStarted)
        {
            if (recordingStarted)
            {
                m_Menu.PushRecordingStartNotification();
            }
            else if (!(QrCodeHelperInst?.QrCodeReaderStarted ?? false))
            {
                m_Menu.PushRecordingStopNotification();
            }
        }

        /// <summary>
        /// Any button event stops a running identify. MENU_BUTTON_PRESSED is checked on its own and
        /// the rest form a single chain; the values are distinct, so only one branch runs.
        /// </summary>
        public override void OnFKScenario(PerceptFKScenarios fkScenario)
        {
            // Every scenario is logged before it is handled.
            m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information,
                            $"BodyCam2025Service: Current scenario: {fkScenario}");
            // Any scenario, even one not mapped below, ends an active identify through
            // SystemService.Identify.
            if (m_IdentifyHaptics != null)
            {
                SystemService.Identify(false, 0);
            }
            if (fkScenario == PerceptFKScenarios.Bwc2025MenuButtonPressed)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.MenuButtonPressed);
            }
            if (fkScenario == PerceptFKScenarios.Bwc2025MenuButtonHold)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.MenuButtonHold);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025SelectButtonPressed)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.SelectButtonPressed);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025SelectButtonHold)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.SelectButtonHold);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025FunctionButtonPressed)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.FunctionButtonPressed);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025PowerButtonPressed)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.PowerButtonPressed);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025FunctionButtonHold)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.FunctionButtonHold);
            }
            else if (fkScenario == PerceptFKScenarios.Bwc2025MainButtonPressed)
            {
                m_Menu.HandleMenuInteraction(MenuInteraction.MainButtonPress);
            }
            else if (fkScenario == PerceptFKScenarios.BatteryTransport)
            {
                // Only pushes the notification. This path does not call BatteryTransportModeOn.
                m_Menu.PushTransportModeNotification();
            }
        }

        /// <summary>
        /// Level 0..3 stored in configuration. The setter drops out-of-range values and reapplies
        /// all peripherals.
        /// </summary>
        public uint OledContrastLevel
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["OledContrastLevel"]);
            }
            set
            {
                SetMenuPeripheralSettings("OledContrastLevel", value, MIN_OLED_CONTRAST_LEVEL, MAX_OLED_CONTRAST_LEVEL);
            }
        }

        /// <summary>
        /// Level 0..5 for the top status LED, which SetAllPeripheral applies to LED_ID_STATUS_2.
        /// </summary>
        public uint LedIntensityLevelTop
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["LedIntensityLevelTop"]);
            }
            set
            {
                SetMenuPeripheralSettings("LedIntensityLevelTop", value, MIN_LED_INTENSITY_LEVEL, MAX_LED_INTENSITY_LEVEL);
            }
        }

        /// <summary>
        /// Level 0..5 for the front status LED, which SetAllPeripheral applies to LED_ID_STATUS_1.
        /// </summary>
        public uint LedIntensityLevelFront
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["LedIntensityLevelFront"]);
            }
            set
            {
                SetMenuPeripheralSettings("LedIntensityLevelFront", value, MIN_LED_INTENSITY_LEVEL, MAX_LED_INTENSITY_LEVEL);
            }
        }

        /// <summary>
        /// Level 0 disables haptics and 1 enables them. Covert mode overrides it with 0.
        /// </summary>
        public uint HapticIntensityLevel
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["HapticIntensityLevel"]);
            }
            set
            {
                SetMenuPeripheralSettings("HapticIntensityLevel", value, MIN_HAPTIC_LEVEL, MAX_HAPTIC_LEVEL);
            }
        }

        /// <summary>
        /// Level 0 sets silent mode in the command system, and 1 clears it.
        /// </summary>
        public uint SpeakerVolumeLevel
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["SpeakerVolumeLevel"]);
            }
            // The flag is set before the setter call, so that the ManagePeripheralBehaviour it
            // triggers plays the tone. If the value is out of range, the flag stays set until the
            // next successful apply.
            set
            {
                // Only play test feedback when the actual user changes the speaker volume setting from the menu,
                // not on low-level changes made as part of covert mode or mute mode handling
                m_PlayToneFeedbackOnSpeakerSetting = true;
                SetMenuPeripheralSettings("SpeakerVolumeLevel", value, MIN_SPEAKER_VOLUME_LEVEL, MAX_SPEAKER_VOLUME_LEVEL);
            }
        }

        /// <summary>
        /// Fixed true, so the menu offers the covert toggle.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "iscovertmodesupported", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true)]
        public bool IsCovertModeSupported => true;

        /// <summary>
        /// Fixed false. The Silent property below rejects writes to match.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "issilentmodesupported", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true)]
        public override bool IsSilentModeSupported => false;

        /// <summary>
        /// Reported as unsupported, though IsPrivacyModeEnabled is still read by
        /// IsPreRecordingAllowed and by the RTSP audio rule.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "isprivacymodesupported", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true)]
        public override bool IsPrivacyModeSupported => false;

        /// <summary>
        /// Fixed true. The mute state itself is read from the mute audio property in
        /// IsMuteModeEnabled.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "ismutemodesupported", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true)]
        public override bool IsMuteModeSupported => true;

        [Property(ComponentAttributeName = "#." + "covert", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = false, ReadAccess = IonRole.Poweruser)]
        public bool Covert
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["Covert"]);
            }
            // Covert is applied to the peripherals here directly, because nothing else re-applies
            // it.
            set
            {
                // Stored without AttributeValidation, unlike most setters in this class.
                m_Configuration["Covert"] = value;
                // Unlike mute mode, covert mode has no low-level counterpart that triggers ManagePeripheralBehaviour as a configuration change side-effect.
                ManagePeripheralBehaviour();
            }
        }

        [Property(ComponentAttributeName = "#." + "silent", HttpServiceName = "system", ServiceName = "BodyCam2025Service", IsExportable = false, ReadAccess = IonRole.Poweruser)]
        public override bool Silent
        {
            // Always reads false. Any write throws NotSupportedException back to the caller.
            get => false;
            set => throw new NotSupportedException("Silent mode is not supported on this device.");
        }

        /// <summary>
        /// Falls back to false when the dock object is missing.
        /// </summary>
        [Property(ComponentAttributeName = "#." + "isdocked", HttpServiceName = "system", ServiceName = "BodyCam2025Service", ReadOnly = true, ReadAccess = IonRole.Poweruser)]
        public override bool IsDocked => m_DockingStation?.DockFound ?? false;

        /// <summary>
        /// The 2025 dock has no charge-then-offload cycle to cut short, so there is nothing to force.
        /// </summary>
        public override bool ForceOffload() => false;

        /// <summary>
        /// The menu pages read their information each time they are drawn; there is no screen cache to refresh.
        /// </summary>
        public override void RefreshDisplayScreenInformation()
        {
        }

        private bool FlashlightEnabled
        {
            // Reads the in-memory flag, which is not kept in configuration.
            get { return m_FlashlightEnabled; }
            set
            {
                // The flag is updated before the reapply, so ManagePeripheralBehaviour reads the
                // new value.
                m_FlashlightEnabled = value;
                // No low-level counterpart triggering ManagePeripheralBehaviour as a configuration change side effect.
                ManagePeripheralBehaviour();
            }
        }
        #endregion Synchronous Operations

        #region Service Events

        /// <summary>
        /// The * entry sends every topic into the queue, so topics listed below with direct
        /// handlers, such as configuration changes, are also handled on the queue thread.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/NetworkConnectionStatusChanged", OnNetworkStatusChanged),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", OnNetworkActiveInterfaceChanged),
                new EventSubscriberAttribute("System/NetworkInterfaceStateChanged", OnNetworkInterfaceStateChanged),
                new EventSubscriberAttribute(BluetoothBleCentralEvents.BluetoothAdapterStateEvent, OnBluetoothAdapterStateChanged),
                new EventSubscriberAttribute(BluetoothBleCentralEvents.BluetoothBleScannerEvent, OnBluetoothScannerStateChanged),
                new EventSubscriberAttribute(BluetoothBleCentralEvents.BluetoothBlePairingEvent, OnBluetoothPairingStateChanged),
                new EventSubscriberAttribute("System/EnableDevMode", OnEnableDevMode),
                new EventSubscriberAttribute("System/ResetConfigurationInitiated", OnResetConfigurationInitiated),
                new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance),
                new EventSubscriberAttribute("System/BodyCamDockingDetection", OnBodyCamDockingDetection),
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChanged)
            };

            // Returns an enumerator over a fresh list on each call.
            return subscribers.GetEnumerator();
        }

        /// <summary>
        /// The BLE services are looked up here. Holster methods must not run before this point, or
        /// m_BlePairing and the paired list are null. Initial setup starts the QR scan before
        /// always-record is resumed.
        /// </summary>
        protected override void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            // Base handling runs before the function keys start and before the menu init message
            // is cleared.
            base.OnPostCpuStart(sender, topicName, e);
            FunctionKeysWorkflow.Start();
            // Clears the start-up message on the menu once the board has started.
            m_Menu.ClearInitMessage();

            // First application of the stored or covert peripheral settings after the board start.
            ManagePeripheralBehaviour();

            // Both interfaces come from the same BleCentralService, cast with as, so an instance
            // that lacks one of them gives null for it.
            m_BleScanner = ServiceManager.GetInstance().GetService("BleCentralService") as IBleCentralScanner;
            m_BlePairing = ServiceManager.GetInstance().GetService("BleCentralService") as IBleCentralPairing;

            // Loads the paired holsters once. Pairing events and menu refreshes replace this list
            // later.
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();

            // Announces the metadata loaded by InitializeDatabase to other services.
            SendGarsavikMetadataEvent();
            m_DockingStation.PostCpuStart();

            // During initial setup the QR reader starts and the scan page is shown before
            // always-record is resumed.
            if (InitialSetupNeeded)
            {
                StartQrCodePublicInfo();
                m_Menu.ShowQrScanPage();
            }

            // Runs after any QR start above, so the resume decision can take the running reader
            // into account.
            ResumeAlwaysRecordIfAllowed();
        }

        [EventSubscriber("System/ActivateLog")]
        private void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            // A direct cast. The module, enable and level values must be present with those types,
            // or this handler throws.
            EventManagerArgs eventManagerArgs = (EventManagerArgs)e;
            // Case-insensitive match on the module name. Other modules are ignored.
            if (string.Compare(eventManagerArgs["module"] as string, "bodycam", true) == 0)
            {
                bool enable = (bool)eventManagerArgs["enable"];
                int logLevel = (int)eventManagerArgs["level"];
                // Only logs the request. No logger setting is changed here.
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Information, "BodyCamService: Log Active set to {0} at level {1}.", enable,
                    logLevel);
            }
        }

        private void OnNetworkStatusChanged(object sender, string topicName, EventArgs e)
        {
            // All three network handlers refresh the same shared m_NetInfo that the menu reads.
            UpdateNetwork(m_NetInfo);
        }

        private void OnNetworkActiveInterfaceChanged(object sender, string topicName, EventArgs e)
        {
            UpdateNetwork(m_NetInfo);
        }
        private void OnNetworkInterfaceStateChanged(object sender, string topicName, EventArgs e)
        {
            UpdateNetwork(m_NetInfo);
        }

        private void OnBluetoothAdapterStateChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            // TryParse is used, so an unknown state is logged and ignored instead of throwing.
            if (!Enum.TryParse<BluetoothAdapterState>((string)eventArgs["state"], out BluetoothAdapterState btState))
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, $"BodyCam2025Service::OnBluetoothAdapterStateChanged: Unknown adapter state '{eventArgs["state"]}', ignoring.");
                return;
            }
            // Only OFF and Na abort the holster flow. Other adapter states leave it running.
            if (btState == BluetoothAdapterState.AdapterStateOFF || btState == BluetoothAdapterState.Na)
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, $"BodyCam2025Service::OnBluetoothAdapterStateChanged: Bluetooth state changed to {btState}, disabling holster flow.");
                AbortHolsterFlow(MenuInteraction.BluetoothDisabled);
            }
        }

        private void OnBluetoothScannerStateChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            // TryParse is used, so an unknown scanner status is logged and ignored.
            if (!Enum.TryParse<BleScannerStatus>((string)eventArgs["status"], out BleScannerStatus scannerStatus))
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, $"BodyCam2025Service::OnBluetoothScannerStateChanged: Unknown scanner status '{eventArgs["status"]}', ignoring.");
                return;
            }

            // Na and Idle only stop the refresh timer and keep the scanned list. Error also clears
            // the list and tells the menu.
            switch (scannerStatus)
            {
                case BleScannerStatus.Na:
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::ScannerStateChanged: Ble State changed to Na, disabling bluetooth scan.");
                    StopBluetoothScanRoutine();
                    break;
                case BleScannerStatus.BleScannerIdle:
                    StopBluetoothScanRoutine();
                    break;
                case BleScannerStatus.BleScannerRunning:
                    // A running scanner starts the 5 s refresh timer and marks scanning as active
                    // for the menu.
                    StartBluetoothScanRoutine();
                    break;
                case BleScannerStatus.BleScannerError:
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::ScannerStateChanged: Ble State changed to Error, disabling bluetooth scan.");
                    AbortHolsterFlow(MenuInteraction.BluetoothScannerError);
                    break;
            }
        }

        /// <summary>
        /// Enum.Parse throws on an unknown status, unlike the other BLE handlers. When pairing is
        /// null, the paired list is refreshed to null.
        /// </summary>
        private void OnBluetoothPairingStateChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            PairingStatus status = (PairingStatus)Enum.Parse(typeof(PairingStatus), (string)eventArgs["status"]);

            if (m_BlePairing == null)
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Critical, "BodyCam2025Service::OnBluetoothPairingStateChanged: m_BlePairing is null");
            }

            switch (status)
            {
                case PairingStatus.Na:
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::OnBluetoothPairingStateChanged: Pairing status is Na.");
                    // Na is reported to the menu as a pairing failure, without refreshing the
                    // list.
                    m_Menu.HandleMenuInteraction(MenuInteraction.BluetoothPairingFailed);
                    break;
                case PairingStatus.Paired:
                    // Paired only refreshes the list. The menu is not told on this path.
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    break;
                // Unpaired is reported to the menu as a successful pairing operation.
                case PairingStatus.Unpaired:
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    m_Menu.HandleMenuInteraction(MenuInteraction.BluetoothPairingSucceed);
                    break;
                case PairingStatus.PairingError:
                    m_BleDeviceHolsterInfos = m_BlePairing?.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
                    m_Menu.HandleMenuInteraction(MenuInteraction.BluetoothPairingFailed);
                    break;
                case PairingStatus.Pairing:
                    // Pairing in progress is only logged, and the list stays as it was.
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Notice, "BodyCam2025Service::ScannerStateChanged: Pairing Event received.");
                    break;
            }
        }

        private void OnEnableDevMode(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            // The enable flag goes through Convert.ToBoolean, so a missing value reads as false.
            ConfigureDevMode(Convert.ToBoolean(eventArgs["enable"]), m_DebugFacade);
        }
        private void OnResetConfigurationInitiated(object sender, string topicName, EventArgs e)
        {
            // Only the menu notification happens here. The reset itself is handled elsewhere.
            m_Menu.PushFactoryDefaultNotification();
        }

        private void OnUploadingOnClearance(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eventManagerArgs = (EventManagerArgs)e;
                // The values are cast one by one, so if a later one is missing or has another
                // type, the earlier fields keep their new values and the rest keep their old ones.
                m_ClearanceIsUploading = (bool)eventManagerArgs["enabled"];
                m_ClearanceCurrentEvidence = (int)eventManagerArgs["currentevidence"];
                m_ClearanceTotalEvidence = (int)eventManagerArgs["totalevidence"];
            }
            catch (Exception ex)
            {
                // Logged only. The menu keeps whatever progress values were set before the
                // failure.
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// An unparsable or missing station state leaves the default value, which is treated as not
        /// docked. The orientation is switched before OnDockingStateChanged runs, and the stream
        /// audio, still image mode and always-record are then re-evaluated against the new docked
        /// value.
        /// </summary>
        private void OnBodyCamDockingDetection(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eventManagerArgs = (EventManagerArgs)e;

                Enum.TryParse(eventManagerArgs["stationState"]?.ToString(), out DockingStationState currentDockingState);
                // The screen is woken on every docking event, whether docked or undocked.
                m_Menu.WakeUpScreen();
                if (currentDockingState.HasFlag(DockingStationState.Online))
                {
                    m_Menu.ChangeOrientation(Core.Common.Orientation.ORIENTATION_0);
                    // Only docking gives a short haptic pulse. Undocking gives none.
                    HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Short);
                    OnDockingStateChanged();
                }
                else
                {
                    m_Menu.ChangeOrientation(Core.Common.Orientation.ORIENTATION_1);
                    OnDockingStateChanged();
                }
                // The RTSP audio rule depends on IsDocked, so it runs after the docking state has
                // been updated.
                ManageRtspLiveStreamAudio();
                m_VideoInputMgr.ManageStillImgMode();
                // Always-record is handled last, after the orientation, audio and still image
                // mode.
                HandleAlwaysRecordDockingStateChanged();
            }
            catch (Exception ex)
            {
                // An exception anywhere above skips the remaining steps for this event.
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, ex.ToString());
            }
        }

        private void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Information, $"Security_Initialized received: InitialSetup complete.");
            // Wakes the screen when security finishes initializing.
            m_Menu.WakeUpScreen();
        }

        private void OnConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            // Fetched here when Initialize has not stored the manager yet, so the still image call
            // below has a target.
            if (m_VideoInputMgr == null)
                m_VideoInputMgr = (IBaseVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            ManageRtspLiveStreamAudio();
            m_VideoInputMgr.ManageStillImgMode();
        }

        private void ManageRtspLiveStreamAudio()
        {
            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug, $"ManageRtspLiveStreamAudio: IsPrivacyModeEnabled={IsPrivacyModeEnabled}, IsDocked={IsDocked}, AllowRtspStream={AllowRtspStream}");
            // RTSP audio is muted in privacy mode, and also while docked unless RTSP streaming is
            // allowed.
            MuteRtspAudio(IsPrivacyModeEnabled || (IsDocked && !AllowRtspStream));
        }

        /// <summary>
        /// Out-of-range values are logged and dropped without changing the configuration. Valid
        /// values are persisted at once and then pushed to the hardware.
        /// </summary>
        private void SetMenuPeripheralSettings(string configName, uint value, uint minValue, uint maxValue)
        {
            // Bounds are inclusive. For example, an LED value of 5 is stored and 6 is rejected.
            if (value <= maxValue && value >= minValue)
            {
                m_Configuration[configName] = value;
                // Persisted on every accepted change, unlike most property setters here, which
                // only write m_Configuration.
                m_Configuration.Persist();
                // No low-level counterpart triggering ManagePeripheralBehaviour as a configuration change side effect, so call it explicitly
                ManagePeripheralBehaviour();
            }
            else
            {
                // A rejected value only logs. The stored level and the peripherals stay as they
                // were.
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error, $"Received bad {configName} level: {value} min: {minValue} max: {maxValue}");
            }
        }

        private static bool IsGarsavikOem()
        {
            // Compares the board OEM id. It is passed as the condition for the two metadata
            // properties.
            return BoardInfoWrapper.GetOemId() == BoardInfoOemId.GARSAVIK;
        }

        /// <summary>
        /// The timer is armed only when the feature is enabled, the time is positive, no counted
        /// stream sink is registered, and USB is not known to be connected. An unknown USB state
        /// counts as unplugged. In every other case any pending shutdown is cancelled. The time is
        /// in minutes: for example, 5 min schedules 300 s.
        /// </summary>
        private void RefreshAutoShutdownTimer()
        {
            if (AutoShutdownEnabled && AutoShutdownTime > 0 && !m_FirmwareUpgradeStarted &&
                m_RegistredStream < 1 && (!m_UsbCableConnected.HasValue || !m_UsbCableConnected.Value))
                m_AutoShutdownTimer.ScheduleTaskInSeconds(AutoShutdownTime * 60);
            else
                m_AutoShutdownTimer.CancelTimer();
        }

        /// <summary>
        /// Expiry puts the device into standby by rebooting. It does not run a normal service
        /// shutdown.
        /// </summary>
        private static void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            SystemReboot.Reboot(true, RebootInfo.ABOOT_REBOOT_STANDBY);
        }

        /// <summary>
        /// Subscribed to every topic, so this handler only enqueues. All filtering by topic happens
        /// on the queue thread.
        /// </summary>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Every event that reaches this subscriber must carry EventManagerArgs, because a cast
            // failure would throw on the publisher's thread.
            m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        /// <summary>
        /// Runs on its own pool thread so that LED, menu and QR work never blocks the event
        /// publisher. It polls every 250 ms so it can see the stop flag that Shutdown sets. A
        /// failure in one notification is logged and the loop goes on with the next one.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            // The flag is checked once per iteration, so a stop request takes effect after the
            // current notification or dequeue wait.
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    // Returns null when nothing arrives within 250 ms, which sends control back to
                    // the stop check.
                    EventManagerArgs notification = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                    if (notification == null)
                    {
                        continue;
                    }
                    // Topics are compared by exact string in one chain, so each notification runs
                    // at most one branch, and unknown topics are dropped.
                    if (notification.TopicName == "System/BoardStarted")
                    {
                        // At board start the mute state is applied and the auto shutdown timer is
                        // evaluated for the first time.
                        UpdateMuteAudioMode();
                        RefreshAutoShutdownTimer();
                    }
                    else if (notification.TopicName == "VideoInput/RecordingStateChanged")
                    {
                        HandleVideoInputRecordingStateChanged(notification);
                    }
                    else if (notification.TopicName == "Recorder/OnDemandRecording")
                    {
                        HandleRecorderOnDemandRecording(notification);
                    }
                    else if (notification.TopicName == "BCFunctionKey/StateChange")
                    {
                        // The workflow may still be null here, in which case the function key
                        // change is ignored.
                        FunctionKeysWorkflow?.Evaluate();
                    }
                    else if (notification.TopicName == "System/ResourcesChanged")
                    {
                        // The resource XML is optional. The access point check below still runs
                        // without it, using whatever USB state is already known.
                        if (notification["infoxml"] != null)
                        {
                            ManageSystemResourcesChanged((XElement)notification["infoxml"]);
                        }
                        if (AutoAccessPoint)
                        {
                            UpdateAccessPointMode();
                        }
                    }
                    else if (notification.TopicName == "System/MicroCBooted")
                    {
                        m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug, $"BodyCam2025Service: System_MicroCBooted Event");
                        // After the micro controller boots, the LEDs are refreshed and the screen
                        // is woken.
                        LedManagerInst.Refresh();
                        m_Menu.WakeUpScreen();
                    }
                    else if (notification.TopicName == "BodyCam/QrCodeReaderStarted")
                    {
                        // LED QR mode is switched on before the scan page is shown.
                        LedManager.GetInstance().QRCodeMode(true);
                        m_Menu.ShowQrScanPage();
                        m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug, $"Event: {"BodyCam/QrCodeReaderStarted"}");
                    }
                    else if (notification.TopicName == "BodyCam/QrCodeReaderStopped")
                    {
                        // The reason arrives as a number and is cast to QrCodeStopReason.
                        QrCodeStopReason reason = (QrCodeStopReason)Convert.ToInt32(notification["reason"]);
                        LedManager.GetInstance().QRCodeMode(false);
                        m_LastQrCodeStopReason = reason;
                        // Success, cancellation and failure each get their own feedback.
                        // UserDemand and Recording count as cancellations, and any other reason
                        // counts as a failure.
                        if (reason == QrCodeStopReason.Sucess)
                        {
                            QrCodeSuccessFeedback();
                        }
                        else if (reason == QrCodeStopReason.UserDemand || reason == QrCodeStopReason.Recording)
                        {
                            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug, $"Qr code cancelled for reason: {reason}");
                            QrCodeCancelledFeedback();
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Warning, $"Qr code failed for reason: {reason}");
                            QrCodeFailureFeedback();
                        }
                        // After any stop, the wearer state is re-evaluated first, and only then
                        // are always-record and pre-recording permission re-checked. They depend
                        // on the possibly new wearer id and on the reader no longer running.
                        UpdateWearerId();
                        // Resumed only after UpdateWearerId, because it depends on the wearer
                        // state.
                        ResumeAlwaysRecordIfAllowed();
                        // Pre-recording is re-evaluated last, now that the reader reports stopped.
                        ForcePreRecordingEvaluation("QR scan stopped");
                    }
                    else if (notification.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        bool isValid = Convert.ToBoolean(notification["isValid"]);
                        // config may be null. With isValid true, a null or unknown configuration
                        // fails both type checks and becomes InvalidQrCode.
                        IQrCodeConfiguration config = (IQrCodeConfiguration)notification["config"];
                        // Stored whether or not the scan was valid, so LastQrCodeFailureGetter
                        // reports the value from the latest scan.
                        m_LastQrCodeFailureReason = (QrCodeFailureReason)Convert.ToInt32(notification["failureReason"]);

                        m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug,
                            $"Event: {"BodyCam/QrCodeConfigScanned"} ( isValid:{isValid} - type:{config?.QrCodeType} )");

                        QrCodeStopReason reason;
                        // Only a valid scan of a known configuration type counts as success.
                        // Anything else gives InvalidQrCode.
                        if (isValid)
                        {
                            if (config is AltetixQrCodeConfiguration altetixConfig)
                            {
                                // Applied before the reader is stopped, so the stopped handler's
                                // UpdateWearerId sees the new values.
                                ApplyAltetixQrCodeConfiguration(altetixConfig);
                                reason = QrCodeStopReason.Sucess;
                            }
                            else if (config is GarsavikQrCodeConfiguration garsavikConfig)
                            {
                                ApplyGarsavikQrCodeConfiguration(garsavikConfig);
                                reason = QrCodeStopReason.Sucess;
                            }
                            else
                            {
                                reason = QrCodeStopReason.InvalidQrCode;
                            }
                        }
                        else
                        {
                            reason = QrCodeStopReason.InvalidQrCode;
                        }

                        // In persistent scan mode (WearerIdRequired or InitialSetup active),
                        // only stop the reader on success. On failure, let it continue scanning.
                        if (isValid || (!QrCodeHelperInst.CurrentScanMode.HasFlag(QrCodeScanMode.WearerIdRequired)
                                     && !QrCodeHelperInst.CurrentScanMode.HasFlag(QrCodeScanMode.InitialSetup)))
                        {
                            // Reached for every valid scan, even one of an unknown type in
                            // persistent mode, and for invalid scans outside persistent mode. No
                            // feedback is given on this path itself.
                            QrCodeHelperInst.StopQrCodeReader(reason);
                        }
                        else
                        {
                            // The stop reason is recorded here by hand, because no stopped event
                            // will follow while the scan keeps going.
                            m_LastQrCodeStopReason = reason;
                            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Warning, $"Qr code failed for reason: {reason} (persistent scan continues)");
                            QrCodeFailureFeedback();
                        }
                    }
                    else if (notification.TopicName == "System/RecordOnBoot")
                    {
                        // The active value goes through Convert.ToBoolean, so a missing value
                        // reads as false.
                        m_RecordOnBootup = Convert.ToBoolean(notification["active"]);
                        m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug,
                            $"Event: {"System/RecordOnBoot"} ( active:{m_RecordOnBootup} )");
                    }
                    else if (notification.TopicName == "System/IpChange")
                    {
                        // An IP change refreshes the same shared network info as the network
                        // events.
                        UpdateNetwork(m_NetInfo);
                    }
                    else if (notification.TopicName == "Configuration/ConfigurationChanged")
                    {
                        // Only a List of ConfigurationChangedInfo is handled. Any other
                        // ChangedList value is ignored.
                        if (notification["ChangedList"] is List<ConfigurationChangedInfo> changedList)
                        {
                            // The map is rebuilt on every configuration event. Its keys are full
                            // attribute names compared exactly.
                            var configurationChangedAction = new Dictionary<string, Action>
                            {
                                { "system.cellular.type", () => UpdateNetwork(m_NetInfo) },
                                { MUTE_AUDIO_PROPERTY_NAME, UpdateMuteAudioMode },
                                { "bodycamera.autoshutdownenabled", RefreshAutoShutdownTimer },
                                { "bodycamera.autoshutdowntime", RefreshAutoShutdownTimer },
                                { "bodycamera.alwaysrecord", () => ContinuousRecordingTriggerInternal(!AlwaysRecord, true) },
                                { "system.orientationsensor.iscalibrated", UpdateOrientationSensorCalibrated }
                            };
                            // Entries are filtered and then run once for each matching changed
                            // attribute. Both shutdown keys may appear in one change, which
                            // refreshes the timer twice; that does no harm.
                            changedList.Where(cci => configurationChangedAction.ContainsKey(cci.AttributeName))
                                .ToList().ForEach(cci => configurationChangedAction[cci.AttributeName]());
                        }
                    }
                    else if (notification.TopicName == "StreamManager/RegisterSink" ||
                             notification.TopicName == "StreamManager/UnregisterSink")
                    {
                        // A missing or non-string Id gives null, and the event is ignored.
                        string sinkId = notification["Id"] as string;
                        // Only RTP, media buffer callback and file writer sinks count as active
                        // streams. Other sinks never hold off the shutdown.
                        if (sinkId != null &&
                            (sinkId.StartsWith("Rtp") ||
                             sinkId.StartsWith("MediaBufferCallback") ||
                             sinkId.StartsWith("MediaFileWriter")))
                        {
                            // This counter is only balanced if every register has a matching
                            // unregister for the same sink prefixes. While it is at 1 or more,
                            // auto shutdown stays cancelled.
                            m_RegistredStream += notification.TopicName == "StreamManager/RegisterSink" ? 1 : -1;
                            // The timer is refreshed only when a counted sink changes.
                            RefreshAutoShutdownTimer();
                        }
                    }
                    else if (notification.TopicName == "InputPin/StateChange")
                    {
                        // Any input pin change re-evaluates the timer with the current values.
                        RefreshAutoShutdownTimer();
                    }
                    else if (notification.TopicName == "System/GpsStatusChanged")
                    {
                        if (notification["status"] != null)
                        {
                            // Parse ignores case but throws on an unknown status. The loop's catch
                            // then logs it, and m_LastGpsConnection keeps its previous value.
                            GpsStatus status =
                                (GpsStatus)Enum.Parse(typeof(GpsStatus), (string)notification["status"], true);
                            m_LastGpsConnection = status == GpsStatus.Online;
                            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug,
                                $"Event: {"System/GpsStatusChanged"} ( status:{notification["status"]} )");
                        }
                    }
                    else if (notification.TopicName == "System/OnAgentStarted")
                    {
                        // Replaces MediaRecorderInst when the agent starts. An as cast that fails
                        // stores null.
                        MediaRecorderInst = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
                    }
                    else if (notification.TopicName == "System/Identify" &&
                             notification["state"] != null)
                    {
                        // Starting a new identify pattern first stops any pattern still running,
                        // so two patterns never overlap. The notification is only shown when the
                        // menu is idle.
                        if (Convert.ToString(notification["state"]) == "on")
                        {
                            if (m_IdentifyHaptics != null)
                            {
                                m_IdentifyHaptics.Stop();
                            }
                            // HapticFacade may be null, which leaves m_IdentifyHaptics null as
                            // well.
                            m_IdentifyHaptics =
                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Identify);
                            // The identify notification is pushed only when the menu is idle, so
                            // an open menu is not interrupted.
                            if (m_Menu.IsIdle)
                            {
                                m_Menu.PushIdentifyNotification();
                            }
                        }
                        else
                        {
                            // An off event with no active pattern does nothing.
                            if (m_IdentifyHaptics != null)
                            {
                                m_IdentifyHaptics.Stop();
                                m_IdentifyHaptics = null;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logged, and the loop continues with the next notification.
                    m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Error,
                        "ProcessNotificationQueued exception {0}", e);
                }
            }
        }

        /// <summary>
        /// The expected access point state is on when USB is unplugged or unknown. On the named
        /// board and OEM combination it is also on with a floating USB supply. The property is
        /// written and saved only when it differs, which avoids repeated saves on every resource
        /// event.
        /// </summary>
        private void UpdateAccessPointMode()
        {
            // Nothing happens when the access point property is not registered.
            PropertyDescription pdAccessPoint = m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");
            if (pdAccessPoint != null)
            {
                bool isAccessPointEnabled = Convert.ToBoolean(pdAccessPoint.Value);
                bool currentExpectedAPValue = false;
                // For example, on that board and OEM with USB plugged as a floating supply the
                // access point stays on. On any other board a plugged cable turns it off.
                if (m_BoardType == BoardInfoBoardType.BODYCAMERAPROTOBSN31 &&
                    m_OemId == BoardInfoOemId.PRIVATE_PLATFORM_TAA_COMPLIANT)
                {
                    if (!m_UsbCableConnected.HasValue || !m_UsbCableConnected.Value || Common.UsbHelper.SupplyType == Common.PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT)
                    {
                        currentExpectedAPValue = true;
                    }
                }
                else if (!m_UsbCableConnected.HasValue || !m_UsbCableConnected.Value)
                {
                    currentExpectedAPValue = true;
                }
                
                // Written only on a mismatch, so repeated resource events with no change cost no
                // property writes.
                if (isAccessPointEnabled != currentExpectedAPValue)
                {
                    PropertyDescription pdAP = new PropertyDescription(
                        new PropertyName(pdAccessPoint.Name, pdAccessPoint.AlternateName), currentExpectedAPValue
                    );
                    SystemService.SetProperties(new List<PropertyDescription>
                    {
                        pdAP
                    });
                    // Saved right after setting, so the access point state survives a restart.
                    SystemService.SaveProperties();
                }
            }
        }

        /// <summary>
        /// The memory percentage falls back to 0 when it is missing or not numeric, so it can never
        /// trigger the low-memory reboot. The battery attributes level and status are required: if
        /// either is missing, the exception reaches the queue loop's handler.
        /// </summary>
        private void ManageSystemResourcesChanged(XElement root)
        {
            // Each resource element needs a name attribute, or this lookup throws out of the
            // method.
            var memEvent = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "memory");
            var memStrPercentage = memEvent?.Attribute("current")?.Value;
            // Stays 0 when the memory element is missing, so the reboot condition below can only
            // match with a real reading.
            int memPercentage = 0;
            if (!string.IsNullOrWhiteSpace(memStrPercentage))
                int.TryParse(memStrPercentage, out memPercentage);

            var batteryStatus = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");
            if (batteryStatus != null)
            {
                // Battery level and status are read from required attributes. A missing one throws
                // before any LED or USB state changes.
                m_LastBatteryLevel = Convert.ToDouble(batteryStatus.Attribute("level").Value);
                m_LastBatteryStatus = Convert.ToString(batteryStatus.Attribute("status").Value);

                // Starts false, so Discharging and any unsupported status count as unplugged.
                bool usbCableConnected = false;
                try
                {
                    switch (m_LastBatteryStatus)
                    {
                        case "Charging":
                        case "Plugged":
                            // The second argument is true from 99 upward. For example, 99.0 passes
                            // and 98.9 does not.
                            LedManagerInst.BatteryStatus(true, (m_LastBatteryLevel >= 99));
                            usbCableConnected = true;
                            // The memory reboot is only taken while on external power with the
                            // battery above 95 %, presumably so that a reboot does not drain a
                            // battery in use.
                            if (m_LastBatteryLevel > 95 && memPercentage > 85)
                            {
                                m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Critical,
                                    $"BodyCamService Memory too low ({memPercentage}%), rebooting");
                                // Example: battery 96 % while charging with memory at 86 %
                                // reboots. Battery at 95 % or memory at 85 % does not.
                                Framework.Core.SystemReboot.Reboot();
                            }
                            break;
                        case "Discharging":
                            LedManagerInst.BatteryStatus(false, false);
                            break;
                        default:
                            m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Warning, "BodyCamService ignoring unsupported battery status '" + m_LastBatteryStatus + "'.");
                            break;
                    }
                }
                catch (Exception e)
                {
                    // A failure in the LED or reboot calls is logged at Debug, and the plug state
                    // change below is still evaluated.
                    m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Debug, "ManageSystemResourcesChanged Exception ", e);
                }

                // The first reading always counts as a change, because the state starts as
                // unknown. After that, the shutdown timer is refreshed only when the plug state
                // flips.
                if (!m_UsbCableConnected.HasValue || usbCableConnected != m_UsbCableConnected.Value)
                {
                    // Updated before the refresh, so RefreshAutoShutdownTimer and
                    // UpdateAccessPointMode read the new plug state.
                    m_UsbCableConnected = usbCableConnected;
                    RefreshAutoShutdownTimer();
                }
            }
        }

        private void SendGarsavikMetadataEvent()
        {
            // Stamped with the current UTC time and sent as a clone of the metadata.
            var args = new EventManagerArgs(DateTime.UtcNow, "BodyCam2025Service");
            args["data"] = m_GarsavikMetadata.Clone();
            EventManagerInst.FireAsync("BodyCam2025Service", "System/NewGarsavikMetadata", args);
        }
        protected override void OnCurrentRecordingStateChanged()
        {
            // Recording state matters because the menu inactivity mode in
            // ManagePeripheralBehaviour depends on it.
            ManagePeripheralBehaviour();
        }

        /// <summary>
        /// Applies every peripheral setting in one pass from either the covert constants or the
        /// stored user levels, so any change to covert, flashlight, recording state or a menu level
        /// must come back through here. Covert wins over all user values and always forces the
        /// flashlight off.
        /// </summary>
        private void ManagePeripheralBehaviour()
        {
            if (Covert)
            {
                m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Information, "Covert mode enabled: applying covert mode peripheral settings.");
                // Covert uses fixed levels: LEDs off, haptics and speaker off, contrast 0,
                // CleanAndClose, and the flashlight forced off.
                SetAllPeripheral(
                    COVERT_MODE_LED_INTENSITY_LEVEL, COVERT_MODE_LED_INTENSITY_LEVEL,
                    COVERT_MODE_HAPTIC_LEVEL, COVERT_MODE_SPEAKER_VOLUME_LEVEL,
                    OLED_CONTRAST_VALUES[(int)COVERT_MODE_OLED_CONTRAST_LEVEL],
                    COVERT_MODE_MENU_INACTIVITY_MODE, false);
            }
            else
            {
                m_Logger.Log(TraceModule.TRACEUSER, TraceLevel.Information, "Covert mode disabled: applying user configured peripheral settings.");
                // All levels are read fresh from configuration on each call, so persisted menu
                // changes take effect here.
                uint ledFrontLevel = LedIntensityLevelFront;
                uint ledTopLevel = LedIntensityLevelTop;
                uint hapticLevel = HapticIntensityLevel;
                uint speakerVolumeLevel = SpeakerVolumeLevel;
                // The stored level (0..3) is an index into OLED_CONTRAST_VALUES, so level 2 gives
                // a contrast of 23 percent. A stored value above 3 would throw here, which is why
                // the setter range-checks.
                uint oledContrastPercent = OLED_CONTRAST_VALUES[OledContrastLevel];
                // While nothing is recording the menu cleans up and closes when idle. During any
                // recording it closes but stays active.
                MenuInactivityMode menuInactivityMode = (CurrentRecordingState == PerceptRecordingState.None) ? MenuInactivityMode.CleanAndClose : MenuInactivityMode.CloseAndStayActive;
                // In covert mode this flag is ignored, so the flashlight stays off even when the
                // flag is true.
                bool flashlightEnable = FlashlightEnabled;

                SetAllPeripheral(ledFrontLevel, ledTopLevel, hapticLevel, speakerVolumeLevel, oledContrastPercent,
                    menuInactivityMode, flashlightEnable);
            }
        }

        /// <summary>
        /// The LED levels index LED_INTENSITY_LEVELS, so they must be 0..5. For example, front
        /// level 3 maps to intensity 10. Haptics and speaker are on/off only: level 0 disables them
        /// and any other level enables them.
        /// </summary>
        private void SetAllPeripheral(uint ledFrontLevel, uint ledTopLevel, uint hapticLevel, uint speakerVolumeLevel, uint oledContrastPercent,
                                    MenuInactivityMode menuInactivityMode, bool flashlightEnable)
        {
            // Front LED first and top LED second. For example, a front level of 5 gives intensity
            // 40.
            LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_1, LED_INTENSITY_LEVELS[ledFrontLevel]);
            LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, LED_INTENSITY_LEVELS[ledTopLevel]);
            // Level 0 disables haptics. When HapticFacade is null, nothing changes.
            HapticFacade?.SetDisable(hapticLevel == MIN_HAPTIC_LEVEL);
            // Level 0 maps to silent mode in the command system. Skipped when the manager is still
            // null.
            m_CmdSystemManager?.SetSilentMode(speakerVolumeLevel == MIN_SPEAKER_VOLUME_LEVEL);
            // The confirmation tone plays once, only after a menu change of the speaker level, and
            // the flag is cleared so that later calls such as covert toggles stay silent.
            if (m_PlayToneFeedbackOnSpeakerSetting)
            {
                // Plays through the command system with the fixed feedback volume and duration.
                m_CmdSystemManager?.GenerateTone(CmdSystemManager.ToneType.CONFIRM, FEEDBACK_TONE_VOLUME, FEEDBACK_TONE_DURATION_MS);
                m_PlayToneFeedbackOnSpeakerSetting = false;
            }
            // Contrast and inactivity mode go to the menu, which uses them for the display and for
            // its idle behaviour.
            m_Menu.SetContrastPercent(oledContrastPercent);
            m_Menu.InactivityMode = menuInactivityMode;
            // A new PropertyDescription is built on each call from the cached names, carrying only
            // the new flag.
            PropertyDescription newPd = new PropertyDescription(new PropertyName(m_FlashlightPropertyDescription.Name, m_FlashlightPropertyDescription.AlternateName), flashlightEnable);
            // Setting the flashlight property runs on a worker task, so this method does not block
            // on the system service. The flag is not guaranteed to be applied when the method
            // returns.
            Task.Run(() => SystemService?.SetProperties(new List<PropertyDescription> { newPd }));
        }

        private void UpdateOrientationSensorCalibrated()
        {
        }

        /// <summary>
        /// ApplyQRCodeInProgress stays set across all the property writes and is cleared in
        /// finally, even if one of them throws. The wearer id update event is sent only when the id
        /// actually changed. Any custom fields beyond the fixed count are cut off, so the
        /// GarsavikFieldsIonApi length check can pass.
        /// </summary>
        private void ApplyGarsavikQrCodeConfiguration(GarsavikQrCodeConfiguration config)
        {
            // Set before any write, so the property setters below can see that a QR configuration
            // is being applied.
            ApplyQRCodeInProgress = true;
            try
            {
                // The old id is kept for the comparison below, since the setter may silently drop
                // a value that CanSetWearerId rejects.
                string currentId = CurrentWearerId;
                // Writes go through the public setters, so each runs its own side effects, such as
                // UpdateWearerId and metadata events.
                CurrentWearerId = config.GarsavikOfficerLogin.Id;
                GarsavikLoginIonApi = GarsavikLogin.SerializeGarsavikLoginToString(config.GarsavikOfficerLogin);
                // Take cuts any extra custom fields, but fewer than the fixed count still makes
                // the fields setter throw, and the finally clears the flag.
                GarsavikFieldsIonApi = GarsavikField.SerializeGarsavikFieldArrayToString(
                    config.CustomField.Take(GarsavikUserMetadata.GARSAVIK_FIELD_COUNT).ToArray());

                // The writes go into m_Configuration one by one; this persists them together.
                m_Configuration.Persist();

                // Compared after the writes, so a rejected id gives no wearer id update event.
                if (!String.Equals(currentId, CurrentWearerId))
                {
                    SendWearerIdUpdateEvent();
                }
            }
            finally
            {
                ApplyQRCodeInProgress = false;
            }
        }

        private void QrCodeSuccessFeedback()
        {
            // Both feedback methods pair a haptic pattern with a menu interaction.
            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
            m_Menu.HandleMenuInteraction(MenuInteraction.QrCodeScanSucceed);
        }

        private void QrCodeFailureFeedback()
        {
            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
            m_Menu.HandleMenuInteraction(MenuInteraction.QrCodeScanFailed);
        }

        private void QrCodeCancelledFeedback()
        {
            // Cancellation gives no haptic pattern, unlike success and failure.
            m_Menu.HandleMenuInteraction(MenuInteraction.QrCodeScanCancelled);
        }

        private void StartBluetoothScanRoutine()
        {
            // Starts the 5 s refresh ticks. The scanner itself is started separately in
            // StartBleScan.
            m_BleTimeoutTimer.Start();
            m_IsCurrentlyScanning = true;
        }

        private void StopBluetoothScanRoutine()
        {
            // Stops only the refresh ticks. StopBleScan also stops the scanner.
            m_BleTimeoutTimer.Stop();
            m_IsCurrentlyScanning = false;
        }

        /// <summary>
        /// Runs on a timer thread every 5 s while scanning, at the same time as menu calls that
        /// read the same list.
        /// </summary>
        private void BleTimerTimeout(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread, so the list can change while the menu reads it.
            UpdateScannedDeviceList();
        }

        /// <summary>
        /// Devices are merged by name, so a device already listed, or a different device with the
        /// same name, is not added again. The list only grows until ResetCurrentScanIndex.
        /// </summary>
        private void UpdateScannedDeviceList()
        {
            // The scanner returns its current results each time. Only names not yet listed are
            // appended, in the order they were first seen.
            List<IBleScannedDeviceInfo> scannedDeviceInfos = m_BleScanner.GetScannedBleDeviceInfos(HOLSTER_TYPE_FILTER);

            var alreadyScannedDeviceNames = m_BleScannedDeviceInfos.Select(d => d.DeviceDesc.Name).ToList();

            // Names are checked against the list as it stood before this call, so two results with
            // the same new name in one batch are both added.
            foreach (var scanInfo in scannedDeviceInfos.Where(d => !alreadyScannedDeviceNames.Contains(d.DeviceDesc.Name)).ToList())
            {
                m_BleScannedDeviceInfos.Add(scanInfo);
            }
        }

        public void StartQrScan()
        {
            // Bridge entry for the menu. It starts the QR reader for public information.
            StartQrCodePublicInfo();
        }

        public void ForceStopQrScanIfStillRunning()
        {
            // Always passes UserDemand, so the stopped handler treats the stop as a cancellation.
            // It is called without checking QrCodeReaderStarted.
            QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.UserDemand);
        }

        public void ResetCurrentScanIndex()
        {
            // The list and the index are cleared together, so the index never points past the end.
            m_BleScannedDeviceInfos.Clear();
            m_CurrentScannedIndex = 0;
        }

        public void StartBleScan()
        {
            // On failure the holster flow is aborted, and the list is not refreshed.
            if (!m_BleScanner.StartBleScanner(BLE_SCANNING_TIMEOUT_MS))
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::StartBleScan: StartBleScanner failed, aborting holster flow.");
                AbortHolsterFlow(MenuInteraction.BluetoothScannerError);
                return;
            }
            // Pulls results at once rather than waiting for the first 5 s tick.
            UpdateScannedDeviceList();
        }

        public void StopBleScan()
        {
            // The refresh timer stops before the scanner itself.
            StopBluetoothScanRoutine();
            m_BleScanner.StopBleScanner();
        }

        public void ResetCurrentPairIndex()
        {
            // Replaces the paired list with a fresh copy before resetting the index, so the index
            // starts valid.
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
            m_CurrentHolsterIndex = 0;
        }

        /// <summary>
        /// m_CurrentScannedIndex must be below the list count; the list only grows, so an index
        /// that was valid stays valid.
        /// </summary>
        public void StartPairingOnCurrentIndex()
        {
            // Checked first, so a disabled adapter leaves the holster flow before the list is
            // looked at.
            if (!IsBluetoothEnabled())
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::StartPairingOnCurrentIndex: Bluetooth is disabled, leaving holster flow.");
                AbortHolsterFlow(MenuInteraction.BluetoothDisabled);
                return;
            }
            // An empty list is reported as a pairing failure instead of indexing into it.
            if (m_BleScannedDeviceInfos.Count == 0)
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::StartPairingOnCurrentIndex: No scanned device available, signaling pairing failure.");
                m_Menu.HandleMenuInteraction(MenuInteraction.BluetoothPairingFailed);
                return;
            }
            var macAddress = m_BleScannedDeviceInfos[m_CurrentScannedIndex].DeviceDesc.Mac;
            // A false result fails at once. Otherwise the outcome is handled by
            // OnBluetoothPairingStateChanged.
            if (!m_BlePairing.PairDevice(macAddress))
            {
                m_Logger.Log(TraceModule.TRACEOFF, TraceLevel.Warning, "BodyCam2025Service::StartPairingOnCurrentIndex: PairDevice(" + macAddress + ") returned false, signaling pairing failure.");
                m_Menu.HandleMenuInteraction(MenuInteraction.BluetoothPairingFailed);
            }
        }

        /// <summary>
        /// The scan timer is stopped and the scan list cleared before the menu is told, so the menu
        /// sees the flow already reset.
        /// </summary>
        private void AbortHolsterFlow(MenuInteraction reason)
        {
            StopBluetoothScanRoutine();
            ResetCurrentScanIndex();
            // The ?. lets this run from BLE events that arrive before the menu exists or after
            // Shutdown has cleared it.
            m_Menu?.HandleMenuInteraction(reason);
        }

        /// <summary>
        /// The index is assumed valid for the current list. Refreshing the list without resetting
        /// the index can leave it beyond the end.
        /// </summary>
        public void StartUnpairingOnCurrentIndex()
        {
            // An empty list does nothing. The unpair result is not checked, and the list is
            // refreshed by the Unpaired or PairingError event.
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                m_BlePairing.UnpairDevice(m_BleDeviceHolsterInfos[m_CurrentHolsterIndex].DeviceDesc.Mac);
            }
        }

        public void NextScanIndex()
        {
            m_CurrentScannedIndex++;
            // Wraps to 0, which also covers an empty list: with a count of 0, index 1 becomes 0.
            if (m_CurrentScannedIndex >= m_BleScannedDeviceInfos.Count)
            {
                m_CurrentScannedIndex = 0;
            }
        }

        /// <summary>
        /// Wrapping back to the first holster also asks the menu to change component.
        /// </summary>
        public void NextPairIndex()
        {
            m_CurrentHolsterIndex++;
            // With 3 holsters the index goes 0, 1, 2 and back to 0, and only that wrap asks the
            // menu to change component.
            if (m_CurrentHolsterIndex >= m_BleDeviceHolsterInfos.Count)
            {
                m_CurrentHolsterIndex = 0;
                m_Menu.HandleMenuInteraction(MenuInteraction.MenuActionAskForComponentChange);
            }
        }

        public void ResetMetadataIndex()
        {
            // Called by the menu before the metadata fields are walked.
            m_CurrentMetadataIndex = 0;
        }

        /// <summary>
        /// Wraps modulo the fixed field count. For example, with 4 fields the index goes 3 to 0.
        /// </summary>
        public void NextMetadataIndex()
        {
            m_CurrentMetadataIndex = (m_CurrentMetadataIndex + 1) % GarsavikUserMetadata.GARSAVIK_FIELD_COUNT;
        }

        public void ToggleBluetooth()
        {
            // GeneratePropertyDescription may return null, in which case nothing is toggled.
            PropertyDescription btEnabled = m_ServiceManager.GeneratePropertyDescription("bluetooth.bluetoothenabled");
            if (btEnabled != null)
            {
                // The new value is the inverse of the current setting read through
                // IsBluetoothEnabled.
                btEnabled.Value = !IsBluetoothEnabled();
                // Set and saved in one call, so the new Bluetooth state persists.
                m_ServiceManager.SetAndSaveProperties(new List<PropertyDescription> { btEnabled });
            }
        }

        public void NextContrastOption()
        {
            // Cycles 0,1,2,3,0. The modulo keeps the value inside the range checked by the setter.
            OledContrastLevel = (OledContrastLevel + 1) % OLED_CONTRAST_LEVEL_COUNT;
        }

        public void NextLedIntensityTopOption()
        {
            // Cycles 0..5 and wraps. For example, 5 + 1 = 6, and 6 % 6 gives 0.
            LedIntensityLevelTop = (LedIntensityLevelTop + 1) % (MAX_LED_INTENSITY_LEVEL + 1);
        }

        public void NextLedIntensityFrontOption()
        {
            // Same wrap as the top LED: 0..5 and back to 0. The setter persists it and reapplies
            // the peripherals.
            LedIntensityLevelFront = (LedIntensityLevelFront + 1) % (MAX_LED_INTENSITY_LEVEL + 1);
        }

        public void RefreshCurrentHolster()
        {
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                // Fetches fresh state for the selected holster by its Mac value. A null result is
                // treated as disconnected by the getters below.
                m_CurrentBleDeviceInfo = m_BlePairing.GetPairedDeviceInfo<IBleDeviceHolsterInfo>(m_BleDeviceHolsterInfos[m_CurrentHolsterIndex].DeviceDesc.Mac);
            }
            else
            {
                m_CurrentBleDeviceInfo = null;
            }
        }

        public void RefreshHolsterList()
        {
            // Replaces the list without touching m_CurrentHolsterIndex.
            m_BleDeviceHolsterInfos = m_BlePairing.GetPairedDeviceInfos<IBleDeviceHolsterInfo>();
        }

        public void EnableTransportMode()
        {
            // Menu entry point for BatteryTransportModeOn.
            BatteryTransportModeOn();
        }

        /// <summary>
        /// The timer restarts on each snapshot. IsSnapshotRecentlyTaken is true for 3 s after the
        /// last one.
        /// </summary>
        public void TakeSnapshot()
        {
            // Sent with a menu-specific source name and the function key snapshot topic.
            SendRecordSnapshot("MenuSnapshot", "BCFunctionKey/Snapshot");
            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.SnapshotSuccess);
            if (m_SnapshotTimer != null)
            {
                // Stop then Start restarts the 3 s window, and the Interval is set again to
                // SNAPSHOT_TIMER_MS.
                m_SnapshotTimer.Stop();
                m_SnapshotTimer.Interval = SNAPSHOT_TIMER_MS;
                m_SnapshotTimer.Start();
            }
        }

        public void ResetVideoTagIndex()
        {
            // Called by the menu before the tags are walked.
            m_CurrentTagIndex = 0;
        }

        /// <summary>
        /// Cycles 0..2 to match the names in GetCurrentTagName. Wrapping back to 0 also asks the
        /// menu to change component.
        /// </summary>
        public void NextTagIndex()
        {
            m_CurrentTagIndex++;
            if (m_CurrentTagIndex >= MAX_VIDEO_TAG)
            {
                m_CurrentTagIndex = 0;
                m_Menu.HandleMenuInteraction(MenuInteraction.MenuActionAskForComponentChange);
            }
        }

        public void TagCurrentIndex()
        {
        }

        public void ToggleFlashlight()
        {
            // Flips the in-memory flag, and the setter reapplies all peripherals. In covert mode
            // the flashlight still stays off.
            FlashlightEnabled = !FlashlightEnabled;
        }

        public void ToggleMute()
        {
            // Toggles the mute audio property through the base class. The configuration change
            // then reaches UpdateMuteAudioMode through the queue.
            ToggleMuteAudio();
        }

        public void ToggleCovert()
        {
            // Goes through the Covert setter, which stores the flag and reapplies all peripherals.
            Covert = !Covert;
        }

        public void NextHapticLevelOption()
        {
            // With a maximum of 1 this simply toggles between off and on.
            HapticIntensityLevel = (HapticIntensityLevel + 1) % (MAX_HAPTIC_LEVEL + 1);
        }

        public void NextSpeakerVolumeLevelOption()
        {
            // Toggles the speaker on and off. Going through the property setter arms the one-shot
            // feedback tone.
            SpeakerVolumeLevel = (SpeakerVolumeLevel + 1) % (MAX_SPEAKER_VOLUME_LEVEL + 1);
        }

        public string LteConnectionMenuGetter(string language)
        {
            // Shows the LTE state enum name from the shared network info.
            return m_NetInfo.LteState.ToString();
        }
        public string LteCarrierMenuGetter()
        {
            // Only the first SIM entry is shown, and an empty list gives an empty string.
            return (m_NetInfo.LteSimStatus.Count > 0) ? m_NetInfo.LteSimStatus[0].Carrier : "";
        }

        public string LteIpMenuGetter()
        {
            return m_NetInfo.LteIp;
        }

        public string LteImeiMenuGetter()
        {
            // Same first-SIM rule as the carrier, with the IMEI turned into a string.
            return (m_NetInfo.LteSimStatus.Count > 0) ? m_NetInfo.LteSimStatus[0].Imei.ToString() : "";
        }

        public string LteSimIdMenuGetter()
        {
            return (m_NetInfo.LteSimStatus.Count > 0) ? m_NetInfo.LteSimStatus[0].SimNumber : "";
        }

        public string LteEnabledMenuGetter(string language)
        {
            // Returns the fixed strings True or False for the menu.
            return (m_NetInfo.LteEnabled == false) ? "False" : "True";
        }

        public string WifiIpMenuGetter()
        {
            return m_NetInfo.WifiIpAddress;
        }

        public string WifiConnectionStatusMenuGetter(string language)
        {
            // Returns the fixed strings Connected or Disconnected.
            return (m_NetInfo.WifiConnected == false) ? "Disconnected" : "Connected";
        }

        public string WifiMac()
        {
            // Strips dashes from the stored Mac string for display.
            return m_NetInfo.WifiMacAddr.Replace("-","");
        }

        public string WifiSsid()
        {
            // In access point mode the access point's own SSID is shown instead of the joined
            // network's.
            return (m_NetInfo.AccessPoint) ? m_NetInfo.AccessPointSsid : m_NetInfo.WifiSsid;
        }

        public string WifiSignal(string language)
        {
            return m_NetInfo.WifiLevel.ToString();
        }

        public string WifiEnabled(string language)
        {
            return (m_NetInfo.WifiEnabled == false) ? "False" : "True";
        }

        public string EthernetConnectionStatusMenuGetter(string language)
        {
            return (m_NetInfo.EthConnected == false) ? "Disconnected" : "Connected";
        }

        public string EthernetIpMenuGetter()
        {
            return m_NetInfo.EthIpAddress;
        }

        public string EthernetMacMenuGetter()
        {
            return m_NetInfo.EthMacAddr.Replace("-","");
        }

        public string EthernetDnsMenuGetter()
        {
            // Fixed value. No DNS data is read.
            return "0.0.0.0";
        }

        public string EthernetGatewayMenuGetter()
        {
            // Fixed value. No gateway data is read.
            return "0.0.0.0";
        }
        public string DevSerialMenuGetter()
        {
            // Strips dashes from the serial number for display.
            return this.SystemService.SerialNum.Replace("-","");
        }

        public string DevFirmwareMenuGetter()
        {
            return BoardInfoWrapper.GetFirmwareVersion().ToString();
        }

        public string DevHardwareMenuGetter()
        {
            return BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.LOCAL_BOARD).ToString();
        }

        public string DevImageMenuGetter()
        {
            // The image version of the local CPU is wrapped in IonVersion for formatting.
            return new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId())).ToString();
        }

        /// <summary>
        /// The interface is chosen in priority order AP, Wi-Fi, Ethernet, LTE. Only Wi-Fi and LTE
        /// report a signal quality; the others show zero bars.
        /// </summary>
        public void NetworkSignalGetter(out string networkInterface, out SignalQuality signalQuality)
        {
            // Stays null when no interface is up, and the signal quality then stays None.
            networkInterface = null;

            //Get the network interface in use
            if (m_NetInfo.AccessPoint) networkInterface = Bwc2025Menu.NetworkInterface.AP.ToString();
            else if (m_NetInfo.WifiConnected) networkInterface = Bwc2025Menu.NetworkInterface.Wifi.ToString();
            else if (m_NetInfo.EthConnected) networkInterface = Bwc2025Menu.NetworkInterface.Ethernet.ToString();
            else if (m_NetInfo.LteConnected) networkInterface = Bwc2025Menu.NetworkInterface.Lte.ToString();

            // AP and Ethernet keep None because only the Wi-Fi and LTE branches below replace it.
            signalQuality = SignalQuality.None; // No Bars
            if (networkInterface == Bwc2025Menu.NetworkInterface.Wifi.ToString())
            {
                signalQuality = m_NetInfo.WifiSq;
            }
            else if (networkInterface == Bwc2025Menu.NetworkInterface.Lte.ToString())
            {
                signalQuality = m_NetInfo.LteSignalQuality;
            }
        }

        public bool IsGpsLockGetter()
        {
            // Last GPS state from the queue loop. It is false until an Online status arrives.
            return m_LastGpsConnection;
        }

        public void BatteryStatusGetter(out int batteryLevel, out string batteryStatus)
        {
            // The level is truncated to int. For example, 87.9 becomes 87.
            batteryLevel = (int)m_LastBatteryLevel;
            batteryStatus = m_LastBatteryStatus;
        }

        public TimeSpan RecordingTimeGetter()
        {
            // Recording time of the video input videoinput_1:0. It needs MediaRecorderInst to be
            // set.
            return MediaRecorderInst.GetInputRecordingTime("videoinput_1:0");
        }

        public uint NumberOfRecordingGetter()
        {
            // Uses MediaRecorderInst without ?., unlike the storage getters below.
            return MediaRecorderInst.TotalNumberOfSessions;
        }

        public bool IsRecordingGetter()
        {
            // Any state other than None counts as recording.
            return CurrentRecordingState != PerceptRecordingState.None;
        }

        public TimeSpan StorageUsedInfoGetter()
        {
            // Zero when no recorder is set.
            return MediaRecorderInst?.GetRecordingTimeRemaining() ?? TimeSpan.Zero;
        }

        public Framework.RecorderGroomingMethod StorageGroomingModeGetter()
        {
            // Manual when no recorder is set.
            return MediaRecorderInst?.GetGroomingMode() ?? Framework.RecorderGroomingMethod.Manual;
        }

        public uint NumberOfPairedHolsterGetter()
        {
            // The list is null until OnPostCpuStart, so this and the other holster getters need
            // that step to have run.
            return (uint)m_BleDeviceHolsterInfos.Count;
        }

        /// <summary>
        /// Returned as 1-based for display, and 0 when the list is empty.
        /// </summary>
        public uint PairedHolsterCurrentIndexGetter()
        {
            // The count is checked before indexing, so an empty list reports 0 instead of
            // throwing.
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                return (uint)m_CurrentHolsterIndex + 1;
            }

            return 0;
        }

        public string PairedHolsterCurrentIdGetter()
        {
            if (m_BleDeviceHolsterInfos.Count > 0)
            {
                // The name comes from the cached list, not from a fresh read.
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
            // Same 1-based rule as the paired holster index.
            if (m_BleScannedDeviceInfos.Count > 0)
            {
                return (uint)m_CurrentScannedIndex + 1;
            }

            return 0;
        }

        public string ScannedHolsterCurrentIdGetter()
        {
            if (m_BleScannedDeviceInfos.Count > 0)
            {
                // Shows the name of the scanned device at the current index.
                return m_BleScannedDeviceInfos[m_CurrentScannedIndex].DeviceDesc.Name;
            }

            return "";
        }

        public bool IsCurrentlyScanningGetter()
        {
            // Reflects the scan routine flag, not a query to the scanner.
            return m_IsCurrentlyScanning;
        }

        /// <summary>
        /// The minutes offset is subtracted. For example, an offset of -60 shows UTC plus 1 h.
        /// </summary>
        public string CurrentTimeGetter()
        {
            int gmtOffset = SystemService.GMTOffset;
            DateTime currentLocalTime = DateTime.UtcNow;
            // Example: an offset of 120 gives UTC minus 2 h.
            currentLocalTime = currentLocalTime.AddMinutes((gmtOffset * -1));

            // Uses the 24-hour HH:mm format. The date getter uses the same offset with
            // day/month/two-digit year.
            return currentLocalTime.ToString("HH:mm");
        }

        public string CurrentDateGetter()
        {
            int gmtOffset = SystemService.GMTOffset;
            DateTime currentLocalTime = DateTime.UtcNow;
            currentLocalTime = currentLocalTime.AddMinutes((gmtOffset * -1));
            return currentLocalTime.ToString("dd/MM/yy");
        }

        public uint CurrentOledContrastLevel()
        {
            return OledContrastLevel;
        }

        public uint OledContrastMaxIndex()
        {
            // Gives 3, the highest valid contrast index.
            return OLED_CONTRAST_LEVEL_COUNT - 1;
        }

        public uint CurrentBatteryLevel()
        {
            if (m_CurrentBleDeviceInfo != null)
            {
                // Battery of the selected holster. It is 0 when none is selected.
                return (uint)m_CurrentBleDeviceInfo.BatteryLevel;
            }

            return 0;
        }

        public bool IsBluetoothEnabled()
        {
            // Read from the property each time, so it reflects a change made by ToggleBluetooth
            // after it was stored.
            return Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("bluetooth.bluetoothenabled").Value);
        }

        public bool IsHolsterPresent()
        {
            // True when at least one holster is paired.
            return m_BleDeviceHolsterInfos.Count > 0;
        }

        public bool IsCurrentWeaponDrawn()
        {
            // False when no holster is selected.
            return m_CurrentBleDeviceInfo != null && m_CurrentBleDeviceInfo.HolsterState == WeaponHolsterState.WeaponDrawn;
        }

        public bool IsCurrentHolsterDisconnected()
        {
            // True when no holster is selected or the selected one is offline.
            return m_CurrentBleDeviceInfo == null || !m_CurrentBleDeviceInfo.IsOnline;
        }

        public bool IsCurrentHolsterLowBattery()
        {
            // False when no holster is selected.
            return m_CurrentBleDeviceInfo != null && m_CurrentBleDeviceInfo.BatteryLevel <= BLE_HOLSTER_LOW_BATTERY_LEVEL;
        }

        public bool IsAtLeastOneWeaponDrawn()
        {
            // These checks scan the paired list from the last refresh, not fresh per-holster
            // state.
            return m_BleDeviceHolsterInfos.Any(x => x.HolsterState == WeaponHolsterState.WeaponDrawn);
        }

        public bool IsAtLeastOneHolsterDisconnected()
        {
            return m_BleDeviceHolsterInfos.Any(x => !x.IsOnline);
        }

        public bool IsAtLeastOneHolsterLowBattery()
        {
            return m_BleDeviceHolsterInfos.Any(x => x.BatteryLevel <= BLE_HOLSTER_LOW_BATTERY_LEVEL);
        }

        public bool IsCurrentBluetoothScanIndexValid()
        {
            // Checks only that the list is non-empty. The index is kept in range by NextScanIndex
            // and ResetCurrentScanIndex.
            return m_BleScannedDeviceInfos.Count > 0;
        }

        public bool IsClearanceUploading()
        {
            // Values come from the last clearance upload event.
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
            // Gives 5, the highest LED index, matching LED_INTENSITY_LEVELS.
            return MAX_LED_INTENSITY_LEVEL;
        }

        /// <summary>
        /// The index must be inside Fields, which setters keep at exactly the field count.
        /// </summary>
        public void GetCurrentMetadata(out string field, out string value)
        {
            // The defaults are shown when the metadata is missing or a label or value is empty.
            field = "UNSPECIFIED";
            value = "UNSPECIFIED";
            
            if (m_GarsavikMetadata != null)
            {
                // Indexes Fields directly. The index is kept below the fixed count by
                // NextMetadataIndex.
                GarsavikField currentField = m_GarsavikMetadata.Fields[m_CurrentMetadataIndex];
                if (!String.IsNullOrEmpty(currentField.Label))
                {
                    field = currentField.Label;
                }

                if (!String.IsNullOrEmpty(currentField.Value))
                {
                    value = currentField.Value;
                }
            }
        }

        public bool IsSnapshotRecentlyTaken()
        {
            // Becomes false when the one-shot timer fires 3 s after the last start.
            return m_SnapshotTimer.Enabled;
        }

        public string GetCurrentTagName()
        {
            // Names match the tag indices 0 to 2 that NextTagIndex produces.
            switch (m_CurrentTagIndex)
            {
                case 0:
                    return "Pursuit";
                case 1:
                    return "Traffic Stop";
                case 2:
                    return "Arrest";
            }
            // Returned for any index outside 0..2.
            return "UNSPECIFIED";
        }

        public uint CurrentHapticLevel()
        {
            return HapticIntensityLevel;
        }

        public uint HapticLevelMaxIndex()
        {
            // Gives 1, since haptics are only on or off.
            return MAX_HAPTIC_LEVEL;
        }

        public uint CurrentSpeakerVolumeLevel()
        {
            return SpeakerVolumeLevel;
        }

        public uint SpeakerVolumeLevelMaxIndex()
        {
            // Gives 1, since the speaker is only on or off.
            return MAX_SPEAKER_VOLUME_LEVEL;
        }

        public bool IsMuteModeEnabledGetter()
        {
            // Reads the live mute property through IsMuteModeEnabled.
            return IsMuteModeEnabled;
        }

        public bool IsCovertModeEnabledGetter()
        {
            return Covert;
        }

        public bool IsDevModeEnabledGetter()
        {
            // Uses the debug facade, which Shutdown sets to null.
            return m_DebugFacade.IsDevModeEnabled();
        }

        public bool IsInitialSetupNeededGetter()
        {
            return InitialSetupNeeded;
        }

        /// <summary>
        /// An unknown calibration state is reported as calibrated.
        /// </summary>
        public bool IsOrientationCalibratedGetter()
        {
            return m_IsOrientationCalibrated ?? true;
        }

        public bool IsQrScanInProgressGetter()
        {
            // Uses QrCodeHelperInst without ?., unlike IsPreRecordingAllowed.
            return QrCodeHelperInst.QrCodeReaderStarted;
        }

        public QrCodeScanMode CurrentQrScanModeGetter()
        {
            // Read by the menu to choose the QR page behaviour.
            return QrCodeHelperInst.CurrentScanMode;
        }

        public (QrCodeStopReason, QrCodeFailureReason) LastQrCodeFailureGetter()
        {
            // Both reasons are returned together. The stop reason may come from a persistent scan
            // that is still running.
            return (m_LastQrCodeStopReason, m_LastQrCodeFailureReason);
        }

        public string CurrentWearerIdGetter()
        {
            // Same value as the CurrentWearerId property, exposed for the menu.
            return CurrentWearerId;
        }
        #endregion Service Events
    }
}
