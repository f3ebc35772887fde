/*
 * Holds the single ONVIF setting of the network category, whether discovery is enabled, omitted
 * from JSON when null.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Onvif
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam DiscoveryEnabled { get; set; }
    }
}
