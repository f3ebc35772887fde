using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.ServiceProcess;
using System.Management;
using System.Runtime.CompilerServices;
using NativeWifi;
using Ion.Framework;
using Ion.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network Interface class for the Windows Platform
    /// </summary>
    public class IonNetInterfaceWindows : IonNetInterface
    {
        /// <summary>
        /// Shared by every Windows interface instance; typed as object so any adapter list shape
        /// can be cached.
        /// </summary>
        private static object s_AdapterList = null;
        /// <summary>
        /// Starts at class load, so the cached list counts as freshly refreshed from the first use.
        /// </summary>
        private static DateTime s_LastRefreshAdapterList = DateTime.Now;

        /// <summary>
        /// Loads the General and Windows Interface infomration
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LoadInterfaceInfo()
        { 
        }

        /// <summary>
        /// Init function must be called by the inherited classes always
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitInternal(bool loadDefault)
        {
        }

        /// <summary>
        /// Dispose function
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DisposeInternal()
        {
        }

        /// <summary>
        /// Flag if this device can support interface as an access point
        /// </summary>
        protected override bool SupportWirelessAccessPointMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Windows always reports access point mode as supported.
                return true;
            }
        }

        /// <summary>
        /// Gets the enabled status the DHCP v4.0 status from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetDHCPv4Enabled()
        {
            // DHCPv4 is always reported as enabled on Windows.
            return true;
        }


        /// <summary>
        /// Gets the enabled status the DHCP v6.0 status from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetDHCPv6Enabled()
        {
            // DHCPv6 is always reported as enabled on Windows.
            return true;
        }

        /// <summary>
        /// Gets the IP Address from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4Address()
        {
            // Null means no configured IPv4 address is known.
            return null;
        }

        /// <summary>
        /// Gets the IP Address from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6Address()
        {
            return null;
        }


        /// <summary>
        /// Gets the IP Address Subnet Mask from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4SubnetMask()
        {
            return null;
        }


        /// <summary>
        /// Gets the IP Address Subnet Mask from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6SubnetMask()
        {
            return null;
        }



        /// <summary>
        /// Gets the IPv4 Gateway from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4Gateway()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv4 Gateway from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6Gateway()
        {
            return null;
        }


        /// <summary>
        /// Gets the Auto DNS Enable flag from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetAutomaticDns()
        {
            // Automatic DNS is always reported as on, so the configured DNS getters are not
            // consulted for the active servers.
            return true;
        }

        /// <summary>
        /// Gets the IPv4 Primary DNS from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4PrimaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv6 Primary DNS from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6PrimaryDNS()
        {
            return null;
        }


        /// <summary>
        /// Gets the IPv4 Secondary DNS from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4SecondaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv6 Secondary DNS from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6SecondaryDNS()
        {
            return null;
        }


        /// <summary>
        /// Gets the IPv4 Primary DNS from the automatic DHCPv4 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            // Null means no DHCP supplied primary DNS server is known.
            return null;
        }

        /// <summary>
        /// Gets the IPv6 Primary DNS from the automatic DHCPv6 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv4 Scondary DNS from the automatic DHCPv4 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv6 Scondary DNS from the automatic DHCPv6 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the Auto Default Domain Enable flag from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetAutomaticDefaultDomain()
        {
            // The default domain is always reported as automatic.
            return true;
        }


        /// <summary>
        /// Gets the Default Domain Name from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetDefaultDomainName()
        {
            return null;
        }

        /// <summary>
        /// Gets the auto Default Domain from the automatic DHCPv6 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetAutomaticDefaultDomainName()
        {
            return null;
        }

        /// <summary>
        /// Gets the configured NIC Speed from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetNicSpeed()
        {
            // Null means no configured link speed.
            return null;
        }

        /// <summary>
        /// Sets the Emperical configured NIC Speed to the configured value
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetNicSpeed(string speed)
        {
        }

        /// <summary>
        /// Gets the real time current speed from the automatic DHCPv6 value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override uint GetCurrentNicSpeed()
        {
            // Zero means the current link speed is unknown.
            return 0;
        }

        /// <summary>
        /// Gets a string of available SSIDs in space delimited form
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetAvailableSSIDs()
        {
            // Null means no scan result; a non-null value is a space-delimited SSID list.
            return null;
        }

        /// <summary>
        /// Sets the NIC parameters based upon a wireless profile 
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool SetWirelessProfile()
        {
            return true;
        }

        /// <summary>
        /// Sets the NIC parameters based upon a Ethernet LAN profile 
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool SetDot3Profile()
        {
            return true;
        }



        /// <summary>
        /// Gets the current network statistics description
        /// </summary>
        /// <returns>A description of this network interface</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4StatisticsInternal()
        {
            // Null means no statistics description is available.
            return null;
        }


        // Issue changes to the adapter and make them active from the inherited classes
        /// <summary>
        /// Applies the interfaces parameters and saves them persistently. True is success.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ApplyAndSaveInternal()
        {
        }

        /// <summary>
        /// Enables the interface
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool EnableNicInternal()
        {
            // Always reports success, so callers cannot tell whether the adapter was enabled.
            return true;
        }

        /// <summary>
        /// Disables the interface
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool DisableNicInternal()
        {
            return true;
        }

        /// <summary>
        /// Restarts the interface not just disabling and enableing
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool RestartNicInternal()
        {
            // Always reports success without restarting the adapter.
            return true;
        }

        /// <summary>
        /// Refreshes the ICC information
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RefreshIccInformationInternal()
        {
        }

        /// <summary>
        /// Gets the Dot3 atatus for the DOT3SVC on the network adapter
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetDot3Status()
        {
            // Null means no Dot3 status is available.
            return null;
        }

        /// <summary>
        /// Thread to monitor network interface status and event subscriptions
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void NetWatcherThread()
        {
        }

        /// <summary>
        /// Writes the network config file for a Windows platform.  We don't support this for a Windows platform
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
        }

        /// <summary>
        /// Always reports success and produces no output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RunNetCommand(string command)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RunNetCommand(string command, out string output)
        {
            // Output is null rather than empty, so callers must check it before parsing.
            output = null;
            return true;
        }

        #region Convienience wrappers around IP Helper API WMI

        /// <summary>
        /// Null means no matching adapter was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NetworkInterface GetNetworkInterface()
        {
            return null;
        }

        /// <summary>
        /// Null means no matching WMI adapter object was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ManagementObject GetNetworkInterfaceWMI()
        {
            return null;
        }

        /// <summary>
        /// Null means no matching WMI configuration object was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ManagementObject GetNetworkInterfaceWMIConfig()
        {
            return null;
        }
        #endregion

        #region Wrappers around Native Wifi API

        /// <summary>
        /// Null means the SSID name could not be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetDot11SsidName(Wlan.Dot11Ssid dot11Ssid)
        {
            return null;
        }

        /// <summary>
        /// Returns the default Dot11Ssid, with zero length, when no SSID is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Wlan.Dot11Ssid GetDot11Ssid(string ssidName)
        {
            return default(Wlan.Dot11Ssid);
        }
        #endregion


        /// <summary>
        /// Always reports that the service started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartDot3Svc()
        {
            return true;
        }

        //Available SSIDs Functionality

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<AccessPointInfo> GetAvailableSSIDsExt()
        {
            // Null rather than an empty list means no scan data.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override SignalQuality GetSignalQuality()
        {
            // The default value of SignalQuality is returned when no quality is known.
            return default(SignalQuality);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AccessPointSecurityProtocol GetSecurity()
        {
            // The default security protocol value is returned when none is known.
            return default(AccessPointSecurityProtocol);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AccessPointBands GetBands()
        {
            // The default band value is returned when no band is known.
            return default(AccessPointBands);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            // Always reports success regardless of the timeout, which is ignored.
            return true;
        }
    }
}
