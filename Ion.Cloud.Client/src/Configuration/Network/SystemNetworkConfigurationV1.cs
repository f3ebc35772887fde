/*
 * Describes the network settings of a device under the system.network.v1 category and implements
 * IConfiguration. Settings are grouped by service (HTTP, RTSP, ONVIF, access point) and by
 * interface, with each leaf a ConfigurationParam. Any group left null is omitted when written with
 * System.Text.Json, so a partial object serializes only what was set.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1
        : IConfiguration
    {
        /// <summary>
        /// Fixed per class and ignored by JSON in both directions, so it never appears in the
        /// payload.
        /// </summary>
        [JsonIgnore]
        public string CategoryId => ConfigurationParamCategories.SystemNetworkV1;
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Hostname { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Http Http { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Rtsp Rtsp { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Onvif Onvif { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1AccessPointMode AccessPointMode { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Interfaces Interfaces { get; set; }
        /// <summary>
        /// JsonInclude lets System.Text.Json fill this list through the internal setter when
        /// reading; code outside the assembly can read the list but not replace it.
        /// </summary>
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<ConfigurationParam> Custom { get; internal set; }
        /// <summary>
        /// Yields "( system.network.v1 )".
        /// </summary>
        public override string ToString()
        {
            return "( " + CategoryId + " )";
        }
    }
}
