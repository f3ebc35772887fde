/*
 * Validates batches of requested property changes before the service applies them. Each validator
 * scans the caller's list of PropertyDescription objects and matches entries by Name or
 * AlternateName. It checks values against the interfaces in m_NetIfList, keyed like
 * "networkinterface_N", or against the service's current settings. A failing property is marked
 * AttributeStatus.invalid, and some validators also reset its Value to the current setting so the
 * caller sees what stays in force. ValidateIPv4Properties can append temporary properties to the
 * caller's list. CheckWifiFallback reads the current SSID and passkey of connected interfaces
 * named by ssid/passkey properties.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration
    {
        /// <summary>
        /// Each check runs on its own and clears rt without stopping, so every failing multicast
        /// property gets marked in one pass. Returns true only if every present property passed.
        /// </summary>
        private bool ValidateMulticastProperties(List<PropertyDescription> properties)
        {
            var rt = true;

            PropertyDescription pStartPort = null;
            PropertyDescription pEndPort = null;
            PropertyDescription piStartIP = null;
            PropertyDescription piEndIP = null;

            // A later property with the same Name overwrites an earlier one, so only the last of
            // each of the four names is validated.
            foreach (var p in properties)
            {
                if (p.Name == "MulticastStartIPAddress")
                {
                    piStartIP = p; 

                }
                if (p.Name == "MulticastEndIPAddress")
                {
                    piEndIP = p;

                }

                if (p.Name == "MulticastStartPort")
                {
                    pStartPort = p; 
                }
                if (p.Name == "MulticastEndPort")
                {
                    pEndPort = p;
                }
            }

            if (piStartIP != null)
            {
                try
                {
                    // Only FormatException is caught around the parse. Any other exception thrown
                    // while parsing or testing the address propagates to the caller.
                    IPAddressEx ip = IPAddressEx.Parse(Convert.ToString(piStartIP.Value));
                    // The start address must be an IPv4 or IPv6 multicast address, must not be one
                    // of the four reserved IPv4 groups tested here, and must not exceed the
                    // service's current MulticastEndIPAddress under IPAddressEx's > operator. It
                    // is not compared with any end address in the same batch.
                    if (
                        (!ip.IsIPv4Multicast && !ip.IsIPv6Multicast) ||
                        ip.IsMulticastIPv4AllRouters || 
                        ip.IsMulticastIPv4AllSystems ||
                        ip.IsMulticastIPv4BaseAddress ||
                        ip.IsMulticastIPv4IGMP ||
                        ip > IPAddressEx.Parse(MulticastEndIPAddress))
                    {
                        piStartIP.Status = AttributeStatus.invalid;
                        // Reverting to the current setting means a rejected value is never passed
                        // on, and the caller can show the value that remains.
                        piStartIP.Value = MulticastStartIPAddress;

                        rt = false; 
                    }
                }
                catch (FormatException)
                {
                    piStartIP.Status = AttributeStatus.invalid;
                    piStartIP.Value = MulticastStartIPAddress;
                    
                    rt = false;
                }

            }

            if (piEndIP != null)
            {
                try
                {
                    // Same multicast and reserved-group tests as the start address, but with no
                    // ordering comparison against the start address.
                    IPAddressEx ip = IPAddressEx.Parse(Convert.ToString(piEndIP.Value));
                    if (
                        (!ip.IsIPv4Multicast && !ip.IsIPv6Multicast) ||
                        ip.IsMulticastIPv4AllRouters ||
                        ip.IsMulticastIPv4AllSystems ||
                        ip.IsMulticastIPv4BaseAddress ||
                        ip.IsMulticastIPv4IGMP 
                       )
                    {
                        piEndIP.Status = AttributeStatus.invalid;
                        piEndIP.Value = MulticastEndIPAddress;

                        rt = false;
                    }
                }
                catch (FormatException)
                {
                    piEndIP.Status = AttributeStatus.invalid;
                    piEndIP.Value = MulticastEndIPAddress;
                    rt = false;
                }

            }

            // Runs only when both ports are in the batch. A lone port change is not range-checked
            // here. Convert.ToInt32 throws on a non-numeric string, and nothing here catches it.
            // Example: start 5000 and end 5000 fail because the test is >=, so both ports are
            // marked and reverted.
            if ((pStartPort != null) && (pEndPort != null) && (Convert.ToInt32(pStartPort.Value) >= Convert.ToInt32(pEndPort.Value)))
            {
                pStartPort.Status = AttributeStatus.invalid;
                pEndPort.Status = AttributeStatus.invalid;

                // Ports are written back as strings, matching the form in which the other reverted
                // values are stored.
                pStartPort.Value = MulticastStartPort.ToString();
                pEndPort.Value = MulticastEndPort.ToString();
              
                rt = false;
            }

            return rt;
        }

        /// <summary>
        /// Validates static IPv4 settings for every known interface. Invalid values are reverted to
        /// the interface's current values and marked invalid. The list may gain temporary
        /// properties as a side effect.
        /// </summary>
        public bool ValidateIPv4Properties(List<PropertyDescription> properties)
        {
            // retVal ends false if any duplicate, address or mask check fails. Checking continues
            // after a failure so that all offending properties are marked.
            bool retVal = true;
            string name = null;
            // Resolves the interface that the unqualified "system.*" names refer to. With no
            // contextual interface, the first interface name is used.
            IonNetInterface cand = GetContextualNetworkInterface();
            if (cand == null)
            {
                name = "networkinterface_1";
            }
            else
            {
                // Looks for the m_NetIfList key whose interface GUID matches the contextual
                // interface. If none matches, name stays null. Dictionary.Add(null, …) then throws
                // ArgumentNullException, which derives from ArgumentException, so the catch below
                // marks the unqualified property invalid.
                foreach (var cib in m_NetIfList)
                {
                    if (cib.Value.InterfaceGuid == cand.InterfaceGuid)
                    {
                        name = cib.Key;
                    }
                }
            }
            // One map per IPv4 setting, keyed by interface name, so each interface gets at most
            // one requested value per setting.
            var interfaceToIPv4DHCPChangedMap = new Dictionary<string, PropertyDescription>();
            var interfaceToIPv4AddrChangedMap = new Dictionary<string, PropertyDescription>();
            var interfaceToIPv4SubnetChangedMap = new Dictionary<string, PropertyDescription>();
            var interfaceToIPv4Gat1ewayChangedMap = new Dictionary<string, PropertyDescription>();

            foreach (var p in properties)
            {
                if (p.AlternateName.Contains("dhcpv4enabled"))
                {
                    m_Logger.Log(TraceModule.ION_CORE, TraceLevel.IONLEVEL_INFO1, "DHCP Parameter {0} changed to {1}", p.AlternateName, p.Value.ToString());
                }
                // Dictionary.Add throws ArgumentException if the same interface shows up twice for
                // one setting. That happens, for example, when both "system.ipaddressv4" and its
                // explicit per-interface form resolve to the same interface. The later property is
                // then marked invalid and the validation fails.
                try
                {
                switch (p.AlternateName)
                {
                    case "system.dhcpv4enabled":
                        interfaceToIPv4DHCPChangedMap.Add(name, p);
                        break;
                    case "system.networkinterface_1.dhcpv4enabled":
                        interfaceToIPv4DHCPChangedMap.Add("networkinterface_1", p);
                        break;
                    case "system.networkinterface_2.dhcpv4enabled":
                        interfaceToIPv4DHCPChangedMap.Add("networkinterface_2", p);
                        break;
                    case "system.networkinterface_3.dhcpv4enabled":
                        interfaceToIPv4DHCPChangedMap.Add("networkinterface_3", p);
                        break;
                    case "system.ipaddressv4":
                        interfaceToIPv4AddrChangedMap.Add(name, p);
                        break;
                    case "system.networkinterface_1.ipaddressv4":
                        interfaceToIPv4AddrChangedMap.Add("networkinterface_1", p);
                        break;
                    case "system.networkinterface_2.ipaddressv4":
                        interfaceToIPv4AddrChangedMap.Add("networkinterface_2", p);
                        break;
                    case "system.networkinterface_3.ipaddressv4":
                        interfaceToIPv4AddrChangedMap.Add("networkinterface_3", p);
                        break;
                    case "system.subnetmaskv4":
                        interfaceToIPv4SubnetChangedMap.Add(name, p);
                        break;
                    case "system.networkinterface_1.subnetmaskv4":
                        interfaceToIPv4SubnetChangedMap.Add("networkinterface_1", p);
                        break;
                    case "system.networkinterface_2.subnetmaskv4":
                        interfaceToIPv4SubnetChangedMap.Add("networkinterface_2", p);
                        break;
                    case "system.networkinterface_3.subnetmaskv4":
                        interfaceToIPv4SubnetChangedMap.Add("networkinterface_3", p);
                        break;
                    case "system.gatewayv4":
                        interfaceToIPv4Gat1ewayChangedMap.Add(name, p);
                        break;
                    case "system.networkinterface_1.gatewayv4":
                        interfaceToIPv4Gat1ewayChangedMap.Add("networkinterface_1", p);
                        break;
                    case "system.networkinterface_2.gatewayv4":
                        interfaceToIPv4Gat1ewayChangedMap.Add("networkinterface_2", p);
                        break;
                    case "system.networkinterface_3.gatewayv4":
                        interfaceToIPv4Gat1ewayChangedMap.Add("networkinterface_3", p);
                        break;
                    default:
                        break;
                }
                }
                catch (ArgumentException)
                {
                    p.Status = AttributeStatus.invalid;
                    retVal = false;
                }
            }

            // Only interfaces present in m_NetIfList are checked. Map entries for any other name
            // are never examined.
            foreach (string iface in m_NetIfList.Keys)
            {
                if (interfaceToIPv4DHCPChangedMap.ContainsKey(iface))
                {
                    // Enabling DHCP skips every static check for this interface, including any
                    // address or mask sent with it.
                    if (Convert.ToBoolean(interfaceToIPv4DHCPChangedMap[iface].Value))
                    {
                        // DHCP is becoming enabled
                        continue;
                    }

                    // Special hack to handle the case when the user disables DHCP but doesn't change any of the network
                    // configuration parameters.

                    if (!interfaceToIPv4AddrChangedMap.ContainsKey(iface))
                    {
                        // DHCP is being turned off without a new address, so the interface's
                        // current address is appended as a temporary, force-updated property. That
                        // keeps a static address in the request. These added properties are not
                        // put into the maps, so the checks below read the same values from
                        // m_NetIfList instead.
                        string ipAddr = m_NetIfList[iface].IPv4Address;
                        PropertyDescription prop = new PropertyDescription(new PropertyName("IPv4Address", "system." + iface + ".ipaddressv4"), ipAddr)
                        {
                            ForceUpdate = true,
                            IsTemporary = true
                        };
                        properties.Add(prop);
                    }

                    // The same fill-in for the subnet mask when DHCP is disabled without a new
                    // mask.
                    if (!interfaceToIPv4SubnetChangedMap.ContainsKey(iface))
                    {
                        string subnetMask = m_NetIfList[iface].IPv4SubnetMask;
                        PropertyDescription prop = new PropertyDescription(new PropertyName("IPv4SubnetMask", "system." + iface + ".subnetmaskv4"), subnetMask)
                        {
                            ForceUpdate = true,
                            IsTemporary = true
                        };
                        properties.Add(prop);
                    }

                    // The same fill-in for the gateway. The gateway itself is never validated in
                    // this method.
                    if (!interfaceToIPv4Gat1ewayChangedMap.ContainsKey(iface))
                    {
                        string ipGateway = m_NetIfList[iface].IPv4Gateway;
                        PropertyDescription prop = new PropertyDescription(new PropertyName("IPv4Gateway", "system." + iface + ".gatewayv4"), ipGateway)
                        {
                            ForceUpdate = true,
                            IsTemporary = true
                        };
                        properties.Add(prop);
                    }
                }

                // The address/mask consistency check runs only if the batch supplies an address or
                // a mask for this interface. The missing half is taken from the interface's
                // current value.
                if (interfaceToIPv4AddrChangedMap.ContainsKey(iface) || interfaceToIPv4SubnetChangedMap.ContainsKey(iface))
                {
                    // Use the static address and subnet mask, rather than the hot values using the network interfaces.
                    string addr = null;
                    if (interfaceToIPv4AddrChangedMap.ContainsKey(iface))
                        addr = interfaceToIPv4AddrChangedMap[iface].Value as string;
                    else
                        addr = m_NetIfList[iface].IPv4Address;

                    string mask = null;
                    if (interfaceToIPv4SubnetChangedMap.ContainsKey(iface))
                        mask = interfaceToIPv4SubnetChangedMap[iface].Value as string;
                    else
                        mask = m_NetIfList[iface].IPv4SubnetMask;

                    byte[] argv = new byte[4];
                    IPAddressEx ipAddr = IPAddressEx.Parse(addr);
                    // The address is rejected and reverted here, but execution continues so the
                    // mask checks below still run on the same parsed address.
                    if (ipAddr.IsIPv4GlobalBroadcast || ipAddr.IsIPv4Loopback || ipAddr.IsIPv4Multicast)
                    {
                        interfaceToIPv4AddrChangedMap[iface].Status = AttributeStatus.invalid;
                        interfaceToIPv4AddrChangedMap[iface].Value = m_NetIfList[iface].IPv4Address;
                        retVal = false;
                    }
                    byte[] bytes = ipAddr.GetAddressBytes();
                    argv[0] = bytes[3];
                    argv[1] = bytes[2];
                    argv[2] = bytes[1];
                    argv[3] = bytes[0];
                    uint ia32Network = BitConverter.ToUInt32(argv, 0);

                    ipAddr = IPAddressEx.Parse(mask);
                    bytes = ipAddr.GetAddressBytes();
                    argv[0] = bytes[3];
                    argv[1] = bytes[2];
                    argv[2] = bytes[1];
                    argv[3] = bytes[0];
                    uint ia32Subnet = BitConverter.ToUInt32(argv, 0);

                    // Check that subnet is valid
                    bool subnetIsKosher = false;
                    for (uint n = 0xFFFFFFFC; n != 0x00000000; n <<= 1)
                    {
                        if (ia32Subnet == n)
                        {
                            if (ia32Subnet != 0x00000000)
                                subnetIsKosher = true;
                            break;
                        }
                    }

                    if (!subnetIsKosher || (ia32Network | ia32Subnet) == ia32Subnet || (ia32Network | ia32Subnet) == 0xFFFFFFFF)
                    {
                        // Only properties actually in the batch are reverted and marked. Values
                        // filled in from m_NetIfList have no map entry.
                        if (interfaceToIPv4AddrChangedMap.ContainsKey(iface))
                        {
                            interfaceToIPv4AddrChangedMap[iface].Status = AttributeStatus.invalid;
                            interfaceToIPv4AddrChangedMap[iface].Value = m_NetIfList[iface].IPv4Address;
                            retVal = false;
                        }
                        if (interfaceToIPv4SubnetChangedMap.ContainsKey(iface))
                        {
                            interfaceToIPv4SubnetChangedMap[iface].Status = AttributeStatus.invalid;
                            interfaceToIPv4SubnetChangedMap[iface].Value = m_NetIfList[iface].IPv4SubnetMask;
                            retVal = false;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds per-interface maps of the Authentication, Username and PassKey properties. It
        /// then asks each interface to accept the combination and marks these properties invalid on
        /// rejection. Returns false if any interface rejects.
        /// </summary>
        private bool ValidateWiFiEnteprisePeapModeProperties(List<PropertyDescription> properties)
        {
            bool rc = true;
            Dictionary<string, PropertyDescription> authAttributeMap = new Dictionary<string, PropertyDescription>();
            Dictionary<string, PropertyDescription> userAttributeMap = new Dictionary<string, PropertyDescription>();
            Dictionary<string, PropertyDescription> passAttributeMap = new Dictionary<string, PropertyDescription>();
            // The interface key is this prefix plus the single character after it, found anywhere
            // in AlternateName. For example, "system.networkinterface_2.username" yields
            // "networkinterface_2", while "networkinterface_12" would yield "networkinterface_1".
            string network_core = "networkinterface_";

            foreach (var p in properties)
            {
                // The inner loop repeats the same test once per interface entry. With the
                // ContainsKey guard, the first matching property for each key wins. If m_NetIfList
                // is empty, no property is collected.
                foreach (var m_NetIfItem in m_NetIfList)
                {
                    if (p.Name == "Authentication")
                    {
                        int pos = p.AlternateName.IndexOf(network_core);
                        if (pos >= 0)
                        {
                            string name = p.AlternateName.Substring(pos, network_core.Length + 1);
                            if (!authAttributeMap.ContainsKey(name))
                                authAttributeMap.Add(name, p);
                        }
                    }
                }
            }

            foreach (var p in properties)
            {
                foreach (var m_NetIfItem in m_NetIfList)
                {
                    if (p.Name == "Username")
                    {
                        int pos = p.AlternateName.IndexOf(network_core);
                        if (pos >= 0)
                        {
                            string name = p.AlternateName.Substring(pos, network_core.Length + 1);
                            if (!userAttributeMap.ContainsKey(name))
                                userAttributeMap.Add(name, p);
                        }
                    }
                }
            }

            foreach (var p in properties)
            {
                // The query form yields one pos per m_NetIfList entry when the Name is PassKey, so
                // it behaves like the two loops above.
                foreach (var pos in from m_NetIfItem in m_NetIfList.Cast<KeyValuePair<string, IonNetInterface>>()
                                    where p.Name == "PassKey"
                                    let pos = p.AlternateName.IndexOf(network_core)
                                    select pos)
                {
                    if (pos >= 0)
                    {
                        var name = p.AlternateName.Substring(pos, network_core.Length + 1);
                        if (!passAttributeMap.ContainsKey(name))
                            passAttributeMap.Add(name, p);
                    }
                }
            }

            foreach (var m_NetIfItem in m_NetIfList)
            {

                authAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valAuth);
                userAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valUser);
                passAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valPass);
                if (m_NetIfItem.Value != null)
                {
                    // An interface is asked to validate only when at least one of its three
                    // properties is in the batch. Absent ones are passed as null.
                    if (valAuth != null || valUser != null || valPass != null)
                    {
                        if (!m_NetIfItem.Value.ValidateWiFiEnteprisePeapModeConfig(valAuth != null ? Convert.ToString(valAuth?.Value) : null,
                                                                 valUser != null ? Convert.ToString(valUser?.Value) : null,
                                                                 valPass != null ? Convert.ToString(valPass?.Value) : null))
                        {
                            // The passkey itself is replaced by "****" in the log, and only its
                            // presence is recorded.
                            m_Logger.Log(TraceModule.ION_CORE, TraceLevel.IONLEVEL_INFO1, "SystemService::ValidateWiFiEnterprisePeapModeProperties: The auth mode={0} with username={1} and password={2} is rejected",
                                valAuth != null ? valAuth.Value.ToString() : "NULL", valUser != null ? valUser.Value.ToString() : "NULL", valPass != null ? "****" : "NULL");
                            // On any rejection, matching properties for every interface in the
                            // batch are marked invalid, not only those of the rejecting interface.
                            // The Username test uses AlternateName with a case-sensitive Contains,
                            // while the other two compare Name exactly.
                            foreach (var p in properties)
                            {
                                if (p.Name == "Authentication")
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                                if (p.AlternateName.Contains("Username"))
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                                if (p.Name == "PassKey")
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                            }
                            rc = false;
                        }
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// Groups properties by the interface named in AlternateName and lets each known interface
        /// judge its authentication, passkey, enabled flag and SSID together. The regex ignores
        /// case and is anchored only at the end.
        /// </summary>
        private bool ValidateWiFiPersonalModeProperties(List<PropertyDescription> properties)
        {
            bool retVal = true;
            var regex = new Regex(@"system\.(?<ifname>networkinterface_[0-9]+)\.(authentication|passkey|enabled|ssid)$",
                RegexOptions.IgnoreCase);

            // ToDictionary throws ArgumentException if one interface's group holds two properties
            // with the same Name. Nothing in this method catches it.
            foreach (var item in from p in properties
                                 let match = regex.Match(p.AlternateName)
                                 where match.Success
                                 group p by match.Groups["ifname"].Value into q
                                 select new { ifname = q.Key, values = q.ToDictionary(_ => _.Name, _ => _) })
            {
                IonNetInterface netif;
                // Interfaces named in the batch but missing from m_NetIfList are skipped and count
                // as valid.
                if (!m_NetIfList.TryGetValue(item.ifname, out netif))
                    continue;

                item.values.TryGetValue("Authentication", out var authProp);
                item.values.TryGetValue("PassKey", out var passProp);
                item.values.TryGetValue("Enabled", out var enabled);
                item.values.TryGetValue("SSID", out var ssidProp);

                // Enabled reaches the interface only if Value is a boxed bool. Any other type,
                // such as the string "true", is passed as null, as are non-string values for the
                // other three.
                if (!netif.ValidateWiFiPersonalModeConfig(authProp?.Value as string,
                                                          passProp?.Value as string,
                                                          enabled?.Value as bool?,
                                                          ssidProp?.Value as string))
                {
                    retVal = false;
                    // Exactly one property is marked per rejected interface, chosen in the order
                    // PassKey, Authentication, Enabled, SSID.
                    if (passProp != null)
                        passProp.Status = AttributeStatus.invalid;
                    else if (authProp != null)
                        authProp.Status = AttributeStatus.invalid;
                    else if (enabled != null)
                        enabled.Status = AttributeStatus.invalid;
                    else if (ssidProp != null)
                        ssidProp.Status = AttributeStatus.invalid;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same structure as the PEAP validator, but for the Authentication, PathNameCaCert and
        /// PathNamePrivClientCert properties. Each interface that has any of them checks the TLS
        /// combination, and a rejection marks the matching properties of all interfaces invalid.
        /// </summary>
        private bool ValidateWiFiEntepriseTlsModeProperties(List<PropertyDescription> properties)
        {
            bool rc = true;
            Dictionary<string, PropertyDescription> authAttributeMap = new Dictionary<string, PropertyDescription>();
            Dictionary<string, PropertyDescription> rootAttributeMap = new Dictionary<string, PropertyDescription>();
            Dictionary<string, PropertyDescription> privAttributeMap = new Dictionary<string, PropertyDescription>();
            // As in the PEAP validator, the key is this prefix plus exactly one following
            // character.
            string network_core = "networkinterface_";

            foreach (var p in properties)
            {
                foreach (var m_NetIfItem in m_NetIfList)
                {
                    if (p.Name == "Authentication")
                    {
                        int pos = p.AlternateName.IndexOf(network_core);
                        if (pos >= 0)
                        {
                            string name = p.AlternateName.Substring(pos, network_core.Length + 1);
                            if (!authAttributeMap.ContainsKey(name))
                                authAttributeMap.Add(name, p);
                        }
                    }
                }
            }

            foreach (var p in properties)
            {
                foreach (var m_NetIfItem in m_NetIfList)
                {
                    if (p.Name == "PathNameCaCert")
                    {
                        int pos = p.AlternateName.IndexOf(network_core);
                        if (pos >= 0)
                        {
                            string name = p.AlternateName.Substring(pos, network_core.Length + 1);
                            if (!rootAttributeMap.ContainsKey(name))
                                rootAttributeMap.Add(name, p);
                        }
                    }
                }
            }

            foreach (var p in properties)
            {
                foreach (var pos in from m_NetIfItem in m_NetIfList.Cast<KeyValuePair<string, IonNetInterface>>()
                                    where p.Name == "PathNamePrivClientCert"
                                    let pos = p.AlternateName.IndexOf(network_core)
                                    select pos)
                {
                    if (pos >= 0)
                    {
                        var name = p.AlternateName.Substring(pos, network_core.Length + 1);
                        if (!privAttributeMap.ContainsKey(name))
                            privAttributeMap.Add(name, p);
                    }
                }
            }

            foreach (var m_NetIfItem in m_NetIfList)
            {

                authAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valAuth);
                rootAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valRoot);
                privAttributeMap.TryGetValue(m_NetIfItem.Key, out PropertyDescription valPriv);
                if (m_NetIfItem.Value != null)
                {
                    // Absent properties are passed as null, and an interface with none of the
                    // three in the batch is not consulted.
                    if (valAuth != null || valRoot != null || valPriv != null)
                    {
                        if (!m_NetIfItem.Value.ValidateWiFiEntepriseTlsModeConfig(valAuth != null ? Convert.ToString(valAuth?.Value) : null,
                                                                 valRoot != null ? Convert.ToString(valRoot?.Value) : null,
                                                                 valPriv != null ? Convert.ToString(valPriv?.Value) : null))
                        {
                            // Unlike the PEAP log, both certificate paths are written in full.
                            m_Logger.Log(TraceModule.ION_CORE, TraceLevel.IONLEVEL_INFO1, "SystemService::ValidateWiFiEntepriseTlsModeProperties: The auth mode={0} with rootcert={1} and privcert={2} is rejected",
                                valAuth != null ? valAuth.Value.ToString() : "NULL", valRoot != null ? valRoot.Value.ToString() : "NULL", valPriv != null ? valPriv.Value.ToString() : "NULL");
                            foreach (var p in properties)
                            {
                                if (p.Name == "Authentication")
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                                // The CA certificate test uses AlternateName with a case-sensitive
                                // Contains, while the other two compare Name exactly.
                                if (p.AlternateName.Contains("PathNameCaCert"))
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                                if (p.Name == "PathNamePrivClientCert")
                                {
                                    p.Status = AttributeStatus.invalid;
                                }
                            }
                            rc = false;
                        }
                    }
                }

            }

            return rc;
        }

        /// <summary>
        /// Marks HostName as notwritable, but only on Windows and only for the board types listed.
        /// No status is set for any other property, board type or platform. Returns nothing, so
        /// callers must inspect the property statuses.
        /// </summary>
        private void ValidateDeviceSpecificProperties(List<PropertyDescription> properties)
        {
            foreach (PropertyDescription p in properties)
            {
                if (EnvironmentInfo.IsWindowsPlatform())
                {
                    if (p.Name == "HostName")
                    {
                        // The board type is queried once for each HostName property in the list.
                        BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.CurrentBoard);
                        switch (boardType)
                        {
                            case BoardInfoBoardType.IONM:
                            case BoardInfoBoardType.IONXR:
                            case BoardInfoBoardType.IONMP:
                                p.Status = global::Ion.Framework.AttributeStatus.notwritable;
                                break;
                            default:
                                if (boardType == BoardInfoBoardType.IONXD ||
                                    boardType == BoardInfoBoardType.IONXF ||
                                    boardType == BoardInfoBoardType.IONXP ||
                                    boardType == BoardInfoBoardType.IONDSK)
                                { p.Status = global::Ion.Framework.AttributeStatus.notwritable; }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// We need to validate that the Shutdown temp
        /// should always be higher than the recovery temp. If not,
        /// we should trigger a validation error
        /// </summary>
        /// <param name="properties"></param>
        private void ValidateThermalParameters(List<PropertyDescription> properties)
        {
            // Keeps only the two temperature properties, matched case-sensitively by exact
            // AlternateName. When a name appears more than once, GroupBy plus Last keeps the final
            // occurrence, so ToDictionary cannot meet a duplicate key.
            Dictionary<string, PropertyDescription> propMap = properties.Where(param => string.Compare(param.AlternateName, "system.shutdowntemperature") == 0 || string.Compare(param.AlternateName, "system.recoverytemperature") == 0).GroupBy(x => x.AlternateName).Select(group => group.Last()).ToDictionary(x => x.AlternateName);

            if (propMap.Count > 0)
            {
                // Starting from the current settings lets a batch that changes only one
                // temperature be compared with the other's current value.
                var shutdownTemp = this.ShutdownTemperature;
                var recoveryTemp = this.RecoveryTemperature;

                PropertyDescription shutdownTempProp;
                if (propMap.TryGetValue("system.shutdowntemperature", out shutdownTempProp))
                {
                    try
                    {
                        // A value that cannot be converted is ignored. The current setting is used
                        // instead and the property is not marked invalid.
                        shutdownTemp = Convert.ToInt32(shutdownTempProp.Value);
                    }
                    catch
                    {
                        // DO NOTHING.
                    }
                }

                PropertyDescription recoveryTempProp;
                if (propMap.TryGetValue("system.recoverytemperature", out recoveryTempProp))
                {
                    try
                    {
                        recoveryTemp = Convert.ToInt32(recoveryTempProp.Value);
                    }
                    catch
                    {
                        // DO NOTHING.
                    }
                }

                // Equal values also fail. Example: current shutdown 90 and an incoming recovery of
                // 95 give 90 <= 95, so only the recovery property, the one in the batch, is marked
                // invalid.
                if (shutdownTemp <= recoveryTemp)
                {
                    //The shutdown temperature has to be always higher than the recovery temp..
                    if (shutdownTempProp != null)
                    {
                        shutdownTempProp.Status = AttributeStatus.invalid;
                    }

                    if (recoveryTempProp != null)
                    {
                        recoveryTempProp.Status = AttributeStatus.invalid;
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// For each interface named by an ssid or passkey property, collects a tuple of interface
        /// name, current SSID and current PassKey, but only if the interface exists and is
        /// connected.
        /// </summary>
        List<Tuple<string, string, string>> CheckWifiFallback(List<PropertyDescription> properties)
        {
            List<Tuple<string, string, string>> netIFTuple = new List<Tuple<string, string, string>>();
            try
            {
                // Split('.')[1] takes the segment after the first dot, so
                // "system.networkinterface_2.ssid" gives "networkinterface_2". Distinct keeps one
                // entry per interface. EndsWith is case-sensitive.
                List<string> prevWifiNetworkIFs = properties.Where(prop => prop.AlternateName.EndsWith("ssid") || prop.AlternateName.EndsWith("passkey")).Select(
                    prop => prop.AlternateName.Split('.')[1]).Distinct().ToList();
                for (int index = 0; index < prevWifiNetworkIFs.Count; index++)
                {
                    IonNetInterface netIf;
                    if (m_NetIfList.TryGetValue(prevWifiNetworkIFs[index], out netIf) && netIf.IsConnected)
                        netIFTuple.Add(new Tuple<string, string, string>(prevWifiNetworkIFs[index], netIf.SSID, netIf.PassKey));
                }
            }
            catch (Exception ex)
            {
                // An AlternateName without a dot makes the indexer throw while the list is being
                // built. The exception is logged, and the list returned is empty, since no tuple
                // has been added by then.
                m_Logger.Log(TraceModule.ION_CORE, TraceLevel.IONLEVEL_INFO1, string.Format("CheckWifiFallback ex {0}", ex));
            }
            return netIFTuple;
        }
    }
}
