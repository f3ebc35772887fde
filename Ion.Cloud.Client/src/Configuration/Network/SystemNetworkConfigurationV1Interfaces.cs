/*
 * Lists the device's network interfaces by kind (Ethernet, Wi-Fi and cellular), one entry per
 * interface. A null list is omitted from JSON; an empty one is written as [].
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Interfaces
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<SystemNetworkConfigurationV1Ethernet> Ethernet { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<SystemNetworkConfigurationV1Wifi> Wifi { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<SystemNetworkConfigurationV1Cellular> Cellular { get; set; }
    }
}
