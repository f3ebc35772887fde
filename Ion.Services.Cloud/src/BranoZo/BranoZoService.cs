/*
 * Sets up the cloud service's state, its published properties and its lifecycle hooks. The static
 * constructor fixes the shared timeouts, the limits, the firmware semaphore and the library
 * logging, and the instance constructor registers the property names and builds the video server
 * pair. InitializeDatabase creates the default configuration and, on a full settings reset,
 * carries the endpoint override and the upload checkpoints over. Initialize then looks up the peer
 * services, wires up the video server and replays the recorded firmware events. The property
 * getters read m_Configuration, which InitializeDatabase retrieves, and setters that change
 * behaviour signal m_WaitHandle so the cloud thread wakes at once.
 */
using Azure.Storage.Blobs;
using Ion.Cloud.Client;
using CloudConnectionStatus = Ion.Cloud.Client.CloudConnectionStatus;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Commands.System.Configuration;
using Ion.Cloud.Client.Capabilities.Commands.System.Maintenance;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;
using Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi;
using Ion.Cloud.Client.Capabilities.Commands.System.Onvif;
using Ion.Cloud.Client.Capabilities.Commands.System.Security;
using Ion.Cloud.Client.Capabilities.Commands.System.Storage;
using Ion.Cloud.Client.Capabilities.Commands.ThirdParty;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkEthernetV1;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkWifiV1;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Positioning.Static;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Extensions;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.VideoServer;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.Cloud.Common;
using Ion.Services.Cloud.Data;
using Ion.Services.Cloud.BranoZo.Config;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Media.VideoInput;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Configuration = Ion.Framework.Service.Configuration;
using Task = System.Threading.Tasks.Task;

namespace Ion.Services.Cloud.BranoZo
{
    [DisplayName("BranoZo Service")]
    [Description("BranoZo Service")]
    [ServiceIdentifier("BranoZoService")]
    [ServiceCategory("0EEAA263-1D0C-46BF-8C56-4BF6B7E02214")]
    [ServiceVersion("1.0")]
    [HealthCheck("BranoZoService", "BranoZo", "internalservice", "Internal Services", HealthCheckState.disabled)]
    public partial class BranoZoService : BaseService, IBranoZo, IAssetUploaderDiagnostics
    {
        #region variables 
        /// <summary>
        /// Static so that the static property handlers in the other partial files can log without
        /// an instance; it is assigned once, in the static constructor.
        /// </summary>
        private static readonly Ion.Framework.Logging.ILogger ms_Logger;

        /// <summary>
        /// These static settings are assigned only in the static constructor, so every instance
        /// sees the same values.
        /// </summary>
        private static readonly string ms_PinFileName;
        private static readonly int ms_BranoZoThreadTimeout;
        private static readonly int ms_UpdateAvailableSSIDTimeout;
        private static readonly int ms_MaxConnectionAttempts;
        private static readonly int ms_MaxLogWarnAttempts;

        private static readonly SemaphoreSlim ms_FirmwareRequestLock;
        /// <summary>
        /// Guards the multi-key write in the RegistrationEndpointOverride setter. The getters read
        /// the configuration without taking it.
        /// </summary>
        private readonly object m_ConfigLock = new object();
        private bool m_IsStarted = false;

        /// <summary>
        /// Starts as Unknown; CurrentConnectionStatus reports the enum name of whatever value this
        /// holds.
        /// </summary>
        private CloudConnectionStatus m_ConnectionStatus = CloudConnectionStatus.Unknown;
        private string m_Pin = "12345678";
        IAccessControlService m_AccessControlService;
        /// <summary>
        /// These three come from process-wide singletons when the field is initialised, so they are
        /// available before Initialize runs.
        /// </summary>
        private readonly IGpsManager m_GpsManager = GpsManager.GetInstance();
        private readonly IHealthCheckManager m_HealthCheckManager = HealthCheckManager.GetInstance();
        private readonly IInternalSessionToken m_SessionTokenMgr = InternalSessionToken.GetInstance();
        /// <summary>
        /// ISystemService implementation 
        /// </summary>
        ISystemService m_SystemService;

        /// <summary>
        /// IVideoInputManager implementation 
        /// </summary>
        IVideoInputManager m_VideoInputManagerService;
        /// <summary>
        /// IRecorder implementation 
        /// </summary>
        IMediaRecorder m_RecorderService;
        /// <summary>
        /// Firmware version
        /// </summary>
        string m_FwVersion;
        /// <summary>
        /// This and the other service references are filled in by Initialize, so they stay null
        /// until it has run.
        /// </summary>
        IDisplayManager m_DisplayManager;
        private readonly Dictionary<string, int> m_ConnectionFailureCount = new Dictionary<string, int>();
        private Exception m_LastConnectionException;
        object m_IsConfigurationChangeSentLock = new object();
        /// <summary>
        /// -1 means no cloud thread is currently registered.
        /// </summary>
        private int m_ThreadId = -1;
        private readonly IThreadManager m_ThreadManager = ThreadManager.GetInstance();
        /// <summary>
        /// Starts signalled so the first wait returns at once. AutoReset means each Set wakes
        /// exactly one waiter once and then the handle closes again.
        /// </summary>
        private readonly EventWaitHandle m_WaitHandle = new EventWaitHandle(true, EventResetMode.AutoReset);

        /// <summary>
        /// Starts true so the configuration templates are handled on the first pass.
        /// </summary>
        private bool m_ConfigTemplatesChanged = true;
        private bool m_ThreadRunning;

        /// <summary>
        /// Created with the service, so RegisterExtensionAsync and UnregisterExtensionAsync can
        /// reach it before Initialize. UnregisterProperties removes every capability from this same
        /// device.
        /// </summary>
        private readonly BranoZoDevice m_BranoZoDevice = new BranoZoDevice();
        private TimeSpan m_EventTimeout = TimeSpan.FromSeconds(2d);
        private double m_PositionOffset = 0;
        /// <summary>
        /// Wraps m_VideoServer, which the constructor passes in, so both fields refer to the same
        /// server.
        /// </summary>
        private readonly BranoZoVideoServer m_BranoZoVideoServer;
        /// <summary>
        /// Initialize is called on it only when the video input manager service exists. The video
        /// sources report reads its VideoSources, and Shutdown stops its discovery.
        /// </summary>
        private readonly VideoServer m_VideoServer;
        /// <summary>
        /// Stays null unless the automatic upload feature is supported, so every use must allow for
        /// null, as Dispose does.
        /// </summary>
        private AutomaticAssetsUploader m_AutomaticAssetsUploader;
        private readonly ThirdPartyCloudFlareTunnel m_CloudFlareTunnel = new ThirdPartyCloudFlareTunnel();

        private readonly ThirdPartyEvidence m_ThirdPartyEvidence = new ThirdPartyEvidence();
        private readonly AutomaticRecordingSessionUploader m_AutomaticRecordingSessionUploader = new AutomaticRecordingSessionUploader();

        #region Capabilities

        /// <summary>
        /// Each capability pairs a desired-change handler with a reported-update handler.
        /// UnregisterProperties dereferences all fifteen without a null check, so they must all be
        /// assigned before it runs.
        /// </summary>
        SystemV1Capability m_SystemCapability;
        SystemBatteryV1Capability m_SystemBatteryCapability;
        SystemFirmwareV1Capability m_SystemFirmwareCapability;
        SystemHealthV1Capability m_SystemHealthCapability;
        SystemNetworkEthernetV1Capability m_SystemNetworkEthernetCapability;
        SystemNetworkWifiV1Capability m_SystemNetworkWifiCapability;
        SystemNetworkCellularV2Capability m_SystemNetworkCellularCapability;
        SystemPositioningV1Capability m_SystemPositioningCapability;
        SystemPositioningStaticV1Capability m_SystemPositioningStaticCapability;
        SystemResourcesV1Capability m_SystemResourcesCapability;
        SystemStorageV2Capability m_SystemStorageV2Capability;
        SystemTemperatureV1Capability m_SystemTemperatureCapability;
        DeviceConfigurationTemplatesV1Capability m_DeviceConfigTemplatesCapability;
        SystemMediaVideoSourcesV1Capability m_SystemMediaVideoSourcesCapability;
        SystemDisplayV1Capability m_SystemDisplayCapability;


        #endregion
        #region Commands
        /// <summary>
        /// Command objects are readonly and built with the service, so each one lives as long as
        /// the instance.
        /// </summary>
        readonly GetSystemInformationV1Command m_GetSysInfoCmd = new GetSystemInformationV1Command();
        readonly UpdateFirmwareV1Command m_UpdatefirmwareCmd = new UpdateFirmwareV1Command();
        readonly RebootV1Command m_RebootCmd = new RebootV1Command();
        readonly IdentifyV1Command m_IdentifyCmd = new IdentifyV1Command();
        readonly ResetToFactorySettingsV1Command m_ResetCmd = new ResetToFactorySettingsV1Command();
        readonly DiscoverCamerasV1Command m_DiscoverCamerasCmd = new DiscoverCamerasV1Command();
        readonly DiscoverCameraProfilesV2Command m_DiscoverCameraProfilesCmd = new DiscoverCameraProfilesV2Command();
        readonly AddOrUpdateVideoSourceV2Command m_AddOrUpdateVideoSourceCmd = new AddOrUpdateVideoSourceV2Command();
        readonly DeleteVideoSourceV1Command m_DeleteVideoSourceCmd = new DeleteVideoSourceV1Command();
        readonly GetVideoPreviewImageV1Command m_GetVideoPreviewImageCmd = new GetVideoPreviewImageV1Command();
        readonly GetAvailableNetworksV1Command m_GetAvailableNetworksCmd = new GetAvailableNetworksV1Command();
        readonly GetConfigurationV1Command m_GetConfigurationCmd = new GetConfigurationV1Command();
        readonly SetConfigurationV1Command m_SetConfigurationCmd = new SetConfigurationV1Command();
        readonly SetAdminPasswordV1Command m_SetAdminPasswordCmd = new SetAdminPasswordV1Command();
        readonly FormatStorageV1Command m_FormatStorageCmd = new FormatStorageV1Command();
        readonly StartTunnelV1Command m_StartTunnelCmd = new StartTunnelV1Command();

        #endregion
        SystemPositioningStaticConfigurationV1 m_PositioningStaticConfig;
        NetworkConfig m_NetworkConfig;
        SystemConfig m_SystemConfig;
        VideoSourcesConfig m_VideoSourcesConfig;
        bool m_IsConfigurationChangeSent;
        /// <summary>
        /// A single shared object that is changed in place, never replaced.
        /// UpdateFirmwareUpdateStatus edits it under m_FirmwareUpdateStatusLock, and the firmware
        /// report hands out this same reference.
        /// </summary>
        readonly SystemFirmwareV1FirmwareUpdate m_FirmwareUpdateStatus = new SystemFirmwareV1FirmwareUpdate();
        /// <summary>
        /// Also held by InitFwUpdateStatus for the whole replay, which works because
        /// UpdateFirmwareUpdateStatus takes it again on the same thread.
        /// </summary>
        object m_FirmwareUpdateStatusLock = new object();
        bool m_ReconnectionNeeded;
        List<string> m_TemplatesOrderList = new List<string>();
        /// <summary>
        /// Starts as a completed task, so code that waits on it before any firmware download does
        /// not hit a null.
        /// </summary>
        Task m_DownloadAndInstallFirmwareTask = Task.CompletedTask;
        /// <summary>
        /// Assigned only in InitializeDatabase and only when the automatic upload feature is
        /// supported, so it is null otherwise.
        /// </summary>
        AutomaticAssetUploaderConfiguration m_AssetUploaderConfiguration;
        private const string ASSET_AUTOMATIC_UPLOAD_FEATURE = "assets.automaticupload";
        private const string AUTOMATIC_ASSET_UPLOADER = "AutomaticAssetUploader";
        private const string ms_RegistrationEndpoint = "https://device-provisioning.example/api/v1/device-provisioning";
        private const string m_SensorSystem = "System";
        private const string m_SensorVideo = "Video";
        private const string m_SensorBattery = "Battery";
        private const string m_ResourceAvgCpu = "AvgCpu";
        private const string m_ResourceAvgGpu = "AvgGpu";
        private const string m_ResourceAvgMem = "AvgMem";
        #endregion

        #region construction
        /// <summary>
        /// Runs once per process, before the first instance or static member is used, so the
        /// firmware semaphore and the logger factory are shared by all instances.
        /// </summary>
        static BranoZoService()
        {
            ms_Logger = IonLogger.GetInstance();
            ms_PinFileName = "perceptpin";
            // 15000 ms wait timeout for the cloud thread.
            ms_BranoZoThreadTimeout = 15000; //15000 ms
            // 10000 ms timeout for refreshing the available SSIDs.
            ms_UpdateAvailableSSIDTimeout = 10000; //10000 ms
            ms_MaxConnectionAttempts = 5;
            ms_MaxLogWarnAttempts = 10;
            // A static count of 1/1 lets only one firmware request run at a time across all
            // instances.
            ms_FirmwareRequestLock = new SemaphoreSlim(initialCount: 1, maxCount: 1);

            // Routes Microsoft.Extensions.Logging output from the cloud client library into the
            // BranoZo trace module. This is done once per process.
            var loggerFactory = LoggerFactory.Create(builder =>
            {
                builder.AddIonLogger(TraceModule.BranoZo);
            });

            LoggerProvider.GetInstance().LoggerFactory = loggerFactory;
        }



        /// <summary>
        /// Constructor
        /// </summary>
        public BranoZoService() : base("branozo", boolIsPublished: true)
        {
            // Each string names a property of this class that the base service registers for
            // publication.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("RegistrationComplete");
            AddPropertyRegInfo("CurrentConnectionStatus");
            AddPropertyRegInfo("Pin");
            // The last delegate decides at run time whether this property is publicly visible.
            AddPropertyRegInfo("RegistrationEndpointOverride", null, null, new Func<bool>(RegistrationEndpointOverrideIsPublic));
            AddPropertyRegInfo("DeviceId");
            AddPropertyRegInfo("TenantId");
            AddPropertyRegInfo("OrganizationId");
            AddPropertyRegInfo("CloudConnectionType");
            AddPropertyRegInfo("CloudConnectionInterface");
            AddPropertyRegInfo("LastConnectionError");

            // Created here because both fields are readonly. The video server is initialised
            // later, in Initialize.
            m_VideoServer = new VideoServer();
            // Built here rather than in Initialize because the field is readonly. It shares the
            // VideoServer created on the line above.
            m_BranoZoVideoServer = new BranoZoVideoServer(m_VideoServer);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Starts empty. The private setter means only this class can change it, and the attribute
        /// marks it read-only to outside callers.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.lastconnectionerror",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string LastConnectionError { get; private set; } = string.Empty;


        /// <summary>
        /// Computed on each read from m_ConnectionStatus, so it always shows the current value with
        /// nothing cached.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.connectionstatus",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string CurrentConnectionStatus => m_ConnectionStatus.ToString();

        /// <summary>
        /// Read from the configuration on every call, so it returns empty right after the
        /// RegistrationEndpointOverride setter clears the identity fields.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.deviceid",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string DeviceId => Convert.ToString(m_Configuration["DeviceId"]);



        /// <summary>
        /// The only writable boolean here, and only administrators can write it. The setter wakes
        /// the cloud thread.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.enabled",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ServiceName = nameof(BranoZoService))]
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // Signals the worker so that enabling or disabling the service takes effect
                // without waiting for its timeout.
                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// Like DeviceId, this reads the stored value each time and is cleared when the endpoint
        /// override changes.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.organizationid",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string OrganizationId => Convert.ToString(m_Configuration["OrganizationId"]);


        /// <summary>
        /// Returns the current value of m_Pin and is published as read-only.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.pin",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string Pin => m_Pin;

        /// <summary>
        /// Derived on every read from seven configuration values, not stored. Clearing any one of
        /// them, as the endpoint setter does, turns it false.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.registrationcomplete",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public bool RegistrationComplete
        {
            get
            {
                // Convert.ToString turns a null value into an empty string, so a null entry fails
                // the emptiness checks below instead of throwing.
                string cloudDeviceId = Convert.ToString(m_Configuration["DeviceId"]);
                string cloudTenantId = Convert.ToString(m_Configuration["TenantId"]);
                string cloudOrganizationId = Convert.ToString(m_Configuration["OrganizationId"]);
                string cloudCertificateChain = Convert.ToString(m_Configuration["CertificateChain"]);
                string cloudProvisioningConnectionString = Convert.ToString(m_Configuration["ProvisioningConnectionString"]);
                string cloudProvisiningIdScope = Convert.ToString(m_Configuration["ProvisioningIdScope"]);
                string cloudProvisioningGlobalDeviceEndpoint = Convert.ToString(m_Configuration["ProvisioningGlobalDeviceEndpoint"]);

                // Registration counts as complete only when all seven values are non-empty. If any
                // one is missing or empty, the result is false.
                if (!string.IsNullOrEmpty(cloudDeviceId) &&
                    !string.IsNullOrEmpty(cloudTenantId) &&
                    !string.IsNullOrEmpty(cloudOrganizationId) &&
                    !string.IsNullOrEmpty(cloudCertificateChain) &&
                    !string.IsNullOrEmpty(cloudProvisioningConnectionString) &&
                    !string.IsNullOrEmpty(cloudProvisiningIdScope) &&
                    !string.IsNullOrEmpty(cloudProvisioningGlobalDeviceEndpoint))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Visible to the public only when RegistrationEndpointOverrideIsPublic returns true.
        /// Writes are capped at 2048 characters by the attribute.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.registrationendpointoverride",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        MaxSize = 2048,
        ServiceName = nameof(BranoZoService),
        PublicValueDynamic = nameof(RegistrationEndpointOverrideIsPublic))]
        public string RegistrationEndpointOverride
        {
            // The key "RegistrationsEndpointOveride" must stay spelled exactly like this.
            // InitializeDatabase reads and writes the same key when restoring it.
            get => Convert.ToString(m_Configuration["RegistrationsEndpointOveride"]);
            set
            {
                // Validation runs before the comparison, so a repeated value is still checked even
                // though it then changes nothing.
                AttributeValidation.Validate(this, ToString() + ".registrationendpointoverride", value);

                // Writing the same value again is skipped, so an unchanged save does not wipe an
                // existing registration.
                if (value != RegistrationEndpointOverride)
                {
                    // The endpoint override and the identity fields change together under the
                    // lock, so a reader never sees a new endpoint with the old device's
                    // registration.
                    lock (m_ConfigLock)
                    {
                        m_Configuration["RegistrationsEndpointOveride"] = value;
                        // Clearing these fields makes RegistrationComplete false, so the device
                        // must register again against the new endpoint.
                        m_Configuration["DeviceId"] = "";
                        m_Configuration["TenantId"] = "";
                        m_Configuration["OrganizationId"] = "";
                        m_Configuration["CertificateChain"] = "";
                        m_Configuration["ProvisioningConnectionString"] = "";
                        m_Configuration["ProvisioningIdScope"] = "";
                        m_Configuration["ProvisioningGlobalDeviceEndpoint"] = "";
                    }

                    // Set after the lock is released so the waiting thread reacts to the endpoint
                    // change at once rather than on its next timeout.
                    m_WaitHandle.Set();
                }
            }
        }

        /// <summary>
        /// Serves as the visibility test in two places: the delegate passed in the constructor and
        /// the PublicValueDynamic argument of the property attribute.
        /// </summary>
        public bool RegistrationEndpointOverrideIsPublic()
        {
            // The firmware version is read once and cached for every later call.
            m_FwVersion ??= BoardInfoWrapper.GetFirmwareVersion().ToString();
            // The override is shown publicly only in dev mode or when the firmware version starts
            // with this prefix.
            return ConfigurationSettings.GetInstance().IsDevMode || m_FwVersion.StartsWith("0.1.2.3");
        }
        /// <summary>
        /// Like the other identity getters, this returns an empty string once registration has been
        /// cleared.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.tenantid",
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Administrator,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string TenantId => Convert.ToString(m_Configuration["TenantId"]);

        /// <summary>
        /// Worked out on every read. When no active internet interface is found, the null result is
        /// reported as an empty string.
        /// </summary>
        [Property(
        ComponentAttributeName = "#.cloudconnectioninterface",
        ReadAccess = IonRole.User,
        HttpServiceName = "cloud",
        ReadOnly = true,
        ServiceName = nameof(BranoZoService))]
        public string CloudConnectionInterface => GetActiveInternetInterface()?.ToString() ?? "";

        #endregion

        /// <inheritdoc/>
        public override void Dispose()
        {
            // Null-conditional because the uploader is created only when the feature is supported.
            m_AutomaticAssetsUploader?.Dispose();
            // The uploader is disposed before the base so that the base teardown runs last.
            base.Dispose();
        }

        /// <summary>
        /// Returns true only when base initialisation succeeds and every step below completes. Any
        /// exception is logged and turned into false.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                // If base initialisation fails, nothing below is wired up and the method returns
                // false.
                if (base.Initialize())
                {
                    // Runs before m_SvcMgr is assigned on the lines below.
                    InitialisePin();

                    // The uploader exists only when the feature is supported, so it may be null
                    // elsewhere.
                    if(ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
                    {
                        m_AutomaticAssetsUploader = new AutomaticAssetsUploader();
                    }

                    // The property update handlers in the other partial files read system
                    // properties through this manager.
                    m_SvcMgr = ServiceManager.GetInstance();
                    // AccessControlService
                    m_AccessControlService = m_SvcMgr.GetService("AccessControlService") as IAccessControlService;

                    // SystemService
                    m_SystemService = (ISystemService)m_SvcMgr.GetService("SystemService");
                    // Unlike the "as" used for access control, these are direct casts: a service
                    // of another type throws, so Initialize logs the error and returns false. A
                    // null result stays null.
                    m_VideoInputManagerService = (IVideoInputManager)m_SvcMgr.GetService("VideoInputManagerService");
                    m_RecorderService = (IMediaRecorder)m_SvcMgr.GetService("RecorderService");
                    m_DisplayManager = (IDisplayManager)m_SvcMgr.GetService("DisplayManagerService");
                    // Hooked here after the services are resolved. The handler runs whenever the
                    // service manager raises the clean-user-data event.
                    m_SvcMgr.OnCleanUserData += BranoZoService_OnCleanUserData;

                    // The video server is wired up only when the video input manager service
                    // exists.
                    if (m_VideoInputManagerService != null)
                    {
                        m_VideoServer.Initialize(m_BranoZoVideoServer);
                    }

                    // Called last so the replayed firmware events update a status object that is
                    // ready to be reported.
                    InitFwUpdateStatus();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so the caller only sees false.
                m_Logger.Log(TraceModule.BranoZo, "Initialization error", ex);
            }

            return false;
        }

        /// <summary>
        /// Maps each event topic to its handler. All eight firmware topics share
        /// OnFirmwareUpdateEvent, the four video source topics share OnVideoSourceUpdate, and only
        /// System/BoardStarted registers a second, post-start delegate.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("System/IpChange", OnNetworkEvent),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", OnNetworkEvent),
                new EventSubscriberAttribute("System/NetworkConnectionStatusChanged", OnNetworkConnectionStatusChanged),
                new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate),
                new EventSubscriberAttribute("System/CleanStorage", OnStorageUpdate),
                new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnVideoSourceUpdate),
                new EventSubscriberAttribute("VideoInput/UnregisterVideoSource", OnVideoSourceUpdate),
                new EventSubscriberAttribute("Devices/StateChanged", OnVideoSourceUpdate),
                new EventSubscriberAttribute("Device/ConnectionStateChanged", OnVideoSourceUpdate),
                new EventSubscriberAttribute("System/DiscoveryStarted", OnDiscoveryStarted),
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChanged),
                new EventSubscriberAttribute("System/VideoArchiveSessionCompleted", OnVideoArchiveSessionCompleted),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated),

                new EventSubscriberAttribute("System/FirmwareAcquisitionStarted", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareAcquisitionProgress", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareAcquisitionCompleted", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareAcquisitionFailed", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareUpgradeStarted", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareUpgradeProgress", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareUpgradeCompleted", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/FirmwareUpgradeFailed", OnFirmwareUpdateEvent),
                new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance),
                new EventSubscriberAttribute("System/InstancesUpdated", OnInstanceUpdate),


            }.GetEnumerator();
        }

        /// <summary>
        /// Returns false and marks the service critical if any step throws. On a full settings
        /// reset it keeps only the endpoint override and, when the feature is supported, the four
        /// upload checkpoints.
        /// </summary>
        public override bool InitializeDatabase()
        {
            // The old configuration has to be read before CreateDatabase puts the defaults back,
            // or the values to keep would already be gone.
            Ion.Framework.Service.Configuration restoredConfig = null;

            //check for the reset default flag
            bool IsResetSettingsEnabled = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.AllSettings);
            try
            {
                if (IsResetSettingsEnabled)
                {
                    // The presence of pcenv.bin in the data directory is one of the two conditions
                    // that allow the old settings to be read.
                    var envConfigFilePath = Path.Combine(EnvironmentInfo.GetIonData0Directory().FullName, "pcenv.bin");
                    // Caches the firmware version in the same field that
                    // RegistrationEndpointOverrideIsPublic uses, so it is read from the board at
                    // most once.
                    m_FwVersion = m_FwVersion ?? BoardInfoWrapper.GetFirmwareVersion().ToString();
                    if(m_FwVersion.StartsWith("0.1.2.3") || File.Exists(envConfigFilePath))
                    {
                        // The previous settings are read only on a full settings reset, and only
                        // when the firmware version prefix matches or pcenv.bin exists in the data
                        // directory.
                        restoredConfig = Configuration.Retrieve("BranoZoService", GetType().Name, typeof(BranoZoConfiguration), true);
                    }
                }

                //Create defaults
                CreateDatabase(new[] { "BranoZoConfiguration.xml" }, new[] { "BranoZoConfiguration" }, Resources.ResourceManager);
                // Loads the freshly created defaults into m_Configuration, which every property
                // getter and setter of this class reads.
                m_Configuration = Configuration.Retrieve("BranoZoService", GetType().Name, typeof(BranoZoConfiguration), false);

                //Restore
                if (IsResetSettingsEnabled && restoredConfig != null)
                {
                    // Only the endpoint override survives a reset. The identity fields keep their
                    // defaults, so the device registers again.
                    m_Configuration["RegistrationsEndpointOveride"] = restoredConfig["RegistrationsEndpointOveride"];
                    // Persisted straight away, so the restored override survives even if a later
                    // step fails.
                    m_Configuration.Persist();
                }

                // Uses the same feature check as Initialize, so the uploader configuration is set
                // up under the same condition as the uploader itself.
                if(ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
                {
                    Ion.Framework.Service.Configuration oldUploadingStateConfig = null;

                    // The previous uploader state is read before CreateDatabase resets it, for the
                    // same reason as the main configuration.
                    if (IsResetSettingsEnabled)
                    {
                        oldUploadingStateConfig = Configuration.Retrieve(AUTOMATIC_ASSET_UPLOADER, AUTOMATIC_ASSET_UPLOADER, typeof(AutomaticAssetUploaderConfiguration), true);
                    }

                    m_Logger.Log(TraceModule.BranoZo, TraceLevel.Debug, $"Get Automatic Asset Uploader configuration...");
                    CreateDatabase(new[] { "AutomaticAssetUploaderConfiguration.xml" }, new[] { "AutomaticAssetUploaderConfiguration" }, Resources.ResourceManager);
                    // A direct cast, so a configuration object of another type throws and is
                    // handled by the catch below.
                    m_AssetUploaderConfiguration = (AutomaticAssetUploaderConfiguration)Configuration.Retrieve(AUTOMATIC_ASSET_UPLOADER, AUTOMATIC_ASSET_UPLOADER, typeof(AutomaticAssetUploaderConfiguration), false);

                    if (IsResetSettingsEnabled && oldUploadingStateConfig != null)
                    {
                        m_Logger.Log(TraceModule.BranoZo, TraceLevel.Info, $"Restoring Automatic Asset Uploader configuration...");
                        // The four upload checkpoints carry over a settings reset. No other
                        // uploader setting is restored.
                        m_AssetUploaderConfiguration[AutomaticAssetsUploader.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY] = oldUploadingStateConfig[AutomaticAssetsUploader.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY];
                        m_AssetUploaderConfiguration[AutomaticAssetsUploader.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY] = oldUploadingStateConfig[AutomaticAssetsUploader.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY];
                        m_AssetUploaderConfiguration[AutomaticAssetsUploader.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY] = oldUploadingStateConfig[AutomaticAssetsUploader.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY];
                        m_AssetUploaderConfiguration[AutomaticAssetsUploader.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY] = oldUploadingStateConfig[AutomaticAssetsUploader.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY];
                        // Saves the restored checkpoints, so uploads continue from where they
                        // stopped rather than starting over.
                        m_AssetUploaderConfiguration.Persist();
                    }
                }
            }
            catch
            {
                // Any failure here marks the service as unhealthy with a database error code, and
                // returns false instead of throwing.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                // Records the reason together with the critical state, so the health report can
                // show why the service failed.
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops the cloud thread before discovery, so the thread is not running while the video
        /// server shuts down discovery.
        /// </summary>
        public override void Shutdown()
        {
            // The cloud thread stops first, then discovery, and base shutdown comes last.
            StopBranoZoThread();
            // Uses a null-conditional call although the constructor always assigns the field.
            m_VideoServer?.StopDiscovery();

            base.Shutdown();
        }

        /// <summary>
        /// Accepts every state, so validation never blocks this service.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Passes straight through to the device. Awaiting here lets any exception from
        /// registration reach the caller.
        /// </summary>
        public async Task RegisterExtensionAsync(IExtensionProperty extension)
        {
            await m_BranoZoDevice.RegisterExtensionAsync(extension);
        }

        /// <summary>
        /// Passes straight through to the device, the same way registration does.
        /// </summary>
        public async Task UnregisterExtensionAsync(string extensionId)
        {
            await m_BranoZoDevice.UnregisterExtensionAsync(extensionId);
        }
    }
}
