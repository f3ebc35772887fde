namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Contains shortcut strings for referencing system services without transcribing the service
    /// GUIDs. These are safe as constants since they will never be altered in any built system,
    /// except for multi-tenancy scenarios.
    /// </summary>
    public sealed class SystemServiceIdentifiers
    {
        // Constructors
        public SystemServiceIdentifiers() { }
        
        /// <summary>
        /// Service identifier for the workflow service.
        /// </summary>
        public const string WorkflowService = "WorkflowService";
        
        /// <summary>
        /// Service identifier for the event recorder service.
        /// </summary>
        public const string EventRecorderService = "EventRecorderService";
        
        /// <summary>
        /// Service identifier for the access control service.
        /// </summary>
        public const string AccessControlService = "AccessControlService";

        /// <summary>
        /// Service identifier for the logging service.
        /// </summary>
        public const string LoggingService = "LoggingService";

        /// <summary>
        /// Service identifier for the alarm manager service.
        /// </summary>
        public const string AlarmManagerService = "AlarmManagerService";

        /// <summary>
        /// Service identifier for the configuration manager service.
        /// </summary>
        public const string ConfigurationManagerService = "ConfigurationManagerService";

        /// <summary>
        /// Service identifier for the diagnostics service.
        /// </summary>
        public const string DiagnosticsService = "DiagnosticsService";

        /// <summary>
        /// Service identifier for the system service.
        /// </summary>
        public const string SystemService = "SystemService";

        /// <summary>
        /// Service identifier for the directory service.
        /// </summary>
        public const string DirectoryService = "DirectoryService";

        /// <summary>
        /// Service identifier for the simulator engine service.
        /// </summary>
        public const string SimulatorEngineService = "SimulatorEngineService";

        /// <summary>
        /// Service identifier for the database service.
        /// </summary>
        public const string DatabaseService = "DatabaseService";

        /// <summary>
        /// Service identifier for the system services provider.
        /// </summary>
        public const string SystemServicesProvider = "SystemServicesProvider";

        /// <summary>
        /// Service identifier for the metadata recorder service.
        /// </summary>
        public const string MetadataRecorderService = "MetadataRecorderService";

        /// <summary>
        /// A distinct identifier from MetadataRecorderService; the two strings are separate keys
        /// and are not interchangeable.
        /// </summary>
        public const string MetadataRecorderService2 = "MetadataRecorderService2";

        /// <summary>
        /// Service identifier for the metadata service.
        /// </summary>
        public const string MetadataService = "MetadataService";

        /// <summary>
        /// Service identifier for the BodyCamService service.
        /// </summary>
        public const string BodyCamService = "BodyCamService";

        /// <summary>
        /// Service identifier for the BodyCam2025Service service.
        /// </summary>
        public const string BodyCam2025Service = "BodyCam2025Service";

        /// <summary>
        /// Service identifier for the DockingStationTestingService service.
        /// </summary>
        public const string DockingStationTestingService = "DockingStationTestingService";
        /// <summary>
        /// Service identifier for the ConnectionManagerService service.
        /// </summary>
        public const string ConnectionManagerService = "ConnectionManagerService";

        /// <summary>  
        /// Service identifier for the TemperatureManagerService service.  
        /// </summary>  
        public const string TemperatureManagerService = "TemperatureManagerService";

        /// <summary>  
        /// Service identifier for the EvraLix2Service service.  
        /// </summary>  
        public const string EvraLix2Service = "EvraLix2Service";

        /// <summary>  
        /// Service identifier for the AssetArchiverService service.  
        /// </summary>  
        public const string AssetArchiverService = "AssetArchiverService";

        /// <summary>
        /// This name has no matching identifier-style doc here, but a category for it exists in
        /// SystemServiceCategories.
        /// </summary>
        public const string MetadataRecorderSessionManagerService = "MetadataRecorderSessionManagerService";
    }
}
