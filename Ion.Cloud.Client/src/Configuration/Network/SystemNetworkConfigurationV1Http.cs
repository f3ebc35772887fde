/*
 * HTTP and HTTPS settings of the network category: a separate on/off flag and port for each
 * protocol, held as ConfigurationParam values and left out of JSON when null.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Http
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam HttpEnabled { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam HttpsEnabled { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam HttpPort { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam HttpsPort { get; set; }
    }
}
