/*
 * Runs a body camera's device service: it exposes stored and live properties, reacts to system
 * events, and drives the OLED screen, LEDs, haptics and power features. Most event-manager traffic
 * reaches the service through a catch-all subscription that only enqueues the event. One pool
 * thread then drains the queue and updates shared state: the m_Warning flag set, storage, battery,
 * stream count, GPS and network data. Most of those branches end in RefreshMainDisplayToDefault,
 * which turns that state into a single screen. Initialize creates the display screens, timers and
 * worker threads that the handlers depend on, and Shutdown stops and releases them. Auto-shutdown
 * is re-evaluated whenever the stream count, battery plug state, firmware-upgrade state or one of
 * its two settings changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Ion.Services.Core.DebugControl;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Common;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Core.PowerControl;
using Action = System.Action;
using Service = Ion.Framework.Service;

namespace Ion.Services.Core.PerceptServices.EvraLix2
{
    /// <summary>
    /// Body camera service built on BaseBodyCamService; besides the base recording workflow, it
    /// publishes its own event subscribers and an empty statistics list.
    /// </summary>
    [DisplayName("RV-MAX 2 Camera Service")]
    [Description("RV-MAX 2 Camera Service")]
    [ServiceIdentifier("EvraLix2Service")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("EvraLix2Service", "RV-MAX 2 Camera", "internalservice", "Internal Services", HealthCheckState.unknown)]
    class EvraLix2Service : BaseBodyCamService, IEventSubscribers, IStatisticProviders
    {
        /// <summary>
        /// QrCode refresh timer interval in seconds.
        /// </summary>
        private const int QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC = 5;

        #region Private Members

        /// <summary>
        /// A Queue to receive all the events.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();

        /// <summary>
        /// Id of the thread to handle all events.
        /// </summary>
        private int m_ThreadId = -1;

        /// <summary>
        /// Flag to know when we have to stop the thread for user datata retention.
        /// </summary>
        private bool m_StopProcessNotificationQueued = false;

        /// <summary>
        /// Define the timeout to process items in queue.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;

        /// <summary>
        /// Display mangement.
        /// </summary>
        private IPerceptDisplayScreens m_DisplayScreens = null;

        /// <summary>
        /// Time in millseconds to display the default detail screen.
        /// Screen will succesively switch to a blank detail
        /// OLED display screen before returning to standby mode, this to prevent
        /// hardware failure due to potential burned pixels.
        /// </summary>
        private readonly int m_DefaultDisplayTimeout = 10000;

        /// <summary>
        /// Created in the constructor, used by UpdateBtnShutdownDisableState to push the
        /// DisableShutdown setting to the power hardware, then disposed and set to null in
        /// Shutdown.
        /// </summary>
        private PowerControlFacade m_PowerControlFacade = null;
        /// <summary>
        /// Created with the power facade in the constructor, passed to ConfigureDevMode when
        /// System/EnableDevMode arrives, and disposed in Shutdown.
        /// </summary>
        private DebugFacade m_DebugFacade;

        /// <summary>
        /// The number of streams currently registered.
        /// </summary>
        private int m_RegistredStream = 0;

        /// <summary>
        /// Used to store for a short period the QR Code scanning error to be displayed on the OLED
        /// </summary>
        private string m_QRCodeScanError = null;

        /// <summary>
        /// Indicate if storage is ready or ... crash ;) .
        /// </summary>
        private bool m_IsStorageReady = false;

        /// <summary>
        /// Flag to know if GPS is connected or not.
        /// </summary>
        private bool m_GpsConnected = false;

        /// <summary>
        /// Battery facade reference.
        /// </summary>
        private IBatteryFacade m_BatteryFacade = null;

        /// <summary>
        /// Bit set of pending screen warnings, written by the event thread and the function-key
        /// handlers and read by RefreshMainDisplayToDefault. Handlers OR flags in and mask them out
        /// with AND NOT. The refresh shows one flag by fixed priority and clears the one-shot flags
        /// (FirmwareUpdateFailed, Snapshot, RecorderNotReady) right after showing them.
        /// </summary>
        private PerceptWarning m_Warning = PerceptWarning.None;

        /// <summary>
        /// Timer to enforce auto-shutdown functionality
        /// </summary>
        private IonTimer m_AutoShutdownTimer;

        /// <summary>
        /// True between System/FirmwareUpgradeStarted and System/FirmwareUpgradeFailed; while it is
        /// true, RefreshAutoShutdownTimer cancels the auto-shutdown timer so the device does not
        /// power off during an upgrade.
        /// </summary>
        private bool m_FirmwareUpgradeStarted = false;

        /// <summary>
        /// Backs IsContinuousRecordingEnabled; because it is readonly, its value is fixed once the
        /// object is constructed.
        /// </summary>
        private readonly bool m_ContinuousRecEnabled;

        /// <summary>
        /// Current battery plugged state.
        /// </summary>
        private bool? m_IsBatteryPlugged;

        /// <summary>
        /// Local copy of brodacasted (UpdateNetworkScreens) parameters. This
        /// is used to fill the OLED network screens with appropriate content.
        /// </summary>
        private PerceptHelper.UpdateNetworkScreensInfo m_NetScreenInfo = null;

        /// <summary>
        /// Timer for refresh main display after displaying detail info.
        /// </summary>
        private IonTimer m_QrRefreshDisplayTimer = null;

        /// <summary>
        /// To run a shell command a single time every specific period instead of running a complex thread.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);

        /// <summary>
        /// Thread for CacheCleanShell
        /// </summary>
        private int m_CacheCleanShellThreadId = -1;

        /// <summary>
        /// Thread for Transport mode
        /// </summary>
        private int m_TransportModeThreadId = -1;

        #endregion

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public EvraLix2Service() : base("bodycamera", true)
        {
            // Silent is a special property that can only be set from the box, and stored.
            // It can not be exported or imported, therefore proerty will automatically
            // assigned as RebootRequired mode in BaseBodyCam.
            AddPropertyRegInfo("Silent");
            // Each call registers a property name with the base class so it is handled as a
            // configuration property of this service.
            AddPropertyRegInfo("DefaultDisplayLanguage");
            AddPropertyRegInfo("IsPrivacyModeEnabled");
            AddPropertyRegInfo("AutoAccessPoint");
            AddPropertyRegInfo("UsbType");
            AddPropertyRegInfo("MaxCurrent");
            AddPropertyRegInfo("NowCurrent");
            AddPropertyRegInfo("NowVoltage");
            AddPropertyRegInfo("RecordOnBoot");
            AddPropertyRegInfo("AlwaysRecord");
            AddPropertyRegInfo("DisableShutdown");
            // The two auto-shutdown entries also pass the IsAutoShutdownSupported method as a
            // second argument, unlike the other registrations.
            AddPropertyRegInfo("AutoShutdownEnabled", IsAutoShutdownSupported);
            AddPropertyRegInfo("AutoShutdownTime", IsAutoShutdownSupported);

            // Both facades are built from the same configuration-settings singleton and this
            // service's logger. They exist before Initialize runs, so the
            // UpdateBtnShutdownDisableState call made in Initialize can reach the power control.
            m_PowerControlFacade = PowerControlFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);
            m_DebugFacade = DebugFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            // Creates the database from the embedded configuration resource, then Retrieve binds
            // m_Configuration, which every stored property getter and setter below reads and
            // writes. If either step throws, the service is marked critical with a
            // database-creation error code and returns false.
            try
            {
                //Only use the XML configuration because We need to check if ther's a service which implemented this feature.
                CreateDatabase(new string[] { "EvraLix2ServiceConfiguration.xml" }, new string[] { "EvraLix2ServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Service.Configuration.Retrieve("EvraLix2Service", this.GetType().Name, typeof(EvraLix2ServiceConfiguration));
            }

            catch (Exception e)
            {
                m_Logger.Log(TraceModule.BODYCAM, e);
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            // Steps run in dependency order. Base and function-key setup come first. The
            // display-screen singleton must be assigned before UpdateOledLanguage, which
            // dereferences it. A false result from either of the first two steps returns without
            // marking health healthy; an exception at any step marks the service critical and
            // returns false.
            try
            {
                // In case initialisation fails here, there is a high liklihood that the device is in a crash loop which can lead
                // to a bad experience. Hence this early initialize is workaround to potentially avoid a eCVE issue.
                if (!base.Initialize())
                {
                    return false;
                }

                if (!InitializeFunctionKeysWorkflow(true))
                {
                    return false;
                }

                m_DisplayScreens = PerceptDisplayScreens.GetInstance();
                UpdateOledLanguage();

                IThreadManager thrManager = ThreadManager.GetInstance();

                // Starts the single pool thread that drains m_EventQueue. Events enqueued by the
                // catch-all subscription before this point wait in the queue. The id is kept so
                // Shutdown can stop the thread.
                m_ThreadId = thrManager.GetPoolThread(thrManager.SystemThreadPoolId, "EvraLix2ServiceProcessEvents", ProcessNotificationQueued);

                // Recording instructions get their own named worker from the base class; Shutdown
                // stops it through StopRecordingInstructionProcessing.
                StartRecordingInstructionProcessing("EvraLix2ServiceProcessRecordingInstructions");

                // The auto-shutdown timer is created idle. It is only scheduled by
                // RefreshAutoShutdownTimer, which first runs when System/BoardStarted is dequeued.
                m_AutoShutdownTimer = new IonTimer("EvraLix2ServiceAutoShutdownTimer");
                m_AutoShutdownTimer.ExpirationCallback += OnAutoShutdownTimerExpired;

                // Applies the stored DisableShutdown value to the power control at start-up; later
                // changes arrive as a bodycamera.disableshutdown configuration change.
                UpdateBtnShutdownDisableState();

                // If the orientation-sensor property exists and reads false, the uncalibrated
                // warning is raised now; if the property is missing, no warning is raised. The
                // flag is only cleared when a later configuration change reports the sensor as
                // calibrated.
                PropertyDescription orientationSensorCalibratedProperty = m_ServiceManager.GetPropertyDescription("system.orientationsensor.iscalibrated");
                if(orientationSensorCalibratedProperty != null && !Convert.ToBoolean(orientationSensorCalibratedProperty.Value))
                {
                    m_Warning |= PerceptWarning.OrientationNotCalibrated;
                }

                // The cache-cleaning thread writes under /proc, so it is only started off the
                // emulator. On the emulator the id stays -1 and Shutdown skips it.
                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    m_CacheCleanShellThreadId = thrManager.GetPoolThread(thrManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread);
                }

                // Network screen state starts fully disconnected;
                // PerceptHelper.UpdateNetworkScreens reads this object on every network event and
                // on each full display refresh.
                m_NetScreenInfo = new PerceptHelper.UpdateNetworkScreensInfo(m_ServiceManager, SystemService, m_DisplayScreens, QrCodeHelperInst);
                m_NetScreenInfo.EthConnected = false;
                m_NetScreenInfo.WifiConnected = false;
                m_NetScreenInfo.VpnConnected = false;
                m_NetScreenInfo.VpnEnable = false; // Will be updated while answering to the first query about VPN Status
                m_NetScreenInfo.LteState = PerceptHelper.LteState.Undefined; // Will be updated by cell modem service at boot 

                // Once it fires, the QR refresh timer re-runs RefreshMainDisplayToDefault;
                // RefreshQrDisplayTimer schedules it five seconds ahead.
                m_QrRefreshDisplayTimer = new IonTimer("QR Refresh Main Display");
                m_QrRefreshDisplayTimer.ExpirationCallback += TimerQrRefreshDisplay;

                // Battery facade used by BatteryTransportModeOn, which treats a null facade the
                // same as a failed call.
                m_BatteryFacade = SystemService.GetBatteryFacade();
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.initialization);

                m_Logger.Log(TraceModule.BODYCAM, "EvraLix2Service initialization error:", e);
                return false;
            }

            // Health is only set to healthy when every step in the try block has run without
            // error.
            HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;

            return true;
        }
        /// <summary>
        /// After base post-initialization, the display language is applied again from the stored
        /// DefaultDisplayLanguage.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            UpdateOledLanguage();
        }


        public override void Shutdown()
        {
            IThreadManager thrManager = ThreadManager.GetInstance();

            // Setting the reset event makes the cache-clean loop's WaitOne return true, so the
            // loop ends before its thread is stopped.
            if (-1 != m_CacheCleanShellThreadId)
            {
                m_CacheCleanShellReset.Set();
                thrManager.StopThread(m_CacheCleanShellThreadId);
            }

            // The transport-mode worker only exists if System/TransportModeTriggered arrived;
            // otherwise its id is still -1.
            if (-1 != m_TransportModeThreadId)
            {
                thrManager.StopThread(m_TransportModeThreadId);
            }

            if (m_ThreadId != -1)
            {
                // The stop flag is raised before StopThread so the event loop leaves at its next
                // check, once the current dequeue returns. Resetting the id to -1 makes a second
                // Shutdown skip this block.
                m_StopProcessNotificationQueued = true;
                thrManager.StopThread(m_ThreadId);
                m_ThreadId = -1;
            }

            //defensive coding: terminate the display manager just in case the Shutdown function is
            //called without the 'System/Shutdown' event being fired.
            OledManager.GetInstance().Dispose();

            // Stops the base class's recording-instruction worker that Initialize started.
            StopRecordingInstructionProcessing(thrManager);

            // The display, power and debug resources are disposed and set to null; the
            // null-conditional calls let this run even when the constructor or Initialize did not
            // create them.
            m_DisplayScreens?.Dispose();
            m_DisplayScreens = null;

            m_PowerControlFacade?.Dispose();
            m_PowerControlFacade = null;

            m_DebugFacade?.Dispose();
            m_DebugFacade = null;

            // After the callback is removed, a later expiry of this timer no longer calls
            // RefreshMainDisplayToDefault.
            m_QrRefreshDisplayTimer.ExpirationCallback -= TimerQrRefreshDisplay;
            m_QrRefreshDisplayTimer.CancelTimer();

            // Base shutdown runs last, after this service's own threads, timers and facades have
            // been released.
            base.Shutdown();
        }

        /// <summary>
        /// Returns an enumerator over an empty list, so this service contributes no statistics.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            var stats = new List<StatisticAttribute>();
            return stats.GetEnumerator();
        }

        /// <summary>
        /// These three get-only auto-properties have no initializer, so each reports false.
        /// </summary>
        public override bool IsSilentModeSupported { get; }

        public override bool IsPrivacyModeSupported { get; }

        public override bool IsMuteModeSupported { get; }

        [PropertyAttribute(
            ComponentAttributeName = "#.defaultdisplaylanguage",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            PossibleValues = "en,fr",
            ReadAccess = IonRole.User,
            IsExportable = false,
            IsRebootRequired = false
            )]
        public string DefaultDisplayLanguage
        {
            // Returns the stored value converted to a string; the attribute restricts it to "en"
            // or "fr".
            get
            {
                return Convert.ToString(m_Configuration[nameof(DefaultDisplayLanguage)]);
            }
            set
            {
                // The value is validated against the attribute rules before it is stored, then
                // pushed to the OLED at once so the screen language changes without a restart.
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration[nameof(DefaultDisplayLanguage)] = value;
                UpdateOledLanguage();
            }
        }

        /// <summary>
        /// Indicate if service is silent or user interaction is needed.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.silent",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            ReadAccess = IonRole.User,
            IsExportable = false)]
        public override bool Silent
        {
            get
            {
                // Read from the stored configuration; PostInitialize-time work in OnPostCpuStart
                // applies this value to the hardware.
                return Convert.ToBoolean(m_Configuration[nameof(Silent)]);
            }
            set
            {
                // Stores the value and applies it at once through ManageSilentMode, which also
                // fires BCSilentMode/StateChange. Unlike the other setters here, no validation
                // call is made first.
                m_Configuration[nameof(Silent)] = value;
                ManageSilentMode(value);
            }
        }

        /// <summary>
        /// Indicate if service is disable shutdown or user interaction is needed.
        /// </summary>
        [PropertyAttribute(
               ComponentAttributeName = "#.disableshutdown",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            ReadAccess = IonRole.Administrator)]
        public bool DisableShutdown
        {
            get
            {
                return Convert.ToBoolean(m_Configuration[nameof(DisableShutdown)]);
            }
            set
            {
                // Stored only here; the event loop calls UpdateBtnShutdownDisableState when a
                // configuration change lists bodycamera.disableshutdown.
                AttributeValidation.Validate(this, this.ToString() + ".disableshutdown", value);
                m_Configuration[nameof(DisableShutdown)] = value;
            }
        }

        /// <summary>
        /// Indicate current “Privacy Mode” setting.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.isprivacymodeenabled",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            ReadOnly = true,
            ReadAccess = IonRole.User)]
        public override bool IsPrivacyModeEnabled
        {
            get
            {
                // Read-only pass-through of the base privacy state.
                return base.IsPrivacyModeEnabled;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autoaccesspoint",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.User)]
        public bool AutoAccessPoint
        {
            get
            {
                // When true, every System/ResourcesChanged event re-checks the access-point
                // setting against the battery plug state in UpdateAccessPointMode.
                return Convert.ToBoolean(m_Configuration[nameof(AutoAccessPoint)]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoaccesspoint", value);
                m_Configuration[nameof(AutoAccessPoint)] = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.autoshutdownenabled",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            ReadAccess = IonRole.User)]
        public bool AutoShutdownEnabled
        {
            get
            {
                // Reports false whenever auto-shutdown is unsupported, whatever value is stored.
                return IsAutoShutdownSupported() && Convert.ToBoolean(m_Configuration[nameof(AutoShutdownEnabled)]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoshutdownenabled", value);
                m_Configuration[nameof(AutoShutdownEnabled)] = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.autoshutdowntime",
            HttpServiceName = "system",
            ServiceName = "EvraLix2Service",
            ReadAccess = IonRole.User,
            MinValue = 5,
            MaxValue = 300,
            MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            get
            {
                // Minutes, bounded by the attribute to 5..300. RefreshAutoShutdownTimer multiplies
                // the value by 60, so 300 becomes 18000 seconds.
                return Convert.ToInt32(m_Configuration[nameof(AutoShutdownTime)]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".autoshutdowntime", value);
                m_Configuration[nameof(AutoShutdownTime)] = value;
            }
        }

        /// <summary>
        /// USB type on which device is connected.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usb.type",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.Poweruser,
                                            ReadOnly = true,
                                            IsPublic = false,
                                            MeasuringUnit = "uA")]
        public PowerSupplyType UsbType
        {
            // The USB power properties are read live from UsbHelper on every get; nothing is
            // stored in the configuration.
            get { return UsbHelper.SupplyType; }
        }

        /// <summary>
        /// USB Max current. None by default.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usb.currentmax",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.Poweruser,
                                            ReadOnly = true,
                                            IsPublic = false,
                                            MeasuringUnit = "uA")]
        public int MaxCurrent
        {
            get { return UsbHelper.MaxCurrent; }
        }

        /// <summary>
        /// USB Current now.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usb.currentnow",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.Poweruser,
                                            ReadOnly = true,
                                            IsPublic = false,
                                            MeasuringUnit = "uV")]
        public int NowCurrent
        {
            get { return UsbHelper.NowCurrent; }
        }

        /// <summary>
        /// USB Voltage now.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usb.voltagenow",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.Poweruser,
                                            ReadOnly = true,
                                            IsPublic = false)]
        public int NowVoltage
        {
            get { return UsbHelper.NowVoltage; }
        }

        /// <summary>
        /// Record on boot.
        /// Read Access: Admin
        /// Write Access: Supervisor
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordonboot",
                                            HttpServiceName = "system",
                                            ServiceName = "EvraLix2Service",
                                            ReadAccess = IonRole.Administrator,
                                            WriteAccess = IonRole.Poweruser)]
        public bool RecordOnBoot
        {
            get
            {
                return Convert.ToBoolean(m_Configuration[nameof(RecordOnBoot)]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".recordonboot", value);
                m_Configuration[nameof(RecordOnBoot)] = value;
            }
        }

        /// <summary>
        /// Configure if the camera is always recording on local flash memory and uploading to the cloud. When the value
        /// of this property changes the recording for this camera may restart.
        ///
        /// Read Access: Admin
        /// Write Access: Supervisor
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alwaysrecord",
                                          HttpServiceName = "system",
                                          ServiceName = "EvraLix2Service",
                                          ReadAccess = IonRole.Administrator,
                                          WriteAccess = IonRole.Poweruser)]
        public override bool AlwaysRecord
        {
            get
            {
                // Stored value; when a configuration change lists bodycamera.alwaysrecord, the
                // event loop calls ContinuousRecordingTriggerInternal with the negated value.
                return Convert.ToBoolean(m_Configuration[nameof(AlwaysRecord)]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".alwaysrecord", value);
                m_Configuration[nameof(AlwaysRecord)] = value;
            }
        }

        /// <summary>
        /// Reports the readonly field, so the answer cannot change while the service runs.
        /// </summary>
        public override bool IsContinuousRecordingEnabled { get { return m_ContinuousRecEnabled; } }

        /// <summary>
        /// Pre-recording is not allowed by this service in any state.
        /// </summary>
        public override bool IsPreRecordingAllowed { get { return false; } }

        public override string CurrentWearerId { get; set; }

        public override string CurrentWearerLanguage { get; set; }

        /// <summary>
        /// Returns false without attempting an offload.
        /// </summary>
        public override bool ForceOffload()
        {
            return false;
        }

        public override bool WearerIdRequired { get; set; }

        public override bool WearerIdResetWhenCharging { get; set; }

        /// <summary>
        /// Returns false, so the base class is told not to validate the wearer id before recording.
        /// </summary>
        protected override bool ShouldValidateWearerIdBeforeRecording
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the base class RefreshMainDisplayToDefault as the action to run when recording
        /// instructions need a display refresh.
        /// </summary>
        protected override Action RecordingInstructionRefreshAction
        {
            get
            {
                return RefreshMainDisplayToDefault;
            }
        }

        /// <summary>
        /// Storage is recomputed first because UpdateStorageScreen sets or clears the storage flags
        /// in m_Warning, which the main refresh then reads. The network and GPS screens are redrawn
        /// from cached state.
        /// </summary>
        public override void RefreshDisplayScreenInformation()
        {
            UpdateStorageScreen();
            RefreshMainDisplayToDefault();
            PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo);    // refreshed to handle potentially LTE updates after a while
            ForceUpdateGpsStatus();
        }

        public override void OnFKScenario(PerceptFKScenarios fkScenario)
        {
            if (fkScenario == PerceptFKScenarios.Snapshot)
            {
                // Snapshot feedback only appears when a snapshot recorder exists and snapshots are
                // enabled for "videoinput_1:0". The Snapshot flag is one-shot: the refresh shows
                // it and clears it.
                if (SnapshotRecorder != null && SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
                {
                    m_Warning |= PerceptWarning.Snapshot;
                    RefreshMainDisplayToDefault();
                    m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                }
            }
            else if (fkScenario == PerceptFKScenarios.ToggleMuteAudio)
            {
                ToggleMuteAudio();
            }
            else if (fkScenario == PerceptFKScenarios.ToggleEventRecording)
            {
                ToggleEventRecording();
            }
            else if (fkScenario == PerceptFKScenarios.ResetConfig)
            {
                // Shows the load-default text and reloads the LED settings. It then fires
                // System/ResetConfigurationTriggered asynchronously, asking for network settings
                // to be reset while user data is kept.
                m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("loaddefault"));
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                IonLogger.GetInstance().Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, "Run scenario reset config");
                LedManagerInst.HardwareReloadSettings();
                EventManagerArgs resetConfigurationInitiatedEvent = new EventManagerArgs("BodyCamService");
                resetConfigurationInitiatedEvent["network"] = true;
                resetConfigurationInitiatedEvent["userdata"] = false;
                resetConfigurationInitiatedEvent["info"] = "Bodycam button scenario";
                EventManager.GetInstance().FireAsync("BodyCamService", "System/ResetConfigurationTriggered", resetConfigurationInitiatedEvent);
            }
            else if (fkScenario == PerceptFKScenarios.ApnQrCode)
            {
                // The APN QR button toggles the reader: a running reader is stopped as a user
                // demand, otherwise the public-info reader is started.
                if (this.QrCodeHelperInst.QrCodeReaderStarted)
                {
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
                else
                {
                    StartQrCodePublicInfo();
                }
            }
        }

        /// <summary>
        /// Runs BatteryTransportModeOn on a pool thread so this handler returns quickly; the thread
        /// id is kept so Shutdown can stop it.
        /// </summary>
        public void OnTransportModeTriggered(Object sender, String topicName, EventArgs e)
        {
            IThreadManager thrManager = ThreadManager.GetInstance();
            m_TransportModeThreadId = thrManager.GetPoolThread(thrManager.SystemThreadPoolId, "BatteryTransport", BatteryTransportModeOn);
        }

        public override void BatteryTransportModeOn()
        {
            m_Logger.Log(TraceModule.BODYCAM, TraceLevel.INFO, "EvraLix2Service - Setting transport mode for dual batteries...");
            try
            {
                // Configure transport mode for batteries
                if (!(m_BatteryFacade?.SetTransportMode() ?? false))
                {
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, "EvraLix2Service - Failed to set transport mode for primary battery.");
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, so the pool thread that runs this
                // method ends normally.
                m_Logger.Log(TraceModule.BODYCAM, "EvraLix2Service - Failed to set transport mode for primary battery: ", e);
            }
        }

        /// <summary>
        /// Nothing is done here; screen updates for recording changes come from
        /// OnRecordingStateChanged.
        /// </summary>
        protected override void OnCurrentRecordingStateChanged()
        {
        }

        protected override void OnRecorderNotReady()
        {
            // Raises the one-shot recorder-not-ready warning; the refresh below shows it and
            // RefreshMainDisplayToDefault then clears the flag.
            m_Warning |= PerceptWarning.RecorderNotReady;
            RefreshDisplayScreenInformation();
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        protected override void ShowRecordingInstructionScreen()
        {
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        /// <summary>
        /// The recordingStarted argument is not used; the redraw reads CurrentRecordingState under
        /// m_RecordingStateLock instead.
        /// </summary>
        protected override void OnRecordingStateChanged(bool recordingStarted)
        {
            RefreshMainDisplayToDefault();
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        protected override void ApplyPrivacyMode(bool enable)
        {
            // No LED are implemented on this hardware for the privacy mode
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // The "*" entry sends every topic to ProcessEvents, which only enqueues it for the
            // worker thread. The named entries route specific topics to their own handlers, and
            // System/BoardStarted also gets a post handler.
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/CheckStorageAtBootup", OnStorageReady),
                new EventSubscriberAttribute("System/FirmwareUpgradeResumed", OnFirmwareUpgradeResumed),
                new EventSubscriberAttribute("System/TransportModeTriggered", OnTransportModeTriggered),
                new EventSubscriberAttribute("System/EnableDevMode", OnEnableDevMode),
            }.GetEnumerator();
        }

        void OnEnableDevMode(Object sender, String topicName, EventArgs e)
        {
            // The "enable" argument goes through Convert.ToBoolean, so a missing value becomes
            // false.
            EventManagerArgs args = (EventManagerArgs)e;
            ConfigureDevMode(Convert.ToBoolean(args["enable"]), m_DebugFacade);
        }

        public void OnSecurityInitialized(Object sender, String topicName, EventArgs e)
        {
            // Once security is initialized, the reader is stopped as successful, unless a QR
            // configuration is still being applied.
            if (!ApplyQRCodeInProgress)
            {
                QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
            }
        }

        protected override void OnPostCpuStart(Object sender, String topicName, EventArgs e)
        {
            // Base post-start work runs first. Then the initial-setup reader starts if setup is
            // still needed, the function keys start, and the stored Silent value is applied to the
            // LEDs, haptics and display. On-demand recording is enabled last.
            base.OnPostCpuStart(sender, topicName, e);

            if (InitialSetupNeeded)
            {
                this.QrCodeHelperInst.StartQrCodeReader(QrCodeScanMode.InitialSetup);
            }

            FunctionKeysWorkflow.Start();

            ManageSilentMode(this.Silent);

            PerceptHelper.EnableOnDemandRecording(m_ServiceManager);
        }

        [EventSubscriberAttribute("System/ActivateLog")]
        public void OnActivateLog(Object sender, String topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            // Only log activation aimed at "bodycam", compared case-insensitively, is forwarded.
            // The direct casts throw if "enable" or "level" is missing or has another type.
            if (String.Compare(args["module"] as string, "bodycam", true) == 0)
            {
                Boolean enable = (bool)args["enable"];
                int level = (int)args["level"];
                m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, $"EvraLix2Service: Log Active set to {enable} at level {level}.");
                FunctionKeysWorkflow.OnActivateLog(enable, level);
            }
        }

        [EventSubscriberAttribute("System/FirmwareUpgradeResumed")]
        public void OnFirmwareUpgradeResumed(Object sender, String topicName, EventArgs e)
        {
            try
            {
                // Display firmware updating
                DisplayScreen screen = new DisplayScreen(true);
                // Draws straight to the OLED manager rather than through m_DisplayScreens; the
                // 60000 ms timeout keeps the upgrade text on screen for a minute.
                DisplayItem firmwareScreen = new DisplayTextItem("Firm.Update...");
                screen.Add(0, 1, firmwareScreen);
                OledManager.GetInstance().DisplayOnTimeout = 60000;
                OledManager.GetInstance().Screen = screen;
            }

            catch (Exception ex)
            {
                // A failure to draw is only logged as a warning, so the subscriber never throws
                // back to the event manager.
                m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, ex.ToString());
            }
        }

        #region Private Methods

        /// <summary>
        /// Continously cleans the FS cache memory
        /// </summary>
        private void CacheCleanShellThread()
        {
            // period starts at 0, so the first sync and cache drop run as soon as the thread
            // starts.
            int period = 0;
            int count = 0;
            // WaitOne returns true only after Shutdown sets the event, which ends the loop.
            // Otherwise it times out after period ms and another clean runs.
            while (!m_CacheCleanShellReset.WaitOne(period))
            {
                try 
                {
                    string syncCmd = LinuxHelper.ExecuteLinuxCommand("sync");
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, "CacheCleanShellThread: Sync done {0}", syncCmd);
                    string systemPath = @"/proc/sys/vm/drop_caches";
                    // Writing "1" to /proc/sys/vm/drop_caches asks the Linux kernel to free the
                    // page cache; the preceding sync flushes dirty pages first so they can be
                    // freed.
                    File.WriteAllText(systemPath, "1");
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, "CacheCleanShellThread: Clean Cache done.");

                    // Trace: count goes 0→1→2→3→4 with period 30000 ms, so cleans run at about 0,
                    // 30, 60, 90 and 120 seconds. At count 4 the period becomes 1800000 ms (30
                    // minutes) and count becomes 5, after which neither branch changes anything.
                    if (4 > count)
                    {
                        count++;
                        period = 30 * 1000;
                        m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", period, count);
                    }
                    else
                    {
                        if (4 == count)
                        {
                            count++;
                            period = 30 * 60 * 1000;
                            m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, "CacheCleanShellThread: Setting the period at {0} ms", period);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and the loop continues, keeping the current period.
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, "CacheCleanShellThread exception: " + ex.ToString());
                }
            }
        }

        private void ManageRtspLiveStreamAudio()
        {
            // Mutes RTSP audio while privacy mode is on and unmutes it otherwise.
            m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, $"ManageRtspLiveStreamAudio: IsPrivacyModeEnabled={IsPrivacyModeEnabled}");
            MuteRtspAudio(IsPrivacyModeEnabled);
        }

        private void RefreshAutoShutdownTimer()
        {
            // The timer is scheduled only when all of these hold: auto-shutdown is enabled and
            // supported, the time is positive, no firmware upgrade is running, no counted stream
            // sink is registered, and the battery is not known to be plugged. An unknown plug
            // state (null) counts as unplugged. Example: AutoShutdownTime 10 gives 600 seconds.
            if (this.AutoShutdownEnabled && this.AutoShutdownTime > 0 && !m_FirmwareUpgradeStarted && m_RegistredStream < 1 && !(m_IsBatteryPlugged ?? false))
            {
                m_AutoShutdownTimer.ScheduleTaskInSeconds(this.AutoShutdownTime * 60);
            }
            else
            {
                // Any failed condition cancels the timer, so plugging in power or registering a
                // stream stops a pending shutdown.
                m_AutoShutdownTimer.CancelTimer();
            }
        }

        /// <summary>
        /// Static, so it reads no instance state and does nothing but request the reboot.
        /// </summary>
        private static void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            //Low battery cancels the "SafeForDuty" flag. Let's use this flag to trigger this particular shutdown.
            SystemReboot.Reboot(true, RebootInfo.LowBattery);
        }

        /// <summary>
        /// Receive all events in a queue to process in a dedicated thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        private void ProcessEvents(Object sender, string topicName, EventArgs e)
        {
            // Kept minimal so that publishers return at once; all the work happens later in
            // ProcessNotificationQueued on the worker thread.
            m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        /// <summary>
        /// Notification processed in a separate thread to return very quickly from event handler.
        /// Process all events in queue, which are fired by event manager broadcast.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            // Runs until Shutdown raises the stop flag. Each pass handles at most one event. The
            // if/else chain compares topic names exactly, and topics without a branch are dropped.
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    // m_ProcessQueueTimeout (250) is passed as the wait limit so the loop
                    // regularly gets back to the stop-flag check. A null result is skipped.
                    EventManagerArgs eventArgs = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                    if (eventArgs == null) continue;

                    if (eventArgs.TopicName == "System/BoardStarted")
                    {
                        // At board start, the mute state is refreshed and auto-shutdown is
                        // evaluated for the first time.
                        UpdateMuteAudioMode();
                        RefreshAutoShutdownTimer();
                    }
                    else if (eventArgs.TopicName == "BCFunctionKey/StateChange")
                    {
                        // The null-conditional call leaves function-key changes without effect if
                        // the workflow object is missing.
                        FunctionKeysWorkflow?.Evaluate();
                    }
                    else if (eventArgs.TopicName == "VideoInput/RecordingStateChanged")
                    {
                        HandleVideoInputRecordingStateChanged(eventArgs);
                    }
                    else if (eventArgs.TopicName == "Recorder/OnDemandRecording")
                    {
                        HandleRecorderOnDemandRecording(eventArgs);
                    }
                    else if (eventArgs.TopicName == "System/ResourcesChanged")
                    {
                        // Battery and storage data only come from the "infoxml" element. The
                        // access-point check runs on every resources event when AutoAccessPoint is
                        // on, because the battery plug state may have just changed.
                        if (eventArgs["infoxml"] != null)
                        {
                            ManageSystemResourcesChanged((XElement)eventArgs["infoxml"]);
                        }

                        if (AutoAccessPoint)
                        {
                            UpdateAccessPointMode();
                        }
                    }
                    else if (eventArgs.TopicName == "System/Shutdown")
                    {
                        // So as to avoid power failure lockups, leave the shutdown warning on the screen a bit
                        m_DisplayScreens.DisplayTimeout = 60000;

                        // The Shutdown warning outranks everything except the QR scan error in
                        // RefreshMainDisplayToDefault, so it stays on screen until power-off.
                        m_Warning |= PerceptWarning.Shutdown;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (eventArgs.TopicName == "System/MicroCBooted")
                    {
                        // LEDs are redrawn and the display timeout goes back to 10000 ms, the same
                        // value as m_DefaultDisplayTimeout.
                        this.LedManagerInst.Refresh();

                        // Restore the display as per previous status
                        m_DisplayScreens.DisplayTimeout = 10000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (eventArgs.TopicName == "System/RebootTriggered")
                    {
                        bool shutdown = Convert.ToBoolean(eventArgs["shutdown"]);
                        // "info" is parsed case-insensitively into RebootInfo; an unknown name
                        // makes Enum.Parse throw, which the catch at the end of the loop logs.
                        RebootInfo info = (RebootInfo)Enum.Parse(typeof(RebootInfo), Convert.ToString(eventArgs["info"]), true);

                        // Mapping: a shutdown caused by low battery gets its own flag, any other
                        // shutdown sets Shutdown, and anything else is a reboot.
                        if (shutdown && info == RebootInfo.LowBattery)
                        {
                            m_Warning |= PerceptWarning.ShutdownLowBattery;
                        }
                        else if (shutdown)
                        {
                            m_Warning |= PerceptWarning.Shutdown;
                        }
                        else
                        {
                            m_Warning |= PerceptWarning.Reboot;
                        }

                        // So as to avoid power failure lockups, leave the shutdown warning on the screen a bit
                        m_DisplayScreens.DisplayTimeout = 60000;

                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (eventArgs.TopicName == "System/FirmwareUpgradeStarted")
                    {
                        // So as to avoid power failure lockups
                        m_DisplayScreens.DisplayTimeout = 600000;

                        // 600000 ms keeps the firmware warning visible for ten minutes.
                        m_Warning |= PerceptWarning.FirmwareUpdate;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;

                        // Setting the flag before RefreshAutoShutdownTimer makes that call cancel
                        // any pending auto-shutdown during the upgrade.
                        m_FirmwareUpgradeStarted = true;
                        RefreshAutoShutdownTimer();
                    }
                    else if (eventArgs.TopicName == "System/FirmwareUpgradeFailed")
                    {
                        // On failure the timeout returns to the default, the running flag is
                        // swapped for the one-shot failed flag, and auto-shutdown is allowed
                        // again.
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;

                        m_Warning &= ~PerceptWarning.FirmwareUpdate;
                        m_Warning |= PerceptWarning.FirmwareUpdateFailed;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;

                        m_FirmwareUpgradeStarted = false;
                        RefreshAutoShutdownTimer();
                    }
                    else if (eventArgs.TopicName == "System/ResetConfigurationInitiated")
                    {
                        // The reset warning gets one minute of display time.
                        m_DisplayScreens.DisplayTimeout = 60000;

                        m_Warning |= PerceptWarning.ResetConfiguration;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (eventArgs.TopicName == "BodyCam/QrCodeReaderStarted")
                    {
                        // Clearing the scan error lets the refresh show the QR prompt instead of
                        // an old error. The display stays lit for ten minutes, and the LEDs switch
                        // to QR mode.
                        m_QRCodeScanError = null;
                        m_DisplayScreens.DisplayTimeout = 600000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                        LedManager.GetInstance().QRCodeMode(true);
                        m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, "Event: BodyCam/QrCodeReaderStarted");
                    }
                    else if (eventArgs.TopicName == "BodyCam/QrCodeReaderStopped")
                    {
                        // Reverses the start branch: default timeout, normal LEDs and a main
                        // screen redrawn without the reader.
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                        LedManager.GetInstance().QRCodeMode(false);
                        m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, "Event: BodyCam/QrCodeReaderStopped");
                    }
                    else if (eventArgs.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        //First reset the scan error
                        m_QRCodeScanError = null;

                        // "config" must be of the bodycam QR configuration type. Any other type
                        // gives null through "as" and is treated as unacceptable, even when the
                        // scan reports it valid.
                        bool isValid = Convert.ToBoolean(eventArgs["isValid"]);
                        IQrCodeConfiguration config = (IQrCodeConfiguration)eventArgs["config"];
                        var bodycamQrCode = config as AltetixQrCodeConfiguration;
                        var qrCodeAcceptable = isValid && bodycamQrCode != null;

                        // The failure reason arrives as an integer and is cast to the enum; it is
                        // only read when the code is rejected.
                        QrCodeFailureReason failureReason = (QrCodeFailureReason)Convert.ToInt32(eventArgs["failureReason"]);

                        //Enable audio notifications while QR scanning
                        bool wasSilent = this.Silent;
                        // Silent mode is lifted for the feedback so that LEDs, haptics and sounds
                        // can signal the result. It is restored at the end of the branch.
                        if (wasSilent)
                        {
                            ManageSilentMode(false);
                        }

                        m_Logger.Log(TraceModule.BODYCAM, TraceLevel.VERBOSE, $"QrCodeConfigScanned IsValid: {isValid} / qrCodeAcceptable: {qrCodeAcceptable} / Type: {config?.QrCodeType}");

                        // The info code is only taken from the typed configuration; when that is
                        // null, the default QrCodeInfos value is passed.
                        ManageScannedQRCode(isValid && qrCodeAcceptable, failureReason, bodycamQrCode?.InfoCode ?? default(QrCodeInfos));

                        if (isValid && qrCodeAcceptable)
                        {
                            // Apply the newly scanned properies
                            this.ApplyAltetixQrCodeConfiguration(bodycamQrCode);

                            // Stops the reader if it is not initial setup
                            if (!InitialSetupNeeded || Framework.BoardInfoWrapper.GetOemId() == BoardInfoOemId.UnpluggedSafety)
                            {
                                // After a successful apply, the reader stops unless initial setup
                                // is still needed. Exception: on the UnpluggedSafety OEM board the
                                // reader stops even during initial setup.
                                this.QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
                            }
                        }
                        else
                        {
                            // A rejected code also applies non-silent behaviour without changing
                            // the stored Silent setting. The block below re-applies silent
                            // behaviour when it was on before the scan.
                            ManageSilentMode(false);
                        }

                        // Re-applies silent behaviour if it was on before the scan, whatever the
                        // outcome.
                        if (wasSilent)
                        {
                            ManageSilentMode(wasSilent);
                        }
                    }
                    else if (eventArgs.TopicName == "Recorder/StorageStateChanged")
                    {
                        // Without a "full" argument, nothing changes and the log shows full:false.
                        bool full = false;

                        if (eventArgs["full"] != null)
                        {
                            full = Convert.ToBoolean(eventArgs["full"]);
                            PerceptWarning oldWarning = m_Warning;
                            if (full)
                            {
                                m_Warning |= PerceptWarning.StorageFull;
                            }
                            else
                            {
                                m_Warning &= ~PerceptWarning.StorageFull;
                            }

                            // The screen is only redrawn when the StorageFull flag actually
                            // flipped, so repeated identical events do not disturb the display.
                            if (oldWarning != m_Warning)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            }
                        }

                        m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, String.Format("Event: {0} ( full:{1} )", "Recorder/StorageStateChanged", full));
                    }
                    else if (eventArgs.TopicName == "System/DriveListChanged")
                    {
                        if (eventArgs["action"] != null)
                        {
                            string action = Convert.ToString(eventArgs["action"]);
                            bool updateDisplay = false;

                            m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, "Event: System/DriveListChanged ( " + action + " )");

                            // "removed" sets StorageRemoved and redraws only when the flag was not
                            // set yet.
                            if (action == "removed")
                            {
                                if (!m_Warning.HasFlag(PerceptWarning.StorageRemoved))
                                {
                                    m_Warning |= PerceptWarning.StorageRemoved;
                                    updateDisplay = true;
                                }
                            }
                            else if (action == "ready")
                            {
                                // "ready" clears all storage flags and redraws, but only when at
                                // least one of them was set.
                                if (m_Warning.HasFlag(PerceptWarning.StorageFull) || 
                                    m_Warning.HasFlag(PerceptWarning.StorageRemoved) ||
                                    m_Warning.HasFlag(PerceptWarning.StorageFull) ||
                                    m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
                                {
                                    m_Warning &= ~PerceptWarning.UnformattedStorage;
                                    m_Warning &= ~PerceptWarning.StorageRemoved;
                                    m_Warning &= ~PerceptWarning.StorageFull;
                                    m_Warning &= ~PerceptWarning.StorageFull;
                                    updateDisplay = true;
                                }
                            }
                            else if (action == "added")
                            {
                                // "added" clears the storage flags without a redraw; the screen
                                // updates on the next event that refreshes it.
                                m_Warning &= ~PerceptWarning.UnformattedStorage;
                                m_Warning &= ~PerceptWarning.StorageRemoved;
                                m_Warning &= ~PerceptWarning.StorageFull;
                                m_Warning &= ~PerceptWarning.StorageFull;
                                updateDisplay = false;
                            }

                            if (updateDisplay)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            }
                        }
                    }
                    else if (eventArgs.TopicName == "System/GpsStatusChanged")
                    {
                        if (eventArgs["status"] != null)
                        {
                            // The status string is parsed case-insensitively, and only Online
                            // counts as connected. The cached value is what ForceUpdateGpsStatus
                            // later redraws.
                            GpsStatus newStatus = (GpsStatus)Enum.Parse(typeof(GpsStatus), (string)eventArgs["status"], true);
                            var connected = newStatus == GpsStatus.Online;

                            if (connected)
                            {
                                m_DisplayScreens.RefreshGPSStatus(true);
                            }
                            else
                            {
                                m_DisplayScreens.RefreshGPSStatus(false);
                            }

                            m_GpsConnected = connected;

                            m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, String.Format("Event: {0} ( status:{1} )", "System/GpsStatusChanged", eventArgs["status"]));
                        }
                    }
                    else if (eventArgs.TopicName == "System/NetworkConnectionStatusChanged")
                    {
                        // The three network topics all redraw the network screens from
                        // m_NetScreenInfo.
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (eventArgs.TopicName == "System/NetworkActiveInterfaceChanged")
                    {
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (eventArgs.TopicName == "System/IpChange")
                    {
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo);
                    }
                    else if (eventArgs.TopicName == "System/Identify")
                    {
                        if (eventArgs["state"] != null)
                        {
                            // The duration is in seconds and defaults to 30. Example: "on" with
                            // duration 45 keeps the display lit for 45000 ms. Any state other than
                            // "on" restores the default timeout.
                            int duration = 30; // default is 30 seconds
                            if (eventArgs["duration"] != null)
                            {
                                duration = Convert.ToInt32(eventArgs["duration"]);
                            }

                            if (Convert.ToString(eventArgs["state"]) == "on")
                            {
                                m_DisplayScreens.DisplayTimeout = duration * 1000;
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            }
                            else
                            {
                                // Turn Identity mode off
                                m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            }
                        }
                    }
                    else if (eventArgs.TopicName == "Configuration/ConfigurationChanged")
                    {
                        const string orientationIsCalibratedPropertyName = "system.orientationsensor.iscalibrated";

                        // Only a List<ConfigurationChangedInfo> is handled. Each changed attribute
                        // name is compared exactly and ordinally with the names below, and names
                        // without a match are ignored.
                        if (eventArgs["ChangedList"] is List<ConfigurationChangedInfo> changedAttributes)
                        {
                            foreach (string attributeName in changedAttributes.Select(cci => cci.AttributeName))
                            {
                                if (attributeName.CompareTo(orientationIsCalibratedPropertyName) == 0)
                                {
                                    PropertyDescription orientationSensorCalibratedProperty = m_ServiceManager.GetPropertyDescription(orientationIsCalibratedPropertyName);
                                    // Only a change to calibrated clears the warning; a change
                                    // back to uncalibrated does not set it again here.
                                    if (orientationSensorCalibratedProperty != null && Convert.ToBoolean(orientationSensorCalibratedProperty.Value))
                                    {
                                        m_Warning &= ~PerceptWarning.OrientationNotCalibrated;
                                        RefreshMainDisplayToDefault();
                                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                                    }
                                }
                                else if(attributeName.CompareTo("system.cellular.type") == 0)
                                {
                                    PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo);
                                }
                                else if (attributeName.CompareTo(MUTE_AUDIO_PROPERTY_NAME) == 0)
                                {
                                    UpdateMuteAudioMode();
                                }
                                else if (attributeName.CompareTo("bodycamera.autoshutdownenabled") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (attributeName.CompareTo("bodycamera.autoshutdowntime") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (attributeName.CompareTo("bodycamera.disableshutdown") == 0)
                                {
                                    UpdateBtnShutdownDisableState();
                                }
                                else if (attributeName.CompareTo("bodycamera.alwaysrecord") == 0)
                                {
                                    // Passes the negated new AlwaysRecord value with true as the
                                    // second argument.
                                    ContinuousRecordingTriggerInternal(!AlwaysRecord, true);
                                }
                            }
                        }
                    }
                    else if (eventArgs.TopicName == "Web/ServerReady")
                    {
                        RefreshDisplayScreenInformation();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (eventArgs.TopicName == "StreamManager/RegisterSink" ||
                        eventArgs.TopicName == "StreamManager/UnregisterSink")
                    {
                        String id = eventArgs["Id"] as string;
                        // Only sink ids starting with Rtp, MediaBufferCallback or MediaFileWriter
                        // count as streams. Register adds one and unregister subtracts one, and
                        // any count of one or more holds off auto-shutdown.
                        if (id != null && (id.StartsWith("Rtp") || id.StartsWith("MediaBufferCallback") || id.StartsWith("MediaFileWriter")))
                        {
                            m_RegistredStream += (eventArgs.TopicName == "StreamManager/RegisterSink") ? 1 : -1;
                            RefreshAutoShutdownTimer();
                        }
                    }
                    else if (eventArgs.TopicName == "InputPin/StateChange")
                    {
                        // Any input pin change re-evaluates auto-shutdown.
                        RefreshAutoShutdownTimer();
                    }
                }
                catch (Exception ex)
                {
                    // A failing event is logged and the loop moves on to the next one, so a single
                    // bad event cannot stop the thread.
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, "ProcessNotificationQueued exception {0}", ex);
                }
            }
        }

        private void UpdateAccessPointMode()
        {
            //
            // This feature is usefull to provide a helping hand to customers to have access to the device
            // in case the box is also acting as a DHCP server. In this specific mode when the battery pack
            // is plugged, the box acts as DHCP server. When on battery, the box becomes an AccessPoint.
            //
            PropertyDescription apProperty = m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");
            if (apProperty != null)
            {
                bool isAccessPointEnable = Convert.ToBoolean(apProperty.Value);
                // The access point should be on exactly when the battery is not known to be
                // plugged; a null plug state counts as unplugged.
                bool shouldAccessPointBeEnabled = !(m_IsBatteryPlugged ?? false);
                // The property is written and saved only when it differs, which avoids a save on
                // every resources event.
                if (isAccessPointEnable != shouldAccessPointBeEnabled)
                {
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, $"AccessPoint mode changing: {isAccessPointEnable} => {shouldAccessPointBeEnabled}");
                    PropertyDescription pd = new PropertyDescription(new PropertyName(apProperty.Name, apProperty.AlternateName), shouldAccessPointBeEnabled);
                    SystemService.SetProperties(new List<PropertyDescription>() { pd });
                    SystemService.SaveProperties();
                }
            }
        }

        private void ToggleEventRecording()
        {
            // Any state other than None counts as recording, and that flag is passed on so the
            // base class can toggle event recording.
            var isRecording = CurrentRecordingState != PerceptRecordingState.None;
            EventRecordingTriggered(isRecording);
        }

        /// <summary>
        /// Update storage screen.
        /// </summary>
        private void UpdateStorageScreen()
        {
            // Calculate and display storage information
            List<StorageProfileInfo> profileInfo = StorageManager.GetInstance().StorageProfileList();
            // An empty profile list only raises StorageRemoved after System/CheckStorageAtBootup
            // has set m_IsStorageReady; before that, it returns without changing any warning.
            if (profileInfo.Count == 0)
            {
                if (m_IsStorageReady)
                {
                    m_Warning |= PerceptWarning.StorageRemoved;
                    m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                }

                return;
            }
            else
            {
                m_Warning &= ~PerceptWarning.StorageRemoved;
            }

            bool unformatted = false;
            bool isFull = false;

            // If any profile's volume is named "Unformatted" (case-insensitive), storage counts as
            // unformatted, and if any profile reports IsFull, storage counts as full.
            profileInfo.ForEach(x =>
            {
                if (String.Compare(x.VolumeName, "Unformatted", true) == 0)
                {
                    unformatted = true;
                }

                if (x.IsFull)
                {
                    isFull = true;
                }
            });

            // An unformatted volume sets its flag and redraws the storage status; otherwise the
            // flag is cleared. The full check below is independent, so both flags can be set.
            if (unformatted)
            {
                m_DisplayScreens.RefreshStorageStatus(true, false, true, 0);
                m_Warning |= PerceptWarning.UnformattedStorage;
            }
            else
            {
                m_Warning &= ~PerceptWarning.UnformattedStorage;
            }

            // Because we use a second partition to use the "cloudcache" and the "vmcache" we always require to be more restrictive on the volume predicate here.
            // If the main volume is full, consider it full until we will have clean up the whole cache.
            if (isFull)
            {
                // Storage is full refresh the screen
                m_DisplayScreens.RefreshStorageStatus(true, true, false, 0);
                m_Warning |= PerceptWarning.StorageFull;
            }
            else
            {
                m_Warning &= ~PerceptWarning.StorageFull;
            }
        }

        /// <summary>
        /// QR Code scan management.
        /// </summary>
        /// <param name="isValid"></param>
        /// <param name="failureReason"></param>
        /// <param name="infoCode"></param>
        private void ManageScannedQRCode(bool isValid, QrCodeFailureReason failureReason, QrCodeInfos infoCode)
        {
            // Each failure reason maps to a localized display string, and unknown reasons get a
            // generic one. m_QRCodeScanError holds the text that RefreshMainDisplayToDefault shows
            // in place of the normal screen.
            if (!isValid)
            {
                switch (failureReason)
                {
                    case QrCodeFailureReason.BadPassword:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidadminpassword");
                        break;

                    case QrCodeFailureReason.BadCloud:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidcloud");
                        break;

                    case QrCodeFailureReason.BadLanguage:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidlanguage");
                        break;

                    case QrCodeFailureReason.BadOemId:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidoemid");
                        break;

                    case QrCodeFailureReason.BadSilentMode:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidsilentmode");
                        break;

                    case QrCodeFailureReason.BadWifi:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifi");
                        break;

                    case QrCodeFailureReason.BadWifiPassword:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifipassword");
                        break;

                    case QrCodeFailureReason.BadApn:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidaddnetwork");
                        break;

                    case QrCodeFailureReason.BadFormat:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidqrcode");
                        break;

                    case QrCodeFailureReason.SaveParamsFailed:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsaveparams");
                        break;

                    case QrCodeFailureReason.SetParamsFailed:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsetparams");
                        break;

                    case QrCodeFailureReason.UnsupportedParam:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknownparams");
                        break;

                    default:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknown");
                        break;

                }
            }
            else
            {
                // A valid scan only yields text for ApnFound or NoWifi. Any other info code leaves
                // the error null, so no redraw or timer follows.
                if (infoCode == QrCodeInfos.ApnFound)
                {
                    m_QRCodeScanError = m_DisplayScreens.GetString("qrapnfound");
                }
                else if (infoCode == QrCodeInfos.NoWifi)
                {
                    m_QRCodeScanError = m_DisplayScreens.GetString("qrnoWifi");
                }
            }

            // If there is an error or information display it
            if (m_QRCodeScanError != null)
            {
                // When there is text, it is drawn now and the five-second QR timer is armed to run
                // the refresh again.
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                RefreshQrDisplayTimer();
            }
        }

        /// <summary>
        /// Manage System Resources information to display battery/storage level on display.
        /// </summary>
        /// <param name="root"></param>
        private void ManageSystemResourcesChanged(XElement root)
        {
            // Reads the "current" attribute of the "memory" resource as a percentage. A missing or
            // unparsable value leaves memory at 0, which never triggers the reboot below.
            var b = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "memory")?.Attribute("current")?.Value;
            int memory = 0;
            if (!string.IsNullOrWhiteSpace(b))
            {
                int.TryParse(b, out memory);
            }

            //
            // Process battery information
            //

            // There is always one battery inside root, and this one does not use the FL parameter at all. So, just ignore the battery name
            XElement battery = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");
            // Only the first "battery" resource is used. Its level and status are sent to the
            // display before the LED and plug-state handling.
            if (battery != null)
            {
                double level = Convert.ToDouble(battery.Attribute("level").Value);
                String status = Convert.ToString(battery.Attribute("status").Value);
                bool batteryPluggedState = false;

                m_DisplayScreens.RefreshBatteryStatus(status, level);

                try
                {
                    switch (status)
                    {
                        case "Charging":
                        case "Plugged":
                            // While charging or plugged, the LED shows charging, and the full
                            // indicator comes on at a level of 99 or more.
                            this.LedManagerInst.BatteryStatus(true, level >= 99 ? true : false);
                            batteryPluggedState = true;
                            // Example: level 96 with memory 95 while plugged reboots the device;
                            // level 95 does not.
                            if (level > 95 && memory >= 95)
                            {
                                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.ERROR, $"EvraLix2Service Memory too low ({memory}%), rebooting");
                                SystemReboot.Reboot(false, RebootInfo.Unknown); // Not setting SafeForDuty, if we are unable to recover through reboot, we need to boot into Recovery Mode for recovery
                            }
                            break;
                        case "Discharging":
                            this.LedManagerInst.BatteryStatus(false, false);
                            batteryPluggedState = false;
                            break;
                        default:
                            // An unrecognized status leaves batteryPluggedState false, so it is
                            // handled as unplugged below.
                            m_Logger.Log(TraceModule.PERCEPT, TraceLevel.INFO, $"EvraLix2Service ignoring unsupported battery status '{status}'.");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, "ManageSystemResourcesChanged Exception ", ex);
                }

                // The first reading always differs from the initial null, so auto-shutdown is
                // evaluated as soon as the first battery data arrives.
                if (batteryPluggedState != m_IsBatteryPlugged)
                {
                    m_IsBatteryPlugged = batteryPluggedState;
                    RefreshAutoShutdownTimer();
                }
            }

            //
            // Process storage information
            //

            if (!m_Warning.HasFlag(PerceptWarning.StorageFull) && 
                !m_Warning.HasFlag(PerceptWarning.StorageRemoved) &&
                !m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
            {
                // When data xfer in progress - do not show storage update
                XElement storage = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "storage");
                // Storage usage is skipped while a storage warning is shown, so the warning is not
                // overwritten by a percentage.
                if (storage != null && storage.Attribute("totalphysic") != null)
                {
                    var storageData = storage.Attribute("totalphysic").Value.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);

                    // Need to have values for flags except zero which means the "subvolume" hasn't been selected
                    if (storageData.Length > 3)
                    {
                        // The "totalphysic" value is split on ';'. Index 1 is read as free bytes
                        // and index 2 as total bytes, and more than three fields are required.
                        double freeBytes = Convert.ToDouble(storageData[1]);
                        double totalBytes = Convert.ToDouble(storageData[2]);

                        // Verify we are not getting a max free or total byte value of 0 -
                        if ((long)totalBytes == 0)
                        {
                            // A total of zero is handled as removed storage, and the method
                            // returns before dividing.
                            m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                            m_Warning |= PerceptWarning.StorageRemoved;
                            return;
                        }
                        // Example: free 25 and total 100 give round(75 / 100 * 100) = 75 percent
                        // used.
                        var storageUsage = Math.Round((totalBytes - freeBytes) / totalBytes * 100);
                        // Value 0 - means that storage's free 100%
                        m_DisplayScreens.RefreshStorageStatus(true, false, false, (int)storageUsage);
                    }
                }
            }
        }

        private void UpdateBtnShutdownDisableState()
        {
            if (m_PowerControlFacade != null)
            {
                // A false result from the power control is only logged; the stored setting stays
                // as it is.
                if (!m_PowerControlFacade.SetShutdownDisable(this.DisableShutdown))
                {
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, "EvraLix2Service::UpdateBtnShutdownDisableState - Error changing the state of the Shutdown functionality");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BODYCAM, TraceLevel.WARN, "EvraLix2Service::UpdateBtnShutdownDisableState - Failed to get reference to the PowerControl.");
            }
        }

        /// <summary>
        /// System storage subscriber.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriberAttribute("System/CheckStorageAtBootup")]
        private void OnStorageReady(Object sender, string topicName, EventArgs e)
        {
            // Once set, UpdateStorageScreen reports an empty profile list as removed storage
            // instead of ignoring it.
            m_IsStorageReady = true;
        }

        /// <summary>
        /// Silent mode management.
        /// </summary>
        /// <param name="active">Active or not.</param>
        private void ManageSilentMode(bool active)
        {
            // Applies the mode to the command system, the LEDs, the haptics and the display icon.
            // It then fires BCSilentMode/StateChange with "on" or "off" so that other services
            // follow.
            m_CmdSystemManager?.SetSilentMode(active);
            LedManager.GetInstance().SetSilentMode(active);
            this.HapticFacade?.SetDisable(active);
            m_DisplayScreens.RefreshSilentModeStatus(active);

            // Notify listener of the state.
            EventManagerArgs silentModeInitiatedEvent = new EventManagerArgs("EvraLix2Service");
            silentModeInitiatedEvent["state"] = active ? "on" : "off";
            EventManager.GetInstance().Fire("EvraLix2Service", "BCSilentMode/StateChange", silentModeInitiatedEvent);
        }

        /// <summary>
        /// Timer to refresh display.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        private void TimerQrRefreshDisplay(Object context, TimerEventArgs args)
        {
            RefreshMainDisplayToDefault();
        }

        /// <summary>
        /// Refresh QrCode Display timer.
        /// </summary>
        public void RefreshQrDisplayTimer()
        {
            // Each call schedules a refresh five seconds ahead.
            m_QrRefreshDisplayTimer.ScheduleTaskInSeconds(QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC);
        }

        /// <summary>
        /// Updates the OLED language.
        /// </summary>
        private void UpdateOledLanguage()
        {
            // Needs m_DisplayScreens to be set, which is why Initialize assigns it before calling
            // this method.
            m_DisplayScreens.Language = this.DefaultDisplayLanguage;
            m_Logger.Log(TraceModule.PERCEPT, TraceLevel.DEBUG, "UpdateOledLanguage: The OLED Language is set to {0}", m_DisplayScreens.Language.ToString());
        }

        /// <summary>
        /// Refresh Oled display.
        /// </summary>
        private void RefreshMainDisplayToDefault()
        {
            // The normal path runs only when no QR reader is active and no scan text is pending.
            // Otherwise the else branch gives priority to the scan text, then to shutdown,
            // firmware or reset warnings, and then to a QR prompt.
            if (!this.QrCodeHelperInst.QrCodeReaderStarted && string.IsNullOrEmpty(m_QRCodeScanError))
            {
                if (m_Warning == PerceptWarning.None)
                {
                    // The recording indicator is read under m_RecordingStateLock so it matches a
                    // consistent recording state: CRecording shows (true, false), ERecording shows
                    // (true, true), and anything else shows not recording.
                    lock (m_RecordingStateLock)
                    {
                        // Cancel warning
                        m_DisplayScreens.RefreshWarningStatus(null);

                        if (CurrentRecordingState == PerceptRecordingState.CRecording)
                        {
                            m_DisplayScreens.RefreshRecordingStatus(true, false);
                        }
                        else if (CurrentRecordingState == PerceptRecordingState.ERecording)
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
                    // Low-battery shutdown text is written first. The chain below then picks the
                    // first set flag in its listed order and writes that text.
                    if (m_Warning.HasFlag(PerceptWarning.ShutdownLowBattery))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdownlowbat"));
                    }

                    if (m_Warning.HasFlag(PerceptWarning.Shutdown))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.Privacy))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("privacy"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportDischarge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdischarge"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportCharge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportcharge"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportDisconnect))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdisconnect"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.QrWifiConnecting))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("qrconnectingwifi"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.ResetConfiguration))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.StorageFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.StorageFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.StorageRemoved))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("enostorage"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragenotinit"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.Reboot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("reboot"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdateFailed))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdatefailed"));
                        // Failed firmware update, Snapshot and RecorderNotReady are cleared as
                        // soon as they are drawn, so each appears once per event.
                        m_Warning &= ~PerceptWarning.FirmwareUpdateFailed;
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.Snapshot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("snapshot"));
                        m_Warning &= ~PerceptWarning.Snapshot;
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.OrientationNotCalibrated))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("uncalibratedMagnetometer"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.RecorderNotReady))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("recordernotready"));
                        m_Warning &= ~PerceptWarning.RecorderNotReady;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(m_QRCodeScanError))
                {
                    // Scan feedback goes to the main detail area instead of the warning line.
                    m_DisplayScreens.RefreshMainDetail(m_QRCodeScanError);
                }
                else if (m_Warning.HasFlag(PerceptWarning.Shutdown) || m_Warning.HasFlag(PerceptWarning.ResetConfiguration) || m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                {
                    if (m_Warning.HasFlag(PerceptWarning.Shutdown))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.ResetConfiguration))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                    }
                }
                else
                {
                    // While a reader runs outside initial setup, the user-only prompt is shown.
                    // During initial setup, the initial prompt is shown instead.
                    if(QrCodeHelperInst.QrCodeReaderStarted && !QrCodeHelperInst.CurrentScanMode.HasFlag(QrCodeScanMode.InitialSetup))
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qruseronlystarted"));
                    }
                    else if(InitialSetupNeeded)
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qrinitialstarted"));
                    }
                }
            }
        }

        private void ForceUpdateGpsStatus()
        {
            // Redraws the GPS icon from the last status cached by the GpsStatusChanged branch.
            m_DisplayScreens.RefreshGPSStatus(m_GpsConnected);
        }

        #endregion
    }
}
