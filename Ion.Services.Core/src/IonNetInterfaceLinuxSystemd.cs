/*
 * Manages one Linux network interface whose settings live in a systemd-networkd style .network
 * file. It reads DHCP, DNS and domain settings from a parsed copy of that file, and reads live
 * address, link state and traffic counters through native LinuxHelper calls and shell commands.
 * Construction attaches the instance to a static restart thread shared by all instances, and
 * InitInternal must run before the getters so the config file, status file and helpers exist.
 * ApplyAndSaveInternal rewrites the file, reparses it and signals the restart thread, which
 * restarts the networking service after a short delay. A watcher thread polls device state every
 * two seconds under m_ConfigMutex, fires IP-change and connection events, starts or stops the
 * APIPA daemon and turns raw counters into per-second rates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Per-instance fields describe one device, while the static s_ fields describe the single
    /// restart thread that every instance shares and counts itself into.
    /// </summary>
    public class IonNetInterfaceLinuxSystemd : IonNetInterface
    {
        /// <summary>
        /// {0} is the raw device name, and InitInternal puts the data directory in front, so "eth0"
        /// becomes that directory followed by "/etc/eth0.network"; this is the file that is parsed
        /// and rewritten.
        /// </summary>
        private const string c_CfgNetworkFile = "/etc/{0}.network";
        /// <summary>
        /// {0} is the device number left after stripping "eth" or "wlan" and {1} is that prefix, so
        /// "eth0" gives "/etc/systemd/network/10-eth.network" and "wlan1" gives
        /// "/etc/systemd/network/11-wlan.network"; this path is only used to find the matching
        /// runtime status file.
        /// </summary>
        private const string c_CfgNetworkLink = "/etc/systemd/network/1{0}-{1}.network";

        //[Network] sections
        private const string c_NetworkSection = "Network";

        //[DHCP] sections
        private const string c_DhcpSection = "DHCP";

        //Network options
        private const string c_Network_DhcpParameter = "DHCP";
        /// <summary>
        /// The DNS value can hold several servers; the getters split it on the parser's SEPARATOR
        /// and take index 0 as primary and index 1 as secondary.
        /// </summary>
        private const string c_Network_DnsParameter = "DNS";
        private const string c_Network_DomainsParameter = "Domains";

        //DHCP options
        private const string c_Dhcp_UseDnsParameter = "UseDNS";
        /// <summary>
        /// UseDNS and UseDomains count as automatic only when their value is exactly "yes"; an
        /// absent key means not automatic.
        /// </summary>
        private const string c_Dhcp_UseDomainsParameter = "UseDomains";

        /// <summary>
        /// Held by ApplyAndSaveInternal and by each watcher iteration, so a config rewrite and a
        /// state poll never interleave.
        /// </summary>
        private readonly object m_ConfigMutex = new object();

        /// <summary>
        /// Set in InitInternal from c_CfgNetworkFile; the write target in ApplyAndSaveInternal and
        /// the source for m_ParsedCfgFile.
        /// </summary>
        private string m_NetConfigFile;
        /// <summary>
        /// Set in LoadInterfaceInfo and only used to look up m_systemdStatusFile.
        /// </summary>
        private string m_NetConfigLink;
        /// <summary>
        /// Runtime status file whose NETWORK_FILE line names m_NetConfigLink; stays empty when no
        /// file matched during InitInternal.
        /// </summary>
        private string m_systemdStatusFile;

        /// <summary>
        /// Prepended directly to "ip route", so it must be empty or end with a path separator.
        /// </summary>
        private readonly string m_IpExecLocation;

        /// <summary>
        /// Created in InitInternal; the config getters dereference it, so they need InitInternal to
        /// have run first.
        /// </summary>
        private SystemdConfigFileReadHelper m_ParsedCfgFile = null;

        // apipa state
        private bool m_ApipaEnabled = false;

        /// <summary>
        /// Only created for wireless interfaces on IA_X5 boards; while it is null, SSID listing
        /// returns an empty string and Wi-Fi changes are not applied.
        /// </summary>
        private LinuxWifiHelper m_WifiHelper = null;

        /// <summary>
        /// Guards the four static fields below, which construction and DisposeInternal update
        /// together.
        /// </summary>
        private static readonly object s_RestartThreadLock = new object();
        /// <summary>
        /// Pool thread id of the restart thread, or -1 while none is running.
        /// </summary>
        private static int s_RestartThreadId = -1;
        /// <summary>
        /// Number of live instances that joined the restart thread; the last DisposeInternal to
        /// bring it to zero stops the thread.
        /// </summary>
        private static int s_RestartThreadRefCount = 0;
        /// <summary>
        /// Loop flag read by NetworkServiceRestartThread; cleared before the event is set on
        /// shutdown so the woken thread exits instead of restarting the service.
        /// </summary>
        private static bool s_RestartThreadRunning = false;
        /// <summary>
        /// Restart request signal, which also wakes the thread for shutdown; manual reset, so it
        /// stays set until the thread clears it.
        /// </summary>
        private static readonly ManualResetEvent s_ResetRequest = new ManualResetEvent(false);

        /// <summary>
        /// Measures the real interval between two counter samples so rates come out per second even
        /// if a watcher pass runs late.
        /// </summary>
        private System.Diagnostics.Stopwatch m_RxTxStopwatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Raw counter values from the previous sample; they start at zero, so the first rate
        /// covers everything counted since the counters began.
        /// </summary>
        private ulong m_LastRxOctets = 0;
        private ulong m_LastRxUCastPackets = 0;
        private ulong m_LastRxNUCastPackets = 0;
        private ulong m_LastTxOctets = 0;
        private ulong m_LastTxUCastPackets = 0;
        private ulong m_LastTxNUCastPackets = 0;

        /// <summary>
        /// Positions of the values in the list returned by LinuxHelper.IonGetNicStats; the order
        /// must match that list, since each member is cast to an index.
        /// </summary>
        private enum EthNicStats
        {
            // Received octets
            ETH_STATS_RX_OCTETS = 0,

            // Received unicast packets
            ETH_STATS_RX_PKTS_UCAST,

            // Received nonunicast packets
            ETH_STATS_RX_PKTS_NUCAST,

            // Received packets discarded by filtering
            ETH_STATS_RX_DISCARDS,

            // Received packets containing errors
            ETH_STATS_RX_ERRORS,

            // Received unknown protocol packets
            ETH_STATS_RX_UNKNOWNPROTO,

            // Sent octets
            ETH_STATS_TX_OCTETS,

            // Sent unicast packets
            ETH_STATS_TX_PKTS_UCAST,

            // Sent nonunicast packets
            ETH_STATS_TX_PKTS_NUCAST,

            // Sent packets discarded by filtering
            ETH_STATS_TX_DISCARDS,

            // Sent packets containing errors
            ETH_STATS_TX_ERRORS,

            // Transmit queue length
            ETH_STATS_TX_QLEN,
        }

        /// <summary>
        /// Stores the ip prefix, subscribes to DHCP NTP queries, joins the shared restart thread
        /// and registers the statistics properties that the watcher updates.
        /// </summary>
        public IonNetInterfaceLinuxSystemd(IonNetworkInfo netInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, System.Net.NetworkInformation.NetworkInterfaceType interfaceType, string ipExecLocation) :
            base(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType, false)
        {
            // Used by GetIPv4Gateway when building the "ip route" command.
            m_IpExecLocation = ipExecLocation;

            // The handler reads m_systemdStatusFile, which is only filled in by InitInternal, so a
            // query before that gets no servers.
            m_NetInfo.GetDhcpNtpServers += OnGetDhcpNtpServers;

            // Only the first instance creates and starts the pool thread; later instances just
            // raise the reference count.
            lock (s_RestartThreadLock)
            {
                if (s_RestartThreadId == -1)
                {
                    IThreadManager tm = ThreadManager.GetInstance();
                    int threadId = tm.GetPoolThread(tm.SystemThreadPoolId, "NetworkServiceRestart",
                        new ThreadStart(NetworkServiceRestartThread), false, null);
                    // When no pool thread is available the id stays -1 and the instance is not
                    // counted, so the next constructor tries again.
                    if (threadId != -1)
                    {
                        s_RestartThreadRunning = true;
                        // Clears any signal left from a previous thread's lifetime so the new
                        // thread does not restart the service straight away.
                        s_ResetRequest.Reset();
                        tm.StartThread(threadId);
                        s_RestartThreadId = threadId;
                    }
                }
                // Counting only when a thread exists keeps the count equal to the instances that
                // really share it.
                if (s_RestartThreadId != -1)
                {
                    ++s_RestartThreadRefCount;
                }
            }

            // These twelve names match the properties written at the end of each watcher pass.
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

            // Runs after the property names are added so the registration includes them.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Moves the raw device name into m_DeviceName, which every command and native call uses,
        /// and replaces m_InterfaceName with a display name. The Substring calls assume the name
        /// begins with "wlan" or "eth" and strip that many characters, so "eth1" gives "1" and
        /// "wlan0" gives "0".
        /// </summary>
        protected override void LoadInterfaceInfo()
        {
            m_InterfaceGuid = new Guid().ToString();
            m_InterfaceDescription = Convert.ToString(m_Configuration[c_InterfaceDescription]);
            m_DeviceName = m_InterfaceName;
            m_InterfaceName = string.Format("Local Area Connection - {0}", m_InterfaceName);

            // The wireless flag alone picks both the interface type and the link file name prefix.
            if (m_IsWireless)
            {
                m_InterfaceType = System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211;
                m_NetConfigLink = string.Format(c_CfgNetworkLink, m_DeviceName.Substring("wlan".Length), "wlan");
            }
            else
            {
                m_InterfaceType = System.Net.NetworkInformation.NetworkInterfaceType.Ethernet;
                m_NetConfigLink = string.Format(c_CfgNetworkLink, m_DeviceName.Substring("eth".Length), "eth");
            }

            // Starts as enabled and connected; the watcher overwrites both from live device state
            // on its first successful poll.
            m_IsEnabled = true;
            m_IsConnected = true;
        }

        // initialization stuff
        protected override void InitInternal(bool newConfig)
        {
            // The config path and parser are created first because EnableApipa, Load and every
            // config getter depend on them.
            m_NetConfigFile = String.Format(EnvironmentInfo.GetIonData0Directory() + c_CfgNetworkFile, m_DeviceName);
            m_ParsedCfgFile = new SystemdConfigFileReadHelper(m_NetConfigFile);

            // The status directory is scanned once here; a status file that appears later is not
            // picked up, and the automatic DNS, domain and NTP lookups then have no file to read.
            m_systemdStatusFile = GetSystemdStatusFile(m_NetConfigLink);

            // Only this board type with a wireless device gets a Wi-Fi helper; all other cases
            // leave m_WifiHelper null.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) == BoardInfoBoardType.IA_X5
                && m_IsWireless)
            {
                m_WifiHelper = new WpaSupplicantHelper();
            }

            // Starts APIPA only if the interface is enabled, DHCP is on and APIPA is not already
            // running.
            EnableApipa();

            Load();

            // Started before the watcher so the first rate interval is measured from
            // initialisation.
            m_RxTxStopwatch.Start();

            // The watcher runs NetWatcherThread until m_NetWatcherStop is set.
            StartNetWatcher();
        }

        // Dispose stuff
        protected override void DisposeInternal()
        {
            // Stops the stopwatch and the watcher before killing APIPA, so the watcher cannot
            // start APIPA again after it has been stopped.
            m_RxTxStopwatch.Stop();

            StopNetWatcher();

            DisableApipa();

            // The instance that brings the count to zero stops the restart thread: it clears the
            // running flag, sets the event to wake the two-second wait, waits up to 5000 ms for
            // the thread to stop, then resets the id so a later constructor creates a new thread.
            lock (s_RestartThreadLock)
            {
                --s_RestartThreadRefCount;
                if (s_RestartThreadRefCount <= 0)
                {
                    IThreadManager tm = ThreadManager.GetInstance();
                    s_RestartThreadRunning = false;
                    s_ResetRequest.Set();
                    tm.StopThread(s_RestartThreadId, 5000);
                    s_RestartThreadId = -1;
                }
            }
        }

        // exposed settings retrieval
        protected override AccessPointModeinfo GetAccessPointModeinfo()
        {
            // Access point mode is not reported for this interface type.
            return AccessPointModeinfo.None;
        }

        /// <summary>
        /// A missing DHCP key means DHCP is enabled; any other value than exactly "yes", such as
        /// "ipv4" or "Yes", means disabled. A parser exception is logged and the default of true is
        /// returned.
        /// </summary>
        protected override bool GetDHCPv4Enabled()
        {
            bool dhcpEnabled = true;
            try
            {
                string dhcp = m_ParsedCfgFile.GetParameter(c_NetworkSection, c_Network_DhcpParameter);
                if (dhcp != null)
                {
                    if (String.Compare(dhcp, "yes") != 0)
                    {
                        dhcpEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetDHCPv4Enabled: ", ex);
            }
            return dhcpEnabled;
        }

        /// <summary>
        /// DHCPv6 is reported as off.
        /// </summary>
        protected override bool GetDHCPv6Enabled()
        {
            return false;
        }

        /// <summary>
        /// Returns the live address from the native NIC query rather than the config file, and
        /// c_IccGateway when that query fails.
        /// </summary>
        protected override string GetIPv4Address()
        {
            string ifAddress;
            bool ifEnabled;
            bool ifConnected;
            string ignoredNetmask;

            if (ParseDeviceState(out ifEnabled, out ifConnected, out ifAddress, out ignoredNetmask))
            {
                return ifAddress;
            }
            else
            {
                // c_IccGateway also serves as the "no address" value in the watcher and in the DNS
                // logic.
                return c_IccGateway;
            }
        }

        protected override string GetIPv6Address()
        {
            return "::0";
        }

        protected override string GetIPv4SubnetMask()
        {
            string ifAddress;
            bool ifEnabled;
            bool ifConnected;
            string ifSubnetMask;

            if (ParseDeviceState(out ifEnabled, out ifConnected, out ifAddress, out ifSubnetMask))
            {
                return ifSubnetMask;
            }
            else
            {
                return "255.0.0.0";
            }
        }

        protected override string GetIPv6SubnetMask()
        {
            return "::0";
        }

        protected override string GetIPv4Gateway()
        {
            string gw = c_IccGateway;

            try
            {
                string routes = LinuxHelper.ExecuteLinuxCommand(m_IpExecLocation + "ip route");
                // Splitting on both line-break characters with empty entries removed handles "\n"
                // and "\r\n" output alike.
                string[] lines = routes.Split(new char[]{ '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    // The spaces around the device name stop "eth1" from matching a route on
                    // "eth10", but require something to follow the name on the line.
                    if (line.StartsWith("default via ") && line.Contains(" dev " + m_DeviceName + " "))
                    {
                        // Index 2 is the address only when single separators lie between
                        // "default", "via" and the address.
                        string[] cols = line.Split(new char[] { ' ', '\t' });
                        gw = cols[2];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetIPv4Gateway: ", ex);
            }

            return gw;
        }
        protected override string GetIPv6Gateway()
        {
            return "::0";
        }

        /// <summary>
        /// Unlike the other config getters, this has no try/catch, so a parser exception reaches
        /// the caller; a missing or non-"yes" UseDNS gives false.
        /// </summary>
        protected override bool GetAutomaticDns()
        {
            bool autoDns = false;

            string useDns = m_ParsedCfgFile.GetParameter(c_DhcpSection, c_Dhcp_UseDnsParameter);
            if (useDns != null)
            {
                if (String.Compare(useDns, "yes") == 0)
                {
                    autoDns = true;
                }
            }
            return autoDns;
        }

        /// <summary>
        /// Reads the static DNS list from the config file, not what the interface uses at runtime;
        /// with no list the result is c_IccGateway.
        /// </summary>
        protected override string GetIPv4PrimaryDNS()
        {
            string primaryDns = c_IccGateway;

            try
            {
                string dns = m_ParsedCfgFile.GetParameter(c_NetworkSection, c_Network_DnsParameter);
                if (!String.IsNullOrEmpty(dns))
                {
                    // Empty entries are removed, so doubled separators do not yield an empty
                    // server name.
                    string[] dnsList = dns.Split(SystemdConfigFileReadHelper.SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                    if (dnsList.Length > 0)
                    {
                        primaryDns = dnsList[0];
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetIPv4PrimaryDNS: ", ex);
            }
            return primaryDns;
        }

        protected override string GetIPv6PrimaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Same list as the primary getter; a list with one entry leaves the secondary at
        /// c_IccGateway.
        /// </summary>
        protected override string GetIPv4SecondaryDNS()
        {
            string secondaryDns = c_IccGateway;

            try
            {
                string dns = m_ParsedCfgFile.GetParameter(c_NetworkSection, c_Network_DnsParameter);
                if (!String.IsNullOrEmpty(dns))
                {
                    string[] dnsList = dns.Split(SystemdConfigFileReadHelper.SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                    if (dnsList.Length > 1)
                    {
                        secondaryDns = dnsList[1];
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetIPv4SecondaryDNS: ", ex);
            }
            return secondaryDns;
        }

        protected override string GetIPv6SecondaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Reads the DNS server in use from the runtime status file, but only when UseDNS is "yes";
        /// otherwise, or when the status value is empty, c_IccGateway is returned.
        /// </summary>
        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            string primaryDns = c_IccGateway;

            try
            {
                if (GetAutomaticDns())
                {
                    // The status file is queried with the same "DNS" key as the config file and
                    // split on the status helper's own SEPARATOR.
                    string dns = SystemdStatusFileHelper.GetStatus(m_systemdStatusFile, c_Network_DnsParameter);
                    if (!String.IsNullOrEmpty(dns))
                    {
                        string[] dnsList = dns.Split(SystemdStatusFileHelper.SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                        if (dnsList.Length > 0)
                        {
                            primaryDns = dnsList[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetIPv4PrimaryDNS: ", ex);
            }
            return primaryDns;
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Same as the automatic primary but takes the second entry; one server leaves the result
        /// at c_IccGateway.
        /// </summary>
        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            string secondaryDns = c_IccGateway;

            try
            {
                if (GetAutomaticDns())
                {
                    string dns = SystemdStatusFileHelper.GetStatus(m_systemdStatusFile, c_Network_DnsParameter);
                    if (!String.IsNullOrEmpty(dns))
                    {
                        string[] dnsList = dns.Split(SystemdStatusFileHelper.SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                        if (dnsList.Length > 1)
                        {
                            secondaryDns = dnsList[1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetIPv4SecondaryDNS: ", ex);
            }
            return secondaryDns;
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return "::0";
        }

        /// <summary>
        /// Like GetAutomaticDns, this has no try/catch and treats only an exact "yes" as automatic.
        /// </summary>
        protected override bool GetAutomaticDefaultDomain()
        {
            bool autoDomain = false;

            string useDomain = m_ParsedCfgFile.GetParameter(c_DhcpSection, c_Dhcp_UseDomainsParameter);
            if (useDomain != null)
            {
                if (String.Compare(useDomain, "yes") == 0)
                {
                    autoDomain = true;
                }
            }

            return autoDomain;
        }

        /// <summary>
        /// Returns the whole Domains value unsplit, so several domains come back as one string;
        /// String.Empty when the key is missing.
        /// </summary>
        protected override string GetDefaultDomainName()
        {
            string defaultDomainName = String.Empty;

            try
            {
                string domain = m_ParsedCfgFile.GetParameter(c_NetworkSection, c_Network_DomainsParameter);
                if (!String.IsNullOrEmpty(domain))
                {
                    defaultDomainName = domain;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetDefaultDomainName: ", ex);
            }

            return defaultDomainName;
        }

        /// <summary>
        /// Reads the runtime "DOMAINS" entry, upper case unlike the config key, and only when
        /// UseDomains is "yes"; otherwise String.Empty.
        /// </summary>
        protected override string GetAutomaticDefaultDomainName()
        {
            string defaultDomainName = String.Empty;

            try
            {
                if (GetAutomaticDefaultDomain())
                {
                    string domain = SystemdStatusFileHelper.GetStatus(m_systemdStatusFile, "DOMAINS");
                    if (!String.IsNullOrEmpty(domain))
                    {
                        defaultDomainName = domain;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetDefaultDomainName: ", ex);
            }

            return defaultDomainName;
        }

        /// <summary>
        /// A configured m_NicSpeed is returned as is; only when it is null or empty is the measured
        /// speed mapped to a speed-set string, for example 100 on Ethernet gives "10/100". A
        /// measured speed with no case throws IonException, and interface types other than Ethernet
        /// and Wireless80211 return the empty value unchanged.
        /// </summary>
        protected override string GetNicSpeed()
        {
            string nicSpeed = m_NicSpeed;

            if (String.IsNullOrEmpty(nicSpeed))
            {
                uint currentSpeed = GetCurrentNicSpeed();
                // On Ethernet, GetCurrentNicSpeed only returns 0, 10, 100 or 1000, and each of
                // these has a case here.
                if (InterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                {
                    switch (currentSpeed)
                    {
                        case 0:
                            nicSpeed = "";
                            break;
                        case 10:
                            nicSpeed = "10";
                            break;
                        case 100:
                            nicSpeed = "10/100";
                            break;
                        case 1000:
                            nicSpeed = "10/100/1000";
                            break;
                        default:
                            throw new IonException("Invalid/unsupported ethernet network speed.");
                    }
                }
                else if (InterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                {
                    // Each listed rate maps to the whole rate group it belongs to, for example 24
                    // gives "6/9/12/18/24/36/48/54"; 0 gives an empty string.
                    switch (currentSpeed)
                    {
                        case 0:
                            nicSpeed = "";
                            break;
                        case 1:
                        case 2:
                        case 5:
                        case 11:
                            nicSpeed = "1/2/5/11";
                            break;
                        case 6:
                        case 9:
                        case 12:
                        case 18:
                        case 24:
                        case 36:
                        case 48:
                        case 54:
                            nicSpeed = "6/9/12/18/24/36/48/54";
                            break;
                        case 7:
                        case 14:
                        case 21:
                        case 28:
                        case 43:
                        case 57:
                        case 65:
                        case 72:
                            nicSpeed = "7/14/21/28/43/57/65/72";
                            break;
                        case 15:
                        case 30:
                        case 45:
                        case 60:
                        case 90:
                        case 120:
                        case 135:
                        case 150:
                            nicSpeed = "15/30/45/60/90/120/135/150";
                            break;
                        default:
                            throw new IonException("Invalid/unsupported 802.11 network speed.");
                    }
                }
            }
            return nicSpeed;
        }

        /// <summary>
        /// Sets the Ethernet advertised link modes with ethtool. If the link was up, it waits for
        /// the link to return and reverts to the widest mode set if it does not; the emulator and
        /// wireless interfaces are skipped.
        /// </summary>
        protected void SetNicSpeed(string speed)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (InterfaceType == NetworkInterfaceType.Wireless80211)
                return;

            // Snapshot of the last known state: when the link was already down, the method only
            // sets the mask and does not wait.
            bool connected = m_IsConnected;
            string advertisedOptions;
            // A null or unrecognised speed string falls into the default branch, so it gets the
            // full 0x2F mask.
            switch (speed)
            {
                case "10":
                    advertisedOptions = "0x03"; // 10Mb/s with half and full duplex
                    break;
                case "10/100":
                    advertisedOptions = "0x0F"; // 10Mb/s and 100Mbps with half and full duplex
                    break;
                case "10/100/1000":
                default:
                    advertisedOptions = "0x2F"; // 10Mb/s and 100Mbps with half and full duplex, 1000Mbps with full duplex
                    break;
            }

            try
            {
                LinuxHelper.ExecuteLinuxCommand(String.Format("/usr/sbin/ethtool -s {0} advertise {1}", m_DeviceName, advertisedOptions));

                if (connected)
                {
                    connected = false;

                    // wait for connection (if physical)
                    bool ifEnabled;
                    string ignoredAddress;
                    string ignoredNetmask;

                    // Polls at most 10 times, 500 ms apart, so it waits about five seconds for the
                    // link to come back under the new mask.
                    for (int i = 10; i > 0; i--)
                    {
                        ParseDeviceState(out ifEnabled, out connected, out ignoredAddress, out ignoredNetmask);
                        if (connected)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(500);
                    }

                    // When the link stays down, the widest mask is restored so the device can
                    // still connect; m_NicSpeed keeps the requested value.
                    if (!connected)
                    {
                        LinuxHelper.ExecuteLinuxCommand(String.Format("/usr/sbin/ethtool -s {0} advertise 0x2F",
                            m_DeviceName));    // 10Mbps and 100 Mbps with half and full duplex, 1000 Mbps with only full duplex
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "SetNicSpeed: ", ex);
            }
        }
        /// <summary>
        /// Parses ethtool output for the three Ethernet speeds and returns 0 for any other speed or
        /// on failure. The order of checks is sound because "Speed: 100Mb/s" does not contain
        /// "Speed: 10Mb/s".
        /// </summary>
        protected override uint GetCurrentNicSpeed()
        {
            uint currentSpeed = 0;
            try
            {
                string results = LinuxHelper.ExecuteLinuxCommand("/usr/sbin/ethtool " + m_DeviceName);
                if (results.Contains("Speed: 10Mb/s"))
                {
                    currentSpeed = 10;
                }
                else if (results.Contains("Speed: 100Mb/s"))
                {
                    currentSpeed = 100;
                }
                else if (results.Contains("Speed: 1000Mb/s"))
                {
                    currentSpeed = 1000;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "GetCurrentNicSpeed: ", ex);
            }
            return currentSpeed;
        }

        /// <summary>
        /// Returns the helper's list, or an empty string when there is no Wi-Fi helper.
        /// </summary>
        protected override string GetAvailableSSIDs()
        {
            string list = string.Empty;

            if (m_WifiHelper != null)
            {
                list = m_WifiHelper.ListSSIDs(m_DeviceName);
            }

            return list;
        }

        /// <summary>
        /// Returns true without changing anything.
        /// </summary>
        protected bool SetWirelessProfile()
        {
            return true;
        }

        /// <summary>
        /// Returns true without changing anything.
        /// </summary>
        protected bool SetLanProfile()
        {
            return true;
        }

        // state retrieval
        protected override string GetIPv4StatisticsInternal()
        {
            // No IPv4 statistics text is produced for this interface type.
            return String.Empty;
        }

        // state modification
        // NOTE: m_IsEnabled and m_IsConnected are ignored.
        protected override void ApplyAndSaveInternal()
        {
            // Rebuilds the .network file from the current fields whenever an addressing, DNS,
            // domain, access-point or NTP flag is set, then applies Wi-Fi and speed changes. Any
            // exception is logged and m_ParamsChanged is left as it was, so the same changes are
            // applied again on the next call.
            try
            {
                // Holding the mutex keeps the watcher from polling or saving while the file is
                // rewritten and reparsed.
                lock (m_ConfigMutex)
                {
                    // change network config
                    if ((m_ParamsChanged & (ParamsChanged.DHCPv4Enabled | ParamsChanged.IPv4Address | ParamsChanged.IPv4SubnetMask |
                        ParamsChanged.IPv4Gateway | ParamsChanged.IPv4PrimaryDNS | ParamsChanged.IPv4SecondaryDNS | ParamsChanged.DefaultDomainName |
                        ParamsChanged.AutomaticDns | ParamsChanged.AutomaticDefaultDomain | ParamsChanged.AccessPointMode |
                        ParamsChanged.NtpServerMode)) != 0)
                    {
                        // The file is built from scratch each time, so every setting must be set
                        // on cfg here or it is dropped from the file.
                        SystemdNetConfigFileWriteHelper cfg = new SystemdNetConfigFileWriteHelper();

                        // use existing values unless a new value was supplied
                        cfg.IfName = m_DeviceName;
                        // Fields the caller did not change are refreshed from live state, so
                        // switching to static keeps the address, mask and gateway the interface
                        // has now.
                        if ((m_ParamsChanged & ParamsChanged.IPv4Address) == ParamsChanged.None)
                        {
                            m_IPv4Address = GetIPv4Address();
                        }
                        if ((m_ParamsChanged & ParamsChanged.IPv4SubnetMask) == ParamsChanged.None)
                        {
                            m_IPv4SubnetMask = GetIPv4SubnetMask();
                        }
                        if ((m_ParamsChanged & ParamsChanged.IPv4Gateway) == ParamsChanged.None)
                        {
                            m_IPv4Gateway = GetIPv4Gateway();
                        }

                        cfg.IsDhcp = m_DHCPv4Enabled;
                        cfg.IsDnsDhcp = m_AutomaticDns;
                        cfg.IsDomainsDhcp = m_AutomaticDefaultDomain;
                        // NTP from DHCP depends on the network-wide NTP mode, not on a setting of
                        // this interface.
                        cfg.IsNtpDhcp = m_NetInfo.NtpServerMode == NtpServerMode.fromdhcp;

                        if (!m_DHCPv4Enabled)
                        {
                            int bitCount = 0;
                            byte[] addressArray = IPAddress.Parse(m_IPv4SubnetMask).GetAddressBytes();
                            for (int i = 0; i < addressArray.Length; ++i)
                            {
                                for (int bit = 7; bit >= 0; --bit)
                                {
                                    if (((addressArray[i] >> bit) & 1) != 0)
                                        ++bitCount;
                                }
                            }

                            cfg.IpAddr = string.Format("{0}/{1}", m_IPv4Address, bitCount);
                            cfg.Gateway = m_IPv4Gateway;
                        }

                        // An empty default domain leaves cfg.Domains unset, so no Domains line is
                        // written.
                        if (!string.IsNullOrEmpty(m_DefaultDomainName))
                        {
                            cfg.Domains = new List<string>() { m_DefaultDomainName };
                        }

                        if ((m_ParamsChanged & (ParamsChanged.IPv4PrimaryDNS | ParamsChanged.IPv4SecondaryDNS)) != ParamsChanged.None)
                        {
                            if (string.IsNullOrEmpty(m_IPv4PrimaryDNS) || m_IPv4PrimaryDNS == c_IccGateway)
                            {
                                if (!string.IsNullOrEmpty(m_IPv4SecondaryDNS) && m_IPv4SecondaryDNS != c_IccGateway)
                                {
                                    m_IPv4PrimaryDNS = m_IPv4SecondaryDNS;
                                    m_IPv4SecondaryDNS = c_IccGateway;
                                }
                            }
                        }
                        // c_IccGateway marks "no server": a primary with that value leaves cfg.Dns
                        // unset, and the secondary is only added after a real primary.
                        if (m_IPv4PrimaryDNS != c_IccGateway)
                        {
                            cfg.Dns = new List<string>() { m_IPv4PrimaryDNS };
                            if (m_IPv4SecondaryDNS != c_IccGateway)
                            {
                                cfg.Dns.Add(m_IPv4SecondaryDNS);
                            }
                        }

                        // The file is written and reparsed before the restart is signalled, so the
                        // getters and the restarted service both see the new settings.
                        File.WriteAllText(m_NetConfigFile, cfg.GenerateFile());
                        m_ParsedCfgFile.ReparseFile();

                        // need to restart network services
                        RestartNetService();

                        // APIPA follows the DHCP setting: started with DHCP and stopped for static
                        // addressing.
                        if (m_DHCPv4Enabled)
                        {
                            EnableApipa();
                        }
                        else
                        {
                            DisableApipa();
                        }
                    }

                    // Wi-Fi settings are only pushed when a Wi-Fi related flag changed, a helper
                    // exists and the interface is wireless.
                    if ((m_ParamsChanged & ParamsChanged.SSID) != ParamsChanged.None ||
                        (m_ParamsChanged & ParamsChanged.PassKey) != ParamsChanged.None ||
                        (m_ParamsChanged & ParamsChanged.Authentication) != ParamsChanged.None ||
                        (m_ParamsChanged & ParamsChanged.Username) != ParamsChanged.None ||
                        (m_ParamsChanged & ParamsChanged.AccessPointMode) != ParamsChanged.None ||
                        (m_ParamsChanged & ParamsChanged.AccessPointChannel) != ParamsChanged.None)
                    {
                        if (m_WifiHelper != null && m_IsWireless)
                        {
                            LinuxWifiConfig cfg = new LinuxWifiConfig();

                            cfg.Interface = m_DeviceName;
                            cfg.SSID = m_SSID;
                            cfg.Mode = (m_AccessPoint ? WifiMode.AccessPoint : WifiMode.Client);
                            cfg.Passkey = m_PassKey;
                            cfg.Auth = m_Authentication;
                            cfg.Channel = m_AccessPointChannel;

                            // The helper receives the config by reference.
                            m_WifiHelper.ApplyConfig(ref cfg);
                        }
                    }

                    // Uses the same ethtool path as the watcher's disconnect handling, including
                    // the wait for the link.
                    if ((m_ParamsChanged & ParamsChanged.NicSpeed) != ParamsChanged.None)
                    {
                        SetNicSpeed(m_NicSpeed);
                    }

                    // clear the changes
                    m_ParamsChanged = ParamsChanged.None;

                    // Flushes the rewritten file to storage before the method returns.
                    LinuxHelper.ExecuteLinuxCommand("sync");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "ApplyAndSaveInternal: ", ex);
            }
        }

        /// <summary>
        /// Only signals the shared restart thread, so true means the restart was requested, not
        /// that the interface is up; the emulator reports success without doing anything.
        /// </summary>
        protected override bool EnableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return true;

            try
            {
                RestartNetService();
                return true;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "EnableNicInternal: ", ex);
            }
            return false;
        }

        /// <summary>
        /// Takes the device down with ifconfig; true only for exit code 0, false for any other code
        /// or an exception.
        /// </summary>
        protected override bool DisableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return true;

            try
            {
                string output = String.Empty;
                string error = String.Empty;
                int exitCode = LinuxHelper.ExecuteLinuxCommandEx(String.Concat("/sbin/ifconfig ", m_DeviceName, " down"), ref output, ref error);
                if (exitCode == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "DisableNicInternal: ", ex);
            }
            return false;
        }

        /// <summary>
        /// Disable must succeed before enable is tried; since enable only signals the restart
        /// thread, success means the device went down and a restart was requested.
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
        /// Keeps an ICC interface on the fixed ICC address, mask and gateway: it re-enables the
        /// interface if needed and, if any of the three values differ, switches to static
        /// addressing and saves.
        /// </summary>
        protected override void RefreshIccInformationInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (!m_IccEnabled)
            { // not enabled
                return;
            }

            // Re-enabling runs before the try block, so an exception from EnableNic is not caught
            // here.
            if (!m_IsEnabled)
            { // enabled, but disabled
                m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice, "Re-enabling ICC interface...");
                EnableNic();
            }

            try
            {
                // This throw lands in the catch below, so a public ICC interface only produces a
                // log entry.
                if (m_IsPublic)
                {   // enabled, but public
                    throw new IonException("ICC on public network is not supported for now");
                }

                // Compares the public property values against the ICC constants, so any one
                // differing value rewrites all three and applies them.
                if (IPv4Address != c_IccAddress || IPv4SubnetMask != c_IccSubnet || IPv4Gateway != c_IccGateway)
                { // config changed
                    m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice, "Restoring ICC interface config...");
                    DHCPv4Enabled = false;
                    IPv4Address = c_IccAddress;
                    IPv4SubnetMask = c_IccSubnet;
                    IPv4Gateway = c_IccGateway;
                    ApplyAndSave();
                } // else config not changed
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IonNetworking, "RefreshIccInformationInternal: ", ex);
            }
        }

        protected override string GetDot3Status()
        {
            return string.Empty;
        }

        /// <summary>
        /// Sets the starting state from one poll, then loops until m_NetWatcherStop is set. Each
        /// pass compares live state with the previous pass, logs transitions, fires events, manages
        /// APIPA and updates the bandwidth properties.
        /// </summary>
        protected override void NetWatcherThread()
        {
            bool oldEnabled = false;
            bool enabled = false;
            bool oldConnected = false;
            bool connected = false;
            string oldIp = c_IccGateway;
            string oldSubnet = c_IccGateway;
            string newIp = string.Empty;
            string newSubnet = string.Empty;
            bool oldConnectedToInternet = false;
            bool connectedToInternet;
            TraceLevel connectionTraceLevel = TraceLevel.Notice;

            // When the first poll fails, the old values stay disabled, disconnected and
            // c_IccGateway, so a later successful poll shows up as a transition.
            if (ParseDeviceState(out enabled, out connected, out newIp, out newSubnet))
            {
                oldEnabled = enabled;
                oldConnected = connected;
                oldIp = newIp;
                oldSubnet = newSubnet;
                oldConnectedToInternet = oldConnected && UpdateInternetConnectionState();
            }

            // Waits up to 2000 ms each pass; a set stop event ends the loop at once.
            while (!m_NetWatcherStop.WaitOne(2000, true))
            {
                try
                {
                    lock (m_ConfigMutex)
                    {
                        bool configChanged = false;
                        System_NetworkConnectionStatusChangedFlags netFlags = System_NetworkConnectionStatusChangedFlags.None;

                        enabled = false;
                        connected = false;

                        newIp = c_IccGateway;
                        newSubnet = c_IccGateway;
                        connectedToInternet = false;
                        // Only a successful poll updates m_IsEnabled and m_IsConnected; internet
                        // state is checked only while connected.
                        if (ParseDeviceState(out enabled, out connected, out newIp, out newSubnet))
                        {
                            m_IsEnabled = enabled;
                            m_IsConnected = connected;
                            connectedToInternet = connected && UpdateInternetConnectionState();
                        }
                        else
                        {
                            // A failed poll reuses the previous values, so a single failed native
                            // call does not look like a disconnect.
                            enabled = oldEnabled;
                            connected = oldConnected;
                            newIp = oldIp;
                            newSubnet = oldSubnet;
                        }

                        // Records when the enabled or connected state changed, as a tick count.
                        if (enabled != oldEnabled || connected != oldConnected)
                        {
                            m_LastConnStatusChange = Environment.TickCount;
                        }

                        m_IsConnectedToInternet = connectedToInternet;

                        if (enabled && !oldEnabled)
                        {
                            m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice,
                                "NetWatcher: Interface enabled: {0}", m_InterfaceName);
                        }

                        // oldIp is reset first so the log and the IpChange event show the change
                        // from no address to the new one.
                        if (connected && !oldConnected)
                        {   // transitioning from disconnected to connected.
                            oldIp = c_IccGateway;
                            m_Logger.Log(TraceModule.IonNetworking, connectionTraceLevel,
                                "NetWatcher: Interface connected: {0}", m_InterfaceName);
                            m_Logger.Log(TraceModule.IonNetworking, connectionTraceLevel,
                                "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);

                            netFlags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                            configChanged = true;
                        }

                        // While connected, any change in address or mask counts as a config change
                        // but sets no status flag.
                        if (connected && oldConnected)
                        {   // staying connected.  Check for address change
                            if (newIp != oldIp || newSubnet != oldSubnet)
                            {   // report IP change
                                m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice,
                                    "IP address changed: {0}", m_InterfaceName);
                                m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice,
                                    "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);
                                configChanged = true;
                            }
                        }

                        // m_DisconnectCount is never reset here, so the warning is logged once, on
                        // exactly the 25th disconnect; from then on connection and disconnection
                        // messages use connectionTraceLevel, which is raised to Error.
                        if (!connected && oldConnected)
                        {   // transitioning from connected to disconnected
                            ++m_DisconnectCount;
                            if (m_DisconnectCount == 25)
                            {
                                // suppress disconnect messages for this interface
                                m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Warning,
                                    "Interface {0} is getting repeatedly disconnected.  There may be something wrong" +
                                    " with the physical connections.  No further disconnection messages will be" +
                                    " logged for this interface.", m_InterfaceName);
                                connectionTraceLevel = TraceLevel.Error;
                            }

                            // After a disconnect the address and mask become c_IccGateway, which
                            // also triggers the APIPA check below.
                            newIp = c_IccGateway;
                            newSubnet = c_IccGateway;
                            m_Logger.Log(TraceModule.IonNetworking, connectionTraceLevel,
                                "Interface disconnected: {0}", m_InterfaceName);
                            m_Logger.Log(TraceModule.IonNetworking, connectionTraceLevel,
                                "  {0}/{1} -> {2}/{3}", oldIp, oldSubnet, newIp, newSubnet);

                            // Reapplies the configured speed on disconnect; m_IsConnected is
                            // already false after a successful poll, so SetNicSpeed only sets the
                            // mask and does not wait.
                            SetNicSpeed(m_NicSpeed);

                            netFlags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                            configChanged = true;
                        }

                        if (!enabled && oldEnabled)
                        {   // transitioning from enabled to disabled.
                            m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Warning,
                                "NetWatcher: Interface disabled: {0}", m_InterfaceName);
                        }

                        // UpdateInternetConnectionState returns false, so connectedToInternet
                        // stays false and this branch does not run.
                        if (connectedToInternet != oldConnectedToInternet)
                        {
                            m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice, connectedToInternet ? "Interface connected to the internet: " + InterfaceName :
                                "Interface disconnected from the internet: " + InterfaceName);
                            netFlags |= System_NetworkConnectionStatusChangedFlags.Internet;
                        }

                        // A link-local 169.254 address or the no-address marker while connected
                        // starts APIPA, which EnableApipa still limits to DHCP interfaces; any
                        // other address stops it. While disconnected with no address, APIPA is
                        // left as it is.
                        if (newIp.StartsWith("169.254") || newIp.StartsWith(c_IccGateway))
                        {
                            if (connected)
                            {
                                EnableApipa();
                            }
                        }
                        else
                        {
                            DisableApipa();
                        }

                        // On any change, the cached address and mask take the new values,
                        // System/IpChange is fired, the ICC settings are checked again and the
                        // configuration is saved.
                        if (configChanged)
                        {   // force a save after the change
                            m_IPv4Address = newIp;
                            m_IPv4SubnetMask = newSubnet;

                            EventManagerArgs args = new EventManagerArgs(GetType().ToString());
                            args["id"] = m_ConfigUniqueId;
                            args["oldIp"] = oldIp;
                            args["oldSubnet"] = oldSubnet;
                            args["newIp"] = newIp;
                            args["newSubnet"] = newSubnet;
                            args["isPublic"] = m_IsPublic.ToString();
                            args["isIcc"] = m_IccEnabled.ToString();
                            args["oldEnabled"] = oldEnabled.ToString();
                            args["newEnabled"] = enabled.ToString();
                            args["oldConnected"] = oldConnected.ToString();
                            args["newConnected"] = connected.ToString();
                            Framework.Core.EventManager.GetInstance().Fire(this, "System/IpChange", args);

                            if (m_IccEnabled)
                            {
                                RefreshIccInformationInternal();
                            }

                            m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Notice, "NetWatcherThread: Save after an IP Change");
                            Save();
                        }

                        // Fired only when connectivity or internet state changed; a plain address
                        // change while connected fires only IpChange.
                        if (netFlags != System_NetworkConnectionStatusChangedFlags.None)
                        {
                            EventManagerArgs args = new EventManagerArgs(GetType().ToString());
                            args["id"] = m_ConfigUniqueId;
                            args["type"] = m_InterfaceType;
                            args["flags"] = (int)netFlags;
                            args["status"] = m_IsConnected ? "connected" : "disconnected";
                            args["internet"] = connectedToInternet;

                            Framework.Core.EventManager.GetInstance().Fire(this,
                                "System/NetworkConnectionStatusChanged", args);
                        }

                        // update the values for the next check
                        oldEnabled = enabled;
                        // The previous-state variables advance only after all comparisons and
                        // events for this pass.
                        oldConnected = connected;
                        oldIp = newIp;
                        oldSubnet = newSubnet;
                        oldConnectedToInternet = connectedToInternet;

                        // Update bandwidth statistics
                        try
                        {
                            // The native call fills an unmanaged buffer that is deserialized and
                            // released at the end of this block.
                            VariantList vlEthStats = new VariantList();
                            IntPtr pEthStats = IntPtr.Zero;
                            LinuxHelper.IonGetNicStats(DeviceName, ref pEthStats);
                            vlEthStats.DeserializeFromUnmanaged(pEthStats);

                            ulong curRxOctets = vlEthStats[(int)EthNicStats.ETH_STATS_RX_OCTETS].UInt64;
                            ulong curRxUCastPackets = vlEthStats[(int)EthNicStats.ETH_STATS_RX_PKTS_UCAST].UInt64;
                            ulong curRxNUCastPackets = vlEthStats[(int)EthNicStats.ETH_STATS_RX_PKTS_NUCAST].UInt64;
                            ulong curTxOctets = vlEthStats[(int)EthNicStats.ETH_STATS_TX_OCTETS].UInt64;
                            ulong curTxUCastPackets = vlEthStats[(int)EthNicStats.ETH_STATS_TX_PKTS_UCAST].UInt64;
                            ulong curTxNUCastPackets = vlEthStats[(int)EthNicStats.ETH_STATS_TX_PKTS_NUCAST].UInt64;
                            // Rates are counter deltas scaled to per second by the measured
                            // interval. For example, 2,000,000 new received octets over 2000 ms
                            // give RxOctets 1,000,000. The stopwatch restarts right after being
                            // read, so each interval starts where the last one ended.
                            ulong elapsedMilliseconds = (ulong)m_RxTxStopwatch.Elapsed.TotalMilliseconds;
                            m_RxTxStopwatch.Restart();

                            RxOctets = ((curRxOctets - m_LastRxOctets) * 1000) / elapsedMilliseconds;
                            RxUCastPackets = ((curRxUCastPackets - m_LastRxUCastPackets) * 1000) / elapsedMilliseconds;
                            RxNUCastPackets = ((curRxNUCastPackets - m_LastRxNUCastPackets) * 1000) / elapsedMilliseconds;
                            // Discards, errors, unknown protocol and queue length are passed on as
                            // raw values, not rates.
                            RxDiscards = vlEthStats[(int)EthNicStats.ETH_STATS_RX_DISCARDS].UInt64;
                            RxErrors = vlEthStats[(int)EthNicStats.ETH_STATS_RX_ERRORS].UInt64;
                            RxUnknownProtocol = vlEthStats[(int)EthNicStats.ETH_STATS_RX_UNKNOWNPROTO].UInt64;
                            TxOctets = ((curTxOctets - m_LastTxOctets) * 1000) / elapsedMilliseconds;
                            TxUCastPackets = ((curTxUCastPackets - m_LastTxUCastPackets) * 1000) / elapsedMilliseconds;
                            TxNUCastPackets = ((curTxNUCastPackets - m_LastTxNUCastPackets) * 1000) / elapsedMilliseconds;
                            TxDiscards = vlEthStats[(int)EthNicStats.ETH_STATS_TX_DISCARDS].UInt64;
                            TxErrors = vlEthStats[(int)EthNicStats.ETH_STATS_TX_ERRORS].UInt64;
                            TxQueueLen = vlEthStats[(int)EthNicStats.ETH_STATS_TX_QLEN].UInt64;

                            // The raw counters are saved so the next pass computes its delta from
                            // this sample.
                            m_LastRxOctets = curRxOctets;
                            m_LastRxUCastPackets = curRxUCastPackets;
                            m_LastRxNUCastPackets = curRxNUCastPackets;
                            m_LastTxOctets = curTxOctets;
                            m_LastTxUCastPackets = curTxUCastPackets;
                            m_LastTxNUCastPackets = curTxNUCastPackets;

                            // Reached only when every step above succeeded; the empty catch drops
                            // any exception from the statistics step, so one failed sample does
                            // not stop the watcher.
                            VariantList.VariantListReleaseStream(pEthStats);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions outside the statistics block are logged and the loop continues
                    // with the next two-second wait.
                    m_Logger.Log(TraceModule.IonNetworking, TraceLevel.Error, "Ignoring exception: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Configuration is written by ApplyAndSaveInternal instead, so this does nothing.
        /// </summary>
        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
            // not required for linux
        }

        /// <summary>
        /// Always false, so the watcher reports this interface as not connected to the internet.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            return false;
        }

        /// <summary>
        /// Reads enabled, connected, address and netmask from the native NIC query as list entries
        /// 0 to 3. Returns false, with the outputs left at false and empty strings, when the query
        /// returns no buffer or any step throws.
        /// </summary>
        private bool ParseDeviceState(
            out bool enabled,
            out bool connected,
            out string address,
            out string netmask)
        {
            // take a look
            enabled = false;
            connected = false;
            address = string.Empty;
            netmask = string.Empty;

            try
            {
                IntPtr pNicInfo = IntPtr.Zero;
                LinuxHelper.IonGetNicInfo(m_DeviceName, out pNicInfo);
                if (pNicInfo == IntPtr.Zero)
                {
                    return false;
                }

                VariantList vlNicInfo = new VariantList();
                vlNicInfo.DeserializeFromUnmanaged(pNicInfo);
                // The unmanaged buffer is released right after deserializing; the values are read
                // from the managed copy.
                VariantList.VariantListReleaseStream(pNicInfo);

                enabled = vlNicInfo[0].Boolean ? true : false;
                connected = vlNicInfo[1].Boolean ? true : false;
                address = vlNicInfo[2].String;
                netmask = vlNicInfo[3].String;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only sets the shared event, so calls made within the restart thread's 500 ms delay cause
        /// a single restart.
        /// </summary>
        private void RestartNetService()
        {
            s_ResetRequest.Set();
        }

        /// <summary>
        /// Launches the apipa program for this device through Deamonizer from the base directory.
        /// It does so only outside the emulator, while enabled, with DHCP on and when not already
        /// started, so repeated watcher passes do not start it twice.
        /// </summary>
        private void EnableApipa()
        {
            if (!ConfigurationSettings.GetInstance().IsEmulator
                && m_IsEnabled && m_DHCPv4Enabled && !m_ApipaEnabled)
            {
                string ionBasePath = EnvironmentInfo.GetBaseDirectory().FullName;

                LinuxHelper.ExecuteLinuxCommand(String.Format("{0} {1} {2} -f -n -i {3}",
                        Path.Combine(ionBasePath, "Deamonizer"),
                        ionBasePath,
                        Path.Combine(ionBasePath, "apipa"),
                        m_DeviceName));
                m_ApipaEnabled = true;
            }
        }

        /// <summary>
        /// Finds the apipa process for this device in ps output, filtering out the Deamonizer line,
        /// and kills the PID in the first column. The flag is cleared even when no PID was found,
        /// so the next EnableApipa call starts it again.
        /// </summary>
        private void DisableApipa()
        {
            if (!ConfigurationSettings.GetInstance().IsEmulator && m_ApipaEnabled)
            {
                string psOut = LinuxHelper.ExecuteLinuxCommand(String.Format("ps | grep apipa | grep {0} | grep -v Deamonizer", m_DeviceName));
                // Only spaces split the output, so with several matching lines the first token
                // still belongs to the first line.
                string[] parts = psOut.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 1)
                {
                    int pid = 0;
                    if (Int32.TryParse(parts[0], out pid))
                    {
                        LinuxHelper.ExecuteLinuxCommand(String.Format("/bin/kill {0}", pid));
                    }
                }
                m_ApipaEnabled = false;
            }
        }

        /// <summary>
        /// Returns the file under /run/systemd/netif/links whose NETWORK_FILE line equals cfgFile,
        /// with the last match winning and String.Empty when none match. A missing directory throws
        /// out of InitInternal.
        /// </summary>
        private static string GetSystemdStatusFile(string cfgFile)
        {
            string status = String.Empty;
            IEnumerable<string> files = Directory.EnumerateFiles("/run/systemd/netif/links");
            foreach (string f in files)
            {
                string[] lines = File.ReadAllLines(f);
                foreach (string l in lines)
                {
                    if (l == "NETWORK_FILE=" + cfgFile)
                    {
                        status = f;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Adds the NTP servers from the runtime status file to the caller's list, only when DHCP
        /// is enabled in the config and the status value is not empty.
        /// </summary>
        private void OnGetDhcpNtpServers(List<string> servers)
        {
            if (GetDHCPv4Enabled())
            {
                string status = SystemdStatusFileHelper.GetStatus(m_systemdStatusFile, "NTP");
                if (!String.IsNullOrEmpty(status))
                {
                    string[] newServers = status.Split(SystemdStatusFileHelper.SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                    servers.AddRange(newServers);
                }
            }
        }

        /// <summary>
        /// Shared by all instances. It wakes every two seconds to check the running flag and, on a
        /// request, waits 500 ms so close requests merge before clearing the event. Unless shutting
        /// down, it then restarts the networking service and pauses five seconds; requests arriving
        /// in that pause keep the event set and cause one more restart.
        /// </summary>
        private static void NetworkServiceRestartThread()
        {
            while (s_RestartThreadRunning)
            {
                if (s_ResetRequest.WaitOne(2000))
                {
                    Thread.Sleep(500);
                    s_ResetRequest.Reset();
                    if (s_RestartThreadRunning)
                    {
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            LinuxHelper.ExecuteLinuxCommand("/bin/systemctl restart networking.service");
                        }
                        Thread.Sleep(5000);
                    }
                }
            }
        }
        /// <summary>
        /// No extended SSID data is collected, so the list is empty.
        /// </summary>
        protected override List<AccessPointInfo> GetAvailableSSIDsExtInternal()
        {
            return new List<AccessPointInfo>();
        }

        /// <summary>
        /// Signal quality is not measured.
        /// </summary>
        public override SignalQuality GetSignalQuality()
        {
            return SignalQuality.None;
        }

        /// <summary>
        /// No security protocol is reported.
        /// </summary>
        protected override AccessPointSecurityProtocol GetSecurity()
        {
            return AccessPointSecurityProtocol.None;
        }

        /// <summary>
        /// No bands are reported.
        /// </summary>
        protected override AccessPointBands GetBands()
        {
            return AccessPointBands.None;
        }

        /// <summary>
        /// SSID scanning is not supported and returns false regardless of the timeout.
        /// </summary>
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            return false;
        }

        /// <summary>
        /// OpenVPN profiles are not supported; loading returns false.
        /// </summary>
        protected override bool LoadOpenVpnProfileInternal(string ovpnProfile)
        {
            return false;
        }

        /// <summary>
        /// Removing an OpenVPN profile also returns false.
        /// </summary>
        protected override bool RemoveOpenVpnProfileInternal()
        {
            return false;
        }
    }
}
