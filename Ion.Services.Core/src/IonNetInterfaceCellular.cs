/*
 * Defines the shared base for cellular network interfaces, which fits into the IonNetInterface
 * hierarchy and the INetworkCellularInterface contract. The cellular data (cell type, operator,
 * signal, IPv4 address, SIM cards and forced connection state) stays abstract, so each platform
 * subclass must supply it. Every configuration and hardware hook inherited from the base is
 * overridden with a fixed answer: empty strings for addresses, DNS, domains and statistics, true
 * for DHCP, automatic settings and NIC operations, zero for speed, and null for the access-point
 * list. Apply, save, init, dispose and the watcher thread do nothing here, so a subclass overrides
 * only the hooks it actually serves, as the Android subclass does for init, dispose, watcher, IPv4
 * address and signal quality.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Ion.Framework;
using Ion.Framework.Core;
using static Ion.Framework.EventTopics;
using Ion.Framework.Logging;
using Ion.Services.Core.Cellular;

namespace Ion.Services.Core
{
    public abstract class IonNetInterfaceCellular : IonNetInterface, INetworkCellularInterface
    {
        #region INetworkCellularInterface

        public abstract CellType CellType { get; }
        public abstract string Operator { get; }
        /// <summary>
        /// Re-declares an inherited member as abstract, so every concrete cellular class has to
        /// provide its own signal quality instead of inheriting one.
        /// </summary>
        public override abstract SignalQuality SignalQuality { get; }
        public abstract int SignalLevel { get; }
        /// <summary>
        /// Made abstract again for the same reason: the address has to come from the concrete
        /// cellular implementation.
        /// </summary>
        public override abstract string IPv4Address { get; }
        public abstract ISimCard[] SimCards { get; }

        /// <summary>
        /// Lets callers switch the link on or off; the Android subclass toggles LTE and records the
        /// requested state.
        /// </summary>
        public abstract void ForceConnectionState(bool connected);

        #endregion

        #region constructor

        /// <summary>
        /// Passes every argument through to the base and adds false as the final base parameter.
        /// </summary>
        protected IonNetInterfaceCellular(IonNetworkInfo netInfo, int id, string interfaceName, bool isPublic, NetworkInterfaceType interfaceType) 
            : base(netInfo, id, interfaceName, isPublic, interfaceType, false)
        {            
        }

        #endregion

        #region Init

        /// <summary>
        /// Nothing is loaded here, so base code that calls this hook gets no extra interface data
        /// for cellular links.
        /// </summary>
        protected override void LoadInterfaceInfo()
        {
        }

        /// <summary>
        /// Empty default; a subclass that needs setup overrides this and calls it itself, as the
        /// Android subclass does from its constructor.
        /// </summary>
        protected override void InitInternal(bool newConfig)
        {

        }

        protected override void DisposeInternal()
        {

        }

        #endregion


        #region Apply Info

        /// <summary>
        /// Applying and saving configuration writes nothing for cellular interfaces.
        /// </summary>
        protected override void ApplyAndSaveInternal()
        {
        }
        #endregion

        #region protected stubs

        /// <summary>
        /// Each hook in this region returns a fixed value instead of querying the interface, so
        /// base code receives neutral answers.
        /// </summary>
        protected override string GetIPv4StatisticsInternal()
        {
            return "";
        }

        /// <summary>
        /// DHCP is reported as enabled for both IPv4 and IPv6, even though the matching address
        /// getters return empty strings.
        /// </summary>
        protected override bool GetDHCPv4Enabled()
        {
            return true;
        }

        protected override bool GetDHCPv6Enabled()
        {
            return true;
        }

        protected override string GetIPv4Address()
        {
            return "";
        }

        protected override string GetIPv6Address()
        {
            return "";
        }

        protected override string GetIPv4SubnetMask()
        {
            return "";
        }

        protected override string GetIPv6SubnetMask()
        {
            return "";
        }

        protected override string GetIPv4Gateway()
        {
            return "";
        }

        protected override string GetIPv6Gateway()
        {
            return "";
        }

        /// <summary>
        /// Automatic DNS reports true, while every DNS address getter below returns an empty
        /// string.
        /// </summary>
        protected override bool GetAutomaticDns()
        {
            return true;
        }

        protected override string GetIPv4PrimaryDNS()
        {
            return "";
        }

        protected override string GetIPv6PrimaryDNS()
        {
            return "";
        }

        protected override string GetIPv4SecondaryDNS()
        {
            return "";
        }

        protected override string GetIPv6SecondaryDNS()
        {
            return "";
        }

        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            return "";
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return "";
        }

        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            return "";
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return "";
        }

        protected override bool GetAutomaticDefaultDomain()
        {
            return true;
        }

        protected override string GetDefaultDomainName()
        {
            return "";
        }

        protected override string GetAutomaticDefaultDomainName()
        {
            return "";
        }

        protected override string GetNicSpeed()
        {
            return "";
        }

        protected override uint GetCurrentNicSpeed()
        {
            // A speed of zero is reported because no link speed is measured for cellular links.
            return 0;
        }

        protected override string GetAvailableSSIDs()
        {
            return "";
        }

        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            // Reports a successful scan immediately; the timeout is ignored.
            return true;
        }

        protected override List<AccessPointInfo> GetAvailableSSIDsExtInternal()
        {
            // Returns null rather than an empty list, so callers must check for null before
            // iterating.
            return null;
        }

        protected override bool LoadOpenVpnProfileInternal(string ovpnProfile)
        {
            return true;
        }

        protected override bool RemoveOpenVpnProfileInternal()
        {
            return true;
        }

        /// <summary>
        /// The base answer is None; the Android subclass overrides this to return its cached
        /// quality.
        /// </summary>
        public override SignalQuality GetSignalQuality()
        {
            return SignalQuality.None;
        }

        protected override AccessPointSecurityProtocol GetSecurity()
        {
            // Returns a fixed protocol value that does not depend on the link.
            return AccessPointSecurityProtocol.WPA_WPA2_PSK;
        }

        protected override AccessPointBands GetBands()
        {
            return AccessPointBands.UNDEFINED;
        }

        /// <summary>
        /// Enable, disable and restart all report success without touching the NIC.
        /// </summary>
        protected override bool EnableNicInternal()
        {
            return true;
        }

        protected override bool DisableNicInternal()
        {
            return true;
        }

        protected override bool RestartNicInternal()
        {
            return true;
        }

        protected override void RefreshIccInformationInternal()
        {
        }

        protected override string GetDot3Status()
        {
            return "";
        }

        /// <summary>
        /// Empty here, so a subclass that starts the watcher must override this with its own
        /// polling loop.
        /// </summary>
        protected override void NetWatcherThread()
        {
        }

        protected override AccessPointModeinfo GetAccessPointModeinfo()
        {
            return AccessPointModeinfo.None;
        }

        #endregion

        /// <summary>
        /// All four arguments are ignored; no configuration file is written.
        /// </summary>
        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
        }
    }
}
