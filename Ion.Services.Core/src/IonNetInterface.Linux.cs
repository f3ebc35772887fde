using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Netowrk Interface Class which supports the Linux Platform
    /// </summary>
    public class IonNetInterfaceLinux : IonNetInterface
    {
        /// <summary>
        /// Resets the IPv4 and IPv6 stacks by removing the specified network adapter and then adding it back in
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
        }

        /// <summary>
        /// Loads the General and Linux Interface infomration
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LoadInterfaceInfo()
        {
        }

        /// <summary>
        /// Init function must be called by the inherited classes always
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitInternal(bool isNewConfig)
        {
            // The lock makes the check and set of isRefreshingInterfaceStatus one step, so two
            // concurrent init calls can never start two watcher threads for the same adapter.
            lock (this.statusLock)
            {
                // Once the flag is set this method does nothing, so calling init again for a new
                // configuration reuses the running watcher instead of starting another.
                if (this.isRefreshingInterfaceStatus == false)
                {
                    // The flag is raised before the thread starts so a second caller entering the
                    // lock right after sees it already taken.
                    this.isRefreshingInterfaceStatus = true;
                    // The thread is created in the foreground by default, so it keeps the process
                    // alive until NetWatcherThread returns.
                    Thread thdStatusRefreshThread = new Thread(new ThreadStart(this.NetWatcherThread));
                    // The name combines the adapter type and name, giving one distinct thread name
                    // per adapter in debugger and log output.
                    thdStatusRefreshThread.Name = "NetWatcherThread(" + this.Type.ToString() + ":" + this.Name + ")";
                    thdStatusRefreshThread.Start();
                }
            }
        }

        /// <summary>
        /// END Dispose functions
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DisposeInternal()
        {
            // Clearing the flag is the only stop signal for the watcher; it is set outside
            // statusLock, so a later InitInternal may start a new watcher while the old one is
            // still winding down.
            this.isRefreshingInterfaceStatus = false;
            // The short pause gives the watcher thread time to see the cleared flag before
            // disposal continues; it does not wait for the thread to end.
            Thread.Sleep(200);
        }

        /// <summary>
        /// Flag if this device can support interface as an access point
        /// </summary>
        protected override bool SupportWirelessAccessPointMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This platform always reports access point mode as supported, independent of the
                // adapter hardware.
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
            // DHCPv4 is always reported as enabled here, so callers treat this adapter as
            // automatically addressed.
            return true;
        }

        /// <summary>
        /// Gets the enabled status the DHCP v6.0 status from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetDHCPv6Enabled()
        {
            // DHCPv6 is always reported as enabled here as well.
            return true;
        }

        /// <summary>
        /// Gets the IP Address from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4Address()
        {
            // Null means no configured IPv4 address; callers must handle a null string rather than
            // an empty one.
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
        /// Gets the IPv6 Gateway from the configured value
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
            // Automatic DNS is always reported as on, so the configured DNS values below are not
            // the ones in effect.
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
        /// Gets the IPv4 Scondary DNS from the configured value
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIPv4SecondaryDNS()
        {
            return null;
        }

        /// <summary>
        /// Gets the IPv6 Scondary DNS from the configured value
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
            // The default domain is always reported as automatic, so GetDefaultDomainName is not
            // the value in effect.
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
            // Null means no configured link speed; it is a string, unlike the numeric current
            // speed.
            return null;
        }

        /// <summary>
        /// Sets the Emperical configured NIC Speed to the configured value
        /// </summary>
        /// <returns></returns>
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
            // Zero means the current link speed is unknown or the link is down.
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
        protected bool SetLanProfile()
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

        #region DHCP Code
        /// <summary>
        /// Starts the DHCP client
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDhcpClient()
        {
        }


        /// <summary>
        /// Stops the DHCP client
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopDhcpClient()
        {
        }
        #endregion

        /// <summary>
        /// Enables the interface
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool EnableNicInternal()
        {
            // Always reports success, so callers cannot tell whether the interface came up.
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
            // Always reports success without touching the interface.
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
        /// Writes the network config file for a Linux platform.  This sets the values for automatic restart on
        /// network connection monitor restart
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
        }

        /// <summary>
        /// Every out value is set before returning, as the language requires; false means the
        /// device state could not be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ParseDeviceState(out bool enabled, out bool connected, out string address, out string netmask)
        {
            enabled = false;
            connected = false;
            // Address and netmask are empty strings, not null, when nothing was parsed.
            address = "";
            netmask = "";
            return false;
          }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableApipa()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableApipa()
        {
        }

        /// <summary>
        /// Null rather than an empty list means no scan data; callers must check before iterating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<AccessPointInfo> GetAvailableSSIDsExt()
        {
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
            return default(AccessPointSecurityProtocol);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AccessPointBands GetBands()
        {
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
