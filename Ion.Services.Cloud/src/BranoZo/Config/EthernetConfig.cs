/*
 * Exposes one wired network interface as a cloud Ethernet model, built on NetworkInterfaceConfig,
 * which supplies the mappers, the id and the IPv4/IPv6 helpers. GetConfiguration calls
 * ValidateCache before reading any field. It then fills each property from its mapper and hands
 * the address blocks to GetIpV4 and GetIpV6. SetConfig goes the other way, adding a PropertyInfo
 * to the caller's list for each non-null field.
 */
using Ion.Cloud.Client.Configuration.Network;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class EthernetConfig : NetworkInterfaceConfig
    {
        public EthernetConfig(string name, string baseId) : base(name, baseId) { }

        public SystemNetworkConfigurationV1Ethernet GetConfiguration()
        {
            // Runs before every mapper read and address helper in this method.
            ValidateCache();
            return new SystemNetworkConfigurationV1Ethernet()
            {
                Id = m_Id,
                Name = m_Name.GetConfigurationParam(),
                MacAddress = m_MacAddress.GetConfigurationParam(),
                Enabled = m_Enabled.GetConfigurationParam(),
                Connected = m_Connected.GetConfigurationParam(),
                Dhcp = m_Dhcp.GetConfigurationParam(),
                DefaultGateway = m_DefaultGateway.GetConfigurationParam(),
                Ipv4 = GetIpV4(),
                Ipv6 = GetIpV6()
            };
        }

        /// <summary>
        /// Id is returned by GetConfiguration but has no set step here. A null ethernet model adds
        /// nothing.
        /// </summary>
        internal void SetConfig(SystemNetworkConfigurationV1Ethernet ethernet, System.Collections.Generic.List<PropertyInfo> propertiesInfo)
        {
            if (ethernet?.Name != null)
            {
                propertiesInfo.Add(m_Name.GenerateNewProperty(ethernet?.Name));
            }
            if (ethernet?.MacAddress != null)
            {
                propertiesInfo.Add(m_MacAddress.GenerateNewProperty(ethernet?.MacAddress));
            }
            if (ethernet?.Enabled != null)
            {
                propertiesInfo.Add(m_Enabled.GenerateNewProperty(ethernet?.Enabled));
            }
            if (ethernet?.Connected != null)
            {
                propertiesInfo.Add(m_Connected.GenerateNewProperty(ethernet?.Connected));
            }
            if (ethernet?.Dhcp != null)
            {
                propertiesInfo.Add(m_Dhcp.GenerateNewProperty(ethernet?.Dhcp));
            }
            if (ethernet?.DefaultGateway != null)
            {
                propertiesInfo.Add(m_DefaultGateway.GenerateNewProperty(ethernet?.DefaultGateway));
            }
            // The address blocks are passed, with the same list, to the base-class helpers.
            if (ethernet?.Ipv4 != null)
            {
                SetIpv4(ethernet.Ipv4, propertiesInfo);
            }
            if (ethernet?.Ipv6 != null)
            {
                SetIpv6(ethernet.Ipv6, propertiesInfo);
            }
        }
    }
}
