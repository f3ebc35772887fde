/*
 * Manages one Linux network interface for the service layer. It reads live link state and traffic
 * counters from native helpers, applies address, DNS, search-domain, speed and Wi-Fi settings
 * through shell commands, and persists them in files named after the kernel device.
 * LoadInterfaceInfo sets m_DeviceName, and InitInternal builds every file path from it.
 * InitInternal then starts APIPA, loads settings, starts the rate stopwatch and finally the
 * watcher thread. ApplyAndSaveInternal and each two-second watcher pass share state and serialise
 * on m_ConfigMutex. The watcher turns state transitions into IpChange and
 * NetworkConnectionStatusChanged events, and starts or stops the DHCP client and APIPA daemon to
 * match.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    /// <summary>
    /// Most IPv6 members and several wireless queries of the base class get fixed answers here:
    /// "::0" for IPv6 addresses, DHCPv6 off, and no signal, security, bands or scan. Only the IPv4,
    /// DNS, search-domain, speed and SSID-list getters read real state, from native calls, `ip
    /// route`, ethtool or the per-device files.
    /// </summary>
    public class IonNetInterfaceLinux : IonNetInterface
    {
        /// <summary>
        /// Positions of the counters in the VariantList filled by IonGetNicStats. The first member
        /// is pinned to 0 and the rest count up implicitly, giving indexes 0 to 11. Inserting or
        /// reordering a member shifts every later index and makes the watcher read the wrong
        /// counter.
        /// </summary>
        enum EthNicStats
        {
            ETH_STATS_RX_OCTETS = 0,
            ETH_STATS_RX_PKTS_UCAST,
            ETH_STATS_RX_PKTS_NUCAST,
            ETH_STATS_RX_DISCARDS,
            ETH_STATS_RX_ERRORS,
            ETH_STATS_RX_UNKNOWNPROTO,
            ETH_STATS_TX_OCTETS,
            ETH_STATS_TX_PKTS_UCAST,
            ETH_STATS_TX_PKTS_NUCAST,
            ETH_STATS_TX_DISCARDS,
            ETH_STATS_TX_ERRORS,
            ETH_STATS_TX_QLEN,
        };

        /// <summary>
        /// These paths are relative, so they resolve against the process working directory.
        /// InitInternal replaces {0} with the kernel device name, so ip.{0}.conf becomes
        /// ip.eth0.conf for eth0.
        /// </summary>
        private const string c_CfgNetworkFile = @"../../iondata/etc/ip.{0}.conf";
        /// <summary>
        /// This template has no {0}, so formatting leaves it unchanged. Every interface instance
        /// therefore reads, writes and deletes the same board file, and the last write wins.
        /// </summary>
        private const string c_CfgNetworkBoardFile = @"../../iondata/BoardConfig/NetworkConf.txt";
        /// <summary>
        /// Each setting has a "mode.manual" marker, whose existence alone selects manual mode, plus
        /// separate manual and DHCP value files. This class writes the manual files and only reads
        /// or deletes the DHCP ones.
        /// </summary>
        private const string c_DnsModeManualTemplate = @"../../iondata/etc/dns.{0}.mode.manual";
        private const string c_CfgManualDnsTemplate = @"../../iondata/etc/dns.{0}.manual.conf";
        private const string c_CfgDhcpDnsTemplate = @"../../iondata/etc/dns.{0}.dhcp.conf";
        private const string c_SearchDomainModeManualTemplate = @"../../iondata/etc/dns.search.{0}.mode.manual";
        private const string c_CfgManualSearchDomainTemplate = @"../../iondata/etc/dns.search.{0}.manual.conf";
        private const string c_CfgDhcpSearchDomainTemplate = @"../../iondata/etc/dns.search.{0}.dhcp.conf";

        /// <summary>
        /// Used only as the target of lock statements and never waited on, so it acts as a plain
        /// monitor object shared by ApplyAndSaveInternal and the watcher loop.
        /// </summary>
        Mutex m_ConfigMutex = new Mutex();

        /// <summary>
        /// All eight paths stay null until InitInternal formats them from m_DeviceName.
        /// </summary>
        private string m_NetConfigFile;
        private string m_NetConfigBoardFile;
        private string m_DnsModeManual;
        private string m_CfgManualDns;
        private string m_CfgDhcpDns;
        private string m_SearchDomainModeManual;
        private string m_CfgManualSearchDomain;
        private string m_CfgDhcpSearchDomain;
        private string m_DhcpPidFile;
        /// <summary>
        /// Set from the moment EnableApipa launches the daemon until DisableApipa next runs. It
        /// records what this instance started, not whether the process is still alive.
        /// </summary>
        private bool m_ApipaEnabled;
        /// <summary>
        /// Null unless the interface is wireless on one of the two board types checked in
        /// InitInternal. Every use tests for null first.
        /// </summary>
        private LinuxWifiHelper m_WifiHelper;
        /// <summary>
        /// Measures the interval between statistics samples. InitInternal starts it, each sample
        /// restarts it, and DisposeInternal stops it.
        /// </summary>
        private System.Diagnostics.Stopwatch m_RxTxStopwatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Raw counter values from the previous statistics sample, subtracted from the new ones to
        /// get rates. They start at zero.
        /// </summary>
        ulong m_LastRxOctets;
        ulong m_LastRxUCastPackets;
        ulong m_LastRxNUCastPackets;
        ulong m_LastTxOctets;
        ulong m_LastTxUCastPackets;
        ulong m_LastTxNUCastPackets;

        public IonNetInterfaceLinux(IonNetworkInfo netInfo,
                                    int id,
                                    string interfaceName,
                                    string macAddress,
                                    bool isPublic,
                                    bool isIcc,
                                    NetworkInterfaceType interfaceType)
            : base(netInfo,
                   id, 
                   interfaceName, 
                   macAddress, 
                   isPublic, 
                   isIcc, 
                   interfaceType, 
                   false)
        {
            // Each name matches a statistics property that the watcher assigns on every sample.
            // RegisterComponentAttributes is called only after all twelve names have been added.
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

        /// <summary>
        /// Removes this interface's address, DNS and search-domain files together with the shared
        /// hostname and NTP files, each only if it exists, and then lets the base class reset.
        /// Running processes such as the DHCP client and the APIPA daemon are not touched.
        /// </summary>
        public override void Reset()
        {
            if (TransactedFile.Exists(IonNetworkInfoLinux.FILENAME_HOSTNAME))
            {
                File.Delete(IonNetworkInfoLinux.FILENAME_HOSTNAME);
            }

            if (TransactedFile.Exists(IonNetworkInfoLinux.FILENAME_NTP_MANUAL))
            {
                File.Delete(IonNetworkInfoLinux.FILENAME_NTP_MANUAL);
            }

            // Unlike the other NTP files, the DHCP one is per device and is formatted from the
            // kernel name, the same way ApplyAndSaveInternal formats it.
            var ntpDhcpFile = string.Format(IonNetworkInfoLinux.FILENAME_NTP_DHCP, m_DeviceName);
            if (File.Exists(ntpDhcpFile))
            {
                File.Delete(ntpDhcpFile);
            }

            if (TransactedFile.Exists(IonNetworkInfoLinux.FILENAME_NTP_MODE_MANUAL))
            {
                File.Delete(IonNetworkInfoLinux.FILENAME_NTP_MODE_MANUAL);
            }

            // The per-device paths from here on are the ones InitInternal formatted, so Reset
            // relies on InitInternal having run.
            if (TransactedFile.Exists(m_NetConfigFile))
            {
                File.Delete(m_NetConfigFile);
            }

            if (TransactedFile.Exists(m_NetConfigBoardFile))
            {
                File.Delete(m_NetConfigBoardFile);
            }

            if (TransactedFile.Exists(m_DnsModeManual))
            {
                File.Delete(m_DnsModeManual);
            }

            if (TransactedFile.Exists(m_CfgManualDns))
            {
                File.Delete(m_CfgManualDns);
            }

            // The DHCP-provided DNS and search-domain files are checked with File.Exists, the same
            // test their getters use.
            if (File.Exists(m_CfgDhcpDns))
            {
                File.Delete(m_CfgDhcpDns);
            }

            if (TransactedFile.Exists(m_SearchDomainModeManual))
            {
                File.Delete(m_SearchDomainModeManual);
            }

            if (TransactedFile.Exists(m_CfgManualSearchDomain))
            {
                File.Delete(m_CfgManualSearchDomain);
            }

            if (File.Exists(m_CfgDhcpSearchDomain))
            {
                File.Delete(m_CfgDhcpSearchDomain);
            }

            // The base reset runs last, after every file has been removed.
            base.Reset();
        }

        /// <summary>
        /// The GUID is set to the string form of the empty Guid, and the description is taken from
        /// the stored configuration entry.
        /// </summary>
        protected override void LoadInterfaceInfo()
        {
            //
            // For ZMA devices, we don't have a GUID
            //
            m_InterfaceGuid = Guid.Empty.ToString();
            m_InterfaceDescription = Convert.ToString(m_Configuration[c_InterfaceDescription]);

            // The raw name must be copied before m_InterfaceName is rewritten. Reversing these two
            // steps would put the display text into every command and file path. Example: for
            // eth0, m_DeviceName stays "eth0" while the display name becomes "Local Area
            // Connection - eth0".
            m_DeviceName = m_InterfaceName;
            
            // m_DeviceName keeps the raw kernel name for commands and file paths. Only the display
            // name gets the prefix.
            m_InterfaceName = string.Format("Local Area Connection - {0}", m_InterfaceName);

            // The type depends on m_IsWireless alone: wireless gives Wireless80211, anything else
            // gives Ethernet.
            if (m_IsWireless)
            {
                m_InterfaceType = NetworkInterfaceType.Wireless80211;
            }
            else
            {
                m_InterfaceType = NetworkInterfaceType.Ethernet;
            }

            // Listen all interfaces by default
            m_IsEnabled = true;
            // Both flags start as true. The watcher replaces them with the native state on each
            // pass whose read succeeds.
            m_IsConnected = true;
        }

        /// <summary>
        /// Every per-device path is built first, because EnableApipa, Load, the getters and the
        /// watcher all depend on them. The remaining steps run in a fixed order and end with
        /// StartNetWatcher, so the thread starts only once the paths, the Wi-Fi helper and the
        /// stopwatch exist.
        /// </summary>
        protected override void InitInternal(bool isNewConfig)
        {
            //
            // Flags and files that control network connectivity
            //
            m_NetConfigFile = string.Format(c_CfgNetworkFile, m_DeviceName);
            m_NetConfigBoardFile = string.Format(c_CfgNetworkBoardFile, m_DeviceName);
            m_DnsModeManual = string.Format(c_DnsModeManualTemplate, m_DeviceName);
            m_CfgManualDns = string.Format(c_CfgManualDnsTemplate, m_DeviceName);
            m_CfgDhcpDns = string.Format(c_CfgDhcpDnsTemplate, m_DeviceName);
            m_SearchDomainModeManual = string.Format(c_SearchDomainModeManualTemplate, m_DeviceName);
            m_CfgManualSearchDomain = string.Format(c_CfgManualSearchDomainTemplate, m_DeviceName);
            m_CfgDhcpSearchDomain = string.Format(c_CfgDhcpSearchDomainTemplate, m_DeviceName);

            //
            // Initialize the WiFi driver
            //
            var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
            var productId = BoardInfoWrapper.GetProductId();
            // This pid file both stops the client and, by its existence, signals DHCP to the
            // watcher thread.
            m_DhcpPidFile = string.Format("/var/run/udhcpc.{0}.pid", m_DeviceName);

            // Only wireless interfaces on these two board types get a Wi-Fi helper. On any other
            // board m_WifiHelper stays null, so SSID listing returns an empty string and Wi-Fi
            // changes are ignored.
            if (boardType == BoardInfoBoardType.ION_ZEST || boardType == BoardInfoBoardType.ION_CAPTURE)
            {
                if (m_IsWireless)
                {
                    m_WifiHelper = new WpaSupplicantHelper();
                }
            }

            // APIPA starts before the persisted configuration is loaded, using the flags as they
            // stand. The watcher later corrects it according to the address.
            EnableApipa();
            Load();

            // Started before the watcher, whose first statistics sample divides by the time
            // elapsed since this point.
            m_RxTxStopwatch.Start();

            StartNetWatcher();
        }

        /// <summary>
        /// Stops the stopwatch, the watcher and the APIPA daemon, in that order. The DHCP client is
        /// not stopped here, and no file is touched.
        /// </summary>
        protected override void DisposeInternal()
        {
            m_RxTxStopwatch.Stop();
            StopNetWatcher();
            DisableApipa();
        }

        /// <summary>
        /// Uses the same board and wireless test that InitInternal uses to create the Wi-Fi helper.
        /// Matching interfaces report the Available and ChannelConfig flags, and all others report
        /// None.
        /// </summary>
        protected override AccessPointModeinfo GetAccessPointModeinfo()
        {
            var info = AccessPointModeinfo.None;

            var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
            if (boardType == BoardInfoBoardType.ION_ZEST || boardType == BoardInfoBoardType.ION_CAPTURE)
            {
                if (m_IsWireless)
                {
                    info |= AccessPointModeinfo.Available | AccessPointModeinfo.ChannelConfig;
                }
            }

            return info;
        }

        protected override bool GetDHCPv4Enabled()
        {
            bool enabled = false;

            // This board family always reports DHCP as enabled, whatever the config file says.
            if (m_BoardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
            {
                return true;
            }

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (TransactedFile.Exists(m_NetConfigFile))
                {
                    using (StreamReader file = new StreamReader(m_NetConfigFile))
                    {
                        string line;
                        while ((line = file.ReadLine()) != null)
                        {
                            // DHCP mode is recognised only by the all-zero address marker that
                            // ApplyAndSaveInternal writes. A missing file means static.
                            if (line.Contains("address 0.0.0.0"))
                            {
                                enabled = true;
                            }
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetDHCPv4Enabled: ", ex);
            }

            return enabled;
        }

        protected override bool GetDHCPv6Enabled()
        {
            return false;
        }

        /// <summary>
        /// Reads the address from the native device state on every call. It does not return the
        /// cached m_IPv4Address, which the watcher updates only on reported changes.
        /// </summary>
        protected override string GetIPv4Address()
        {
            string address;
            string netmask;
            bool enabled;
            bool connected;

            if (ParseDeviceState(out enabled, out connected, out address, out netmask))
            {
                return address;
            }

            // When the state cannot be read, the c_IccGateway placeholder is returned as the
            // address.
            return c_IccGateway;
        }

        protected override string GetIPv6Address()
        {
            return "::0";
        }

        protected override string GetIPv4SubnetMask()
        {
            string address;
            string netmask;
            bool enabled;
            bool connected;

            if (ParseDeviceState(out enabled, out connected, out address, out netmask))
            {
                return netmask;
            }

            return "255.0.0.0";
        }

        protected override string GetIPv6SubnetMask()
        {
            return "::0";
        }

        protected override string GetIPv4Gateway()
        {
            var gateway = c_IccGateway;

            try
            {
                var output = LinuxHelper.ExecuteLinuxCommand("/bin/ip route");
                // Splitting on both newline characters and dropping empty entries means CRLF
                // output produces no blank lines.
                var lines = output.Split(new[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in lines)
                {
                    var trimmedLine = line.Trim();
                    // Only the default route of this device counts. When none exists, the
                    // placeholder is returned.
                    if (trimmedLine.StartsWith("default via") && trimmedLine.EndsWith("dev " + m_DeviceName))
                    {
                        // In "default via X dev N", the third token is the gateway address X.
                        gateway = trimmedLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[2];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetIPv4Gateway: ", ex);
            }

            return gateway;
        }

        protected override string GetIPv6Gateway()
        {
            return "::0";
        }

        /// <summary>
        /// Manual DNS is signalled only by the existence of the m_DnsModeManual marker. Its content
        /// is never read.
        /// </summary>
        protected override bool GetAutomaticDns()
        {
            var automatic = true;

            if (TransactedFile.Exists(m_DnsModeManual))
            {
                automatic = false;
            }

            return automatic;
        }

        protected override string GetIPv4PrimaryDNS()
        {
            var dns = c_IccGateway;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (TransactedFile.Exists(m_CfgManualDns))
                {
                    using (StreamReader file = new StreamReader(m_CfgManualDns))
                    {
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                dns = line;
                                break;
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetIPv4PrimaryDNS: ", ex);
            }

            return dns;
        }

        protected override string GetIPv6PrimaryDNS()
        {
            return "::0";
        }

        protected override string GetIPv4SecondaryDNS()
        {
            var dns = c_IccGateway;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (TransactedFile.Exists(m_CfgManualDns))
                {
                    using (StreamReader file = new StreamReader(m_CfgManualDns))
                    {
                        bool first = true;
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                if (first)
                                {
                                    first = false;
                                }
                                else
                                {
                                    // Keeps the last non-blank line after the first one, so extra
                                    // lines beyond two replace the secondary.
                                    dns = line;
                                }
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetIPv4SecondaryDNS: ", ex);
            }

            return dns;
        }

        protected override string GetIPv6SecondaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Applies the first-non-blank-line rule of GetIPv4PrimaryDNS to the DHCP DNS file, which
        /// this class only reads and deletes.
        /// </summary>
        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            var dns = c_IccGateway;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (File.Exists(m_CfgDhcpDns))
                {
                    using (StreamReader file = new StreamReader(m_CfgDhcpDns))
                    {
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                dns = line;
                                break;
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetIPv4PrimaryDNS: ", ex);
            }

            return dns;
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Applies the rule of GetIPv4SecondaryDNS to the DHCP DNS file: the last non-blank line
        /// after the first one, otherwise the placeholder.
        /// </summary>
        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            var dns = c_IccGateway;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (File.Exists(m_CfgDhcpDns))
                {
                    using (StreamReader file = new StreamReader(m_CfgDhcpDns))
                    {
                        bool first = true;
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                if (first)
                                {
                                    first = false;
                                }
                                else
                                {
                                    dns = line;
                                }
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetIPv4SecondaryDNS: ", ex);
            }

            return dns;
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Mirrors GetAutomaticDns, using the search-domain marker file instead.
        /// </summary>
        protected override bool GetAutomaticDefaultDomain()
        {
            var automatic = true;

            if (TransactedFile.Exists(m_SearchDomainModeManual))
            {
                automatic = false;
            }

            return automatic;
        }

        /// <summary>
        /// Returns the first non-blank line of the manual search-domain file. Unlike the DNS
        /// getters, a missing or unreadable file gives an empty string, not the placeholder.
        /// </summary>
        protected override string GetDefaultDomainName()
        {
            var name = string.Empty;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (TransactedFile.Exists(m_CfgManualSearchDomain))
                {
                    using (StreamReader file = new StreamReader(m_CfgManualSearchDomain))
                    {
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                name = line;
                                break;
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetDefaultDomainName: ", ex);
            }

            return name;
        }

        /// <summary>
        /// Same as GetDefaultDomainName, but reads the DHCP search-domain file.
        /// </summary>
        protected override string GetAutomaticDefaultDomainName()
        {
            string name = string.Empty;

            try
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);
                if (File.Exists(m_CfgDhcpSearchDomain))
                {
                    using (StreamReader file = new StreamReader(m_CfgDhcpSearchDomain))
                    {
                        string line = file.ReadLine();
                        while (line != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                name = line;
                                break;
                            }
                            line = file.ReadLine();
                        }
                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetDefaultDomainName: ", ex);
            }

            return name;
        }

        /// <summary>
        /// A configured value in m_NicSpeed wins. Only when it is null or empty is the live speed
        /// translated into the string for its group. Example: an Ethernet link at 100 Mb/s gives
        /// "10/100", and the fixed 54 reported for wireless on the MFI family gives
        /// "6/9/12/18/24/36/48/54". The derived string is not stored, and interface types other
        /// than these two return the empty value.
        /// </summary>
        protected override string GetNicSpeed()
        {
            var speed = m_NicSpeed;
            if (string.IsNullOrEmpty(speed))
            {
                var currentSpeed = GetCurrentNicSpeed();
                if (InterfaceType == NetworkInterfaceType.Ethernet)
                {
                    // Only speeds 0, 10, 100 and 1000 are accepted. Anything else throws, although
                    // GetCurrentNicSpeed itself only returns these values.
                    switch (currentSpeed)
                    {
                        // GetCurrentNicSpeed returns zero when no speed is recognised or the query
                        // fails, so zero maps to an empty string instead of throwing.
                        case 0:
                            speed = string.Empty;
                            break;
                        case 10:
                            speed = "10";
                            break;
                        case 100:
                            speed = "10/100";
                            break;
                        case 1000:
                            speed = "10/100/1000";
                            break;
                        default:
                            throw new Exception("Invalid/unsupported ethernet network speed.");
                    }
                }
                else if (InterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    // Any wireless rate outside these lists throws to the caller.
                    switch (currentSpeed)
                    {
                        case 0:
                            speed = string.Empty;
                            break;
                        case 1:
                        case 2:
                        case 5:
                        case 11:
                            speed = "1/2/5/11";
                            break;
                        case 6:
                        case 9:
                        case 12:
                        case 18:
                        case 24:
                        case 36:
                        case 48:
                        case 54:
                            speed = "6/9/12/18/24/36/48/54";
                            break;
                        case 7:
                        case 14:
                        case 21:
                        case 28:
                        case 43:
                        case 57:
                        case 65:
                        case 72:
                            speed = "7/14/21/28/43/57/65/72";
                            break;
                        case 15:
                        case 30:
                        case 45:
                        case 60:
                        case 90:
                        case 120:
                        case 135:
                        case 150:
                            speed = "15/30/45/60/90/120/135/150";
                            break;
                        default:
                            throw new Exception("Invalid/unsupported 802.11 network speed.");
                    }
                }
            }
            return speed;
        }

        /// <summary>
        /// Does nothing in the emulator, on the MFI family or for wireless. Otherwise it changes
        /// the advertised link modes with ethtool and, if the link had been up, waits for it to
        /// return.
        /// </summary>
        protected void SetNicSpeed(string speed)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator || m_BoardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
            {
                return;
            }

            //
            // Can't control wifi speed this way
            //
            if (InterfaceType == NetworkInterfaceType.Wireless80211)
            {
                return;
            }

            // Snapshot of the link state the watcher last recorded. It is taken before ethtool
            // runs, because changing the advertised modes may drop the link.
            var makeDisconnected = m_IsConnected;

            string speedCmd;
            // Each accepted string is one that GetNicSpeed produces for Ethernet.
            switch (speed)
            {
                case "10":
                    speedCmd = "0x03";
                    break;
                case "10/100":
                    speedCmd = "0x0F";
                    break;
                case "10/100/1000":
                    speedCmd = "0x2F";
                    break;
                default:
                    // An unrecognised speed string advertises the same mask as "10/100/1000".
                    speedCmd = "0x2F";
                    break;
            }

            try
            {
                LinuxHelper.ExecuteLinuxCommand(string.Format("/usr/sbin/ethtool -s {0} advertise {1}",m_DeviceName, speedCmd));

                if (makeDisconnected)
                {
                    // The wait-and-reconnect check runs only if the link was up before the change.
                    // A link that was already down is not waited for.
                    makeDisconnected = false;

                    bool enabled = false;
                    bool connected = false;
                    string address;
                    string netmask;

                    //
                    // Check if interface is re-connected
                    //
                    for (int i = 10; i > 0; i--)
                    {
                        ParseDeviceState(out enabled, out connected, out address, out netmask);

                        if (connected)
                        {
                            break;
                        }

                        Thread.Sleep(500);
                    }

                    //
                    // If interface didn't reconnect.. re-advertise all speeds..
                    //
                    if (!connected)
                    {
                        // If the link does not come back, all speeds are advertised again (the
                        // default mask), so the port is not left unreachable.
                        LinuxHelper.ExecuteLinuxCommand(string.Format("/usr/sbin/ethtool -s {0} advertise 0x2F", m_DeviceName));
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and not reported to the caller. The requested value in
                // m_NicSpeed stays as it was set.
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "SetNicSpeed: ", ex);
            }
        }

        /// <summary>
        /// Returns 0 when the ethtool output names none of the three speeds or the command fails.
        /// GetNicSpeed turns that 0 into an empty string.
        /// </summary>
        protected override uint GetCurrentNicSpeed()
        {
            uint currentSpeed = 0;

            try
            {
                if (m_BoardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                {
                    if (InterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        // This board family reports fixed nominal speeds instead of querying
                        // ethtool.
                        currentSpeed = 54;
                    }
                    else
                    {
                        currentSpeed = 100;
                    }
                }
                else
                {
                    var output = LinuxHelper.ExecuteLinuxCommand("/usr/sbin/ethtool " + m_DeviceName);
                    // The 10Mb/s test comes first. Since "Speed: 10Mb/s" is not a substring of the
                    // longer speeds, the order does not cause false matches.
                    if (output.Contains("Speed: 10Mb/s"))
                    {
                        currentSpeed = 10;
                    }
                    else if (output.Contains("Speed: 100Mb/s"))
                    {
                        currentSpeed = 100;
                    }
                    else if (output.Contains("Speed: 1000Mb/s"))
                    {
                        currentSpeed = 1000;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "GetCurrentNicSpeed: ", ex);
            }

            return currentSpeed;
        }

        /// <summary>
        /// Delegates to the Wi-Fi helper with the kernel device name. Without a helper, the result
        /// is an empty string.
        /// </summary>
        protected override string GetAvailableSSIDs()
        {
            var results = string.Empty;
            
            if (m_WifiHelper != null)
            {
                results = m_WifiHelper.ListSSIDs(m_DeviceName);
            }

            return results;
        }

        /// <summary>
        /// Reports success without changing anything.
        /// </summary>
        protected bool SetWirelessProfile()
        {
            return true;
        }

        /// <summary>
        /// Reports success without changing anything, like SetWirelessProfile.
        /// </summary>
        protected bool SetLanProfile()
        {
            return true;
        }

        /// <summary>
        /// No statistics text is produced. Traffic figures are published instead through the
        /// statistic properties that the watcher sets.
        /// </summary>
        protected override string GetIPv4StatisticsInternal()
        {
            return string.Empty;
        }

        /// <summary>
        /// Applies only the settings whose bits are set in m_ParamsChanged, in a fixed order: IP
        /// mode and addresses, search-domain mode and name, DNS mode and servers, Wi-Fi,
        /// resolv.conf regeneration, then NIC speed.
        /// </summary>
        protected override void ApplyAndSaveInternal()
        {
            try
            {
                lock (m_ConfigMutex)
                {
                    // Set by any DNS or search-domain step, so update_resolv.sh runs at most once
                    // per call.
                    var updateResolvConf = false;

                    var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_QUERY_THIS_BOARD);

                    // A change to any one of the four IP flags enters this block. The
                    // AccessPointMode flag alone is enough.
                    if (((m_ParamsChanged & (ParamsChanged.DHCPv4Enabled | ParamsChanged.IPv4Address | ParamsChanged.IPv4SubnetMask | ParamsChanged.IPv4Gateway)) != 0) ||
                        (m_ParamsChanged.HasFlag(ParamsChanged.AccessPointMode)))
                    {
                        // The running DHCP client is stopped, and the addresses and default route
                        // are flushed, before the new mode is applied. This keeps a stale lease
                        // from coexisting with a static address.
                        StopDhcpClient();

                        /* Reset */
                        LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/ip addr flush dev {0}", m_DeviceName));
                        if (m_IsPublic)
                        {
                            // The default route is only removed on public interfaces, because only
                            // public interfaces add one further down.
                            LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/ip route del default dev {0}", m_DeviceName));
                        }

                        // The DHCP-learned NTP server file is removed on every mode change, so a
                        // DHCP server setting does not outlive the lease.
                        File.Delete(string.Format(IonNetworkInfoLinux.FILENAME_NTP_DHCP, m_DeviceName));

                        var content = string.Empty;

                        // The all-zero content is the marker that GetDHCPv4Enabled looks for. On
                        // the MFI family the DHCP client is not started here. APIPA may still
                        // start, because EnableApipa checks only the emulator, enabled and DHCP
                        // flags.
                        if (m_DHCPv4Enabled)
                        {
                            content = "address 0.0.0.0\nnetmask 0.0.0.0\ngateway 0.0.0.0\n";

                            if (m_BoardFamily != BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                            {
                                StartDhcpClient();
                            }

                            EnableApipa();
                        }
                        else
                        {
                            // The static branch writes the configured values and programs the
                            // address directly. The gateway line is written even when it holds the
                            // placeholder.
                            content = string.Format("address {0}\nnetmask {1}\ngateway {2}\n", m_IPv4Address, m_IPv4SubnetMask, m_IPv4Gateway);

                            //
                            // Get the subnet bits
                            //
                            uint subnetBits = 0;
                            try
                            {
                                var bytes = System.Net.IPAddress.Parse(m_IPv4SubnetMask).GetAddressBytes();
                                uint mask = (uint) ((bytes[0] << 24) + (bytes[1] << 16) + (bytes[2] << 8) + bytes[3]);
                                while(mask != 0)
                                {
                                    mask <<= 1;
                                    subnetBits++;
                                }
                            }
                            catch
                            {
                                // Any parse failure, such as an empty or malformed mask, falls
                                // back to a /8 prefix.
                                subnetBits = 8;
                            }

                            // The address is single-quoted for the shell. The numeric prefix
                            // length and the device name are inserted unquoted.
                            LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/ip addr add {0}/{1} dev {2}", ShellQuote(m_IPv4Address), subnetBits, m_DeviceName));

                            // Default routes are added only for public interfaces outside the MFI
                            // family. This matches the default-route removal earlier in this
                            // method, which also runs only on public interfaces.
                            if (m_IsPublic && m_BoardFamily != BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                            {
                                // When the gateway equals c_IccGateway, the default route is bound
                                // to the device and source address with no next hop. Otherwise it
                                // goes through the configured gateway.
                                if (c_IccGateway == m_IPv4Gateway)
                                {
                                    LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/ip route add default dev {0} src {1}", m_DeviceName, ShellQuote(m_IPv4Address)));
                                }
                                else
                                {
                                    LinuxHelper.ExecuteLinuxCommand(string.Format("/sbin/route add -net default gw {0} dev {1}", ShellQuote(m_IPv4Gateway), m_DeviceName));
                                }
                            }

                            // Static addressing stops any APIPA daemon that this instance started.
                            DisableApipa();
                        }

                        // On the MFI family the mode is applied, but neither the per-device file
                        // nor the board file is written.
                        if (m_BoardFamily != BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                        {
                            Console.WriteLine("ApplyAndSaveInternal " + m_NetConfigFile);
                            // ALWAYS_CREATE replaces the file, so the file holds only the latest
                            // settings.
                            using (StreamWriter file = new StreamWriter(TransactedFile.CreateFileStream(m_NetConfigFile, TransactedFile.CreationOption.CreateAlways)))
                            {
                                file.Write(content);
                                file.Flush();
                            }

                            // The board file gets the current address fields even in DHCP mode, so
                            // there it holds whatever those fields contain at this moment, along
                            // with the host name.
                            WriteNetworkConfigFile(m_IPv4Address, m_IPv4SubnetMask, m_IPv4Gateway, m_NetInfo.HostName);
                        }
                    }

                    // Only the marker is toggled. The search-domain value file is left as it is.
                    if ((m_ParamsChanged & ParamsChanged.AutomaticDefaultDomain) != 0)
                    {
                        updateResolvConf = true;
                        if (m_AutomaticDefaultDomain)
                        {
                            if (TransactedFile.Exists(m_SearchDomainModeManual))
                            {
                                File.Delete(m_SearchDomainModeManual);
                            }
                        }
                        else
                        {
                            if (!TransactedFile.Exists(m_SearchDomainModeManual))
                            {
                                // An empty marker file is enough. Only its existence switches the
                                // search domain to manual mode, and that is checked by
                                // GetAutomaticDefaultDomain.
                                using (TransactedFile.CreateFileStream(m_SearchDomainModeManual, TransactedFile.CreationOption.OpenExisting))
                                {
                                }
                            }
                        }
                    }

                    // The name is written without a trailing newline. GetDefaultDomainName reads
                    // it back as the first non-blank line.
                    if ((m_ParamsChanged & ParamsChanged.DefaultDomainName) != 0)
                    {
                        updateResolvConf = true;

                        using (StreamWriter file = new StreamWriter(TransactedFile.CreateFileStream(m_CfgManualSearchDomain, TransactedFile.CreationOption.CreateAlways)))
                        {
                            file.Write(m_DefaultDomainName);
                            file.Flush();
                        }
                    }

                    if ((m_ParamsChanged & ParamsChanged.AutomaticDns) != 0)
                    {
                        updateResolvConf = true;
                        if (m_AutomaticDns)
                        {
                            if (TransactedFile.Exists(m_DnsModeManual))
                            {
                                File.Delete(m_DnsModeManual);
                            }
                        }
                        else
                        {
                            if (!TransactedFile.Exists(m_DnsModeManual))
                            {
                                // Same marker-file scheme as the search domain. The existence of
                                // m_DnsModeManual alone means manual DNS.
                                using (TransactedFile.CreateFileStream(m_DnsModeManual, TransactedFile.CreationOption.OpenExisting))
                                {
                                }
                            }
                        }
                    }

                    if ((m_ParamsChanged & (ParamsChanged.IPv4PrimaryDNS | ParamsChanged.IPv4SecondaryDNS)) != 0)
                    {
                        updateResolvConf = true;

                        // When only one DNS server changed, the other one is re-read from the
                        // manual file. This keeps both lines of the file consistent when it is
                        // rewritten.
                        if ((m_ParamsChanged & ParamsChanged.IPv4PrimaryDNS) == 0)
                        {
                            // Re-reading works because the manual DNS file still holds the
                            // previous values; it is rewritten only further down.
                            m_IPv4PrimaryDNS = GetIPv4PrimaryDNS();
                        }
                        if ((m_ParamsChanged & ParamsChanged.IPv4SecondaryDNS) == 0)
                        {
                            m_IPv4SecondaryDNS = GetIPv4SecondaryDNS();
                        }

                        // An empty or c_IccGateway primary is replaced by a real secondary. This
                        // ensures the first line of the file holds a usable server whenever one
                        // exists.
                        if (string.IsNullOrEmpty(m_IPv4PrimaryDNS) || m_IPv4PrimaryDNS == c_IccGateway)
                        {
                            if (!string.IsNullOrEmpty(m_IPv4SecondaryDNS) && m_IPv4SecondaryDNS != c_IccGateway)
                            {
                                m_IPv4PrimaryDNS = m_IPv4SecondaryDNS;
                                m_IPv4SecondaryDNS = c_IccGateway;
                            }
                        }

                        using (StreamWriter file = new StreamWriter(TransactedFile.CreateFileStream(m_CfgManualDns, TransactedFile.CreationOption.CreateAlways)))
                        {
                            // The file layout is primary on line 1 and secondary on line 2. The
                            // Get*DNS readers skip blank lines and take the first and last
                            // non-blank entries.
                            var content = string.Format("{0}\n{1}\n", m_IPv4PrimaryDNS, m_IPv4SecondaryDNS);
                            file.Write(content);
                            file.Flush();
                        }
                    }

                    // Any of the six Wi-Fi bits triggers one ApplyConfig call with all current
                    // values. The config is passed by ref and is not read after the call.
                    if ((m_ParamsChanged & ParamsChanged.SSID) != 0 ||
                        (m_ParamsChanged & ParamsChanged.PassKey) != 0 ||
                        (m_ParamsChanged & ParamsChanged.Authentication) != 0 ||
                        (m_ParamsChanged & ParamsChanged.Username) != 0 ||
                        (m_ParamsChanged & ParamsChanged.AccessPointMode) != 0 ||
                        (m_ParamsChanged & ParamsChanged.AccessPointChannel) != 0)
                    {
                        if (m_WifiHelper != null)
                        {
                            if (m_IsWireless)
                            {
                                var config = new LinuxWifiConfig
                                {
                                    Interface = m_DeviceName,
                                    SSID = m_SSID,
                                    Mode = m_AccessPoint ? WifiMode.AccessPoint : WifiMode.Client,
                                    Passkey = m_PassKey,
                                    Auth = m_Authentication,
                                    Channel = m_AccessPointChannel
                                };

                                m_WifiHelper.ApplyConfig(ref config);
                            }
                        }
                    }

                    // resolv.conf is regenerated once at the end, after all DNS and search-domain
                    // files have been written.
                    if (updateResolvConf)
                    {
                        if (m_BoardFamily != BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                        {
                            LinuxHelper.ExecuteLinuxCommand("/bin/update_resolv.sh");
                        }
                    }

                    // Speed is applied last. SetNicSpeed may wait about five seconds for the link
                    // while m_ConfigMutex is still held, which also delays watcher passes.
                    if ((m_ParamsChanged & ParamsChanged.NicSpeed) != 0)
                    {
                        SetNicSpeed(m_NicSpeed);
                    }

                    // Change flags are cleared only after every step succeeds. If an exception
                    // occurs, the remaining flags stay set and are applied again on the next call.
                    m_ParamsChanged = ParamsChanged.None;
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps. It is logged here and not passed to the
                // caller.
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "ApplyAndSaveInternal: ", ex);
            }
        }

        /// <summary>
        /// Used wherever an address, gateway or host name from the settings is spliced into a shell
        /// command. Device names are inserted unquoted.
        /// </summary>
        private static string ShellQuote(string value)
        {
            // Wraps the value in single quotes and turns each embedded quote into '\''. Example:
            // a'b becomes 'a'\''b'. Null becomes ''.
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Used only by WriteNetworkConfigFile, whose values end up inside double quotes on export
        /// lines.
        /// </summary>
        private static string ShellDoubleQuoteEscape(string value)
        {
            // Escapes the characters that stay special inside double quotes: backslash, quote,
            // dollar and backtick. Backslash is replaced first so the later escapes are not
            // doubled.
            return (value ?? string.Empty)
                .Replace("\\", "\\\\")
                .Replace("\"", "\\\"")
                .Replace("$", "\\$")
                .Replace("`", "\\`");
        }

        private void StartDhcpClient()
        {
            // -b sends udhcpc to the background. The pid file is what lets StopDhcpClient and the
            // watcher find and detect the client.
            var cmd = string.Format("/ionapp/bin/Deamonizer /sbin /sbin/udhcpc -i {0} -p {1} -b", m_DeviceName, m_DhcpPidFile);

            var hostName = m_NetInfo.HostName;
            if (!string.IsNullOrEmpty(hostName))
            {
                // Added only for a non-empty host name, quoted for the shell. Example: lab'1
                // becomes -h 'lab'\''1'.
                cmd += string.Format(" -h {0}", ShellQuote(hostName));
            }

            LinuxHelper.ExecuteLinuxCommand(cmd);
        }

        /// <summary>
        /// Does nothing when the pid file is missing. int.Parse accepts leading and trailing
        /// whitespace, such as a final newline. The pid file itself is not removed here.
        /// </summary>
        private void StopDhcpClient()
        {
            if (File.Exists(m_DhcpPidFile))
            {
                Console.WriteLine("Killing dhcp client");

                try
                {
                    // A pid file with non-numeric content throws here and is only logged, so the
                    // client is left running.
                    var pid = int.Parse(File.ReadAllText(m_DhcpPidFile));
                    LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/kill {0}", pid));
                }
                catch(Exception ex)
                {
                    m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, ex);
                }
            }
        }

        /// <summary>
        /// Succeeds only when ifconfig exits with code 0. A non-zero exit or an exception yields
        /// false, and the emulator reports success without running anything.
        /// </summary>
        protected override bool EnableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            try
            {
                string stdout = string.Empty;
                string stderr = string.Empty;

                if (LinuxHelper.ExecuteLinuxCommandEx("/sbin/ifconfig " + m_DeviceName + " up", ref stdout, ref stderr) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "EnableNicInternal: ", ex);
            }

            return false;
        }

        /// <summary>
        /// Same contract as EnableNicInternal, but brings the device down.
        /// </summary>
        protected override bool DisableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            try
            {
                string stdout = string.Empty;
                string stderr = string.Empty;

                if (LinuxHelper.ExecuteLinuxCommandEx("/sbin/ifconfig " + m_DeviceName + " down", ref stdout, ref stderr) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "DisableNicInternal: ", ex);
            }

            return false;
        }

        protected override bool RestartNicInternal()
        {
            // Disable and enable are short-circuited: if disabling fails, enabling is not tried.
            if (DisableNicInternal() && EnableNicInternal())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds instrument-control routing outside the emulator and only when ICC is enabled.
        /// The interface is re-enabled first if it is marked disabled.
        /// </summary>
        protected override void RefreshIccInformationInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // Add routes for Instrument Control interface
            if (!m_IccEnabled)
            {
                return;
            }

            // Check if interface is enabled
            if (!m_IsEnabled)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "Re-enabling ICC interface...");
                // The result of EnableNic is not checked, so the steps below run whether or not it
                // succeeded.
                EnableNic();
            }

            try
            {
                // NOTE: we don't re-apply if a public interface
                if (m_IsPublic)
                {
                    // Add route to MJPEG boards
                    m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "Restoring ICC interface config...");
                    // The route is deleted before it is re-added, so a route left over with an old
                    // next hop is replaced rather than making the add fail.
                    LinuxHelper.ExecuteLinuxCommand("/bin/ip route del 198.18.0.0/16");
                    LinuxHelper.ExecuteLinuxCommand("/bin/ip route add 198.18.0.0/16 via " + ShellQuote(IPv4Address));

                    // Replicated for Capture/Video Builder
                    LinuxHelper.ExecuteLinuxCommand("/sbin/arp -i " + m_DeviceName + " -s 198.18.2.1 00:22:cb:ff:ff:10");
                    LinuxHelper.ExecuteLinuxCommand("/sbin/arp -i " + m_DeviceName + " -s 198.18.3.1 00:22:cb:ff:ff:20");
                    LinuxHelper.ExecuteLinuxCommand("/sbin/arp -i " + m_DeviceName + " -s 198.18.4.1 00:22:cb:ff:ff:30");
                    LinuxHelper.ExecuteLinuxCommand("/sbin/arp -i " + m_DeviceName + " -s 198.18.5.1 00:22:cb:ff:ff:40");
                }
                else if ((IPv4Address != c_IccAddress) ||
                         (IPv4SubnetMask != c_IccSubnet) ||
                         (IPv4Gateway != c_IccGateway))
                {
                    m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "Restoring ICC interface config...");
                    DHCPv4Enabled = false;
                    IPv4Address = c_IccAddress;
                    // These setters each raise change flags, any of which makes
                    // ApplyAndSaveInternal reapply the address.
                    IPv4SubnetMask = c_IccSubnet;
                    IPv4Gateway = c_IccGateway;
                    // ApplyAndSave is called once, after all four setters, so the new settings are
                    // applied together.
                    ApplyAndSave();
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, "RefreshIccInformationInternal: ", ex);
            }
        }

        protected override string GetDot3Status()
        {
            return string.Empty;
        }

        //
        // Dedicated interface watcher thread
        //
        protected override void NetWatcherThread()
        {
            // The watcher polls every two seconds until m_NetWatcherStop is signalled. It compares
            // each reading with the last reported one (the old* values) to log transitions, fire
            // events, manage DHCP and APIPA, and sample counters. The IP baseline starts as the
            // placeholder, so if the first read fails, the first change is reported from it.
            bool oldEnabled = false;
            bool oldConnected = false;
            bool oldDhcp = false;
            bool newEnabled = false;
            bool newConnected = false;
            bool newDhcp = false;
            string oldIp = c_IccGateway;
            string oldSubnet = c_IccGateway;
            string newIp = string.Empty;
            string newSubnet = string.Empty;
            bool oldIsConnectedToInternet = false;
            // Log level for this thread's connect and disconnect messages. It only ever moves from
            // info to debug.
            TraceLevel traceLevel = TraceLevel.TRACE_INFO;

            //
            // Initialize with current stats
            //
            if (ParseDeviceState(out newEnabled, out newConnected, out newIp, out newSubnet))
            {
                oldEnabled = newEnabled;
                oldConnected = newConnected;
                // DHCP is considered active whenever the udhcpc pid file exists.
                newDhcp = File.Exists(m_DhcpPidFile);
                oldDhcp = newDhcp;
                oldIp = newIp;
                oldSubnet = newSubnet;
                oldIsConnectedToInternet = oldConnected && UpdateInternetConnectionState();
            }

            //
            // Watch until signalled to stop
            //
            while (!m_NetWatcherStop.WaitOne(TimeSpan.FromSeconds(2)))
            {
                try
                {
                    // The lock is held for the whole pass, so a pass never interleaves with
                    // ApplyAndSaveInternal.
                    lock (m_ConfigMutex)
                    {
                        bool isDirty = false;
                        var configUpdate = System_NetworkConnectionStatusChangedFlags.None;
                        var newIsConnectedToInternet = false;

                        if (ParseDeviceState(out newEnabled, out newConnected, out newIp, out newSubnet))
                        {
                            // The shared flags change only on a successful read. A failed read
                            // leaves them as they were.
                            m_IsEnabled = newEnabled;
                            m_IsConnected = newConnected;
                            newDhcp = File.Exists(m_DhcpPidFile);
                            newIsConnectedToInternet = newConnected && UpdateInternetConnectionState();
                        }
                        else
                        {
                            // If the state cannot be read, the previous values are reused, so that
                            // pass detects no transitions.
                            newEnabled = oldEnabled;
                            newConnected = oldConnected;
                            newDhcp = oldDhcp;
                            newIp = oldIp;
                            newSubnet = oldSubnet;
                        }

                        if (newEnabled != oldEnabled || newConnected != oldConnected)
                        {
                            // Records the tick count of any enabled or connected change.
                            // Environment.TickCount is in milliseconds and wraps around.
                            m_LastConnStatusChange = Environment.TickCount;
                        }

                        m_IsConnectedToInternet = newIsConnectedToInternet;

                        //
                        // Do verbose logging of interface change
                        //
                        if (newEnabled && !oldEnabled)
                        {
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "Interface enabled: {0}", m_InterfaceName);
                        }
                        if (newConnected && !oldConnected)
                        {
                            // oldIp is reset so the connect log line and the IpChange event show
                            // the transition from the gateway placeholder.
                            oldIp = c_IccGateway;
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, traceLevel, "Interface connected: {0}", m_InterfaceName);
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, traceLevel, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                            // The DHCP client is restarted on reconnect, but only outside the MFI
                            // family, matching ApplyAndSaveInternal.
                            if (m_DHCPv4Enabled && m_BoardFamily != BoardInfoBoardFamily.ION_BOARD_FAMILY_MFI)
                            {
                                StartDhcpClient();
                            }
                            configUpdate |= System_NetworkConnectionStatusChangedFlags.IpChange;
                            isDirty = true;
                        }
                        if (newConnected && oldConnected)
                        {
                            if ((newDhcp != oldDhcp) || (newIp != oldIp) || (newSubnet != oldSubnet))
                            {
                                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "IP address changed: {0}", m_InterfaceName);
                                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                                isDirty = true;
                            }
                        }
                        if (!newConnected && oldConnected)
                        {
                            ++m_DisconnectCount;
                            // After the 25th disconnect, later connect and disconnect messages
                            // drop to debug level. The counter keeps rising, so the warning is
                            // logged only once.
                            if (m_DisconnectCount == 25)
                            {
                                m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_WARNING, "Interface {0} is getting repeatedly disconnected.  There may be something wrong with the physical connections.  No further disconnection messages will be logged for this interface.", m_InterfaceName);

                                traceLevel = TraceLevel.TRACE_DEBUG;
                            }

                            // A disconnected link is reported with the c_IccGateway placeholder,
                            // not the stale address. This placeholder also keeps APIPA running
                            // below.
                            newIp = c_IccGateway;
                            newSubnet = c_IccGateway;
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, traceLevel, "Interface disconnected: {0}", m_InterfaceName);
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, traceLevel, "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                            // Unlike the start on reconnect, this stop on disconnect also runs on
                            // the MFI family.
                            if (m_DHCPv4Enabled)
                            {
                                StopDhcpClient();
                            }
                            configUpdate |= System_NetworkConnectionStatusChangedFlags.IpChange;
                            isDirty = true;
                        }
                        if (!newEnabled && oldEnabled)
                        {
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_WARNING, "Interface disabled: {0}", m_InterfaceName);
                        }
                        if (newIsConnectedToInternet != oldIsConnectedToInternet)
                        {
                            m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_INFO, newIsConnectedToInternet ? "Interface connected to the internet: " + InterfaceName : "Interface disconnected from the internet: " + InterfaceName);
                            configUpdate |= System_NetworkConnectionStatusChangedFlags.Internet;
                        }

                        //
                        // Support APIPA on public interfaces
                        //
                        if (newIp.StartsWith("169.254") ||
                            newIp.StartsWith(c_IccGateway))
                        {
                            EnableApipa();
                        }
                        else
                        {
                            DisableApipa();
                        }

                        //
                        // Notify listeners about change
                        //
                        if (isDirty)
                        {
                            // The cached address is updated only on a reported change, so getters
                            // between changes keep the last published values.
                            m_IPv4Address = newIp;
                            m_IPv4SubnetMask = newSubnet;

                            // The dhcp values are stored as booleans, while the enabled and
                            // connected values are stored as strings. Listeners must read each in
                            // its stored form.
                            var arg = new EventManagerArgs(this.GetType().ToString());
                            arg["id"] = m_ConfigUniqueId;
                            arg["oldDhcp"] = oldDhcp;
                            arg["oldIp"] = oldIp;
                            arg["oldSubnet"] = oldSubnet;
                            arg["newDhcp"] = newDhcp;
                            arg["newIp"] = newIp;
                            arg["newSubnet"] = newSubnet;
                            arg["isPublic"] = m_IsPublic.ToString();
                            arg["isIcc"] = m_IccEnabled.ToString();
                            arg["oldEnabled"] = oldEnabled.ToString();
                            arg["newEnabled"] = newEnabled.ToString();
                            arg["oldConnected"] = oldConnected.ToString();
                            arg["newConnected"] = newConnected.ToString();
                            EventManager.GetInstance().Fire(this, "System/IpChange", arg);

                            //
                            // Re-apply routes on instrument control interface IP address change
                            //
                            if (this.m_IccEnabled)
                            {
                                // Routes and ARP entries depend on the interface address, so they
                                // are rebuilt after every address change.
                                RefreshIccInformationInternal();
                            }

                            //
                            // If using parsed NTP server, update it
                            //
                            var newServer = m_NetInfo.NTPServerAddress;
                            // Reassigning the same NTP address is how its setter is made to apply
                            // it again after an address change.
                            if (!string.IsNullOrEmpty(newServer))
                            {
                                m_NetInfo.NTPServerAddress = newServer;
                            }

                            //
                            // Write latest config to file
                            //
                            Save();
                        }

                        //
                        // Publish link change event
                        //
                        if (configUpdate != System_NetworkConnectionStatusChangedFlags.None)
                        {
                            var arg = new EventManagerArgs(this.GetType().ToString());
                            arg["id"] = m_ConfigUniqueId;
                            arg["type"] = m_InterfaceType;
                            arg["flags"] = (int)configUpdate;
                            arg["status"] = newConnected ? "connected" : "disconnected";
                            arg["internet"] = newIsConnectedToInternet;
                            EventManager.GetInstance().Fire(this, "System/NetworkConnectionStatusChanged", arg);
                        }

                        // The baseline advances only after events are fired, so each transition is
                        // reported exactly once.
                        oldEnabled = newEnabled;
                        oldConnected = newConnected;
                        oldDhcp = newDhcp;
                        oldIp = newIp;
                        oldSubnet = newSubnet;
                        oldIsConnectedToInternet = newIsConnectedToInternet;

                        //
                        // Get Statistics
                        //
                        try
                        {
                            VariantList vlStats = new VariantList();
                            // On the first pass the m_Last* baselines are zero. The first
                            // published rates are therefore the whole counter totals divided by
                            // the time since InitInternal started the stopwatch.
                            IntPtr streamBufStats = IntPtr.Zero;

                            LinuxHelper.IonGetNicStats(this.DeviceName, ref streamBufStats);
                            vlStats.DeserializeFromUnmanaged(streamBufStats);
                            // The unmanaged buffer is released right after deserialising. Nothing
                            // after this point may touch streamBufStats.
                            VariantList.VariantListReleaseStream(streamBufStats);

                            // The counter indexes follow the EthNicStats order, which must match
                            // the order in which IonGetNicStats fills the list.
                            var RxOctetsNow = vlStats[(int)EthNicStats.ETH_STATS_RX_OCTETS].UInt64;
                            var RxUCastPacketsNow = vlStats[(int)EthNicStats.ETH_STATS_RX_PKTS_UCAST].UInt64;
                            var RxNUCastPacketsNow = vlStats[(int)EthNicStats.ETH_STATS_RX_PKTS_NUCAST].UInt64;
                            var TxOctetsNow = vlStats[(int)EthNicStats.ETH_STATS_TX_OCTETS].UInt64;
                            var TxUCastPacketsNow = vlStats[(int)EthNicStats.ETH_STATS_TX_PKTS_UCAST].UInt64;
                            var TxNUCastPacketsNow = vlStats[(int)EthNicStats.ETH_STATS_TX_PKTS_NUCAST].UInt64;
                            // The elapsed time is read and the stopwatch restarted back to back,
                            // so each sample's interval starts where the previous one ended.
                            var stopwatchMilliseconds = (ulong)m_RxTxStopwatch.Elapsed.TotalMilliseconds;
                            m_RxTxStopwatch.Restart();

                            // Rates are counter deltas scaled to per-second values. Example:
                            // 500000 octets over 2000 ms gives 500000 * 1000 / 2000 = 250000
                            // octets/s. A zero elapsed time throws a divide-by-zero, and the outer
                            // empty catch swallows it. When that happens the m_Last* baselines are
                            // not updated, so the next sample covers both periods.
                            RxOctets = ((RxOctetsNow - m_LastRxOctets) * 1000) / stopwatchMilliseconds;
                            RxUCastPackets = ((RxUCastPacketsNow - m_LastRxUCastPackets) * 1000) / stopwatchMilliseconds;
                            RxNUCastPackets = ((RxNUCastPacketsNow - m_LastRxNUCastPackets) * 1000) / stopwatchMilliseconds;
                            // Discard, error, unknown-protocol and queue-length values are
                            // published as raw values, not per-second rates.
                            RxDiscards = vlStats[(int)EthNicStats.ETH_STATS_RX_DISCARDS].UInt64;
                            RxErrors = vlStats[(int)EthNicStats.ETH_STATS_RX_ERRORS].UInt64;
                            RxUnknownProtocol = vlStats[(int)EthNicStats.ETH_STATS_RX_UNKNOWNPROTO].UInt64;
                            TxOctets = ((TxOctetsNow - m_LastTxOctets) * 1000) / stopwatchMilliseconds;
                            TxUCastPackets = ((TxUCastPacketsNow - m_LastTxUCastPackets) * 1000) / stopwatchMilliseconds;
                            TxNUCastPackets = ((TxNUCastPacketsNow - m_LastTxNUCastPackets) * 1000) / stopwatchMilliseconds;
                            TxDiscards = vlStats[(int)EthNicStats.ETH_STATS_TX_DISCARDS].UInt64;
                            TxErrors = vlStats[(int)EthNicStats.ETH_STATS_TX_ERRORS].UInt64;
                            TxQueueLen = vlStats[(int)EthNicStats.ETH_STATS_TX_QLEN].UInt64;

                            // The baselines advance only after all twelve properties are set. Any
                            // exception above leaves them unchanged.
                            m_LastRxOctets = RxOctetsNow;
                            m_LastRxUCastPackets = RxUCastPacketsNow;
                            m_LastRxNUCastPackets = RxNUCastPacketsNow;
                            m_LastTxOctets = TxOctetsNow;
                            m_LastTxUCastPackets = TxUCastPacketsNow;
                            m_LastTxNUCastPackets = TxNUCastPacketsNow;
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions outside the statistics block are logged at debug level, and the
                    // loop continues. If one occurs before the baseline update, that update is
                    // skipped, so the same transitions may be reported again on the next pass.
                    m_Logger.Log(TraceModule.TRC_IONSYS_GENERIC, TraceLevel.TRACE_DEBUG, "Ignoring exception: {0}", ex.ToString());
                }
            }
        }

        //
        // Writes the ION Lab/Epic network configuraiton file
        //
        public override void WriteNetworkConfigFile(string IP_Addr, 
                                                    string Netmask, 
                                                    string Gateway, 
                                                    string HostName)
        {
            var Conf_DHCP = string.Format("export IP_ADDR=\"{0}\"\nexport NETMASK=\"{1}\"\nexport GATEWAY=\"{2}\"\nexport HOSTNAME=\"{3}\"\n",
                                          ShellDoubleQuoteEscape(IP_Addr),
                                          ShellDoubleQuoteEscape(Netmask),
                                          ShellDoubleQuoteEscape(Gateway),
                                          ShellDoubleQuoteEscape(HostName));
            using (StreamWriter file = new StreamWriter(TransactedFile.CreateFileStream(m_NetConfigBoardFile, TransactedFile.CreationOption.CreateAlways)))
            {
                file.Write(Conf_DHCP);
                file.Flush();
            }
        }

        /// <summary>
        /// In this class it returns false, so m_IsConnectedToInternet stays false and the watcher's
        /// internet flag is not raised by this implementation.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            return false;
        }

        /// <summary>
        /// Reads enabled, connected, address and netmask from a single native call. It returns
        /// false only when no buffer came back.
        /// </summary>
        private bool ParseDeviceState(out bool enabled, out bool connected, out string address, out string netmask)
        {
            enabled = false;
            connected = false;
            address = string.Empty;
            netmask = string.Empty;

            VariantList vlState = new VariantList();
            IntPtr buf = IntPtr.Zero;
            LinuxHelper.IonGetNicInfo(m_DeviceName, out buf);
            // A null buffer means no state could be read. All outputs stay at their defaults
            // (false or empty) and callers fall back to their own values.
            if (buf == IntPtr.Zero)
            {
                return false;
            }
            vlState.DeserializeFromUnmanaged(buf);
            // The buffer is released immediately after deserialising. The four values are then
            // read from vlState.
            VariantList.VariantListReleaseStream(buf);

            // Positions 0 to 3 of the list are taken to be enabled, connected, address and
            // netmask, in that fixed order.
            enabled = vlState[0].Boolean;
            connected = vlState[1].Boolean;
            address = vlState[2].String;
            netmask = vlState[3].String;
            return true;
        }

        /// <summary>
        /// Starts the apipa daemon through Deamonizer from the base directory for this device. It
        /// runs only outside the emulator, on an enabled interface with DHCP on, and when no daemon
        /// is already tracked.
        /// </summary>
        private void EnableApipa()
        {
            //
            // NOTE: ideally, this should be implemented using Mono
            //
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                if (m_IsEnabled && m_DHCPv4Enabled)
                {
                    // m_ApipaEnabled keeps a second apipa daemon from being started while one is
                    // already tracked.
                    if (!m_ApipaEnabled)
                    {
                        var dir = EnvironmentInfo.GetBaseDirectory().FullName;
                        LinuxHelper.ExecuteLinuxCommand(string.Format("{0} {1} {2} -f -n -i {3}", Path.Combine(dir, "Deamonizer"), dir, Path.Combine(dir, "apipa"), m_DeviceName));
                        m_ApipaEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up and kills a daemon by pid only if this instance tracked one. At least two
        /// tokens are required. Example: the output "1234 root apipa -f -n -i eth0" yields 1234 as
        /// the first token, and that pid is killed.
        /// </summary>
        private void DisableApipa()
        {
            //
            // NOTE: ideally, this should be implemented using Mono
            //
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                if (m_ApipaEnabled)
                {
                    // The ps output is filtered to the apipa process for this device. grep -v
                    // drops the wrapping shell line, and the first field is taken as the pid.
                    var result = LinuxHelper.ExecuteLinuxCommand(string.Format("ps | grep apipa | grep {0} | grep -v \"sh -c\"", m_DeviceName));
                    var tokens = result.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 1)
                    {
                        var pid = 0;
                        if (int.TryParse(tokens[0], out pid))
                            // At this time it is assumed that tokens[0] refers to a pid
                            LinuxHelper.ExecuteLinuxCommand(string.Format("/bin/kill {0}", pid));
                    }

                    // The flag is cleared even when no pid was found, so a later EnableApipa
                    // starts a new daemon.
                    m_ApipaEnabled = false;
                }
            }
        }

        /// <summary>
        /// Fixed answers, with no driver query: no signal quality, unknown security and no bands.
        /// </summary>
        public override SignalQuality GetSignalQuality()
        {
            return SignalQuality.None;
        }

        protected override AccessPointSecurityProtocol GetSecurity()
        {
            return AccessPointSecurityProtocol.ACCESSPOINT_SECURITY_UNKNOWN;
        }

        protected override AccessPointBands GetBands()
        {
            return AccessPointBands.ACCESSPOINT_BANDS_NONE;
        }

        /// <summary>
        /// No scan is performed. The method returns false whatever the timeout.
        /// </summary>
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            return false;
        }

        /// <summary>
        /// No detailed scan is kept on this interface: GetAvailableSSIDs lists the names.
        /// </summary>
        protected override System.Collections.Generic.List<AccessPointInfo> GetAvailableSSIDsExtInternal()
        {
            return new System.Collections.Generic.List<AccessPointInfo>();
        }

        /// <summary>
        /// OpenVPN profiles are not handled on this interface. Loading and removing both report
        /// false.
        /// </summary>
        protected override bool LoadOpenVpnProfileInternal(string ovpnProfile)
        {
            return false;
        }

        protected override bool RemoveOpenVpnProfileInternal()
        {
            return false;
        }
    }
}
