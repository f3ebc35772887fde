/*
 * Discovers and tracks the device's network interfaces. Board-specific initializers fill
 * m_NetIfList from board MAC addresses, saved configuration and USB adapters, then share
 * FinalizeNetworkInitialization, which resets the interfaces once, refreshes ICC data and static
 * routes, and marks the network as initialized. On Android, a background loop reads interface
 * state from an abstract Unix socket and rebuilds link properties. It pushes them into the Android
 * interface objects, tracks the active interface under m_AndroidNetworkLock and fires
 * System/NetworkActiveInterfaceChanged. Wi-Fi signal data can be filled in from wpa_cli output,
 * and inconsistent interface states are only logged. USB Ethernet adapters that appear later are
 * added by an event handler that reuses saved unique ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Microsoft.Win32;
using Ion.IonmDns;

namespace Ion.Services.Core
{
    /// <summary>
    /// Encapsulates all the logic within the system
    /// </summary>
    public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration, IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {
        /// <summary>
        /// Thread body that keeps reading network-state messages until
        /// m_AndroidNetworkThreadRunning is cleared or a read throws. Each message is decoded field
        /// by field in a fixed order that must match the sender exactly: active interface name,
        /// data SIM character, interface records, then an optional extra Wi-Fi address. Reading one
        /// field too many or too few shifts every later read, so every change to the format must be
        /// made on both sides.
        /// </summary>
        private void AndroidNetworkChangeThread()
        {
            // The socket is created outside the try so that the finally block can close and
            // dispose it however the loop ends.
            UnixSocket socket = new UnixSocket();
            try
            {
                // Starting from "none" means the first message that names any real interface
                // counts as a change and fires the event.
                m_ActiveInterface = "none";
                AbstractUnixEndPoint endPoint = new AbstractUnixEndPoint(ANDROID_NETWORK_CHANGE_ADDRESS);
                socket.Connect(endPoint);
                while (m_AndroidNetworkThreadRunning)
                {
                    // The poll has a timeout, so the loop wakes up regularly and notices a cleared
                    // running flag even when no data arrives. The flag is checked again after the
                    // poll, so a stop request made during the wait skips reading the message.
                    if (socket.Poll(100000, SelectMode.SelectRead) && m_AndroidNetworkThreadRunning)
                    {
                        // First field: the name of the currently active interface, or "none".
                        byte[] buffer = socket.ReceiveArray();
                        string data = (string)UTF8Encoding.UTF8.GetString(buffer).Clone();
                        char sim = (char)socket.Receive8();
                        int simIndex = -1;
                        // A '-' skips TryParse and leaves -1. Any other non-digit makes TryParse
                        // fail, and because a failed TryParse writes 0 to its out value, the index
                        // is set back to -1 here. For example, '1' gives 1 and 'x' gives -1.
                        if (sim != '-' && (!int.TryParse(sim.ToString(), out simIndex)))
                            simIndex = -1;

                        // Every SIM card is told whether it is the active data SIM, so at most the
                        // cards whose SimIndex equals the parsed value are marked active.
                        foreach (ISimCard simCard in m_SimCards)
                            simCard.UpdateActiveDataSim(simIndex == simCard.SimIndex);

                        // Step 1, update IonNetInterfaces's LinkProperties
                        IonNetInterface.LinkProperties ltePropert = null;
                        List<IonNetInterface.LinkProperties> receivedLinkProperties = new List<IonNetInterface.LinkProperties>();
                        {
                            // Interface records follow, preceded by a 32-bit count. The loop uses
                            // != rather than <, so it simply runs the received count of times.
                            int receivedInterfaceCount = (int)socket.Receive32();
                            for (int j = 0; j != receivedInterfaceCount; ++j)
                            {
                                IonNetInterface.LinkProperties linkProp = new IonNetInterface.LinkProperties();
                                linkProp.InterfaceName = (string)UTF8Encoding.UTF8.GetString(socket.ReceiveArray()).Clone();
                                linkProp.Domains = (string)UTF8Encoding.UTF8.GetString(socket.ReceiveArray()).Clone();
                                // Addresses, gateways and DNS servers are each sent as a 32-bit
                                // count followed by that many raw address byte arrays. The same
                                // local variable is reused for all three counts.
                                int linkAddressCount = (int)socket.Receive32();
                                linkProp.LinkAddresses = new IonNetInterface.LinkAddress[linkAddressCount];
                                for (int k = 0; k != linkAddressCount; ++k)
                                {
                                    linkProp.LinkAddresses[k] = new IonNetInterface.LinkAddress();
                                    linkProp.LinkAddresses[k].Address = new IPAddress(socket.ReceiveArray());
                                    linkProp.LinkAddresses[k].PrefixLength = (int)socket.Receive32();
                                }
                                linkAddressCount = (int)socket.Receive32();
                                linkProp.Gateways = new IPAddress[linkAddressCount];
                                for (int k = 0; k != linkAddressCount; ++k)
                                {
                                    linkProp.Gateways[k] = new IPAddress(socket.ReceiveArray());
                                }
                                linkAddressCount = (int)socket.Receive32();
                                linkProp.DnsServers = new IPAddress[linkAddressCount];
                                for (int k = 0; k != linkAddressCount; ++k)
                                {
                                    linkProp.DnsServers[k] = new IPAddress(socket.ReceiveArray());
                                }
                                // Five flag bytes follow, in this order: Wi-Fi, Ethernet,
                                // cellular, VPN, and whether Wi-Fi details follow. Only the byte
                                // 'T' counts as set. All five are always read, even when a flag is
                                // not set.
                                if (socket.Receive8() == (byte)'T')
                                    linkProp.Transport |= IonNetInterface.TransportType.IsWifi;
                                if (socket.Receive8() == (byte)'T')
                                    linkProp.Transport |= IonNetInterface.TransportType.IsEthernet;
                                if (socket.Receive8() == (byte)'T')
                                {
                                    linkProp.Transport |= IonNetInterface.TransportType.IsCellular;
                                    // The last record flagged as cellular is kept, so that cell
                                    // information can be merged into it after parsing.
                                    ltePropert = linkProp;
                                }
                                if (socket.Receive8() == (byte)'T')
                                    linkProp.Transport |= IonNetInterface.TransportType.IsVpn;
                                if (socket.Receive8() == (byte)'T')
                                {
                                    // Wi-Fi details, read only when the fifth flag is set: SSID,
                                    // link speed, RSSI, signal strength, and finally a security
                                    // protocol name.
                                    linkProp.SSID = ((String)UTF8Encoding.UTF8.GetString(socket.ReceiveArray()).Clone());
                                    int linkSpeed = (int)socket.Receive32();
                                    linkProp.SignalRssi = (int)socket.Receive32();
                                    linkProp.SignalStrength = (int)socket.Receive32();

                                    // Invalid Signal Infos check, On Android 8.1 and lower (with old methods), it seems the returned values are always 0.
                                    if (linkSpeed < 0 || linkProp.SignalStrength == 0)
                                    {
                                        // When the link speed is negative or the strength is 0,
                                        // the band and strength come from wpa_cli instead, through
                                        // UpdateAndroidSignalInfo. A false return only produces
                                        // this warning, and the link keeps the values it received.
                                        if (!UpdateAndroidSignalInfo(linkProp))
                                            m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "SystemService::AndroidNetworkChangeThread: The Wifi interface has no name ('" + linkProp.InterfaceName + "'), please contact the developers!");
                                    }
                                    else if (linkSpeed < 5000)
                                    {
                                        // Values below 5000 select the 2.4 GHz band and all others
                                        // the 5 GHz band, the same threshold
                                        // UpdateAndroidSignalInfo applies to the frequency it
                                        // parses.
                                        linkProp.Bands = AccessPointBands.GHZ_24;
                                    }
                                    else
                                    {
                                        linkProp.Bands = AccessPointBands.GHZ_5;
                                    }

                                    // The security name is matched to the enum ignoring case. If
                                    // it does not parse, TryParse leaves Security at the enum's
                                    // default value and no error is raised.
                                    Enum.TryParse<AccessPointSecurityProtocol>(UTF8Encoding.UTF8.GetString(socket.ReceiveArray()), true, out linkProp.Security);
                                }

                                // The connected and up flags close each interface record.
                                linkProp.IsConnected = (socket.Receive8() == (byte)'T');
                                linkProp.IsUp = (socket.Receive8() == (byte)'T');
                                receivedLinkProperties.Add(linkProp);
                            }
                        }
                        // A trailing flag byte marks an extra address that is turned into a
                        // synthetic wlan0 link, connected and up, with one address and no gateways
                        // or DNS servers.
                        if (socket.Receive8() == (byte)'T')
                        {
                            //probably a wpa-supplicant change
                            IonNetInterface.LinkProperties linkProp = new IonNetInterface.LinkProperties();
                            IonNetInterface.LinkAddress address = new IonNetInterface.LinkAddress();
                            address.Address = new IPAddress(socket.ReceiveArray());
                            address.PrefixLength = (int)socket.Receive32();
                            linkProp.IsConnected = true;
                            linkProp.IsUp = true;
                            linkProp.InterfaceName = "wlan0";
                            linkProp.Transport |= IonNetInterface.TransportType.IsWifi;
                            linkProp.Bands = 0;
                            linkProp.LinkAddresses = new[] { address };
                            linkProp.Domains = string.Empty;
                            linkProp.Gateways = new System.Net.IPAddress[0];
                            linkProp.DnsServers = new System.Net.IPAddress[0];
                            receivedLinkProperties.Add(linkProp);
                            // If no active interface was reported, the synthetic wlan0 link
                            // becomes the active interface for this message.
                            if (data == "none")
                                data = (string)linkProp.InterfaceName.Clone();
                        }

                        // Cell information is merged into the cellular link before Step 2, because
                        // the interfaces receive these same LinkProperties objects. If no record
                        // was flagged cellular, ltePropert is null and the first access throws.
                        // The catch then clears the cell IP address instead.
                        if (m_CellInfo != null)
                        {
                            try
                            {
                                IPAddress addr = ltePropert.LinkAddresses.FirstOrDefault()?.Address;
                                m_CellInfo.UpdateIpAddress(addr);
                                ltePropert.CellType = m_CellInfo.Type;
                                ltePropert.Operator = m_CellInfo.Operator;
                                ltePropert.SignalStrength = m_CellInfo.SignalLevel;
                                ltePropert.SignalQuality = m_CellInfo.SignalQuality;
                            }
                            catch
                            {
                                m_CellInfo.UpdateIpAddress(null);
                            }
                        }

                        // Step 2, assign updated properties to interfaces
                        bool hasUpdates = false;
                        // The |= operator on bools does not short-circuit, so UpdateLinkProperties
                        // runs on every Android interface even after one of them reports a change.
                        // Interfaces of any other type are not touched.
                        foreach (IonNetInterface netInterface in m_NetIfList.Values)
                        {
                            if (netInterface is IonNetInterfaceAndroid)
                                hasUpdates |= ((IonNetInterfaceAndroid)netInterface).UpdateLinkProperties(receivedLinkProperties);
                            else if (netInterface is IonNetInterfaceCellularAndroid)
                                hasUpdates |= ((IonNetInterfaceCellularAndroid)netInterface).UpdateLinkProperties(receivedLinkProperties);
                        }

                        // Step 3, update the Active link so Hawaii is aware
                        bool hasActiveInterfaceUpdated = false;
                        // m_AndroidNetworkLock serializes this compare-and-set of
                        // m_ActiveInterface with any other code that takes the same lock.
                        lock (m_AndroidNetworkLock)
                        {
                            if (m_ActiveInterface != data)
                            {
                                // This is set as soon as the name differs, even if the operstate
                                // check below stops the event from firing. It still triggers the
                                // anomaly log.
                                hasActiveInterfaceUpdated = true;
                                m_Logger.Log(TraceModule.SystemService, TraceLevel.Info, "SystemService::AndroidNetworkChangeThread: Active Interface Changed from {0} to {1}", m_ActiveInterface, data);
                                string state = "";

                                // The regex removes everything except letters, digits, spaces and
                                // hyphens, so operstate output such as "up" followed by a newline
                                // compares equal to "up".
                                Regex rgx = new Regex("[^a-zA-Z0-9 -]");

                                // The name is checked with IsValidInterfaceName before it is
                                // placed into the shell command line, which reads the interface's
                                // operstate from sysfs.
                                if (!string.Equals(data, "none") && IsValidInterfaceName(data))
                                    state = LinuxHelper.ExecuteLinuxCommand("cat /sys/class/net/" + data + "/operstate");
                                // "none" and the two rmnet_data names are accepted without reading
                                // operstate. Any other interface must report "up". Otherwise
                                // m_ActiveInterface keeps its old value, so a later message with
                                // the same name is tested again.
                                if (string.Equals(data, "none") || string.Equals(data, "rmnet_data1") || string.Equals(data, "rmnet_data2") || string.Equals(rgx.Replace(state, ""), "up"))
                                {
                                    EventManagerArgs eventArgs = new EventManagerArgs(this.GetType().ToString());
                                    eventArgs[EventArgsNames.OldActiveInterface] = m_ActiveInterface;
                                    eventArgs[EventArgsNames.ActiveInterface] = data;

                                    // The old value is copied into the event arguments before
                                    // m_ActiveInterface is overwritten, so listeners receive both
                                    // the previous and the new name.
                                    m_ActiveInterface = data;
                                    // intrinsic fire
                                    EventManager.GetInstance().FireAsync(this, "System/NetworkActiveInterfaceChanged", eventArgs);
                                }
                            }
                        }


                        if (hasUpdates || hasActiveInterfaceUpdated)
                        {
                            // Anomalies are checked only when some interface or the active name
                            // changed, which keeps unchanged messages from repeating the same log
                            // lines.
                            LogAndroidNetworkInterfacesAnomalies(m_ActiveInterface, m_NetIfList, m_SimCards);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.SystemService, e);
            }
            finally
            {
                if (socket != null)
                {
                    socket.Close();
                    socket.Dispose();
                }
            }

            // The thread id is reset only after the socket has been closed, whether the loop
            // stopped normally or through an exception.
            m_AndroidNetworkThreadId = -1;
        }

        /// <summary>
        /// Accepts only non-empty names made of letters, digits, '_', '.', ':' and '-'. For
        /// example, "wlan0" passes, while "eth0 x" or "eth0;x" fails. Both shell commands in this
        /// file use this check first.
        /// </summary>
        private static bool IsValidInterfaceName(string interfaceName)
        {
            return !string.IsNullOrEmpty(interfaceName) && Regex.IsMatch(interfaceName, "^[A-Za-z0-9_.:-]+$");
        }

        private static bool HasValidNonApipaIp(IonNetInterface netInterface)
        {
            return netInterface != null && netInterface.IPv4Address != "0.0.0.0" && !netInterface.IPv4Address.StartsWith("169.254");
        }

        /// <summary>
        /// True for a present interface whose IPv4 address is link-local (APIPA), which usually
        /// means DHCP gave no address.
        /// </summary>
        private static bool HasApipaIp(IonNetInterface netInterface)
        {
            return netInterface != null && netInterface.IPv4Address.StartsWith("169.254");
        }

        /// <summary>
        /// Only writes error logs for combinations that should not occur: missing Ethernet or Wi-Fi
        /// interfaces, a real IP address on Wi-Fi or Ethernet while cellular is active, or a
        /// link-local-only Wi-Fi or Ethernet while a SIM is connected but cellular is not active.
        /// Nothing is changed.
        /// </summary>
        private void LogAndroidNetworkInterfacesAnomalies(string activeInterface, Dictionary<string, IonNetInterface> netIfList, List<ISimCard> simCards)
        {
            // Cellular counts as connected when any SIM card reports DataState.Connected.
            bool lteIsConnected = simCards.Any(x => x.DataState == DataState.Connected);

            IonNetInterface eth0 = netIfList.Values.FirstOrDefault(net => net.InterfaceType == NetworkInterfaceType.Ethernet);
            IonNetInterface wifi = netIfList.Values.FirstOrDefault(net => net.InterfaceType == NetworkInterfaceType.Wireless80211);

            // Cellular is treated as active only when the active interface is named rmnet_data1 or
            // rmnet_data2, the same names the active-interface check accepts without operstate.
            bool isLteActive = activeInterface == "rmnet_data1" || activeInterface == "rmnet_data2";
            // A missing Ethernet interface is not reported on boards where BoardInfoWrapper
            // reports IsEvraLix1 or IsEvraLix2.
            if (eth0 == null && !BoardInfoWrapper.IsEvraLix1() && !BoardInfoWrapper.IsEvraLix2())
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: the ethernet network interface could not be found, please contact the developers!");
            }

            if (wifi == null)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: the wifi network interface could not be found, please contact the developers!");
            }

            if (isLteActive && HasValidNonApipaIp(wifi))
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: We have an IP address on the wifi, but the active interface is rmnet_data, please contact the developers!");
            }

            if (isLteActive && HasValidNonApipaIp(eth0))
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: We have an IP address on the ethernet, but the active interface is rmnet_data, please contact the developers!");
            }

            if (HasApipaIp(eth0) && lteIsConnected && !isLteActive)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: We currently have an apipa ethernet connection and a connected lte simcard, but the lte is not the current active interface, please contact the developers!");
            }

            if (HasApipaIp(wifi) && lteIsConnected && !isLteActive)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Error, "SystemService::LogAndroidNetworkInterfacesAnomalies: We currently have an apipa wifi connection and a connected lte simcard, but the lte is not the current active interface, please contact the developers!");
            }
        }

        /// <summary>
        /// Fills in the band and SignalStrength of a Wi-Fi link from the output of wpa_cli
        /// signal_poll. Returns true only if both an RSSI line and a FREQUENCY line were parsed.
        /// SignalRssi is not changed.
        /// </summary>
        private bool UpdateAndroidSignalInfo(IonNetInterface.LinkProperties wifiLink)
        {
            string interfaceName = wifiLink?.InterfaceName;
            // Names that are empty, contain "null" in any letter case, or fail
            // IsValidInterfaceName are rejected before any command runs.
            if (string.IsNullOrEmpty(interfaceName) || interfaceName.ToLower().Contains("null") || !IsValidInterfaceName(interfaceName))
                return false;

            bool hasUpdated = false;

            string result = LinuxHelper.ExecuteLinuxCommand("wpa_cli -i " + interfaceName + " signal_poll");
            try
            {
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // -127 and -1 are start values that mean "not found". Unless both are replaced
                    // by parsed lines, nothing on the link changes.
                    int RSSI = -127;
                    int frequency = -1;

                    // Output is split into non-empty lines of the form KEY=value. A value that
                    // int.Parse rejects throws, and the catch below logs it and returns false.
                    string[] lines = result.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i].StartsWith("RSSI"))
                        {
                            RSSI = int.Parse(lines[i].Split('=')[1]);
                        }
                        else if (lines[i].StartsWith("FREQUENCY"))
                        {
                            frequency = int.Parse(lines[i].Split('=')[1]);
                        }
                    }

                    // Only if both values were found: a frequency below 5000 gives 2.4 GHz,
                    // otherwise 5 GHz.
                    if (-127 != RSSI && -1 != frequency)
                    {
                        if (frequency < 5000)
                        {
                            wifiLink.Bands = AccessPointBands.GHZ_24;
                        }
                        else
                        {
                            wifiLink.Bands = AccessPointBands.GHZ_5;
                        }
                        // RSSI is mapped to a 0 to 99 strength: -100 or lower gives 0, -55 or
                        // higher gives 99, and values between scale linearly with integer
                        // division. For example, RSSI -70 gives (30 * 99) / 45 = 66.
                        if (RSSI <= -100)
                            wifiLink.SignalStrength = 0;
                        else if (RSSI >= -55)
                            wifiLink.SignalStrength = 99;
                        else
                            wifiLink.SignalStrength = ((RSSI - -100) * 99) / (45);
                        hasUpdated = true;
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Exception, "Exception processing Wifi signal {0}", e.ToString());
            }

            return hasUpdated;
        }

        /// <summary>
        /// Builds the interface list for this board type and assigns keys networkinterface_N in
        /// order. eth0 is always tried, while eth1 and Wi-Fi are tried only when board info
        /// returned a MAC other than all zeros. The index goes up only after an interface was
        /// created, so keys stay without gaps. USB Ethernet adapters come next, and finalization is
        /// always called at the end.
        /// </summary>
        private void InitializeDecoderNetwork()
        {
            // Now initialize the network adapters
            int index = 1;
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ALL);
            BoardInfoMacAddress mac = default(BoardInfoMacAddress), lteMac = default(BoardInfoMacAddress), wifiMac = default(BoardInfoMacAddress);

            // eth0 and maybe eth1
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.ETHERNET0, ref mac);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.ETHERNET1, ref lteMac);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.WIRELESS, ref wifiMac);
            try
            {
                m_NetIfList[string.Format("networkinterface_{0}", index)] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, index, "eth0", mac.ToString(), true, false, NetworkInterfaceType.Ethernet, false);
                ++index;
            }
            catch (Exception)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", mac.ToString());
            }
            if (string.Compare(lteMac.ToString(), "00-00-00-00-00-00", true) != 0)
            {
                try
                {
                    m_NetIfList[string.Format("networkinterface_{0}", index)] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, index, "eth1", lteMac.ToString(), true, false, NetworkInterfaceType.Ethernet, false);
                    ++index;
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", mac.ToString());
                }
            }
            if (string.Compare(wifiMac.ToString(), "00-00-00-00-00-00", true) != 0)
            {
                try
                {
                    m_NetIfList[string.Format("networkinterface_{0}", index)] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, index, "Wireless", wifiMac.ToString(), true, false, NetworkInterfaceType.Wireless80211, false);
                    ++index;
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", wifiMac.ToString());
                }
            }

            try
            {
                List<NetworkConfiguration> nic = Configuration.RetrieveList<NetworkConfiguration>("NetworkInterface");
                // USB adapters without a saved configuration are numbered after both the onboard
                // interfaces and the highest saved unique id. For example, two onboard interfaces
                // leave index 3, and saved ids up to 5 raise it to 6. With no saved
                // configurations, Max throws, and the empty catch skips the USB scan and the event
                // hookup.
                index = Math.Max(index, nic.Max(x => x.GetUniqueIdInt()) + 1);

                foreach (NetworkInterface usbNetInterface in UsbNetworkAdapterHelper.ScanUsbAdapters(NetworkInterfaceType.Ethernet))
                {
                    // BitConverter formats the MAC as dash-separated hex pairs, the same form used
                    // for the board MAC strings compared above.
                    string mac_ = System.BitConverter.ToString(usbNetInterface.GetPhysicalAddress().GetAddressBytes());
                    NetworkConfiguration netConfig = nic.FirstOrDefault(x => x.IsMatch(usbNetInterface.Id, mac_));
                    // An adapter that matches a saved configuration by id or MAC keeps its saved
                    // unique id as its key. Only unmatched adapters use up the running index.
                    if (netConfig != null)
                    {
                        // We found a config for Interface; use the UniqueId from netConfig
                        m_NetIfList[$"networkinterface_{netConfig.UniqueId}"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, netConfig.GetUniqueIdInt(), "USB-To-Ethernet", mac_, true, false, NetworkInterfaceType.Ethernet,true);
                    }
                    else
                    {
                        m_NetIfList[$"networkinterface_{index}"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, index, "USB-To-Ethernet", mac_, true, false, NetworkInterfaceType.Ethernet,true);
                        ++index;
                    }
                }

                // The handler is attached before events are enabled, so no adapter change can be
                // raised before a handler exists.
                UsbNetworkAdapterHelper.USBAdapterChanged += DecoderUsbAdapterChanged;
                UsbNetworkAdapterHelper.EnableUsbAdapterEvents();
            }
            catch { }

            FinalizeNetworkInitialization();
        }

        /// <summary>
        /// Handles a USB Ethernet adapter appearing at run time. The key is the saved unique id for
        /// a known adapter, otherwise one past the highest saved id. The interface is added only if
        /// the adapter is really present by id or MAC, a MAC was given, and the key is still free.
        /// Whenever the key exists afterwards, a synchronous Configuration/ConfigurationChanged
        /// event for its "Enabled" property tells listeners about it.
        /// </summary>
        private void DecoderUsbAdapterChanged(object sender, UsbNetworkAdapterEventArgs e)
        {
            int index = 1;
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ALL);

            List<NetworkConfiguration> nic = Configuration.RetrieveList<NetworkConfiguration>("NetworkInterface");
            NetworkConfiguration netConfig = nic.FirstOrDefault(x => x.IsMatch(e.InterfaceGuid, e.InterfaceMacAddress));
            NetworkInterface netIface = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(x =>
              x.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
              (x.Id == e.InterfaceGuid || System.BitConverter.ToString(x.GetPhysicalAddress().GetAddressBytes()) == e.InterfaceMacAddress));

            if (netConfig != null)
            {
                index = netConfig.GetUniqueIdInt();
            }
            else
            {
                // Like the startup path, this throws when there are no saved configurations. Here
                // nothing catches it inside this handler.
                index = Math.Max(index, nic.Max(x => x.GetUniqueIdInt()) + 1);
            }

            if (netIface != null && e.InterfaceMacAddress != null && !m_NetIfList.ContainsKey($"networkinterface_{index}"))
            {
                // m_DiscoveryLock serializes the write to m_NetIfList with other code that takes
                // the same lock. The ContainsKey check before it runs outside the lock.
                lock (m_DiscoveryLock)
                {
                    m_NetIfList[$"networkinterface_{index}"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, index, "USB-To-Ethernet", e.InterfaceMacAddress, true, false, NetworkInterfaceType.Ethernet, true);
                }
            }

            if (m_NetIfList.ContainsKey($"networkinterface_{index}"))
            {
                // Notify Hawaii, that the Adapter is available afer reboot
                IonNetInterface ioNetInterface = m_NetIfList[$"networkinterface_{index}"];
                // The change entry describes the interface's "Enabled" property under the
                // alternate name ComponentName.enabled, which is how listeners find the setting
                // that changed.
                PropertyDescription propDescription = new PropertyDescription("Enabled", ioNetInterface.ComponentName + ".enabled", 0);
                List<ConfigurationChangedInfo> changes = new List<ConfigurationChangedInfo>();
                changes.Add(new ConfigurationChangedInfo()
                {
                    Instance = netIface,
                    AttributeName = propDescription.AlternateName,
                    PropertyName = propDescription.Name,
                    PropInfo = propDescription.PropertyInfo
                });

                EventManagerArgs eventArgs = new EventManagerArgs(this.ToString());
                eventArgs["ChangedList"] = changes;
                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
            }
        }

        /// <summary>
        /// Uses fixed keys networkinterface_1 to networkinterface_4 for eth0, eth1, Wi-Fi and
        /// cellular. A key stays unused when its interface is skipped or fails, so keys can have
        /// gaps.
        /// </summary>
        private void InitializePVGNetwork()
        {
            // Now initialize the network adapters
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ALL);
            BoardInfoMacAddress mac = default(BoardInfoMacAddress), lteMac = default(BoardInfoMacAddress), wifiMac = default(BoardInfoMacAddress);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.ETHERNET0, ref mac);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.ETHERNET1, ref lteMac);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.UNAVAILABLE, BoardInfoCpu.UNAVAILABLE, BoardInfoNetIf.WIRELESS, ref wifiMac);

            try
            {
                m_NetIfList["networkinterface_1"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "eth0", mac.ToString(), true, false, false);
            }
            catch (Exception)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", mac.ToString());
            }
            if (string.Compare(lteMac.ToString(), "00-00-00-00-00-00", true) != 0)
            {
                try
                {
                    m_NetIfList["networkinterface_2"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 2, "eth1", lteMac.ToString(), true, false, false);
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", lteMac.ToString());
                }
            }
            if (string.Compare(wifiMac.ToString(), "00-00-00-00-00-00", true) != 0)
            {
                try
                {
                    m_NetIfList["networkinterface_3"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 3, "Wireless", wifiMac.ToString(), true, false, NetworkInterfaceType.Wireless80211, false);
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", wifiMac.ToString());
                }
            }
            try
            {
                // The cellular interface is created with an all-zero MAC and is stored only when
                // the factory returns a non-null object.
                IonNetInterface netInterface = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 4, "Cellular", "00-00-00-00-00-00", true, false, NetworkInterfaceType.Wwanpp, false);
                if (netInterface != null)
                {
                    m_NetIfList["networkinterface_4"] = netInterface;
                }
            }
            catch (Exception)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Cellular network interface is missing.");
            }

            FinalizeNetworkInitialization();
        }
        /// <summary>
        /// Shared last step of every initializer. It must run after m_NetIfList has been filled,
        /// because it works on all listed interfaces.
        /// </summary>
        private void FinalizeNetworkInitialization()
        {
            // The hardware steps run only on real boards, neither in the emulator nor on a GENERIC
            // board type. m_NetworkInitialized is set in every case.
            if (!ConfigurationSettings.GetInstance().IsEmulator && BoardInfoWrapper.GetBoardType(BoardInfoBoard.UNAVAILABLE) != BoardInfoBoardType.GENERIC)
            {
                foreach (IonNetInterface netInterface in m_NetIfList.Values)
                {

                    // Interfaces are reset only while m_ResetNetworkConfiguration is set. The flag
                    // is cleared afterwards, so a reset happens at most once even if finalization
                    // runs again.
                    if (m_ResetNetworkConfiguration)
                    {
                        netInterface.Reset();
                    }
                }

                // Set that the next time we are in this function, we will not reset
                m_ResetNetworkConfiguration = false;

                foreach (IonNetInterface netInterface in m_NetIfList.Values)
                {
                    // Only the first interface with ICC enabled refreshes ICC information, and the
                    // break stops the search there.
                    if (netInterface.IccEnabled)
                    {
                        netInterface.RefreshIccInformation();
                        break;
                    }
                }

                // Static routes are refreshed after the interfaces have been created and possibly
                // reset, so the routes apply to the current interfaces.
                this.RefreshStaticRoutes();

                // Refresh following information only once the FBWF has been enabled
                if (IonIO.IsFBWFEnabled)
                {
                    // TimeSync feature was relocated to SystemService.NTPServerAddress
                    this.NTPServerAddress = this.NTPServerAddress;
                }
            }

            // m_NetworkInitialized is set last, after the log line and all refresh steps.
            m_Logger.Log(TraceModule.SystemService, TraceLevel.Info, "Network components initialized.");

            m_NetworkInitialized = true;
        }

        /// <summary>
        /// Initialize the branozo network
        /// </summary>
        private void InitializeBranoZoDeviceNetwork()
        {
            // Now initialize the network adapters
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ALL);
            // This board has a single eth0 interface whose MAC comes from the OverrideMacAddress
            // setting rather than from board info.
            var config = ConfigurationSettings.GetInstance();

            try
            {
                string netKey = "networkinterface_1";
                m_NetIfList[netKey] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "eth0", config.OverrideMacAddress, true, false, false);
                // Finalization runs inside the try. If creating the interface throws, finalization
                // is skipped and m_NetworkInitialized stays unchanged. An exception thrown during
                // finalization is also logged as a missing interface.
                FinalizeNetworkInitialization();
            }
            catch (Exception)
            {
                m_Logger.Log(TraceModule.SystemService, TraceLevel.Warning, "Network interface is missing: {0}.", config.OverrideMacAddress);
            }
        }
    }
}
