namespace Ion.BranoZo.Protocol
{
    /// <summary>
    /// Names of the device configuration entries and properties the gateway device reads and writes.
    /// </summary>
    internal static class Properties
    {
        internal static class Device
        {
            public const string CloudDeviceId = "CloudDeviceId";
            public const string Host = "Host";
            public const string MacAddress = "MacAddress";
            public const string Model = "Model";
            public const string SerialNumber = "SerialNumber";
        }
    }
}
