/*
 * Holds the RTSP port of the network category as a ConfigurationParam, omitted from JSON when
 * null.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Rtsp
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam RtspPort { get; set; }
    }
}
