namespace Ion.Services.Core.Common
{
	/// <summary>
	/// Contains shortcut strings for referencing system services without transcribing the service
	/// GUIDs. These are safe as constants since they will never be altered in any built system,
	/// except for multi-tenancy scenarios.
	/// </summary>
	public sealed class SystemServiceCategories
	{
		// Constructors
		public SystemServiceCategories() { }
        
		/// <summary>
		/// Category for the database service.
		/// </summary>
		public const string DatabaseServiceCategory = "2AB4F42B-ADC0-4fae-BAE1-BCF4401337F1";
        
		/// <summary>
		/// Category for the workflow service.
		/// </summary>
		public const string WorkflowServiceCategory = "22B3803F-7316-4f32-9130-7A581D485EF7";
        
		/// <summary>
		/// Category for the event recorder service.
		/// </summary>
		public const string EventRecorderServiceCategory = "FE22AD27-96C2-4E0d-90B2-C2CEAE645C7D";
        
		/// <summary>
		/// Category for the access control service.
		/// </summary>
		public const string AccessControlServiceCategory = "C25D585D-0073-4CA5-9D84-0FD076C74253";

		/// <summary>
		/// Category for the logging service.
		/// </summary>
		public const string LoggingServiceCategory = "0A2BBF92-9421-45c3-A5E3-9F7A73C8E66E";

		/// <summary>
		/// Category for the alarm manager service.
		/// </summary>
		public const string AlarmManagerServiceCategory = "03E645C4-60A3-408A-8EE0-5A6933CBCEB9";

		/// <summary>
		/// Category for the configuration manager service.
		/// </summary>
		public const string ConfigurationManagerServiceCategory = "B780F36D-7330-40CF-AD9E-4E0A24A2003A";

		/// <summary>
		/// Category for the diagnostics service.
		/// </summary>
		public const string DiagnosticsServiceCategory = "3BD2B464-F299-4E49-9909-F50D0A2F6702";

		/// <summary>
		/// Category for the system service.
		/// </summary>
		public const string SystemServiceCategory = "D247642A-6FF8-497f-B61D-32A5495EEBC4";

		/// <summary>
		/// Category for the directory service.
		/// </summary>
		public const string DirectoryServiceCategory = "FD2A48B2-8876-4419-B5F2-DC002026F1F2";

		/// <summary>
		/// Category for the simulator engine service.
		/// </summary>
		public const string SimulatorEngineServiceCategory = "B57187C4-3F6B-49FA-B9B1-7CF48F18B17F";

		/// <summary>
		/// Category for the metadata recorder service.
		/// </summary>
		public const string MetadataRecorderServiceCategory = "784E0669-6C59-4FD4-B6BC-0B8BDB894A02";

        /// <summary>
        /// Category for the metadata recorder session loader service.
        /// </summary>
        public const string MetadataRecorderSessionManagerServiceCategory = "12C7EA86-8128-4A6A-8688-472407A0B4C1";

        /// <summary>
        /// Category for the metadata service.
        /// </summary>
        public const string MetadataServiceCategory = "9007C46D-83B1-4AD5-9D5F-7AB6D020C5BF";

        /// <summary>
        /// Category for the BodyCamService service.
        /// </summary>
        public const string BodyCamServiceCategory = "8CA45392-D3E3-4A90-BC36-EB9E8300F9BC";

        /// <summary>
        /// Category for the DockingStationTestingService service.
        /// </summary>
        public const string DockingStationTestingServiceCategory = "614277C7-F126-4CB9-98DF-12A9A3C433D9";

        /// <summary>
        /// Category for the connection manager service
        /// </summary>
        public const string ConnectionManagerServiceCategory = "60FFE377-912C-4690-B061-4A330EDCE40F";

        /// <summary>  
        /// Category for the temperature manager service  
        /// </summary>  
        public const string TemperatureManagerServiceCategory = "9d9ca6f6-e421-48ee-96f4-8785d1340881";

    }
}
