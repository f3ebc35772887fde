/*
 * Implements the IonNetInterface contract with fixed answers instead of reading or changing any
 * network adapter. Address, mask, DNS and gateway getters return constants, wireless and VPN
 * queries report nothing, and enable, disable and restart report success without acting. Two
 * values depend on the current call. The IPv4 address comes from the "lep" entry of
 * AltetixCallContext. The MAC address comes from a per-board device property when the "tid" entry
 * holds a ListenerBindingInfo whose board id is above 10. The load, init, dispose, apply and
 * watcher hooks are empty, and the class declares no fields of its own.
 */
namespace Ion.Services.Core
{
    using Ion.Framework;
    using Ion.Framework.Core;
    using System;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Text;

    public class IonNetInterfaceDummyWindows : IonNetInterface
    {
        public IonNetInterfaceDummyWindows(IonNetworkInfo netInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, NetworkInterfaceType interfaceType)
            : base(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType, false)
        {
            // Registration runs after the base constructor, so the base state is already set when
            // ServiceManager receives the instance.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// DynamicReadOnly names DynamicEnabled below. The getter always reports true, and the
        /// setter discards any value assigned.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", DynamicReadOnly = "DynamicEnabled", IsExportable = false)]
        public override bool Enabled
        {
            get { return true; }
            set { }
        }

        public bool DynamicEnabled()
        {
            // This is true for every interface type except Wireless80211. For example, an Ethernet
            // interface yields true and a Wi-Fi interface yields false.
            return (this.InterfaceType != NetworkInterfaceType.Wireless80211);
        }

        public override string MacAddress
        {
            get 
            { 
                // The null-conditional gives null when there is no call context, and the as cast
                // gives null when "tid" holds another type. Both cases fall through to the base
                // address.
                ListenerBindingInfo listenerBindingInfo = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;
                if (listenerBindingInfo != null)
                    if (listenerBindingInfo.BoardId > 10)
                    {
                        // For board id 12, the looked-up name is "device:12.macaddress". A missing
                        // property or a non-string value leaves deviceMacAddress null.
                        string deviceMacAddress = ServiceManager.GetInstance().GetPropertyDescription(String.Format("device:{0}.macaddress",listenerBindingInfo.BoardId))?.Value as string;
                        if (deviceMacAddress != null)
                            return deviceMacAddress;
                    }                
                // This is reached when there is no binding info, when the board id is 10 or less,
                // or when the device property has no string value.
                return base.MacAddress; 
            }
        }

        protected override void LoadInterfaceInfo()
        {
        }
        protected override void InitInternal(bool loadDefault)
        {
        }

        protected override void DisposeInternal()
        {
        }

        protected override AccessPointModeinfo GetAccessPointModeinfo()
        {
            return AccessPointModeinfo.None;
        }
        protected override bool GetDHCPv4Enabled()
        {
            return false;
        }

        protected override bool GetDHCPv6Enabled()
        {
            return false;
        }

        protected override string GetIPv4Address()
        {
            string hostIp;

            // The "lep" entry wins when it is a string. A missing context or a non-string entry
            // falls back to the loopback address below.
            hostIp = AltetixCallContext.GetInstance()?["lep"] as string;

            if (hostIp != null)
                return hostIp;
            
            return "127.0.0.1";
        }

        protected override string GetIPv6Address()
        {
            return "::0";
        }

        protected override string GetIPv4SubnetMask()
        {
            return "255.255.255.0";
        }

        protected override string GetIPv6SubnetMask()
        {
            return "::0";
        }

        protected override string GetIPv4Gateway()
        {
            // The IPv4 gateway and all four IPv4 DNS getters return the same base constant
            // c_IccGateway, so they always agree.
            return c_IccGateway;
        }

        protected override string GetIPv6Gateway()
        {
            return "::0";
        }

        protected override bool GetAutomaticDns()
        {
            return false;
        }

        protected override string GetIPv4PrimaryDNS()
        {
            return c_IccGateway;
        }

        protected override string GetIPv6PrimaryDNS()
        {
            return "::0";
        }

        protected override string GetIPv4SecondaryDNS()
        {
            return c_IccGateway;
        }

        protected override string GetIPv6SecondaryDNS()
        {
            return "::0";
        }

        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            return c_IccGateway;
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return "::0";
        }

        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            return c_IccGateway;
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return "::0";
        }

        protected override bool GetAutomaticDefaultDomain()
        {
            return false;
        }

        protected override string GetDefaultDomainName()
        {
            return string.Empty;
        }

        protected override string GetAutomaticDefaultDomainName()
        {
            return string.Empty;
        }


        protected override string GetNicSpeed()
        {
            // This returns the base field m_NicSpeed as it stands, since no member of this class
            // assigns it.
            return m_NicSpeed;
        }

        protected void SetNicSpeed(string speed)
        {
        }

        protected override uint GetCurrentNicSpeed()
        {
            // The current speed is a fixed 1000, in Mbit as the inline comment states, whatever
            // m_NicSpeed holds.
            return 1000; // 1000 mbit
        }

        protected override string GetAvailableSSIDs()
        {
            return string.Empty;
        }

        protected bool SetWirelessProfile()
        {
            return true;
        }

        protected bool SetDot3Profile()
        {
            return true;
        }

        protected override List<AccessPointInfo> GetAvailableSSIDsExtInternal()
        {           
            return new List<AccessPointInfo>();
        }

        protected override string GetIPv4StatisticsInternal()
        {
            // Nothing is appended to the builder, so the statistics text is always empty.
            StringBuilder statistics = new StringBuilder();

            return statistics.ToString();
        }

        protected override void ApplyAndSaveInternal()
        {
        }

        /// <summary>
        /// Enable, disable and restart each return true without touching any adapter, so callers
        /// always see success.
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
            return ""; // not important for DUMMY interface yet
        }

        protected override void NetWatcherThread()
        {
        }

        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {}

        /// <summary>
        /// The state update always reports that there is no internet connection.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            return false;
        }

        public override SignalQuality GetSignalQuality()
        {
            return SignalQuality.None;
        }

        protected override AccessPointSecurityProtocol GetSecurity()
        {
            return AccessPointSecurityProtocol.None;
        }

        protected override AccessPointBands GetBands()
        {
            return AccessPointBands.None;
        }

        /// <summary>
        /// The timeout is ignored, and the SSID scan always reports false.
        /// </summary>
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            return false;
        }

       /// <summary>
       /// Loading an OpenVPN profile ignores its argument and, like removal below, reports false
       /// with no effect.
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
