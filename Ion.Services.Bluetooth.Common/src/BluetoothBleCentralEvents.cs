/*
 * Holds the topic names for events raised by the BLE central service, each built from a shared
 * prefix and an event name.
 */
namespace Ion.Services.Bluetooth.Common
{
    public static class BluetoothBleCentralEvents
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of copying it in.
        /// </summary>
        public static readonly string BluetoothAdapterStateEvent = "BluetoothBleCentral/AdapterStateEvent";
        public static readonly string BluetoothBleScannerEvent = "BluetoothBleCentral/BleScannerEvent";
        public static readonly string BluetoothBlePairingEvent = "BluetoothBleCentral/PairingEvent";
        public static readonly string BluetoothDeviceStatusEvent = "BluetoothBleCentral/DeviceStatusEvent";

        //
        // Device Specific Events
        //
        public static readonly string BluetoothHolsterEvent = "BluetoothBleCentral/HolsterEvent";

    }
}
