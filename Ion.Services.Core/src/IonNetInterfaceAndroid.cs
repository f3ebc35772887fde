/*
 * Adapts the generic network interface to an Android device by issuing platform commands through
 * CmdSystemManager and shell commands, and by mirroring the state the platform reports back.
 * UpdateLinkProperties takes the latest link data and fills the *Cfg fields. A watcher thread
 * compares those fields every two seconds, raises IP-change and connection-status events, starts
 * or stops the APIPA helper, and computes traffic rates from sysfs counters. For wireless
 * interfaces a second thread reads Wi-Fi scan records from an abstract Unix socket and publishes
 * an access-point list that UpdateAvailableSSIDsInternal waits for. Setters only mark
 * m_ParamsChanged, and ApplyAndSaveInternal later pushes the pending changes to the platform, all
 * under m_ConfigMutex taken with lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using static Ion.Framework.EventTopics;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using VpnTypes = Ion.Framework.VpnTypes;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    /*
     * This class is a Wrapper of the IonNetInterface class to work with the AndroidNetInterface
     */

    internal class IonNetInterfaceAndroid : IonNetInterface
    {
        // constants
        private const string ANDROID_WIFI_SCAN_ADDRESS = "altetix.android.wifiscan";

        // members
        private readonly Mutex m_ConfigMutex = new Mutex(false);
        /// <summary>
        /// Created in InitInternal and used by ApplyAndSaveInternal, UpdateAvailableSSIDsInternal,
        /// RemoveOpenVpnProfileInternal and UpdateInternetConnectionState, so these expect
        /// InitInternal to have run first.
        /// </summary>
        private CmdSystemManager m_CmdSystemManager;
        /// <summary>
        /// Latest link data for all interfaces as handed to UpdateLinkProperties; it starts empty
        /// so filtering it never meets null.
        /// </summary>
        private IEnumerable<LinkProperties> m_LinkProperties = Enumerable.Empty<LinkProperties>();
        /// <summary>
        /// Entry of m_LinkProperties that matches this interface, or ppp0/tun0 for VPN profiles; it
        /// is null when nothing matched, which GetAutomaticDefaultDomainName turns into an empty
        /// domain.
        /// </summary>
        private LinkProperties m_InterfaceLinkProperties;
        /// <summary>
        /// Connection state as last reported by UpdateLinkProperties; NetWatcherThread copies it
        /// into m_IsConnected and raises events when it changes.
        /// </summary>
        private bool m_IsConnectedCfg;
        /// <summary>
        /// The *Cfg values hold the address data last observed from the platform or last copied in
        /// by ApplyAndSaveInternal, and the IPv4 getters return them under m_ConfigMutex. They
        /// start as loopback and zero addresses so they are valid address text before any platform
        /// data arrives.
        /// </summary>
        private string m_IPv4AddressCfg = "127.0.0.1";
        private string m_IPv4GatewayCfg = "0.0.0.0";
        private string m_IPv4PrimaryDNSCfg = "0.0.0.0";
        private string m_IPv4SecondaryDNSCfg = "0.0.0.0";
        private string m_IPv4SubnetMaskCfg = "255.0.0.0";
        /// <summary>
        /// Domain used for a static configuration; it is set only when DefaultDomainName is flagged
        /// as changed, never from link properties.
        /// </summary>
        private string m_DefaultDomainNameCfg = string.Empty;
        /// <summary>
        /// Signal fields start at None and Int32.MinValue until UpdateLinkProperties fills them;
        /// m_SignalStrength also drives the Level flag in NetWatcherThread.
        /// </summary>
        private SignalQuality m_SignalQuality = SignalQuality.None;
        private int m_SignalStrength = Int32.MinValue;
        private int m_SignalRssi = Int32.MinValue;
        private AccessPointSecurityProtocol m_Security = AccessPointSecurityProtocol.None;
        private AccessPointBands m_Bands = AccessPointBands.None;
        /// <summary>
        /// Access points from the most recent scan. ScanResultThread replaces the whole list under
        /// m_ConfigMutex instead of editing it, so a list handed out earlier stays unchanged.
        /// </summary>
        private List<AccessPointInfo> m_LastScan = new List<AccessPointInfo>();
        /// <summary>
        /// Requested enable state, reported by Enabled and applied by ApplyAndSaveInternal; it can
        /// differ from m_IsEnabled until NetWatcherThread copies it over.
        /// </summary>
        private bool m_SetEnable = true;
        /// <summary>
        /// Loop condition of ScanResultThread; DisposeInternal clears it so the reader leaves at
        /// its next poll.
        /// </summary>
        private bool m_ScanResultThreadRunning = true;
        /// <summary>
        /// -1 means no scan thread is recorded; StartScanResultThread creates one only then, and
        /// both ScanResultThread on exit and DisposeInternal put it back to -1.
        /// </summary>
        private int m_ScanResultThreadId = -1;
        /// <summary>
        /// Signalled by ScanResultThread after publishing m_LastScan and reset by
        /// UpdateAvailableSSIDsInternal before each scan request; DisposeInternal closes it and
        /// sets it to null.
        /// </summary>
        private ManualResetEvent m_ScanResultResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// While set, ApplyAndSaveInternal keeps Wi-Fi off and takes Ethernet down, whatever
        /// m_SetEnable says.
        /// </summary>
        private bool m_EnableLock;

        // TX/RX statistics
        private readonly Stopwatch m_RxTxStopwatch = new Stopwatch();
        /// <summary>
        /// Raw sysfs counters from the previous watcher pass; NetWatcherThread subtracts them from
        /// the current counters to get per-second rates. They start at 0, so the first rate covers
        /// the whole counter value.
        /// </summary>
        private ulong m_LastRxOctets = 0;
        private ulong m_LastRxUCastPackets = 0;
        private ulong m_LastTxOctets = 0;
        private ulong m_LastTxUCastPackets = 0;

        #region Init

        /// <summary>
        /// Passes everything to the base class, then registers the nine traffic properties that
        /// NetWatcherThread updates before handing the instance to the ServiceManager for attribute
        /// registration.
        /// </summary>
        public
        IonNetInterfaceAndroid(IonNetworkInfo netInfo,
                               int id,
                               string interfaceName,
                               string macAddress,
                               bool isPublic,
                               bool isIcc,
                               NetworkInterfaceType interfaceType,
                               bool removable = false)
        : base(netInfo,
               id,
               interfaceName,
               macAddress,
               isPublic,
               isIcc,
               interfaceType,
               removable)
        {
            AddPropertyRegInfo("RxOctets");
            AddPropertyRegInfo("RxUCastPackets");
            AddPropertyRegInfo("RxDiscards");
            AddPropertyRegInfo("RxErrors");
            AddPropertyRegInfo("RxUnknownProtocol");
            AddPropertyRegInfo("TxOctets");
            AddPropertyRegInfo("TxUCastPackets");
            AddPropertyRegInfo("TxDiscards");
            AddPropertyRegInfo("TxErrors");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Stores both addresses, then, for a non-VPN interface with a well-formed MacAddress,
        /// reprograms the NIC by taking it down, setting the hardware address and bringing it up
        /// again.
        /// </summary>
        public void
        ChangeMacAddress(string newMac, string internalMac)
        {
            m_MacAddress = newMac;
            m_InternalMacAddress = internalMac;

            // The pattern accepts six hex pairs with an optional '-' or ':' after each of the
            // first five, for example AA-BB-CC-DD-EE-FF or AABBCCDDEEFF. A null or non-matching
            // address leaves the stored values changed but the hardware untouched.
            if (!IsVpn() && MacAddress != null && Regex.IsMatch(MacAddress, "^([0-9A-Fa-f]{2}[-:]?){5}[0-9A-Fa-f]{2}$"))
            {
                LinuxHelper.ExecuteLinuxCommand("ifconfig " + InterfaceName + " down");
                // Hyphens are turned into colons before the address is passed, so
                // AA-BB-CC-DD-EE-FF becomes AA:BB:CC:DD:EE:FF.
                LinuxHelper.ExecuteLinuxCommand("ifconfig " + InterfaceName + " hw ether " + MacAddress.Replace('-', ':'));
                LinuxHelper.ExecuteLinuxCommand("ifconfig " + InterfaceName + " up");
            }
        }

        /// <summary>
        /// Order matters here. The command manager is created before anything that issues platform
        /// commands, a fresh VPN configuration is forced off before Load reads the configuration,
        /// the stopwatch starts so the first traffic interval is measured from initialisation, and
        /// only wireless interfaces get the scan reader thread.
        /// </summary>
        protected override void
        InitInternal(bool newConfig)
        {
            // Create command system manager
            m_CmdSystemManager = new CmdSystemManager();

            // Enable apipa if needed
            EnableApipa();

            // A new VPN configuration starts disabled in the stored configuration, the live state
            // and the requested state, so nothing connects until it is enabled explicitly.
            if (newConfig && IsVpn())
            {
                //Disable VPN at the beginning
                m_Configuration[c_Enabled] = false;
                m_IsEnabled = false;
                m_SetEnable = false;
            }

            // Load the interface to get its configuration
            Load();

            m_RxTxStopwatch.Start();

            // Start net watcher thread
            StartNetWatcher();

            if (IsWireless)
                StartScanResultThread();
        }

        /// <summary>
        /// Reports and records only the requested state. The setter marks ParamsChanged.Enable when
        /// the value actually changes, and nothing reaches the platform until ApplyAndSaveInternal
        /// runs.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 4,
            HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = false, IsExportable = true)]
        public override bool Enabled
        {
            get
            {
                return m_SetEnable;
            }
            set
            {
                if (value != m_SetEnable)
                {
                    m_SetEnable = value;
                    m_ParamsChanged |= ParamsChanged.Enable;
                }
            }
        }

        /// <summary>
        /// Last RSSI copied from the link properties; it is Int32.MinValue until the first update
        /// arrives.
        /// </summary>
        [Property(ComponentAttributeName = "#.signalrssi", ReadOnly = true,ReadAccess = 4,
            HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false,
            IsAttributeActiveProperty = "RssiAvailable", IsPublic = false, MeasuringUnit = "dBm")]
        public override int SignalRssi
        {
            get
            {
                return m_SignalRssi;
            }
        }

        /// <summary>
        /// Wireless interfaces advertise soft AP support with SSID, passkey, hidden and band
        /// configuration; all other interfaces report None.
        /// </summary>
        protected override AccessPointModeinfo
        GetAccessPointModeinfo()
        {
            AccessPointModeinfo capabilities = AccessPointModeinfo.None;

            if (m_IsWireless)
            {
                capabilities = AccessPointModeinfo.Available
                             | AccessPointModeinfo.SSIDConfig
                             | AccessPointModeinfo.PassKeyConfig
                             | AccessPointModeinfo.HiddenConfig
                             | AccessPointModeinfo.BandConfig;
            }

            return capabilities;
        }

        /// <summary>
        /// ApplyAndSaveInternal applies addressing through CmdSystemManager, and this override
        /// writes nothing.
        /// </summary>
        public override void
        WriteNetworkConfigFile(string IP_Addr,
                                string Netmask,
                                string Gateway,
                                string HostName)
        {
            // Nothing to do
        }

        /// <summary>
        /// Write-only. Every assignment, even of the same value, flags ParamsChanged.Enable, so the
        /// next ApplyAndSaveInternal re-evaluates the Wi-Fi or Ethernet state.
        /// </summary>
        public bool EnableLock
        {
            set
            {
                m_EnableLock = value;
                m_ParamsChanged |= ParamsChanged.Enable;
            }
        }

        /// <summary>
        /// Creates the scan reader through ThreadManager only when none is recorded, so a repeated
        /// call does not start a second reader on the same socket.
        /// </summary>
        private
        void StartScanResultThread()
        {
            if (m_ScanResultThreadId == -1)
            {
                m_ScanResultThreadId = ThreadManager.GetInstance()
                                                    .CreateThread("AndroidScanResultThread",
                                                                new ThreadStart(ScanResultThread),
                                                                true,
                                                                null);
            }
        }

        /// <summary>
        /// Connects to the abstract Unix socket named by ANDROID_WIFI_SCAN_ADDRESS. For each batch
        /// that arrives, it decodes the scan records, merges them per SSID into AccessPointInfo
        /// entries and publishes them as m_LastScan. Any exception, including a failed connect,
        /// ends the thread after logging; the socket is closed and the thread id reset on every
        /// exit path.
        /// </summary>
        private void
        ScanResultThread()
        {
            UnixSocket unixSocket = new UnixSocket();

            try
            {
                AbstractUnixEndPoint unixEndPoint = new AbstractUnixEndPoint(ANDROID_WIFI_SCAN_ADDRESS);

                unixSocket.Connect(unixEndPoint);

                while (m_ScanResultThreadRunning)
                {
                    // The short poll keeps the loop responsive to m_ScanResultThreadRunning. The
                    // flag is checked again so that a batch arriving during shutdown is not read.
                    if (unixSocket.Poll(250000, SelectMode.SelectRead) && m_ScanResultThreadRunning)
                    {
                        List<ScanResult> results = new List<ScanResult>();
                        // Each batch is a 32-bit record count followed by that many records. Each
                        // record is read as SSID bytes, frequency, RSSI, level and capability
                        // bytes, and the reads must stay in this order to match the sender.
                        uint numResults = unixSocket.Receive32();

                        for (ulong i = 0; i != numResults; ++i)
                        {
                            ScanResult scanResult = new ScanResult
                            {
                                SSID = UTF8Encoding.UTF8.GetString(unixSocket.ReceiveArray()),
                                Frequency = unixSocket.Receive32(),
                                RSSI = unixSocket.Receive32(),
                                Level = unixSocket.Receive32(),
                                Capabilities = UTF8Encoding.UTF8.GetString(unixSocket.ReceiveArray()),
                            };

                            results.Add(scanResult);
                        }

                        // Keyed by SSID, so several records for the same network name merge into
                        // one entry; records with an empty SSID are skipped entirely.
                        Dictionary<string, AccessPointInfo> accessPoints = new Dictionary<string, AccessPointInfo>();

                        foreach (ScanResult scan in results.Where(scan => !String.IsNullOrEmpty(scan.SSID)))
                        {
                            AccessPointInfo accessControlPoint;

                            if (!accessPoints.TryGetValue(scan.SSID, out accessControlPoint))
                            {
                                // A new entry starts at strength 0 with no bands, no security, and
                                // both CanConnect and IsSafe false; later records only raise or
                                // add to these values.
                                accessControlPoint = new AccessPointInfo
                                {
                                    SSID = scan.SSID,
                                    SignalQuality = SignalQuality.None,
                                    SignalStrength = 0,
                                    Bands = AccessPointBands.None,
                                    Security = new Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers>(),
                                    CanConnect = false,
                                    IsSafe = false
                                };

                                accessPoints.Add(scan.SSID, accessControlPoint);
                            }

                            // Keeps the strongest level seen for the SSID and recomputes quality
                            // from it. Records at levels 40 and 70 for one SSID leave 70.
                            if (scan.Level > accessControlPoint.SignalStrength)
                            {
                                accessControlPoint.SignalStrength = (int)scan.Level;
                                accessControlPoint.SignalQuality = GetSignalQuality(accessControlPoint.SignalStrength);
                            }

                            // Band 2.4 GHz goes from 2400 MHz to 2500 MHz
                            // Band 5 GHZ goes from 5000 MHz to 6000 MHz

                            if (scan.Frequency >= 2400 && scan.Frequency < 2500)
                                accessControlPoint.Bands |= AccessPointBands.Band_2_4GHz;
                            else if (scan.Frequency >= 5000 && scan.Frequency < 6000)
                                accessControlPoint.Bands |= AccessPointBands.Band_5GHz;

                            // Splitting on both brackets and dropping empty pieces turns
                            // "[WPA2-PSK-CCMP][ESS]" into the groups "WPA2-PSK-CCMP" and "ESS".
                            foreach (string cap in scan.Capabilities.Split('[', ']').Where(cap => !String.IsNullOrEmpty(cap)))
                            {
                                var protocol = AccessPointSecurityProtocol.None;
                                var ciphers = AccessPointSecurityCiphers.None;

                                // Prefix tests map each group to a protocol and set CanConnect and
                                // IsSafe. WPA-EAP and WPA-TLS are marked safe but not connectable,
                                // and WEP is neither. In the example above, "WPA2-PSK-CCMP"
                                // matches WPA2-PSK, while "ESS" matches nothing.
                                if (cap.StartsWith("WPA-PSK"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA;
                                    accessControlPoint.CanConnect = true;
                                    accessControlPoint.IsSafe = true;
                                }
                                else if (cap.StartsWith("WPA2-PSK"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA2;
                                    accessControlPoint.CanConnect = true;
                                    accessControlPoint.IsSafe = true;
                                }
                                else if (cap.StartsWith("WPA2-EAP"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA2_Enterprise;
                                    accessControlPoint.CanConnect = true;
                                    accessControlPoint.IsSafe = true;
                                }
                                else if (cap.StartsWith("WPA-EAP"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA_Enterprise;
                                    accessControlPoint.IsSafe = true;
                                    // Not supported by Android. Cannot connect for now...
                                }
                                else if (cap.StartsWith("WPA2-TLS"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA2_TLS;
                                    accessControlPoint.CanConnect = true;
                                    accessControlPoint.IsSafe = true;
                                }
                                else if (cap.StartsWith("WPA-TLS"))
                                {
                                    protocol = AccessPointSecurityProtocol.WPA_TLS;
                                    // Not supported by Android. Cannot connect for now...
                                    accessControlPoint.IsSafe = true;
                                }
                                else if (cap.StartsWith("WEP"))
                                    protocol = AccessPointSecurityProtocol.WEP;

                                // Unmatched groups are skipped, and WEP is recorded without
                                // ciphers. Other protocols collect TKIP and CCMP from the group
                                // text, so "WPA2-PSK-CCMP" yields WPA2 with CCMP.
                                switch (protocol)
                                {
                                    case AccessPointSecurityProtocol.None:
                                        continue;
                                    case AccessPointSecurityProtocol.WEP:
                                        break;
                                    default:
                                        if (cap.Contains("TKIP"))
                                            ciphers |= AccessPointSecurityCiphers.TKIP;
                                        if (cap.Contains("CCMP"))
                                            ciphers |= AccessPointSecurityCiphers.CCMP;
                                        break;
                                }

                                // The same protocol seen in several records or groups accumulates
                                // its cipher flags. One record with TKIP and another with CCMP
                                // give TKIP|CCMP.
                                if (accessControlPoint.Security.ContainsKey(protocol))
                                    accessControlPoint.Security[protocol] |= ciphers;
                                else
                                    accessControlPoint.Security.Add(protocol, ciphers);
                            }
                        }

                        // An SSID with no recognised security is listed as open, with a None
                        // protocol and None ciphers, so Security is never empty for published
                        // entries.
                        foreach (AccessPointInfo info in accessPoints.Values)
                        {
                            if (info.Security.Count == 0)
                                info.Security.Add(AccessPointSecurityProtocol.None, AccessPointSecurityCiphers.None);
                        }

                        // Publishing under m_ConfigMutex and then setting the event lets
                        // UpdateAvailableSSIDsInternal return only after the new list is visible
                        // to the getters.
                        lock (m_ConfigMutex)
                        {
                            m_LastScan = accessPoints.Select(p => p.Value).ToList();
                            m_ScanResultResetEvent.Set();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.NETWORK, e);
            }
            finally
            {
                if (unixSocket != null)
                {
                    unixSocket.Close();
                    unixSocket.Dispose();
                }
            }

            m_ScanResultThreadId = -1;
        }

        /// <summary>
        /// Consumes m_ParamsChanged under m_ConfigMutex. It copies changed IPv4 values into the
        /// *Cfg fields and, if any relevant flag is set, applies the configuration by interface
        /// kind: Wi-Fi client or soft AP, VPN, or Ethernet. Exceptions are logged and swallowed,
        /// and in that case the flags are not cleared.
        /// </summary>
        protected override void
        ApplyAndSaveInternal()
        {
            bool refreshInformation = false;

            try
            {
                lock (m_ConfigMutex)
                {
                    // needApply becomes true for credential, VPN and access-point changes, for any
                    // changed IPv4 field, and for an enable change; otherwise the platform is left
                    // alone.
                    bool needApply = false;

                    // Update configuration if required (mainly for USB / ICC NICs)
                    if (m_ParamsChanged.HasFlag(ParamsChanged.Username)
                     || m_ParamsChanged.HasFlag(ParamsChanged.PathNameCaCert)
                     || m_ParamsChanged.HasFlag(ParamsChanged.PathNamePrivClientCert)
                     || m_ParamsChanged.HasFlag(ParamsChanged.PassKey)
                     || m_ParamsChanged.HasFlag(ParamsChanged.SSID)
                     || m_ParamsChanged.HasFlag(ParamsChanged.VpnProfileType)
                     || m_ParamsChanged.HasFlag(ParamsChanged.VpnServer)
                     || m_ParamsChanged.HasFlag(ParamsChanged.L2TPSecret)
                     || m_ParamsChanged.HasFlag(ParamsChanged.IpsecIdentifier)
                     || m_ParamsChanged.HasFlag(ParamsChanged.IpsecSecret)
                     || m_ParamsChanged.HasFlag(ParamsChanged.VpnUsername)
                     || m_ParamsChanged.HasFlag(ParamsChanged.VpnPassword)
                     || m_ParamsChanged.HasFlag(ParamsChanged.OvpnVpnProfile)
                     || m_ParamsChanged.HasFlag(ParamsChanged.OpenVpnUsername)
                     || m_ParamsChanged.HasFlag(ParamsChanged.OpenVpnPassword)
                     || m_ParamsChanged.HasFlag(ParamsChanged.AccessPointMode)
                     || m_ParamsChanged.HasFlag(ParamsChanged.AccessPointPassKey)
                     || m_ParamsChanged.HasFlag(ParamsChanged.AccessPointSSID)
                     || m_ParamsChanged.HasFlag(ParamsChanged.AccessPointHidden)
                     || m_ParamsChanged.HasFlag(ParamsChanged.AccessPointBand))
                    {
                        needApply = true;
                    }

                    // Changed values are copied into the *Cfg fields, which UpdateLinkProperties
                    // also writes. A static configuration built below therefore uses whichever
                    // value was written last.
                    if (m_ParamsChanged.HasFlag(ParamsChanged.IPv4Address))
                    {
                        needApply = true;
                        m_IPv4AddressCfg = m_IPv4Address;
                    }

                    if (m_ParamsChanged.HasFlag(ParamsChanged.IPv4Gateway))
                    {
                        needApply = true;
                        m_IPv4GatewayCfg = m_IPv4Gateway;
                    }

                    if (m_ParamsChanged.HasFlag(ParamsChanged.IPv4SubnetMask))
                    {
                        needApply = true;
                        m_IPv4SubnetMaskCfg = m_IPv4SubnetMask;
                    }

                    if (m_ParamsChanged.HasFlag(ParamsChanged.IPv4PrimaryDNS))
                    {
                        needApply = true;
                        m_IPv4PrimaryDNSCfg = m_IPv4PrimaryDNS;
                    }

                    if (m_ParamsChanged.HasFlag(ParamsChanged.IPv4SecondaryDNS))
                    {
                        needApply = true;
                        m_IPv4SecondaryDNSCfg = m_IPv4SecondaryDNS;
                    }

                    if (m_ParamsChanged.HasFlag(ParamsChanged.DefaultDomainName))
                    {
                        needApply = true;
                        m_DefaultDomainNameCfg = m_DefaultDomainName;
                    }

                    // The Wi-Fi radio is switched before the connect logic runs: to the requested
                    // state, or forced off while EnableLock is set.
                    if (m_ParamsChanged.HasFlag(ParamsChanged.Enable))
                    {
                        needApply = true;

                        if (IsWireless && !m_EnableLock)
                            m_CmdSystemManager.SetWifiEnable(m_SetEnable);
                        else if (IsWireless && m_EnableLock)
                            m_CmdSystemManager.SetWifiEnable(false);
                    }

                    if (needApply)
                    {
                        // staticIpInfo stays null for DHCP outside access-point mode and for VPN,
                        // and the connect calls below receive null in those cases.
                        StaticIpIfo staticIpInfo = null;

                        // Access-point mode always takes the static branch below, even when DHCPv4
                        // is enabled.
                        if (m_DHCPv4Enabled && !m_AccessPoint)
                        {
                            // Because there is no way to enable DHCP only on the native
                            // android stack, we need to fall back on APIPA instead. If
                            // the dhcp service is alive, it should replace the default
                            // route and apipa will be disabled by the net watcher
                            EnableApipa();
                        }
                        else if (!IsVpn())
                        {
                            DisableApipa();

                            // IPAddress.Parse throws on malformed text. The outer catch then logs
                            // it, and m_ParamsChanged is not cleared, so the flags remain set for
                            // the next call.
                            staticIpInfo = new StaticIpIfo
                            {
                                IPAddress = IPAddress.Parse(m_IPv4AddressCfg),
                                Gateway = IPAddress.Parse(m_IPv4GatewayCfg),
                                PrimaryDNS = IPAddress.Parse(m_IPv4PrimaryDNSCfg),
                                SecondaryDNS = IPAddress.Parse(m_IPv4SecondaryDNSCfg),
                                SubnetMask = IPAddress.Parse(m_IPv4SubnetMaskCfg),
                                Domain = m_DefaultDomainNameCfg,
                            };
                        }

                        if (IsWireless)
                        {
                            // Nothing is configured for Wi-Fi while it is disabled or locked; the
                            // radio was switched off above when Enable was flagged.
                            if (m_SetEnable && !m_EnableLock)
                            {
                                if (!m_AccessPoint)
                                {
                                    // Each authentication mode needs its own credentials. When one
                                    // is missing, the Wi-Fi configuration is wiped, the soft AP is
                                    // stopped and the method returns early, leaving
                                    // m_ParamsChanged set. Any other authentication mode connects
                                    // nothing.
                                    if (m_Authentication.Equals(AuthenticationMode.WPA2Personal_AES))
                                    {
                                        if (String.IsNullOrEmpty(m_SSID) || String.IsNullOrEmpty(m_PassKey))
                                        {
                                            m_Logger.Log(TraceModule.NETWORK, TraceLevel.WARNING,
                                                         "IonNetInterfaceAndroid::ApplyAndSaveInternal: Missing WiFi SSID or password.");
                                            m_CmdSystemManager.WifiWipeConfig();
                                            m_CmdSystemManager.StopSoftAp();
                                            return;
                                        }

                                        m_CmdSystemManager.WifiConnect(m_SSID, m_PassKey, staticIpInfo);
                                    }
                                    else if (m_Authentication.Equals(AuthenticationMode.WPA2Enterprise_EAP))
                                    {
                                        if (String.IsNullOrEmpty(m_Username) || String.IsNullOrEmpty(m_PassKey))
                                        {
                                            m_Logger.Log(TraceModule.NETWORK, TraceLevel.WARNING,
                                                         "IonNetInterfaceAndroid::ApplyAndSaveInternal: Missing WiFi username or password.");
                                            m_CmdSystemManager.WifiWipeConfig();
                                            m_CmdSystemManager.StopSoftAp();
                                            return;
                                        }

                                        // Connect WiFi
                                        m_CmdSystemManager.WifiConnectPeap(m_SSID, m_Username, m_PassKey, staticIpInfo);
                                    }
                                    else if (m_Authentication.Equals(AuthenticationMode.WPA2Enterprise_TLS))
                                    {
                                        // TLS looks up the CA certificate under the
                                        // operating-system role and the client certificate under
                                        // the application role, plus the stored private-key
                                        // password; all three must be non-empty before connecting.
                                        var certificateCaFilePath = m_UserCertManager.GetCertificateFilePath(CertificateRole.OperatingSystem, m_FilenameCaCert);
                                        var privateCertFilePath = m_UserCertManager.GetCertificateFilePath(CertificateRole.Application, m_FilenamePrivClientCert);
                                        var privateCertFilePassword = m_UserCertManager.GetPrivateCertificatePassword();

                                        if (String.IsNullOrEmpty(certificateCaFilePath) || String.IsNullOrEmpty(privateCertFilePath)
                                            || String.IsNullOrEmpty(privateCertFilePassword))
                                        {
                                            m_Logger.Log(TraceModule.NETWORK, TraceLevel.WARNING,
                                                         "IonNetInterfaceAndroid::ApplyAndSaveInternal: Missing WiFi certificate.");
                                            m_CmdSystemManager.WifiWipeConfig();
                                            m_CmdSystemManager.StopSoftAp();
                                            return;
                                        }

                                        // Connect WiFi
                                        m_CmdSystemManager.WifiConnectTls(m_SSID,
                                                                          certificateCaFilePath,
                                                                          privateCertFilePath,
                                                                          privateCertFilePassword,
                                                                          staticIpInfo);
                                    }
                                }
                                else
                                {
                                    // Any band setting other than 2.4 GHz falls back to 5 GHz.
                                    WifiAccessPointBands band = WifiAccessPointBands.Band_5GHz;

                                    switch (AccessPointBand)
                                    {
                                        case AccessPointBandsCfg.BAND_2_4GHZ:
                                            band = WifiAccessPointBands.Band_2_4GHz;
                                            break;
                                        case AccessPointBandsCfg.BAND_5GHZ:
                                        default:
                                            band = WifiAccessPointBands.Band_5GHz;
                                            break;
                                    }

                                    // Invalid access-point credentials are handled per board: a
                                    // DVM board turns access-point mode off and stops the soft AP,
                                    // while other boards reset the credentials. m_AccessPoint is
                                    // then checked afresh before starting the soft AP.
                                    if (!ValidateAccessPointCredentials(null, null))
                                    {
                                        if (m_Board == BoardInfoBoardType.DVM)
                                        {
                                            AccessPoint = false;
                                            m_CmdSystemManager.StopSoftAp();
                                        }
                                        else
                                        {
                                            ResetAccessPointCredentials();
                                        }
                                    }

                                    if (m_AccessPoint)
                                    {
                                        m_CmdSystemManager.StartSoftAp(m_AccessPointSSID,
                                                                       m_AccessPointPassKey,
                                                                       m_AccessPointHidden,
                                                                       band);
                                    }
                                }
                            }
                        }
                        else if (IsVpn())
                        {
                            // Only the L2TP/IPsec PSK and OpenVPN profile types are set up, and
                            // any other type does nothing when enabled. A disabled VPN stops every
                            // VPN.
                            if (m_SetEnable)
                            {
                                switch (VpnProfileType)
                                {
                                    case VpnTypes.L2TP_IPSEC_PSK:
                                        VpnProfile vpnProfile = new VpnProfile
                                                                {
                                                                    Type = Ion.Framework.Android.VpnTypes.TYPE_L2TP_IPSEC_PSK,
                                                                    Server = m_VpnServer,
                                                                    L2TPSecret = m_L2TPSecret,
                                                                    IpsecIdentifier = m_IpsecIdentifier,
                                                                    IpsecSecret = m_IpsecSecret,
                                                                    Username = m_VpnUsername,
                                                                    Password = m_VpnPassword
                                                                };

                                        m_CmdSystemManager.SetupVpn(vpnProfile);
                                        break;
                                    case VpnTypes.OPEN_VPN:
                                        OpenVpnProfile openVpnProfile = new OpenVpnProfile
                                                                        {
                                                                            Type = Ion.Framework.Android.VpnTypes.TYPE_OPEN_VPN,
                                                                            OvpnProfile = m_OvpnVpnProfile,
                                                                            Username = m_OpenVpnUsername,
                                                                            Password = m_OpenVpnPassword
                                                                        };

                                        m_CmdSystemManager.SetupOpenVpn(openVpnProfile);
                                        break;
                                }
                            }
                            else
                            {
                                m_CmdSystemManager.StopAllVpn();
                            }
                        }
                        else
                        {
                            if (m_SetEnable && !m_EnableLock)
                            {
                                // EthernetConnect reports through refreshInformation whether the
                                // interface must be cycled; if so, it is taken down and up again,
                                // provided it is enabled.
                                m_CmdSystemManager.EthernetConnect(staticIpInfo, out refreshInformation);

                                if (refreshInformation)
                                    RestartInteface();
                            }
                            else
                            {
                                // A disabled or locked Ethernet interface is taken down with
                                // ifconfig.
                                LinuxHelper.ExecuteLinuxCommand("ifconfig " + InterfaceName + " down");
                            }
                        }
                    }

                    // Flags are cleared only when the method reaches this point; the early returns
                    // and exceptions above leave them pending.
                    m_ParamsChanged = ParamsChanged.None;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.NETWORK, "ApplyAndSaveInternal: ", e);
            }
        }

        /// <summary>
        /// Reports success only on an emulator; on real devices it returns false without touching
        /// the NIC.
        /// </summary>
        protected override bool
        DisableNicInternal()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return true;

            // Not supported yet
            return false;
        }

        /// <summary>
        /// Stops the stopwatch, the watcher and the APIPA helper, then ends the scan reader.
        /// Clearing the loop flag first lets the reader exit at its next poll before StopThread
        /// waits up to 1000. The event is closed last and set to null, so
        /// UpdateAvailableSSIDsInternal must not run after disposal.
        /// </summary>
        protected override void
        DisposeInternal()
        {
            m_RxTxStopwatch.Stop();

            StopNetWatcher();
            DisableApipa();

            if (m_ScanResultThreadId != -1)
            {
                m_ScanResultThreadRunning = false;
                ThreadManager.GetInstance().StopThread(m_ScanResultThreadId, 1000);
                m_ScanResultThreadId = -1;
            }

            if (m_ScanResultResetEvent != null)
            {
                m_ScanResultResetEvent.Close();
                m_ScanResultResetEvent = null;
            }
        }

        /// <summary>
        /// Starts the APIPA helper through the Deamonizer wrapper in the base directory. This
        /// happens only on real hardware, for an enabled, non-VPN, non-access-point interface using
        /// DHCP, and only when no helper is already running for this device, which keeps repeated
        /// watcher calls from launching duplicates.
        /// </summary>
        private void
        EnableApipa()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (m_IsEnabled && !IsVpn() && !m_AccessPoint && m_DHCPv4Enabled && !IsApipaEnabled())
            {
                string baseDir = EnvironmentInfo.GetBaseDirectory().FullName;
                LinuxHelper.ExecuteLinuxCommand(string.Format("{0} {1} {2} -f -n -a -i {3}",
                                                              Path.Combine(baseDir, "Deamonizer"),
                                                              baseDir,
                                                              Path.Combine(baseDir, "apipa"),
                                                              m_DeviceName));
            }
        }

        /// <summary>
        /// Finds the helper's process id from ps output, excluding the Deamonizer line, and kills
        /// it. The second ps -ef column holds the PID. If no line or more than one line comes back,
        /// int.TryParse fails and nothing is killed.
        /// </summary>
        private void
        DisableApipa()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (IsVpn())
                return;

            int pid;

            if (IsApipaEnabled()
             && int.TryParse(LinuxHelper.ExecuteLinuxCommand(String.Format("ps -ef | grep apipa | grep {0} | grep -v \"Deamonizer\" | awk '{{print $2}}'",
                                                                                                  m_DeviceName)), out pid))
            {
                LinuxHelper.ExecuteLinuxCommand(String.Format("/bin/kill {0}", pid));
            }
        }

        protected override bool
        EnableNicInternal()
        {
            // Not supported yet
            return true;
        }

        /// <summary>
        /// Domain and DNS count as automatic exactly when DHCPv4 is on.
        /// </summary>
        protected override bool
        GetAutomaticDefaultDomain()
        {
            return m_DHCPv4Enabled;
        }

        /// <summary>
        /// The domain comes from the matched link properties; with no match the result is an empty
        /// string.
        /// </summary>
        protected override string
        GetAutomaticDefaultDomainName()
        {
            // Get the info from the platform
            if (m_InterfaceLinkProperties != null)
                return m_InterfaceLinkProperties.Domains;

            return string.Empty;
        }

        protected override bool
        GetAutomaticDns()
        {
            return m_DHCPv4Enabled;
        }

        /// <summary>
        /// Joins the distinct SSIDs of the last scan with commas, so networks A and B give "A,B";
        /// an empty scan yields an empty string.
        /// </summary>
        protected override string
        GetAvailableSSIDs()
        {
            lock (m_ConfigMutex)
            {
                var ssids = m_LastScan.Select(s => s.SSID).Distinct();
                return string.Join(",", ssids);
            }
        }

        /// <summary>
        /// Resets the event before asking the platform to scan, so a signal left from an earlier
        /// batch is not mistaken for this one. Returns true if ScanResultThread publishes any batch
        /// within timeout, including one not triggered by this request.
        /// </summary>
        protected override bool
        UpdateAvailableSSIDsInternal(int timeout)
        {
            m_ScanResultResetEvent.Reset();
            m_CmdSystemManager.UpdateWifiScanResult();

            return m_ScanResultResetEvent.WaitOne(timeout);
        }

        /// <summary>
        /// Returns the current list itself, not a copy. Because ScanResultThread swaps in a new
        /// list, the caller keeps a stable snapshot.
        /// </summary>
        protected override List<AccessPointInfo>
        GetAvailableSSIDsExtInternal()
        {
            lock (m_ConfigMutex)
            {
                return m_LastScan;
            }
        }

        protected override bool
        LoadOpenVpnProfileInternal(string ovpnProfile)
        {
            OvpnVpnProfile = ovpnProfile;
            return true;
        }

        /// <summary>
        /// Clears the stored OpenVPN profile and credentials only when StopAllVpn reports success;
        /// otherwise they stay and false is returned.
        /// </summary>
        protected override bool
        RemoveOpenVpnProfileInternal()
        {
            bool removed = m_CmdSystemManager.StopAllVpn();
            if (removed)
            {
                OvpnVpnProfile = string.Empty;
                OpenVpnUsername = string.Empty;
                OpenVpnPassword = string.Empty;
            }

            return removed;
        }

        /// <summary>
        /// Read under the lock because UpdateLinkProperties writes it while holding m_ConfigMutex.
        /// </summary>
        public override SignalQuality
        GetSignalQuality()
        {
            lock (m_ConfigMutex)
                return m_SignalQuality;
        }

        protected override AccessPointSecurityProtocol
        GetSecurity()
        {
            return m_Security;
        }

        protected override AccessPointBands
        GetBands()
        {
            return m_Bands;
        }

        protected override uint
        GetCurrentNicSpeed()
        {
            // Not supported yet
            return 0u;
        }

        protected override string
        GetDefaultDomainName()
        {
            return m_DefaultDomainName;
        }

        /// <summary>
        /// VPN interfaces always report DHCP on, regardless of the stored setting.
        /// </summary>
        protected override bool
        GetDHCPv4Enabled()
        {
            if (IsVpn()) return true;

            return m_DHCPv4Enabled;
        }

        protected override bool
        GetDHCPv6Enabled()
        {
            return false;
        }

        protected override string
        GetDot3Status()
        {
            return string.Empty;
        }

        /// <summary>
        /// The IPv4 getters return the *Cfg values under m_ConfigMutex, so they show what the
        /// platform reported or what was last applied, not the base fields.
        /// </summary>
        protected override string
        GetIPv4Address()
        {
            lock (m_ConfigMutex)
                return m_IPv4AddressCfg;
        }

        /// <summary>
        /// Automatic primary and secondary DNS both report c_IccGateway.
        /// </summary>
        protected override string
        GetIPv4AutomaticPrimaryDNS()
        {
            return c_IccGateway;
        }

        protected override string
        GetIPv4AutomaticSecondaryDNS()
        {
            return c_IccGateway;
        }

        protected override string
        GetIPv4Gateway()
        {
            lock (m_ConfigMutex)
                return m_IPv4GatewayCfg;
        }

        protected override string
        GetIPv4PrimaryDNS()
        {
            lock (m_ConfigMutex)
                return m_IPv4PrimaryDNSCfg;
        }

        protected override string
        GetIPv4SecondaryDNS()
        {
            lock (m_ConfigMutex)
                return m_IPv4SecondaryDNSCfg;
        }

        protected override string
        GetIPv4StatisticsInternal()
        {
            return "";
        }

        protected override string
        GetIPv4SubnetMask()
        {
            lock (m_ConfigMutex)
                return m_IPv4SubnetMaskCfg;
        }

        /// <summary>
        /// IPv6 is not handled here; each IPv6 getter in this class returns "::0".
        /// </summary>
        protected override string
        GetIPv6Address()
        {
            return "::0";
        }

        protected override string
        GetIPv6AutomaticPrimaryDNS()
        {
            return "::0";
        }

        protected override string
        GetIPv6AutomaticSecondaryDNS()
        {
            return "::0";
        }

        protected override string
        GetIPv6Gateway()
        {
            return "::0";
        }

        protected override string
        GetIPv6PrimaryDNS()
        {
            return "::0";
        }

        protected override string
        GetIPv6SecondaryDNS()
        {
            return "::0";
        }

        protected override string
        GetIPv6SubnetMask()
        {
            return "::0";
        }

        protected override string
        GetNicSpeed()
        {
            // Not supported yet
            return string.Empty;
        }

        /// <summary>
        /// The device name equals the interface name, and the interface starts enabled and
        /// disconnected. NetWatcherThread later replaces the connection state from
        /// m_IsConnectedCfg.
        /// </summary>
        protected override void
        LoadInterfaceInfo()
        {
            m_InterfaceGuid = Guid.Empty.ToString();
            m_InterfaceDescription = Convert.ToString(m_Configuration[c_InterfaceDescription]);

            m_DeviceName = m_InterfaceName;
            m_IsEnabled = true;

            m_IsConnected = false;
        }

        /// <summary>
        /// Until m_NetWatcherStop is signalled, each pass compares the current address, enable
        /// state, connection, internet reachability and signal level with the previous pass. It
        /// then raises events, manages APIPA and refreshes traffic statistics. The locals start
        /// from the current fields, so the first pass reports only real changes.
        /// </summary>
        protected override void
        NetWatcherThread()
        {
            string ipv4Address = GetIPv4Address();
            string ipv4NewAddress;
            bool enabled = m_IsEnabled;
            bool enabledNew;
            bool connected = m_IsConnected;
            bool connectedNew;
            int signalLevel = m_SignalStrength;
            int signalLevelNew;
            bool internetAvailable = m_IsConnectedToInternet;
            bool internetAvailableNew;

            // Keep track of the watcher iterations before disabling APIPA
            int counter = 0;

            // WaitOne returns false on timeout, so each pass starts two seconds after the previous
            // one, and the loop ends as soon as the stop event is set.
            while (m_NetWatcherStop.WaitOne(2000, true) == false)
            {
                try
                {
                    // Monitor locks are reentrant, so the getters that lock m_ConfigMutex again
                    // inside this block do not block.
                    lock (m_ConfigMutex)
                    {
                        bool dataChanged = false;
                        System_NetworkConnectionStatusChangedFlags statusChangedFlags =
                            System_NetworkConnectionStatusChangedFlags.None;

                        ipv4NewAddress = GetIPv4Address();

                        if (!ipv4Address.Equals(ipv4NewAddress))
                        {
                            dataChanged = true;
                            m_IPv4Address = ipv4NewAddress;
                        }

                        // Enabled returns the requested state m_SetEnable, so m_IsEnabled follows
                        // it here within one pass of a change.
                        enabledNew = Enabled;

                        if (enabledNew != enabled)
                        {
                            m_IsEnabled = enabledNew;
                            dataChanged = true;
                        }

                        connectedNew = m_IsConnectedCfg;

                        if (connectedNew != connected)
                        {
                            m_IsConnected = connectedNew;
                            dataChanged = true;
                            statusChangedFlags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                        }

                        // Reachability is probed only while connected; a disconnected interface
                        // counts as offline without calling the platform.
                        internetAvailableNew = connectedNew && UpdateInternetConnectionState();

                        if (internetAvailableNew != internetAvailable)
                        {
                            m_IsConnectedToInternet = internetAvailableNew;
                            statusChangedFlags |= System_NetworkConnectionStatusChangedFlags.Internet;
                        }

                        // A signal change only raises the Level flag; it is not a reason to save
                        // or to fire System/IpChange.
                        signalLevelNew = m_SignalStrength;

                        if (signalLevelNew != signalLevel)
                            statusChangedFlags |= System_NetworkConnectionStatusChangedFlags.Level;

                        // Enable / disable apipa ---------
                        if (!IsVpn())
                        {
                            // A link-local 169.254 address or a lost link keeps APIPA running.
                            // While disconnected, the counter also runs toward a timed disable:
                            // with delay 15 it disables after 16 passes, about 32 s, and cycles
                            // the interface. With a real address, a running helper is disabled
                            // after 31 passes, about 62 s, without cycling.
                            if (ipv4NewAddress.StartsWith("169.254") || !connectedNew)
                            {
                                if (!connectedNew)
                                    DelayedApipaDisabling(ref counter, 15, true);

                                EnableApipa();
                            }
                            else
                            {
                                if (IsApipaEnabled())
                                    DelayedApipaDisabling(ref counter, 30, false);
                            }
                        }
                        // Event for IPv4 address change
                        if (dataChanged)
                        {
                            // An address, enable or connection change fires System/IpChange with
                            // old and new values and then calls Save, so the stored state follows
                            // the platform.
                            EventManagerArgs args = new EventManagerArgs(this.GetType().ToString());

                            args["id"] = m_ConfigUniqueId;
                            args["oldIp"] = ipv4Address;
                            args["newIp"] = ipv4NewAddress;
                            args["isPublic"] = m_IsPublic.ToString();
#pragma warning disable 612
                            args["isIcc"] = m_IccEnabled.ToString();
#pragma warning restore 612
                            args["oldEnabled"] = enabled.ToString();
                            args["newEnabled"] = enabledNew.ToString();
                            args["oldConnected"] = connected.ToString();
                            args["newConnected"] = connectedNew.ToString();

                            EventManager.GetInstance().FireAsync(this, "System/IpChange", args);

                            Save();
                        }

                        // Event for connection status change
                        if (statusChangedFlags != System_NetworkConnectionStatusChangedFlags.None)
                        {
                            // Wi-Fi, Ethernet and PPP/tunnel interfaces are mapped to type names;
                            // any other interface type sends an empty type.
                            string type = String.Empty;

                            switch (m_InterfaceType)
                            {
                                case NetworkInterfaceType.Wireless80211:
                                    type = "wifi";
                                    break;

                                case NetworkInterfaceType.Ethernet:
                                    type = "ethernet";
                                    break;

                                case NetworkInterfaceType.Ppp:
                                case NetworkInterfaceType.Tunnel:
                                    type = "vpn";
                                    break;
                            }

                            EventManagerArgs args = new EventManagerArgs(this.GetType().ToString());

                            args["id"] = m_ConfigUniqueId;
                            args["type"] = type;
                            // flags carries the numeric union of the change flags, so one event
                            // can report connectivity, internet and level changes together.
                            args["flags"] = (int)statusChangedFlags;
                            args["status"] = m_IsConnected ? "connected" : "disconnected";
                            args["level"] = m_SignalStrength;
                            args["internet"] = m_IsConnectedToInternet;

                            EventManager.GetInstance().FireAsync(this, "System/NetworkConnectionStatusChanged", args);
                        }

                        // The compared values become the baseline for the next pass only after
                        // both events have been decided.
                        ipv4Address = ipv4NewAddress;
                        enabled = enabledNew;
                        connected = connectedNew;
                        internetAvailable = internetAvailableNew;
                        signalLevel = signalLevelNew;

                        string statisticsPath = string.Empty;

                        // Counters come from the ppp0 or tun0 sysfs directory for VPN profiles and
                        // from the interface's own directory otherwise; a missing directory skips
                        // the update silently.
                        switch (m_VpnProfileType)
                        {
                            case VpnTypes.L2TP_IPSEC_PSK:
                                statisticsPath = "/sys/class/net/ppp0/statistics/";
                                break;
                            case VpnTypes.OPEN_VPN:
                                statisticsPath = "/sys/class/net/tun0/statistics/";
                                break;
                            default:
                                statisticsPath = "/sys/class/net/" + m_InterfaceName + "/statistics/";
                                break;
                        }

                        // Update interface statistics
                        if (Directory.Exists(statisticsPath))
                        {
                            try
                            {
                                // Rates are deltas scaled to per second. If rx_bytes rose by
                                // 500000 over an elapsed 2000 ms, RxOctets becomes 500000 * 1000 /
                                // 2000 = 250000. Discard, error and unknown-protocol values are
                                // the raw cumulative counters.
                                ulong currentRxOctets = ulong.Parse(File.ReadAllText(statisticsPath + "rx_bytes"));
                                ulong currentRxUCastPackets = ulong.Parse(File.ReadAllText(statisticsPath + "rx_packets"));
                                ulong currentTxOctets = ulong.Parse(File.ReadAllText(statisticsPath + "tx_bytes"));
                                ulong currentTxUCastPackets = ulong.Parse(File.ReadAllText(statisticsPath + "tx_packets"));
                                ulong elapsedTime = (ulong)m_RxTxStopwatch.Elapsed.TotalMilliseconds;

                                // Restarting right after reading Elapsed makes each measured
                                // interval end where the next one begins.
                                m_RxTxStopwatch.Restart();
                                RxOctets = ((currentRxOctets - m_LastRxOctets) * 1000) / elapsedTime;
                                RxUCastPackets = ((currentRxUCastPackets - m_LastRxUCastPackets) * 1000) / elapsedTime;
                                RxDiscards = ulong.Parse(File.ReadAllText(statisticsPath + "rx_dropped"));
                                RxErrors = ulong.Parse(File.ReadAllText(statisticsPath + "rx_errors"));
                                RxUnknownProtocol = ulong.Parse(File.ReadAllText(statisticsPath + "rx_nohandler"));

                                TxOctets = ((currentTxOctets - m_LastTxOctets) * 1000) / elapsedTime;
                                TxUCastPackets = ((currentTxUCastPackets - m_LastTxUCastPackets) * 1000) / elapsedTime;
                                TxDiscards = ulong.Parse(File.ReadAllText(statisticsPath + "tx_dropped"));
                                TxErrors = ulong.Parse(File.ReadAllText(statisticsPath + "tx_errors"));

                                m_LastRxOctets = currentRxOctets;
                                m_LastRxUCastPackets = currentRxUCastPackets;
                                m_LastTxOctets = currentTxOctets;
                                m_LastTxUCastPackets = currentTxUCastPackets;
                            }
                            catch (Exception ex)
                            {
                                // Statistics failures are logged at debug level and do not stop
                                // the watcher.
                                m_Logger.Log(TraceModule.NETWORK, TraceLevel.DEBUG, "Ignoring exception: {0}",
                                                   ex.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure in a pass is logged, and the loop continues with the next
                    // pass.
                    m_Logger.Log(TraceModule.NETWORK, TraceLevel.DEBUG, "Ignoring exception: {0}", ex.ToString());
                }
            }
        }

        protected override void
        RefreshIccInformationInternal()
        {
            // This has to be set from external...(ICC dialer)
        }

        protected override bool
        RestartNicInternal()
        {
            // Not supported yet
            return true;
        }

        /// <summary>
        /// Stores the platform's link list and picks this interface's entry: ppp0 for L2TP/IPsec,
        /// tun0 for OpenVPN, otherwise by name. It copies the entry's connection, address, mask,
        /// DNS, gateway, domain, signal, band and security data into the fields read by the getters
        /// and NetWatcherThread. Returns true when the connection state or the IPv4 address differs
        /// from before.
        /// </summary>
        internal bool
        UpdateLinkProperties(IEnumerable<LinkProperties> linkProperties)
        {
            lock (m_ConfigMutex)
            {
                string ipv4AddressBefore = m_IPv4AddressCfg;
                bool isConnectedBefore = m_IsConnectedCfg;

                m_LinkProperties = linkProperties;

                switch (m_VpnProfileType)
                {
                    case VpnTypes.L2TP_IPSEC_PSK:
                        // With a VPN profile type the tunnel device is matched, so the interface
                        // reads ppp0 or tun0 data instead of its own.
                        m_InterfaceLinkProperties = m_LinkProperties.Where(i => i.InterfaceName == "ppp0").FirstOrDefault();
                        break;

                    case VpnTypes.OPEN_VPN:
                        m_InterfaceLinkProperties = m_LinkProperties.Where(i => i.InterfaceName == "tun0").FirstOrDefault();
                        break;

                    default:
                        m_InterfaceLinkProperties = m_LinkProperties.Where(i => i.InterfaceName == m_InterfaceName).FirstOrDefault();
                        break;
                }

                // Without a matching entry the interface is marked disconnected with no signal
                // quality, while address, DNS and gateway keep their last values.
                if (m_InterfaceLinkProperties != null)
                {
                    m_IsConnectedCfg = m_InterfaceLinkProperties.IsConnected;

                    LinkAddress ipv4LinkAddress = m_InterfaceLinkProperties.LinkAddresses.Where(l => l.Address.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                    if (ipv4LinkAddress != null)
                    {
                        // Builds the mask by shifting in one bit per prefix bit, so a prefix of 24
                        // gives 0xFFFFFF00. GetBytes yields the least significant byte first on a
                        // little-endian host, so reversing gives FF FF FF 00, printed as
                        // 255.255.255.0.
                        uint mask = 0;

                        for (int i = 0; i != ipv4LinkAddress.PrefixLength; ++i)
                            mask = (mask >> 1) | 0x80000000;

                        byte[] maskBytes = BitConverter.GetBytes(mask);

                        Array.Reverse(maskBytes);

                        m_IPv4SubnetMaskCfg = new IPAddress(maskBytes).ToString();
                        m_IPv4AddressCfg = ipv4LinkAddress.Address.ToString();
                    }

                    IPAddress[] ipv4DefaultDnsServers = m_InterfaceLinkProperties.DnsServers.Where(l => l.AddressFamily == AddressFamily.InterNetwork).ToArray();

                    // With one IPv4 DNS server, c_IccGateway becomes the secondary; with two or
                    // more, the first two are used in order; with none, both DNS fields are left
                    // unchanged.
                    if (ipv4DefaultDnsServers.Length == 1)
                    {
                        m_IPv4PrimaryDNSCfg = ipv4DefaultDnsServers[0].ToString();
                        m_IPv4SecondaryDNSCfg = c_IccGateway;
                    }
                    else if (ipv4DefaultDnsServers.Length >= 2)
                    {
                        m_IPv4PrimaryDNSCfg = ipv4DefaultDnsServers[0].ToString();
                        m_IPv4SecondaryDNSCfg = ipv4DefaultDnsServers[1].ToString();
                    }

                    IPAddress gateway = m_InterfaceLinkProperties.Gateways.Where(g => g.AddressFamily == AddressFamily.InterNetwork && !g.Equals(new IPAddress(0L))).FirstOrDefault();
                    if (gateway != null)
                        m_IPv4GatewayCfg = gateway.ToString();

                    // The domain goes to m_DefaultDomainName directly, not to
                    // m_DefaultDomainNameCfg.
                    m_DefaultDomainName = m_InterfaceLinkProperties.Domains;
                    // Signal values are copied for every interface type, and quality is derived
                    // from the strength through GetSignalQuality.
                    m_SignalStrength = m_InterfaceLinkProperties.SignalStrength;
                    m_SignalRssi = m_InterfaceLinkProperties.SignalRssi;
                    m_SignalQuality = GetSignalQuality(m_InterfaceLinkProperties.SignalStrength);
                    m_Bands = m_InterfaceLinkProperties.Bands;
                    m_Security = m_InterfaceLinkProperties.Security;
                }
                else
                {
                    m_IsConnectedCfg = false;
                    m_SignalQuality = SignalQuality.None;
                }

                // The result ignores DNS, gateway, mask and signal changes; only the connection
                // state and the address count.
                return (m_IsConnectedCfg != isConnectedBefore || !ipv4AddressBefore.Equals(m_IPv4AddressCfg));
            }
        }

        /// <summary>
        /// Deletes the hostname file if it exists and forces a VPN interface off, both in its live
        /// state and as the requested state, before the base class resets the rest.
        /// </summary>
        public override void
        Reset()
        {
            if (TransactedFile.Exists(IonNetworkInfoLinux.FILENAME_HOSTNAME))
                File.Delete(IonNetworkInfoLinux.FILENAME_HOSTNAME);

            if (IsVpn()) 
            {
                m_IsEnabled = false;
                Enabled = false;
            }

            base.Reset();
        }

        /// <summary>
        /// Probes reachability through ppp0 or tun0 for PPP and tunnel interfaces and through the
        /// interface itself otherwise; unlike the statistics path, the choice follows the interface
        /// type rather than the VPN profile type. A failing probe is logged and treated as no
        /// internet.
        /// </summary>
        protected override bool
        UpdateInternetConnectionState()
        {
            try
            {
                string iface;

                switch (m_InterfaceType)
                {
                    case NetworkInterfaceType.Ppp:
                        iface = "ppp0";
                        break;
                    case NetworkInterfaceType.Tunnel:
                        iface = "tun0";
                        break;
                    default:
                        iface = m_InterfaceName;
                        break;
                }

                return m_CmdSystemManager.CheckInternetConnectivity(iface);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.NETWORK, e);
            }

            return false;
        }

        /// <summary>
        /// Cycles the device down and up, with a one-second pause, in one shell command, but only
        /// while enabled; returns whether it did so.
        /// </summary>
        private bool
        RestartInteface()
        {
            if (m_IsEnabled)
            {
                LinuxHelper.ExecuteLinuxCommand(
                    "ifconfig " + m_DeviceName + " down; sleep 1; ifconfig " + m_DeviceName + " up");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts processes whose command line contains apipa followed by the device name. The [a]
        /// bracket stops the grep from matching its own command line, and unparseable output counts
        /// as not running.
        /// </summary>
        private bool IsApipaEnabled()
        {
            bool enabled = false;
            uint result;

            if (UInt32.TryParse(LinuxHelper.ExecuteLinuxCommand(String.Format("ps -ef |grep '[a]pipa.*{0}' | wc -l",
                m_DeviceName)), out result))
            {
                enabled = result != 0;
            }

            return enabled;
        }

        /// <summary>
        /// Increments counter on each call until it reaches delay, then disables APIPA, optionally
        /// cycles the interface and starts over from 0. The caller owns the counter, and both
        /// watcher branches share one, so a count built up under one delay carries into the other.
        /// </summary>
        private void DelayedApipaDisabling(ref int counter, uint delay, bool restartInterface)
        {
            if (counter >= delay)
            {
                DisableApipa();

                if (restartInterface)
                    RestartInteface();

                counter = 0;
            }
            else
            {
                counter++;
            }
        }

        /// <summary>
        /// One scan record as read from the socket; Level decides the strongest signal per SSID and
        /// Frequency decides the band.
        /// </summary>
        private struct ScanResult
        {
            public uint Frequency { get; set; }
            public uint RSSI { get; set; }
            public uint Level { get; set; }
            public string Capabilities { get; set; }
            public string SSID { get; set; }
        }

        #endregion Init
    }
}
