/*
 * Holds the settings and live state of a cloud connection as plain properties, with string
 * constants naming the values ConnectionStatus is set to.
 */
namespace VelmeRio.Config
{
    /// <summary>
    /// String values for the cloud connection state; BranoZoConfig.ConnectionStatus holds one
    /// of these or an empty string.
    /// </summary>
    public static class BranoZoConnectionStatus
    {
        public const string Connecting     = "Connecting";
        public const string Connected      = "Connected";
        public const string Disconnected   = "Disconnected";
        public const string Retrying       = "Retrying";
        public const string Disabled       = "Disabled";
    }

    public class BranoZoConfig
    {
        public bool   Enabled                     { get; set; } = false;
        public bool   RegistrationComplete        { get; set; } = false;
        /// <summary>
        /// This starts empty rather than as one of the BranoZoConnectionStatus constants, so
        /// readers must treat an empty string as a state of its own.
        /// </summary>
        public string ConnectionStatus            { get; set; } = "";
        public string MacAddress                  { get; set; } = string.Empty;
        public string Pin                         { get; set; } = "";
        public string SimIccid                    { get; set; } = "";
        public string CloudConnectionInterface    { get; set; } = "";
    }
}
