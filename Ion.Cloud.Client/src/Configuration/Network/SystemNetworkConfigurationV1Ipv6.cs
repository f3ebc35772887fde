/*
 * IPv6 counterpart of the IPv4 block, shared by wired and Wi-Fi entries: address, subnet and a
 * list of DNS servers, one ConfigurationParam each, left out of JSON when null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Ipv6
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Ipv6Address { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Ipv6Subnet { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<ConfigurationParam> Dnsv6Servers { get; set; }
    }
}
