namespace Ion.Services.Devices
{
    /// <summary>
    /// the unique string identifier for this service category types
    /// Used to denote what service category istype
    /// </summary>
    public sealed class DeviceServiceCategories
    {
        /// <summary>
        /// Each identifier is a fixed GUID string, one per manager category, and each must stay
        /// distinct.
        /// </summary>
        public const string DeviceManagerServiceCategory = "14172748-DF67-4c76-A8A3-68F6289D33CF";
        public const string VirtualDeviceManagerServiceCategory = "D0A5CCE5-0962-4949-B6CE-874BF6E394DB";
    }
}
