/*
 * One Wi-Fi interface entry in the interface list. It carries the same identity, state, DHCP,
 * gateway and IPv4/IPv6 members as the wired entry, plus a list of networks, each pairing an SSID
 * with a password. Members are ConfigurationParam leaves or nested blocks, and any member that is
 * null is left out of JSON.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Wifi
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Id { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Name { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam MacAddress { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Enabled { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Connected { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Dhcp { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam DefaultGateway { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Ipv4 Ipv4 { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemNetworkConfigurationV1Ipv6 Ipv6 { get; set; }
        /// <summary>
        /// One entry per network; null omits the list from JSON, while an empty list is written as
        /// [].
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<SystemNetworkConfigurationV1WifiNetwork> Networks { get; set; }
   }
}
