/*
 * Holds the access point mode settings; the strings default to empty and the switch to false.
 */
namespace VelmeRio.Config
{
    public class ConnectionManagerConfig
    {
        public bool   AccessPointModeEnabled { get; set; }
        public string AccessPointModeSsid    { get; set; } = string.Empty;
        public string AccessPointModePasskey { get; set; } = string.Empty;
    }
}
