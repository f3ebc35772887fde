namespace Ion.Services.Devices
{
	/// <summary>
	/// the unique string identifier for this service
    /// Used to denote what system groups using the service
	/// </summary>
    public sealed class DeviceServiceIdentifiers
	{
		/// <summary>
		/// Each value matches its constant's name. Device and virtual device each have a providers
		/// identifier and a manager identifier.
		/// </summary>
		public const string DeviceServicesProviders = "DeviceServicesProviders";
        public const string DeviceManagerService = "DeviceManagerService";
        public const string VirtualDeviceServicesProviders = "VirtualDeviceServicesProviders";
        public const string VirtualDeviceManagerService = "VirtualDeviceManagerService";
	}
}
