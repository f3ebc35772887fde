/*
 * Manages one Windows network adapter, wired or Wi-Fi. It reads IPv4, DNS, domain and link-speed
 * settings from the adapter's TCP/IP registry key and live adapter data, and applies changes
 * through netsh, WMI, registry writes and the native WLAN API. Setters such as Enabled only record
 * a request in m_ParamsChanged; ApplyAndSaveInternal later turns the pending bits into commands
 * and clears them. A watcher thread polls the adapter every two seconds under m_ConfigLock,
 * updates state and traffic rates, and fires System/IpChange and
 * System/NetworkConnectionStatusChanged. Wi-Fi connection is retried on a separate thread started
 * by EnableNicInternal, and m_ConnectWifiLock serializes ConnectNetworkInterface calls. Emulator
 * and CREATORI56 boards skip most hardware changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;
using System.Text;
using Microsoft.Win32;
using NativeWifi;
using System.Threading;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System.Diagnostics;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    /// <summary>
    /// Each instance tracks one adapter identified by its MAC address. When Windows reports a new
    /// GUID for that MAC, the watcher refreshes m_InterfaceGuid and m_AdapterRegKey.
    /// </summary>
    public class IonNetInterfaceWindows : IonNetInterface
    {
        /// <summary>
        /// Held by LoadInterfaceInfo, by each watcher poll and by ApplyAndSaveInternal, so a poll
        /// does not read settings while they are being reloaded or applied.
        /// </summary>
        private readonly object m_ConfigLock = new object();
        /// <summary>
        /// Serializes ConnectNetworkInterface between the retry thread and ApplyAndSaveInternal,
        /// since both change the WLAN profile and connection.
        /// </summary>
        private readonly object m_ConnectWifiLock = new object();
        /// <summary>
        /// Signaled by StopConnectWifi to end the retry loop. EnableNicInternal resets it before
        /// starting a new thread; otherwise the new loop would exit on its first wait.
        /// </summary>
        private readonly ManualResetEvent m_ConnectWifiStop = new ManualResetEvent(false);
        /// <summary>
        /// Read-only handle to this adapter's Tcpip Parameters\Interfaces key. Every IPv4, DNS and
        /// domain getter reads from it, so it must be open before any of them is called.
        /// </summary>
        private RegistryKey m_AdapterRegKey;
        /// <summary>
        /// Counts calls to ConnectNetworkInterface since the last StopConnectWifi. The retry thread
        /// stops once it reaches c_MaxConnectionAttempt.
        /// </summary>
        private int m_ConnectionAttempt;
        private const int c_MaxConnectionAttempt = 4;
        /// <summary>
        /// Requested enable state stored by the Enabled setter and acted on by
        /// EnsureNetworkInterfaceStatus.
        /// </summary>
        private bool m_SetEnable;
        /// <summary>
        /// Native WLAN handle matched to this adapter. It is null for wired adapters or when no
        /// match was found, and the Wi-Fi paths check for that.
        /// </summary>
        private WlanClient.WlanInterface m_WlanInterface;
        /// <summary>
        /// Last RSSI read by the watcher. It is int.MinValue until the first reading and after a
        /// failed read.
        /// </summary>
        private int m_SignalStrength = int.MinValue;

        /// <summary>
        /// Adapter list shared by all instances and guarded by s_AdapterListLock.
        /// GetNetworkInterface refreshes it once it is at least two seconds old.
        /// </summary>
        private static NetworkInterface[] s_AdapterList = null;
        private static DateTime s_LastRefreshAdapterList = DateTime.Now;
        private static readonly object s_AdapterListLock = new object();
        /// <summary>
        /// ThreadManager id of the Wi-Fi retry thread, or -1 when none is running.
        /// </summary>
        private int m_ConnectWifiThreadId = -1;
        /// <summary>
        /// Measures the time between statistics samples so byte counters can be turned into
        /// per-second rates.
        /// </summary>
        private readonly Stopwatch m_RxTxStopwatch = new Stopwatch();
        /// <summary>
        /// Byte counters from the previous sample, used to compute the per-second deltas.
        /// </summary>
        private ulong m_LastRxOctets = 0;
        private ulong m_LastTxOctets = 0;

        #region Class Initialization and Destruction
        /// <summary>
        /// The twelve counter names registered here are exactly the properties the watcher thread
        /// writes on each poll. The instance then registers its attributes with the ServiceManager
        /// singleton.
        /// </summary>
        public IonNetInterfaceWindows(IonNetworkInfo netInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc,
                                      NetworkInterfaceType interfaceType, bool removable = false)
            : base(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType, removable)
        {
            AddPropertyRegInfo("RxOctets");
            AddPropertyRegInfo("RxUCastPackets");
            AddPropertyRegInfo("RxNUCastPackets");
            AddPropertyRegInfo("RxDiscards");
            AddPropertyRegInfo("RxErrors");
            AddPropertyRegInfo("RxUnknownProtocol");
            AddPropertyRegInfo("TxOctets");
            AddPropertyRegInfo("TxUCastPackets");
            AddPropertyRegInfo("TxNUCastPackets");
            AddPropertyRegInfo("TxDiscards");
            AddPropertyRegInfo("TxErrors");
            AddPropertyRegInfo("TxQueueLen");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Reads return the live state kept by LoadInterfaceInfo, the watcher and the
        /// enable/disable methods. Writes only record the wish and set the Enable flag.
        /// ApplyAndSaveInternal acts on it later through EnsureNetworkInterfaceStatus, and only for
        /// Wi-Fi adapters.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 0,
            HttpServiceName = "system", ServiceName = "SystemService",
            DynamicReadOnly = "DynamicEnabled", IsExportable = false)]
        public override bool Enabled
        {
            get { return m_IsEnabled; }
            set
            {
                m_SetEnable = value;
                m_ParamsChanged |= ParamsChanged.Enable;
            }
        }

        /// <summary>
        /// Named by the attribute's DynamicReadOnly. Returns false only for Wi-Fi adapters and true
        /// for every other type.
        /// </summary>
        public bool DynamicEnabled()
        {
            return InterfaceType != NetworkInterfaceType.Wireless80211;
        }
        #endregion

        #region Re-implementation of Abstract Methods
        /// <summary>
        /// Starts from the GUID and description held in m_Configuration. When a live adapter
        /// matches the MAC, its name, device name, state, GUID and description replace them. A
        /// removable adapter that is absent still reads as enabled but not connected. Throws when
        /// no GUID is known or its registry key is missing, because every getter depends on
        /// m_AdapterRegKey.
        /// </summary>
        protected override void LoadInterfaceInfo()
        {
            lock (m_ConfigLock)
            {
                m_InterfaceGuid = Convert.ToString(m_Configuration[c_InterfaceGUID]);
                m_InterfaceDescription = Convert.ToString(m_Configuration[c_InterfaceDescription]);
                NetworkInterface netiface = GetNetworkInterface();
                if (netiface == null)
                {
                    if (m_IsRemovable)
                    {
                        m_IsEnabled = true;
                        m_IsConnected = false;
                    }
                }
                else
                {
                    m_InterfaceName = netiface.Name;
                    // Wi-Fi adapters keep the type given at construction rather than the one the
                    // adapter reports.
                    if (!m_IsWireless)
                    {
                        m_InterfaceType = netiface.NetworkInterfaceType;
                    }
                    m_DeviceName = netiface.Description;

                    m_IsEnabled = true;
                    m_IsConnected = (netiface.OperationalStatus == OperationalStatus.Up);

                    m_InterfaceGuid = netiface.Id;
                    m_InterfaceDescription = netiface.Description;
                }
                // Opened read-only. The writable handle used for the reset below is opened
                // separately and disposed at once.
                m_AdapterRegKey = Registry.LocalMachine.OpenSubKey(
                    String.Format("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\{0}", m_InterfaceGuid),
                    false);
                if (String.IsNullOrEmpty(m_InterfaceGuid) ||
                    m_AdapterRegKey == null)
                {
                    throw new Exception("Unable to locate the network adapter configuration key.");
                }

                // When IonIO.IsFBWFEnabled is set on a Wi-Fi adapter, the stored DHCP lease values
                // are wiped and DHCP is switched on: EnableDHCP becomes 1, DisableDhcpOnConnect 0
                // and NameServer empty. All three conditions GetDHCPv4Enabled checks then read as
                // DHCP. Failures are only logged.
                if (IonIO.IsFBWFEnabled && IsWireless)
                {
                    try
                    {
                        using (RegistryKey registrySubKey = Registry.LocalMachine.OpenSubKey(
                                    String.Format("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\{0}", m_InterfaceGuid), true))
                        {
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, $"Reset the network registry for interface: {m_InterfaceGuid}");
                            registrySubKey.SetValue("EnableDHCP", 1, RegistryValueKind.DWord);
                            registrySubKey.SetValue("DisableDhcpOnConnect", 0, RegistryValueKind.DWord);
                            registrySubKey.SetValue("DhcpIPAddress", string.Empty, RegistryValueKind.String);
                            registrySubKey.SetValue("DhcpServer", string.Empty, RegistryValueKind.String);
                            registrySubKey.SetValue("DhcpNameServer", string.Empty, RegistryValueKind.String);
                            registrySubKey.SetValue("DhcpDefaultGateway", new string[] { string.Empty }, RegistryValueKind.MultiString);
                            registrySubKey.SetValue("NameServer", string.Empty, RegistryValueKind.String);
                            registrySubKey.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.IonFramework, e);
                    }
                }

                // Get wireless settings
                if (IsWireless)
                {
                    // The scan queued here runs on a pool thread. The available-network list is
                    // read later by GetAvailableSSIDs and GetAvailableSSIDsExtInternal.
                    m_WlanInterface = GetWlanInterface();
                    if (m_WlanInterface != null)
                    {
                        UpdateAvailableSSIDsInternal(m_WlanInterface);
                    }
                }
            }
        }

        /// <summary>
        /// Bridges WMI and the native WLAN API. It first finds the WMI adapter whose MAC equals
        /// m_MacAddress after CleanMacAddress. It then takes the WLAN interface whose GUID, written
        /// as "{...}" in upper case, equals that adapter's WMI GUID. Returns null when there are no
        /// WLAN interfaces, nothing matches, or any step throws; the exception is logged.
        /// </summary>
        private WlanClient.WlanInterface GetWlanInterface()
        {
            IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"GetWlanInterface - Mac: {m_MacAddress}...");
            try
            {
                WlanClient client = new WlanClient();
                IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"WlanClient created");
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapter");
                IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"ManagementClass created");
                ManagementObjectCollection moc = mc.GetInstances();
                IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"ManagementClass GetInstances");
                IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"WLanClient list length: {client.Interfaces.Length}");
                if (client.Interfaces.Length > 0)
                {
                    foreach (ManagementObject mo in moc)
                    {
                        var mbMacAddress = mo["MACAddress"] as string;
                        IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Trace, $"WMI found: {mbMacAddress}");
                        if ((mbMacAddress != null) && (CleanMacAddress(mbMacAddress)).Equals(CleanMacAddress(m_MacAddress)))
                        {
                            var guid = mo["GUID"] as string;
                            if (guid != null)
                            {
                                // The WMI GUID is compared with exact string equality, so it
                                // matches only if it is already braced and upper case.
                                var wlanIface = client.Interfaces.FirstOrDefault(x => $"{{{x.InterfaceGuid}}}".ToUpper().Equals(guid));
                                if (wlanIface != null)
                                {
                                    return wlanIface;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IonLogger.GetInstance().Log(TraceModule.IonFramework, TraceLevel.Error, $"GetWlanInterface - Exception: {exc.Message}");
            }
            return null;
        }

        /// <summary>
        /// Drops every character outside 0-9 and a-f/A-F and upper-cases the rest, so separators
        /// and case do not matter: "aa-bb:cc" becomes "AABBCC".
        /// </summary>
        private static string CleanMacAddress(string macAddress)
        {
            return Regex.Replace(macAddress, "[^a-fA-F0-9]", "").ToUpper();
        }

        /// <summary>
        /// Removes all whitespace and double quotes from a value placed in a netsh or route
        /// argument, so the value stays one token. Null passes through unchanged.
        /// </summary>
        private static string SanitizeCommandValue(string value)
        {
            return value == null ? null : Regex.Replace(value, "[\\s\"]", string.Empty);
        }

        /// <summary>
        /// The attemptConnection argument is not used here.
        /// </summary>
        protected override void InitInternal(bool attemptConnection)
        {
            Load();
            StartNetWatcher();
        }

        /// <summary>
        /// The watcher reads m_AdapterRegKey through the IPv4 getters, so it is stopped before the
        /// key is closed and cleared.
        /// </summary>
        protected override void DisposeInternal()
        {
            StopNetWatcher();
            if (m_AdapterRegKey != null)
            {
                m_AdapterRegKey.Close();
                m_AdapterRegKey = null;
            }
        }

        protected override AccessPointModeinfo GetAccessPointModeinfo()
        {
            return AccessPointModeinfo.None;
        }

        /// <summary>
        /// DHCP counts as on only when EnableDHCP is 1, DisableDhcpOnConnect is absent or not 1,
        /// and NameServer is empty. A missing EnableDHCP gives false. For example, EnableDHCP=1
        /// with any static NameServer entry still returns false, so a manual DNS setting makes the
        /// adapter read as static.
        /// </summary>
        protected override bool GetDHCPv4Enabled()
        {
            bool result = false;

            object dhcpEnabled = m_AdapterRegKey.GetValue("EnableDHCP");
            object dhcpDisableDhcpOnConnect = m_AdapterRegKey.GetValue("DisableDhcpOnConnect");
            string nameServer = (string) m_AdapterRegKey.GetValue("NameServer");

            if (dhcpEnabled != null)
            {
                result = (Convert.ToInt32(dhcpEnabled) == 1);
            }

            if (dhcpDisableDhcpOnConnect != null)
            {
                result &= !(Convert.ToInt32(dhcpDisableDhcpOnConnect) == 1);
            }

            result &= (string.IsNullOrEmpty(nameServer));

            return result;
        }

        protected override bool GetDHCPv6Enabled()
        {
            // Not implemented
            return false;
        }

        /// <summary>
        /// With DHCP on, the address comes from DhcpIPAddress; otherwise the IPAddress multi-string
        /// is scanned. An empty result falls back to c_IccGateway, and that value triggers the
        /// automatic private addressing lookup below.
        /// </summary>
        protected override string GetIPv4Address()
        {
            string result = c_IccGateway;

            if (GetDHCPv4Enabled())
            {
                result = (string) m_AdapterRegKey.GetValue("DhcpIPAddress");
                if (String.IsNullOrEmpty(result))
                {
                    result = c_IccGateway;
                }
            }
            else
            {
                string[] values = (string[])m_AdapterRegKey.GetValue("IPAddress");
                if(values != null) {
                    // IPv4 entries are taken in order, stopping at the first one that is not
                    // link-local. A link-local entry followed by a routable one returns the
                    // routable one. With only link-local entries, the last one is returned.
                    foreach (string value in values) {
                        if (!String.IsNullOrEmpty(value)) {
                            IPAddressEx address = IPAddressEx.Parse(value);
                            if (address.AddressFamily == AddressFamily.InterNetwork) {
                                result = value;
                                if (!address.IsIPv4Linklocal) {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // When the registry gave nothing, an adapter using automatic private addressing
            // reports its first unicast address starting with 169.254 instead.
            if (result == c_IccGateway)
            {
                NetworkInterface netiface = GetNetworkInterface();
                if ((netiface != null) && (netiface.GetIPProperties().GetIPv4Properties().IsAutomaticPrivateAddressingActive))
                {
                    // find IP starting with '169.254'
                    foreach (UnicastIPAddressInformation unicastAddressInfo in netiface.GetIPProperties().UnicastAddresses)
                    {
                        var unicastAddress = unicastAddressInfo.Address;
                        if (unicastAddress.ToString().StartsWith("169.254"))
                        {
                            result =unicastAddress.ToString();
                            break;
                        }
                    }
                }
            }

            return result;
        }

        protected override string GetIPv6Address()
        {
            return "::0";
        }

        protected override string GetIPv4SubnetMask()
        {
            string result = "255.0.0.0";

            if (GetDHCPv4Enabled())
            {
                result = (string) m_AdapterRegKey.GetValue("DhcpSubnetMask");
                if (String.IsNullOrEmpty(result) || (String.Compare(result, c_IccGateway) == 0))
                {
                    result = "255.0.0.0";
                }
            }
            else
            {
                string[] ipaddresses = (string[])m_AdapterRegKey.GetValue("IPAddress");
                string[] subnets = (string[])m_AdapterRegKey.GetValue("SubnetMask");
                int index = 0;

                if (ipaddresses != null && subnets != null) {
                    foreach (string ipaddress in ipaddresses) {
                        if (!String.IsNullOrEmpty(ipaddress)) {
                            IPAddressEx address = IPAddressEx.Parse(ipaddress);
                            if (address.AddressFamily == AddressFamily.InterNetwork) {
                                result = subnets[index];
                                if (String.IsNullOrEmpty(result) || (String.Compare(result, c_IccGateway) == 0)) {
                                    result = "255.0.0.0";
                                }
                                if (!address.IsIPv4Linklocal) {
                                    break;
                                }
                            }
                        }
                        // index advances for every entry, including empty and IPv6 ones, so it
                        // stays aligned with the SubnetMask array. The break above leaves it on
                        // the chosen entry.
                        index++;
                    }
                }
            }
            return result;
        }

        protected override string GetIPv6SubnetMask()
        {
            return "::0";
        }

        /// <summary>
        /// Returns the first DhcpDefaultGateway or DefaultGateway entry, depending on the DHCP
        /// state. A missing list, an empty list or an empty first entry gives c_IccGateway. Only
        /// the first gateway is reported.
        /// </summary>
        protected override string GetIPv4Gateway()
        {
            string result = c_IccGateway;
            string[] gateway;

            if (GetDHCPv4Enabled())
            {
                gateway = (string[]) m_AdapterRegKey.GetValue("DhcpDefaultGateway");
            }
            else
            {
                gateway = (string[]) m_AdapterRegKey.GetValue("DefaultGateway");
            }

            if ((gateway != null) && (gateway.Length >= 1))
            {
                result = gateway[0];
                if (String.IsNullOrEmpty(result))
                {
                    result = c_IccGateway;
                }
            }
            return result;
        }

        protected override string GetIPv6Gateway()
        {
            return "::0";
        }

        /// <summary>
        /// True when either DNS getter finds a server. Both fall back from NameServer to
        /// DhcpNameServer, so DHCP-supplied servers count too.
        /// </summary>
        protected override bool GetAutomaticDns()
        {
            bool result = false;
            if ((String.Compare(GetIPv4PrimaryDNS(), c_IccGateway) != 0) ||
                (String.Compare(GetIPv4SecondaryDNS(), c_IccGateway) != 0))
			{
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Prefers the static NameServer and falls back to DhcpNameServer. The list is split on
        /// spaces and commas with empty pieces dropped, so "a,b c" yields a here and b in
        /// GetIPv4SecondaryDNS.
        /// </summary>
        protected override string GetIPv4PrimaryDNS()
        {
            string result = c_IccGateway;
            string nameServers = (string) m_AdapterRegKey.GetValue("NameServer");

            if (String.IsNullOrEmpty(nameServers))
            {
                nameServers = (string) m_AdapterRegKey.GetValue("DhcpNameServer");
            }

            if (!String.IsNullOrEmpty(nameServers))
            {
                string[] dns = nameServers.Split(
                    new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (dns.Length >= 1)
                {
                    result = dns[0];
                    if (String.IsNullOrEmpty(result))
                    {
                        result = c_IccGateway;
                    }
                }
            }
            return result;
        }

        protected override string GetIPv6PrimaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Same lookup as GetIPv4PrimaryDNS, but takes the second entry, so a one-entry list
        /// returns c_IccGateway.
        /// </summary>
        protected override string GetIPv4SecondaryDNS()
        {
            string result = c_IccGateway;
            string nameServers = (string) m_AdapterRegKey.GetValue("NameServer");

            if (String.IsNullOrEmpty(nameServers))
            {
                nameServers = (string) m_AdapterRegKey.GetValue("DhcpNameServer");
            }

            if (!String.IsNullOrEmpty(nameServers))
            {
                string[] dns = nameServers.Split(
                    new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (dns.Length >= 2)
                {
                    result = dns[1];
                    if (String.IsNullOrEmpty(result))
                    {
                        result = c_IccGateway;
                    }
                }
            }
            return result;
        }

        protected override string GetIPv6SecondaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Reads only DhcpNameServer and ignores any static NameServer, so it reports what DHCP
        /// supplied even when static servers override it.
        /// </summary>
        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            string result = c_IccGateway;

            string nameServers = (string) m_AdapterRegKey.GetValue("DhcpNameServer");
            if (!String.IsNullOrEmpty(nameServers))
            {
                string[] dns = nameServers.Split(
                    new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (dns.Length >= 1)
                {
                    result = dns[0];
                    if (String.IsNullOrEmpty(result))
                    {
                        result = c_IccGateway;
                    }
                }
            }
            return result;
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Second entry of DhcpNameServer, or c_IccGateway when fewer than two are listed.
        /// </summary>
        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            string result = c_IccGateway;

            string nameServers = (string) m_AdapterRegKey.GetValue("DhcpNameServer");
            if (!String.IsNullOrEmpty(nameServers))
            {
                string[] dns = nameServers.Split(
                    new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (dns.Length >= 2)
                {
                    result = dns[1];
                    if (String.IsNullOrEmpty(result))
                    {
                        result = c_IccGateway;
                    }
                }
            }
            return result;
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return "::0";
        }

        protected override bool GetAutomaticDefaultDomain()
        {
            return false;
        }

        /// <summary>
        /// A static Domain wins. DhcpDomain is used only when Domain is missing or empty, and the
        /// result may still be null.
        /// </summary>
        protected override string GetDefaultDomainName()
        {
            string result = (string) m_AdapterRegKey.GetValue("Domain");

            if (String.IsNullOrEmpty(result))
            {
                result = (string) m_AdapterRegKey.GetValue("DhcpDomain");
            }

            return result;
        }

        protected override string GetAutomaticDefaultDomainName()
        {
            return (string) m_AdapterRegKey.GetValue("DhcpDomain");
        }

        /// <summary>
        /// Returns a string listing the advertised speeds. Emulator and CREATORI56 always report
        /// 10/100/1000. Otherwise a stored m_NicSpeed is returned as is. When it is empty, Ethernet
        /// adapters read AutoNegAdvertised from the matching adapter class registry subkey, and the
        /// current link speed decides only when no subkey matches. Non-Ethernet adapters with no
        /// stored value return it unchanged.
        /// </summary>
        protected override string GetNicSpeed()
        {
            string result = m_NicSpeed;
            bool isFixNicSpeed = ConfigurationSettings.GetInstance().IsEmulator || BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56;
            if (isFixNicSpeed)
            {
                result = "10/100/1000";
            }

            if(string.IsNullOrEmpty(result))
            {
	            // Read before the search, but used only when no registry subkey matches this
	            // adapter.
	            uint currentNicSpeed = GetCurrentNicSpeed();

                if (InterfaceType == NetworkInterfaceType.Ethernet)
                {
                    bool foundRegKey = false;
                    // Default used when the matching subkey has no AutoNegAdvertised value; it
                    // maps to 10/100/1000 below.
                    int advertised = 47;

                    NetworkInterface netinf = GetNetworkInterface();
                    if (netinf != null)
                    {
                        String id = netinf.Id;
                        // Each subkey of this class key is checked for a NetCfgInstanceId equal to
                        // the adapter Id, and the scan stops at the first match.
                        using (RegistryKey root =
                            Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}"))
                        {
                            foreach (String subkeyName in root.GetSubKeyNames())
                            {
                                using (RegistryKey subkey = root.OpenSubKey(subkeyName, true))
                                {
                                    if ((subkey.GetValue("NetCfgInstanceId") as string) == id)
                                    {
                                        var foundkey = false;
                                        foundRegKey = true;

                                        // get the subkeyvalues and look for the key "AutoNegAdvertised"
                                        string[] subkeyValues = subkey.GetValueNames();
                                        for (int k = 0; !foundkey && k < subkeyValues.Length; k++)
                                        {
                                            if (subkeyValues[k].CompareTo("AutoNegAdvertised") == 0)
                                            {
                                                // The value is parsed from its text form, so a
                                                // string or a numeric registry value both work. A
                                                // non-numeric value throws.
                                                advertised = int.Parse(Convert.ToString(subkey.GetValue("AutoNegAdvertised")));
                                                foundkey = true;
                                            }

                                        }
                                    }
                                }

                                if (foundRegKey)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (foundRegKey)
                    {
                        // Only 3, 15 and 47 are accepted, the inverse of the mapping in
                        // SetNicSpeed. Any other stored code throws to the caller.
                        switch (advertised)
                        {
                            case 3:
                                result = "10";
                                break;
                            case 15:
                                result = "10/100";
                                break;
                            case 47:
                                result = "10/100/1000";
                                break;
                            default:
                                throw new Exception("Invalid/unsupported ethernet network speed.");
                        }
                    }
                    else
                    {
	                    // Maps the link speed in Mbps. A 1 Gbps link gives 1000 and so
	                    // "10/100/1000". 0, from no adapter or a zero speed, gives an empty
	                    // string. Any other speed, such as 2500, throws.
	                    switch (currentNicSpeed) {
		                    case 0: {
			                    result = "";
			                    break;
		                    }
		                    case 10: {
			                    result = "10";
			                    break;
		                    }
		                    case 100: {
			                    result = "10/100";
			                    break;
		                    }
		                    case 1000: {
			                    result = "10/100/1000";
			                    break;
		                    }
		                    default: {
			                    throw new Exception("Invalid/unsupported ethernet network speed.");
		                    }
	                    }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a speed string to an AutoNegAdvertised code (10 to 3, 10/100 to 15, 10/100/1000
        /// or empty to 47) and writes it with WaitAutoNegComplete into the adapter's class subkey.
        /// Does nothing on emulator, CREATORI56 or Wi-Fi. An unknown string throws before the try
        /// and so reaches the caller; later failures are only logged.
        /// </summary>
        protected void SetNicSpeed(string speed)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator ||
                BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56)
            {
                return;
            }

            if (m_IsWireless)
            {
                return;
            }

            bool exceptionthrown = true;
            bool foundRegKey = false;
            string settingvalue;

            if (String.Compare(speed, "10") == 0)
            {
                settingvalue = "3";
            }
            else if (String.Compare(speed, "10/100") == 0)
            {
                settingvalue = "15";
            }
            else if (String.Compare(speed, "10/100/1000") == 0)
            {
                settingvalue = "47";
            }
            else if (String.IsNullOrEmpty(speed))
            {
                settingvalue = "47";
            }
            else
            {
                throw new Exception("Invalid NIC speed value.");
            }

            try
            {
                bool isRestartRequired = false;

                // When the adapter is absent this throws into the catch below, so nothing is
                // written.
                String id = GetNetworkInterface().Id;
                using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}"))
                {
                    string[] subkeyRoots = root.GetSubKeyNames();
                    bool foundsubkey = false;
                    foreach (String subkeyName in subkeyRoots)
                    {
                        using (RegistryKey subkey = root.OpenSubKey(subkeyName, true))
                        {
                            if ((subkey.GetValue("NetCfgInstanceId") as string) == id)
                            {
                                foundsubkey = true;

                                foundRegKey = true;
                                exceptionthrown = false;
                                try
                                {
                                    // The stored value is compared as a string. A value of another
                                    // registry kind reads as null and so counts as changed, which
                                    // forces the restart.
                                    string currentSetting = subkey.GetValue("AutoNegAdvertised") as string;
                                    if (currentSetting != settingvalue)
                                    {
                                        isRestartRequired = true;
                                    }
                                }
                                catch { }
                                subkey.SetValue("AutoNegAdvertised", settingvalue, RegistryValueKind.String); // Set Speed 10/100/1000, QUAD
                                subkey.SetValue("WaitAutoNegComplete", "1", RegistryValueKind.String); // Negotiation falgs

                                break;
                            }
                        }

                        if (foundsubkey)
                        {
                            break;
                        }
                    }
                }

                // A missing subkey ends without writing or restarting. The restart below runs only
                // when the stored code actually changed.
                if (!foundRegKey)
                {
                    exceptionthrown = false;
                }

                if (!exceptionthrown && isRestartRequired)
                {
                    // Apparently need to disable and enable the NIC to have it take effect!
                    RestartNic();
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, $"Nic speed exception");
                m_Logger.Log(TraceModule.IonFramework, e);
            }
        }

        /// <summary>
        /// NetworkInterface.Speed is in bits per second, so dividing by 1,000,000 gives Mbps:
        /// 100000000 becomes 100. Returns 0 when the adapter is absent.
        /// </summary>
        protected override uint GetCurrentNicSpeed()
        {
            NetworkInterface netiface = GetNetworkInterface();
            if (netiface != null)
            {
                return (uint) (netiface.Speed / 1000000); // bits to megabits
            }

            return 0;
        }

        /// <summary>
        /// Queues a fresh scan, then reads the current available-network list and joins the
        /// distinct names with commas, in list order. A name listed several times appears once. Any
        /// exception yields an empty string, and a wired adapter with no WLAN handle also gives
        /// one.
        /// </summary>
        protected override string GetAvailableSSIDs()
        {
            List<String> foundSSIDs = new List<string>();
            StringBuilder result = new StringBuilder();
            try
            {
                if (m_WlanInterface != null)
                {
                    // The scan runs asynchronously on a pool thread, so the list read below is
                    // whatever Windows holds at this moment.
                    UpdateAvailableSSIDsInternal(m_WlanInterface);

                    WlanClient.WlanInterface wlanIface = m_WlanInterface;
                    var networks = wlanIface.GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);
                    foreach (var network in networks)
                    {
                        string ssid = GetDot11SsidName(network.dot11Ssid);
                        if (!foundSSIDs.Contains(ssid))
                        {
                            foundSSIDs.Add(ssid);
                            if (result.Length == 0)
                            {
                                result.Append(ssid);
                            }
                            else
                            {
                                result.AppendFormat(",{0}", ssid);
                            }
                        }
                    }
                }
            }
            catch
            {
                result.Clear();
            }
            return result.ToString();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Converts each SSID byte to one char, dropping control characters and turning commas into
        /// spaces so names can be joined with commas. Bytes 'a', ',', 'b' give "a b".
        /// </summary>
        private string GetDot11SsidName(Wlan.Dot11Ssid dot11Ssid)
        {
            string result = string.Empty;
            for (int i = 0; i < dot11Ssid.SSIDLength; i++)
            {
                char ch = Convert.ToChar(dot11Ssid.SSID[i]);

                if (!Char.IsControl(ch))
                {
                    if (ch == ',')
                    {
                        // CSV files can't have commas in plain text.  Need to convert this to a space.
                        result += " ";
                    }
                    else
                    {
                        result += ch;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Finds the raw 32-byte SSID of a visible network whose display name, after
        /// GetDot11SsidName's conversion, equals ssidName. Returns SSIDLength 0 when nothing
        /// matches, there is no WLAN handle, or the lookup throws.
        /// </summary>
        private Wlan.Dot11Ssid GetDot11Ssid(string ssidName)
        {
            Wlan.Dot11Ssid result = new Wlan.Dot11Ssid();
            result.SSID = new byte[32];
            result.SSIDLength = 0;

            try
            {
                if (m_WlanInterface != null)
                {
                    WlanClient.WlanInterface wlanIface = m_WlanInterface;

                    var networks = wlanIface.GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);
                    foreach (var network in networks)
                    {
                        var net = network;

                        if (GetDot11SsidName(net.dot11Ssid) == ssidName)
                        {
                            // Copying the raw bytes keeps any characters GetDot11SsidName altered,
                            // so the connect call uses the network's exact SSID.
                            Array.Copy(network.dot11Ssid.SSID, result.SSID, 32);
                            result.SSIDLength = network.dot11Ssid.SSIDLength;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Waits two seconds before each attempt. Exits when m_ConnectWifiStop is signaled, when
        /// ConnectNetworkInterface reports a connect request, or when the counter reaches
        /// c_MaxConnectionAttempt. From a reset counter, four failed attempts end the loop after
        /// about eight seconds. An exception skips the limit check for that round; if it happens on
        /// the fourth attempt, the check fires after the fifth.
        /// </summary>
        private void ConnectWifiThread()
        {
            while (!m_ConnectWifiStop.WaitOne(2000, true))
            {
                lock (m_ConnectWifiLock)
                {
                    try
                    {
                        if (ConnectNetworkInterface())
                        {
                            break;
                        }

                        if (m_ConnectionAttempt >= c_MaxConnectionAttempt)
                        {
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace,
                                $"Max connection attempts ({c_MaxConnectionAttempt}) reached. Stopping Wi-Fi connection attempts.");
                            break;
                        }
                        
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace,
                            "Failed to connect Wi-Fi interface because of exception : " + e);
                    }

                }
            }
        }

        /// <summary>
        /// Counts the attempt first, even when there is no WLAN handle. It drops any current
        /// association, queues a scan, writes an all-user profile and requests a profile
        /// connection. This happens only for WPA2 Personal AES with SSID and passkey, or WPA2
        /// Enterprise MSCHAPv2 that also has a username. True means the connect request was issued,
        /// not that association succeeded; every other mode or missing field returns false.
        /// </summary>
        private bool ConnectNetworkInterface()
        {
            m_ConnectionAttempt++;
            bool result = false;

            if (m_WlanInterface == null)
            {
                return false;
            }

            WlanClient.WlanInterface wlanIface = m_WlanInterface;
            try
            {
                // Errors from disconnecting are ignored so the connect can still proceed.
                wlanIface.Disconnect();
            }
            catch
            {
            }

            if (m_IsWireless)
            {
                try
                {
                    m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "-- Scan for network interface --");
                    UpdateAvailableSSIDsInternal(m_WlanInterface);
                }
                catch
                {
                }
            }

            if (((m_Authentication == AuthenticationMode.WPA2Personal_AES) &&
                 !String.IsNullOrEmpty(PassKey) && !String.IsNullOrEmpty(SSID)) ||
                ((m_Authentication == AuthenticationMode.WPA2Enterprise_MSCHAPv2) &&
                 !String.IsNullOrEmpty(PassKey) && !String.IsNullOrEmpty(SSID) && !String.IsNullOrEmpty(Username)))
            {
                // SetWirelessProfile checks the same fields again. It fills m_WirelessProfile and,
                // for Enterprise, m_WirelessUserCredential.
                if (SetWirelessProfile())
                {
                    // The true argument overwrites any existing profile of the same name.
                    wlanIface.SetProfile(Wlan.WlanProfileFlags.AllUser, m_WirelessProfile, true);
                    if (m_Authentication == AuthenticationMode.WPA2Enterprise_MSCHAPv2)
                    {
                        wlanIface.SetUserInfo(m_SSID, m_WirelessUserCredential);
                    }

                    Wlan.Dot11Ssid dot11Ssid = GetDot11Ssid(SSID);
                    // When the raw SSID is known it is passed along. Otherwise the overload with
                    // only the profile name is used, as happens when the network is not in the
                    // current list.
                    if (dot11Ssid.SSIDLength > 0)
                    {
                        wlanIface.Connect(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, SSID, dot11Ssid);
                    }
                    else
                    {
                        wlanIface.Connect(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, SSID);
                    }
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Resets the attempt counter in every case. If a retry thread is running, it signals the
        /// stop event and asks ThreadManager to stop the thread within 5000 ms. The event stays
        /// signaled until EnableNicInternal resets it.
        /// </summary>
        protected void StopConnectWifi()
        {
            m_ConnectionAttempt = 0;
            // Stop thread
            if (m_ConnectWifiThreadId != -1)
            {
                m_ConnectWifiStop.Set();
                ThreadManager.GetInstance().StopThread(m_ConnectWifiThreadId, 5000);
                m_ConnectWifiThreadId = -1;
            }
        }

        /// <summary>
        /// On emulator or CREATORI56, returns true without touching hardware. Otherwise it calls
        /// WMI's Enable method, where ReturnValue 0 means success, and restarts the Wi-Fi retry
        /// thread whatever the result. A wired adapter has no WLAN handle, so its thread makes four
        /// failing attempts and ends. The state-change notification is sent even when no WMI
        /// adapter matched. The return value is the resulting m_IsEnabled.
        /// </summary>
        protected override bool EnableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator ||
                BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56)
            {
                return true;
            }

            ManagementObject managementObject = GetNetworkInterfaceWMI();
            if (managementObject != null)
            {
                int retval = Convert.ToInt32(managementObject.InvokeMethod("Enable", null, null)["ReturnValue"]);

                // Stopping first leaves one retry thread at most and zeroes the counter. The event
                // is reset only after that, because StopConnectWifi sets it.
                StopConnectWifi();

                // Connect wifi
                // Start thread
                m_ConnectWifiStop.Reset();
                m_ConnectWifiThreadId = ThreadManager.GetInstance().CreateThread("ConnectWifi - " + InterfaceName, new ThreadStart(ConnectWifiThread), true, null);

                if (retval == 0)
                {
                    m_IsEnabled = true;
                }
                else
                {
                    m_Logger.Log(TraceModule.IonFramework, TraceLevel.Warning, "Failed to enable the network interface.");
                }
            }

            SendNetworkInterfaceStateChanged();

            return m_IsEnabled;
        }

        /// <summary>
        /// Counterpart of EnableNicInternal using WMI's Disable method; it does not stop the Wi-Fi
        /// retry thread. Returns true when the adapter ends up marked disabled, including when no
        /// WMI adapter matched and it was already marked disabled.
        /// </summary>
        protected override bool DisableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator ||
                BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56)
            {
                return true;
            }


            ManagementObject managementObject = GetNetworkInterfaceWMI();
            if (managementObject != null)
            {
                int retval = Convert.ToInt32(managementObject.InvokeMethod("Disable", null, null)["ReturnValue"]);
                if (retval == 0)
                {
                    m_IsEnabled = false;
                }
                else
                {
                    m_Logger.Log(TraceModule.IonFramework, TraceLevel.Warning, "Failed to disable the network interface.");
                }
            }

            SendNetworkInterfaceStateChanged();

            return !m_IsEnabled;
        }

        /// <summary>
        /// Enable runs only if disable succeeded, so a failed disable leaves the adapter as it was
        /// and returns false.
        /// </summary>
        protected override bool RestartNicInternal()
        {
            if (DisableNicInternal() && EnableNicInternal())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maintains the ICC setup, only when ICC is enabled and not on emulator or CREATORI56, and
        /// re-enables a disabled adapter first. A public adapter gets a persistent route for
        /// c_IccStart/c_IccSubnet through its own IPv4 address, plus fixed static ARP entries. A
        /// non-public adapter whose address, mask or gateway differs from the ICC constants is
        /// reset to them and applied.
        /// </summary>
        protected override void RefreshIccInformationInternal()
        {
            if ((ConfigurationSettings.GetInstance().IsEmulator) ||
                (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56))
            {
                return;
            }

            if (!m_IccEnabled)
            {
                return;
            }

            if (!m_IsEnabled)
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Re-enabling ICC interface...");
                EnableNic();
            }

            if (m_IsPublic)
            {
                // Add an altitude route for the subnet
                ProcessStartInfo procInfo = new ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.CreateNoWindow = false;
                procInfo.WindowStyle = ProcessWindowStyle.Hidden;

                procInfo.FileName = "route";
                // The existing route to c_IccStart is removed first, so the persistent route
                // always goes through the current IPv4 address.
                procInfo.Arguments = String.Format("delete {0}", c_IccStart);
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }

                // -p makes the route persistent and METRIC 10 sets its cost. IPv4Address passes
                // through SanitizeCommandValue so it stays one argument. Each command is awaited
                // before the next one starts.
                procInfo.Arguments = String.Format("-p add {0} MASK {1} {2} METRIC 10", c_IccStart, c_IccSubnet, SanitizeCommandValue(IPv4Address));
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }

                // Add ARP mappings for the subnet
                procInfo.FileName = "arp";

                // These four static ARP entries are added with fixed values on every refresh of a
                // public ICC adapter.
                procInfo.Arguments = "-s 198.18.2.1 00-22-cb-ff-ff-10";
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }

                procInfo.Arguments = "-s 198.18.3.1 00-22-cb-ff-ff-20";
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }

                procInfo.Arguments = "-s 198.18.4.1 00-22-cb-ff-ff-30";
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }

                procInfo.Arguments = "-s 198.18.5.1 00-22-cb-ff-ff-40";
                using (Process process = Process.Start(procInfo))
                {
                    process.WaitForExit();
                }
            }
            else if ((IPv4Address != c_IccAddress) ||
                     (IPv4SubnetMask != c_IccSubnet) ||
                     (IPv4Gateway != c_IccGateway))
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Restoring ICC interface config...");
                // ApplyAndSaveInternal also forces these same constants for a non-public ICC
                // adapter, so the restored values are what reaches netsh.
                DHCPv4Enabled = false;
                IPv4Address = c_IccAddress;
                IPv4SubnetMask = c_IccSubnet;
                IPv4Gateway = c_IccGateway;
                ApplyAndSave();
            }
        }

        /// <summary>
        /// Runs netsh lan show interfaces and scans the lines for the adapter GUID, written
        /// lower-case and without braces. It returns the trimmed text after the colon on the next
        /// line containing State, so "State : Connected" gives "Connected". If neither the GUID nor
        /// a later State line is found, the whole command output is returned.
        /// </summary>
        protected override string GetDot3Status()
        {
            var result = "";
            var strInterfaceGuid = InterfaceGuid.Trim("{}".ToCharArray()).ToLower();
            var foundinterface = false;

            RunNetCommand("lan show interfaces", out result);

            foreach (var line in result.Split("\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                if (!foundinterface)
                {
                    if (line.Contains(strInterfaceGuid))
                    {
                        foundinterface = true;
                    }
                }
                else
                {
                    if (line.Contains("State"))
                    {
                        result = line.Split(":".ToCharArray())[1].Trim();
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Polls the adapter by MAC every two seconds until m_NetWatcherStop is set and compares
        /// each snapshot with the previous one. Changes in presence, link or IPv4 settings update
        /// the stored addresses, fire System/IpChange, refresh ICC and save. Link, internet or
        /// signal changes fire System/NetworkConnectionStatusChanged with flags. Each poll also
        /// turns byte counters into per-second rates, and any exception in a poll is logged at
        /// Trace while the loop continues.
        /// </summary>
        protected override void NetWatcherThread()
        {
            bool oldExists = false;
            bool oldConnected = false;
            bool oldDhcp = false;
            string oldIp = c_IccGateway;
            string oldSubnet = c_IccGateway;
            string oldGateway = c_IccGateway;

            bool newExists;
            bool newConnected;
            bool newDhcp = false;

            string newIp = string.Empty;
            string newSubnet = string.Empty;
            string newGateway = string.Empty;

            TraceLevel dcLogLevel = TraceLevel.Debug;

            int signalStrength = m_SignalStrength;
            int oldSignalStrength = signalStrength;

            bool oldInternetConnected = false;
            bool internetConnected;

            // Parsed once. The MAC is the key for every poll, so the adapter is found even after
            // its GUID or name changes.
            PhysicalAddress interfacePA = PhysicalAddress.Parse(m_MacAddress);
            NetworkAdapterInfo adapterInfo;

            adapterInfo = IPHelper.GetBasicNetworkAdapterInfo(AddressFamily.InterNetwork, interfacePA);
            if (adapterInfo != null)
            {
                oldExists = true;
                // A removable adapter starts as not connected, so if it is up, the first poll
                // reports a connection and fires both events.
                oldConnected = (!m_IsRemovable && (adapterInfo.OperStatus == OperationalStatus.Up));
                oldDhcp = GetDHCPv4Enabled();
                oldIp = GetIPv4Address();
                oldSubnet = GetIPv4SubnetMask();
                oldGateway = GetIPv4Gateway();
                oldInternetConnected = (oldConnected && UpdateInternetConnectionState());
            }

            // check LAN 1 interface only for Windows SKU B. Customer for this SKU has power management problem.
            if (m_Board == BoardInfoBoardType.CREATORPROB) 
            {
                // Applies only on CREATORPROB boards to the interface named LAN 1, once each time
                // the watcher starts. A failed PowerShell command registers a critical health
                // check with an error code and the watcher carries on.
                if (string.Compare(m_InterfaceName, "LAN 1", true) == 0)
	            {
		            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Disabling Selective Suspend for LAN 1");
		            if (RunPowershellCommand("Disable-NetAdapterPowerManagement -Name 'LAN 1' -SelectiveSuspend"))
		            {
			            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Selective Suspend disabled for LAN 1");
		            }
		            else
		            {
			            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Error, "ERROR: Selective Suspend could not be disabled for LAN 1");
			            IHealthCheckManager healthCheck = HealthCheckManager.GetInstance();
                    	healthCheck.Register(m_InterfaceName, "internalservice", m_InterfaceName, "Internal Services");
                    	healthCheck[m_InterfaceName] = HealthCheckState.critical;

                    	healthCheck.AddErrorCode(
	                    	m_InterfaceName,
	                    	"LAN 1 hardware malfunction detected, interface may not connect.",
	                    	HealthCheckErrorCode.internal_error);
		            }
	            }
            }

            while (!m_NetWatcherStop.WaitOne(2000, true))
            {
                try
                {
                    // Held for the whole poll so LoadInterfaceInfo and ApplyAndSaveInternal cannot
                    // change the key or settings partway through.
                    lock (m_ConfigLock)
                    {
                        // Get data
                        bool firechangestatus = false;
                        System_NetworkConnectionStatusChangedFlags connectionStatus =
                            System_NetworkConnectionStatusChangedFlags.None;

                        // Each poll starts from absent and disconnected defaults, so an adapter
                        // that vanished reads as absent with c_IccGateway addresses.
                        newExists = false;
                        newConnected = false;
                        newDhcp = false;

                        newIp = c_IccGateway;
                        newSubnet = c_IccGateway;
                        newGateway = c_IccGateway;
                        internetConnected = false;

                        adapterInfo = IPHelper.GetBasicNetworkAdapterInfo(AddressFamily.InterNetwork, interfacePA);
                        if (adapterInfo != null)
                        {
                            newExists = true;
                            newConnected = (adapterInfo.OperStatus == OperationalStatus.Up);

                            // * Interface GUID
                            if (m_InterfaceGuid != adapterInfo.Id)
                            {
                                // Update interface GUID and registry object
                                m_InterfaceGuid = adapterInfo.Id;
                                // The getters read m_AdapterRegKey, so when Windows reports a new
                                // GUID the key is reopened before they run.
                                if (m_AdapterRegKey != null)
                                {
                                    m_AdapterRegKey.Close();
                                }
                                m_AdapterRegKey = Registry.LocalMachine.OpenSubKey(
                                    String.Format("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\{0}", m_InterfaceGuid),
                                    false);
                            }

                            // * Interface name
                            m_InterfaceName = adapterInfo.Name;

                            newDhcp = GetDHCPv4Enabled();
                            newIp = GetIPv4Address();
                            newSubnet = GetIPv4SubnetMask();
                            newGateway = GetIPv4Gateway();
                            internetConnected = (newConnected && UpdateInternetConnectionState());
                        }

                        if ((newExists != oldExists) ||
                            (newConnected != oldConnected))
                        {
                            m_LastConnStatusChange = Environment.TickCount;
                        }

                        // Published state follows each poll directly. Enabled here means the
                        // adapter was found, not the configured wish.
                        m_IsEnabled = newExists;
                        m_IsConnected = newConnected;
                        m_IsConnectedToInternet = internetConnected;

                        if (newExists && !oldExists)
                        {
                            m_DeviceName = adapterInfo.Description;
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Interface enabled: {0}", InterfaceName);
                            firechangestatus = true;
                        }
                        if (newConnected && (!oldConnected))
                        {
                            // Resetting oldIp means the event after a reconnect reports
                            // c_IccGateway as the previous address, and any real new address
                            // counts as a change.
                            oldIp = c_IccGateway;
                            m_Logger.Log(TraceModule.IonFramework, dcLogLevel, "Interface connected: {0}", InterfaceName);
                            m_Logger.Log(TraceModule.IonFramework, dcLogLevel, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                            connectionStatus |= System_NetworkConnectionStatusChangedFlags.PhysicalLinkChanged;
                            firechangestatus = true;
                        }

                        if ((newDhcp != oldDhcp) ||
                            (newIp != oldIp) ||
                            (newSubnet != oldSubnet) ||
                            (newGateway != oldGateway))
                        {
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "IP address changed: {0}", InterfaceName);
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                            firechangestatus = true;
                        }

                        // On the 25th disconnect a warning is logged once and dcLogLevel drops to
                        // Trace for later connect and disconnect messages. The addresses are
                        // forced to c_IccGateway so the stored values and the event carry no
                        // address.
                        if (!newConnected && oldConnected)
                        {
                            m_DisconnectCount++;
                            if (m_DisconnectCount == 25)
                            {
                                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Warning,
                                    "Interface {0} is getting repeatedly disconnected.  "
                                            + "There may be something wrong with "
                                            + "the physical connections.  "
                                            + "No further disconnection "
                                            + "messages will be logged for this "
                                            + "interface.", InterfaceName);
                                dcLogLevel = TraceLevel.Trace;
                            }
                            newIp = c_IccGateway;
                            newSubnet = c_IccGateway;
                            newGateway = c_IccGateway;
                            m_Logger.Log(TraceModule.IonFramework, dcLogLevel, "Interface disconnected: {0}", InterfaceName);
                            m_Logger.Log(TraceModule.IonFramework, dcLogLevel, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                            connectionStatus |= System_NetworkConnectionStatusChangedFlags.PhysicalLinkChanged;
                            firechangestatus = true;
                        }
                        if (!newExists && oldExists)
                        {
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug, "Interface disabled: {0}", InterfaceName);
                            firechangestatus = true;
                        }
                        // An internet change alone sets the Internet flag but not
                        // firechangestatus, so it neither saves nor fires System/IpChange.
                        if (internetConnected != oldInternetConnected)
                        {
                            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Debug,
                                internetConnected ? "Interface connected to the internet: " + InterfaceName : "Interface disconnected from the internet: " + InterfaceName);
                            connectionStatus |= System_NetworkConnectionStatusChangedFlags.Internet;
                        }

                        if (m_IsWireless)
                        {
                            WlanClient.WlanInterface wlanIface = m_WlanInterface;
                            // RSSI is read only while the link is up. A failed read becomes
                            // int.MinValue, which also counts as a change when the previous value
                            // differed.
                            if ((wlanIface != null) && (adapterInfo != null) && (adapterInfo.OperStatus == OperationalStatus.Up))
                            {
                                try
                                {
                                    signalStrength = wlanIface.RSSI;
                                }
                                catch
                                {
                                    signalStrength = int.MinValue;
                                }

                                if (signalStrength != oldSignalStrength)
                                {
                                    connectionStatus |= System_NetworkConnectionStatusChangedFlags.Level;
                                    m_SignalStrength = signalStrength;
                                }
                            }
                        }


                        // The new addresses are stored before the event fires, so the stored
                        // fields match the event's new values.
                        if (firechangestatus)
                        {
                            m_IPv4Address = newIp;
                            m_IPv4SubnetMask = newSubnet;
                            m_IPv4Gateway = newGateway;

                            EventManagerArgs eventManagerArgs = new EventManagerArgs(GetType().ToString());
                            eventManagerArgs["id"] = m_ConfigUniqueId;
                            eventManagerArgs["oldDhcp"] = oldDhcp;
                            eventManagerArgs["oldIp"] = oldIp;
                            eventManagerArgs["oldSubnet"] = oldSubnet;
                            eventManagerArgs["oldGateway"] = oldGateway;
                            eventManagerArgs["newDhcp"] = newDhcp;
                            eventManagerArgs["newIp"] = newIp;
                            eventManagerArgs["newSubnet"] = newSubnet;
                            eventManagerArgs["newGateway"] = newGateway;
                            eventManagerArgs["isPublic"] = m_IsPublic.ToString();
                            eventManagerArgs["isIcc"] = m_IccEnabled.ToString();
                            eventManagerArgs["oldEnabled"] = oldExists.ToString();
                            eventManagerArgs["newEnabled"] = newExists.ToString();
                            eventManagerArgs["oldConnected"] = oldConnected.ToString();
                            eventManagerArgs["newConnected"] = newConnected.ToString();
                            EventManager.GetInstance().Fire(this, "System/IpChange", eventManagerArgs);

                            // ICC routes or settings are re-checked after every detected change;
                            // for a non-public adapter this can run ApplyAndSave.
                            if (m_IccEnabled)
                            {
                                RefreshIccInformationInternal();
                            }

                            Save();
                        }

                        // Sent independently of System/IpChange. The flags combine
                        // PhysicalLinkChanged, Internet and Level, and status reflects this poll's
                        // link state.
                        if (connectionStatus != System_NetworkConnectionStatusChangedFlags.None)
                        {
                            EventManagerArgs eventManagerArgs = new EventManagerArgs(GetType().ToString());
                            eventManagerArgs["id"] = m_ConfigUniqueId;
                            eventManagerArgs["type"] = m_InterfaceType;
                            eventManagerArgs["flags"] = (int) connectionStatus;
                            eventManagerArgs["status"] = (newConnected ? "connected" : "disconnected");
                            eventManagerArgs["internet"] = internetConnected;
                            EventManager.GetInstance().Fire(this, "System/NetworkConnectionStatusChanged", eventManagerArgs);
                        }

                        // The snapshot rolls forward only after both events, so every comparison
                        // above uses the previous poll's values.
                        oldExists = newExists;
                        oldConnected = newConnected;
                        oldDhcp = newDhcp;
                        oldIp = newIp;
                        oldSubnet = newSubnet;
                        oldGateway = newGateway;
                        oldInternetConnected = internetConnected;
                        oldSignalStrength = signalStrength;

                        // Statistics
                        try
                        {
                            // BytesReceived and BytesSent doesn't take into account the additional
                            // bytes due to the physical link (like Ethernet).  For example, say you
                            // send a packet of N bytes via TCP/IP, then BytesSent will go up by
                            // N bytes.  But when you look at the network shark on the physical link, it
                            // will have captured N + overhead (20 bytes for  IPv4/TCP).
                            IPInterfaceStatistics stats = GetNetworkInterface()?.GetIPStatistics();

                            if (stats != null)
                            {
	                            // Elapsed is zero on the first poll, because the stopwatch is only
	                            // started by Restart here, so the first rates are 0. Example: 2.0
	                            // s after the last sample, BytesReceived rising from 1,000,000 to
	                            // 1,200,000 gives RxOctets of 100,000 bytes per second.
	                            var timespan = m_RxTxStopwatch.Elapsed.TotalSeconds;
	                            m_RxTxStopwatch.Restart();

	                            var rxOctets = (ulong)stats.BytesReceived;
	                            var txOctets = (ulong)stats.BytesSent;
	                            // A counter lower than the previous sample gives a delta of 0
	                            // instead of wrapping the unsigned subtraction.
	                            var diffRxOctets = rxOctets < m_LastRxOctets ? 0 : rxOctets - m_LastRxOctets;
	                            var diffTxOctets = txOctets < m_LastTxOctets ? 0 : txOctets - m_LastTxOctets;

	                            RxOctets = timespan > 0 ? (ulong)(diffRxOctets / timespan) : 0;
                                // Packet, discard, error and queue values are published as read,
                                // not as rates like the byte counts.
                                RxUCastPackets = (ulong) stats.UnicastPacketsReceived;
                                RxNUCastPackets = (ulong) stats.NonUnicastPacketsReceived;
                                RxDiscards = (ulong) stats.IncomingPacketsDiscarded;
                                RxErrors = (ulong) stats.IncomingPacketsWithErrors;
                                RxUnknownProtocol = (ulong) stats.IncomingUnknownProtocolPackets;

                                TxOctets = timespan > 0 ? (ulong)(diffTxOctets / timespan) : 0;
                                TxUCastPackets = (ulong) stats.UnicastPacketsSent;
                                TxNUCastPackets = (ulong) stats.NonUnicastPacketsSent;
                                TxDiscards = (ulong) stats.OutgoingPacketsDiscarded;
                                TxErrors = (ulong) stats.OutgoingPacketsWithErrors;
                                TxQueueLen = (ulong) stats.OutputQueueLength;

	                            m_LastRxOctets = rxOctets;
	                            m_LastTxOctets = txOctets;
                            }
                        }
                        catch
                        {
                            // intentionally ignore exceptions
                        }

                    }
                }
                catch (Exception exc)
                {
                    m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace, "Ignoring exception: {0}", exc.ToString());
                }
            }
        }

        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
        }

        /// <summary>
        /// Delegates to the unmanaged wrapper with the adapter GUID. Any exception is logged and
        /// reported as no internet.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            try
            {
                return (IonFrameworkUnmanaged.Wrapper.UpdateInternetConnectionStateWindows(m_InterfaceGuid));
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IonFramework, e);
                return false;
            }
        }

        /// <summary>
        /// Runs netsh with the given arguments without a window and waits for it to exit; true only
        /// for exit code 0. An exception is logged and returns false. The callers in
        /// ApplyAndSaveInternal do not check the result.
        /// </summary>
        private bool RunNetCommand(String command)
        {
            bool result = false;
            try
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace, "Run command: netsh {0}", command);

                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = "netsh";
                processStartInfo.CreateNoWindow = true;
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processStartInfo.Arguments = command;

                using (Process process = Process.Start(processStartInfo))
                {
                    process.WaitForExit();
                    result = (process.ExitCode == 0);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IonFramework, "Exception while running netsh:", exception);
            }
            return result;
        }

        /// <summary>
        /// Same as the overload above, but also captures standard output into output, which stays
        /// empty if the process cannot start.
        /// </summary>
        private bool RunNetCommand(String command, out string output)
        {
            bool result = false;
            output = string.Empty;
            try
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace, "Run command: netsh {0}", command);

                using (Process process = Process.Start(new ProcessStartInfo() {
                    FileName = "netsh", 
                    CreateNoWindow = true, 
                    WindowStyle = ProcessWindowStyle.Hidden, 
                    Arguments = command, 
                    UseShellExecute = false, 
                    RedirectStandardOutput = true
                }))
                {
                    // Read before waiting: netsh blocks once the output pipe is full.
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    result = (process.ExitCode == 0);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IonFramework, "Exception while running netsh:", exception);
            }
            return result;

        }
        /// <summary>
        /// Runs powershell.exe with command as its argument string and treats exit code 0 as
        /// success. Exceptions are logged and return false.
        /// </summary>
        private bool RunPowershellCommand(String command)
        {
            bool result = false;
            try
            {
                m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace, "Run command: powershell " + command);

                ProcessStartInfo processStartInfo = new ProcessStartInfo("powershell.exe");
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.Arguments = command;

                using (Process process = Process.Start(processStartInfo))
                {
                    process.WaitForExit();
                    result = (process.ExitCode == 0);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IonFramework, "Exception while running powershell: ", exception);
            }
            return result;
        }

        /// <summary>
        /// Refreshes the shared adapter list when it is missing or at least two seconds old, then
        /// picks this instance's adapter. For MAC 00-00-00-00-00-00 that is the first adapter that
        /// is up; otherwise it is the one whose physical address matches m_MacAddress. Returns null
        /// for an empty MAC or no match.
        /// </summary>
        private NetworkInterface GetNetworkInterface()
        {
            NetworkInterface result = null;

            lock (s_AdapterListLock)
            {
                if (s_AdapterList == null)
                {
                    s_AdapterList = NetworkInterface.GetAllNetworkInterfaces();
                    s_LastRefreshAdapterList = DateTime.Now;
                }
                else
                {
                    DateTime now = DateTime.Now;
                    TimeSpan difference = now.Subtract(s_LastRefreshAdapterList);
                    if (difference.TotalSeconds >= 2)
                    {
                        s_AdapterList = NetworkInterface.GetAllNetworkInterfaces();
                        s_LastRefreshAdapterList = DateTime.Now;
                    }
                }
            }

            if (string.Compare(m_MacAddress, "00-00-00-00-00-00", true) == 0)
            {
                foreach (NetworkInterface netiface in s_AdapterList)
                {
                    if (netiface.OperationalStatus == OperationalStatus.Up)
                    {
                        result = netiface;
                        break;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(m_MacAddress))
            {
                PhysicalAddress phyAddr = PhysicalAddress.Parse(m_MacAddress);
                foreach (NetworkInterface netiface in s_AdapterList)
                {
                    if(netiface.GetPhysicalAddress().Equals(phyAddr))
                    {
                        result = netiface;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the Win32_NetworkAdapter instance whose GUID property equals m_InterfaceGuid
        /// exactly. Instances whose GUID cannot be read are skipped, and null means no match.
        /// EnableNicInternal and DisableNicInternal call Enable and Disable on the result.
        /// </summary>
        private ManagementObject GetNetworkInterfaceWMI()
        {
            ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapter");
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
            ManagementObject result = null;

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                string description = string.Empty;
                string guid = string.Empty;

                guid = m_InterfaceGuid;
                try
                {
                    description = (string)managementObject["GUID"];
                }
                catch { }


                if (!string.IsNullOrEmpty(description) && (description == guid))
                {
                    result = managementObject;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the Win32_NetworkAdapterConfiguration instance by MAC. WMI's colon-separated form
        /// is hyphenated and compared without case, so AA:BB:CC:DD:EE:FF matches aa-bb-cc-dd-ee-ff.
        /// ApplyAndSaveInternal calls SetDNSDomain on the result.
        /// </summary>
        private ManagementObject GetNetworkInterfaceWMIConfig()
        {
            ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                string macAddress = (string) managementObject["MACAddress"];
                if (!string.IsNullOrEmpty(macAddress) && (String.Compare(macAddress.Replace(':', '-'), m_MacAddress, true) == 0))
                {
                    return managementObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up Dot3Svc by name, starts it if it is stopped, and waits with no timeout until it
        /// runs. Returns false when the service is absent, or when its status is anything other
        /// than Running after that.
        /// </summary>
        private bool StartDot3Svc()
        {
            bool result = false;
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (String.Compare(service.ServiceName, "Dot3Svc", true) == 0)
                {
                    service.Refresh();
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    result = (service.Status == ServiceControllerStatus.Running);
                    break;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Acts only for Wi-Fi adapters with a pending Enable change, calling EnableNicInternal or
        /// DisableNicInternal according to the value stored by the Enabled setter. Returns false
        /// when nothing was done.
        /// </summary>
        private bool EnsureNetworkInterfaceStatus()
        {
            bool result = false;

            if ((m_IsWireless) &&
                ((m_ParamsChanged & ParamsChanged.Enable) != 0))
            {
                if (m_SetEnable)
                {
                    result = EnableNicInternal();
                }
                else
                {
                    result = DisableNicInternal();
                }
            }

            return result;
        }
        #endregion

        #region Private/Protected Methods for Access point
        /// <summary>
        /// Turns the pending m_ParamsChanged bits into system changes: netsh for IPv4 and DNS, WMI
        /// for the domain, the registry for NIC speed, the WLAN API for Wi-Fi credentials, and
        /// netsh lan for 802.1X. Unchanged values are reloaded from the registry first so each
        /// command carries a full set. The flags are cleared at the end and on each early return,
        /// so a later call does not repeat them.
        /// </summary>
        protected override void ApplyAndSaveInternal()
        {
            var isFixNicSpeed = (ConfigurationSettings.GetInstance().IsEmulator || BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.CREATORI56);
            // On emulator and CREATORI56, pending changes are discarded unless the IPv4 gateway
            // changed.
            if (isFixNicSpeed)
            {
                if((m_ParamsChanged & ParamsChanged.IPv4Gateway) == 0)
                {
	                m_ParamsChanged = ParamsChanged.None;
	                return;
                }
            }

            EnsureNetworkInterfaceStatus();

            // Without a live adapter nothing can be applied, so the pending changes are dropped
            // rather than kept for later.
            if (GetNetworkInterface() == null)
            {
                m_ParamsChanged = ParamsChanged.None;
                return;
            }

            m_Logger.Log(TraceModule.IonFramework, TraceLevel.Trace, "ApplyAndSaveInternal: {0}", m_ParamsChanged.ToString());
            lock (m_ConfigLock)
            {
                string command = null;

                // IPv4 related parameters
                if ((m_ParamsChanged & (ParamsChanged.DHCPv4Enabled |
                                        ParamsChanged.IPv4Address |
                                        ParamsChanged.IPv4SubnetMask |
                                        ParamsChanged.IPv4Gateway)) != 0)
                {
                    // Each IPv4 value that is not flagged as changed, and each address still null,
                    // is read back from the registry. That way the static-address command below
                    // keeps the settings the user did not touch.
                    if ((m_ParamsChanged & ParamsChanged.DHCPv4Enabled) == 0)
                    {
                        m_DHCPv4Enabled = GetDHCPv4Enabled();
                    }
                    if ((m_IPv4Address == null) || ((m_ParamsChanged & ParamsChanged.IPv4Address) == 0))
                    {
                        m_IPv4Address = GetIPv4Address();
                    }
                    if ((m_IPv4SubnetMask == null) || ((m_ParamsChanged & ParamsChanged.IPv4SubnetMask) == 0))
                    {
                        m_IPv4SubnetMask = GetIPv4SubnetMask();
                    }
                    if ((m_IPv4Gateway == null) || ((m_ParamsChanged & ParamsChanged.IPv4Gateway) == 0))
                    {
                        m_IPv4Gateway = GetIPv4Gateway();
                    }
                    // A non-public ICC adapter always ends with the ICC constants, whatever was
                    // requested.
                    if (m_IccEnabled && !m_IsPublic)
                    {
                        // We only allow DHCP to be disabled for the ICC interfaces when the
                        // user completely disables the requirement for a public IP address.
                        m_DHCPv4Enabled = false;
                        m_IPv4Address = c_IccAddress;
                        m_IPv4SubnetMask = c_IccSubnet;
                        m_IPv4Gateway = c_IccGateway;
                    }

                    // DHCP path: static DNS is cleared first, then the address and DNS are
                    // switched to DHCP, as three separate netsh calls.
                    if (m_DHCPv4Enabled)
                    {
                        command = String.Format("interface ip set dns name=\"" + m_InterfaceName + "\" source=static addr=none validate=no");
                        RunNetCommand(command);

                        command = String.Format("interface ip set address name=\"" + m_InterfaceName + "\" source=dhcp");
                        RunNetCommand(command);

                        command = String.Format("interface ip set dns name=\"" + m_InterfaceName + "\" source=dhcp");
                        RunNetCommand(command);
                    }
                    else
                    {
                        // The DNS servers currently in the registry are read before the address
                        // command and re-applied after it.
                        string primaryDnsToUse = GetIPv4PrimaryDNS();
                        string secondaryDnsToUse = GetIPv4SecondaryDNS();
                        string gateway = m_IPv4Gateway;

                        // c_IccGateway means no gateway and reaches netsh as gateway=none;
                        // gwmetric=10 is appended only for a real gateway. Address A, mask M and
                        // gateway c_IccGateway give "source=static addr=A mask=M gateway=none".
                        if (gateway == c_IccGateway)
                        {
                            gateway = "none";
                        }

                        command = string.Format("interface ip set address name=\"{0}\" source=static addr={1} mask={2} gateway={3}",
                            m_InterfaceName, SanitizeCommandValue(m_IPv4Address), SanitizeCommandValue(m_IPv4SubnetMask), SanitizeCommandValue(gateway));
                        if (gateway != "none")
                        {
                            command += " gwmetric=10";
                        }
                        RunNetCommand(command);

                        if (!string.IsNullOrEmpty(primaryDnsToUse) && primaryDnsToUse != c_IccGateway)
                        {
                            command = string.Format("interface ip set dns name=\"{0}\" source=static addr={1} validate=no",
                                m_InterfaceName, SanitizeCommandValue(primaryDnsToUse));
                            RunNetCommand(command);
                        }

                        // A secondary server is added only when it is real and is not the literal
                        // none.
                        if (!string.IsNullOrEmpty(secondaryDnsToUse) && secondaryDnsToUse != c_IccGateway &&
                            string.Compare(secondaryDnsToUse, "none") != 0)
                        {
                            command = string.Format("interface ip add dns name=\"{0}\" addr={1} validate=no",
                                m_InterfaceName, SanitizeCommandValue(secondaryDnsToUse));
                            RunNetCommand(command);
                        }
                    }
                }

                // IPv4 DNS related parameters
                if (((m_ParamsChanged & (ParamsChanged.IPv4PrimaryDNS |
                                        ParamsChanged.IPv4SecondaryDNS)) != 0) &&
                    !m_DHCPv4Enabled)
                {
                    // DNS-only path, skipped under DHCP. Unchanged entries are reloaded from the
                    // registry, and an empty primary with a real secondary promotes the secondary:
                    // primary empty and secondary B becomes primary B with secondary c_IccGateway.
                    if ((m_ParamsChanged & ParamsChanged.IPv4PrimaryDNS) == 0)
                    {
                        m_IPv4PrimaryDNS = GetIPv4PrimaryDNS();
                    }
                    if ((m_ParamsChanged & ParamsChanged.IPv4SecondaryDNS) == 0)
                    {
                        m_IPv4SecondaryDNS = GetIPv4SecondaryDNS();
                    }
                    if (String.IsNullOrEmpty(m_IPv4PrimaryDNS) || m_IPv4PrimaryDNS == c_IccGateway)
                    {
                        if (!String.IsNullOrEmpty(m_IPv4SecondaryDNS) && m_IPv4SecondaryDNS != c_IccGateway)
                        {
                            m_IPv4PrimaryDNS = m_IPv4SecondaryDNS;
                            m_IPv4SecondaryDNS = c_IccGateway;
                        }
                    }

                    string primaryDnsToUse = m_IPv4PrimaryDNS;
                    string secondaryDnsToUse = m_IPv4SecondaryDNS;

                    // Any non-empty entry, c_IccGateway included, switches m_AutomaticDns off,
                    // which lets static values through the checks below.
                    if (!string.IsNullOrEmpty(primaryDnsToUse) ||
                        !string.IsNullOrEmpty(secondaryDnsToUse))
                    {
                        m_AutomaticDns = false;
                    }

                    // Empty, c_IccGateway or automatic DNS each become none. Setting the primary
                    // to none clears the static list, and a secondary of none adds nothing.
                    if (string.IsNullOrEmpty(primaryDnsToUse) || primaryDnsToUse == c_IccGateway || (m_AutomaticDns))
                    {
                        primaryDnsToUse = "none";
                    }

                    if (string.IsNullOrEmpty(secondaryDnsToUse) || secondaryDnsToUse == c_IccGateway || (m_AutomaticDns))
                    {
                        secondaryDnsToUse = "none";
                    }

                    command = string.Format("interface ip set dns name=\"{0}\" source=static addr={1} validate=no",
                                            m_InterfaceName, SanitizeCommandValue(primaryDnsToUse));
                    RunNetCommand(command);

                    if (string.Compare(secondaryDnsToUse, "none") != 0)
                    {
                        command = string.Format("interface ip add dns name=\"{0}\" addr={1} validate=no",
                            m_InterfaceName, SanitizeCommandValue(secondaryDnsToUse));
                        RunNetCommand(command);
                    }
                }

                // Default domain
                if ((m_ParamsChanged & ParamsChanged.DefaultDomainName) != 0)
                {
                    // Applied unless DHCP is on together with the automatic domain option. A null
                    // name becomes empty and is passed to SetDNSDomain on the MAC-matched WMI
                    // configuration object.
                    if (!m_DHCPv4Enabled || !m_AutomaticDefaultDomain)
                    {
                        if (m_DefaultDomainName == null)
                        {
                            m_DefaultDomainName = string.Empty;
                        }

                        ManagementObject mo = GetNetworkInterfaceWMIConfig();
                        using (ManagementBaseObject inParams = mo.GetMethodParameters("SetDNSDomain"))
                        {
                            inParams["DNSDomain"] = m_DefaultDomainName;

                            mo.InvokeMethod("SetDNSDomain", inParams, null);
                        }
                    }
                }

                // NIC speed (auto-negotiation parameters)
                if ((m_ParamsChanged & ParamsChanged.NicSpeed) != 0)
                {
                    // The speed is written only on non-Windows platforms or when the adapter
                    // description contains 82574L.
                    if (!EnvironmentInfo.IsWindowsPlatform() || m_InterfaceDescription.Contains("82574L"))
                    {
                        SetNicSpeed(m_NicSpeed);
                    }
                }


                if (m_IsWireless)
                {
                    // On Wi-Fi, any credential change triggers an immediate connect attempt unless
                    // Authentication is OsLocked. The attempt runs under m_ConnectWifiLock so it
                    // cannot overlap the retry thread, and it also raises m_ConnectionAttempt.
                    if (((m_ParamsChanged & ParamsChanged.SSID) != 0) ||
                        ((m_ParamsChanged & ParamsChanged.PassKey) != 0) ||
                        ((m_ParamsChanged & ParamsChanged.Authentication) != 0) ||
                        ((m_ParamsChanged & ParamsChanged.Username) != 0))
                    {
                        if (m_Authentication != AuthenticationMode.OsLocked)
                        {
                            lock (m_ConnectWifiLock)
                            {
                                ConnectNetworkInterface();
                            }
                        }
                    }
                }

                // Dot3 profile
                if (!m_IsWireless)
                {
                    // For wired adapters, an 802.1X change rebuilds the Dot3 profile, starting
                    // Dot3Svc first when 802.1X is on. The profile and credential XML are written
                    // to files in the private temporary store, passed to netsh lan and deleted,
                    // and then the interface reconnects. If SetDot3Profile returns false, nothing
                    // is applied.
                    if ((m_ParamsChanged & ParamsChanged.Use8021X) != 0 ||
                        (m_ParamsChanged & ParamsChanged.EapMethod) != 0 ||
                        (m_ParamsChanged & ParamsChanged.Username) != 0 ||
                        (m_ParamsChanged & ParamsChanged.PassKey) != 0)
                    {
                        if (Use8021X)
                        {
                            StartDot3Svc();
                        }

	                    if (SetDot3Profile())
	                    {
		                    if (!String.IsNullOrEmpty(m_LanProfile))
		                    {
			                    string szProfileFilename = Path.Combine(EnvironmentInfo.GetPrivateTmpDataStoreDirectory(SystemConstants.NetshStore).FullName, "LanProfile.xml");
			                    using (StreamWriter sw = File.CreateText(szProfileFilename))
			                    {
				                    sw.Write(m_LanProfile);
				                    sw.Close();
			                    }
			                    RunNetCommand(@"lan add profile interface=""" + m_InterfaceName + @""" filename=""" + szProfileFilename + @"""");
			                    File.Delete(szProfileFilename);
		                    }

		                    if (!String.IsNullOrEmpty(m_LanProfileUserCredential))
		                    {
			                    string szCredentialFilename = Path.Combine(EnvironmentInfo.GetPrivateTmpDataStoreDirectory(SystemConstants.NetshStore).FullName, "LanProfileUserCredentials.xml");
			                    using (StreamWriter sw = File.CreateText(szCredentialFilename))
			                    {
				                    sw.Write(m_LanProfileUserCredential);
				                    sw.Close();
			                    }
			                    RunNetCommand(@"lan set eapuserdata allusers=yes interface=""" + m_InterfaceName + @""" filename=""" + szCredentialFilename + @"""");
			                    File.Delete(szCredentialFilename);
		                    }

		                    RunNetCommand(@"lan reconnect interface=""" + m_InterfaceName + @"""");
	                    }
                    }
                }

                // Writing DisableDhcpOnConnect as 0 keeps GetDHCPv4Enabled reading DHCP as on,
                // since it treats a value of 1 as off. Failures are only logged.
                if (m_DHCPv4Enabled)
                {
                    try
                    {
                        using (RegistryKey registrySubKey = Registry.LocalMachine.OpenSubKey(
                                    String.Format("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\{0}", m_InterfaceGuid), true))
                        {
                            registrySubKey.SetValue("DisableDhcpOnConnect", 0, RegistryValueKind.DWord);
                            registrySubKey.Close();
                        }
                    }
                    catch (Exception exc)
                    {
                        m_Logger.Log(TraceModule.IonFramework, exc);
                    }
                }
                m_ParamsChanged = ParamsChanged.None;
            }
        }

		/// <summary>
		/// Fills the profile XML from resource templates. WPA2 Personal AES needs SSID and passkey,
		/// both placed in the profile. WPA2 Enterprise MSCHAPv2 also needs a username; the profile
		/// takes only the SSID, and username and passkey go into a separate credential XML. Any
		/// other mode or missing field returns false and leaves the earlier strings untouched.
		/// </summary>
		protected bool SetWirelessProfile()
        {
            if (m_Authentication == AuthenticationMode.WPA2Personal_AES)
            {
                if ((!String.IsNullOrEmpty(m_SSID)) && (!String.IsNullOrEmpty(m_PassKey)))
                {
                    m_WirelessProfile = String.Format(Resource.WirelessProfile, m_SSID, m_PassKey);
                    return true;
                }
            }
            else if (m_Authentication == AuthenticationMode.WPA2Enterprise_MSCHAPv2)
            {
                if ((!String.IsNullOrEmpty(m_SSID)) && (!String.IsNullOrEmpty(m_PassKey)) && (!String.IsNullOrEmpty(m_Username)))
                {
                	m_WirelessProfile = String.Format(Resource.WirelessEnterpriseProfile, m_SSID);
                    m_WirelessUserCredential = String.Format(Resource.WirelessEnterpriseUserCredential, m_Username, m_PassKey);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With 802.1X on, only eap-peap with both username and passkey builds a profile (template
        /// argument true) and credentials; any other method or missing field returns false. With
        /// 802.1X off, the profile is built with false and the credential is emptied, so
        /// ApplyAndSaveInternal skips the credential step.
        /// </summary>
        protected bool SetDot3Profile()
        {
            if (m_Use8021X)
            {
                if (m_EapMethod == "eap-peap")
                {
                    if (String.IsNullOrEmpty(m_Username) || String.IsNullOrEmpty(m_PassKey))
                    {
                        return false;
                    }
                    m_LanProfile = String.Format(Resource.LanProfile, "true");
                    m_LanProfileUserCredential = String.Format(Resource.LanProfileUserCredentials, m_Username, m_PassKey);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                m_LanProfile = String.Format(Resource.LanProfile, "false");
                m_LanProfileUserCredential = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Returns a CRLF-separated, readable list of IPv4 counters. When the adapter or its
        /// statistics are unavailable, it returns a one-line message instead.
        /// </summary>
        protected override string GetIPv4StatisticsInternal()
        {
            StringBuilder stats = new StringBuilder();

            NetworkInterface netIface = GetNetworkInterface();
            if (netIface != null)
            {
                IPv4InterfaceStatistics ipV4Stats = netIface.GetIPv4Statistics();
                if (ipV4Stats != null)
                {
                    stats.AppendFormat("Bytes Received: {0}\r\n", ipV4Stats.BytesReceived);
                    stats.AppendFormat("Bytes Sent: {0}\r\n", ipV4Stats.BytesSent);
                    stats.AppendFormat("Incoming Packets Discarded: {0}\r\n", ipV4Stats.IncomingPacketsDiscarded);
                    stats.AppendFormat("Incoming Packets With Errors: {0}\r\n", ipV4Stats.IncomingPacketsWithErrors);
                    stats.AppendFormat("Incoming Unknown Protocol Packets: {0}\r\n", ipV4Stats.IncomingUnknownProtocolPackets);
                    stats.AppendFormat("Non Unicast Packets Received: {0}\r\n", ipV4Stats.NonUnicastPacketsReceived);
                    stats.AppendFormat("Non Unicast Packets Sent: {0}\r\n", ipV4Stats.NonUnicastPacketsSent);
                    stats.AppendFormat("Outgoing Packets Discarded: {0}\r\n", ipV4Stats.OutgoingPacketsDiscarded);
                    stats.AppendFormat("Outgoing Packets With Errors: {0}\r\n", ipV4Stats.OutgoingPacketsWithErrors);
                    stats.AppendFormat("Output Queue Length: {0}\r\n", ipV4Stats.OutputQueueLength);
                    stats.AppendFormat("Unicast Packets Received: {0}\r\n", ipV4Stats.UnicastPacketsReceived);
                    stats.AppendFormat("Unicast Packets Sent: {0}\r\n", ipV4Stats.UnicastPacketsSent);
                }
                else
                {
                    stats.AppendFormat("Unable to get IPV4 statistics for adapter: {0}.\r\n", InterfaceName);
                }
            }
            else
            {
                stats.AppendFormat("Unknown or missing adapter: {0}.\r\n", InterfaceName);
            }

            return stats.ToString();
        }

        #endregion

        #region Access Points
        /// <summary>
        /// Builds one entry per visible network without queuing a scan, leaving out networks whose
        /// name converts to an empty string. Wired adapters and a missing WLAN handle give an empty
        /// list; exceptions from the WLAN calls reach the caller.
        /// </summary>
        protected override List<AccessPointInfo> GetAvailableSSIDsExtInternal()
        {
            List<AccessPointInfo> result = new List<AccessPointInfo>();

            if (!IsWireless)
            {
                return result;
            }

            if (m_WlanInterface == null)
            {
                return result;
            }

            var wlanIface = m_WlanInterface;
            var netList = wlanIface.GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);
            foreach (var availableNetwork in netList)
            {
                AccessPointInfo AccessPoint = CreateAccessPointInfo(wlanIface, availableNetwork);
                if (!string.IsNullOrEmpty(AccessPoint.SSID))
                {
                    result.Add(AccessPoint);
                }
            }
            return result;
        }

        /// <summary>
        /// SignalStrength is the WLAN signal quality as given. CanConnect starts from the network's
        /// connectable flag and is cleared when the security map is empty or lists Open, WEP, WPA
        /// Enterprise or WPA2 Enterprise. IsSafe is cleared only when the map lists Open or WEP.
        /// </summary>
        private AccessPointInfo CreateAccessPointInfo(WlanClient.WlanInterface wlanIface, Wlan.WlanAvailableNetwork network)
        {
            AccessPointInfo accessPoint = new AccessPointInfo
            {
                SSID = GetDot11SsidName(network.dot11Ssid),
                SignalStrength = (int)network.wlanSignalQuality,
                SignalQuality = GetSignalQuality((int)network.wlanSignalQuality),
                CanConnect = network.networkConnectable,
                IsSafe = true,
                Security = GetSecurityInfo(network),
                Bands = GetBandsInfo(wlanIface, network)
            };

            if(!accessPoint.Security.Any() ||
                accessPoint.Security.Keys.Any((protocol) => { 
                    return protocol == AccessPointSecurityProtocol.Open ||
                           protocol == AccessPointSecurityProtocol.WEP ||
                           protocol == AccessPointSecurityProtocol.WPA_Enterprise ||
                           protocol == AccessPointSecurityProtocol.WPA2_Enterprise; 
                }))
            {
                accessPoint.CanConnect = false;
            }

            if (accessPoint.Security.Keys.Any((protocol) => {
                return protocol == AccessPointSecurityProtocol.Open ||
                        protocol == AccessPointSecurityProtocol.WEP;
            }))
			{
                accessPoint.IsSafe = false;
            }

            return accessPoint;
        }

        /// <summary>
        /// Returns an empty map for networks without security. Otherwise the default auth algorithm
        /// selects one protocol, and the cipher becomes AES for CCMP, TKIP for TKIP and NONE for
        /// anything else. An unrecognized auth algorithm also yields an empty map, so the map holds
        /// at most one entry; RSNA_PSK with CCMP gives WPA2_Personal mapped to AES.
        /// </summary>
        private Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers> GetSecurityInfo(Wlan.WlanAvailableNetwork network)
        {
            Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers> security =
                new Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers>();

            if (!network.securityEnabled)
            {
                return security;
            }

            AccessPointSecurityProtocol protocol = AccessPointSecurityProtocol.Open;
            AccessPointSecurityCiphers encryption = AccessPointSecurityCiphers.NONE;
            bool recognized = true;

            switch (network.dot11DefaultAuthAlgorithm)
            {
                case Wlan.Dot11AuthAlgorithm.IEEE80211_Open:
                    protocol = AccessPointSecurityProtocol.Open;
                    break;
                case Wlan.Dot11AuthAlgorithm.IEEE80211_SharedKey:
                    protocol = AccessPointSecurityProtocol.WEP;
                    break;
                case Wlan.Dot11AuthAlgorithm.WPA_PSK:
                    protocol = AccessPointSecurityProtocol.WPA_Personal;
                    break;
                case Wlan.Dot11AuthAlgorithm.WPA:
                    protocol = AccessPointSecurityProtocol.WPA_Enterprise;
                    break;
                case Wlan.Dot11AuthAlgorithm.RSNA:
                    protocol = AccessPointSecurityProtocol.WPA2_Enterprise;
                    break;
                case Wlan.Dot11AuthAlgorithm.RSNA_PSK:
                    protocol = AccessPointSecurityProtocol.WPA2_Personal;
                    break;
                default:
                    recognized = false;
                    break;
            }

            if (recognized)
            {
                switch (network.dot11DefaultCipherAlgorithm)
                {
                    case Wlan.Dot11CipherAlgorithm.CCMP:
                        encryption = AccessPointSecurityCiphers.AES;
                        break;
                    case Wlan.Dot11CipherAlgorithm.TKIP:
                        encryption = AccessPointSecurityCiphers.TKIP;
                        break;
                }

                security.Add(protocol, encryption);
            }

            return security;
        }

        /// <summary>
        /// Fetches the BSS entries for this SSID and type and sets one flag per band seen. Center
        /// frequencies from 2,400,000 to 2,500,000 mark 2.4 GHz, and 5,000,000 to 6,000,000 mark 5
        /// GHz. A network heard in both ranges gets both flags; one heard in neither gets NONE.
        /// </summary>
        private AccessPointBands GetBandsInfo(WlanClient.WlanInterface wlanIface, Wlan.WlanAvailableNetwork network)
        {
            Wlan.WlanBssEntry[] networkBssEntries = wlanIface.GetNetworkBssList(network.dot11Ssid, network.dot11BssType, network.securityEnabled);
            AccessPointBands bands = AccessPointBands.NONE;

            if (networkBssEntries.Any((b) => { return b.chCenterFrequency >= 2400000 && b.chCenterFrequency <= 2500000; }))
            {
                bands |= AccessPointBands.Frequency24GHz;
            }

            if (networkBssEntries.Any((b) => { return b.chCenterFrequency >= 5000000 && b.chCenterFrequency <= 6000000; }))
            {
                bands |= AccessPointBands.Frequency5GHz;
            }

            return bands;
        }

        /// <summary>
        /// For Wi-Fi, uses the last RSSI stored by the watcher, which is int.MinValue before the
        /// first reading. Wired adapters report None.
        /// </summary>
        public override SignalQuality GetSignalQuality()
        {
            if (m_IsWireless)
            {
                return GetSignalQuality(m_SignalStrength);
            }
            else
            {
                return SignalQuality.None;
            }
        }

        protected override AccessPointSecurityProtocol GetSecurity()
        {
            return AccessPointSecurityProtocol.Open;
        }

        protected override AccessPointBands GetBands()
        {
            return AccessPointBands.NONE;
        }

        /// <summary>
        /// timeout is not used. Returns true for any Wi-Fi adapter before a scan has finished, even
        /// when the adapter is disabled and nothing is queued.
        /// </summary>
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            if (m_IsWireless)
            {
                UpdateAvailableSSIDsInternal(m_WlanInterface);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hands the scan to a system pool thread so callers, including LoadInterfaceInfo under
        /// m_ConfigLock, do not wait for it. Disabled and wired adapters are skipped.
        /// </summary>
        private void UpdateAvailableSSIDsInternal(WlanClient.WlanInterface wlanInterface)
        {
            if (m_IsWireless && Enabled)
            {
                IThreadManager mgr = ThreadManager.GetInstance();
                mgr.GetPoolThread(mgr.SystemThreadPoolId, "WlanScan", UpdateAvailableSSIDsInternalThread, true, null,
                    wlanInterface);
            }
        }

        /// <summary>
        /// Rechecks the conditions because the adapter may have been disabled between queuing and
        /// running. A null handle is skipped.
        /// </summary>
        private void UpdateAvailableSSIDsInternalThread(object data)
        {
            WlanClient.WlanInterface wlanInterface = (WlanClient.WlanInterface) data;

            if (wlanInterface != null && m_IsWireless && Enabled)
            {
                wlanInterface.Scan();
            }
        }
        #endregion

        #region Unimplemented methods for OpenVPN
        protected override bool LoadOpenVpnProfileInternal(string ovpnProfile)
        {
            return false;
        }
        protected override bool RemoveOpenVpnProfileInternal()
        {
            return false;
        }
        #endregion
    }
}
