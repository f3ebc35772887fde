/*
 * Static helpers that react to docking-state changes and keep on-device network status screens
 * current. FireDockingStationStateBroadcast records the new state through its ref argument and
 * raises a System docking event. On a real change it also reconfigures display orientation,
 * function keys and LEDs through RefreshDockingStationStatus, then runs ProcessMemorySanityCheck,
 * which kills listed native processes whose resident memory is over a limit. UpdateNetworkScreens
 * snapshots the link flags of an UpdateNetworkScreensInfo, lets UpdateNetwork overwrite them from
 * property descriptions cached at construction, then redraws the screens and picks which one to
 * show. The other helpers force on-demand recording on one board type and run a periodic
 * sync-and-drop-caches loop; the logger and the last network-log time are static state shared by
 * all calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.Common
{
    public class PerceptHelper
    {
        /// <summary>
        /// Cellular summary computed by UpdateNetwork: Disabled when cellular is off, Connected
        /// only with a non-Poor signal and an active data SIM, otherwise Disconnected; Undefined is
        /// the value before the first cellular pass.
        /// </summary>
        public enum LteState
        {
            Undefined = 0,
            Disabled = 1,
            Disconnected = 2,
            Connected = 3,
        }

        /// <summary>
        /// Time of the last throttled network log entry, shared across all UpdateNetwork calls and
        /// only read or written when testConfig is true.
        /// </summary>
        private static DateTime ms_LastUpdateNetLog = DateTime.MinValue;
        /// <summary>
        /// Filled lazily by GetLogger; every method that logs calls GetLogger before its first log
        /// call.
        /// </summary>
        private static ILogger ms_Logger = null;
        /// <summary>
        /// Native process name mapped to its resident-memory limit in kB as read from VmRSS;
        /// ProcessMemorySanityCheck kills a process above its limit, e.g. lowi-server at 30000 kB
        /// is over 25000 and gets killed.
        /// </summary>
        private static readonly Dictionary<string, int> m_MonitoredProcs = new Dictionary<string, int>()
        {
            { "lowi-server", 25000},
            { "com.android.phone", 200000}
        };

        /// <summary>
        /// Plain data holder for a recording decision; Generation starts at -1 until a caller
        /// assigns one, and ToString formats all four fields on one line for logging.
        /// </summary>
        public class RecordingInstruction
        {
            public PerceptRecordingState BCRecState { get; set; }
            public bool StartRecording { get; set; }
            public bool SendSnapshotEvent { get; set; }
            public int Generation { get; set; } = -1;

            public override string ToString()
            {
                return $"RecState: {BCRecState} / StartRecording: {StartRecording} / SendSnapshotEvent: {SendSnapshotEvent} / Generation: {Generation}";
            }
        }

        /// <summary>
        /// Adds to the network snapshot the display and QR-reader services that
        /// UpdateNetworkScreens uses to redraw and choose a screen; both are stored as given and
        /// exposed read-only.
        /// </summary>
        public class UpdateNetworkScreensInfo : PerceptHelper.UpdateNetworkInfo
        {
            private readonly IPerceptDisplayScreens m_DisplayScreen = null;
            private readonly IQrCodeHelper m_QrCodeHelper = null;

            public UpdateNetworkScreensInfo(IServiceManager serviceManager, ISystemService systemService, IPerceptDisplayScreens displayScreens, IQrCodeHelper qrCodeHelper)
                : base(serviceManager, systemService)
            {
                m_DisplayScreen = displayScreens;
                m_QrCodeHelper = qrCodeHelper;
            }
            public IPerceptDisplayScreens DisplayScreens
            {
                get { return m_DisplayScreen; }
            }
            public IQrCodeHelper QrCodeHelper
            {
                get { return m_QrCodeHelper; }
            }
        }

        /// <summary>
        /// Mutable network snapshot that UpdateNetwork overwrites in place, so a caller keeps one
        /// instance and can compare fields before and after an update. Addresses start at all-zero
        /// placeholders and SSIDs empty until an interface of the matching type is seen.
        /// </summary>
        public class UpdateNetworkInfo
        {
            private const string EMPTY_IP_ADDRESS = "0.0.0.0";
            private const string EMPTY_MAC_ADDRESS = "00:00:00:00:00:00";
            private readonly ISystemService m_SystemService;
            private readonly Dictionary<string, PropertyDescription> m_PropertyDescriptions;
            private readonly List<string> m_InterfaceNames;

            public string EthIpAddress { get; set; } = EMPTY_IP_ADDRESS;
            public string EthMacAddr { get; set; } = EMPTY_MAC_ADDRESS;
            public string VpnIpAddress { get; set; } = EMPTY_IP_ADDRESS;
            public string LteIp { get; set; } = EMPTY_IP_ADDRESS;
            public string WifiIpAddress { get; set; } = EMPTY_IP_ADDRESS;
            public string WifiMacAddr { get; set; } = EMPTY_MAC_ADDRESS;
            public string AccessPointSsid { get; set; } = string.Empty;
            public string WifiSsid { get; set; } = string.Empty;

            /// <summary>
            /// Discovers the network interface sub-components once and pre-fetches nine property
            /// descriptions per interface plus three cellular ones, keyed by their full property
            /// name. UpdateNetwork indexes Properties with exactly these keys, so every key it
            /// reads is present; the stored description itself can be null, which is why the
            /// readers test for null.
            /// </summary>
            public UpdateNetworkInfo(IServiceManager serviceManager, ISystemService systemService)
            {
                m_SystemService = systemService;
                m_PropertyDescriptions = new Dictionary<string, PropertyDescription>();
                m_InterfaceNames = serviceManager.GetPropertySubComponentNames("system", "networkinterface_", true);
                foreach (var interfaceName in m_InterfaceNames)
                {
                    Properties[$"system.{interfaceName}.connected"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.connected");
                    Properties[$"system.{interfaceName}.type"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.type");
                    Properties[$"system.{interfaceName}.signalquality"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.signalquality");
                    Properties[$"system.{interfaceName}.ipaddressv4"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.ipaddressv4");
                    Properties[$"system.{interfaceName}.enabled"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.enabled");
                    Properties[$"system.{interfaceName}.macaddress"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.macaddress");
                    Properties[$"system.{interfaceName}.accesspoint"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.accesspoint");
                    Properties[$"system.{interfaceName}.accesspointssid"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.accesspointssid");
                    Properties[$"system.{interfaceName}.ssid"] = serviceManager.GetPropertyDescription($"system.{interfaceName}.ssid");
                }

                Properties["system.cellular.enabled"] = serviceManager.GetPropertyDescription("system.cellular.enabled");
                Properties["system.cellular.signalquality"] = serviceManager.GetPropertyDescription("system.cellular.signalquality");
                Properties["system.cellular.ipaddress"] = serviceManager.GetPropertyDescription("system.cellular.ipaddress");
            }

            public ISystemService SystemService
            {
                get { return m_SystemService; }
            }
            public List<string> InterfaceNames
            {
                get { return m_InterfaceNames; }
            }
            public Dictionary<string, PropertyDescription> Properties
            {
                get { return m_PropertyDescriptions; }
            }
            /// <summary>
            /// Written by UpdateNetwork; WifiLevel and LteLevel come from
            /// IonNetInterface.GetSignallevel applied to the matching SignalQuality.
            /// </summary>
            public bool EthConnected { get; set; }
            public bool VpnConnected { get; set; }
            public bool VpnEnable { get; set; }
            public bool LteEnabled { get; set; }
            public bool LteConnected { get; set; }
            public LteState LteState { get; set; }
            public SignalQuality LteSignalQuality { get; set; }
            public int LteLevel { get; set; }
            /// <summary>
            /// Stays null until a pass finds cellular enabled and queries the SIM cards.
            /// </summary>
            public List<SimStatus> LteSimStatus { get; set; }
            public bool WifiEnabled { get; set; }
            public bool WifiConnected { get; set; }
            public bool AccessPoint { get; set; }
            public int WifiLevel { get; set; }
            public SignalQuality WifiSq { get; set; }
        }

        /// <summary>
        /// Caches the shared logger instance in ms_Logger on first use.
        /// </summary>
        private static void GetLogger()
        {
            if (ms_Logger == null)
                ms_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// Does nothing on the emulator or in any docking state other than CHARGING_STATE;
        /// otherwise checks each entry of m_MonitoredProcs in turn and logs a missing process at
        /// VERBOSE level.
        /// </summary>
        public static void ProcessMemorySanityCheck(DockerState state)
        {
            if (Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (state != DockerState.CHARGING_STATE)
                return;

            GetLogger();

            // Check Memory usage of several native processes and restart them in case of memory leak
            foreach (var monitoredProcess in m_MonitoredProcs)
            {
                string output = string.Empty;
                string error = string.Empty;
                // Reads the resident set size (VmRSS, in kB) of the process found by pidof. A zero
                // exit status with some output is taken as "the process exists"; anything else is
                // logged as a missing process.
                if (LinuxHelper.ExecuteLinuxCommandEx(@"cat /proc/$(pidof """ + monitoredProcess.Key + @""")/status | grep VmRSS | awk '{print $2}' | xargs", ref output, ref error) == 0 && !string.IsNullOrWhiteSpace(output))
                {
                    // VmRSS is reported in kB, the same unit as the limits in m_MonitoredProcs.
                    int memoryValue = int.Parse(output);
                    if (memoryValue > monitoredProcess.Value)
                    {
                        ms_Logger.Log(TraceModule.IONSYSTEM1, TraceLevel.WARN, $"{monitoredProcess.Key} memory usage is too high {memoryValue}kB.  About to kill it.");
                        // Reuses the output and error buffers; a non-zero exit status from killall
                        // is logged as an error and the loop moves on to the next process.
                        if ((LinuxHelper.ExecuteLinuxCommandEx("killall " + monitoredProcess.Key, ref output, ref error)) != 0)
                            ms_Logger.Log(TraceModule.IONSYSTEM1, TraceLevel.ERROR, "Unable to kill " + monitoredProcess.Key);
                    }
                }
                else
                {
                    ms_Logger.Log(TraceModule.IONSYSTEM1, TraceLevel.VERBOSE, "MISSING PROCESS " + monitoredProcess.Key);
                }
            }


        }

        /// <summary>
        /// Applies the docking state to the UI: INITIAL_STATE (mapped to Undock by
        /// FireDockingStationStateBroadcast) selects ORIENTATION_1 and turns docker key mode off,
        /// any other state selects ORIENTATION_0 and turns it on. Each collaborator is optional;
        /// the refresh callback runs only when displayScreens is given, after the orientation
        /// change, and the LED manager gets the raw state in every case.
        /// </summary>
        public static void RefreshDockingStationStatus(DockerState state,
                                                       IPerceptDisplayScreens displayScreens,
                                                       FunctionKeysWorkflow functionKeysWorkflow,
                                                       ILedManager ledManager,
                                                       Action refreshMainDisplayToDefault = null)
        {
            GetLogger();
            ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, $"RefreshDockingStationStatus: {state}");
            if (state == DockerState.INITIAL_STATE)
            {
                // Leave any DCK_MODE state
                if (displayScreens != null)
                {
                    displayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_1);

                    if (refreshMainDisplayToDefault != null)
                        refreshMainDisplayToDefault();
                }
                if (functionKeysWorkflow != null)
                {
                    functionKeysWorkflow.SetKeyDocker(false);
                }
            }
            else
            {
                if (displayScreens != null)
                {
                    displayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_0);

                    if (refreshMainDisplayToDefault != null)
                        refreshMainDisplayToDefault();
                }
                if (functionKeysWorkflow != null)
                {
                    functionKeysWorkflow.SetKeyDocker(true);
                }
            }

            if (ledManager != null)
                ledManager.SetDckMode(state);
        }

        /// <summary>
        /// The previous flags must be captured before UpdateNetwork overwrites them on the same
        /// object, since the screen choice below compares against them. Screens are redrawn on
        /// every call, then the current screen switches to the first link whose state changed,
        /// checked in the order Wi-Fi, Ethernet, VPN, LTE.
        /// </summary>
        public static void UpdateNetworkScreens(UpdateNetworkScreensInfo updateInfo, bool testConfig = false)
        {
            var prevEthStatus = updateInfo.EthConnected;
            var prevWifiStatus = updateInfo.WifiConnected;
            var prevVpnStatus = updateInfo.VpnConnected;
            var prevVpnEnabledStatus = updateInfo.VpnEnable;
            var prevLteState = updateInfo.LteState;

            UpdateNetwork(updateInfo, testConfig);

            updateInfo.DisplayScreens.RefreshEthernetStatus(updateInfo.EthConnected, updateInfo.EthIpAddress);
            updateInfo.DisplayScreens.RefreshWIFINetworkStatus(updateInfo.WifiConnected, updateInfo.WifiSq, updateInfo.WifiIpAddress, updateInfo.WifiMacAddr, updateInfo.AccessPoint, updateInfo.AccessPointSsid);
            updateInfo.DisplayScreens.RefreshVPNNetworkStatus(updateInfo.VpnEnable, updateInfo.VpnConnected, updateInfo.VpnIpAddress);
            // LTE is drawn with its measured quality and level only when connected with a non-Poor
            // signal; otherwise it shows Poor with level 0, e.g. a connected link at Poor quality
            // is displayed at level 0.
            if (updateInfo.LteSignalQuality != SignalQuality.Poor &&
                updateInfo.LteConnected)
                updateInfo.DisplayScreens.RefreshLTENetworkStatus(updateInfo.LteEnabled, updateInfo.LteConnected, updateInfo.LteSignalQuality, updateInfo.LteLevel);
            else
                updateInfo.DisplayScreens.RefreshLTENetworkStatus(updateInfo.LteEnabled, updateInfo.LteConnected, SignalQuality.Poor, 0);

            // While the QR code reader runs, the status redraws above still happen but the current
            // screen is not switched. With testConfig the VPN and LTE fields are not refreshed, so
            // only Wi-Fi or Ethernet changes or the pending LTE language flag can select a screen.
            if (updateInfo.QrCodeHelper.QrCodeReaderStarted == false)
            {
                if (updateInfo.WifiConnected != prevWifiStatus)
                {
                    updateInfo.DisplayScreens.CurrentScreen = PerceptScreens.Wifi;
                    return;
                }
                else if (updateInfo.EthConnected != prevEthStatus)
                {
                    updateInfo.DisplayScreens.CurrentScreen = PerceptScreens.Ethernet;
                    return;
                }
                else if (updateInfo.VpnConnected != prevVpnStatus ||
                         updateInfo.VpnEnable != prevVpnEnabledStatus)
                {
                    updateInfo.DisplayScreens.CurrentScreen = PerceptScreens.Vpn;
                    return;
                }
                else if (prevLteState != updateInfo.LteState || updateInfo.DisplayScreens.UpdateMsgLanguage.HasFlag(PerceptDisplayScreens.UpdateMsgLanguageEnum.LTE))
                {
                    updateInfo.DisplayScreens.CurrentScreen = PerceptScreens.LTE;
                }
            }
        }

        /// <summary>
        /// Reads the Value of each property description cached in updateInfo. Each interface is
        /// classified by its type string parsed as a NetworkInterfaceType name and written to the
        /// Ethernet, Wi-Fi or VPN fields; with several interfaces of one type the last one
        /// enumerated wins. An interface whose connected description is null is skipped, and in
        /// testConfig mode VPN and cellular fields are left as they were.
        /// </summary>
        public static void UpdateNetwork(UpdateNetworkInfo updateInfo, bool testConfig = false)
        {
            Ion.Framework.Service.PropertyDescription pd = null;
            GetLogger();
            
            // Normal runs log every pass; testConfig runs log only when more than five minutes
            // have passed since the previous logged testConfig pass, e.g. calls at 0, 3 and 6
            // minutes log at 0 and 6.
            bool logUpdateNetToFile = !testConfig;
            var now = DateTime.UtcNow;
            if (!logUpdateNetToFile)
            {
                if ((now - ms_LastUpdateNetLog).TotalMinutes > 5.0d)
                {
                    ms_LastUpdateNetLog = now;
                    logUpdateNetToFile = true;
                }
            }

            foreach (var interfaceName in updateInfo.InterfaceNames)
            {
                pd = updateInfo.Properties[$"system.{interfaceName}.connected"];
                if (pd != null)
                {
                    bool connected = Convert.ToBoolean(pd.Value);

                    pd = updateInfo.Properties[$"system.{interfaceName}.type"];
                    // The type description is read without a null check, so it has to exist
                    // whenever the connected one does.
                    System.Net.NetworkInformation.NetworkInterfaceType interfaceType = (System.Net.NetworkInformation.NetworkInterfaceType)Enum.Parse(typeof(System.Net.NetworkInformation.NetworkInterfaceType), Convert.ToString(pd.Value));

                    // A missing signal quality counts as Poor and a missing IPv4 address as
                    // 0.0.0.0.
                    var sigQuality = SignalQuality.Poor;
                    pd = updateInfo.Properties[$"system.{interfaceName}.signalquality"];
                    if (pd != null)
                    {
                        sigQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(pd.Value));
                    }

                    int sigLevel = IonNetInterface.GetSignallevel(sigQuality);

                    string macAddress = string.Empty;
                    string ipAddressV4 = "0.0.0.0";
                    pd = updateInfo.Properties[$"system.{interfaceName}.ipaddressv4"];
                    if (pd != null)
                    {
                        ipAddressV4 = Convert.ToString(pd.Value);
                    }

                    if (interfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                    {
                        if (!testConfig)
                        {
                            updateInfo.EthConnected = connected;
                        }
                        else
                        {
                            updateInfo.EthConnected = connected;
                        }
                        updateInfo.EthIpAddress = ipAddressV4;
                        pd = updateInfo.Properties[$"system.{interfaceName}.macaddress"];
                        macAddress = Convert.ToString(pd.Value);
                        updateInfo.EthMacAddr = macAddress;
                        if (logUpdateNetToFile)
                            ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, $"UpdateNetworkScreens: ( type:ethernet, connected:{connected}, level:{sigLevel} )");
                    }
                    else if (interfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                    {
                        // The optional Wi-Fi descriptions go through the null-conditional
                        // operator, so a missing one reaches Convert as null instead of being
                        // dereferenced; Convert.ToBoolean turns null into false.
                        pd = updateInfo.Properties[$"system.{interfaceName}.enabled"];
                        updateInfo.WifiEnabled = Convert.ToBoolean(pd?.Value);
                        pd = updateInfo.Properties[$"system.{interfaceName}.macaddress"];
                        macAddress = Convert.ToString(pd.Value);
                        updateInfo.WifiMacAddr = macAddress;
                        pd = updateInfo.Properties[$"system.{interfaceName}.accesspoint"];
                        updateInfo.AccessPoint = Convert.ToBoolean(pd?.Value);
                        pd = updateInfo.Properties[$"system.{interfaceName}.accesspointssid"];
                        updateInfo.AccessPointSsid = Convert.ToString(pd?.Value);
                        pd = updateInfo.Properties[$"system.{interfaceName}.ssid"];
                        updateInfo.WifiSsid = Convert.ToString(pd?.Value);
                        updateInfo.WifiSq = sigQuality;
                        updateInfo.WifiLevel = sigLevel;
                        if (!testConfig)
                        {
                            updateInfo.WifiConnected = connected;
                        }
                        else
                        {
                            updateInfo.WifiConnected = connected;
                        }

                        updateInfo.WifiIpAddress = ipAddressV4;

                        if (logUpdateNetToFile)
                            ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, $"UpdateNetworkScreens: ( type:wifi, connected:{connected}, level:{sigLevel} )");
                    }
                    else if (interfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ppp ||
                             interfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel)
                    {
                        if (!testConfig)
                        {
                            pd = updateInfo.Properties[$"system.{interfaceName}.enabled"];
                            bool vpnEnable = Convert.ToBoolean(pd.Value);
                            updateInfo.VpnIpAddress = ipAddressV4;
                            updateInfo.VpnConnected = connected;
                            updateInfo.VpnEnable = vpnEnable;
                            if(logUpdateNetToFile)
                                ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.VERBOSE, $"UpdateNetworkScreens: ( type:vpn, connected:{connected}, level:{sigLevel} )");
                        }
                    }
                }
            }

            // Cellular state comes from separate system.cellular properties rather than from the
            // interface list, and is skipped in testConfig mode or when the enabled description is
            // null.
            if (!testConfig)
            {
                pd = updateInfo.Properties["system.cellular.enabled"];
                if (pd != null)
                {
                    var sigQuality = SignalQuality.Poor;

                    bool cellularStatus = Convert.ToBoolean(pd.Value);
                    updateInfo.LteEnabled = cellularStatus;
                    // When cellular is disabled only LteEnabled and LteState change; quality,
                    // level, IP, SIM list and LteConnected keep their previous values.
                    if(cellularStatus)
                    {
                        pd = updateInfo.Properties["system.cellular.signalquality"];
                        if (pd != null)
                        {
                            sigQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(pd.Value));
                        }

                        pd = updateInfo.Properties["system.cellular.ipaddress"];
                        if (pd != null)
                        {
                            updateInfo.LteIp = Convert.ToString(pd.Value);
                        }
                        var cellularLevel = IonNetInterface.GetSignallevel(sigQuality);

                        // The SIM cards are queried through the system service on every pass where
                        // cellular is enabled.
                        var lteSimStatuses = updateInfo.SystemService.GetSimCardStatus();

                        updateInfo.LteSignalQuality = sigQuality;
                        updateInfo.LteSimStatus = lteSimStatuses;

                        var lteState = LteState.Disconnected;
                        // The two Any checks run over the whole list independently: connected
                        // needs some SIM with a connected data state and some SIM not Absent, not
                        // necessarily the same one.
                        updateInfo.LteConnected = lteSimStatuses.Any(x => x.DataState == DataState.Connected);
                        updateInfo.LteConnected = updateInfo.LteConnected && lteSimStatuses.Any(x => x.State != SimState.Absent);

                        // A connected link at Poor quality is still reported as Disconnected,
                        // consistent with UpdateNetworkScreens drawing it as Poor with level 0.
                        if (sigQuality != SignalQuality.Poor &&
                            updateInfo.LteConnected)
                            lteState = LteState.Connected;

                        // LteLevel is stored even for a Disconnected state; the screens show level
                        // 0 in that case.
                        updateInfo.LteState = lteState;
                        updateInfo.LteLevel = cellularLevel;
                    }
                    else
                    {
                        updateInfo.LteState = LteState.Disabled;
                    }
                }
            }
        }

        /// <summary>
        /// The ref argument is updated to the new state and the return value reports whether it
        /// differed. Only a real change outside testConfig reconfigures the UI and runs the memory
        /// check, which comes after the event is raised; the System/BodyCamDockingDetection event
        /// is raised on every call, changed or not.
        /// </summary>
        public static bool FireDockingStationStateBroadcast(DockerState state,
                                                            ref DockerState dockerOldState,
                                                            IPerceptDisplayScreens displayScreens,
                                                            FunctionKeysWorkflow functionKeysWorkflow,
                                                            ILedManager ledManager,
                                                            Action refreshMainDisplayToDefault,
                                                            Action<object, string, EventArgs> raiseEvent,
                                                            bool testConfig = false)
        {
            bool stateChanged = false;
            if (dockerOldState != state)
            {
                stateChanged = true;
                dockerOldState = state;
            }
            if (stateChanged && !testConfig)
            {
                RefreshDockingStationStatus(state, displayScreens, functionKeysWorkflow, ledManager, refreshMainDisplayToDefault);
            }

            EventManagerArgs args = new EventManagerArgs("System");

            // INITIAL_STATE, CHARGING_STATE and OFFLOAD_STATE map to Undock, BatteryPack and
            // Online; any other state is published with no stationState entry.
            switch (state)
            {
                case DockerState.INITIAL_STATE:
                    args.Args["stationState"] = DockingStationState.Undock;
                    break;
                case DockerState.CHARGING_STATE:
                    args.Args["stationState"] = DockingStationState.BatteryPack;
                    break;
                case DockerState.OFFLOAD_STATE:
                    args.Args["stationState"] = DockingStationState.Online;
                    break;

            }

            // The callback receives the sender name, the event path and the arguments; a null
            // callback skips publication.
            if (raiseEvent != null)
                raiseEvent("System", "System/BodyCamDockingDetection", args);

            if (stateChanged && !testConfig)
            {
                // The check acts only for CHARGING_STATE, so entering the charging dock is when
                // oversized native processes are killed.
                PerceptHelper.ProcessMemorySanityCheck(state);
            }

            return stateChanged;
        }

        /// <summary>
        /// Only on the DH65 board: parses the record mode of videoinput_1:0 and, if the
        /// RecordOnDemand flag is clear, ORs it in and writes the combined value through
        /// RecorderService under the same name and alternate name. Nothing is written if the
        /// property or the service is absent or the flag is already set.
        /// </summary>
        public static void EnableOnDemandRecording(IServiceManager serviceManager)
        {
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Device) != BoardInfoBoardType.DH65)
                return;
            var propetyDescription = serviceManager.GetPropertyDescription("videoinput_1:0.recording.recordmode");
            if (propetyDescription != null)
            {
                var recordMode = (RecordMode)Enum.Parse(typeof(RecordMode), Convert.ToString(propetyDescription.Value));
                if ((recordMode & RecordMode.RecordOnDemand) == 0)
                {
                    recordMode |= RecordMode.RecordOnDemand;
                    IService mediaService = serviceManager.GetService("RecorderService");
                    if (mediaService != null)
                    {
                        GetLogger();
                        ms_Logger.Log(TraceModule.IONSYSTEM1, TraceLevel.INFO, $"BodycamHelper: Adding to {propetyDescription.Name} the mandatory {RecordMode.RecordOnDemand} mode.");
                        PropertyDescription pd = new PropertyDescription(new PropertyName(propetyDescription.Name, propetyDescription.AlternateName), recordMode.ToString());
                        var result = mediaService.SetProperty(pd);
                    }
                }
            }
        }

        /// <summary>
        /// Worker loop that runs sync and then writes 1 to /proc/sys/vm/drop_caches, asking the
        /// Linux kernel to free the page cache, until cacheCleanShellReset is signalled. The first
        /// wait is 0 ms so a pass runs at once; the first five passes run 30 s apart and after the
        /// fifth the period stays at 30 minutes.
        /// </summary>
        public static void CacheCleanShellThread(ManualResetEvent cacheCleanShellReset)
        {
            int shellScriptsPeriod = 0;
            int count = 0;

            GetLogger();

            // WaitOne returns true once the event is set, which ends the loop; otherwise it times
            // out after the current period and another pass starts.
            while (!cacheCleanShellReset.WaitOne(shellScriptsPeriod))
            {
                try
                {
                    // Flushing dirty data first lets the cache drop release as much cached data as
                    // possible.
                    string ret = LinuxHelper.ExecuteLinuxCommand("sync");
                    ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.INFO, "CacheCleanShellThread: Sync done {0}", ret);

                    File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.INFO, "CacheCleanShellThread: Clean Cache done.");

                    if (count < 4)
                    {
                        count++;
                        shellScriptsPeriod = 30000;
                        ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.INFO, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", shellScriptsPeriod, count);
                        // Skipping the check below means the pass that raises count to 4 keeps the
                        // 30 s period, and the switch to 30 minutes happens on the following pass.
                        continue;
                    }
                    if (4 == count)
                    {
                        count++;
                        shellScriptsPeriod = 1800000;
                        ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.INFO, "CacheCleanShellThread: Setting the period at {0} ms", shellScriptsPeriod);
                    }
                }
                catch (Exception ex)
                {
                    // A failed pass is logged and leaves count and the period unchanged, so the
                    // loop keeps going with the same wait.
                    ms_Logger.Log(TraceModule.PERCEPT, TraceLevel.ERROR, "CacheCleanShellThread exception: " + ex.ToString());
                }
            }
        }
    }
}
