/*
 * Runs a cellular interface on Android boards. Construction reads the board type and version,
 * orders and trims the SIM slots reported by CmdSystemManager, wraps each slot in an
 * AndroidSimInfo that shares one default-config record, and then starts the net watcher. Link data
 * is pushed in through UpdateLinkProperties, which caches connection state, IPv4 address, signal,
 * cell type and operator. A watcher thread copies that cache into the base connection fields every
 * two seconds, checks internet reachability and raises System/IpChange and
 * System/NetworkConnectionStatusChanged events when a value differs from the previous pass.
 * m_InternalLock serializes the cache writer, the watcher, ForceConnectionState and the SIM list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using static Ion.Framework.EventTopics;
using Ion.Framework.Logging;
using Ion.Services.Core.Cellular;
using CellType = Ion.Framework.CellType;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    public class IonNetInterfaceCellularAndroid : IonNetInterfaceCellular
    {
        #region Private members

        /// <summary>
        /// Guards m_SimCards and the cached link fields, which are shared by the watcher thread,
        /// UpdateLinkProperties callers and ForceConnectionState.
        /// </summary>
        private readonly object m_InternalLock = new object();

        /// <summary>
        /// Filled once by InitInternal and emptied by DisposeInternal.
        /// </summary>
        private readonly List<AndroidSimInfo> m_SimCards = new List<AndroidSimInfo>();

        private CmdSystemManager m_CmdSystemManager;

        private string m_IPv4AddressCfg = "0.0.0.0";

        /// <summary>
        /// int.MinValue means no link report has set a level yet.
        /// </summary>
        private int m_SignalStrength = int.MinValue;

        /// <summary>
        /// Holds the link-reported state; the watcher copies it into m_IsConnected on each pass.
        /// </summary>
        private bool m_IsConnectedCfg;

        private SignalQuality m_SignalQuality;

        private CellType m_CellType;

        private string m_Operator = string.Empty;

        #endregion        

        #region Filter sim slots

        /// <summary>
        /// Filter the SIM slots of the SIMM based on the board type and version.
        /// </summary>
        /// <param name="simStatuses">The SIM slots information gathered from the cgficonfig property.</param>
        /// <param name="boardType">The board type.</param>
        /// <param name="boardVersion">The board version.</param>
        private static List<SimStatus> FilterSimStatusesByBoard(IEnumerable<SimStatus> simStatuses,
                                                       BoardInfoBoardType boardType,
                                                       IonVersion boardVersion)
        {
            // A null input is treated as empty, so the method returns an empty list instead of
            // throwing.
            simStatuses = simStatuses ?? Enumerable.Empty<SimStatus>();

            // OrderBy is stable, so slots that get equal keys keep their reported order; the sort
            // runs before the Take(1) below, so the single slot kept is the one that sorts first.
            IEnumerable<SimStatus> filteredSimStatuses = simStatuses.OrderBy(x => GetSimSortOrder(x.SimIndex, boardType, boardVersion));

            // On r3.x revisions of SIMM-M and SIMM-F, and on SIMM-C, only the first SIM slot is used.
            if (((boardType == BoardInfoBoardType.SIM_M &&
                  boardVersion.Major == 3) ||
                 (boardType == BoardInfoBoardType.SIM_F &&
                  boardVersion.Major == 3)) ||
                (boardType == BoardInfoBoardType.SIM_C))
                filteredSimStatuses = filteredSimStatuses.Take(1);

            // Example: on SIM_C with slots 0 and 1 the result holds only slot 0, and on a SIM_M
            // major 2 board with slots 0, 1 and 2 the result is 1, 0, 2.
            return filteredSimStatuses.ToList();
        }

        /// <summary>
        /// Example for SIM_M with major version 2: id 0 gives 1, id 1 gives 0, and id 2 stays 2.
        /// Every other board or version returns the id unchanged.
        /// </summary>
        private static int GetSimSortOrder(int simId, BoardInfoBoardType boardType, IonVersion boardVersion)
        {
            // Swap items with indexes 0 and 1 on SIMM-M revisions older than r3.
            if (boardType == BoardInfoBoardType.SIM_M &&
                boardVersion.Major < 3 &&
                simId < 2)
                return 1 - simId;

            return simId;
        }

        #endregion

        #region Constructor

        public IonNetInterfaceCellularAndroid(IonNetworkInfo netInfo, int id, string interfaceName, bool isPublic, NetworkInterfaceType interfaceType)
            : base(netInfo, id, interfaceName, isPublic, interfaceType)
        {
            // Starts from a disabled, disconnected state; InitInternal sets m_IsEnabled only after
            // the whole setup succeeds.
            m_IsEnabled = false;
            m_IsConnected = false;
            m_IsConnectedToInternet = false;

            // SIM discovery and watcher start happen during construction. A failure is logged,
            // leaves the interface disabled and does not stop construction.
            InitInternal(false);

            // These names drive the property registration that ServiceManager is told about below;
            // c_Enabled and c_IPv4Address are base constants.
            AddPropertyRegInfo("InterfaceName");
            AddPropertyRegInfo("InterfaceType");
            AddPropertyRegInfo("CellType");
            AddPropertyRegInfo("Operator");
            AddPropertyRegInfo(c_Enabled);
            AddPropertyRegInfo("IsConnected");
            AddPropertyRegInfo("IsConnectedToInternet");
            AddPropertyRegInfo(c_IPv4Address);
            AddPropertyRegInfo("SignalQuality");
            AddPropertyRegInfo("SignalLevel");

            // Notify service manager that API properties are not declared using attributes.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Attaches the callback only to SIMs already in the list; passing null detaches them, as
        /// DisposeInternal does.
        /// </summary>
        public void SetSimChangedCallback(Action<AndroidSimInfo> callback)
        {
            lock (m_InternalLock)
            {
                foreach (AndroidSimInfo simInfo in m_SimCards)
                {
                    simInfo.SetOnSimInfoChangeCallback(callback);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// These read-only properties return fields written by UpdateLinkProperties; the getters
        /// read them without taking the lock.
        /// </summary>
        [Property(ComponentAttributeName = "#.celltype",
                  ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system",
                  ServiceName = "SystemService",
                  ReadOnly = true,
                  IsExportable = false)]
        public override CellType CellType
        {
            get { return m_CellType; }
        }

        [Property(ComponentAttributeName = "#.operator",
            ReadAccess = IonRole.Poweruser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true,
            IsExportable = false)]
        public override string Operator
        {
            get { return m_Operator; }
        }

        [Property(ComponentAttributeName = "#.signalquality",
                  ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system",
                  ServiceName = "SystemService",
                  ReadOnly = true,
                  IsExportable = false)]
        public override SignalQuality SignalQuality
        {
            get { return m_SignalQuality; }
        }

        /// <summary>
        /// Reported in dBm, and int.MinValue until the first link report arrives.
        /// </summary>
        [Property(ComponentAttributeName = "#.signallevel",
                  MeasuringUnit = "dBm",
                  ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system",
                  ServiceName = "SystemService",
                  ReadOnly = true,
                  IsExportable = false)]
        public override int SignalLevel
        {
            get { return m_SignalStrength; }
        }

        [Property(ComponentAttributeName = "#.ipaddressv4",
                  ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system",
                  ServiceName = "SystemService",
                  ReadOnly = true,
                  IsExportable = false)]
        public override string IPv4Address
        {
            get { return m_IPv4AddressCfg; }
        }

        public override ISimCard[] SimCards
        {
            get
            {
                // Returns a new array each call, so callers cannot change the internal list.
                return m_SimCards.ToArray();
            }
        }

        #endregion

        #region ApplyInfo

        protected override string GetIPv4Address()
        {
            // Sends the base hook to the cached value so base code and the property report the
            // same address.
            return IPv4Address;
        }

        #endregion

        #region protected stubs

        public override SignalQuality GetSignalQuality()
        {
            // Returns the cached quality instead of the base class's fixed None.
            return m_SignalQuality;
        }

        #endregion

        #region Net watcher

        /// <summary>
        /// Sets m_IsConnected at once, but the watcher's next pass replaces it with the
        /// link-reported m_IsConnectedCfg. If SetLteEnable throws, or init failed before the
        /// manager was created, the exception is logged and the flag is left unchanged.
        /// </summary>
        public override void ForceConnectionState(bool connected)
        {
            try
            {
                lock (m_InternalLock)
                {
                    if (connected)
                    {
                        m_CmdSystemManager.SetLteEnable(true);
                    }
                    else
                    {
                        m_CmdSystemManager.SetLteEnable(false);
                    }

                    m_IsConnected = connected;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_ERROR, "IonNetInterfaceCellularAndroid - Exception while updating the cellular connection:");
                m_Logger.Log(TraceModule.TRACE_SYSTEM, e);
            }
        }

        #endregion

        #region InitInternal

        protected override void InitInternal(bool newConfig)
        {
            try
            {
                // Board type and version are read first because SIM filtering and the per-SIM
                // defaults depend on them.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Board);
                IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Board);

                // A new manager is created on every call and shared by this interface and every
                // AndroidSimInfo.
                m_CmdSystemManager = new CmdSystemManager();

                // create the interface mac address
                m_MacAddress = GetMacAddressFromInterface();

                // reset to default?                      
                bool toDefault = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.Dorbelia);

                // Get the number of slots. Only slots with SIMMs will be present in m_SimCards result
                List<SimStatus> simStatuses = FilterSimStatusesByBoard(m_CmdSystemManager.GetSimInfo(), boardType, boardVersion);

                // One record is shared by all SIMs; ToDefault reflects whether the Dorbelia reset
                // flag is set.
                AndroidSimInfo.SimDefaultCfgInfo defaultCfgInfo = new AndroidSimInfo.SimDefaultCfgInfo()
                {
                    ToDefault = toDefault,
                    BoardFamily = m_BoardFamily,
                    BoardType = boardType,
                    BoardVersion = boardVersion,
                    Product = BoardInfoWrapper.GetProductId(),
                    Oem = BoardInfoWrapper.GetOemId()
                };

                // i is the position after filtering, not the slot's own SimIndex; on a SIM_M major
                // 2 board the slot with SimIndex 1 gets i = 0.
                for (int i = 0; i < simStatuses.Count; i++)
                {
                    AndroidSimInfo detectedSim = new AndroidSimInfo("system", i, simStatuses[i], m_CmdSystemManager, defaultCfgInfo);

                    m_SimCards.Add(detectedSim);
                }

                // Reached only if every step above succeeded. An exception skips enabling and the
                // watcher but leaves any SIMs already added in the list.
                m_IsEnabled = true;
                StartNetWatcher();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_ERROR, "IonNetInterfaceCellularAndroid - Initialization failed.");
                m_Logger.Log(TraceModule.TRACE_SYSTEM, e);
            }
        }

        protected override void DisposeInternal()
        {
            // The watcher stops before teardown. Each SIM's callback is cleared so it no longer
            // calls out, and only then is the list emptied.
            StopNetWatcher();
            lock (m_InternalLock)
            {
                foreach (AndroidSimInfo simInfo in m_SimCards)
                {
                    simInfo.SetOnSimInfoChangeCallback(null);
                }
                m_SimCards.Clear();
            }
        }

        #endregion

        #region Net watcher

        /// <summary>
        /// The old_ values are snapshots taken when the thread starts. The loop wakes every 2000 ms
        /// and ends once m_NetWatcherStop is signalled, because WaitOne then returns true.
        /// </summary>
        protected override void NetWatcherThread()
        {
            // old config          
            bool old_enabled = m_IsEnabled;
            bool old_isConnected = m_IsConnected;
            string old_ipv4Address = IPv4Address;
            int old_signalStrength = m_SignalStrength;
            bool old_isConnectedToInternet = m_IsConnectedToInternet;
            while (!m_NetWatcherStop.WaitOne(2000, true))
            {
                try
                {
                    // new config                
                    bool new_enabled;
                    bool new_isConnected;
                    string new_ipv4Address;
                    int new_signalStrength;
                    // Stays false unless the link reports connected, because of the short-circuit
                    // below.
                    bool new_isConnectedToInternet = false;

                    bool fireGlobalNotification = false;
                    System_NetworkConnectionStatusChangedFlags flags = System_NetworkConnectionStatusChangedFlags.None;

                    // query          
                    lock (m_InternalLock)
                    {
                        new_enabled = m_IsEnabled;
                        new_isConnected = m_IsConnectedCfg;
                        new_ipv4Address = m_IPv4AddressCfg;
                        new_signalStrength = m_SignalStrength;
                        // The reachability check runs only when connected and runs inside the
                        // lock, so a slow check delays UpdateLinkProperties callers.
                        new_isConnectedToInternet = new_isConnected && UpdateInternetConnectionState();

                        // Publishes the cached link state into the base fields used by IsConnected
                        // and IsConnectedToInternet.
                        m_IsConnected = new_isConnected;
                        m_IsConnectedToInternet = new_isConnectedToInternet;

                        // Check "if interface is enabled"      
                        if (new_enabled && !old_enabled)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface enabled: " + m_InterfaceName);
                            // Enable, disable and address changes raise only the IpChange event.
                            // Connect and disconnect also add the Connectivity flag, so they raise
                            // both events.
                            fireGlobalNotification = true;
                        }

                        // Check "if interface is connected"    
                        if (new_isConnected && !old_isConnected)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface connected: " + m_InterfaceName);
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "  " + old_ipv4Address + " -> " + new_ipv4Address);
                            flags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                            fireGlobalNotification = true;
                        }

                        // Check "if interface ip4 address changed"     
                        if (new_ipv4Address != old_ipv4Address)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular IP address changed: " + m_InterfaceName);
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "  " + old_ipv4Address + " -> " + new_ipv4Address);
                            fireGlobalNotification = true;
                        }

                        // Check "if interface is disconnected"     
                        if (!new_isConnected && old_isConnected)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface disconnected: " + m_InterfaceName);
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "  " + old_ipv4Address + " -> " + new_ipv4Address);
                            flags |= System_NetworkConnectionStatusChangedFlags.Connectivity;
                            fireGlobalNotification = true;
                        }

                        // Check "if interface is disabled"     
                        if (!new_enabled && old_enabled)
                        {
                            m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface disabled: " + m_InterfaceName);
                            fireGlobalNotification = true;
                        }

                        // Check "if interface is connected to the internet"
                        if (new_isConnectedToInternet != old_isConnectedToInternet)
                        {
                            if (new_isConnectedToInternet)
                            {
                                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface connected to the internet: " + InterfaceName);
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_INFO, "Cellular interface disconnected from the internet: " + InterfaceName);
                            }
                            // An internet reachability change adds only the Internet flag, so it
                            // raises the status event but not IpChange.
                            flags |= System_NetworkConnectionStatusChangedFlags.Internet;
                        }

                        if (new_signalStrength != old_signalStrength)
                        {
                            // A signal change alone adds Level. Because old_signalStrength is
                            // int.MinValue at startup, the first real level counts as a change.
                            flags |= System_NetworkConnectionStatusChangedFlags.Level;
                        }
                    }

                    // Fire notifications
                    if (fireGlobalNotification)
                    {
                        // Built outside the lock from local snapshots. DHCP is always true and
                        // subnet and gateway are always empty, because cellular links carry no
                        // such configuration here.
                        EventManagerArgs ipChangeArgs = new EventManagerArgs(GetType().ToString());
                        ipChangeArgs["id"] = m_ConfigUniqueId;
                        ipChangeArgs["oldDhcp"] = true;
                        ipChangeArgs["oldIp"] = old_ipv4Address;
                        ipChangeArgs["oldSubnet"] = "";
                        ipChangeArgs["oldGateway"] = "";
                        ipChangeArgs["newDhcp"] = true;
                        ipChangeArgs["newIp"] = new_ipv4Address;
                        ipChangeArgs["newSubnet"] = "";
                        ipChangeArgs["newGateway"] = "";
                        ipChangeArgs["isPublic"] = m_IsPublic.ToString();
                        ipChangeArgs["isIcc"] = m_IccEnabled.ToString();
                        ipChangeArgs["oldEnabled"] = old_enabled.ToString();
                        ipChangeArgs["newEnabled"] = new_enabled.ToString();
                        ipChangeArgs["oldConnected"] = old_isConnected.ToString();
                        ipChangeArgs["newConnected"] = new_isConnected.ToString();
                        EventManager.GetInstance().FireAsync(this, "System/IpChange", ipChangeArgs);
                    }

                    // The flags combine as an int; for example, connecting with the internet
                    // reachable sets both Connectivity and Internet.
                    if (flags != System_NetworkConnectionStatusChangedFlags.None)
                    {
                        EventManagerArgs eventArgs = new EventManagerArgs(GetType().ToString());
                        eventArgs["id"] = m_ConfigUniqueId;
                        eventArgs["type"] = "cellular";
                        eventArgs["flags"] = (int)flags;
                        eventArgs["status"] = new_isConnected ? "connected" : "disconnected";
                        eventArgs["level"] = new_signalStrength;
                        eventArgs["internet"] = new_isConnectedToInternet;
                        EventManager.GetInstance().FireAsync(this, "System/NetworkConnectionStatusChanged", eventArgs);
                    }

                    // Save current status for next loop
                    old_enabled = new_enabled;
                    // Runs only when the pass finished without an exception, so after a failed
                    // pass the next pass compares against the earlier snapshot and reports the
                    // change again.
                    old_isConnected = new_isConnected;
                    old_ipv4Address = new_ipv4Address;
                    old_isConnectedToInternet = new_isConnectedToInternet;
                    old_signalStrength = new_signalStrength;
                }
                catch (Exception e)
                {
                    // The exception is logged and the loop keeps polling instead of ending the
                    // thread.
                    m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_WARNING,
                        string.Format("Ignoring exception: {0}", e));
                }
            }
        }

        /// <summary>
        /// Checks connectivity on "rmnet_data"; any exception is logged and counted as no internet.
        /// </summary>
        protected override bool UpdateInternetConnectionState()
        {
            try
            {
                return m_CmdSystemManager.CheckInternetConnectivity("rmnet_data");
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, e);
                return false;
            }
        }

        /// <summary>
        /// Takes the first report whose interface name contains "rmnet_data". It returns true only
        /// when the connection flag or the IPv4 address changed, so a signal-only change returns
        /// false.
        /// </summary>
        internal bool UpdateLinkProperties(IEnumerable<LinkProperties> linkProperties)
        {
            lock (m_InternalLock)
            {
                string old_ipv4Address = m_IPv4AddressCfg;
                bool old_isConnected = m_IsConnectedCfg;

                LinkProperties linkProperty = linkProperties.FirstOrDefault(i => i.InterfaceName.Contains("rmnet_data"));

                if (linkProperty != null)
                {
                    m_IsConnectedCfg = linkProperty.IsConnected;

                    // Only an IPv4 address is taken; if none is present, the previous address is
                    // kept.
                    LinkAddress linkAddress = linkProperty.LinkAddresses.FirstOrDefault(l => l.Address.AddressFamily == AddressFamily.InterNetwork);
                    if (linkAddress != null)
                    {
                        m_IPv4AddressCfg = linkAddress.Address.ToString();
                    }
                    m_SignalStrength = linkProperty.SignalStrength;
                    m_SignalQuality = linkProperty.SignalQuality;
                    m_CellType = linkProperty.CellType;
                    m_Operator = linkProperty.Operator;
                }
                else
                {
                    // With no matching report, only connection and quality are reset; address,
                    // signal strength, cell type and operator keep their last values.
                    m_IsConnectedCfg = false;
                    m_SignalQuality = SignalQuality.None;
                }

                // Report whether the connection state or address changed
                return m_IsConnectedCfg != old_isConnected ||
                       !old_ipv4Address.Equals(m_IPv4AddressCfg);
            }
        }

        #endregion

        /// <summary>
        /// Looks for an adapter matching both m_InterfaceName and type Wwanpp and returns its
        /// address in upper case. If there is no match or an exception occurs, the all-zero string
        /// below is returned.
        /// </summary>
        private string GetMacAddressFromInterface()
        {
            try
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    if (adapter.Name == m_InterfaceName &&
                        adapter.NetworkInterfaceType == NetworkInterfaceType.Wwanpp)
                    {
                        return adapter.GetPhysicalAddress().ToString().ToUpper().Replace(':', '-');
                    }
                }

            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_SYSTEM, TraceLevel.LEVEL_WARNING, "Unable to get MAC address: " + e.Message);
            }

            return "00-00-00-00-00-00";
        }
    }

}
