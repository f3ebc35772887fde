/*
 * Static helpers for a body-worn camera service. They react to docking-station state changes, keep
 * network status on the display screens current, carry out queued on-demand recording
 * instructions, and run periodic memory and cache housekeeping on the Linux host.
 * UpdateNetworkInfo is built once from the service manager and caches the property descriptions
 * for each interface; UpdateNetwork copies their values into its fields, and UpdateNetworkScreens
 * compares the values from before and after that call to pick a screen.
 * FireDockingStationStateBroadcast keeps the previous dock state through a ref argument, so the
 * screen, key and LED refresh and the memory check run only on a change.
 * ProcessRecordingInstructions and CacheCleanShellThread loop until a callback or an event stops
 * them, and every method that logs calls GetLogger first to set the shared static logger.
 */
using Ion.Framework.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios;
using Ion.Framework.Helpers;
using System.Net.NetworkInformation;
using System.Linq;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Android;

namespace Ion.Services.Core.BodyCamService.Common
{
    /// <summary>
    /// Holds only static members; the two static fields, the log throttle time and the logger, are
    /// shared by every caller and every thread that uses these helpers.
    /// </summary>
    public class BodyCamHelper
    {
        /// <summary>
        /// Time of the last network log made under test config; starting at DateTime.MinValue makes
        /// the first such call log at once.
        /// </summary>
        private static DateTime ms_LastUpdateNetLog = DateTime.MinValue;

        /// <summary>
        /// Only runs on real hardware in the charging state. For each process in m_MonitoredProcs
        /// it reads the resident memory and kills the process by name if it is over its limit.
        /// FireDockingStationStateBroadcast calls it after a dock state change.
        /// </summary>
        public static void ProcessMemorySanityCheck(DockerState state)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            // The undocked and offload states return here, so processes are only checked and
            // killed while charging.
            if (state != DockerState.CHARGING_STATE)
                return;

            GetLogger();

            foreach (KeyValuePair<string, int> keyValue in m_MonitoredProcs)
            {
                string stdout = "", stderr = "";
                // Reads the resident set size (VmRSS, in kB) of the named process; a non-zero exit
                // code or empty output is treated as the process not running.
                int retCode = LinuxHelper.ExecuteLinuxCommandEx("cat /proc/$(pidof \"" + keyValue.Key + "\")/status | grep VmRSS | awk '{print $2}' | xargs", ref stdout, ref stderr);
                // A process that can't be read is logged as SEVERE and nothing else is done; the
                // loop goes on to the next entry.
                if (retCode == 0 && !string.IsNullOrWhiteSpace(stdout))
                {
                    // int.Parse accepts surrounding whitespace such as a trailing newline, but
                    // output that is not a plain integer throws FormatException out of this method
                    // and skips the entries not yet checked.
                    int memoryKb = int.Parse(stdout);
                    // The limit is exclusive: lowi-server at 25001 kB is killed, at 25000 kB it is
                    // left running.
                    if (memoryKb > keyValue.Value)
                    {
                        ms_Logger.Log(TraceModule.FRAMEWORK, TraceLevel.WARNING, string.Format("{0} memory usage is too high {1}kB.  About to kill it.", keyValue.Key, memoryKb));
                        // killall matches by process name, so every process with that name is
                        // killed; stdout and stderr are reused from the read, and a failed kill is
                        // only logged.
                        retCode = LinuxHelper.ExecuteLinuxCommandEx("killall " + keyValue.Key, ref stdout, ref stderr);
                        if (retCode != 0)
                        {
                            ms_Logger.Log(TraceModule.FRAMEWORK, TraceLevel.ERROR, "Unable to kill " + keyValue.Key);
                        }
                    }
                }
                else
                {
                    ms_Logger.Log(TraceModule.FRAMEWORK, TraceLevel.SEVERE, "MISSING PROCESS " + keyValue.Key);
                }
            }
        }

        /// <summary>
        /// Maps a process name to its resident memory limit in kB, read by
        /// ProcessMemorySanityCheck.
        /// </summary>
        private static readonly Dictionary<string, int> m_MonitoredProcs =
            new Dictionary<string, int>(){
                { "lowi-server", 25000 },
                { "com.android.phone", 200000 }
            };

        /// <summary>
        /// INITIAL_STATE (undocked) sets orientation 1 and turns the key docker flag off; any other
        /// state sets orientation 0 and turns it on. Each null dependency is skipped, and the LED
        /// manager gets the raw state whatever it is.
        /// </summary>
        public static void RefreshDockingStationStatus(DockerState state, IBodyCamDisplayScreens displayScreens, FunctionKeysWorkflow functionKeysWorkflow, ILedManager ledManager, Action refreshMainDisplayToDefault = null)
        {
            GetLogger();
            ms_Logger.Log(TraceModule.SERVICE, TraceLevel.DEBUG, string.Format("RefreshDockingStationStatus: {0}", state));
            if (state == DockerState.INITIAL_STATE)
            {
                if (displayScreens != null)
                {
                    displayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_1);
                    // The default-display callback runs only when display screens were passed, so
                    // a callback given without screens is never called.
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
            {
                ledManager.SetDckMode(state);
            }
        }

        /// <summary>
        /// Adds the display screens and QR code helper to the network snapshot, so
        /// UpdateNetworkScreens can push results and check whether the QR reader is active.
        /// </summary>
        public class UpdateNetworkScreensInfo : UpdateNetworkInfo
        {
            private readonly IBodyCamDisplayScreens m_DisplayScreen;
            private readonly IQrCodeHelper m_QrCodeHelper;

            public UpdateNetworkScreensInfo(IServiceManager serviceManager, ISystemService systemService, IBodyCamDisplayScreens displayScreens, IQrCodeHelper qrCodeHelper)
                : base(serviceManager, systemService)
            {
                m_DisplayScreen = displayScreens;
                m_QrCodeHelper = qrCodeHelper;
            }

            public IBodyCamDisplayScreens DisplayScreens
            {
                get { return m_DisplayScreen; }
            }
            public IQrCodeHelper QrCodeHelper
            {
                get { return m_QrCodeHelper; }
            }
        }

        /// <summary>
        /// Reads fresh network state, pushes every interface's status to the screens, then may
        /// switch the current screen to the interface that changed. DisplayScreens and QrCodeHelper
        /// are dereferenced without checks, so both must be set.
        /// </summary>
        public static void UpdateNetworkScreens(UpdateNetworkScreensInfo updateInfo, bool testConfig = false)
        {
            // These values have to be captured before UpdateNetwork overwrites the same fields;
            // the screen choice below compares against them.
            bool oldEthConnected = updateInfo.EthConnected;
            bool oldWifiConnected = updateInfo.WifiConnected;
            bool oldVpnConnected = updateInfo.VpnConnected;
            bool oldVpnEnable = updateInfo.VpnEnable;
            LteState oldLteState = updateInfo.LteState;

            UpdateNetwork(updateInfo, testConfig);

            updateInfo.DisplayScreens.RefreshEthernetStatus(updateInfo.EthConnected, updateInfo.EthIpAddress);
            updateInfo.DisplayScreens.RefreshWIFINetworkStatus(updateInfo.WifiConnected, updateInfo.WifiSq, updateInfo.WifiIpAddress, updateInfo.WifiMacAddr, updateInfo.AccessPoint, updateInfo.AccessPointSsid);
            updateInfo.DisplayScreens.RefreshVPNNetworkStatus(updateInfo.VpnEnable, updateInfo.VpnConnected, updateInfo.VpnIpAddress);
            // LTE quality and level are shown only when the link is connected and the quality is
            // known; otherwise Unknown and level 0 are sent. For example, a Good quality with
            // LteConnected false is shown as Unknown, 0.
            if (updateInfo.LteSignalQuality != SignalQuality.Unknown && updateInfo.LteConnected)
            {
                updateInfo.DisplayScreens.RefreshLTENetworkStatus(updateInfo.LteEnabled, updateInfo.LteConnected, updateInfo.LteSignalQuality, updateInfo.LteLevel);
            }
            else
            {
                updateInfo.DisplayScreens.RefreshLTENetworkStatus(updateInfo.LteEnabled, updateInfo.LteConnected, SignalQuality.Unknown, 0);
            }

            // No screen switch happens while the QR reader runs. Otherwise the first change wins
            // in the order WiFi, Ethernet, VPN, LTE: if WiFi and Ethernet both changed, only the
            // WiFi screen is shown. LTE is also chosen when UpdateMsgLanguage has the LTE flag,
            // even with no state change.
            if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
            {
                if (updateInfo.WifiConnected != oldWifiConnected)
                {
                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Wifi;
                }
                else if (updateInfo.EthConnected != oldEthConnected)
                {
                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Ethernet;
                }
                else if (updateInfo.VpnConnected != oldVpnConnected ||
                         updateInfo.VpnEnable != oldVpnEnable)
                {
                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Vpn;
                }
                else if (oldLteState != updateInfo.LteState ||
                         updateInfo.DisplayScreens.UpdateMsgLanguage.HasFlag(BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE))
                {
                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.LTE;
                }
            }
        }

        /// <summary>
        /// Walks each cached interface, sorts it by its type property, and writes connection,
        /// address and signal fields into updateInfo; then it reads the cellular properties. With
        /// testConfig, VPN and cellular are skipped and debug logs are cut to one every five
        /// minutes; without it, every call logs.
        /// </summary>
        public static void UpdateNetwork(UpdateNetworkInfo updateInfo, bool testConfig = false)
        {
            PropertyDescription property = null;
            GetLogger();
            // Example under test config: calls at 0, 3 and 6 minutes log at 0 (first call after
            // MinValue) and at 6, since only 6 is more than 5 minutes after the last logged call.
            bool logEnabled = !testConfig;
            DateTime now = DateTime.UtcNow;
            if (!logEnabled)
            {
                if ((now - ms_LastUpdateNetLog).TotalMinutes > 5)
                {
                    ms_LastUpdateNetLog = now;
                    logEnabled = true;
                }
            }

            foreach (string interfaceName in updateInfo.InterfaceNames)
            {
                // The constructor added every key read here for each name in InterfaceNames, so
                // the indexer finds it; a null description for connected skips the whole
                // interface.
                property = updateInfo.Properties["system." + interfaceName + ".connected"];
                if (property != null)
                {
                    bool connected = Convert.ToBoolean(property.Value);
                    property = updateInfo.Properties["system." + interfaceName + ".type"];
                    // The type string is parsed by name into
                    // System.Net.NetworkInformation.NetworkInterfaceType; a name not in that enum
                    // makes Enum.Parse throw ArgumentException to the caller.
                    NetworkInterfaceType type = (NetworkInterfaceType)Enum.Parse(typeof(NetworkInterfaceType), Convert.ToString(property.Value));
                    // Stays Unknown when the interface has no signal quality description, so the
                    // level below is computed from Unknown.
                    SignalQuality signalQuality = SignalQuality.Unknown;
                    property = updateInfo.Properties["system." + interfaceName + ".signalquality"];
                    if (property != null)
                    {
                        signalQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(property.Value));
                    }
                    int level = IonNetInterface.GetSignallevel(signalQuality);
                    string macAddress = string.Empty;
                    // Used as the address when the interface has no IPv4 description.
                    string ipAddress = "0.0.0.0";
                    property = updateInfo.Properties["system." + interfaceName + ".ipaddressv4"];
                    if (property != null)
                    {
                        ipAddress = Convert.ToString(property.Value);
                    }

                    // Fields are overwritten per interface, so with two Ethernet interfaces the
                    // one later in InterfaceNames sets the final values.
                    if (type == NetworkInterfaceType.Ethernet)
                    {
                        updateInfo.EthConnected = connected;
                        updateInfo.EthIpAddress = ipAddress;
                        property = updateInfo.Properties["system." + interfaceName + ".macaddress"];
                        macAddress = Convert.ToString(property.Value);
                        updateInfo.EthMacAddr = macAddress;
                        if (logEnabled)
                        {
                            ms_Logger.Log(TraceModule.SERVICE, TraceLevel.DEBUG, string.Format("UpdateNetworkScreens: ( type:ethernet, connected:{0}, level:{1} )", connected, level));
                        }
                    }
                    else if (type == NetworkInterfaceType.Wireless80211)
                    {
                        // Optional WiFi properties go through a null check; Convert.ToBoolean of
                        // null gives false, so a missing enabled or access point description reads
                        // as off.
                        property = updateInfo.Properties["system." + interfaceName + ".enabled"];
                        updateInfo.WifiEnabled = Convert.ToBoolean(property != null ? property.Value : null);
                        property = updateInfo.Properties["system." + interfaceName + ".macaddress"];
                        macAddress = Convert.ToString(property.Value);
                        updateInfo.WifiMacAddr = macAddress;
                        property = updateInfo.Properties["system." + interfaceName + ".accesspoint"];
                        updateInfo.AccessPoint = Convert.ToBoolean(property != null ? property.Value : null);
                        property = updateInfo.Properties["system." + interfaceName + ".accesspointssid"];
                        updateInfo.AccessPointSsid = Convert.ToString(property != null ? property.Value : null);
                        property = updateInfo.Properties["system." + interfaceName + ".ssid"];
                        updateInfo.WifiSsid = Convert.ToString(property != null ? property.Value : null);
                        updateInfo.WifiSq = signalQuality;
                        updateInfo.WifiLevel = level;
                        updateInfo.WifiConnected = connected;
                        updateInfo.WifiIpAddress = ipAddress;
                        if (logEnabled)
                        {
                            ms_Logger.Log(TraceModule.SERVICE, TraceLevel.DEBUG, string.Format("UpdateNetworkScreens: ( type:wifi, connected:{0}, level:{1} )", connected, level));
                        }
                    }
                    else if (type == NetworkInterfaceType.Ppp || type == NetworkInterfaceType.Tunnel)
                    {
                        // VPN interfaces (Ppp or Tunnel) are ignored under test config, so the VPN
                        // fields keep whatever they held before.
                        if (!testConfig)
                        {
                            property = updateInfo.Properties["system." + interfaceName + ".enabled"];
                            bool vpnEnabled = Convert.ToBoolean(property.Value);
                            updateInfo.VpnIpAddress = ipAddress;
                            updateInfo.VpnConnected = connected;
                            updateInfo.VpnEnable = vpnEnabled;
                            if (logEnabled)
                            {
                                ms_Logger.Log(TraceModule.SERVICE, TraceLevel.DEBUG, string.Format("UpdateNetworkScreens: ( type:vpn, connected:{0}, level:{1} )", connected, level));
                            }
                        }
                    }
                }
            }

            // Cellular is read only outside test config. With no cellular enabled description,
            // every LTE field keeps its old value; when disabled, only LteEnabled and LteState
            // change.
            if (!testConfig)
            {
                property = updateInfo.Properties["system.cellular.enabled"];
                if (property != null)
                {
                    SignalQuality lteSignalQuality = SignalQuality.Unknown;
                    bool lteEnabled = Convert.ToBoolean(property.Value);
                    updateInfo.LteEnabled = lteEnabled;
                    if (lteEnabled)
                    {
                        // Quality stays Unknown without a signal quality description, which later
                        // forces LteState to Disconnected.
                        property = updateInfo.Properties["system.cellular.signalquality"];
                        if (property != null)
                        {
                            lteSignalQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(property.Value));
                        }
                        property = updateInfo.Properties["system.cellular.ipaddress"];
                        if (property != null)
                        {
                            // The cellular IP is updated only when its description exists;
                            // otherwise the previous LteIp stays.
                            updateInfo.LteIp = Convert.ToString(property.Value);
                        }
                        int lteLevel = IonNetInterface.GetSignallevel(lteSignalQuality);
                        // GetSimCardStatus must return a list, not null, since Any is called on
                        // it.
                        List<SimStatus> simStatus = updateInfo.SystemService.GetSimCardStatus();
                        updateInfo.LteSignalQuality = lteSignalQuality;
                        updateInfo.LteSimStatus = simStatus;
                        LteState lteState = LteState.Disconnected;
                        // Connected needs some SIM with a connected data state and some SIM that
                        // is not absent. Example: one absent SIM plus one present SIM with data
                        // Connected gives true.
                        updateInfo.LteConnected = simStatus.Any(x => x.DataState == DataState.Connected);
                        updateInfo.LteConnected = updateInfo.LteConnected && simStatus.Any(x => x.State != SimState.Absent);
                        if (lteSignalQuality != SignalQuality.Unknown && updateInfo.LteConnected)
                        {
                            lteState = LteState.Connected;
                        }
                        updateInfo.LteState = lteState;
                        updateInfo.LteLevel = lteLevel;
                        // Returning here skips the Disabled assignment below, which applies only
                        // when cellular is switched off.
                        return;
                    }
                    updateInfo.LteState = LteState.Disabled;
                }
            }
        }

        /// <summary>
        /// Network snapshot built once from the service manager. It finds the system interface
        /// names with the networkinterface_ prefix and caches nine descriptions per interface plus
        /// three cellular ones. The public fields are written by UpdateNetwork and kept between
        /// calls, which lets UpdateNetworkScreens detect changes.
        /// </summary>
        public class UpdateNetworkInfo
        {
            private readonly ISystemService m_SystemService;
            private readonly Dictionary<string, PropertyDescription> m_PropertyDescriptions;
            private readonly List<string> m_InterfaceNames;

            public UpdateNetworkInfo(IServiceManager serviceManager, ISystemService systemService)
            {
                m_SystemService = systemService;
                m_PropertyDescriptions = new Dictionary<string, PropertyDescription>();
                m_InterfaceNames = serviceManager.GetPropertySubComponentNames("system", "networkinterface_", true);

                foreach (string interfaceName in m_InterfaceNames)
                {
                    // Writing through the indexer adds or replaces, so a repeated interface name
                    // overwrites its entries instead of throwing.
                    Properties["system." + interfaceName + ".connected"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".connected");
                    Properties["system." + interfaceName + ".type"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".type");
                    Properties["system." + interfaceName + ".signalquality"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".signalquality");
                    Properties["system." + interfaceName + ".ipaddressv4"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".ipaddressv4");
                    Properties["system." + interfaceName + ".enabled"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".enabled");
                    Properties["system." + interfaceName + ".macaddress"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".macaddress");
                    Properties["system." + interfaceName + ".accesspoint"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".accesspoint");
                    Properties["system." + interfaceName + ".accesspointssid"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".accesspointssid");
                    Properties["system." + interfaceName + ".ssid"] = serviceManager.GetPropertyDescription("system." + interfaceName + ".ssid");
                }

                // Cellular keys are added whatever the interface list holds, so UpdateNetwork can
                // index them directly.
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
            public bool EthConnected { get; set; }
            public string EthIpAddress { get; set; }
            public string EthMacAddr { get; set; }
            public bool VpnConnected { get; set; }
            public bool VpnEnable { get; set; }
            public string VpnIpAddress { get; set; }
            public bool LteEnabled { get; set; }
            public bool LteConnected { get; set; }
            public LteState LteState { get; set; }
            public SignalQuality LteSignalQuality { get; set; }
            public int LteLevel { get; set; }
            public string LteIp { get; set; }
            public List<SimStatus> LteSimStatus { get; set; }
            public bool WifiEnabled { get; set; }
            public bool WifiConnected { get; set; }
            public string WifiIpAddress { get; set; }
            public string WifiMacAddr { get; set; }
            public bool AccessPoint { get; set; }
            public string AccessPointSsid { get; set; }
            public string WifiSsid { get; set; }
            public int WifiLevel { get; set; }
            public SignalQuality WifiSq { get; set; }
        }

        /// <summary>
        /// Undefined is the default value, so a new snapshot starts there; the first UpdateNetwork
        /// that sees cellular sets Disabled, Disconnected or Connected, and UpdateNetworkScreens
        /// then shows the LTE screen if no earlier interface changed.
        /// </summary>
        public enum LteState
        {
            Undefined,
            Disabled,
            Disconnected,
            Connected
        }

        /// <summary>
        /// One queued request: the target recording state and whether to start recording or stop
        /// it.
        /// </summary>
        public class RecordingInstruction
        {
            public BCRecordingState BCRecState { get; set; }
            public bool StartRecording { get; set; }
            public override string ToString()
            {
                return string.Format("RecState: {0} / StartRecording: {1}", BCRecState, StartRecording);
            }
        }

        /// <summary>
        /// Runs until the stop callback returns true, checking every 250 ms. Each signal consumes
        /// every queued instruction in order, so a single signal for several instructions handles
        /// them all. Exceptions are logged, and the loop keeps going.
        /// </summary>
        public static void ProcessRecordingInstructions(Func<bool> stopProcessRecordingInstructions, AutoResetEvent recordingInstructionsResetEvent, List<RecordingInstruction> recordingInstructions, IMediaRecorder mediaRecorder, ref BCRecordingState latestRecState, Action refreshMainDisplayToDefault, IBodyCamDisplayScreens displayScreens, IServiceManager serviceManager, bool testConfig = false)
        {
            GetLogger();
            // The stop callback is checked only between waits and after the queue empties, so
            // stopping can take 250 ms plus the time to process the queue.
            while (!stopProcessRecordingInstructions())
            {
                try
                {
                    // A timeout returns false and goes back to the stop check without touching the
                    // queue.
                    if (recordingInstructionsResetEvent.WaitOne(250))
                    {
                        while (recordingInstructions.Count > 0)
                        {
                            if (mediaRecorder == null)
                            {
                                // let's try getting the recorder service again to fix the startup race condition where we sometimes miss the signal
                                mediaRecorder = serviceManager.GetService("RecorderService") as IMediaRecorder;
                            }
                            // The list is locked while an instruction is taken, as the producers
                            // lock it while they add.
                            RecordingInstruction instr;
                            lock (recordingInstructions)
                            {
                                instr = recordingInstructions[0];
                                recordingInstructions.RemoveAt(0);
                            }
                            ms_Logger.Log(TraceModule.SERVICE, TraceLevel.DEBUG, string.Format("ProcessRecordingInstruction: {0} : {1} - latest: {2}", instr.BCRecState, instr.StartRecording, latestRecState));
                            bool bProcessed = false;
                            // On a new state: a start request starts recording and marks the step
                            // processed, while a stop request stops it, with the flag true only
                            // when the new state is CRecording. On a repeated state only stops
                            // act, with true for CRecording and false for ERecording. Example:
                            // latest ERecording and {CRecording, false} sets latest to CRecording
                            // and stops with true.
                            if (latestRecState != instr.BCRecState)
                            {
                                // The new state is kept even when no recorder is available, so a
                                // later identical instruction goes to the repeated-state branch.
                                latestRecState = instr.BCRecState;
                                if (instr.StartRecording)
                                {
                                    if (mediaRecorder != null)
                                        mediaRecorder.StartOnDemandRecording("videoinput_1:0", "127.0.0.1");
                                    bProcessed = true;
                                }
                                else
                                {
                                    if (latestRecState == BCRecordingState.CRecording)
                                    {
                                        if (mediaRecorder != null)
                                            mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                                    }
                                    else
                                    {
                                        if (mediaRecorder != null)
                                            mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                                    }
                                }
                            }
                            else
                            {
                                if (latestRecState == BCRecordingState.CRecording && instr.StartRecording == false)
                                {
                                    if (mediaRecorder != null)
                                        mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                                }
                                else
                                {
                                    if (latestRecState == BCRecordingState.ERecording && instr.StartRecording == false)
                                    {
                                        if (mediaRecorder != null)
                                            mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                                    }
                                }
                            }
                            // Only starts mark the step processed, so the main screen and default
                            // display are restored after a start and never after a stop; test
                            // config skips this.
                            if (bProcessed && !testConfig)
                            {
                                if (refreshMainDisplayToDefault != null)
                                {
                                    refreshMainDisplayToDefault();
                                }
                                if (displayScreens != null)
                                {
                                    displayScreens.CurrentScreen = BCScreens.Main;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The failed instruction was already removed and is not retried; anything
                    // still queued waits for the next signal on the auto-reset event.
                    ms_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, e.ToString());
                }
            }
        }

        /// <summary>
        /// Updates dockerOldState on a change and then refreshes screens, keys and LEDs, unless
        /// testConfig is set. It raises the docking event on every call, changed or not, and after
        /// the event runs the memory check and wearer id update only on a change and outside test
        /// config.
        /// </summary>
        public static void FireDockingStationStateBroadcast(DockerState state, ref DockerState dockerOldState, IBodyCamDisplayScreens displayScreens, FunctionKeysWorkflow functionKeysWorkflow, ILedManager ledManager, 
                                                            Action refreshMainDisplayToDefault, Action<object, string, EventArgs> raiseEvent, Action updateWearerId, bool testConfig = false)
        {
            bool refreshStationStatus = false;
            if (dockerOldState != state)
            {
                refreshStationStatus = true;
                dockerOldState = state;
            }

            if (refreshStationStatus && !testConfig)
            {
                RefreshDockingStationStatus(state, displayScreens, functionKeysWorkflow, ledManager, refreshMainDisplayToDefault);   
            }

            // Notify other services
            EventManagerArgs args = new EventManagerArgs("System");
            // A DockerState value not listed here leaves stationState out of the event args, and
            // the event is still raised.
            switch (state)
            {
                case DockerState.INITIAL_STATE:
                    args.Args["stationState"] = "Undocked";
                    break;
                case DockerState.CHARGING_STATE:
                    args.Args["stationState"] = "Charging";
                    break;
                case DockerState.OFFLOAD_STATE:
                    args.Args["stationState"] = "Online";
                    break;
            }

            if (raiseEvent != null)
            {
                raiseEvent("System", "System/BodyCamDockingDetection", args);
            }

            if (refreshStationStatus && !testConfig)
            {
                // The memory check acts only in the charging state, so it kills processes only on
                // a change into charging.
                ProcessMemorySanityCheck(state);

                if (updateWearerId != null)
                {
                    updateWearerId();
                }
            }
        }


        /// <summary>
        /// Only on the MARIANA board, adds the ONDEMAND flag to the recorder's record mode if
        /// missing, and writes it through RecorderService when that service can be found. Nothing
        /// happens if the property is missing or the flag is already set.
        /// </summary>
        public static void EnableOnDemandRecording(IServiceManager serviceManager)
        {
            GetLogger();
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_ANY_BOARD) == BoardInfoBoardType.BOARD_BOARD_MARIANA)
            {
                Ion.Framework.Service.PropertyDescription recordProperty = serviceManager.GetPropertyDescription("videoinput_1:0.recording.recordmode");
                if (recordProperty != null)
                {
                    // Record mode is a flags enum; its stored string is parsed by name, and a
                    // combined value's ToString gives names joined by commas, which Enum.Parse
                    // reads back.
                    Ion.Services.Media.Common.RecordMode value = (Ion.Services.Media.Common.RecordMode)Enum.Parse(typeof(Ion.Services.Media.Common.RecordMode), Convert.ToString(recordProperty.Value));
                    if (!value.HasFlag(Ion.Services.Media.Common.RecordMode.ONDEMAND))
                    {
                        value |= Ion.Services.Media.Common.RecordMode.ONDEMAND;
                        IService rec = serviceManager.GetService("RecorderService");
                        if (rec != null)
                        {
                            ms_Logger.Log(TraceModule.FRAMEWORK, TraceLevel.WARNING, string.Format("BodycamHelper: Adding to {0} the mandatory {1} mode.", recordProperty.Name, Ion.Services.Media.Common.RecordMode.ONDEMAND));
                            // The new description keeps the original name and alternate name, with
                            // the value as the flag-name string from ToString.
                            PropertyDescription pd = new PropertyDescription(new PropertyName(recordProperty.Name, recordProperty.AlternateName), value.ToString());
                            PropertyResult opResult = rec.SetProperty(pd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared logger; null until the first GetLogger call.
        /// </summary>
        private static Ion.Framework.Logging.ILogger ms_Logger = null;

        /// <summary>
        /// Each method that logs calls this first; the singleton instance is fetched only when the
        /// field is still null.
        /// </summary>
        private static void GetLogger()
        {
            if (ms_Logger == null)
            {
                ms_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
            }
        }

        /// <summary>
        /// Runs sync and then drops the Linux page cache at once, then four more times 30 seconds
        /// apart. Trace: counter 0→1→2→3→4 over the runs at 0, 30, 60 and 90 s, and the run at 120
        /// s sets counter 5 with a 30-minute period kept from then on. Setting the event ends the
        /// loop.
        /// </summary>
        public static void CacheCleanShellThread(System.Threading.ManualResetEvent cacheCleanShellReset)
        {
            int iThreadWaitTime = 0;
            int counter = 0;
            GetLogger();
            // The first wait of 0 ms makes the first pass run at once; a set event ends the loop
            // even in the middle of a 30-minute wait.
            while (!cacheCleanShellReset.WaitOne(iThreadWaitTime))
            {
                try
                {
                    string sCommand = LinuxHelper.ExecuteLinuxCommand("sync");
                    ms_Logger.Log(TraceModule.SERVICE, TraceLevel.WARNING, "CacheCleanShellThread: Sync done {0}", sCommand);
                    // Writing 1 to drop_caches tells the Linux kernel to free the page cache; the
                    // sync before it writes dirty pages out first so they can be dropped too.
                    System.IO.File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    ms_Logger.Log(TraceModule.SERVICE, TraceLevel.WARNING, "CacheCleanShellThread: Clean Cache done.");

                    if (4 > counter)
                    {
                        counter = counter + 1;
                        iThreadWaitTime = 30000;  // 30 seconds
                        ms_Logger.Log(TraceModule.SERVICE, TraceLevel.WARNING, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", iThreadWaitTime, counter);
                    }
                    else
                    {
                        // Past the fifth run the counter is 5, so neither branch changes it and
                        // the 30-minute period stays.
                        if (4 == counter)
                        {
                            counter = counter + 1;
                            iThreadWaitTime = 1800000;  // 30 minutes
                            ms_Logger.Log(TraceModule.SERVICE, TraceLevel.WARNING, "CacheCleanShellThread: Setting the period at {0} ms", iThreadWaitTime);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A failed pass is logged and the loop waits again with the period it already
                    // had.
                    ms_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, "CacheCleanShellThread exception: " + exc.ToString());
                }
            }
        }
    }
}
