/*
 * Groups the fixed string names used by the Bluetooth services: service identifiers, XML
 * configuration file names, component names, category identifiers and the HTTP service name. Each
 * class holds only compile-time constants, so every value is copied into the code that uses it,
 * and changing one means rebuilding those callers.
 */
namespace Ion.Services.Bluetooth.Common
{

    //
    // Service Identifiers
    //
    public static class BluetoothServiceIdentifiers
    {
        public const string BluetoothServicesProviders = "BluetoothServicesProviders";
        public const string BluetoothService = "BluetoothService";
        public const string BleCentralService = "BleCentralService";
    }

    //
    // Configuration Files
    //

    public static class BluetoothServiceConfigurations
    {
        public const string BluetoothServiceConfigurationXml = "BluetoothServiceConfiguration.xml";
        public const string BleCentralServiceConfigurationXml = "BleCentralServiceConfiguration.xml";
        public const string BleDeviceConfigurationXml = "BleDeviceConfiguration.xml";
    }

    //
    // Service Components
    //
    public static class BluetoothComponentNames
    {
        /// <summary>
        /// Same text as HttpServiceIdentifiers.HttpBluetoothService, but the two constants are
        /// separate, so changing one leaves the other unchanged.
        /// </summary>
        public const string BluetoothService = "bluetooth";
        public const string BleCentralService = "blecentral";
        public const string BleDevicePrefix = "bledevice_";
        public const string BleServiceHolster = "holster";
        public const string BleServiceBattery = "battery";
    }

    //
    // Service Category Identifiers
    //
    public static class BluetoothServiceCategories
    {
        /// <summary>
        /// Category identifiers are GUID-formatted strings, not Guid values, so they are compared
        /// as text.
        /// </summary>
        public const string BluetoothServiceCategory = "BBD3AFAA-97E1-433B-BBF6-2267B9F8D492";
        public const string BleCentralServiceCategory = "E957C611-E916-4A47-98AC-2DD217282157";
    }

    //
    // HTTP
    //
    public static class HttpServiceIdentifiers
    {
        public const string HttpBluetoothService = "bluetooth";
    }
}
