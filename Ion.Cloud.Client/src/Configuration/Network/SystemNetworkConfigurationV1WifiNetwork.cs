/*
 * One Wi-Fi network in an interface's Networks list: its SSID and password as ConfigurationParam
 * values, omitted from JSON when null.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1WifiNetwork
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Ssid { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Password { get; set; }
    }
}
