/*
 * Discovers the board's network adapters and stores them in m_NetIfList under keys
 * networkinterface_N, choosing which adapters exist, their labels and their numbering by emulator
 * mode and board type, then calls FinalizeNetworkInitialization. Other methods read those entries:
 * one logs each interface's settings, one returns them to callers, and others find one by OS
 * adapter name or by the local endpoint of the current call. Two configured static routes are
 * reapplied through the route command. A timer callback and a pooled worker share m_NtpMonitorBusy
 * so only one NTP check runs at a time; the worker reads the peer offset from ntpdc and moves the
 * clock, in seconds, when the offset's whole part is beyond 3.
 */
namespace Ion.Services.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.TimerManager;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.Data;
    using System.Net.NetworkInformation;
    using TraceLevel = Ion.Framework.Logging.TraceLevel;

    //DeclaredEvents

    /// <summary>
    /// Provides access to the main system properties of the device (name,
    /// clock, network, etc.).
    /// </summary>
    public sealed partial class SystemService : BaseService, ISystemService, IService, INetworkConfiguration, IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {
        #region Private methods
        /// <summary>
        /// To accomodate the different hardware platforms supported by Altetix, the
        /// <i>InitializeNetwork</i> method uses different approaches to create the
        /// available broadband interfaces, depending on the underlying hardware.
        /// </summary>
        private void InitializeNetwork()
        {
            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Initializing network components...");

            // Twelve MAC slots are read for board 0, CPU 0: ten Ethernet indexes and two Wi-Fi.
            // Each starts as a fresh value and is filled through the ref argument; the branches
            // below decide which slots become interfaces.
            BoardInfoMacAddress macEth0 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth1 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth2 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth3 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth4 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth5 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth6 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth7 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth8 = new BoardInfoMacAddress();
            BoardInfoMacAddress macEth9 = new BoardInfoMacAddress();
            BoardInfoMacAddress macWifi1 = new BoardInfoMacAddress();
            BoardInfoMacAddress macWifi2 = new BoardInfoMacAddress();

            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index0, ref macEth0);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index1, ref macEth1);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index2, ref macEth2);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index3, ref macEth3);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index4, ref macEth4);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index5, ref macEth5);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index6, ref macEth6);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index7, ref macEth7);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index8, ref macEth8);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Index9, ref macEth9);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Wifi1, ref macWifi1);
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.Index0, BoardInfoCpu.Index0, BoardInfoNetIf.Wifi2, ref macWifi2);

            List<BoardInfoMacAddress> _macAddresses = new List<BoardInfoMacAddress>();
            _macAddresses.Add(macEth0);
            _macAddresses.Add(macEth1);
            _macAddresses.Add(macEth2);
            _macAddresses.Add(macEth3);
            _macAddresses.Add(macEth4);
            _macAddresses.Add(macEth5);
            _macAddresses.Add(macEth6);
            _macAddresses.Add(macEth7);
            _macAddresses.Add(macEth8);
            _macAddresses.Add(macEth9);
            

            // The board type picks the branch below on real hardware and is also passed to the
            // factory for every interface created.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Index0);
            
            // In the emulator, slot Eth0 always becomes interface 1, labelled Front, with no
            // all-zero check; only the Wi-Fi slot is skipped when its address is all zeros.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                // A factory exception is logged as a missing interface and initialization goes on,
                // so one failing adapter does not stop the others from being registered.
                try
                {
                    m_NetIfList["networkinterface_1"] = IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "Front", macEth0.ToString(), true, false, false);
                }
                catch
                {
                    m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth0.ToString());
                }

                // Wi-Fi takes key networkinterface_3 here, so key 2 is never assigned in the
                // emulator path.
                int i = 3;

                // An address that formats as all zeros is treated as an absent adapter.
                if (String.Compare(macWifi1.ToString(), "00-00-00-00-00-00", true) != 0)
                {
                    try
                    {
                        m_NetIfList[string.Format("networkinterface_{0}", i)] = 
                            IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "Wireless", macWifi1.ToString(), true, false, NetworkInterfaceType.Wireless80211, false);
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macWifi1.ToString());
                    }
                }
            }
            else
            {
                //  To make it possible to change the mac address of the M0 out of the SAMPLE_DATA partition in eMMC,
                //  we need to run the devcon command here on M0's version of Windows Embedded Standard
                IonVersion boardVersionM0 = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Index0);
                
                // On this board devcon is run first, then slot Eth0 becomes interface 1 named
                // eth0.
                if (boardType == BoardInfoBoardType.IBX131M0)
                {
                    // devcon runs hidden and without the shell. The wait is capped at 5000 ms,
                    // after which initialization continues whether or not the command has
                    // finished. An exception from Process.Start is not caught here and ends
                    // InitializeNetwork before the later steps.
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.UseShellExecute = false;
                    info.FileName = "devcon";
                    info.Arguments = "enable =net **VEN_8086 DEV_10D3**";

                    using (Process process = Process.Start(info))
                    {
                        process.WaitForExit(5000);
                    }

                    try
                    {
                        m_NetIfList["networkinterface_1"] =
                            IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "eth0", macEth0.ToString(), true, true, false);
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth0.ToString());
                    }
                }
                else if (boardType == BoardInfoBoardType.L4XX1)
                {
                    // Keys are numbered densely over the present adapters: i advances only for a
                    // slot whose address is not all zeros, while the labels ETH1 to ETH6 stay tied
                    // to the slot. For example, if Eth0 is all zeros and Eth1 is present, Eth1 is
                    // stored as networkinterface_1 with label ETH2. The counter also advances when
                    // the factory throws, so a failed adapter leaves its key unused.
                    int i = 1;

                    if (String.Compare(macEth0.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH1", macEth0.ToString(), true, false, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth0.ToString());
                        }

                        i++;
                    }

                    if (String.Compare(macEth1.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH2", macEth1.ToString(), true, false, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth1.ToString());
                        }

                        i++;
                    }

                    if (String.Compare(macEth2.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH3", macEth2.ToString(), true, false, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth2.ToString());
                        }

                        i++;
                    }

                    if (String.Compare(macEth3.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH4", macEth3.ToString(), true, false, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth3.ToString());
                        }

                        i++;
                    }

                    // Both Wi-Fi slots are created as Wireless80211 interfaces but keep the labels
                    // ETH5 and ETH6, numbered after however many Ethernet slots were present.
                    if (String.Compare(macWifi1.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH5", macWifi1.ToString(), true, false, NetworkInterfaceType.Wireless80211, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macWifi1.ToString());
                        }

                        i++;
                    }

                    if (String.Compare(macWifi2.ToString(), "00-00-00-00-00-00", true) != 0)
                    {
                        try
                        {
                            m_NetIfList[string.Format("networkinterface_{0}", i)] =
                                IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, i, "ETH6", macWifi2.ToString(), true, false, NetworkInterfaceType.Wireless80211, false);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macWifi2.ToString());
                        }

                        i++;
                    }
                }
                else if (boardType == BoardInfoBoardType.M0)
                {
                    // Slot Eth1 becomes interface 1 named eth1, and slot Eth0 becomes interface 2
                    // named eth0.
                    try
                    {
                        m_NetIfList["networkinterface_1"] =
                            IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "eth1", macEth1.ToString(), true, false, false);
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth0.ToString());
                    }

                    try
                    {
                        // Only board revision 1 makes eth0 public. The two flags after the MAC are
                        // passed as opposites, so revision 1 gives false then true, and any other
                        // revision gives true then false.
                        bool isPublic = false;

                        if (boardVersionM0.Revision == 1)
                        {
                            isPublic = true;
                        }

                        m_NetIfList["networkinterface_2"] =
                            IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 2, "eth0", macEth0.ToString(), !isPublic, isPublic, false);
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth1.ToString());
                    }
                }
                else if (boardType == BoardInfoBoardType.MX1 || boardType == BoardInfoBoardType.MX2)
                {
                    // On MX1 and MX2 no board MAC is used for the interface; the address comes
                    // from the configured override.
                    try
                    {
                        string overrideMac = ConfigurationSettings.GetInstance().OverrideMacAddress;
                        // The first twelve characters of the override are used, grouped in
                        // pairs with dashes. For example, "0A1B2C3D4E5F" becomes "0A-1B-2C-3D-4E-5F". A
                        // value shorter than twelve characters throws, which is logged as a missing
                        // interface.
                        overrideMac = string.Format("{0}{1}-{2}{3}-{4}{5}-{6}{7}-{8}{9}-{10}{11}",
                            overrideMac[0], overrideMac[1], overrideMac[2], overrideMac[3],
                            overrideMac[4], overrideMac[5], overrideMac[6], overrideMac[7],
                            overrideMac[8], overrideMac[9], overrideMac[10], overrideMac[11]);

                        m_NetIfList["networkinterface_1"] =
                            IonNetInterfaceFactory.GetInterface(m_NetworkInfo, boardType, 1, "eth1", overrideMac, true, false, false);
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Misc, TraceLevel.Warning, "Network interface is missing: {0}.", macEth0.ToString());
                    }
                }
            }

            // Reached after a branch completes, including a board type that matches none of the
            // branches and so adds nothing.
            FinalizeNetworkInitialization();
        }

        /// <summary>
        /// Writes one Info entry per stored interface, with message heading each entry to mark
        /// which stage the snapshot belongs to.
        /// </summary>
        private void LogNetworkConfiguration(String message)
        {
            foreach (var netIf in m_NetIfList.Values)
            {
                // Flags always start with Public or Private, Icc appears only when enabled, and
                // the disabled and disconnected states are starred. For example, a public,
                // enabled, disconnected interface without Icc gives Public, Enabled,
                // *Disconnected*.
                string flags = string.Format("{0}{1}{2}{3}",
					netIf.Public ? "Public" : "Private",
					netIf.IccEnabled ? ", Icc" : "",
					netIf.Enabled ? ", Enabled" : ", *Disabled*",
					netIf.IsConnected ? ", Connected" : ", *Disconnected*");

                // A null MAC prints as unknown; the other fields go to the format as they are, so
                // a null address prints as empty text.
                m_Logger.Log(TraceModule.Misc, TraceLevel.Info,
                    "Network Configuration - {0}:\r\n      " +
                    "Interface    : {1}\r\n      " +
                    "Device       : {2}\r\n      " +
                    "Type         : {3}\r\n      " +
                    "Flags        : {4}\r\n      " +
                    "MAC Address  : {5}\r\n      " +
                    "DHCP Enabled : {6}\r\n      " +
                    "Ipv4Address  : {7}\r\n      " +
                    "Subnet       : {8}\r\n      " +
                    "Gateway      : {9}\r\n      " +
                    "DNS Servers  : {10}, {11}\r\n",
                    message, netIf.InterfaceName, netIf.DeviceName, netIf.InterfaceType.ToString(), flags,
                    (netIf.MacAddress == null) ? "unknown" : netIf.MacAddress, netIf.DHCPv4Enabled ? "Yes" : "No",
                    netIf.IPv4Address, netIf.IPv4SubnetMask, netIf.IPv4Gateway, netIf.IPv4PrimaryDNS,
                    netIf.IPv4SecondaryDNS);
            }
        }

        /// <summary>
        /// Gets the available network interfaces.
        /// </summary>
        /// <returns>Returns a sequence of <i>INetworkInterface</i> that contains all
        /// network interfaces.</returns>
        public IEnumerable<INetworkInterface> GetNetworkInterfaces()
        {
            // AsEnumerable makes no copy; callers get the sequence Values yields, typed as
            // IEnumerable<INetworkInterface>.
            return m_NetIfList.Values.AsEnumerable();
        }

        /// <summary>
        /// Returns the IPv4 statistics of the first OS adapter whose Name equals InterfaceName
        /// exactly (ordinal, case-sensitive), or null when no adapter has that name.
        /// </summary>
        private IPv4InterfaceStatistics GetNetworkInterfaceStats(IonNetInterface adapter)
        {
            IPv4InterfaceStatistics intStats = null;

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.Name == adapter.InterfaceName)
                {
                    intStats = ni.GetIPv4Statistics();
                    break;
                }
            }

            return intStats;
        }
       
        /// <summary>
        /// Finds the interface the current call arrived on. The lep entry is read only when the
        /// call context holds a tid entry, and it is compared case-insensitively with each
        /// interface's IPv4Address. Returns null without a tid or when nothing matches; a lep entry
        /// that is not a string throws on the cast.
        /// </summary>
        private IonNetInterface GetContextualNetworkInterface()
        {
            IonNetInterface netIf = null;

            if (AltetixCallContext.GetInstance()["tid"] != null)
            {
                String localEndpoint = (String)AltetixCallContext.GetInstance()["lep"];

                foreach (IonNetInterface ni in m_NetIfList.Values)
                {
                    if (String.Compare(ni.IPv4Address, localEndpoint, true) == 0)
                    {
                        netIf = ni;
                        break;
                    }
                }
            }

            return netIf;
        }

        private void AddStaticNetworkRoute(IPAddress dest, IPAddress mask, IPAddress gateway)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.FileName = "route";
            info.Arguments = string.Format("ADD {0} MASK {1} {2}", dest, mask, gateway);

            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// The DELETE command carries only the destination. Like the add, it blocks until route
        /// exits, and its exit code is not read.
        /// </summary>
        private void RemoveStaticNetworkRoute(IPAddress dest, IPAddress mask, IPAddress gateway)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.FileName = "route";
            info.Arguments = string.Format("DELETE {0}", dest);

            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Each route setting holds dest;mask;gateway, and the value ;; means the route is unset. A
        /// set route is deleted by destination before being added again with its current mask and
        /// gateway.
        /// </summary>
        private void RefreshStaticRoutes()
        {
            if (StaticNetworkRoute1 != ";;")
            {
                String[] routeInfo = StaticNetworkRoute1.Split(';');

                IPAddress _dest = IPAddress.Parse(routeInfo[0]);
                IPAddress _mask = IPAddress.Parse(routeInfo[1]);
                IPAddress _gateway = IPAddress.Parse(routeInfo[2]);

                RemoveStaticNetworkRoute(_dest, _mask, _gateway);
                AddStaticNetworkRoute(_dest, _mask, _gateway);
            }

            if (StaticNetworkRoute2 != ";;")
            {
                String[] routeInfo = StaticNetworkRoute2.Split(';');

                IPAddress _dest = IPAddress.Parse(routeInfo[0]);
                IPAddress _mask = IPAddress.Parse(routeInfo[1]);
                IPAddress _gateway = IPAddress.Parse(routeInfo[2]);

                RemoveStaticNetworkRoute(_dest, _mask, _gateway);
                AddStaticNetworkRoute(_dest, _mask, _gateway);
            }
        }
        #endregion

        /// <summary>
        /// Holds 0 while no NTP check is running and 1 while one is. It is changed only through
        /// Interlocked, so the timer callback and the worker see the same value.
        /// </summary>
        private int m_NtpMonitorBusy;

        /// <summary>
        /// This timer call back can be re-entrant if time sync runs slow
        /// </summary>
        private void NtpMonitorCallback(object context, TimerEventArgs args)
        {
            try
            {
                // The guard prevents overlapping runs. While a worker thread is still busy, the
                // busy flag stays set and later timer ticks return without starting another one.
                if (System.Threading.Interlocked.CompareExchange(ref m_NtpMonitorBusy, 1, 0) != 0)
                {
                    return;
                }

                // take the hit of having a thread for this
                IThreadManager threadManager = ThreadManager.GetInstance();
                // The worker is NtpMonitorCallbackThread, which clears the busy flag itself when
                // it finishes. The returned id is stored even when it is -1.
                int threadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "NtpMonitor", NtpMonitorCallbackThread, true);
                // With no worker started (pool full), the busy flag is cleared so the next tick tries again.
                if (threadId == -1)
                {
                    System.Threading.Interlocked.Exchange(ref m_NtpMonitorBusy, 0);
                }
                m_NtpMonitorThreadId = threadId;
            }
            catch (Exception ex)
            {
                System.Threading.Interlocked.Exchange(ref m_NtpMonitorBusy, 0);
                m_Logger.Log(TraceModule.Misc, TraceLevel.Error, "NtpMonitorCallback exception {0}", ex.ToString());
            }
        }

        /// <summary>
        /// This is a hot mess. Mono's NTP package doesn't have the ability to get results in machine parsable form,
        /// and the tool has been deprecated, so we have to pull it from Linux and pars it ourselves here
        /// </summary>
        void NtpMonitorCallbackThread()
        {
            try
            {
                // The server comes from DHCP in fromdhcp mode and from the configured address in
                // every other mode.
                var ntpAddress = string.Empty;

                if (NtpServerMode == NtpServerMode.fromdhcp)
                {
                    ntpAddress = DhcpNTPServerAddress;
                }
                else
                {
                    ntpAddress = NTPServerAddress;
                }

                if (string.IsNullOrWhiteSpace(ntpAddress) || (string.Compare(ntpAddress, "0.0.0.0") == 0))
                {
                    return;
                }

                // The address is spliced into a command line, so any character other than a
                // letter, digit, dot, hyphen or colon ends the run; quotes and spaces never reach
                // the command text. char.IsLetterOrDigit also accepts non-ASCII letters.
                if (ntpAddress.Any(ch => !char.IsLetterOrDigit(ch) && ch != '.' && ch != '-' && ch != ':'))
                {
                    return;
                }

                var ntpInfo = LinuxHelper.ExecuteLinuxCommand("ntpdc -c \"showpeer " + ntpAddress + "\" 127.0.0.1");
                if (ntpInfo == null)
                {
                    return;
                }

                // Splitting on both carriage return and newline handles either line ending, and
                // the empty pieces this leaves fail both prefixes and drop out. Exactly one offset
                // line and one originate line are needed, in either order; two lines with the same
                // prefix reach the final else and end the run.
                var lines = ntpInfo.Split('\n', '\r').Where(line => line.StartsWith("offset") || line.StartsWith("originate timestamp:")).ToList();
                if (lines.Count() != 2)
                {
                    return;
                }

                string offsetLine = null;
                string originateLine = null;
                if (lines[0].StartsWith("offset") && lines[1].StartsWith("originate timestamp:"))
                {
                    offsetLine = lines[0];
                    originateLine = lines[1];
                }
                else if (lines[1].StartsWith("offset") && lines[0].StartsWith("originate timestamp:"))
                {
                    offsetLine = lines[1];
                    originateLine = lines[0];
                }
                else
                {
                    return;
                }

                // only check the timestamp
                var dateTmp = originateLine.Split(',')[1];

                // dateTmp is the text between the first and second commas of the originate line; a
                // line without a comma throws, and the catch logs it.
                bool newPoll = false;
                DateTime result;

                // A poll counts as new only when its timestamp parses, differs from
                // NTP_TIMESTAMP_NULL and is later than the last one accepted, so one peer record
                // is never applied twice. m_LastNtpPoll is updated before the offset is read, so a
                // poll whose offset fails to parse is still marked as seen.
                if (DateTime.TryParse(dateTmp, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal, out result) &&
                    result != NTP_TIMESTAMP_NULL && result > m_LastNtpPoll) // Filter out db null values (1/1/1900)
                {
                    newPoll = true;
                    m_LastNtpPoll = result;
                }

                if (!newPoll)
                {
                    return;
                }

                // Get the integer part of the offset
                var offsetstr = offsetLine.Split(' ', ',', '.')[1];
                // Only the whole part is used: for a line such as offset -5.250000, the split
                // gives offset, -5 and 250000, so offset is -5. Extra spaces after the word offset
                // make element 1 empty, and long.Parse then throws into the catch.
                long offset = long.Parse(offsetstr);

                // Ignore minor offsets (up to 3)
                if (Math.Abs(offset) <= 3)
                {
                    return;
                }

                m_Logger.Log(TraceModule.Misc, TraceLevel.Info, "NtpMonitorCallback Time offset of {0}, adjusting", offsetstr);
                // The correction is added to the current UTC time: an offset of -5 sets the clock
                // five seconds before now, and an offset of 7 sets it seven seconds after. The new
                // time is passed on as an invariant-culture string.
                DateTime now = DateTime.UtcNow;
                var newDate = now.AddSeconds(offset);

                // CurrentDateTime is localized in Shim
                CurrentDateTime = newDate.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Misc, TraceLevel.Error, "NtpMonitorCallback exception {0}", ex.ToString());
            }
            finally
            {
                // The id and busy flag are reset in finally so that every exit path, including the early returns
                // and exceptions, allows the next timer tick to start a new run.
                m_NtpMonitorThreadId = -1;
                System.Threading.Interlocked.Exchange(ref m_NtpMonitorBusy, 0);
            }
        }
    }
}
