/*
 * Exposes a mobile broadband (MBN) cellular adapter as a network interface whose cell type,
 * operator, signal and IPv4 address are read live on each property access. The constructor runs
 * InitInternal, which picks the first MBN interface, records its MAC address and a SIM entry, and
 * starts the net watcher; DisposeInternal stops it. NetWatcherThread polls the adapter every two
 * seconds, refreshes m_IsEnabled, m_IsConnected and m_IsConnectedToInternet, and fires
 * System/IpChange and System/NetworkConnectionStatusChanged when it sees transitions.
 * ForceConnectionState connects or disconnects on request, and the next poll replaces
 * m_IsConnected with the adapter's operational status.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Management;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Core;
using static Ion.Framework.EventTopics;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;


namespace Ion.Services.Core
{
    /// <summary>
    /// Every MBN query in this class is keyed by m_MbnInterfaceName, so all readings describe
    /// whichever interface InitInternal selected.
    /// </summary>
    public class IonNetInterfaceCellularWindowsGeneric : IonNetInterfaceCellular
    {
        /// <summary>
        /// Set in InitInternal; if initialization throws before that, every helper query below is
        /// made with this initial value.
        /// </summary>
        private string m_MbnInterfaceName = "";
        /// <summary>
        /// Only InitInternal adds to this list, one entry per successful call, and nothing here
        /// removes entries.
        /// </summary>
        private readonly List<WindowsSimInfo> m_SimCards = new List<WindowsSimInfo>();

        /// <summary>
        /// Serializes ForceConnectionState so a connect and a disconnect cannot run on the helper
        /// at the same time.
        /// </summary>
        private readonly Object m_InternalLock = new Object();

        #region Constructors/Destructor

        /// <summary>
        /// All three state flags start false, so a failed InitInternal leaves the interface
        /// reported as disabled and disconnected.
        /// </summary>
        public IonNetInterfaceCellularWindowsGeneric(IonNetworkInfo netInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, NetworkInterfaceType interfaceType)
            : base(netInfo, id, interfaceName, isPublic, interfaceType)
        {
            m_IsEnabled = false;
            m_IsConnected = false;
            m_IsConnectedToInternet = false;

            // InitInternal starts the net watcher, so polling can begin before the property
            // registrations and the attribute registration below have run.
            InitInternal(false);

            AddPropertyRegInfo("InterfaceName");
            AddPropertyRegInfo("InterfaceType");
            AddPropertyRegInfo("CellType");
            AddPropertyRegInfo("MacAddress");
            AddPropertyRegInfo(c_Enabled);
            AddPropertyRegInfo("IsConnected");
            AddPropertyRegInfo("IsConnectedToInternet");
            AddPropertyRegInfo(c_IPv4Address);
            AddPropertyRegInfo("SignalQuality");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read directly from the MBN helper on every access; nothing is cached, so each read costs
        /// one helper call.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.celltype",
            IsExportable = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public override CellType CellType
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceCellType(m_MbnInterfaceName);
            }
        }

        [Property(
            ComponentAttributeName = "#.operator",
            IsExportable = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public override string Operator
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceOperator(m_MbnInterfaceName);
            }
        }

        [Property(
            ComponentAttributeName = "#.signalquality",
            IsExportable = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public override SignalQuality SignalQuality
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceSignalQuality(m_MbnInterfaceName);
            }
        }

        /// <summary>
        /// Reported in dBm; NetWatcherThread reads it only while connected and substitutes
        /// Int32.MinValue otherwise.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.signallevel",
            IsExportable = false,
            MeasuringUnit = "dBm",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public override int SignalLevel
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceSignalLevel(m_MbnInterfaceName);
            }
        }

        [Property(
            ComponentAttributeName = "#.ipaddressv4",
            IsExportable = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public override string IPv4Address
        {
            get
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wwanpp)
                    {
                        IPInterfaceProperties properties = adapter.GetIPProperties();

                        foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                return ip.Address.ToString();
                            }
                        }
                    }
                }

                // c_IccGateway serves as the no-address value; NetWatcherThread uses the same
                // constant for a missing or disconnected adapter, so poll-to-poll comparisons line
                // up.
                return c_IccGateway;
            }
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot add to or remove from the internal
        /// list.
        /// </summary>
        public override ISimCard[] SimCards
        {
            get
            {
                return m_SimCards.ToArray();
            }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Gives the base class the address through the same adapter scan as the IPv4Address
        /// property.
        /// </summary>
        protected override string GetIPv4Address()
        {
            return IPv4Address;
        }

        #endregion

        #region IIonNetInterface

        /// <summary>
        /// Each call makes a fresh helper query through the SignalQuality property.
        /// </summary>
        public override SignalQuality GetSignalQuality()
        {
            SignalQuality level;

            level = SignalQuality;

            return level;
        }

        /// <summary>
        /// Connects using the interface's default profile name, or disconnects; m_IsConnected
        /// changes only when the helper call returns without throwing, and an exception leaves it
        /// as it was.
        /// </summary>
        public override void ForceConnectionState(bool connected)
        {
            try
            {
                lock (m_InternalLock)
                {
                    if (connected)
                        WindowsMbnHelper.Connect(m_MbnInterfaceName, WindowsMbnHelper.GetInterfaceDefaultProfileName(m_MbnInterfaceName));
                    else
                        WindowsMbnHelper.Disconnect(m_MbnInterfaceName);

                    m_IsConnected = connected;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SYSTEM, TraceLevel.ERROR, "IonNetInterfaceCellularWindowsSierra - Exception while updating the cellular connection:");
                m_Logger.Log(TraceModule.SYSTEM, e);
            }
        }
        #endregion

        #region Initialization/Termination

        /// <summary>
        /// Any exception here is caught, logged and swallowed, leaving m_IsEnabled false and the
        /// watcher not started.
        /// </summary>
        protected override void InitInternal(bool newConfig)
        {
            try
            {
                // Takes the first MBN interface the helper reports; indexing an empty result
                // throws into the catch below.
                m_MbnInterfaceName = WindowsMbnHelper.GetInterfaceNames()[0];
                // Normalizes the MAC address, e.g. "aa:bb:cc:dd:ee:ff" becomes
                // "AA-BB-CC-DD-EE-FF", the form that NetWatcherThread passes to
                // PhysicalAddress.Parse.
                m_MacAddress = WindowsMbnHelper.GetInterfaceMacAddress(m_MbnInterfaceName).ToUpper().Replace(':', '-');

                WindowsMbnHelper.SetInterfaceRoaming(m_MbnInterfaceName, "internet", "all");
                WindowsMbnHelper.GetInterfaceDefaultProfileName(m_MbnInterfaceName);
                m_SimCards.Add(new WindowsSimInfo("system", 0, m_MbnInterfaceName));

                m_IsEnabled = true;

                // Started last because NetWatcherThread depends on m_MbnInterfaceName and
                // m_MacAddress, which must already be set.
                StartNetWatcher();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SYSTEM, TraceLevel.ERROR, "IonNetInterfaceCellularWindows - Initialization failed.");
                m_Logger.Log(TraceModule.SYSTEM, e);
            }
        }

        /// <summary>
        /// Stops only the watcher; the MBN connection state is left as it is.
        /// </summary>
        protected override void DisposeInternal()
        {
            StopNetWatcher();
        }

        #endregion

        #region Thread related

        /// <summary>
        /// Takes a baseline of the adapter's state, then every two seconds reads it again, compares
        /// each value with the previous poll, and fires events for any differences before saving
        /// the new values as the next baseline.
        /// </summary>
        protected override void NetWatcherThread()
        {
            bool prevEnabled = false;
            bool prevConnected = false;
            string ipv4Address = string.Empty;
            // Int32.MinValue marks the absence of a signal reading, used while disconnected or
            // when the adapter is not found.
            int prevSignalLevel = Int32.MinValue;
            bool prevConnectedWithInternet = false;

            // The adapter is looked up by this physical address on every poll; a parse failure
            // here is outside the loop's try.
            PhysicalAddress phyAddr = PhysicalAddress.Parse(m_MacAddress);

            // The baseline is taken before the loop so the first poll reports only real changes
            // rather than treating a present adapter as newly enabled.
            NetworkAdapterInfo adapterInfo = IPHelper.GetBasicNetworkAdapterInfo(AddressFamily.InterNetwork, phyAddr);
            if (adapterInfo != null)
            {
                prevEnabled = true;
                prevConnected = adapterInfo.OperStatus == OperationalStatus.Up;
                ipv4Address = IPv4Address;
                prevSignalLevel = SignalLevel;

                m_InterfaceGuid = WindowsMbnHelper.GetInterfaceGuid(m_MbnInterfaceName);
                // m_InterfaceGuid must be refreshed first because UpdateInternetConnectionState
                // reads it; the && skips the native check entirely while disconnected.
                prevConnectedWithInternet = prevConnected && UpdateInternetConnectionState();
            }

            // WaitOne returns true once m_NetWatcherStop is signalled, which ends the loop;
            // otherwise it times out after 2000 ms and one poll runs.
            while (!m_NetWatcherStop.WaitOne(2*1000, true))
            {
                try
                {
                    bool changed = false;
                    System_NetworkConnectionStatusChangedFlags changedFlags = System_NetworkConnectionStatusChangedFlags.None;

                    bool enabled = false;
                    bool connected = false;
                    string ipAddress = c_IccGateway;
                    bool connectedWithInternet = false;
                    int signalLevel = Int32.MinValue;

                    // Single-pass block: the break on a missing adapter skips the remaining reads
                    // and keeps the defaults (disabled, disconnected, no internet, c_IccGateway
                    // and no signal level).
                    do
                    {
                        adapterInfo = IPHelper.GetBasicNetworkAdapterInfo(AddressFamily.InterNetwork, phyAddr);
                        if (adapterInfo == null)
                            break;

                        enabled = true;
                        connected = adapterInfo.OperStatus == OperationalStatus.Up;
                        ipAddress = IPv4Address;

                        m_InterfaceGuid = WindowsMbnHelper.GetInterfaceGuid(m_MbnInterfaceName);

                        // Get internet connection status
                        connectedWithInternet = connected && UpdateInternetConnectionState();

                        signalLevel = connected ? SignalLevel : Int32.MinValue;
                    } while (false);

                    // Update member variables
                    m_IsEnabled = enabled;
                    m_IsConnected = connected;
                    m_IsConnectedToInternet = connectedWithInternet;

                    if (enabled && !prevEnabled)
                    {
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "Interface enabled: " + m_InterfaceName);

                        changed = true;
                    }
                    // On connect, the old address is rewritten to c_IccGateway, so the log and the
                    // IpChange event show a move from no address to the new one; the address check
                    // below then also logs if the two differ.
                    if (connected && !prevConnected)
                    {
                        ipv4Address = c_IccGateway;

                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "Interface connected: " + m_InterfaceName);
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "  " + ipv4Address + " -> " + ipAddress);

                        changedFlags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                        changed = true;
                    }
                    if (ipAddress != ipv4Address)
                    {
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "IP address changed: " + m_InterfaceName);
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "  " + ipv4Address + " -> " + ipAddress);

                        changed = true;
                    }
                    // On disconnect, the new address is forced to c_IccGateway, so both the saved
                    // baseline and the event's newIp show no address even if the scan still found
                    // one.
                    if (!connected && prevConnected)
                    {
                        ipAddress = c_IccGateway;

                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "Interface disconnected: " + m_InterfaceName);
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "  " + ipv4Address + " -> " + ipAddress);

                        changedFlags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                        changed = true;
                    }
                    if (!enabled && prevEnabled)
                    {
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, "Interface disabled: " + m_InterfaceName);

                        changed = true;
                    }
                    // Internet and signal-level changes set only flags, so they raise
                    // NetworkConnectionStatusChanged but never IpChange.
                    if (connectedWithInternet != prevConnectedWithInternet)
                    {
                        m_Logger.Log(TraceModule.SYSTEM, TraceLevel.INFO, connectedWithInternet ? "Interface connected to the internet: " + InterfaceName : "Interface disconnected from the internet: " + InterfaceName);

                        changedFlags |= System_NetworkConnectionStatusChangedFlags.Internet;
                    }
                    // For example, a connected modem moving from -85 to -83 dBm sets only the
                    // Level flag, while dropping the connection turns the level into
                    // Int32.MinValue and also sets Connectivity.
                    if (signalLevel != prevSignalLevel)
                    {
                        changedFlags |= System_NetworkConnectionStatusChangedFlags.Level;
                    }

                    // Fired before the baseline is saved, so the old fields hold the previous
                    // poll's values; DHCP is always reported true and subnet and gateway are left
                    // empty.
                    if (changed)
                    {
                        // Build the STATECHANGE event information object
                        EventManagerArgs args = new EventManagerArgs(this.GetType().ToString());

                        args["id"] = m_ConfigUniqueId;
                        args["oldDhcp"] = true;
                        args["oldIp"] = ipv4Address;
                        args["oldSubnet"] = "";
                        args["oldGateway"] = "";
                        args["newDhcp"] = true;
                        args["newIp"] = ipAddress;
                        args["newSubnet"] = "";
                        args["newGateway"] = "";
                        args["isPublic"] = m_IsPublic.ToString();
                        args["isIcc"] = m_IccEnabled.ToString();
                        args["oldEnabled"] = prevEnabled.ToString();
                        args["newEnabled"] = enabled.ToString();
                        args["oldConnected"] = prevConnected.ToString();
                        args["newConnected"] = connected.ToString();

                        EventManager.GetInstance().Fire(this, "System/IpChange", args);
                    }

                    if (changedFlags != System_NetworkConnectionStatusChangedFlags.None)
                    {
                        // Build the STATECHANGE event information object
                        EventManagerArgs args = new EventManagerArgs(this.GetType().ToString());

                        args["id"] = m_ConfigUniqueId;
                        args["type"] = "cellular";
                        args["flags"] = (int)changedFlags;
                        args["status"] = (connected ? "connected" : "disconnected");
                        args["level"] = signalLevel;
                        args["internet"] = connectedWithInternet;

                        EventManager.GetInstance().Fire(this, "System/NetworkConnectionStatusChanged", args);
                    }

                    // Save this iteration
                    prevEnabled = enabled;
                    prevConnected = connected;
                    ipv4Address = ipAddress;
                    prevConnectedWithInternet = connectedWithInternet;
                    prevSignalLevel = signalLevel;

                    // Traffic counters are reported as zero on every poll; any exception while
                    // setting them is swallowed so it cannot abort the poll.
                    try
                    {
                        RxOctets = 0;
                        RxUCastPackets = 0;
                        RxNUCastPackets = 0;
                        RxDiscards = 0;
                        RxErrors = 0;
                        RxUnknownProtocol = 0;
                        TxOctets = 0;
                        TxUCastPackets = 0;
                        TxNUCastPackets = 0;
                        TxDiscards = 0;
                        TxErrors = 0;
                        TxQueueLen = 0;
                    }
                    catch { }
                }
                catch (Exception ee)
                {
                    // A failing poll is logged at debug level and the loop goes on; the baseline
                    // from the last completed poll is kept because the saves above were not
                    // reached.
                    m_Logger.Log(TraceModule.SYSTEM, TraceLevel.DEBUG, String.Format("Ignoring exception: {0}", ee));
                }
            }
        }

        /// <summary>
        /// Returns the native wrapper's internet reachability result for m_InterfaceGuid; any
        /// exception is logged and reported as no internet.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            try
            {
                return IonFrameworkUnmanaged.Wrapper.UpdateInternetConnectionStateWindows(m_InterfaceGuid);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SYSTEM, e);
                return false;
            }
        }
        #endregion
    }
}
