/*
 * Drives a Linux network interface through systemd-networkd, netctl and hostapd. At load time it
 * reads saved XML configuration and live device state. It answers address, DNS and domain queries
 * by re-reading small XML status files on each call. It applies changes by writing .network and
 * hostapd files and running external commands. Loading, applying, speed changes and APIPA
 * switching hold PlatformMutex. ApplyAndSaveInternal picks SetWirelessProfile or SetLanProfile by
 * interface type, saves m_Cfg and raises a change event. NetWatcherThread polls link and Wi-Fi
 * state every two seconds and raises events on changes. Static fields make overlapping
 * service-restart requests run one after another as a chain of worker passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Linq;
using ManagedWifi;
using Ion.Common;
using Ion.Framework;
using Ion.Device.Linux;
using System.Diagnostics;

namespace Ion.Services.Core
{
    public class IonNetInterfaceLinuxSystemd : Ion.Services.Core.IonNetInterface
    {
        #region Private

        /****************************************************************************/
        protected override void LoadInterfaceInfo()
        {
            lock (PlatformMutex)
            {
                bool enabled, connected;
                string address, netmask;
                // Device state is read before the XML is loaded below, so the type held in m_Cfg
                // from the previous configuration decides whether the Wi-Fi or the LAN device is
                // queried.
                ParseDeviceState(out enabled, out connected, out address, out netmask);

                if (Type == InterfaceType.Wireless)
                {
                    string strXML;
                    strXML = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "wlan.xml"));
                    m_Cfg.DeserializeFrom(strXML);
                }
                else
                {
                    string strXML;
                    strXML = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "lan.xml"));
                    m_Cfg.DeserializeFrom(strXML);
                    m_Cfg.Type = InterfaceType.Wired;
                    if (enabled)
                    {
                        LinuxSystem.DeviceManager.UpdateDeviceState(Name, "up");
                        SetNicSpeed(m_Cfg.SpeedString);
                    }

                    m_Connected = connected;

                    if (m_IsDhcpEnabled)
                    {
                        m_InUseAddress = new IPAddress(0);
                    }
                    else
                    {
                        if (!IonNetUtil.TryParse(address, out m_InUseAddress))
                            m_InUseAddress = new IPAddress(0);
                    }
                }
            }

            // net_info.xml is optional. A missing file logs a warning and any other failure logs
            // an error. Both cases continue with a freshly constructed NetworkConfig, so MTU and
            // DNS cache take its default values.
            NetworkConfig cfg;
            try
            {
                string strXML;
                strXML = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "net_info.xml"));
                cfg = (NetworkConfig)MarshalXmlSerializer.Deserialize(typeof(NetworkConfig), strXML);
            }
            catch (FileNotFoundException ex)
            {
                cfg = new NetworkConfig();
                Log.Warn("Ion.Services.Core.DefaultIonNetInterface.Init : " + ex.Message + ": File Not Found");
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.IonNetInterface.Init : " + ex.Message);
                cfg = new NetworkConfig();
            }

            // The two enp1s0 names are mapped to eth0 and eth1 before the sysfs reads below, so
            // those reads and every later use of Name see the mapped name.
            if (Name == "enp1s0f0")
                Name = "eth0";
            if (Name == "enp1s0f1")
                Name = "eth1";

            // The IDs are parsed as hex after removing 0x; HexNumber also allows the trailing
            // newline of a sysfs file. A missing file or unparsable text leaves 0, giving
            // 0000-0000. For example, vendor text 0x1a2b and device text 0xc4 give 1A2B-00C4,
            // because X4 pads to four uppercase digits.
            ulong vendorID = 0, deviceID = 0;
            try
            {
                ulong.TryParse(File.ReadAllText("/sys/class/net/" + Name + "/device/vendor").Replace("0x", ""), NumberStyles.HexNumber, null, out vendorID);
                ulong.TryParse(File.ReadAllText("/sys/class/net/" + Name + "/device/device").Replace("0x", ""), NumberStyles.HexNumber, null, out deviceID);
            }
            catch(Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.Init : " + ex.Message);
            }

            m_DeviceDescription = vendorID.ToString("X4") + "-" + deviceID.ToString("X4");

            // The MTU is passed as text into an IonUInt32, and LoadConfig runs only after every
            // field above has been set.
            m_MTU = new IonUInt32(cfg.MTU.ToString());
            m_CustomDNSCache = cfg.DNSCache;
            m_MACAddress = GetMACAddress();
            LoadConfig();
        }

        protected override void InitInternal(bool LoadDefault)
        {

        }


        protected override void DisposeInternal()
        {

        }

        /****************************************************************************/
        protected override bool SupportWirelessAccessPointMode
        {
            get
            {
                Process p = new Process();
                p.StartInfo.FileName = "sh";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                string tmp;
                try
                {
                    p.StartInfo.Arguments = ProcessArguments.Join("-c", "delegateIwToolConfig capabilities ap");

                    p.Start();

                    tmp = p.StandardOutput.ReadLine();
                    p.WaitForExit();

                    if (tmp != null && tmp.Length > 0)
                        return true;
                }
                catch (Exception ex)
                {
                    Log.Error("Ion.Services.Core.IonNetInterfaceLinuxSystemd.SupportWirelessAccessPointMode : Invalid operation: " + ex.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Reloads m_Cfg from wlan.xml or lan.xml on every call, which is a side effect callers
        /// should expect. When the saved DHCP client setting is on, it returns true at once.
        /// Otherwise it scans systemctl list-dependencies output for a line naming both ionorder
        /// and systemd-networkd. Any exception, including a missing XML file, gives false.
        /// </summary>
        protected override bool GetDHCPv4Enabled()
        {
            lock (PlatformMutex)
            {
                try
                {
                    string strXML;
                    strXML = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, Type == InterfaceType.Wireless ? "wlan.xml" : "lan.xml"));
                    m_Cfg.DeserializeFrom(strXML);

                    if (m_Cfg.DHCPClientSettings.Enabled)
                        return true;

                    Process p = new Process();
                    p.StartInfo.FileName = "systemctl";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.Arguments = "list-dependencies --legend=no";

                    p.Start();
                    bool bDhcpActive = false;

                    // Lines are trimmed and lowercased before the test, so case in unit names does
                    // not matter. Reading stops at the first match.
                    while (!p.StandardOutput.EndOfStream)
                    {
                        string name = p.StandardOutput.ReadLine().Trim().ToLower();

                        if (name.Contains("ionorder") && name.Contains("systemd-networkd"))
                        {
                            bDhcpActive = true;
                            break;
                        }
                    }
                    
                    p.WaitForExit();
                    return bDhcpActive;
                }
                catch (Exception ex)
                {
                    Log.Error("Ion.Services.Core.IonNetInterfaceLinuxSystemd.GetDHCPv4Enabled : Invalid operation: " + ex.Message);
                    return false;
                }
            }
        }

        protected override bool GetDHCPv6Enabled()
        {
            return false;
        }

        /// <summary>
        /// The current IPv4 state is re-read from Ipv4_current.xml on every call, with no caching.
        /// A missing or malformed file is logged and gives null here and in GetIPv4SubnetMask,
        /// while the DNS and domain getters below return an empty string on the same failure.
        /// </summary>
        protected override string GetIPv4Address()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.Address;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv4Address: Invalid operation: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// The IPv6 address and mask are reported as empty strings without reading any state.
        /// </summary>
        protected override string GetIPv6Address()
        {
            return "";
        }

        protected override string GetIPv4SubnetMask()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.Netmask;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.IonNetInterfaceLinuxSystemd.GetIPv4SubnetMask: Invalid operation: " + ex.Message);
            }

            return null;
        }

        protected override string GetIPv6SubnetMask()
        {
            return "";
        }

        /// <summary>
        /// Returns the default gateway for the device index of Name only when it parses, the
        /// interface is enabled and connected, and the address is neither the zero IPv4 nor the
        /// zero IPv6 address. Every other case gives an empty string. The outer negation reads as:
        /// return the address unless any one of these checks fails.
        /// </summary>
        protected override string GetIPv4Gateway()
        {
            IPAddress address = null;

            if (!(!IonNetUtil.TryParse(NetUtil.GetDefaultGateway(LinuxSystem.DeviceManager.GetDeviceIndex(Name)), out address) ||
                !Enabled ||
                !Connected ||
                address == null ||
                IonNetUtil.IsZeroIPv4(address) ||
                IonNetUtil.IsZeroIPv6(address)))
                return address.ToString();

            return "";
        }

        /// <summary>
        /// Applies the same checks as GetIPv4Gateway, but looks up the device index with the extra
        /// false argument before asking NetUtil.GetDefaultGateway.
        /// </summary>
        protected override string GetIPv6Gateway()
        {
            IPAddress address = null;

            if (!(!IonNetUtil.TryParse(NetUtil.GetDefaultGateway(LinuxSystem.DeviceManager.GetDeviceIndex(Name, false)), out address) ||
                !Enabled ||
                !Connected ||
                address == null ||
                IonNetUtil.IsZeroIPv4(address) ||
                IonNetUtil.IsZeroIPv6(address)))
                return address.ToString();

            return "";
        }


        /// <summary>
        /// Uses the same systemctl dependency scan as GetDHCPv4Enabled but ignores the saved DHCP
        /// setting. It returns true as soon as a line names both ionorder and systemd-networkd, and
        /// false when no line does or the command fails. WaitForExit runs on both the match path
        /// and the no-match path.
        /// </summary>
        protected override bool GetAutomaticDns()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "systemctl";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.Arguments = "list-dependencies --legend=no";

                p.Start();

                while (!p.StandardOutput.EndOfStream)
                {
                    string name = p.StandardOutput.ReadLine().Trim().ToLower();

                    if (name.Contains("ionorder") && name.Contains("systemd-networkd"))
                    {
                        p.WaitForExit();
                        return true;
                    }
                }
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.IonNetInterfaceLinuxSystemd.GetAutomaticDns: Invalid operation: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Static DNS values come from DNSServer1 and DNSServer2 of the current-state files, IPv4
        /// from Ipv4_current.xml and IPv6 from Ipv6_current.xml. A failure is logged and gives an
        /// empty string.
        /// </summary>
        protected override string GetIPv4PrimaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer1;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv4PrimaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Reads Ipv6_current.xml, the IPv6 counterpart of the file GetIPv4PrimaryDNS reads.
        /// </summary>
        protected override string GetIPv6PrimaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv6_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer1;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv6PrimaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetIPv4SecondaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer2;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv4SecondaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetIPv6SecondaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv6_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer2;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv6SecondaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Automatic DNS values are read from the DHCP state files: ntpv4_dhcp_current.xml for
        /// IPv4, which OnGetDhcpNtpServers writes, and ntpv6_dhcp_current.xml for IPv6. A missing
        /// or malformed file is logged and gives an empty string.
        /// </summary>
        protected override string GetIPv4AutomaticPrimaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "ntpv4_dhcp_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer1;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv4AutomaticPrimaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetIPv6AutomaticPrimaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "ntpv6_dhcp_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer1;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv6AutomaticPrimaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetIPv4AutomaticSecondaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "ntpv4_dhcp_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer2;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv4AutomaticSecondaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetIPv6AutomaticSecondaryDNS()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "ntpv6_dhcp_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.DNSServer2;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetIPv6AutomaticSecondaryDNS: Invalid operation: " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// The domain counts as automatic unless Ipv4_current.xml holds a non-empty CustomDomain. A
        /// missing or unreadable file also gives true, and so does a null CustomDomain, because
        /// reading its Length throws and the exception is caught.
        /// </summary>
        protected override bool GetAutomaticDefaultDomain()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                if (cfg.CustomDomain.Length != 0)
                    return false;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetAutomaticDefaultDomain: Invalid operation: " + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// The configured domain comes from Ipv4_current.xml, while the automatic domain in the
        /// next method comes from general_dhcp_current.xml.
        /// </summary>
        protected override string GetDefaultDomainName()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "Ipv4_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.Domain;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetDefaultDomainName: Invalid operation: " + ex.Message);
            }

            return "";
        }

        protected override string GetAutomaticDefaultDomainName()
        {
            try
            {
                string tmp = File.ReadAllText(Path.Combine(IonConstants.NetworkPath, "general_dhcp_current.xml"));
                NetworkConfig cfg = new NetworkConfig();
                cfg.DeserializeFrom(tmp);

                return cfg.Domain;
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.GetAutomaticDefaultDomainName: Invalid operation: " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Returns the saved speed text from m_Cfg, not the negotiated rate; GetCurrentNicSpeed
        /// asks the device manager for that.
        /// </summary>
        protected override string GetNicSpeed()
        {
            return m_Cfg.SpeedString;
        }

        /// <summary>
        /// Applies a speed by writing a one-line ethtool script, running it through sh and, on
        /// success, saving the speed in m_Cfg and lan.xml and re-enabling the netctl profile for
        /// Name. The text must contain a '/', because the parts around it become the speed and
        /// duplex values. For example, 100/Full gives ethtool -s 'eth0' autoneg off speed '100'
        /// duplex 'Full', and any text containing auto switches autoneg on. Text without '/' throws
        /// on the index and is logged.
        /// </summary>
        protected void SetNicSpeed(string speed)
        {
            lock (PlatformMutex)
            {
                try
                {
                    // Reads the first four bytes of the ethtool binary and returns without
                    // changing anything unless bytes 1 to 3 equal the fixed values checked here.
                    // Byte 0 is not examined.
                    using (FileStream fs =File.OpenRead("/usr/bin/ethtool"))
                    {
                        byte[] header = new byte[4];
                        fs.Read(header, 0, header.Length);
                        if(header[1]!=69 || header[2]!=76 || header[3]!=70)
                        {
                            return;
                        }
                    }
                            
                    using (StreamWriter sw = new StreamWriter(IonConstants.RootPath + "speed.sh"))
                    {
                        sw.WriteLine("#!/bin/sh ");
                        // Each value is wrapped by ProcessArguments.ShellQuote, so quotes or
                        // spaces in Name or the speed text stay single shell words inside the
                        // script.
                        sw.WriteLine("ethtool -s {0} {1} {2}", ProcessArguments.ShellQuote(Name), speed.Contains("auto") ? "autoneg on" : "autoneg off", "speed " + ProcessArguments.ShellQuote(speed.Split('/')[0].Trim()) + " duplex " + ProcessArguments.ShellQuote(speed.Split('/')[1].Trim()));
                        sw.Close();

                        string tmp = NetUtil.DoPlatformCommand("sh", String.Format("{0}speed.sh", IonConstants.RootPath));

                        // DoPlatformCommand returning "?" counts as failure, which leaves m_Cfg
                        // and lan.xml unchanged; any other output counts as success.
                        if (tmp != "?")
                        {
                            using (var fs = File.Open(IonConstants.NetworkPath + "lan.xml", FileMode.OpenOrCreate))
                            {
                                m_Cfg.SpeedString = speed;

                                m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                                fs.Flush();
                            }

                            NetUtil.DoPlatformCommand("netctl", "reenable " + Name);
                        } 
                    }
                }
                catch (IOException ex)
                {
                    // An IOException whose message starts with the seek-before-start text ends the
                    // method quietly, skipping both the log entry and the script removal below.
                    // Other IO errors are logged.
                    if(ex.Message.StartsWith("An attempt was made to move the file pointer before the beginning of the file"))
                    {
                        return;
                    }

                    Log.Error("Ion.Services.Core.DefaultIonNetInterface.SetNicSpeed: Invalid operation: " + ex.Message);
                }
                catch (Exception ex)
                {
                    Log.Error("Ion.Services.Core.DefaultIonNetInterface.SetNicSpeed: Invalid operation: " + ex.Message);
                }

                // Reached after the try block completes or after a logged error, so the temporary
                // script is removed in those cases.
                if (File.Exists(IonConstants.RootPath + "speed.sh"))
                    IonFile.RemoveFromDisk(IonConstants.RootPath + "speed.sh");
            }
        }

        /// <summary>
        /// Debug.Assert is compiled only into debug builds. In other builds a null device manager
        /// surfaces as a NullReferenceException on the next line.
        /// </summary>
        protected override uint GetCurrentNicSpeed()
        {
            Debug.Assert(LinuxSystem.DeviceManager != null);
            return LinuxSystem.DeviceManager.GetDevice(Name).Speed;
        }

        /// <summary>
        /// Serializes every entry of m_ScanResults, keyed by SSID. When there are no results, it
        /// returns the serialization of an empty list rather than null.
        /// </summary>
        protected override string GetAvailableSSIDs()
        {
            AvailableSSIDList ssidList = AvailableSSIDList.Create();

                foreach (var ssid in m_ScanResults.Values)
                {
                    ssidList.Add(ssid.SSID, ssid);
                }

                return ssidList.Serialize();
            }

        /// <summary>
        /// Dispatches on m_WifiCfg.Operation. Connect writes wlan.network for
        /// m_CurrentWirelessProfile and restarts the profile. EnableHostedNetwork writes
        /// access-point, client and hostapd files and starts hostapd. DisableHostedNetwork kills
        /// hostapd. Any other operation does nothing and returns true. Connect with no current
        /// profile returns false, and any exception is logged and returns false.
        /// </summary>
        protected bool SetWirelessProfile()
        {
            try
            {
                if (m_WifiCfg.Operation == WlanOperation.Connect)
                {
                    if (m_CurrentWirelessProfile == null)
                        return false;

                    string[] strFilenames;
                    string strFilename;
                    string strFilepath;
                    string strExt;

                    // Older wlan_*.network files that mention the profile's SSID are renamed with
                    // a .prev suffix; both branches below move the file whenever the SSID appears,
                    // whether or not the profile name does too. File.Move throws when the .prev
                    // name already exists, which ends the whole call with false.
                    strFilenames = Directory.GetFiles(LinuxSystem.CONFIG_FILE_PATH, "wlan_*.network");
                    strExt = ".network";

                    foreach (string curFile in strFilenames)
                    {
                        if (!curFile.EndsWith(strExt))
                            continue;

                        strFilepath = curFile;
                        strFilename = Path.GetFileName(strFilepath);

                        using (var sr = new StreamReader(strFilepath))
                        {
                            string strContent;

                            strContent = sr.ReadToEnd();

                            if (strContent.Contains(m_CurrentWirelessProfile.SSID) && strContent.Contains(m_CurrentWirelessProfile.Name))
                            {
                                // The reader is closed before File.Move, so the file is not held
                                // open while it is renamed.
                                sr.Close();
                                File.Move(strFilepath, strFilepath + ".prev");
                            }
                            else
                            {
                                sr.Close();
                                if (strContent.Contains(m_CurrentWirelessProfile.SSID))
                                {
                                    File.Move(strFilepath, strFilepath + ".prev");
                                }
                            }
                        }
                    }

                    // wlan.network holds the networkd sections followed by netctl keys in one
                    // file. RouteMetric=1 here versus 0 in the LAN profile gives LAN routes the
                    // lower, preferred metric.
                    using (StreamWriter sw = new StreamWriter(LinuxSystem.CONFIG_FILE_PATH + "wlan.network"))
                    {
                        sw.WriteLine("# =This is a networkd .network file created by Ion for wireless client connections");
                        sw.WriteLine("[Match]");
                        sw.WriteLine("Name=" + Velrara.NetUtil.DLWIFIIF);
                        sw.WriteLine("[Network]");

                        if (m_CurrentWirelessProfile.IP.Type == WirelessIPType.Static)
                        {
                            sw.WriteLine("DHCP=no");
                            sw.WriteLine("Address=" + m_CurrentWirelessProfile.IP.IPAddress.ToString() + "/" + IonNetUtil.NetmaskToPrefixLength(m_CurrentWirelessProfile.IP.SubnetMask));
                            sw.WriteLine("Gateway=" + m_CurrentWirelessProfile.IP.Gateway.ToString());
                        }
                        else
                        {
                            sw.WriteLine("DHCP=ipv4");
                        }

                        sw.WriteLine();
                        sw.WriteLine("[Address]");
                        sw.WriteLine("RouteMetric=1");
                        sw.WriteLine();
                        sw.WriteLine("[DHCP]");
                        sw.WriteLine();
                        sw.WriteLine("UseDomains=true");
                        sw.WriteLine("RouteMetric=1");
                        sw.WriteLine();
                        sw.WriteLine("# =This is a netctl profile created by Ion for wireless client connections");
                        sw.WriteLine("Connection=wireless");
                        sw.WriteLine("Interface=" + Velrara.NetUtil.DLWIFIIF);
                        sw.WriteLine("ESSID=\"" + m_CurrentWirelessProfile.SSID + "\"");

                        // Only WepOpen and WpaPersonal get their own security lines; every other
                        // type is written as Security=none. The WEP case writes the enum name as
                        // the Security value and the key in plain text. The WPA case leaves the
                        // key out of this file, because createWpaConfig receives it below.
                        switch (m_CurrentWirelessProfile.SecurityType)
                        {
                            default:
                                sw.WriteLine("Security=none");
                                break;

                            case WirelessSecurityType.WepOpen:
                                sw.WriteLine("Security=" + m_CurrentWirelessProfile.SecurityType);
                                sw.WriteLine("Key=" + m_CurrentWirelessProfile.SecurityKey);
                                break;

                            case WirelessSecurityType.WpaPersonal:
                                sw.WriteLine("Security=wpa-config");
                                break;
                        }

                        sw.Close();
                    }

                    // The managed Wi-Fi connection is dropped first, then netctl enable wlan runs.
                    // Afterwards, non-WPA profiles run netctl restart wlan, while WPA profiles
                    // instead run createWpaConfig with the wlan.network path and the key. The same
                    // Process object is reused, with its file name or arguments changed between
                    // starts.
                    Manager.Create().Disconnect(WlanManager.GetInterface(this.Name).ID);
                    Process p = new Process();
                    p.StartInfo.FileName = "netctl";
                    p.StartInfo.UseShellExecute = false;

                    p.StartInfo.RedirectStandardOutput = true;

                    p.StartInfo.Arguments = "enable wlan";

                    p.Start();

                    p.WaitForExit();

                    if (m_CurrentWirelessProfile.SecurityType != WirelessSecurityType.WpaPersonal)
                    {
                        p.StartInfo.Arguments = "restart wlan";
                    }
                    else
                    {
                        p.StartInfo.FileName = "/bin/createWpaConfig";
                        p.StartInfo.Arguments = ProcessArguments.Join(LinuxSystem.CONFIG_FILE_PATH + "wlan.network", m_CurrentWirelessProfile.SecurityKey);
                    }
                    p.Start();

                    p.WaitForExit();
                }
                else if (m_WifiCfg.Operation == WlanOperation.EnableHostedNetwork)
                {
                    // Writes ap.network with a fixed gateway address, a DHCP server that hands out
                    // that address as DNS, and masquerading. Then it switches netctl to the
                    // hosted-network profile and turns on IPv4 forwarding. Each command's output
                    // is discarded by the shell redirection.
                    using (StreamWriter sw = new StreamWriter(LinuxSystem.CONFIG_FILE_PATH + "ap.network"))
                    {
                        sw.WriteLine("# =This is a networkd .network file created by Ion for wireless access point connections");
                        sw.WriteLine("[Match]");
                        sw.WriteLine("Name=" + Velrara.NetUtil.DLWIFIIF);
                        sw.WriteLine("[Network]");
                        sw.WriteLine("Address=192.168.32.1/24");
                        sw.WriteLine("DHCPServer=yes");
                        sw.WriteLine("IPMasquerade=yes");
                        sw.WriteLine();
                        sw.WriteLine("[DHCPServer]");
                        sw.WriteLine("EmitDNS=yes");   
                        sw.WriteLine("DNS=192.168.32.1");
                        sw.Close();
                    }

                    Process p = new Process();
                    p.StartInfo.FileName = "sh";
                    p.StartInfo.UseShellExecute = false;

                    p.StartInfo.RedirectStandardOutput = true;

                    p.StartInfo.Arguments = ProcessArguments.Join("-c", "netctl switch-to wireless_ap_hostednetwork > /dev/null 2>&1");

                    p.Start();

                    p.WaitForExit();

                    p.StartInfo.Arguments = ProcessArguments.Join("-c", "sysctl -w net.ipv4.ip_forward=\"1\" > /dev/null 2>&1");
                    p.Start();

                    p.WaitForExit();

                    // The interface name is passed to sh -c as $1 rather than placed in the
                    // script. The first output line becomes the channel for hostapd.conf; if iw
                    // prints nothing, channel is null and the file gets an empty channel= line.
                    p.StartInfo.Arguments = ProcessArguments.Join("-c", "iw \"$1\" info | grep channel | awk '{print $2}'", "sh", Name);
                    p.Start();

                    string channel;
                    channel = p.StandardOutput.ReadLine(); ;
                    p.WaitForExit();

                    // While the access point runs, wlan.network is rewritten as a plain DHCP
                    // client profile with no ESSID or security lines.
                    using (StreamWriter sw = new StreamWriter(LinuxSystem.CONFIG_FILE_PATH + "wlan.network"))
                    {
                        sw.WriteLine("# =This is a networkd .network file created by Ion for wireless client connections");
                        sw.WriteLine("[Match]");
                        sw.WriteLine("Name=" + Velrara.NetUtil.DLWIFIIF);
                        sw.WriteLine("[Network]");
                        sw.WriteLine("DHCP=ipv4");
                        sw.WriteLine();
                        sw.WriteLine("[Address]");
                        sw.WriteLine("RouteMetric=1");
                        sw.WriteLine();
                        sw.WriteLine("[DHCP]");
                        sw.WriteLine();
                        sw.WriteLine("UseDomains=true");
                        sw.WriteLine("RouteMetric=1");
                        sw.WriteLine();
                        sw.WriteLine("# =This is a netctl profile created by Ion for wireless client connections");
                        sw.WriteLine("Connection=wireless");
                        sw.WriteLine("Interface=" + Velrara.NetUtil.DLWIFIIF);
                        sw.Close();
                    }

                    using (StreamWriter sw = File.CreateText(LinuxSystem.CONFIG_FILE_PATH + "hostapd.conf"))
                    {
                        sw.WriteLine("# =This is a .conf file created by Ion for wireless access point connections");
                        sw.WriteLine("interface=" + Velrara.NetUtil.DLWIFIIF);
                        sw.WriteLine("driver=nl80211");
                        sw.WriteLine("ssid=" + m_WifiCfg.SSID);
                        sw.WriteLine("hw_mode=g");
                        sw.WriteLine("channel=" + channel);
                        sw.WriteLine("macaddr_acl=0");
                        sw.WriteLine("auth_algs=1");
                        sw.WriteLine("ignore_broadcast_ssid=0");
                        // Only WpaPersonal adds WPA lines, including the passphrase in plain text;
                        // every other security type writes no security lines at all.
                        switch (m_WifiCfg.SecurityType)
                        {
                            default:
                                break;

                            case WirelessSecurityType.WpaPersonal:
                                sw.WriteLine("wpa=3");
                                sw.WriteLine("wpa_passphrase=" + m_WifiCfg.SecurityKey);
                                sw.WriteLine("wpa_key_mgmt=WPA-PSK");
                                sw.WriteLine("wpa_pairwise=TKIP");
                                sw.WriteLine("rsn_pairwise=CCMP");
                                break;
                        }
                        sw.Close();
                    }
                    // hostapd -B detaches into the background, so WaitForExit returns once the
                    // launching process has exited.
                    p.StartInfo.FileName = "hostapd";
                    p.StartInfo.Arguments = ProcessArguments.Join("-B", LinuxSystem.CONFIG_FILE_PATH + "hostapd.conf");
                    p.Start();
                    
                    p.WaitForExit();
                }
                else if (m_WifiCfg.Operation == WlanOperation.DisableHostedNetwork)
                {
                    Process p = new Process();
                    p.StartInfo.FileName = "sh";
                    p.StartInfo.UseShellExecute = false;

                    p.StartInfo.RedirectStandardOutput = true;

                    // Sends SIGKILL to every process pgrep finds by the name hostapd. The shell's
                    // output and exit status are not checked, so a run with no hostapd process
                    // still returns true.
                    p.StartInfo.Arguments = ProcessArguments.Join("-c", "kill -KILL $(pgrep hostapd)");
                    p.Start();

                    p.WaitForExit();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.SetWirelessProfile: Error to set wireless profile: " + e.Message);
            }

            return false;
            }

        /// <summary>
        /// Renames older lan_*.network files that match this interface with a .prev suffix, then
        /// writes lan.network with the MAC address, static or DHCP settings and route metric 0. It
        /// returns false only when an exception is thrown, which is logged.
        /// </summary>
        protected bool SetLanProfile()
        {
            try
            {
                string[] strFilenames;
                string strFilename;
                string strFilepath;
                string strExt;

                strFilenames = Directory.GetFiles(LinuxSystem.CONFIG_FILE_PATH, "lan_*.network");
                strExt = ".network";

                foreach (string curFile in strFilenames)
                {
                    if (!curFile.EndsWith(strExt))
                        continue;

                    strFilepath = curFile;
                    strFilename = Path.GetFileName(strFilepath);

                    using (var sr = new StreamReader(strFilepath))
                    {
                        string strContent;

                        strContent = sr.ReadToEnd();

                        // A file matches when it names this MAC address or this interface. The MAC
                        // is tested in upper case followed by a colon, and in lower case as is.
                        // When neither form is found, a Name= line for this interface still
                        // triggers the rename.
                        if (strContent.Contains("MACAddress=" + MACAddress.ToUpper() + ":") || strContent.Contains("MACAddress=" + MACAddress.ToLower()))
                        {
                            sr.Close();
                            File.Move(strFilepath, strFilepath + ".prev");
                        }
                        else
                        {
                            sr.Close();
                            if (strContent.Contains("Name=" + Name))
                            {
                                File.Move(strFilepath, strFilepath + ".prev");
                            }
                        }
                    }
                }

                using (StreamWriter sw = new StreamWriter(LinuxSystem.CONFIG_FILE_PATH + "lan.network"))
                {
                    sw.WriteLine("# =This is a networkd .network file created by Ion for LAN client connections");
                    sw.WriteLine("[Match]");
                    // The match line names both eth0 and eth1 regardless of Name, while the link
                    // MAC comes from this interface.
                    sw.WriteLine("Name=eth0 eth1");
                    sw.WriteLine("[Link]");
                    // MACAddress is expected as 12 hex digits without separators. Colons go in at
                    // indexes 2, 5, 8, 11 and 14, each index counting the colons already inserted,
                    // so A1B2C3D4E5F6 becomes A1:B2:C3:D4:E5:F6. Input shorter than 10 characters
                    // makes an Insert throw, and the method returns false.
                    sw.WriteLine("MACAddress=" + new string(MACAddress.ToCharArray()).Insert(2, ":").Insert(5, ":").Insert(8, ":").Insert(11, ":").Insert(14, ":"));
                    sw.WriteLine();
                    sw.WriteLine("[Network]");

                    // Static settings come from the IPv4Config properties, with the subnet mask
                    // turned into a prefix length after the slash. Otherwise networkd runs its
                    // IPv4 DHCP client.
                    if (!m_Cfg.DHCPClientSettings.Enabled)
                    {
                        sw.WriteLine("DHCP=no");
                        sw.WriteLine("Address=" + IPv4ConfigAddress.ToString() + "/" + IonNetUtil.NetmaskToPrefixLength(IPv4ConfigSubnetMask));
                        sw.WriteLine("Gateway=" + IPv4ConfigGateway.ToString());
                    }
                    else
                    {
                        sw.WriteLine("DHCP=ipv4");
                    }

                    sw.WriteLine();
                    sw.WriteLine("[Address]");
                    sw.WriteLine("RouteMetric=0");
                    sw.WriteLine();
                    sw.WriteLine("[DHCP]");
                    sw.WriteLine();
                    sw.WriteLine("UseDomains=true");
                    sw.WriteLine("RouteMetric=0");
                    sw.WriteLine();
                    sw.WriteLine("# =This is a netctl profile created by Ion for wireless client connections");
                    sw.WriteLine("Connection=ethernet");
                    sw.WriteLine("Interface=" + Velrara.NetUtil.DLIF);
                    sw.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.SetLanProfile: Error to set LAN profile: " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Holds PlatformMutex while writing the wireless or LAN profile and saving m_Cfg to
        /// wlan.xml or lan.xml; both branches of the wireless profile check call SetWirelessProfile
        /// the same way. A failed wireless profile returns before saving and also skips
        /// SituatePlatform and the change event. A failed LAN profile only skips saving lan.xml and
        /// still applies the speed. SituatePlatform and the event run after the lock is released.
        /// </summary>
        protected override void ApplyAndSaveInternal()
        {
            lock (PlatformMutex)
            {
                if (m_Cfg.Type == InterfaceType.Wireless)
                {
                    if (m_CurrentWirelessProfile != null)
                    {
                        if (!SetWirelessProfile())
                            return;
                    }
                    else
                    {
                        if (!SetWirelessProfile())
                        {
                            return;
                        }
                    }

                    using (var fs = File.Open(IonConstants.NetworkPath + "wlan.xml", FileMode.OpenOrCreate))
                    {
                        m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                        fs.Flush();
                    }
                }
                else
                {
                    if (SetLanProfile())
                    {
                        using (var fs = File.Open(IonConstants.NetworkPath + "lan.xml", FileMode.OpenOrCreate))
                        {
                            m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                            fs.Flush();
                        }
                    }

                    SetNicSpeed(m_Cfg.SpeedString);
                }
            }

            SituatePlatform();

            RaiseNetworkConfigChanged(this);
        }

        /// <summary>
        /// A wireless interface returns false without running anything. Otherwise netctl enable lan
        /// runs, and true is returned whatever its exit status.
        /// </summary>
        protected override bool EnableNicInternal()
        {
            if (Type == InterfaceType.Wireless)
                return false;

                Process p = new Process();
                p.StartInfo.FileName = "netctl";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.Arguments = "enable lan";
                p.Start();

                p.WaitForExit();

            return true;
        }

        /// <summary>
        /// Mirrors EnableNicInternal with netctl disable lan; the exit status is not checked.
        /// </summary>
        protected override bool DisableNicInternal()
        {
            if (Type == InterfaceType.Wireless)
                return false;

                Process p = new Process();
                p.StartInfo.FileName = "netctl";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.Arguments = "disable lan";
                p.Start();

                p.WaitForExit();

            return true;
        }

        /// <summary>
        /// Mirrors EnableNicInternal with netctl restart lan and appends -r when m_CtlrBeforeBoot
        /// is set.
        /// </summary>
        protected override bool RestartNicInternal()
        {
            if (Type == InterfaceType.Wireless)
                return false;

                Process p = new Process();
                p.StartInfo.FileName = "netctl";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.Arguments = "restart lan";

            if (m_CtlrBeforeBoot)
                p.StartInfo.Arguments += " -r";

                p.Start();

                p.WaitForExit();

            return true;
        }

        protected override void RefreshIccInformationInternal()
        {
        }

        /// <summary>
        /// Reports the link-state text last cached by NetWatcherThread.
        /// </summary>
        protected override string GetDot3Status()
        {
            return m_LastLinkState.ToString();
        }

        /// <summary>
        /// Loops forever with a two-second pause between passes. It raises an event when the device
        /// manager's link state changes to down or up. For the managed Wi-Fi interface named Name,
        /// it raises connect or disconnect events when the connection flag flips. While the
        /// interface stays connected, it watches for a new IPv4 address or a first IPv6 address.
        /// </summary>
        protected override void NetWatcherThread()
        {
            while (true)
            {
                // Any other new link-state text is cached without an event. Up and down raise the
                // same event, carrying m_Connected and empty addresses.
                if (m_LastLinkState != LinuxSystem.DeviceManager.GetDevice(Name).LastLinkState)
                {
                    m_LastLinkState = LinuxSystem.DeviceManager.GetDevice(Name).LastLinkState;
                    if (m_LastLinkState == "down")
                    {
                        RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, m_Connected, "", ""));
                    }
                    else if (m_LastLinkState == "up")
                    {
                        RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, m_Connected, "", ""));
                    }
                }

                // Only managed Wi-Fi interfaces whose name equals Name are handled here.
                foreach (ManagedWifi.Interface iface in Manager.Create().Interfaces)
                {
                    if (iface.Name == Name)
                    {
                        if (iface.CurrentConnection.isConnected != m_Connected)
                        {
                            if (iface.CurrentConnection.isConnected)
                            {
                                Process p = new Process();
                                p.StartInfo.FileName = "sh";
                                p.StartInfo.UseShellExecute = false;
                                p.StartInfo.RedirectStandardOutput = true; 
                                // netctl status output is cut to the first three words of the
                                // Active line, and only the exact text Active: active (running)
                                // counts. The process is killed if it is still alive after that
                                // one line. m_Connected follows the Wi-Fi flag even when this
                                // check fails, so a missed connect event is not raised again on
                                // later passes.
                                p.StartInfo.Arguments = ProcessArguments.Join("-c", "netctl status \"$1\" | grep -i active | awk '{print $1\" \"$2\" \"$3}'", "sh", this.Name);
                                p.Start();
                                if (p.StandardOutput.ReadLine() == "Active: active (running)")
                                {
                                    RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, true, GetIPv4Address(), GetIPv6Address()));
                                    LinuxSystem.EventLogger.Info("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : Connected");
                                }
                                if (!p.HasExited)
                                    p.Kill();
                            }
                            else
                            {
                                RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, false, "", ""));
                                LinuxSystem.EventLogger.Info("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : Disconnected");
                            }

                            m_Connected = iface.CurrentConnection.isConnected;
                        }
                        else if (m_Connected)
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "sh";
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.Arguments = ProcessArguments.Join("-c", "netctl status \"$1\" | grep -i active | awk '{print $1\" \"$2\" \"$3}'", "sh", this.Name);
                            p.Start();
                            bool fsas = false;
                            if (p.StandardOutput.ReadLine() == "Active: active (running)")
                            {
                                fsas = true;
                            }
                            if (!p.HasExited)
                                p.Kill();
                            if (fsas)
                            {
                                IPAddress address;
                                string ipv4Addr, ipv6Addr;

                                ipv4Addr = "";
                                ipv6Addr = "";

                                try
                                {
                                    string strIPv4Addr = LinuxSystem.DeviceManager.GetDeviceAddress(Name);
                                    string strIPv6Addr = "";

                                    if (IonNetUtil.TryParse(strIPv4Addr, out address) && address != null && !IonNetUtil.IsZeroIPv4(address))
                                    {
                                        ipv4Addr = address.ToString();
                                        strIPv4Addr = strIPv4Addr.Split('/')[0];
                                        
                                        if (!(strIPv4Addr.Contains(m_InUseAddress.ToString())))
                                        {
                                            m_InUseAddress = address;
                                            RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, m_Connected, ipv4Addr, ipv6Addr));

                                            Log.Info("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : IP changed from " + m_InUseAddress.ToString() + " to " + address.ToString());
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Warn("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : " + ex.Message);
                                }

                                // An IPv6 address is recorded only once. While m_InUseIPv6Address
                                // is null and m_IPv6LinkAddress holds an address that is neither
                                // Any nor zero, a non-zero device IPv6 address is stored and an
                                // event is raised. After that, this block is skipped on every
                                // later pass.
                                if (m_InUseIPv6Address == null && m_IPv6LinkAddress.Address != null && !m_IPv6LinkAddress.Address.Equals(IPAddress.Any) && !IonNetUtil.IsZeroIPv6(m_IPv6LinkAddress.Address))
                                {
                                    try
                                    {
                                        string strIPv6Addr = NetUtil.GetIPv6Address(LinuxSystem.DeviceManager.GetDeviceIndex(Name));
                                                
                                        if (!IonNetUtil.IsZeroIPv6(IonNetUtil.Parse(strIPv6Addr)))
                                        {
                                            m_InUseIPv6Address = IPAddress.Parse(strIPv6Addr);
                                            RaiseNetworkConfigChanged(new IonNetworkConnectionEventArgs(Name, m_Connected, ipv4Addr, ipv6Addr));

                                            Log.Info("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : IP changed from " + m_InUseIPv6Address.ToString() + " to " + strIPv6Addr.ToString());
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warn("Ion.Services.Core.IonNetInterfaceLinuxSystemd.NetWatcherThread : " + ex.Message);
                                    }
                                }
                            }
                        }
                    }
                }

                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Restart coordination shared by every instance. The lock guards the request count and the
        /// running flag. m_RestartThreadRefCount counts restart requests not yet served, and
        /// m_ResetRequest is a manual-reset event that RestartNetService and the worker wait on
        /// with timeouts.
        /// </summary>
        static object m_RestartThreadLock = new object();
        static int m_RestartThreadId = -1;
        static int m_RestartThreadRefCount = 0;
        static bool m_RestartThreadRunning = false;
        static ManualResetEvent m_ResetRequest = new ManualResetEvent(false);

        public override void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName)
        {
        }

        /// <summary>
        /// Queries the fixed Wi-Fi device name when m_Cfg.Type is wireless and the fixed LAN device
        /// name otherwise, never Name itself. enabled means the device state is Up, and connected
        /// is the carrier state. The method returns true on every path.
        /// </summary>
        private bool ParseDeviceState(out bool enabled, out bool connected, out string address, out string netmask)
        {
            bool retVal = false;

            enabled = m_Cfg.Type == InterfaceType.Wireless ? LinuxSystem.DeviceManager.GetDeviceState(Velrara.NetUtil.DLWIFIIF) == DeviceState.Up : LinuxSystem.DeviceManager.GetDeviceState(Velrara.NetUtil.DLIF) == DeviceState.Up;
            connected = m_Cfg.Type == InterfaceType.Wireless ? LinuxSystem.DeviceManager.GetCarrierState(Velrara.NetUtil.DLWIFIIF) : LinuxSystem.DeviceManager.GetCarrierState(Velrara.NetUtil.DLIF);
            address = m_Cfg.Type == InterfaceType.Wireless ? LinuxSystem.DeviceManager.GetDeviceAddress(Velrara.NetUtil.DLWIFIIF) : LinuxSystem.DeviceManager.GetDeviceAddress(Velrara.NetUtil.DLIF);
            netmask = m_Cfg.Type == InterfaceType.Wireless ? LinuxSystem.DeviceManager.GetDeviceNetmask(Velrara.NetUtil.DLWIFIIF) : LinuxSystem.DeviceManager.GetDeviceNetmask(Velrara.NetUtil.DLIF);

            retVal = true;

            return retVal;
        }
        /// <summary>
        /// Counts the request and starts a worker only when none is running. A caller that finds a
        /// worker running returns at once without waiting. The caller that started the worker then
        /// blocks up to 5 s before boot or 30 s after, waiting on m_ResetRequest. For example,
        /// request A on an idle system sets the count to 1 and starts the worker; request B during
        /// that pass raises it to 2 and returns. The first pass drops the count to 1 and queues a
        /// second pass, which drops it to 0 and clears the flag.
        /// </summary>
        private void RestartNetService()
        {
            lock (m_RestartThreadLock)
            {
                m_RestartThreadRefCount += 1;

                if (m_RestartThreadRunning)
                    return;

                m_RestartThreadRunning = true;
            }

            ThreadPool.QueueUserWorkItem((state) =>
            {
                NetworkServiceRestartThread();
            });

            int to;
            to = m_CtlrBeforeBoot ? 5000 : 30000;

            // The outcome of the wait only changes which message is logged; no restart is skipped
            // or forced either way.
            if (m_ResetRequest.WaitOne(to ))
            {
                m_ResetRequest.Reset();
                LinuxSystem.Host.Log.Info("Restart net service request received .. nevermind man I have already done it!");
            }
            else
            {
                LinuxSystem.Host.Log.Warn("Wait to restart net service timeout .. restarting now!");
            }
        }

        /// <summary>
        /// Starts the netctl wlan or lan profile under PlatformMutex and saves m_Cfg to the
        /// matching XML file unless the command returns "?".
        /// </summary>
        private void EnableApipa()
        {
            lock (PlatformMutex)
            {
                if (Type == InterfaceType.Wireless)
                {
                    string tmp = NetUtil.DoPlatformCommand("netctl", "start wlan");

                    if (tmp != "?")
                    {
                        using (var fs = File.Open(IonConstants.NetworkPath + "wlan.xml", FileMode.OpenOrCreate))
                        {
                            m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                            fs.Flush();
                        }
                    }
                }
                else
                {
                    string tmp = NetUtil.DoPlatformCommand("netctl", "start lan");

                    if (tmp != "?")
                    {
                        using (var fs = File.Open(IonConstants.NetworkPath + "lan.xml", FileMode.OpenOrCreate))
                        {
                            m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                            fs.Flush();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the network profile as ApplyAndSaveInternal does, but without the speed change,
        /// SituatePlatform or the change event. A failed wireless profile skips saving wlan.xml,
        /// and a failed LAN profile skips saving lan.xml.
        /// </summary>
        private void DisableApipa()
        {
            lock (PlatformMutex)
            {
                if (Type == InterfaceType.Wireless)
                {
            
                    if (m_CurrentWirelessProfile != null)
                    {
                        if (!SetWirelessProfile())
                            return;
                    }
                    else
                    {
                        if (!SetWirelessProfile())
                        {
                            return;
                        }
                    }
                    using (var fs = File.Open(IonConstants.NetworkPath + "wlan.xml", FileMode.OpenOrCreate))
                    {
                        m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                        fs.Flush();
                    }
                }
                else
                {
                    if (SetLanProfile())
                    {
                        using (var fs = File.Open(IonConstants.NetworkPath + "lan.xml", FileMode.OpenOrCreate))
                        {
                            m_Cfg.SerializeTo(System.Runtime.Serialization.FormatterServices.GetSerializableMembers(this.GetType(), new System.Runtime.Serialization.StreamingContext()), fs);
                            fs.Flush();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a configuration file path to the file with the same base name, minus its extension,
        /// under the systemd netif run directory; for example, lan.network gives
        /// /run/systemd/netif/lan.
        /// </summary>
        private static string GetSystemdStatusFile(string cfgFile)
        {
            return string.Format("/run/systemd/netif/{0}", Path.GetFileNameWithoutExtension(cfgFile));
        }
   
        /// <summary>
        /// Stores the first two NTP servers in ntpv4_dhcp_current.xml, using an empty string for
        /// any that are missing; three servers keep only the first two, and one server leaves
        /// NtpServer2 empty. Only the file write holds PlatformMutex. A null list throws on Count
        /// and is logged.
        /// </summary>
        private void OnGetDhcpNtpServers(List<string> servers)
        {
            try
            {
                NetworkConfig cfg = new NetworkConfig();

                cfg.NtpServer1 = servers.Count > 0 ? servers[0] : "";
                cfg.NtpServer2 = servers.Count > 1 ? servers[1] : "";

                lock (PlatformMutex)
                {
                    using (StreamWriter sw = new StreamWriter(IonConstants.NetworkPath + "ntpv4_dhcp_current.xml"))
                        sw.Write(cfg.Serialize());
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ion.Services.Core.DefaultIonNetInterface.OnGetDhcpNtpServers : " + ex.Message);
            }
        }
        
        /// <summary>
        /// One worker pass. It launches systemctl start systemd-networkd without waiting, logs
        /// whether the process started, and then consumes one request under the restart lock. If
        /// requests remain, it queues another pass and returns. Otherwise it clears the running
        /// flag and waits up to 10 s before boot or 30 s after on m_ResetRequest while still
        /// holding the lock, so any RestartNetService call made meanwhile blocks on that lock.
        /// </summary>
        private static void NetworkServiceRestartThread()
        {
            LinuxSystem.Host.Log.Info("Restarting network");

            bool bSuccess;
            Process p = new Process();
            p.StartInfo.FileName = "systemctl";
            p.StartInfo.UseShellExecute = false;

            p.StartInfo.RedirectStandardOutput = true;

            p.StartInfo.Arguments = "start systemd-networkd";

            if (m_CtlrBeforeBoot)
                p.StartInfo.Arguments += " -r";

            // bSuccess only reports whether the process launched; its exit status is never read.
            bSuccess = p.Start();


            LinuxSystem.Host.Log.Info(bSuccess ? "Network (on startup) restarted." : "Network start failed");


            lock (m_RestartThreadLock)
            {
                m_RestartThreadRefCount -= 1;
                if (m_RestartThreadRefCount > 0)
                {
                    LinuxSystem.Host.Log.Info(string.Format("Restarting network ({0}) pending.. ", m_RestartThreadRefCount));
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        NetworkServiceRestartThread();
                    });
                    return;
                }

                m_RestartThreadRunning = false;

                var idle = m_ResetRequest.WaitOne(m_CtlrBeforeBoot ? 10000 : 30000);

                m_ResetRequest.Reset();

                LinuxSystem.Host.Log.Info(string.Format("Restarting network..{0}", bSuccess ? "Done" : "Failed"));
            }
        }

        /// <summary>
        /// Copies the m_ScanResults values into a new list, which is empty rather than null when
        /// there are no results.
        /// </summary>
        protected override List<AccessPointInfo> GetAvailableSSIDsExt()
        {
            List<AccessPointInfo> ssidList = new List<AccessPointInfo>();

            foreach (var ssid in m_ScanResults.Values)
            {
                ssidList.Add(ssid);
            }

            return ssidList;
        }

        protected override SignalQuality GetSignalQuality()
        {
            return null;
        }

        protected override AccessPointSecurityProtocol GetSecurity()
        {
            return null;
        }

        protected override AccessPointBands GetBands()
        {
            return null;
        }

        /// <summary>
        /// Returns false without starting a scan.
        /// </summary>
        protected override bool UpdateAvailableSSIDsInternal(int timeout)
        {
            return false;
        }

        #endregion
    }
}
