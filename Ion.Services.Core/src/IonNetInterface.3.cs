/*
 * Represents one network adapter as a data object whose settings, counters and wireless state can
 * be watched through change notifications. The constructor records the adapter's identity, applies
 * defaults when loading fails, and captures the OS interface counters as a baseline. It then
 * raises initial notifications. Each configuration setter stores its value, sets the shared
 * `_configChanged` flag and raises a notification named `IonComponentPrefix` plus a lower-case
 * suffix. `ApplyAndSave` calls `Save`, which acts only while that flag is set: it runs `Reset` and
 * then clears the flag. `Reset` updates the up-time and down-time totals and recaptures the
 * counter baseline that `GetIPv4Statistics` subtracts from live counters. The wireless members
 * scan for networks, build SSID lists, tie the access-point flag to the DHCP-server flag, and
 * control 802.1X through a FIPS registry check and a shared monitor keyed by device name.
 */
namespace Ion.Services.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.DirectoryServices.AccountManagement;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Xml;

    using Framework;
    using Framework.Net;
    using Framework.Service;
    using Framework.Utility;

    using Media.Common;

    using NativeWifi;

    using Microsoft.Win32;

    /// <summary>
    /// Abstract base for one adapter. Settings are published through Property attributes named
    /// '#.&lt;suffix&gt;', and each notification is raised as `IonComponentPrefix` plus the same
    /// suffix, so a new setting needs both spellings kept in step. Several attributes name members
    /// as strings (`IsAttributeActiveProperty`, `PossibleValues`), such as "ExportWireless" or
    /// "NicSpeedPossibleValues". Renaming any of those members therefore means updating the
    /// attribute strings as well.
    /// </summary>
    public abstract class IonNetInterface : DataObject, IDisposable, INetworkInterface
    {
        /// <summary>
        /// Status levels for `m_isDHCPServerActive`. `IsDHCPServerActive` compares against the
        /// literal 2, which equals `ActiveStatus`, so that literal must change together with these
        /// constants if they are ever renumbered.
        /// </summary>
        public const int DisableStatus = 0;
        public const int EnableStatus = 1;
        public const int ActiveStatus = 2;

        // Channel -> Frequency mapping
        private static readonly Dictionary<int, int> m_ChannelFrequencies = new Dictionary<int, int>
        {
            { 1, 2412 },
            { 2, 2417 },
            { 3, 2422 },
            { 4, 2427 },
            { 5, 2432 },
            { 6, 2437 },
            { 7, 2442 },
            { 8, 2447 },
            { 9, 2452 },
            { 10, 2457 },
            { 11, 2412 }
        };

        // Authentication modes
        private enum AuthenticationMode
        {
            None,
            WPA2Personal_AES
        }

        // Authentication mode string to value mapping
        private static Dictionary<string, AuthenticationMode> m_AuthMode = new Dictionary<string, AuthenticationMode>
        {
            { "None", AuthenticationMode.None },
            { "WPA2-Personal (AES)", AuthenticationMode.WPA2Personal_AES }
        };

        // Hardware properties
        private List<string> m_hardwareCapabilities = new List<string>();

        // Interface unique ID
        protected int m_id;

        // Settings
        private string m_interfaceName;
        /// <summary>
        /// Set once in the constructor from `NetInfo`. `IsWireless`, and through it every wireless
        /// gate in this class, is derived from this value.
        /// </summary>
        private NetworkInterfaceType m_interfaceType;
        /// <summary>
        /// Holds the MAC text exactly as passed in. The constructor also logs a trimmed,
        /// upper-cased form but does not store that form.
        /// </summary>
        private string m_macAddress;
        private bool m_isPublic;
        private bool m_isIcc;
        private bool m_dHCPv4Enabled;
        private bool m_dHCPv6Enabled;
        private string m_iPv4AddressRoot;
        /// <summary>
        /// Written, together with `m_iPv4Address`, by `RefreshIccInformation` when a lookup by MAC
        /// returns a non-blank address. That write bypasses the setter, so no notification is
        /// raised.
        /// </summary>
        private string m_iPv4AddressLocal;
        private string m_iPv4AddressLocal2;
        private string m_iPv6AddressLocal;
        private string m_iPv4Address;
        private string m_iPv6Address;
        private string m_iPv4SubnetMask;
        private string m_iPv6SubnetMask;
        private string m_iPv4Gateway;
        private string m_iPv6Gateway;
        private bool m_automaticDns;
        private string m_iPv4PrimaryDNS;
        private string m_iPv6PrimaryDNS;
        private string m_iPv4SecondaryDNS;
        private string m_iPv6SecondaryDNS;
        private string m_iPv4AutomaticPrimaryDNS;
        private string m_iPv6AutomaticPrimaryDNS;
        private string m_iPv4AutomaticSecondaryDNS;
        private string m_iPv6AutomaticSecondaryDNS;
        private bool m_automaticDefaultDomain;
        private string m_defaultDomainName;
        private string m_automaticDefaultDomainName;
        /// <summary>
        /// Speed text. A stored value of "Auto" is rewritten to "Auto Sense" by the constructor,
        /// and the selectable choices come from `NicSpeedPossibleValues`.
        /// </summary>
        private string m_nicSpeed;
        private string m_ssid;
        /// <summary>
        /// Semicolon-joined SSID names from the last `UpdateAvailableSSIDs` run. The constructor
        /// sets it to empty for non-wireless adapters.
        /// </summary>
        private string m_availableSSIDs;
        /// <summary>
        /// Semicolon-joined per-network records. It is filled at construction, by
        /// `OverrideDefaultValues` for wireless adapters, and on every `UpdateAvailableSSIDs` run.
        /// </summary>
        private string m_availableSSIDsExt;
        private string m_signalQuality;
        private string m_bands;
        private string m_security;
        private string m_passKey;
        private string m_authentication;
        private string m_username;
        /// <summary>
        /// The requested access-point setting. The `AccessPoint` getter additionally requires a
        /// wireless adapter and `m_apDisabled` to be false before reporting true.
        /// </summary>
        private bool m_useAccessPoint;
        private int m_accessPointChannel;
        /// <summary>
        /// The stored DHCP-server flag. The public `DHCPServerEnabled` getter reports false
        /// whenever `Status8021X` is "Authenticated", whatever this field holds.
        /// </summary>
        private bool m_dhcpServerEnabled;
        private bool m_use8021X;
        private NetworkInterface m_networkInterface;
        private string m_interfaceGuid;
        private string m_interfaceDescription;
        /// <summary>
        /// Dirty flag set by every configuration setter. Only `Save` clears it, and only after
        /// `Reset` has returned, so an exception in `Reset` leaves the flag set for the next
        /// `Save`.
        /// </summary>
        private bool _configChanged;

        // Statistics
        private ulong m_rxOctets;
        /// <summary>
        /// Together with `m_rxOctets` above, these fields form the counter baseline captured by the
        /// constructor and by `Reset`. `GetIPv4Statistics` reports live OS counters minus this
        /// baseline, so each `Reset` restarts the reported figures from zero.
        /// </summary>
        private ulong m_rxUCastPackets;
        private ulong m_rxNUCastPackets;
        private ulong m_rxDiscards;
        private ulong m_rxErrors;
        private ulong m_rxUnknownProtocol;
        private ulong m_txOctets;
        private ulong m_txUCastPackets;
        private ulong m_txNUCastPackets;
        private ulong m_txDiscards;
        private ulong m_txErrors;
        private ulong m_txQueueLen;

        // DHCP server status
        private int m_isDHCPServerActive = DisableStatus;

        // Wireless
        private bool m_dHCPServerEnabled;

        // 8021x status
        private Wlan.WlanPhyRadioState m_WlanRadioState;
        /// <summary>
        /// The last computed 802.1X status text. `Status8021X` overwrites it on every read while
        /// 802.1X is in use, and the `Use8021X` setter sets it to "Stopped" when 802.1X is turned
        /// off.
        /// </summary>
        private string m_8021xStatus;
        /// <summary>
        /// Assigned 0 only in the non-wireless branch of the constructor. Wireless adapters keep
        /// the field default, which is also 0.
        /// </summary>
        private int m_disconnectCount;
        private int m_lastConnStatusChange;
        /// <summary>
        /// OS device name. It keys the interface-index lookups, the 802.1X monitor registration and
        /// the `IsConnected` status query, and it appears in most log lines.
        /// </summary>
        private string m_devicename = "";

        // Debug flag to disable access point
        private readonly bool m_apDisabled = false;

        //
        // Constructors
        //
        public IonNetInterface(IonNetworkInfo NetInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, bool isWireless)
            : base(interfaceName)
        {
            // Identity fields are stored first. `m_interfaceType` in particular must be set before
            // `IsWireless` is read a few lines below, because `IsWireless` simply compares that
            // field with `Wireless80211`.
            m_id = id;
            m_isPublic = isPublic;
            m_isIcc = isIcc;
            m_interfaceType = NetInfo.InterfaceType;
            m_interfaceName = interfaceName;
            m_devicename = NetInfo.InterfaceDevice;
            m_macAddress = macAddress;
            // A wireless adapter starts with its DHCP server enabled and marked `ActiveStatus`,
            // which is what makes `IsDHCPServerActive` true and exposes the `#.dhcpserverenabled`
            // attribute. Any other adapter keeps `DisableStatus` and instead gets empty SSID text
            // and a zero disconnect count.
            if (this.IsWireless)
            {
                m_dhcpServerEnabled = true;
                m_isDHCPServerActive = ActiveStatus;
            }
            else
            {
                m_availableSSIDs = string.Empty;
                // The extended list is built from the framework's shared access-point collection.
                // `GetAvailableSSIDsExtString` turns a null or empty collection into an empty
                // string.
                m_availableSSIDsExt = GetAvailableSSIDsExtString(Framework.Net.IonNetInterface.AccessPoints);
                m_disconnectCount = 0;
            }

            // `Load` as written returns true, so the defaults are not applied here. When `Load`
            // reports false, a warning is logged and `OverrideDefaultValues` fills in speed, DHCP,
            // SSID and wireless defaults.
            bool success = Load();
            if (!success)
            {
                Log.Warn("NIC Configuration is not valid! - " + interfaceName);
                OverrideDefaultValues();
            }

            // Massage some values
            if (m_nicSpeed == "Auto")
            {
                // Maps the stored "Auto" to "Auto Sense", the same text that
                // `OverrideDefaultValues` assigns, so both paths present one spelling.
                m_nicSpeed = "Auto Sense";
            }

            // Read physical address
            this.CurrentMacAddress = this.MacAddress;

            // Get index
            int networkIndex;
            // The out value is the OS interface index for the device name. An index of 0 is
            // treated below as invalid and causes both counter reads to be skipped with an error
            // log.
            IonNetworkInfo.GetIfaceIndex(m_devicename, out networkIndex);
            Log.Info("Interface index for " + m_devicename + " is " + networkIndex);

            // Stats
            Framework.System.IFTABLE_ROW ifTable;

            // The IPv4 counter baseline is read here only when the adapter has no IPv4 addresses.
            // If it also has no IPv6 addresses, the IPv6 block below runs afterwards and
            // overwrites these values with the IPv6 table. An adapter that already has addresses
            // keeps a zero baseline until `Reset` runs.
            if (this.AllIPv4Addresses.Count == 0)
            {
                ifTable = new Framework.System.IFTABLE_ROW();

                if (networkIndex != 0)
                {
                    // On success every receive and transmit counter is copied into the baseline
                    // fields directly, bypassing the protected setters. No counter notifications
                    // are raised during construction.
                    if (Framework.System.GetIfTableForIPv4(networkIndex, m_interfaceName, out ifTable))
                    {
                        m_rxOctets = ifTable.dwInOctets;
                        m_rxUCastPackets = ifTable.dwInUcastPkts;
                        m_rxUnknownProtocol = ifTable.dwInUnknownProtos;
                        m_rxDiscards = ifTable.dwInDiscards;
                        m_rxErrors = ifTable.dwInErrors;
                        m_rxNUCastPackets = ifTable.dwInNUCastPkts;

                        m_txOctets = ifTable.dwOutOctets;
                        m_txUCastPackets = ifTable.dwOutUcastPkts;
                        m_txDiscards = ifTable.dwOutDiscards;
                        m_txErrors = ifTable.dwOutErrors;
                        m_txQueueLen = ifTable.dwOutQLen;
                        m_txNUCastPackets = ifTable.dwOutNUCastPkts;
                    }
                    else
                    {
                        Log.Error("IonNetInterface.GetIfTableForIPv4 failed with network index " + networkIndex);
                    }
                }
                else
                {
                    Log.Error("IonNetInterface invalid network index, skipping GetIfTableForIPv4 call");
                }
            }

            // Same baseline capture for the IPv6 table, applied when there are no IPv6 addresses.
            // Because it runs after the IPv4 block, its values win when both blocks execute.
            if (this.AllIPv6Addresses.Count == 0)
            {
                ifTable = new Framework.System.IFTABLE_ROW();

                if (networkIndex != 0)
                {
                    if (Framework.System.GetIfTableForIPv6(networkIndex, m_interfaceName, out ifTable))
                    {
                        m_rxOctets = ifTable.dwInOctets;
                        m_rxUCastPackets = ifTable.dwInUcastPkts;
                        m_rxUnknownProtocol = ifTable.dwInUnknownProtos;
                        m_rxDiscards = ifTable.dwInDiscards;
                        m_rxErrors = ifTable.dwInErrors;
                        m_rxNUCastPackets = ifTable.dwInNUCastPkts;

                        m_txOctets = ifTable.dwOutOctets;
                        m_txUCastPackets = ifTable.dwOutUcastPkts;
                        m_txDiscards = ifTable.dwOutDiscards;
                        m_txErrors = ifTable.dwOutErrors;
                        m_txQueueLen = ifTable.dwOutQLen;
                        m_txNUCastPackets = ifTable.dwOutNUCastPkts;
                    }
                    else
                    {
                        Log.Error("IonNetInterface.GetIfTableForIPv6 failed with network index " + networkIndex);
                    }
                }
                else
                {
                    Log.Error("IonNetInterface invalid network index, skipping GetIfTableForIPv6 call");
                }
            }

            // Enable disable
            this.Enabled = (this.DisabledIpAddress == null);

            // Logs the MAC three ways: as passed, as stored (the same text, since `MacAddress`
            // returns `m_macAddress`), and trimmed and upper-cased. This makes stray whitespace or
            // letter case visible in the log.
            Log.Info(macAddress);
            Log.Info(this.MacAddress);
            Log.Info(m_macAddress.Trim().ToUpper());
            Log.Info("interfaceName=" + interfaceName + " " +
                     "macAddress=" + macAddress + " " +
                     "InterfaceDescription=" + NetInfo.InterfaceDescription + " " +
                     "InterfaceType=" + NetInfo.InterfaceType + " " +
                     "Enabled=" + this.Enabled + " " +
                     "out IP4Addresses=" + NetInfo.DumpIP4Addresses() + " " +
                     "out IP6Addresses=" + NetInfo.DumpIP6Addresses() + " " +
                     "in local IP4Addresses=" + NetInfo.DumpLocalIP4Addresses() + " " +
                     "in local IP6Addresses=" + NetInfo.DumpLocalIP6Addresses() + " " +
                     "Root IP4Addresses=" + NetInfo.DumpRootIP4Addresses() + " " 
                    );


            // Hardware capabilities are recorded only for physical Wi-Fi NICs. An adapter whose
            // NDIS capabilities equal `Supports80211Ac` gets ["ac","n","g"]; any other gets
            // ["a","n","g"]. A single notification follows the list being built.
            if (Framework.IonNetInterface.IsPhysicalWifiNIC(interfaceName))
            {
                if (GetNDISCapabilities() == Supports80211Ac)
                {
                    m_hardwareCapabilities.Add("ac");
                }
                else
                {
                    m_hardwareCapabilities.Add("a");
                }
                m_hardwareCapabilities.Add("n");
                m_hardwareCapabilities.Add("g");
                OnPropertyChanged(IonComponentPrefix + "hardwarecapabilities");
            }

            // The GUID and description are copied from `NetInfo` after the capability check.
            // `InterfaceGuid` and `InterfaceDescription` return these stored copies, not live OS
            // values.
            m_interfaceGuid = NetInfo.InterfaceId;
            m_interfaceDescription = NetInfo.InterfaceDescription;

            // Announces ten properties once at construction so that listeners read the values
            // settled above: DHCP flags, addresses, masks, gateways, SSID and passkey.
            OnPropertyChanged(IonComponentPrefix + "dhcpv4enabled");
            OnPropertyChanged(IonComponentPrefix + "dhcpv6enabled");
            OnPropertyChanged(IonComponentPrefix + "ipaddressv4");
            OnPropertyChanged(IonComponentPrefix + "ipaddressv6");
            OnPropertyChanged(IonComponentPrefix + "subnetmaskv4");
            OnPropertyChanged(IonComponentPrefix + "subnetmaskv6");
            OnPropertyChanged(IonComponentPrefix + "gatewayv4");
            OnPropertyChanged(IonComponentPrefix + "gatewayv6");
            OnPropertyChanged(IonComponentPrefix + "ssid");
            OnPropertyChanged(IonComponentPrefix + "passkey");
        }

        /// <summary>
        /// Casts the integer straight to the enum with no range check. A level with no matching
        /// member still converts, and its `ToString` then yields the number itself, for example
        /// "7".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SignalQuality GetSignalQuality(int level)
        {
            return (SignalQuality)level;
        }

        /// <summary>
        /// Inverse of `GetSignalQuality`: returns the enum's underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSignallevel(SignalQuality quality)
        {
            return (int)quality;
        }

        /// <summary>
        /// Returns the enum member's name through `ToString`. That name is the text stored in
        /// `m_bands` and in the per-network records.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBandString(AccessPointBands bands)
        {
            return bands.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null or empty sequence. Otherwise it joins each element's
        /// `ToString` with ';', so two items give "x;y". The sequence is enumerated twice, once by
        /// `Count` and once by the join.
        /// </summary>
        public string GetAvailableSSIDsExtString(IEnumerable<AccessPointInfo> AccessPoints)
        {
            if (AccessPoints == null || AccessPoints.Count() == 0)
            {
                return string.Empty;
            }

            return string.Join(";", AccessPoints.Select(ap => ap.ToString()));
        }

        //
        // Destructors
        //
        public override void Dispose()
        {
            // Adds nothing to the base disposal.
            base.Dispose();
        }

        /// <summary>
        /// Fallback configuration: speed "Auto Sense", DHCPv4 on, DHCPv6 off, and the access-point
        /// default SSID. Signal quality is derived from the OFDM PHY-type value, bands are fixed at
        /// 2.4 GHz, and security is "None". Wireless adapters additionally get the access point
        /// off, channel 7, and a fresh extended SSID list.
        /// </summary>
        protected void OverrideDefaultValues()
        {
            m_nicSpeed = "Auto Sense";
            m_dHCPv4Enabled = true;
            m_dHCPv6Enabled = false;

            m_ssid = Ion.Common.IonAccessPoint.DefaultApSsid();
            // The numeric value of the OFDM PHY type is passed through `GetSignalQuality`, so the
            // stored text is whatever that enum cast renders.
            m_signalQuality = GetSignalQuality((int)ManagedWifi.Wlan.Dot11PhyType.OFDM).ToString();
            m_bands = GetBandString(AccessPointBands.Band2dot4GHz);
            m_security = "None";

            // The final `Use8021X = false` goes through the setter, which acts only on a change.
            // With the field still at its default false, that assignment does nothing. It only
            // deregisters and stops 802.1X if the flag was true.
            if (this.IsWireless)
            {
                m_useAccessPoint = false;
                m_accessPointChannel = 7;
                m_availableSSIDsExt = GetAvailableSSIDsExtString(Ion.Common.IonAccessPoint.GetAccessPoints());
            }

            // setup for 8021x
            Use8021X = false;
        }

        /// <summary>
        /// Always reports success and reads nothing, so the constructor's default path is not
        /// taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool Load()
        {
            return true;
        }

        /// <summary>
        /// The `ConfigChanged` read also writes its own log line. `Save` then decides from the same
        /// flag whether any work is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyAndSave()
        {
            Log.Info("Network interface configuration changed: " + ConfigChanged);
            Save();
        }

        /// <summary>
        /// Reports traffic since the last baseline (set by the constructor or by `Reset`) as the
        /// `ToString` of an `IonIPv4Statistics` object. It returns "" when the table read fails,
        /// after logging the last Win32 error code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetIPv4Statistics()
        {
            // The index is looked up from the IPv4 root address and device name, unlike the
            // constructor, which looks it up from the device name only.
            var networkIndex = IonNetworkInfo.GetNetworkIfaceIdx(IPv4RootAddress, DeviceName);

            Framework.System.IFTABLE_ROW table;
            if (Framework.System.GetIfTableForIPv4(networkIndex, InterfaceName, out table))
            {
                // Total packets is the sum of every in and out packet category, including
                // discards, errors and unknown protocols, minus the same categories from the
                // baseline. Transmit queue length is excluded because it is a level, not a count.
                var totalPackets = table.dwInUcastPkts + table.dwInNUCastPkts + table.dwInDiscards + table.dwInErrors + table.dwInUnknownProtos +
                    table.dwOutUcastPkts + table.dwOutNUCastPkts + table.dwOutDiscards + table.dwOutErrors -
                    RxUCastPackets - RxNUCastPackets - RxDiscards - RxErrors - RxUnknownProtocol -
                    TxUCastPackets - TxNUCastPackets - TxDiscards - TxErrors;

                // Combined octet delta. For example, live in 5,000 and out 3,000 with baseline
                // 1,000 and 500 gives 5,000 + 3,000 − 1,000 − 500 = 6,500.
                var totalOctets = table.dwInOctets + table.dwOutOctets - RxOctets - TxOctets;

                // Bandwidth is the octet delta divided by 1024 twice and multiplied by 8: a delta
                // of 3,145,728 octets gives 3 × 8 = 24. It covers the whole span since the
                // baseline rather than a per-second rate, and the cast to int drops fractions.
                var info = new IonIPv4Statistics
                {
                    IPv4Address = IPv4Address,
                    TxBandwidth = (int)((double)((table.dwOutOctets - TxOctets) < 0 ? uint.MaxValue - (table.dwOutOctets - TxOctets) : (table.dwOutOctets - TxOctets)) / 1024 / 1024 * 8),
                    RxBandwidth = (int)((double)((table.dwInOctets - RxOctets) < 0 ? uint.MaxValue - (table.dwInOctets - RxOctets) : (table.dwInOctets - RxOctets)) / 1024 / 1024 * 8),
                    PacketsIn = (int)(table.dwInUcastPkts + table.dwInNUCastPkts - RxUCastPackets - RxNUCastPackets),
                    PacketsOut = (int)(table.dwOutUcastPkts + table.dwOutNUCastPkts - TxUCastPackets - TxNUCastPackets),
                    PacketsTotal = totalPackets,
                    OctetsIn = (table.dwInOctets - RxOctets),
                    OctetsOut = (table.dwOutOctets - TxOctets),
                    OctetsTotal = totalOctets,
                    ErrorsIn = (uint)(table.dwInErrors - RxErrors),
                    ErrorsOut = (uint)(table.dwOutErrors - TxErrors),
                    DiscardsIn = (uint)(table.dwInDiscards - RxDiscards),
                    DiscardsOut = (uint)(table.dwOutDiscards - TxDiscards),
                    UnknownProtocol = (uint)(table.dwInUnknownProtos - RxUnknownProtocol),
                    QueueLength = (uint)table.dwOutQLen
                };
                // Formatting is left to `IonIPv4Statistics.ToString`.
                return info.ToString();
            }
            else
            {
                Log.Error("Failed to retrieve interface stats for nic '" +
                    InterfaceName + "' index '" + networkIndex + "' code=" + Marshal.GetLastWin32Error());
            }
            return "";
        }

        /// <summary>
        /// Does OS work only when a setter has marked the configuration dirty. The "Finished
        /// saving" line is logged either way.
        /// </summary>
        protected void Save()
        {
            // see whether the configuration changed since the last save
            if (_configChanged)
            {
                // sync in memory with running OS
                DateTime startTime = DateTime.UtcNow;
                // The sync consists of `Reset`, which updates up-time and down-time totals and
                // recaptures the counter baseline. Its duration is measured and logged in
                // milliseconds.
                Reset();
                TimeSpan span = DateTime.UtcNow.Subtract(startTime);
                Log.Info("Network interface '" + DeviceName + "' OS sync took " + span.TotalMilliseconds + " ms");

                //now do after save only.
                _configChanged = false;
            }

            Log.Info("Finished saving interface " + this.DeviceName);
        }

        /// <summary>
        /// Writes every configuration property to the log under a header. Most reads return stored
        /// fields, but `DHCPServerEnabled` passes through `Status8021X`, which may query the 802.1X
        /// monitor.
        /// </summary>
        protected void DumpConfiguration(string header)
        {
            Log.Info("NetInterface." + DeviceName + " Dump " + header);
            Log.Info("-- InterfaceName " + InterfaceName);
            Log.Info("-- Enabled " + Enabled);
            Log.Info("-- DHCPv4Enabled " + DHCPv4Enabled);
            Log.Info("-- DHCPv6Enabled " + DHCPv6Enabled);
            Log.Info("-- IPv4Address " + IPv4Address);
            Log.Info("-- IPv6Address " + IPv6Address);
            Log.Info("-- IPv4SubnetMask " + IPv4SubnetMask);
            Log.Info("-- IPv6SubnetMask " + IPv6SubnetMask);
            Log.Info("-- IPv4Gateway " + IPv4Gateway);
            Log.Info("-- IPv6Gateway " + IPv6Gateway);
            Log.Info("-- AutomaticDns " + AutomaticDns);
            Log.Info("-- IPv4PrimaryDNS " + IPv4PrimaryDNS);
            Log.Info("-- IPv6PrimaryDNS " + IPv6PrimaryDNS);
            Log.Info("-- IPv4SecondaryDNS " + IPv4SecondaryDNS);
            Log.Info("-- IPv6SecondaryDNS " + IPv6SecondaryDNS);
            Log.Info("-- IPv4AutomaticPrimaryDNS " + IPv4AutomaticPrimaryDNS);
            Log.Info("-- IPv6AutomaticPrimaryDNS " + IPv6AutomaticPrimaryDNS);
            Log.Info("-- IPv4AutomaticSecondaryDNS " + IPv4AutomaticSecondaryDNS);
            Log.Info("-- IPv6AutomaticSecondaryDNS " + IPv6AutomaticSecondaryDNS);
            Log.Info("-- AutomaticDefaultDomain " + AutomaticDefaultDomain);
            Log.Info("-- DefaultDomainName " + DefaultDomainName);
            Log.Info("-- AutomaticDefaultDomainName " + AutomaticDefaultDomainName);
            Log.Info("-- NicSpeed " + NicSpeed);
            Log.Info("-- SSID " + SSID);
            // The passkey is never logged. A non-empty value is shown as eight asterisks and an
            // empty or null one as nothing.
            Log.Info("-- PassKey " + (string.IsNullOrEmpty(PassKey) ? "" : "********"));
            Log.Info("-- Authentication " + Authentication);
            Log.Info("-- Username " + Username);
            Log.Info("-- AccessPoint " + AccessPoint);
            Log.Info("-- AccessPointChannel " + AccessPointChannel);
            Log.Info("-- SignalQuality " + SignalQuality);
            Log.Info("-- Bands " + Bands);
            Log.Info("-- Security " + Security);
            Log.Info("-- DHCPServerEnabled " + DHCPServerEnabled);
            Log.Info("-- Use8021X " + Use8021X);
            Log.Info("-- EapMethod " + EapMethod);
        }


        //
        // Properties
        //
        [Property(ComponentAttributeName = "#.name", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string InterfaceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_interfaceName;
            }
        }

        [Property(ComponentAttributeName = "#.type", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public NetworkInterfaceType InterfaceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_interfaceType;
            }
        }

        /// <summary>
        /// Device name as supplied by the `IonNetworkInfo` at construction.
        /// </summary>
        public string DeviceName => m_devicename;

        [Property(ComponentAttributeName = "#.macaddress", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string MacAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_macAddress;
            }
        }

        public bool Public
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_isPublic;
            }
        }

        public bool IccEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // ICC is reported only when the adapter was created with the ICC flag and is
                // currently enabled, that is, when `DisabledIpAddress` is null.
                return m_isIcc && this.Enabled;
            }
        }

        public int DisconnectCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_disconnectCount;
            }
        }

        public int LastConnStatusChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_lastConnStatusChange;
            }
        }

        //
        // DHCP properties
        //
        [Property(ComponentAttributeName = "#.dhcpv4enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public bool DHCPv4Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_dHCPv4Enabled;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setter pattern shared by every configuration property below: an unchanged value
                // is ignored, and a change stores the value, marks the configuration dirty and
                // raises the matching prefixed notification. Assigning the same value twice
                // therefore neither dirties the configuration nor notifies.
                if (m_dHCPv4Enabled != value)
                {
                    m_dHCPv4Enabled = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "dhcpv4enabled");
                }
            }
        }

        [Property(ComponentAttributeName = "#.dhcpv6enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public bool DHCPv6Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_dHCPv6Enabled;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_dHCPv6Enabled != value)
                {
                    m_dHCPv6Enabled = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "dhcpv6enabled");
                }
            }
        }

        [Property(ComponentAttributeName = "#.ipaddressv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 15)]
        public string IPv4Address
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4Address;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Logs every assignment at warning level, including ones that leave the value
                // unchanged.
                Log.Warn("IP Address '" + value + "'");
                if (m_iPv4Address != value)
                {
                    m_iPv4Address = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "ipaddressv4");
                }
            }
        }

        /// <summary>
        /// `MaxSize` 39 fits a full IPv6 address: eight groups of four hex digits plus seven
        /// colons, 32 + 7 = 39.
        /// </summary>
        [Property(ComponentAttributeName = "#.ipaddressv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 39)]
        public string IPv6Address
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6Address;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv6Address != value)
                {
                    m_iPv6Address = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "ipaddressv6");
                }
            }
        }

        [Property(ComponentAttributeName = "#.subnetmaskv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MinSize = 9, MaxSize = 15)]
        public string IPv4SubnetMask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4SubnetMask;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv4SubnetMask != value)
                {
                    m_iPv4SubnetMask = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "subnetmaskv4");
                }
            }
        }

        [Property(ComponentAttributeName = "#.subnetmaskv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MinSize = 3, MaxSize = 39)]
        public string IPv6SubnetMask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6SubnetMask;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv6SubnetMask != value)
                {
                    m_iPv6SubnetMask = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "subnetmaskv6");
                }
            }
        }

        [Property(ComponentAttributeName = "#.gatewayv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 15)]
        public string IPv4Gateway
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4Gateway;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv4Gateway != value)
                {
                    m_iPv4Gateway = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "gatewayv4");
                }
            }
        }

        [Property(ComponentAttributeName = "#.gatewayv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 39)]
        public string IPv6Gateway
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6Gateway;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv6Gateway != value)
                {
                    m_iPv6Gateway = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "gatewayv6");
                }
            }
        }

        /// <summary>
        /// Chooses between the manual DNS fields and the read-only automatic ones. It is stored and
        /// notified like the other settings.
        /// </summary>
        [Property(ComponentAttributeName = "#.automaticdns", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public bool AutomaticDns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_automaticDns;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_automaticDns != value)
                {
                    m_automaticDns = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "automaticdns");
                }
            }
        }

        [Property(ComponentAttributeName = "#.primarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 15)]
        public string IPv4PrimaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4PrimaryDNS;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv4PrimaryDNS != value)
                {
                    m_iPv4PrimaryDNS = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "primarydnsv4");
                }
            }
        }

        [Property(ComponentAttributeName = "#.primarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 39)]
        public string IPv6PrimaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6PrimaryDNS;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv6PrimaryDNS != value)
                {
                    m_iPv6PrimaryDNS = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "primarydnsv6");
                }
            }
        }

        [Property(ComponentAttributeName = "#.secondarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 15)]
        public string IPv4SecondaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4SecondaryDNS;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv4SecondaryDNS != value)
                {
                    m_iPv4SecondaryDNS = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "secondarydnsv4");
                }
            }
        }

        [Property(ComponentAttributeName = "#.secondarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 39)]
        public string IPv6SecondaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6SecondaryDNS;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_iPv6SecondaryDNS != value)
                {
                    m_iPv6SecondaryDNS = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "secondarydnsv6");
                }
            }
        }

        /// <summary>
        /// The automatic DNS values are read-only: they have no setter and never mark the
        /// configuration dirty.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoprimarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string IPv4AutomaticPrimaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4AutomaticPrimaryDNS;
            }
        }

        [Property(ComponentAttributeName = "#.autoprimarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string IPv6AutomaticPrimaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6AutomaticPrimaryDNS;
            }
        }

        [Property(ComponentAttributeName = "#.autosecondarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string IPv4AutomaticSecondaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv4AutomaticSecondaryDNS;
            }
        }

        [Property(ComponentAttributeName = "#.autosecondarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string IPv6AutomaticSecondaryDNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iPv6AutomaticSecondaryDNS;
            }
        }

        [Property(ComponentAttributeName = "#.automaticdefaultdomain", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public bool AutomaticDefaultDomain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_automaticDefaultDomain;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_automaticDefaultDomain != value)
                {
                    m_automaticDefaultDomain = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "automaticdefaultdomain");
                }
            }
        }

        /// <summary>
        /// `MaxSize` 255 bounds the domain-name text.
        /// </summary>
        [Property(ComponentAttributeName = "#.defaultdomainname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 255)]
        public string DefaultDomainName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_defaultDomainName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_defaultDomainName != value)
                {
                    m_defaultDomainName = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "defaultdomainname");
                }
            }
        }

        [Property(ComponentAttributeName = "#.automaticdefaultdomainname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string AutomaticDefaultDomainName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_automaticDefaultDomainName;
            }
        }

        /// <summary>
        /// Both `PossibleValues` and `IsAttributeActiveProperty` refer to members of this class by
        /// name: `NicSpeedPossibleValues` and `NicSpeedAvailable`.
        /// </summary>
        [Property(ComponentAttributeName = "#.nicspeed", PossibleValues = "NicSpeedPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "NicSpeedAvailable", MaxSize = 32)]
        public string NicSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_nicSpeed;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_nicSpeed != value)
                {
                    m_nicSpeed = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "nicspeed");
                }
            }
        }

        public string NicSpeedPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Joins `NicSpeedOptions` with ';' and trims trailing semicolons, so options "A"
                // and "B" give "A;B". No options give an empty string.
                string retval = string.Empty;

                foreach (String speed in NicSpeedOptions)
                {
                    retval = retval + speed + ";";
                }
                return retval.TrimEnd(new char[] { ';' });
            }
        }

        /// <summary>
        /// Always true, so the speed attribute is exposed for every adapter, wired or wireless.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NicSpeedAvailable()
        {
            return true;
        }

        [Property(ComponentAttributeName = "#.currentnicspeed", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public uint CurrentNicSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // ICC adapters report `uint.MaxValue` without querying the OS. Others look up the
                // NIC by interface name and report 0 when it is not found.
                if (!m_isIcc)
                {
                    NetworkInterface nicInterface = FindNicByName(InterfaceName);
                    if (nicInterface != null)
                    {
                        // `NetworkInterface.Speed` is in bits per second and is narrowed to `uint`
                        // here.
                        return (uint)nicInterface.Speed;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return uint.MaxValue;
                }
            }
        }

        //
        // Wireless properties
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExportWireless()
        {
            // Gates the `SSID`, `AvailableSSIDs` and `Authentication` attributes, which appear
            // only on wireless adapters.
            return IsWireless;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExportCredentials()
        {
            // Gates the `PassKey` and `Username` attributes, again on wireless adapters only.
            return IsWireless;
        }

        /// <summary>
        /// `MaxSize` 32 matches the 32-octet SSID limit of 802.11.
        /// </summary>
        [Property(ComponentAttributeName = "#.ssid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportWireless", MaxSize = 32)]
        public string SSID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ssid;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_ssid != value)
                {
                    m_ssid = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "ssid");
                }
            }
        }

        /// <summary>
        /// Read-only list refreshed by `UpdateAvailableSSIDs`.
        /// </summary>
        [Property(ComponentAttributeName = "#.availablessids", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportWireless")]
        public string AvailableSSIDs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_availableSSIDs;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SSIDsExtAvailable()
        {
            // Gates the extended list and the signal-quality, bands and security attributes, all
            // on wireless adapters only.
            return IsWireless;
        }

        /// <summary>
        /// Marked `IsPublic = false` and read-only. It holds the per-network records joined with
        /// ';'.
        /// </summary>
        [Property(ComponentAttributeName = "#.availablessidsext", IsPublic = false, ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "SSIDsExtAvailable")]
        public string AvailableSSIDsExt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_availableSSIDsExt;
            }
        }

        /// <summary>
        /// Read-only. Set only by `OverrideDefaultValues`, so it reflects the default rather than a
        /// measurement.
        /// </summary>
        [Property(ComponentAttributeName = "#.signalquality", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "SSIDsExtAvailable")]
        public string SignalQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_signalQuality;
            }
        }

        [Property(ComponentAttributeName = "#.bands", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "SSIDsExtAvailable")]
        public string Bands
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_bands;
            }
        }

        [Property(ComponentAttributeName = "#.security", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "SSIDsExtAvailable")]
        public string Security
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_security;
            }
        }

        /// <summary>
        /// `IsPassword` marks the value as a secret. `DumpConfiguration` masks it in the log for
        /// the same reason.
        /// </summary>
        [Property(ComponentAttributeName = "#.passkey", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportCredentials", MaxSize = 32, IsPassword = true)]
        public string PassKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_passKey;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_passKey != value)
                {
                    m_passKey = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "passkey");
                }
            }
        }

        [Property(ComponentAttributeName = "#.authentication", PossibleValues = "AuthenticationPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportWireless")]
        public string Authentication
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_authentication;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // After the new value is stored, `GetSecurity` and `GetBands` run before the
                // authentication notification, so listeners are notified only after those two
                // calls have completed.
                if (m_authentication != value)
                {
                    m_authentication = value;
                    _configChanged = true;
                    GetSecurity();
                    GetBands();
                    OnPropertyChanged(IonComponentPrefix + "authentication");
                }
            }
        }

        public string AuthenticationPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Joins the keys of the access-point link-advertisement profiles with ';',
                // trimming the trailing separator. Keys "K1" and "K2" give "K1;K2".
                string retval = string.Empty;

                var advertisements = Ion.Common.IonAccessPoint.LinkAdvertisementProfiles;

                foreach (var advertisement in advertisements)
                {
                    retval = retval + advertisement.Key + ";";
                }
                return retval.TrimEnd(new char[] { ';' });
            }
        }

        [Property(ComponentAttributeName = "#.username", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportCredentials", MaxSize = 32)]
        public string Username
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_username;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_username != value)
                {
                    m_username = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "username");
                }
            }
        }

        /// <summary>
        /// Gates the access-point and channel attributes on wireless adapters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExportAccessPoint()
        {
            return IsWireless;
        }

        [Property(ComponentAttributeName = "#.accesspoint", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportAccessPoint")]
        public bool AccessPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only when the access point is requested, the adapter is wireless and
                // `m_apDisabled` is false. Setting it on a wired adapter changes the field but
                // still reads back false.
                return m_useAccessPoint && (IsWireless && !m_apDisabled);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_useAccessPoint != value)
                {
                    m_useAccessPoint = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "accesspoint");

                    // Turning the access point off also turns the DHCP server off through its
                    // setter, which dirties and notifies again. The check reads the public getter,
                    // so while 802.1X is "Authenticated" it sees false and leaves
                    // `m_dhcpServerEnabled` unchanged.
                    if (!m_useAccessPoint && DHCPServerEnabled)
                    {
                        DHCPServerEnabled = false; // Disable DHCP Server
                    }
                }
            }
        }

        /// <summary>
        /// `MinValue` and `MaxValue` bound the channel to 1–11 in the attribute. The setter itself
        /// stores any integer.
        /// </summary>
        [Property(ComponentAttributeName = "#.accesspointchannel", MinValue = 1, MaxValue = 11, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, IsAttributeActiveProperty = "ExportAccessPoint")]
        public int AccessPointChannel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_accessPointChannel;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_accessPointChannel != value)
                {
                    m_accessPointChannel = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "accesspointchannel");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDHCPServerActive()
        {
            // True only for `ActiveStatus` (2), which the constructor sets for wireless adapters.
            // This method gates the `#.dhcpserverenabled` attribute.
            return (m_isDHCPServerActive == 2);
        }

        //
        // Wireless properties
        //
        [Property(ComponentAttributeName = "#.dhcpserverenabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsAttributeActiveProperty = "IsDHCPServerActive", IsExportable = false)]
        public bool DHCPServerEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads `Status8021X`, so the result also depends on the radio state and the
                // 802.1X monitor whenever 802.1X is in use.
                return m_dhcpServerEnabled && Status8021X != "Authenticated";
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_dhcpServerEnabled != value)
                {
                    m_dhcpServerEnabled = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "dhcpserverenabled");
                }
            }
        }

        //
        // 8021x properties
        //
        [Property(ComponentAttributeName = "#.use8021x", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsAttributeActiveProperty = "Use8021XActive", IsExportable = false)]
        public bool Use8021X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_use8021X;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Acts only on a change. Enabling subscribes `OnStatusChange` to status-change
                // events and registers the device with the monitor. Disabling deregisters the
                // device, unsubscribes the handler, sets the status to "Stopped" and rewrites the
                // wireless profile without 802.1X.
                if (m_use8021X != value)
                {
                    m_use8021X = value;
                    _configChanged = true;
                    OnPropertyChanged(IonComponentPrefix + "use8021x");

                    // This reads the property, so it sees the value just stored.
                    if (Use8021X)
                    {
                        // Start the 802.1x authenticator
                        RegisterEvent(Ion802_1xMonitor.K8021xStatusChanged, OnStatusChange);
                        Ion802_1xMonitor.Instance.RegisterDevice(DeviceName);
                    }
                    else
                    {
                        Ion802_1xMonitor.Instance.DeregisterDevice(DeviceName);

                        Ion802_1xMonitor.Instance.UnRegisterEvent(Ion802_1xMonitor.K8021xStatusChanged, OnStatusChange);
                        m_8021xStatus = "Stopped";
                        
                        // The framework call returns an integer, and a result of 1 is logged as a
                        // failure to remove 802.1X from the wireless profile. Other results pass
                        // silently.
                        var success = Framework.IonNetInterface.Use8021X(DeviceName, false);
                        if (success == 1)
                        {
                            Log.Warn("Could not update wireless profile to remove 802.1x");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the 802.1X attribute is active. It needs 802.1X turned on, FIPS mode not
        /// enabled in the LSA registry policy, and an adapter that reports an EAP-capable method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Use8021XActive()
        {
            if (!Use8021X)
            {
                return false;
            }

            var phyXmlStr = string.Empty;
            ulong err = 0;

            // Lets check for FIPS Status, if enabled no 802.1x available
            string settingPath = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Lsa\FIPSAlgorithmPolicy";
            string regValueName = "Enabled";
            // `Registry.GetValue` returns the supplied default "NOT SET" when the value is absent,
            // which is taken to mean FIPS is not enabled.
            String fips = Convert.ToString(Registry.GetValue(settingPath, regValueName, "NOT SET"));
            if (fips == "NOT SET")
            {
                Log.Info("No FIPS Mode Enabled...");
            }
            else
            {
                // Any other value is parsed as an integer, and only 1 blocks 802.1X. A non-numeric
                // value makes `Int32.Parse` throw `FormatException` out of this method.
                Log.Info("wrong value...");
                //32 bit integer 1 = FIPS enabled, anything else FIPS Disabled
                if (Int32.Parse(fips) == 1)
                {
                    Log.Warn("FIPS Enabled, 802.1x not supported...");
                    return false;
                }
                else
                {
                    Log.Info("FIPS Disabled Mode...");
                }
            }

            // We support 802.1X EAP Peap only for now, check to see if supported
            if (Framework.IonNetInterface.Use8021XMethodsSupported(DeviceName, out phyXmlStr, out err))
            {
                // `XmlResolver` is set to null so the method-list XML is parsed without resolving
                // external entities or DTDs.
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(phyXmlStr);

                for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                {
                    Log.Info(doc.DocumentElement.ChildNodes[i].InnerText);
                    // Returns true at the first child whose inner text contains "EAP", for example
                    // "EAP-PEAP". The match is case-sensitive, so "eap" alone would not count. No
                    // matching child falls through to false.
                    if (doc.DocumentElement.ChildNodes[i].InnerText.Contains("EAP"))
                    {
                        Log.Info("8021x is available on adapter\n");
                        return true;
                    }
                }
            }
            else
            {
                Log.Info("Error getting 8021x methods...");
                return false;
            }

            return false;
        }

        [Property(ComponentAttributeName = "#.eapmethod", ReadAccess = 4, WriteAccess = 4, PossibleValues = "eap-peap", HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string EapMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always reports "eap-peap", the only value listed in `PossibleValues`.
                return ("eap-peap");
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is never stored. Anything other than "eap-peap" only produces a
                // warning.
                if (value != "eap-peap")
                {
                    Log.Warn("802.1x Configuration only supports EAP-Peap for now.");
                }
            }
        }

        [Property(ComponentAttributeName = "#.status8021x", ReadAccess = 4, WriteAccess = 1000, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public string Status8021X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns "Disabled" without touching `m_8021xStatus` when 802.1X is off.
                if (!Use8021X)
                {
                    return "Disabled";
                }
                // Radio off gives "Off". Radio on maps the monitor status: SUCCESS gives
                // "Authenticated", FAILURE gives "Fail", and RESTART or anything else gives
                // "Starting...". Any other radio state also gives "Starting...".
                switch (m_WlanRadioState)
                {
                    case Wlan.WlanPhyRadioState.OFF:
                        m_8021xStatus = "Off";
                        break;

                    case Wlan.WlanPhyRadioState.ON:
                        switch (Ion802_1xMonitor.Instance.GetStatus(DeviceName))
                        {
                            case Ion802_1xMonitor.Status.SUCCESS:
                                m_8021xStatus = "Authenticated";
                                break;

                            case Ion802_1xMonitor.Status.FAILURE:
                                m_8021xStatus = "Fail";
                                break;

                            case Ion802_1xMonitor.Status.RESTART:
                                m_8021xStatus = "Starting...";
                                break;

                            default:
                                m_8021xStatus = "Starting...";
                                break;
                        }
                        break;

                    default:
                        m_8021xStatus = "Starting...";
                        break;
                }
                // The computed text is cached in `m_8021xStatus` as well as returned.
                return m_8021xStatus;
            }
        }

        //
        // Configuration Flags
        //
        public bool IsNewConfig
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Log.Info("NetInterface." + DeviceName + "is new=" + (m_id == -1));
                // An id of −1 marks an interface configuration that has not been stored yet. Each
                // read also logs the result.
                return (m_id == -1);
            }
        }

        public bool ConfigChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Logs on every read, so frequent polling adds a log line each time.
                Log.Info("NetInterface." + DeviceName + "has changed=" + _configChanged);
                return _configChanged;
            }
        }

        public string InterfaceGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_interfaceGuid;
            }
        }

        public string InterfaceDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_interfaceDescription;
            }
        }

        //
        // Read-Only properties
        //
        [Property(ComponentAttributeName = "#.connected", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsCodeDefined = true, IsExportable = false)]
        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Queries the OS status by device name on each read. Only `OperationalStatus.Up`
                // counts as connected.
                return Media.Framework.NetSupport.InterfaceStatus(DeviceName) == OperationalStatus.Up;
            }
        }

        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsCodeDefined = true, IsExportable = false)]
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Enabled means no disabled IP address is recorded. The constructor derives the
                // same expression.
                return (DisabledIpAddress == null);
            }
        }

        public bool IsWireless
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The only wireless test in this class. It depends on the type captured at
                // construction.
                return m_interfaceType == NetworkInterfaceType.Wireless80211;
            }
        }

        //
        // NIC status: enable / disable / restart
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EnableNic()
        {
            // Both `EnableNic` and `DisableNic` delegate to `Toggle` and return its result.
            return Toggle(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DisableNic()
        {
            return Toggle(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RestartNic()
        {
            // Disables, waits 500 ms and re-enables. If disabling fails, no enable is attempted
            // and false is returned.
            if (Toggle(false))
            {
                Thread.Sleep(500);
                return Toggle(true);
            }
            return false;
        }

        //
        // Data refreshing
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshIccInformation()
        {
            // Runs only for ICC-enabled adapters. `Reset` comes first so the counter baseline and
            // up-time figures are refreshed before the addresses.
            if (this.IsIccEnabled)
            {
                Reset();
                var ipAdd = NetSupport.GetInterfaceIPv4(this.CurrentMacAddress);
                // Addresses are looked up by the current MAC. A blank result leaves the existing
                // address unchanged rather than clearing it.
                if (!string.IsNullOrWhiteSpace(ipAdd))
                {
                    // Both the local and the reported address are written directly, bypassing the
                    // setters, so neither `_configChanged` nor a notification is triggered.
                    m_iPv4AddressLocal = ipAdd;
                    m_iPv4Address = ipAdd;
                }

                ipAdd = NetSupport.GetInterfaceIPv6(this.CurrentMacAddress);
                if (!string.IsNullOrWhiteSpace(ipAdd))
                {
                    m_iPv6AddressLocal = ipAdd;
                    m_iPv6Address = ipAdd;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateAvailableSSIDs(int timeout)
        {
            // Wired adapters skip scanning entirely and return `IsIccEnabled`. Wireless adapters
            // return true only if the access-point SSID was seen on every WLAN interface
            // processed.
            if (IsWireless)
            {
                bool retval = true;
                if (InterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    // Walks every WLAN interface the client reports, not just this adapter. With
                    // several interfaces, the SSID fields end up holding the last interface's
                    // results.
                    Wlan wlanClient = new Wlan();
                    Wlan.WlanInterface[] interfaces = wlanClient.Interfaces;

                    foreach (Wlan.WlanInterface wlanIface in interfaces)
                    {
                        var info = wlanIface.InterfaceInfo;

                        bool block = false;
                        while (!block)
                        {
                            try
                            {
                                // A scan request that throws `Win32Exception` is retried every 200
                                // ms with no retry limit.
                                wlanIface.Scan(Wlan.Dot11BssType.Both);
                                block = true;
                            }
                            catch (Win32Exception)
                            {
                                Thread.Sleep(200);
                            }
                        }

                        block = false;
                        while (!block)
                        {
                            // Polls every 50 ms until the interface no longer reports `Scanning`.
                            // There is no upper time limit.
                            if (info.State != Wlan.WlanInterfaceState.Scanning)
                            {
                                block = true;
                            }
                            else
                            {
                                Log.Info("Waiting for scanning to complete");
                                Thread.Sleep(50);
                            }
                        }

                        bool found = false;
                        // Retry count is `timeout` divided by 500, but each attempt sleeps 200 ms.
                        // A timeout of 5000 gives 10 attempts and about 2 s of sleeping. A timeout
                        // under 500 gives no attempts, so the access point counts as not found.
                        int retryCount = timeout / 500;
                        while (!found && retryCount-- > 0)
                        {
                            Wlan.WlanAvailableNetwork[] networks = wlanIface.GetAvailableNetworkList(0);

                            foreach (Wlan.WlanAvailableNetwork network in networks)
                            {
                                // An SSID matches when its bytes equal the access-point SSID
                                // encoded as ASCII or as big-endian UTF-16.
                                if (network.dot11Ssid.SSID.SequenceEqual(ManagedWifi.Framework.Utilities.findIfNullThenEmpty(Encoding.ASCII.GetBytes(Ion.Common.IonAccessPoint.ApSSID))) ||
                                    network.dot11Ssid.SSID.SequenceEqual(ManagedWifi.Framework.Utilities.findIfNullThenEmpty(Encoding.BigEndianUnicode.GetBytes(Ion.Common.IonAccessPoint.ApSSID))))
                                {
                                    Log.Info("Found Access Point in availble networks");
                                    found = true;
                                }
                            }
                            Thread.Sleep(200);
                        }

                        // Each SSID is decoded as UTF-16 little-endian when any byte is zero,
                        // otherwise as ASCII, then trimmed. Bytes 41 42 give "AB", and 41 00 42 00
                        // also give "AB".
                        m_availableSSIDs = string.Join(";",
                            wlanIface.GetAvailableNetworkList(0).Select(ntw => string.Format(
                                "{0}",
                                ((!ntw.dot11Ssid.SSID.All(ch => ch != 0)) ? Encoding.Unicode.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length) : Encoding.ASCII.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length))
                                ).Trim()).ToArray());

                        // Same decoding, used only for the log line below. Every
                        // `GetAvailableNetworkList` call is a fresh query, so these lists can
                        // differ from each other.
                        IEnumerable<string> ssids = wlanIface.GetAvailableNetworkList(0).Select(ntw => string.Format("{0}", (!ntw.dot11Ssid.SSID.All(ch => ch != 0) ? Encoding.Unicode.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length) : Encoding.ASCII.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length)).Trim()));

                        // Each network becomes an `AccessPointInfo` with its decoded SSID, signal
                        // quality, and band name from the highest numeric PHY type. Security is
                        // the joined per-cipher security values when enabled, otherwise "None".
                        m_availableSSIDsExt = string.Join(";",
                            wlanIface.GetAvailableNetworkList(0).Select(ntw => string.Format(
                                "{0}",
                                new AccessPointInfo
                                {
                                    SSID = ((!ntw.dot11Ssid.SSID.All(ch => ch != 0)) ? Encoding.Unicode.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length) : Encoding.ASCII.GetString(ntw.dot11Ssid.SSID, 0, (int)ntw.dot11Ssid.SSID.Length)).Trim(),
                                    SignalQuality = GetSignalQuality((int)ntw.wlanSignalQuality).ToString().Trim(),
                                    Bands = GetBandString((Framework.AccessPointBands)ntw.dot11PhyTypes.Max(x => (int)x)).Trim(),
                                    Security = ntw.securityEnabled ? GetAvailableSSIDsExtString(ntw.dot11DefaultCipherAlgorithms.Select(ca => ToAccessPointSecurity(ntw.dot11DefaultAuthAlgorithm, ca))) : "None"
                                }
                                ).Trim()).ToArray());
                        Log.Info(string.Join(Environment.NewLine, ssids));
                        OnPropertyChanged(IonComponentPrefix + "availablessids");
                        OnPropertyChanged(IonComponentPrefix + "availablessidsext");

                        // A single interface without the access point makes the whole call return
                        // false, though later interfaces are still processed.
                        if (!found)
                        {
                            Log.Info("Failed to find Access Point in available networks");
                            retval = false;
                        }

                        // Detaches the state-change handler from this WLAN interface before moving
                        // to the next one.
                        wlanIface.InterfaceStateChanged -= new EventHandler<Wlan.WlanConnectionNotificationEventDataEx>(wlanInterface_InterfaceStateChanged);
                    }
                }

                return retval;
            }

            return IsIccEnabled;
        }

        //
        // Statistics properties
        //
        public virtual void Reset()
        {
            // Calculate up time
            if (IsEnabled)
            {
                // On an enabled adapter this counts an event, stamps the online time and adds the
                // gap since the last offline time to total down time.
                EventCount++;
                LastOnlineTime = DateTime.UtcNow;
                TimeSpan span = LastOnlineTime.Subtract(LastOfflineTime);
                TotalDownTime = TotalDownTime + span;
                // The down-time ratio is a double division. When `TotalUptime` is zero it yields
                // infinity or NaN instead of throwing.
                TotalDowntimePct = TotalDownTime.TotalMilliseconds / TotalUptime.TotalMilliseconds;
            }
            if (!IsEnabled)
            {
                // On a disabled adapter this stamps the offline time, adds the gap since the last
                // online time to total up time, and resets both poll times to now.
                LastOfflineTime = DateTime.UtcNow;
                TimeSpan span = LastOfflineTime.Subtract(LastOnlineTime);
                TotalUptime = TotalUptime + span;
                FirstPollTime = DateTime.UtcNow;
                LastPollTime = FirstPollTime;
            }

            // The IPv4 table is read first, and the IPv6 table only when the IPv4 read fails,
            // because the `||` short-circuits.
            var networkIndex = IonNetworkInfo.GetNetworkIfaceIdx(IPv4RootAddress, DeviceName);

            var startTime = DateTime.UtcNow;
            Framework.System.IFTABLE_ROW table;
            if (Framework.System.GetIfTableForIPv4(networkIndex, InterfaceName, out table) ||
                Framework.System.GetIfTableForIPv6(networkIndex, InterfaceName, out table))
            {
                // The baseline fields are written directly, bypassing the setters, so no counter
                // notifications are raised. After this, `GetIPv4Statistics` starts its deltas from
                // zero.
                m_rxOctets = table.dwInOctets;
                m_rxUCastPackets = table.dwInUcastPkts;
                m_rxUnknownProtocol = table.dwInUnknownProtos;
                m_rxDiscards = table.dwInDiscards;
                m_rxErrors = table.dwInErrors;
                m_rxNUCastPackets = table.dwInNUCastPkts;

                m_txOctets = table.dwOutOctets;
                m_txUCastPackets = table.dwOutUcastPkts;
                m_txDiscards = table.dwOutDiscards;
                m_txErrors = table.dwOutErrors;
                m_txQueueLen = table.dwOutQLen;
                m_txNUCastPackets = table.dwOutNUCastPkts;
            }
            else
            {
                Log.Error("Failed to retrieve interface stats for nic '" +
                          InterfaceName + "' index '" + networkIndex + "' code=" + Marshal.GetLastWin32Error());
            }
            var duration = DateTime.UtcNow.Subtract(startTime);
            // Only reads slower than 2 s are logged.
            if (duration.TotalSeconds > 2)
            {
                Log.Info("NetInterface." + this.DeviceName + ".Reset() took " + duration.TotalSeconds + " seconds");
            }
        }

        /// <summary>
        /// The counter properties expose the baseline. Their protected setters notify on change but
        /// never mark the configuration dirty, because counters are not settings.
        /// </summary>
        [Property(ComponentAttributeName = "#.rxoctets")]
        public ulong RxOctets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxOctets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxOctets != value)
                {
                    m_rxOctets = value;
                    OnPropertyChanged(IonComponentPrefix + "rxoctets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.rxucastpackets")]
        public ulong RxUCastPackets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxUCastPackets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxUCastPackets != value)
                {
                    m_rxUCastPackets = value;
                    OnPropertyChanged(IonComponentPrefix + "rxucastpackets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.rxnucastpackets")]
        public ulong RxNUCastPackets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxNUCastPackets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxNUCastPackets != value)
                {
                    m_rxNUCastPackets = value;
                    OnPropertyChanged(IonComponentPrefix + "rxnucastpackets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.rxdiscards")]
        public ulong RxDiscards
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxDiscards;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxDiscards != value)
                {
                    m_rxDiscards = value;
                    OnPropertyChanged(IonComponentPrefix + "rxdiscards");
                }
            }
        }

        [Property(ComponentAttributeName = "#.rxerrors")]
        public ulong RxErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxErrors;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxErrors != value)
                {
                    m_rxErrors = value;
                    OnPropertyChanged(IonComponentPrefix + "rxerrors");
                }
            }
        }

        [Property(ComponentAttributeName = "#.rxunknownprotocol")]
        public ulong RxUnknownProtocol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_rxUnknownProtocol;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_rxUnknownProtocol != value)
                {
                    m_rxUnknownProtocol = value;
                    OnPropertyChanged(IonComponentPrefix + "rxunknownprotocol");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txoctets")]
        public ulong TxOctets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txOctets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txOctets != value)
                {
                    m_txOctets = value;
                    OnPropertyChanged(IonComponentPrefix + "txoctets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txucastpackets")]
        public ulong TxUCastPackets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txUCastPackets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txUCastPackets != value)
                {
                    m_txUCastPackets = value;
                    OnPropertyChanged(IonComponentPrefix + "txucastpackets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txnucastpackets")]
        public ulong TxNUCastPackets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txNUCastPackets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txNUCastPackets != value)
                {
                    m_txNUCastPackets = value;
                    OnPropertyChanged(IonComponentPrefix + "txnucastpackets");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txdiscards")]
        public ulong TxDiscards
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txDiscards;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txDiscards != value)
                {
                    m_txDiscards = value;
                    OnPropertyChanged(IonComponentPrefix + "txdiscards");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txerrors")]
        public ulong TxErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txErrors;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txErrors != value)
                {
                    m_txErrors = value;
                    OnPropertyChanged(IonComponentPrefix + "txerrors");
                }
            }
        }

        [Property(ComponentAttributeName = "#.txqueuelen")]
        public ulong TxQueueLen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_txQueueLen;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (m_txQueueLen != value)
                {
                    m_txQueueLen = value;
                    OnPropertyChanged(IonComponentPrefix + "txqueuelen");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NtpServerModeChanged()
        {
        }

        /// <summary>
        /// calls Delayed loading of Net interface data.  Note:  for Icc enabled external devices
        /// it is normal for parts of the network config to be empty for long periods (several minutes).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StartNetWatcher()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StopNetWatcher()
        {
        }

        /// <summary>
        /// One scanned network, with all values as text. `UpdateAvailableSSIDs` builds one per
        /// network and formats it with `{0}`.
        /// </summary>
        public class AccessPointInfo
        {
            public string SSID;
            public string SignalQuality;
            public string Bands;
            public string Security;
        }

        public class LinkAddress
        {
        }

        public class LinkProperties
        {
        }
    }
}
