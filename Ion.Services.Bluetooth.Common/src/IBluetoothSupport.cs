namespace Ion.Services.Bluetooth.Common
{
    public enum DeviceStatus
    {
        Na = -1,
        Disconnected = 0,
        Connected = 1,
        Reconnected = 2,
        ReconnectionError = 3,
        /// <summary>
        /// Ready is stronger than Connected, since notification registration has also completed.
        /// </summary>
        Ready = 4,            // Paired and connected with notification registration complete
    }

    public enum BluetoothAdapterState
    {
        Na = -1,
        AdapterStateOFF = 0,     // Local adapter is off
        AdapterStateON = 1,      // Local adapter is on
        AdapterStateTurningON = 2,      // Local adapter is turning on
        /// <summary>
        /// Values skip 3, so a cast from a raw integer may produce an unnamed state.
        /// </summary>
        AdapterStateTurningOFF = 4,     // Local adapter is turning off
    }
}
