/*
 * Base class for a body-worn camera service. The constructor reads the board identity and builds a
 * QR code helper whose parser list depends on the OEM id. Initialize then looks up the system,
 * snapshot and video input services by name, and OnPostCpuStart later looks up the RTSP server.
 * Derived classes supply the recording, privacy and wearer state through abstract members, and
 * they call InitializeFunctionKeysWorkflow to turn on the function-key scenario queries. A
 * lock-guarded flag lets only one snapshot burst run at a time, and
 * ApplyAltetixQrCodeConfiguration applies a parsed QR configuration in stages that stop after the
 * first failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.QrCodeHelper;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Haptics;
using Ion.Services.Media.Common;

namespace Ion.Services.Core.BodyCamService.Common
{
    /// <summary>
    /// Holds the state and helpers shared by body-cam services. Derived classes must implement the
    /// abstract mode, wearer and recording members, which the QR apply path sets through their
    /// setters.
    /// </summary>
    abstract class BaseBodyCamService : BaseService, IBodyCamService
    {
        protected const int WEARERID_MAXLENGTH = 24;
        protected const string MUTE_AUDIO_PROPERTY_NAME = "videoinput_1:0.recording.muteaudio";

        /// <summary>
        /// Guards BurstModeCurrentlyRunning, so that checking and setting the flag in
        /// StartBurstMode and clearing it after a burst cannot interleave across threads.
        /// </summary>
        private readonly object m_LockBurstMode = new object();

        protected readonly IServiceManager m_ServiceManager;
        protected readonly IProductManager m_ProductManager;
        protected readonly CmdSystemManager m_CmdSystemManager;
        protected readonly BoardInfoOemId m_OemId;
        protected readonly BoardInfoBoardType m_BoardType;
        protected readonly BoardInfoProductId m_ProductId;

        public abstract bool IsSilentModeSupported { get; }
        public abstract bool IsPrivacyModeSupported { get; }
        public abstract bool IsMuteModeSupported { get; }
        public abstract bool IsDoNotDisturbModeSupported { get; }

        public abstract bool Silent { get; set; }
        public abstract BCRecordingState CurrentRecordingState { get; }
        public abstract bool IsContinuousRecordingEnabled { get; }
        public abstract bool IsPrivacyModeEnabled { get; }
        public abstract bool WearerIdRequired { get; set; }
        public abstract bool WearerIdResetWhenCharging { get; set; }
        public abstract string CurrentWearerId { get; set; }
        public abstract string CurrentWearerLanguage { get; set; }

        public abstract void EventRecordingTriggered(bool stop = false);
        public abstract void ContinuousRecordingTriggered(bool stop, bool sendEvent);

        public abstract void SendRecordSnapshot(string token, string topic);

        public abstract void RefreshDisplayScreenInformation();
        public abstract void OnFKScenario(BCFKScenarios fkScenario);
        public abstract bool ForceOffload();
        public abstract void BatteryTransportModeOn();

        public abstract void PrivacyTriggered(bool enable);

        protected QrCodeHelper.QrCodeHelper QrCodeHelperInst { get; private set; }
        protected IMediaProvider MediaProvider { get; private set; }
        protected ISnapshotRecorder SnapshotRecorder { get; private set; }
        protected ISystemService SystemService { get; private set; }
        protected ILedManager LedManagerInst { get; private set; }
        protected IRtspServer RtspServerInst { get; private set; }
        /// <summary>
        /// True only while ApplyAltetixQrCodeConfiguration is running. It is set at the start of
        /// that method and cleared as its last statement.
        /// </summary>
        protected bool ApplyQRCodeInProgress { get; private set; }
        protected FunctionKeysWorkflow FunctionKeysWorkflow { get; private set; }
        protected HapticFacade HapticFacade { get; private set; }
        /// <summary>
        /// Set from a QR configuration's Language. It is used as the fallback when a configuration
        /// carries no wearer language.
        /// </summary>
        protected string DefaultWearerLanguage { get; set; }
        protected bool BurstModeCurrentlyRunning { get; private set; }

        /// <summary>
        /// Runs before Initialize. It captures the OEM id, board type and product id once, so every
        /// later branch sees the same values. It throws if the QR helper factory returns null, so a
        /// constructed instance always has a helper until Shutdown.
        /// </summary>
        protected BaseBodyCamService(string componentName, bool registerProperties) : base(componentName, registerProperties)
        {
            m_ServiceManager = ServiceManager.GetInstance();
            m_ProductManager = ProductManager.GetInstance();
            m_OemId = BoardInfoWrapper.GetOemId();
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);
            m_ProductId = BoardInfoWrapper.GetProductId();
            m_CmdSystemManager = new CmdSystemManager();

            // For this OEM the Garsavik parser is listed ahead of the Altetix one; any other OEM gets
            // only the Altetix parser.
            if (m_OemId == BoardInfoOemId.F_RIC)
            {
                QrCodeHelperInst = QrCodeHelper.QrCodeHelper.CreateInstance(new List<IQrCodeParser>
                {
                    new GarsavikQrCodeParser(m_Logger),
                    new AltetixQrCodeParser(m_Logger, m_ServiceManager)
                });
            }
            else
            {
                QrCodeHelperInst = QrCodeHelper.QrCodeHelper.CreateInstance(new List<IQrCodeParser>
                {
                    new AltetixQrCodeParser(m_Logger, m_ServiceManager)
                });
            }

            if (QrCodeHelperInst == null)
            {
                throw new InvalidOperationException("Failed to create QR Code Helper instance.");
            }

            // The haptics facade may still be null here. Every later use goes through
            // null-conditional calls, except the FunctionKeysWorkflow constructor, which receives
            // whatever value this line produced.
            HapticFacade = HapticFacade.CreateInstance(ProductManager.GetInstance(), ConfigurationSettings.GetInstance(), m_Logger);
        }

        public List<string> GetFKScenarioIds()
        {
            // Returns an empty list rather than null before InitializeFunctionKeysWorkflow has run
            // or after Shutdown, so callers can enumerate the result without a check.
            return FunctionKeysWorkflow != null ? FunctionKeysWorkflow.GetScenarioIds : new List<string>();
        }

        public IFKScenarioDescription GetFKScenarioDescription(string identifier)
        {
            // Returns null both when the workflow is not set up and when the workflow itself
            // returns null for an unknown identifier.
            return FunctionKeysWorkflow != null ? FunctionKeysWorkflow.GetScenarioDescription(identifier) : null;
        }

        public void IoRemap(int io1, int io2)
        {
            // Requires InitializeFunctionKeysWorkflow to have been called first and Shutdown not
            // yet; otherwise the workflow reference is null.
            FunctionKeysWorkflow.IoRemap(io1, io2);
        }

        public void SendHapticsFeedback(PredifinedHapticsPattern pattern)
        {
            HapticFacade?.StartHapticsPattern(pattern);
        }

        /// <summary>
        /// If base initialization fails, it marks this service's health entry disabled, records a
        /// startup-failure error code and returns false. Dependent services are then never
        /// resolved. On success, each lookup uses "as", so a missing or mismatched service leaves
        /// that property null rather than throwing.
        /// </summary>
        public override bool Initialize()
        {
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.disabled;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.ServiceStartupFailure);
                return false;
            }

            SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;
            SnapshotRecorder = m_ServiceManager.GetService("SnapshotRecorderService") as ISnapshotRecorder;
            MediaProvider = m_ServiceManager.GetService("VideoInputManagerService") as IMediaProvider;
            LedManagerInst = LedManager.GetInstance();
            return true;
        }

        /// <summary>
        /// The RTSP server is resolved here, after the CPU start event, instead of in Initialize. A
        /// missing server is only logged as critical, so RtspServerInst stays null and
        /// MuteRtspAudio must not be called in that state.
        /// </summary>
        protected virtual void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            RtspServerInst = m_ServiceManager.GetService("RtspServerService") as IRtspServer;

            if (RtspServerInst == null)
            {
                m_Logger.Log(TraceModule.Services, TraceLevel.Critical, "BodyCamService: RTSP Server instance not acquired.");
            }
        }

        /// <summary>
        /// Builds the function-key workflow with the current haptics facade. The flag decides
        /// whether button presses trigger haptics.
        /// </summary>
        protected bool InitializeFunctionKeysWorkflow(bool hapticsOnButtonPressed)
        {
            FunctionKeysWorkflow = new FunctionKeysWorkflow(HapticFacade, hapticsOnButtonPressed);
            return FunctionKeysWorkflow != null;
        }

        /// <summary>
        /// Disposes and clears the workflow, QR helper and haptics before base shutdown. Afterwards
        /// GetFKScenarioIds returns an empty list and SendHapticsFeedback does nothing.
        /// </summary>
        public override void Shutdown()
        {
            FunctionKeysWorkflow?.Dispose();
            FunctionKeysWorkflow = null;
            QrCodeHelperInst.Dispose();
            QrCodeHelperInst = null;
            HapticFacade?.Dispose();
            HapticFacade = null;

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Depends on RtspServerInst, which is only set once OnPostCpuStart has run.
        /// </summary>
        protected void MuteRtspAudio(bool mute)
        {
            if (mute)
            {
                RtspServerInst.DisableAudio();
            }
            else
            {
                RtspServerInst.EnableAudio();
            }
        }

        protected bool IsAutoShutdownSupported()
        {
            // The product manager returns a nullable result; null, meaning unknown, is treated the
            // same as unsupported.
            return m_ProductManager.IsFeatureSupported("autoshutdown") ?? false;
        }

        /// <summary>
        /// Builds and fires one snapshot event on the given topic. The GPS keys are always present:
        /// without a position they hold zero and the Unknown status, and with a position each key
        /// is overwritten from it. The image bytes are added only when a stream is given.
        /// </summary>
        protected static void SendSnapshotEvent(MemoryStream ms, IGpsPosition gpsPosition, string topic, string token)
        {
            EventManagerArgs evArgs = new EventManagerArgs(DateTime.UtcNow, "bcservice");

            if (ms != null)
            {
                ms.Position = 0;
                evArgs["data"] = ms.ToArray();
            }

            evArgs.TopicName = topic;
            evArgs["token"] = token;

            evArgs["gps.ticks"] = 0;
            evArgs["gps.status"] = GpsStatus.Unknown.ToString();
            evArgs["gps.acc"] = 0;
            evArgs["gps.speed"] = 0;
            evArgs["gps.latitude"] = 0;
            evArgs["gps.longitude"] = 0;
            evArgs["gps.heading"] = 0;
            evArgs["gps.accuracy"] = 0;

            if (gpsPosition != null)
            {
                evArgs["gps.ticks"] = gpsPosition.Timestamp.Ticks;
                evArgs["gps.status"] = gpsPosition.Status.ToString();
                evArgs["gps.acc"] = gpsPosition.Acceleration;
                evArgs["gps.speed"] = gpsPosition.Speed;
                evArgs["gps.latitude"] = gpsPosition.Latitude;
                evArgs["gps.longitude"] = gpsPosition.Longitude;
                evArgs["gps.heading"] = gpsPosition.Heading;
                evArgs["gps.accuracy"] = gpsPosition.Accuracy;
            }

            EventManager.GetInstance().Fire("bcservice", topic, evArgs);
        }

        /// <summary>
        /// True until the access control service reports that security is initialized. It gates
        /// whether a QR code may set the admin password.
        /// </summary>
        protected static bool InitialSetupNeeded => !AccessControlService.IsSecurityInitialized;

        /// <summary>
        /// A request that arrives while a burst is running is logged and dropped, not queued. For
        /// example, two calls in quick succession give one burst, and its events use the first
        /// call's token and topic.
        /// </summary>
        protected void StartBurstMode(string token, string topic)
        {
            lock (m_LockBurstMode)
            {
                if (!BurstModeCurrentlyRunning)
                {
                    BurstModeCurrentlyRunning = true;

                    var threadManager = ThreadManager.GetInstance();
                    threadManager.GetPoolThread(threadManager.SystemThreadPoolId,
                        "BodyCamServiceHandleSnapshotBurstMode", () => { HandleSnapshotBurstMode(token, topic); }, true, null);
                }
                else
                {
                    m_Logger.Log(TraceModule.Services, TraceLevel.Verbose, "Snapshot Burst recording already running, skipping new request");
                }
            }
        }

        /// <summary>
        /// Runs on a system pool thread. It reads GPS before and after the blocking burst call,
        /// then fires the newest snapshot with the earlier position and the oldest snapshot with
        /// the later position, in that order.
        /// </summary>
        private void HandleSnapshotBurstMode(string token, string topic)
        {
            try
            {
                var gpsManager = GpsManager.GetInstance();

                var msNewest = new MemoryStream();
                var msOldest = new MemoryStream();

                var beforeGpsPosition = gpsManager.GpsPosition;

                IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Verbose, "Snapshot Burst recording STARTED");
                // Blocks until the recorder has filled both streams for the first video input.
                SnapshotRecorder.BurstModeSnapshotBlock("videoinput_1:0", msNewest, msOldest, MediaProvider);

                var afterGpsPosition = gpsManager.GpsPosition;

                // Both streams were just written by the recorder, so they are rewound before being
                // handed on.
                msNewest.Position = 0;
                msOldest.Position = 0;
                SendSnapshotEvent(msNewest, beforeGpsPosition, topic, token);
                SendSnapshotEvent(msOldest, afterGpsPosition, topic, token);
                IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Verbose, "Snapshot Burst recording ENDED");
            }
            finally
            {
                lock (m_LockBurstMode)
                {
                    // The flag is cleared even if the burst call throws, so a later burst can start.
                    BurstModeCurrentlyRunning = false;
                }
            }
        }

        /// <summary>
        /// True only for the three initial, network and wearer-id QR types listed. Any other type
        /// returns false.
        /// </summary>
        protected static bool IsQrCodeConfigAltetix(IQrCodeConfiguration config) =>
            config.QrCodeType == QrCodeType.AltetixInitialConfig ||
            config.QrCodeType == QrCodeType.AltetixNetworkConfig ||
            config.QrCodeType == QrCodeType.AltetixWearerIdConfig;

        /// <summary>
        /// Applies the configuration in fixed stages: language, Wi-Fi, cloud flags, local settings,
        /// admin password, APN, then save. Each stage runs only while valid is still true. A stage
        /// that fails or throws stops all later stages but does not undo the earlier ones, which is
        /// why the failure log says the configuration may be partially applied.
        /// </summary>
        protected void ApplyAltetixQrCodeConfiguration(AltetixQrCodeConfiguration config)
        {
            var valid = true;
            ApplyQRCodeInProgress = true;

            var omniCloudService = m_ServiceManager.GetService("OmniCloudService");
            var talraNexService = m_ServiceManager.GetService("TalraNexService");
            // One list is shared by every stage and only grows. Properties added in the Wi-Fi
            // stage are passed again to each later SetProperties call that receives this list.
            var propertiesToSetInOneOp = new List<PropertyDescription>();

            if (valid && config.Language != null)
            {
                try
                {
                    DefaultWearerLanguage = config.Language;
                }
                catch
                {
                    valid = false;
                }
            }

            // Entered when either the SSID or the passkey is present. In both cases the interface
            // is also enabled and its authentication is forced to WPA2 personal AES, so a
            // passkey-only code still turns Wi-Fi on.
            if (valid && (config.WifiSsid != null || config.WifiPasskey != null))
            {
                try
                {
                    if (config.WifiSsid != null)
                    {
                        var ssid = new PropertyDescription("SSID", "system.networkinterface_1.ssid",
                            AttributeStatus.Supported) { Value = config.WifiSsid };
                        propertiesToSetInOneOp.Add(ssid);
                    }
                    if (config.WifiPasskey != null)
                    {
                        var wifiPassword = new PropertyDescription("PassKey", "system.networkinterface_1.passkey",
                            AttributeStatus.Supported) { Value = config.WifiPasskey };
                        propertiesToSetInOneOp.Add(wifiPassword);
                    }
                    var wifiEnabled = new PropertyDescription("Enabled",
                        "system.networkinterface_1.enabled", AttributeStatus.Supported) { Value = true };
                    propertiesToSetInOneOp.Add(wifiEnabled);
                    m_Logger.Log(TraceModule.Communication, TraceLevel.Debug, "BodyCamService: Enabling WiFi upon successful network QR code scan.");

                    var wifiAuth = new PropertyDescription("Authentication",
                        "system.networkinterface_1.authentication", AttributeStatus.Supported)
                    { Value = IonNetInterface.GetAuthenticationModeString(IonNetInterface.AuthenticationMode.WPA2Personal_AES) };
                    propertiesToSetInOneOp.Add(wifiAuth);
                    m_Logger.Log(TraceModule.Communication, TraceLevel.Debug, "BodyCamService: Forcing WiFi Auth Mode to WPA2Personal_AES upon successful network QR code scan.");

                    // All Wi-Fi properties go in a single call. Each description's Status is
                    // filled in by the callee and checked next.
                    SystemService.SetProperties(propertiesToSetInOneOp);

                    // A RebootRequired status counts as success. Any other status on any entry,
                    // such as an unsupported property, fails the stage.
                    valid &= propertiesToSetInOneOp.All(prop =>
                        prop.Status == AttributeStatus.Ok || prop.Status == AttributeStatus.RebootRequired);
                }
                catch
                {
                    valid = false;
                }
            }

            // Runs only when the QR code names a provider. Each present cloud service receives an
            // Enabled flag that is true only if that service is the chosen provider, so picking
            // one disables the other. For example, choosing the second provider sets
            // omnicloud.enabled to false and talranex.enabled to true.
            if (valid && config.CloudProvider.HasValue)
            {
                try
                {
                    if (omniCloudService != null)
                    {
                        var propOmniCloudEnabled = new PropertyDescription("Enabled", "omnicloud.enabled",
                            AttributeStatus.Supported)
                        { Value = config.CloudProvider.GetValueOrDefault() == QrCodeCloudProviders.OmniCloud };
                        propertiesToSetInOneOp.Add(propOmniCloudEnabled);

                        // When Wi-Fi properties were added earlier, they are in this list too.
                        // Only the omnicloud flag's own status decides validity here.
                        omniCloudService.SetProperties(propertiesToSetInOneOp);
                        valid &= (propOmniCloudEnabled.Status == AttributeStatus.Ok || propOmniCloudEnabled.Status == AttributeStatus.RebootRequired);
                    }

                    if (talraNexService != null)
                    {
                        var propTalraNexEnabled = new PropertyDescription("Enabled", "talranex.enabled",
                            AttributeStatus.Supported)
                        { Value = config.CloudProvider.GetValueOrDefault() == QrCodeCloudProviders.TalraNex };
                        // When both cloud services exist, this list already holds the Wi-Fi
                        // properties and the omnicloud flag, and all of them are passed to the
                        // talranex service.
                        propertiesToSetInOneOp.Add(propTalraNexEnabled);

                        talraNexService.SetProperties(propertiesToSetInOneOp);
                        // Only this service's flag status affects validity. The statuses of the
                        // other entries in the list are not checked after this call.
                        valid &= (propTalraNexEnabled.Status == AttributeStatus.Ok || propTalraNexEnabled.Status == AttributeStatus.RebootRequired);
                    }
                }
                catch
                {
                    valid = false;
                }
            }

            // Non-networking properties
            if (valid)
            {
                try
                {
                    // Silent mode is applied only when the device supports it. A value for an
                    // unsupported device is ignored without failing the stage.
                    if (IsSilentModeSupported && config.SilentMode.HasValue)
                    {
                        Silent = config.SilentMode.GetValueOrDefault();
                    }

                    if (config.WearerIdRequired.HasValue)
                    {
                        WearerIdRequired = config.WearerIdRequired.GetValueOrDefault();
                    }

                    if (config.WearerIdResetWhenCharging.HasValue)
                    {
                        WearerIdResetWhenCharging = config.WearerIdResetWhenCharging.GetValueOrDefault();
                    }

                    if (config.WearerId != null)
                    {
                        CurrentWearerId = config.WearerId;
                    }

                    // An empty or missing wearer language falls back to DefaultWearerLanguage.
                    // That value is the Language from this same configuration when one was given;
                    // otherwise it is whatever was stored before.
                    if (string.IsNullOrEmpty(config.WearerLanguage))
                    {
                        CurrentWearerLanguage = DefaultWearerLanguage;
                    }
                    else
                    {
                        CurrentWearerLanguage = config.WearerLanguage;
                    }

                    // The accumulated list, including any Wi-Fi and cloud entries, is passed to
                    // this service's own SetProperties. Every entry's status must then be Ok or
                    // RebootRequired for the stage to pass.
                    SetProperties(propertiesToSetInOneOp);

                    valid &= propertiesToSetInOneOp.All(prop =>
                        prop.Status == AttributeStatus.Ok || prop.Status == AttributeStatus.RebootRequired);
                }
                catch
                {
                    valid = false;
                }
            }

            // Handle admin as a separate service since it doesn't define its properties
            if (valid && config.AdminPassword != null)
            {
                try
                {
                    var accessControlService = m_ServiceManager.GetService("AccessControlService") as IAccessControlService;
                    // Once security is initialized, a QR admin password is rejected and fails the
                    // whole configuration. The stage also fails when the access control service
                    // cannot be resolved.
                    if (!InitialSetupNeeded)
                    {
                        m_Logger.Log(TraceModule.Services, TraceLevel.Warning,
                            "BodyCamService: Admin password from QR code is only accepted during initial setup.");
                        valid = false;
                    }
                    else if (accessControlService != null)
                    {
                        var passwordChangeSet = new List<IAccessControlPasswordChangeInfo>
                        {
                            new PasswordChangeInfo
                            {
                                // The change targets the main admin user. It is flagged as having
                                // no valid old password, and the OS admin account is left
                                // unchanged.
                                UserName = AccessControlService.GetMainAdminUser(),
                                OldPassword = "admin",
                                NewPassword = config.AdminPassword,
                                ValidOldPassword = false,
                                ChangeOsAdmin = false,
                            }
                        };

                        // ChangePassword's boolean result decides whether the configuration is
                        // still valid.
                        valid &= accessControlService.ChangePassword(passwordChangeSet);
                    }
                    else
                    {
                        valid = false;
                    }
                }
                catch
                {
                    valid = false;
                }
            }

            // Handle APN as a separate service since it doesn't define its properties
            if (valid && config.AddApn != null)
            {
                try
                {
                    // The APN entries are read by position: index 0 is the name and index 1 is the
                    // APN. Index 4 gives the username only when the array has more than four
                    // entries, and index 5 gives the password only when it has more than five. For
                    // example, a five-entry array sets the username but not the password. An array
                    // shorter than two entries throws, and the catch turns that into a failed
                    // stage.
                    string module = config.AddApnModule;
                    AddApnInfo apnInfo = new AddApnInfo
                    {
                        Name = config.AddApn[0],
                        Apn = config.AddApn[1],
                    };

                    if (config.AddApn.Length > 4)
                    {
                        apnInfo.Username = config.AddApn[4];
                    }

                    if (config.AddApn.Length > 5)
                    {
                        apnInfo.Password = config.AddApn[5];
                    }

                    SystemService.AddApn(module, apnInfo);
                }
                catch (Exception)
                {
                    valid = false;
                }
            }

            // Saving happens only after every earlier stage succeeded. The cloud services are
            // saved only if they were found, and a failure in any save marks the configuration
            // SaveParamsFailed.
            if (valid)
            {
                try
                {
                    // Save all properties
                    SystemService.SaveProperties(null);
                    omniCloudService?.SaveProperties(null);
                    talraNexService?.SaveProperties(null);
                    SaveProperties(null);
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                    valid = false;
                }
            }

            if (valid)
            {
                // Builds a log summary of every field that was present. The admin password and
                // Wi-Fi passkey are masked with asterisks rather than logged.
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("QR code configuration applied:");
                if (config.AdminPassword != null) { sb.AppendLine("Admin Password: ********"); }
                if (config.Language != null) { sb.AppendLine($"Language: {config.Language}"); }
                if (config.WifiSsid != null) { sb.AppendLine($"Wifi SSID: {config.WifiSsid}"); }
                if (config.WifiPasskey != null) { sb.AppendLine("Wifi Password: ********"); }
                if (config.CloudProvider != null) { sb.AppendLine($"Cloud Provider: {config.CloudProvider}"); }
                if (config.SilentMode != null) { sb.AppendLine($"Silent Mode: {config.SilentMode}"); }
                if (config.WearerIdRequired != null) { sb.AppendLine($"Wearer ID Required: {config.WearerIdRequired}"); }
                if (config.WearerIdResetWhenCharging != null) { sb.AppendLine($"Wearer ID Reset When Charging: {config.WearerIdResetWhenCharging}"); }
                if (config.WearerId != null) { sb.AppendLine($"Current Wearer ID: {config.WearerId}"); }
                if (config.WearerLanguage != null) { sb.AppendLine($"Current Wearer Language: {config.WearerLanguage}"); }
                m_Logger.Log(TraceModule.Services, TraceLevel.Info, sb.ToString());
            }
            else
            {
                // Any failure in any stage, not only a save failure, leaves the configuration with
                // the SaveParamsFailed error code.
                config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                m_Logger.Log(TraceModule.Services, TraceLevel.Info,
                    "QR code configuration was invalid, may be partially applied.");
            }

            ApplyQRCodeInProgress = false;
        }

        /// <summary>
        /// Plain data carrier passed to the access control service for a single admin password
        /// change.
        /// </summary>
        private sealed class PasswordChangeInfo : IAccessControlPasswordChangeInfo
        {
            public string UserName { get; set; }
            public string NewPassword { get; set; }
            public string OldPassword { get; set; }
            public bool ValidOldPassword { get; set; }
            public bool ChangeOsAdmin { get; set; }
        }
    }
}
