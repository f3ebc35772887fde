/*
 * Maps one network interface's properties under "system.<name>" to cloud model paths under a given
 * base id. Name, MAC address and connected state are read through plain mappers. Enabled, DHCP and
 * the IPv4 settings go through CachedParamMapper. Protected helpers build and apply the IPv4
 * section, and ValidateCache drops cached addressing whenever DHCP reads as on.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Network;
using Ion.Services.Cloud.BranoZo.Config.Param;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Cloud.BranoZo.Config
{
	internal class NetworkInterfaceConfig
	{
		protected string m_CompName;

		/// <summary>
		/// Read-only parameter holding the component path, which also serves as the interface Id.
		/// </summary>
		protected ConfigurationParam m_Id;
		protected ParamMapper m_Name;
		protected ParamMapper m_MacAddress;
		protected CachedParamMapper m_Enabled;
		protected ParamMapper m_Connected;
		protected CachedParamMapper m_Dhcp;
		protected CachedParamMapper m_Ipv4Address;
		protected CachedParamMapper m_Ipv4Subnet;
		protected CachedParamMapper m_Ipv4Dns1;
		protected CachedParamMapper m_Ipv4Dns2;
		protected CachedParamMapper m_DefaultGateway;

		/// <summary>
		/// Example: name "networkinterface_0" with baseId "interfaces.ethernet[0]" maps
		/// "system.networkinterface_0.ipaddressv4" to "interfaces.ethernet[0].ipv4Address".
		/// </summary>
		public NetworkInterfaceConfig(string name, string baseId)
		{
			m_CompName = $"system.{name}";
			m_Id = new ConfigurationParam(m_CompName) { Readonly = true };
			m_Name = new ParamMapper($"{m_CompName}.name", $"{baseId}.name");
			m_MacAddress = new ParamMapper($"{m_CompName}.macaddress", $"{baseId}.macAddress");
			m_Enabled = new CachedParamMapper(new ParamMapper($"{m_CompName}.enabled", $"{baseId}.enabled"));
			m_Connected = new ParamMapper($"{m_CompName}.connected", $"{baseId}.connected");
			m_Dhcp = new CachedParamMapper(new ParamMapper($"{m_CompName}.dhcpv4enabled", $"{baseId}.dhcp"));
			m_Ipv4Address = new CachedParamMapper(new IpParamMapper($"{m_CompName}.ipaddressv4", $"{baseId}.ipv4Address", "ipv4Address"));
			m_Ipv4Subnet = new CachedParamMapper(new IpParamMapper($"{m_CompName}.subnetmaskv4", $"{baseId}.ipv4Subnet", "ipv4Subnet"));
			// The two DNS servers fill slots 0 and 1 of the dnsv4Servers list.
			m_Ipv4Dns1 = new CachedParamMapper(new IpParamMapper($"{m_CompName}.primarydnsv4", $"{baseId}.dnsv4Servers[0]", "ipv4Address"));
			m_Ipv4Dns2 = new CachedParamMapper(new IpParamMapper($"{m_CompName}.secondarydnsv4", $"{baseId}.dnsv4Servers[1]", "ipv4Address"));
			m_DefaultGateway = new CachedParamMapper(new IpParamMapper($"{m_CompName}.gatewayv4", $"{baseId}.defaultGateway", "ipv4Address"));
		}

		/// <summary>
		/// Only the cached mappers are cleared; name, MAC and connected are not cached here.
		/// </summary>
		public void ClearCache()
		{
			m_Enabled.ClearCache();
			m_Dhcp.ClearCache();
			m_Ipv4Address.ClearCache();
			m_Ipv4Subnet.ClearCache();
			m_Ipv4Dns1.ClearCache();
			m_Ipv4Dns2.ClearCache();
			m_DefaultGateway.ClearCache();
		}

		public string Id
		{
			get { return m_CompName; }
		}

		protected SystemNetworkConfigurationV1Ipv4 GetIpV4()
		{
			// Dnsv4Servers always has two entries, and either may be null.
			return new SystemNetworkConfigurationV1Ipv4
			{
				Ipv4Address = m_Ipv4Address.GetConfigurationParam(),
				Ipv4Subnet = m_Ipv4Subnet.GetConfigurationParam(),
				Dnsv4Servers = new List<ConfigurationParam> { m_Ipv4Dns1.GetConfigurationParam(), m_Ipv4Dns2.GetConfigurationParam() }
			};
		}

		protected SystemNetworkConfigurationV1Ipv6 GetIpV6()
		{
			// IPv6 is not reported; callers receive null.
			return null;
		}

		/// <summary>
		/// Only non-null fields add properties. From Dnsv4Servers only indexes 0 and 1 are used: a
		/// one-entry list sets just the primary server, and extra entries are ignored.
		/// </summary>
		protected void SetIpv4(SystemNetworkConfigurationV1Ipv4 ipv4, List<PropertyInfo> propertiesInfo)
		{
			if (ipv4?.Ipv4Address != null)
			{
				propertiesInfo.Add(m_Ipv4Address.GenerateNewProperty(ipv4?.Ipv4Address));
			}

			if (ipv4?.Ipv4Subnet != null)
			{
				propertiesInfo.Add(m_Ipv4Subnet.GenerateNewProperty(ipv4?.Ipv4Subnet));
			}

			if (ipv4?.Dnsv4Servers != null)
			{
				ConfigurationParam dns1 = ipv4?.Dnsv4Servers?.ElementAtOrDefault(0);
				if (dns1 != null)
				{
					propertiesInfo.Add(m_Ipv4Dns1.GenerateNewProperty(dns1));
				}

				ConfigurationParam dns2 = ipv4?.Dnsv4Servers?.ElementAtOrDefault(1);
				if (dns2 != null)
				{
					propertiesInfo.Add(m_Ipv4Dns2.GenerateNewProperty(dns2));
				}
			}
		}

		protected void SetIpv6(SystemNetworkConfigurationV1Ipv6 ipv6, List<PropertyInfo> propertiesInfo)
		{
		}

		protected void ValidateCache()
		{
			// When DHCP reads true, the static addressing caches are dropped so the next reads do
			// not return cached addresses.
			if (m_Dhcp.GetConfigurationParam()?.AsBool() ?? false)
			{
				m_Ipv4Address.ClearCache();
				m_Ipv4Subnet.ClearCache();
				m_Ipv4Dns1.ClearCache();
				m_Ipv4Dns2.ClearCache();
				m_DefaultGateway.ClearCache();
			}
		}
	}
}
