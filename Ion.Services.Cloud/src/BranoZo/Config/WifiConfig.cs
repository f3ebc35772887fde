/*
 * Maps the settings of one Wi-Fi interface between device components and the cloud network
 * configuration, adding an SSID and a password to the shared network interface mapping.
 * GetConfiguration reads every mapper into a new Wi-Fi object, while SetConfig only queues
 * PropertyInfo changes into the caller's list for later applying.
 */
using Ion.Cloud.Client.Configuration.Network;
using Ion.Framework.Service;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class WifiConfig : NetworkInterfaceConfig
    {
        private Param.ParamMapper m_Ssid;
        private Param.ParamMapper m_Password;

        public WifiConfig(string name, string baseId) : base(name, baseId)
        {
            // The component key comes from the base class's m_CompName and the cloud id from
            // baseId, so a baseId of wlan gives the cloud id wlan.ssid.
            m_Ssid = new Param.ParamMapper(
                string.Format(@"{0}.{1}", m_CompName, "ssid"),
                string.Format(@"{0}.ssid", baseId));

            // The component stores this value under passkey, while the cloud side names it
            // password.
            m_Password = new Param.ParamMapper(
                string.Format(@"{0}.{1}", m_CompName, "passkey"),
                string.Format(@"{0}.password", baseId));
        }

        /// <summary>
        /// Get all the properties of the configuration into a Network Configuraion object
        /// </summary>
        /// <returns>The Network Configuration object</returns>
        public SystemNetworkConfigurationV1Wifi GetConfiguration()
        {
            ValidateCache();

            return new SystemNetworkConfigurationV1Wifi
            {
                Id = m_Id,
                Name = m_Name.GetConfigurationParam(),
                MacAddress = m_MacAddress.GetConfigurationParam(),
                Enabled = m_Enabled.GetConfigurationParam(),
                Connected = m_Connected.GetConfigurationParam(),
                Dhcp = m_Dhcp.GetConfigurationParam(),
                DefaultGateway = m_DefaultGateway.GetConfigurationParam(),
                Ipv4 = GetIpV4(),
                Ipv6 = GetIpV6(),
                Networks = new List<SystemNetworkConfigurationV1WifiNetwork> {
                    new SystemNetworkConfigurationV1WifiNetwork
                    {
                        // Networks always holds exactly one entry, built from the single SSID and
                        // password pair kept by this class.
                        Ssid = m_Ssid.GetConfigurationParam(),
                        Password = m_Password.GetConfigurationParam()
                    }
                }
            };
        }

        /// <summary>
        /// Nothing is applied here; each non-null field adds one PropertyInfo to propertiesInfo, so
        /// fields left null keep their current values and a null wifi adds nothing.
        /// </summary>
        internal void SetConfig(SystemNetworkConfigurationV1Wifi wifi, List<PropertyInfo> propertiesInfo)
        {
            if (wifi?.Name != null)
            {
                propertiesInfo.Add(m_Name.GenerateNewProperty(wifi?.Name));
            }

            if (wifi?.MacAddress != null)
            {
                propertiesInfo.Add(m_MacAddress.GenerateNewProperty(wifi?.MacAddress));
            }

            if (wifi?.Enabled != null)
            {
                propertiesInfo.Add(m_Enabled.GenerateNewProperty(wifi?.Enabled));
            }

            if (wifi?.Connected != null)
            {
                propertiesInfo.Add(m_Connected.GenerateNewProperty(wifi?.Connected));
            }

            if (wifi?.Dhcp != null)
            {
                propertiesInfo.Add(m_Dhcp.GenerateNewProperty(wifi?.Dhcp));
            }

            if (wifi?.DefaultGateway != null)
            {
                propertiesInfo.Add(m_DefaultGateway.GenerateNewProperty(wifi?.DefaultGateway));
            }

            // The address blocks are handed to base-class helpers, which add their own entries to
            // the same list.
            if (wifi?.Ipv4 != null)
            {
                SetIpv4(wifi.Ipv4, propertiesInfo);
            }

            if (wifi?.Ipv6 != null)
            {
                SetIpv6(wifi.Ipv6, propertiesInfo);
            }

            //
            // Network parameters
            //
            var networkParameters = wifi?.Networks?.FirstOrDefault();

            // Only the first element of Networks is read, so any further networks are ignored, and
            // a null or empty list adds neither an SSID nor a password.
            if (networkParameters?.Ssid != null)
            {
                propertiesInfo.Add(m_Ssid.GenerateNewProperty(networkParameters?.Ssid));
            }

            if (networkParameters?.Password != null)
            {
                propertiesInfo.Add(m_Password.GenerateNewProperty(networkParameters?.Password));
            }
        }

    }
}
