/*
 * IPv4 addressing of one interface: address, subnet mask and a list of DNS servers, with one
 * ConfigurationParam per server. The address and mask fit ConfigurationParam's IPAddress
 * constructor and its AsIPAddress and AsSubnetMask readers.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Network
{
    public sealed class SystemNetworkConfigurationV1Ipv4
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Ipv4Address { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Ipv4Subnet { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<ConfigurationParam> Dnsv4Servers { get; set; }
    }
}
