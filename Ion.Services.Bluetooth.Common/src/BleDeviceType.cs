namespace Ion.Services.Bluetooth.Common
{

    //
    // Device Types
    //
    public static class BleDeviceType
    {
        /// <summary>
        /// These are matched as plain strings against the DeviceType values.
        /// </summary>
        public const string GENERIC = "generic";  // Generic device type
        public const string HOLSTER = "holster"; // Holster device type
    }
}
