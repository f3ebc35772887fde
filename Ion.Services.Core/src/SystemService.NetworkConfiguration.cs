#pragma warning disable 1634, 1570,1591
using System;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Service;
using System.Text;
using Ion.Framework.Helpers;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Ion.Framework.Android;
using Ion.Framework.Core;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using System.CodeDom;
using System.Runtime.InteropServices.WindowsRuntime;
using LiteDB;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Ion.Services.Media.Common;
using Exception = System.Exception;

namespace Ion.Services.Core
{
	public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration
	{
		#region INetworkConfiguration
		/// <summary>
		/// Gets or sets the Internet Protocol version 4 address.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ipaddressv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 15)]
		public string IPv4Address
		{
			get
			{
				// With no contextual interface for this call, every network property falls back to
				// the interface named "networkinterface_1".
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4Address;
				}
				else if ((AltetixCallContext.GetInstance()["tid"] != null))
				{
					var lep = ((string)AltetixCallContext.GetInstance()["lep"]);
					// A caller with a "tid" in the call context whose "lep" value is an IPv4
					// loopback address gets that address back unchanged instead of the management
					// interface address.
					if (lep != null && IPAddress.TryParse(lep, out var ipaddress) && new IPAddressEx(ipaddress).IsIPv4Loopback)
					{
						return lep;
					}
				}
				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv4Address;
			}
			set
			{
				// Rejects unparsable text first, then broadcast, loopback and multicast addresses
				// outright; the wildcard and link-local addresses are accepted only while DHCPv4
				// is enabled.
				var ipaddress = IPAddressEx.TryParse(value) ?? throw new InvalidDataException();

				if (ipaddress.IsIPv4GlobalBroadcast || ipaddress.IsIPv4Loopback || ipaddress.IsIPv4Multicast)
				{
					throw new InvalidDataException();
				}

				if (ipaddress.IsIPv4Wildcard && !DHCPv4Enabled)
				{
					throw new InvalidDataException();
				}

				if (ipaddress.IsIPv4Linklocal && !DHCPv4Enabled)
				{
					throw new InvalidDataException();
				}

				// Validation runs before the interface is chosen, so the same rules hold whether
				// the contextual interface or the management interface receives the value.
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv4Address = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv4Address = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 6 address.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ipaddressv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 39)]
		public string IPv6Address
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6Address;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv6Address;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv6Address = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv6Address = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 4 subnet mask.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.subnetmaskv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 15)]
		public string IPv4SubnetMask
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4SubnetMask;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv4SubnetMask;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv4SubnetMask = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv4SubnetMask = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 6 subnet mask.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.subnetmaskv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 39)]
		public string IPv6SubnetMask
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6SubnetMask;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv6SubnetMask;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv6SubnetMask = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv6SubnetMask = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 4 default gateway.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.gatewayv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 15)]
		public string IPv4Gateway
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4Gateway;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv4Gateway;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv4Gateway = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv4Gateway = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 6 default gateway.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.gatewayv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 39)]
		public string IPv6Gateway
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6Gateway;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv6Gateway;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv6Gateway = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv6Gateway = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the OBSOLETE Internet Protocol Version 4 the IP will get from the DHCP server.
		/// <para> The property is deprecated since Humming Bird and should be removed in Mallard + 1 release (06/2014) </para>
		/// </summary>
		[Property(
			ComponentAttributeName = "#.automaticdns",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false
		)]
		public bool AutomaticDns
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.AutomaticDns;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].AutomaticDns;
				}
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.AutomaticDns = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].AutomaticDns = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 4 preferred DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.primarydnsv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 15)]
		public string IPv4PrimaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4PrimaryDNS;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv4PrimaryDNS;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv4PrimaryDNS = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv4PrimaryDNS = value;
				}
			}
		}

		/// <summary>
		/// Gets the Internet Protocol version 4 automatically retrieved primary DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.autoprimarydnsv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false
		)]
		public string IPv4AutomaticPrimaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4AutomaticPrimaryDNS;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].IPv4AutomaticPrimaryDNS;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 6 preferred DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.primarydnsv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 39)]
		public string IPv6PrimaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6PrimaryDNS;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv6PrimaryDNS;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv6PrimaryDNS = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv6PrimaryDNS = value;
				}
			}
		}

		/// <summary>
		/// Gets the Internet Protocol version 6 automatically retrieved primary DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.autoprimarydnsv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false
		)]
		public string IPv6AutomaticPrimaryDNS
		{
			get
			{

				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6AutomaticPrimaryDNS;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].IPv6AutomaticPrimaryDNS;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 4 alternate DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.secondarydnsv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 15)]
		public string IPv4SecondaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4SecondaryDNS;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv4SecondaryDNS;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv4SecondaryDNS = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv4SecondaryDNS = value;
				}
			}
		}

		/// <summary>
		/// Gets the Internet Protocol version 4 automatically retrieved secondary DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.autosecondarydnsv4",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false
		)]
		public string IPv4AutomaticSecondaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv4AutomaticSecondaryDNS;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].IPv4AutomaticSecondaryDNS;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the Internet Protocol version 6 alternate DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.secondarydnsv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 39)]
		public string IPv6SecondaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6SecondaryDNS;
				}

				// By convention, the management interface always has the name "networkinterface_1".
				return m_NetIfList["networkinterface_1"].IPv6SecondaryDNS;
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.IPv6SecondaryDNS = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].IPv6SecondaryDNS = value;
				}
			}
		}

		/// <summary>
		/// Gets the Internet Protocol version 6 automatically retrieved secondary DNS server.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.autosecondarydnsv6",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false)]
		public string IPv6AutomaticSecondaryDNS
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.IPv6AutomaticSecondaryDNS;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].IPv6AutomaticSecondaryDNS;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the default domain name for this board.
		/// </summary>
		/// <remarks>
		/// This is the DNS name, relative to the default domain name, by which this board is known to other boards on the local network.
		/// It will also be sent to the network's DNS cache when this board is started.
		/// </remarks>
		[Property(
			ComponentAttributeName = "#.defaultdomainname",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			MaxSize = 255
		)]
		public string DefaultDomainName
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.DefaultDomainName;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].DefaultDomainName;
				}
			}
			set
			{
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.DefaultDomainName = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].DefaultDomainName = value;
				}
			}
		}

		/// <summary>
		/// Gets the default automatically retrieved domain name for this board.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.automaticdefaultdomainname",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false)]
		public string AutomaticDefaultDomainName
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.AutomaticDefaultDomainName;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].AutomaticDefaultDomainName;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the automatic domain name retrieval flag for this board.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.automaticdefaultdomain",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false
		)]
		public bool AutomaticDefaultDomain
		{
			get
			{
				var netif = GetContextualNetworkInterface();

				if (netif != null)
				{
					return netif.AutomaticDefaultDomain;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					return m_NetIfList["networkinterface_1"].AutomaticDefaultDomain;
				}
			}
			set
			{
				Console.WriteLine("SystemService - AutomaticDefaultDomain: {0}", value);
				var netif = GetContextualNetworkInterface();
				if (netif != null)
				{
					netif.AutomaticDefaultDomain = value;
				}
				else
				{
					// By convention, the management interface always has the name "networkinterface_1".
					m_NetIfList["networkinterface_1"].AutomaticDefaultDomain = value;
				}
			}
		}
		/// <summary>
		/// Adds a static network route
		/// 1) Destination = IP address of the device you want to create a route FROM.
		/// 2) Gateway     = Usually the IP of the network card
		/// 3) Genmask     = Network Subnet mask
		///
		/// Example:
		/// The IP address of my board is 192.168.1.3 (In order to do this)
		///
		/// To create a static route BETWEEN these two addresses you can enter the following details (for all cases):
		/// 1) Destination = 10.20.7.0
		/// 2) Gateway     = 192.168.1.3  (This is the gateway IP address in the local sub net. e.g. 192.168.1.0)
		/// 3) Genmask     = 255.255.255.0
		/// </summary>
		[Property(
			ComponentAttributeName = "#.staticnetworkroute1",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			IsAttributeActiveProperty = "StaticRouteAvailable",
			MaxSize = 255
		)]
		public string StaticNetworkRoute1
		{
			[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All Exception are wrapped.")]
			get
			{
				return Convert.ToString(m_Configuration["StaticNetworkRoute1"]);
			}
			// The stored value is "destination;mask;gateway", and ";;" means no route; a new route
			// is validated before the old one is removed, so a rejected value leaves the installed
			// route and stored setting untouched.
			set
			{
				string curValue = Convert.ToString(m_Configuration["StaticNetworkRoute1"]);
				if (value != curValue)
				{
					IPAddress newDestination = null;
					IPAddress newMask = null;
					IPAddress newGateway = null;
					if (value != ";;")
					{
						string[] newTable = value.Split(';');
						newDestination = IPAddress.Parse(newTable[0]);
						newMask = IPAddress.Parse(newTable[1]);
						newGateway = IPAddress.Parse(newTable[2]);
						byte[] newDestinationBytes = newDestination.GetAddressBytes();
						byte[] newMaskBytes = newMask.GetAddressBytes();
						for (int i = 0; i < newMaskBytes.Length; i++)
						{
							if ((newDestinationBytes[i] & newMaskBytes[i]) != newDestinationBytes[i])
							{
								throw new Exception("New static route: (dest & mask) != dest");
							}
						}
					}
					// The old route is removed before the new one is added, so moving a route to
					// the same destination and mask does not collide with the entry still in the
					// table.
					if (curValue != ";;")
					{
						string[] curTable = curValue.Split(';');
						IPAddress curDestination = IPAddress.Parse(curTable[0]);
						IPAddress curMask = IPAddress.Parse(curTable[1]);
						IPAddress curGateway = IPAddress.Parse(curTable[2]);
						RemoveStaticNetworkRoute(curDestination, curMask, curGateway);
					}
					if (value != ";;")
					{
						AddStaticNetworkRoute(newDestination, newMask, newGateway);
					}
					// The setting is stored only after the route table was updated, so a failed
					// add leaves the old value in the configuration even though the old route was
					// already removed.
					m_Configuration["StaticNetworkRoute1"] = value;
				}
			}
		}
		/// <summary>
		/// Check if static network route attribute are available.
		/// It's only available for platform TFM400 and Conan
		/// </summary>
		/// <returns>True, if it's the a static route available platform</returns>
		public bool StaticRouteAvailable()
		{
			bool returnValue;
			BoardInfoBoardType type = BoardInfoWrapper.GetBoardType();

			// Only these two board types expose the static route attributes.
			if (((type == BoardInfoBoardType.TFM400)) ||
				(type == BoardInfoBoardType.Valenser))
			{
				returnValue = true;
			}
			else
			{
				returnValue = false;
			}
			return returnValue;
		}

		/// <summary>
		/// Adds a static network route
		/// 1) Destination = IP address of the device you want to create a route FROM.
		/// 2) Gateway     = Usually the IP of the network card
		/// 3) Genmask     = Network Subnet mask
		///
		/// Example:
		/// The IP address of my board is 192.168.1.3 (In order to do this)
		///
		/// To create a static route BETWEEN these two addresses you can enter the following details (for all cases):
		/// 1) Destination = 10.20.7.0
		/// 2) Gateway     = 192.168.1.3  (This is the gateway IP address in the local sub net. e.g. 192.168.1.0)
		/// 3) Genmask     = 255.255.255.0
		/// </summary>
		[Property(
			ComponentAttributeName = "#.staticnetworkroute2",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			IsAttributeActiveProperty = "StaticRouteAvailable",
			MaxSize = 255
		)]
		public string StaticNetworkRoute2
		{
			[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All Exception are wrapped.")]
			get
			{
				return Convert.ToString(m_Configuration["StaticNetworkRoute2"]);
			}
			// Same rules as StaticNetworkRoute1: ";;" clears the route, the destination must have
			// no bits outside the mask, and the old route is removed before the new one is added.
			set
			{
				string curValue = Convert.ToString(m_Configuration["StaticNetworkRoute2"]);
				if (value != curValue)
				{
					IPAddress newDestination = null;
					IPAddress newMask = null;
					IPAddress newGateway = null;
					if (value != ";;")
					{
						string[] newTable = value.Split(';');
						newDestination = IPAddress.Parse(newTable[0]);
						newMask = IPAddress.Parse(newTable[1]);
						newGateway = IPAddress.Parse(newTable[2]);
						byte[] newDestinationBytes = newDestination.GetAddressBytes();
						byte[] newMaskBytes = newMask.GetAddressBytes();
						for (int i = 0; i < newMaskBytes.Length; i++)
						{
							if ((newDestinationBytes[i] & newMaskBytes[i]) != newDestinationBytes[i])
							{
								throw new Exception("New static route: (dest & mask) != dest");
							}
						}
					}
					if (curValue != ";;")
					{
						string[] curTable = curValue.Split(';');
						IPAddress curDestination = IPAddress.Parse(curTable[0]);
						IPAddress curMask = IPAddress.Parse(curTable[1]);
						IPAddress curGateway = IPAddress.Parse(curTable[2]);
						RemoveStaticNetworkRoute(curDestination, curMask, curGateway);
					}
					if (value != ";;")
					{
						AddStaticNetworkRoute(newDestination, newMask, newGateway);
					}
					m_Configuration["StaticNetworkRoute2"] = value;
				}
			}
		}

		/// <summary>
		/// A changed NTP server requires a reboot only on real Android hardware, matching the
		/// branch in the NTPServerAddress setter.
		/// </summary>
		public bool IsNTPServerAddressRebootRequired()
		{
			return m_BoardFamily == BoardInfoBoardFamily.Android && !ConfigurationSettings.GetInstance().IsEmulator;
		}

		/// <summary>
		/// Gets or sets the NTP server address.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ntpserverhostname",
			IsPublic = false,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 255,
			DynamicIsRebootRequired = nameof(IsNTPServerAddressRebootRequired))]
		[Property(
			ComponentAttributeName = "#.ntpserver",
			IsPublic = true,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 255,
			DynamicIsRebootRequired = nameof(IsNTPServerAddressRebootRequired))]
		public string NTPServerAddress
		{
			get
			{
				// An empty or missing stored value falls back to the live network setting, so
				// clearing the configuration does not hide the address currently in use.
				return string.IsNullOrEmpty(m_Configuration["NTPServerAddress"] as string) ? m_NetworkInfo.NTPServerAddress : m_Configuration["NTPServerAddress"] as string;
			}
			set
			{
				// The value goes to the configuration, the live setting and the cache;
				// NtpServerMode later restores the live setting from that cache.
				m_Configuration["NTPServerAddress"] = value;
				m_NetworkInfo.NTPServerAddress = value;
				m_CacheNtpServer = value;
				var boardType = BoardInfoWrapper.GetBoardFamily();
				if (boardType == BoardInfoBoardFamily.Android && !ConfigurationSettings.GetInstance().IsEmulator)
				{
					// On real Android hardware the value becomes server 1 and a fixed public
					// server becomes server 2; the emulator is skipped.
					m_CmdSystemManager.SetNtpServer(1, value);
					m_CmdSystemManager.SetNtpServer(2, "time.android.com");
				}

				// On Linux an empty address is replaced with a public default in the live setting
				// and cache only; the configuration keeps the empty value.
				if (boardType == BoardInfoBoardFamily.Linux &&
				   (m_NetworkInfo.NTPServerAddress.Length == 0))
				{
					m_NetworkInfo.NTPServerAddress = "time.nist.gov";
					m_CacheNtpServer = "time.nist.gov";
				}
			}
		}

		/// <summary>
		/// Gets or sets the NTP server address. This is not exposed to the outside world, just to the internal program.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ntpserverz",
			IsPublic = false,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 255)]
		public string NTPServerAddressZ
		{
			get
			{
				if (!String.IsNullOrEmpty(m_NetworkInfo.NTPServerAddress))
				{
					return m_NetworkInfo.NTPServerAddress;
				}
				else
				{
					return "0.0.0.0";
				}
			}
			// Unlike NTPServerAddress, this writes neither the configuration nor the cache, so a
			// later NtpServerMode change replaces it with the cached value.
			set
			{
				m_NetworkInfo.NTPServerAddress = value;
				var boardType = BoardInfoWrapper.GetBoardFamily();
				if (boardType == BoardInfoBoardFamily.Android && !ConfigurationSettings.GetInstance().IsEmulator)
				{
					m_CmdSystemManager.SetNtpServer(1, value);
					m_CmdSystemManager.SetNtpServer(2, "time.android.com");
				}
			}
		}
		/// <summary>
		/// Gets or sets the NTP server mode (manual or from dhcp)
		/// </summary>
		[Property(
		   ComponentAttributeName = "#.ntpservermode",
		   PossibleValues = "manual,fromdhcp",
		   ReadAccess = (byte)IonRole.User,
		   HttpServiceName = "system",
		   ServiceName = "SystemService",
		   IsExportable = true)]
		public NtpServerMode NtpServerMode
		{
			get
			{
				return m_NetworkInfo.NtpServerMode;
			}
			set
			{
				m_NetworkInfo.NtpServerMode = value;
				// Changing the mode restores the last address set through NTPServerAddress; before
				// any such set the cache is null and the live address is left as is.
				if (m_CacheNtpServer != null)
				{
					m_NetworkInfo.NTPServerAddress = m_CacheNtpServer;
				}
			}
		}
		/// <summary>
		/// Gets the NTP server that will be the given from the dhcp server.
		/// </summary>
		[Property(
		   ComponentAttributeName = "#.dhcpntpserver",
		   ReadAccess = (byte)IonRole.User,
		   HttpServiceName = "system",
		   ServiceName = "SystemService",
		   IsExportable = false)]
		public string DhcpNTPServerAddress
		{
			get
			{
				return m_NetworkInfo.DhcpNTPServerAddress;
			}
		}

		/// <summary>
		/// Gets or sets the NTP server address type (IP v4 or IP v6)
		/// </summary>
		[Property(
		   ComponentAttributeName = "#.ntpserveraddressingtype",
		   PossibleValues = nameof(NtpServerAddressingTypePossibleValues),
		   IsPossibleValuesDynamic = true,
		   IsPublic = false,
		   ReadAccess = (byte)IonRole.User,
		   HttpServiceName = "system",
		   ServiceName = "SystemService")]
		public NtpServerIpAddressType NtpServerAddressingType
		{
			get
			{
				if (!string.IsNullOrEmpty(NTPServerAddress) && string.Compare(NTPServerAddress, "0.0.0.0", true) != 0 && IPAddressEx.TryParse(NTPServerAddress) != null)
				{
					return NtpServerIpAddressType.ipaddress;
				}
				return NtpServerIpAddressType.ipaddress;
			}
		}

		public string NtpServerAddressingTypePossibleValues
		{
			get
			{
				return EnumUtil.EnumNameList(typeof(NtpServerIpAddressType));
			}
		}

		/// <summary>
		/// Gets or sets the NTP server poll interval.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ntppollinterval",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			PossibleValues = nameof(NTPPollIntervalPossibleValues),
			IsPossibleValuesDynamic = true
		)]
		public uint NTPPollInterval
		{
			get
			{
				return m_NetworkInfo.NTPPollInterval;
			}
			set
			{
				// Validation uses the "1 - 1440" range from NTPPollIntervalPossibleValues and
				// throws before the live setting changes.
				AttributeValidation.Validate(this, "system.ntppollinterval", value);
				m_NetworkInfo.NTPPollInterval = value;
			}
		}

		private string NTPPollIntervalPossibleValues
		{
			get
			{
				return "1 - 1440";  // min - max
			}
		}
		#endregion

		#region Multicast configuration
		/// <summary>
		/// Gets or sets the scope of the IPv6 multicast address. Valid only for Media Players.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.multicastipv6scope",
			PossibleValues = nameof(MulticastIPv6ScopePossibleValues),
			IsPossibleValuesDynamic = true
		)]
		public int MulticastIPv6Scope
		{
			get
			{
#pragma warning disable 612
				return Convert.ToInt32(m_Configuration["MulticastIPv6Scope"]);
#pragma warning restore 612
			}
			set
			{
				// Only values listed in c_IPv6MulticastScope are accepted; that same list, comma
				// separated, is what MulticastIPv6ScopePossibleValues reports.
				if (!c_IPv6MulticastScope.Contains(value))
				{
					throw new InvalidRangeException();
				}

				m_Configuration["MulticastIPv6Scope"] = value;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all exception in ToString")]
		public string MulticastIPv6ScopePossibleValues
		{
			get
			{
				StringBuilder scopes = new StringBuilder();
				for (int i = 0; i < c_IPv6MulticastScope.Count; i++)
				{
					if (scopes.Length != 0)
					{
						scopes.Append(',');
					}

					scopes.Append(c_IPv6MulticastScope[i]);
				}

				return scopes.ToString();
			}
		}

		/// <summary>
		/// Gets or sets the start virtual IP address for multicast.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.multicaststartipaddress",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 15
		)]
		public string MulticastStartIPAddress
		{
			get
			{
#pragma warning disable 612
				return m_Configuration["MulticastStartIPAddress"] as string;
#pragma warning restore 612
			}
			set
			{
				m_Configuration["MulticastStartIPAddress"] = value;
				// A new start address resets the in-use count and makes the start address the next
				// one to hand out.
				m_NumberOfMulticastAddrInUse = 0;
				SetNextMulticastIPAddress(value);
			}
		}

		/// <summary>
		/// Gets or sets the end virtual IP address for multicast.
		/// </summary>
		public string MulticastEndIPAddress
		{
			get
			{
#pragma warning disable 612
				return m_Configuration["MulticastEndIPAddress"] as string;
#pragma warning restore 612
			}
			// The end address is stored without checking it against the start address.
			set
			{
				m_Configuration["MulticastEndIPAddress"] = value;
			}
		}

		/// <summary>
		/// Gets the next unassigned IP address for the create-on-demand multicast.
		/// <remarks>
		///		This property is not mappped to any COM method and will be updated at runtime to reflect changes in the
		///	multicast address range.  Typically this is used by GMU.
		/// </remarks>
		/// </summary>
		public string NextMulticastIPAddress
		{
			get
			{
#pragma warning disable 612
				return m_Configuration["NextMulticastIPAddress"] as string;
#pragma warning restore 612
			}
		}

		/// <summary>
		/// Set the Next Multicast IP Address
		/// </summary>
		/// <param name="multicastIPAddress">The Multicast IP address</param>
		internal void SetNextMulticastIPAddress(string multicastIPAddress)
		{
#pragma warning disable 612
			m_Configuration["NextMulticastIPAddress"] = multicastIPAddress;
#pragma warning restore 612
		}
		/// <summary>
		/// Gets or sets the multicast IP TTL
		/// </summary>
		[Property(
			ComponentAttributeName = "#.multicastttl",
			MinValue = 1,
			MaxValue = 255,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService"
		)]
		public int MulticastTTL
		{
			get
			{
#pragma warning disable 612
				// The direct casts throw if the stored value is missing or of another boxed type,
				// unlike the Convert calls used elsewhere.
				return (int)m_Configuration["MulticastTTL"];
#pragma warning restore 612
			}
			set
			{
				if (value < 1 || value > 255)
				{
					throw new InvalidRangeException();
				}

				m_Configuration["MulticastTTL"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the start virtual port for multicast (0-65535)
		/// </summary>
		[Property(
			ComponentAttributeName = "#.multicaststartport",
			MinValue = 1,
			MaxValue = ushort.MaxValue,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService"
		)]
		public ushort MulticastStartPort
		{
			get
			{
#pragma warning disable 612
				return (ushort)m_Configuration["MulticastStartPort"];
#pragma warning restore 612
			}
			set
			{
				// Zero is rejected; since the type is ushort, this is the whole 1 to 65535 range
				// the attribute declares.
				if (value > 0)
				{
					m_Configuration["MulticastStartPort"] = value;
					// A new start port resets the in-use count and makes the start port the next
					// one to hand out.
					m_NumberOfPortsInUse = 0;
					SetNextMulticastPort(value);
				}
				else
				{
					throw new InvalidRangeException();
				}
			}
		}

		/// <summary>
		/// Gets or sets the end virtual port for multicast (0-65535)
		/// </summary>
		[Property(
			ComponentAttributeName = "#.multicastendport",
			MinValue = 1,
			MaxValue = ushort.MaxValue,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService"
		)]
		public ushort MulticastEndPort
		{
			get
			{
#pragma warning disable 612
				return (ushort)m_Configuration["MulticastEndPort"];
#pragma warning restore 612
			}
			set
			{
				// The end port is stored without checking it against the start port.
				if (value > 0)
				{
					m_Configuration["MulticastEndPort"] = value;
				}
				else
				{
					throw new InvalidRangeException();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the multicast streaming should be disabled, or it should remain enabled
		/// </summary>
		[Property(
			ComponentAttributeName = "#.disablemulticaststreaming",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService"
		)]
		public bool DisableMulticastStreaming
		{
			get
			{
				return Convert.ToBoolean(m_Configuration["DisableMulticastStreaming"]);
			}
			set
			{
				m_Configuration["DisableMulticastStreaming"] = value;
			}
		}
		#endregion

		#region Wireless Network config
				/// <summary>
		/// Gets or sets the Ssid
		/// </summary>
		[Property(
			ComponentAttributeName = "#.ssid",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 32
		)]
		public string SSID
		{
			get
			{
				// The first wireless interface found wins; with none, the management interface is
				// used.
				foreach (var netif in m_NetIfList.Values)
				{
					if (netif.IsWireless)
					{
						return netif.SSID;
					}
				}
				return m_NetIfList["networkinterface_1"].SSID;
			}
			set
			{
				foreach (var netif in m_NetIfList.Values)
				{
					if (netif.IsWireless)
					{
						netif.SSID = value;
						return;
					}
				}
				m_NetIfList["networkinterface_1"].SSID = value;
			}
		}

		/// <summary>
		/// Gets or sets the Ssid PassKey
		/// </summary>
		[Property(
			ComponentAttributeName = "#.passkey",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			MaxSize = 64,
			IsPassword = true,
			IsExportable = false
		)]
		public string PassKey
		{
			get
			{
				foreach (var netif in m_NetIfList.Values)
				{
					if (netif.IsWireless)
					{
						return netif.PassKey;
					}
				}
				return m_NetIfList["networkinterface_1"].PassKey;
			}
			set
			{

				// Only the first wireless interface receives the key, the same one the getter
				// reads back.
				foreach (var netif in m_NetIfList.Values)
				{
					if (netif.IsWireless)
					{
						netif.PassKey = value;
						return;
					}
				}
				m_NetIfList["networkinterface_1"].PassKey = value;
			}
		}

		#endregion

		#region Board configuration
		/// <summary>
		/// Gets if the board reboot is supported.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.rebootsupported",
			IsPublic = false,
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService"
		)]
		public string RebootSupported
		{
			get
			{
				// Needed by TI platform
				return Boolean.TrueString.ToLower(); // specs is "true" or "false" not "TRUE" or "FALSE"
			}
		}

		/// <summary>
		/// Gets or sets the automatic boot mode status.
		/// </summary>
		[Property(
			ComponentAttributeName = "#.automaticboot",
			ReadAccess = (byte)IonRole.User,
			HttpServiceName = "system",
			ServiceName = "SystemService",
			IsExportable = false,
			IsAttributeActiveProperty = "AutomaticBootAvailable"
		)]
		public bool AutomaticBoot
		{
			get
			{
				// Reports false when no CPU manager exists, while the setter throws in that case.
				return m_CpuManager != null && m_CpuManager.GetAutomaticBoot();
			}

			set
			{
				if (m_CpuManager != null)
				{
					m_CpuManager.SetAutomaticBoot(value);
					return;
				}
				throw new Exception("Unable to set the delayed boot mode.");
			}
		}


		/// <summary>
		/// Gets the automatic boot feature availability.
		/// </summary>
		/// <returns>True if the feature is available, false otherwise.</returns>
		public bool AutomaticBootAvailable()
		{
			return false;
		}

		#endregion
	}
}
#pragma warning restore 169
