/*
 * Static helpers for a body camera service, driven by docking, network and recording events. A
 * docking change sets screen orientation, the function-key docker flag and the LED mode, and
 * raises a "System/BodyCamDockingDetection" event. When the device is docked into charging, listed
 * processes whose resident memory is over a limit are killed. Network refresh reads per-interface
 * properties from ServiceManager and pushes them to the display screens, keeping last-seen status
 * in a caller-owned UpdateNetworkScreensInfo so screens switch mainly on change. Two blocking
 * loops run on caller threads: one drains a shared recording-instruction list, the other
 * periodically syncs and drops the page cache.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Power;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace Ion.Services.Core
{
    /// <summary>
    /// Has no instance state: every method and field is static, and the shared logger and
    /// log-throttle timestamp are common to all callers.
    /// </summary>
    public class BodyCamHelper
    {
        /// <summary>
        /// Last LTE status drawn on the screens, kept in UpdateNetworkScreensInfo.LteState; the
        /// default Undefined differs from every value UpdateNetworkScreens assigns, so the first
        /// cellular pass always redraws.
        /// </summary>
        public enum LteState
        {
            Undefined = 0,
            Disabled = 1,
            Disconnected = 2,
            Connected = 3,
        }

        /// <summary>
        /// One queued request for ProcessRecordingInstructions: BCRecState is the recording state
        /// to move to, and StartRecording picks start versus stop.
        /// </summary>
        public class RecordingInstruction
        {
            public BCRecordingState BCRecState;
            public bool StartRecording;

            public RecordingInstruction()
            {
            }
        }

        /// <summary>
        /// The caller keeps one instance across UpdateNetworkScreens calls; the bool, LteState and
        /// address fields hold the last-seen values used to detect changes.
        /// </summary>
        public class UpdateNetworkScreensInfo
        {
            public ServiceManager ServiceManager;
            public ISystemService SystemService;
            public BodyCamDisplayScreens DisplayScreens;
            public QrCodeHelper QrCodeHelper;
            public bool EthConnected;
            public bool WifiConnected;
            public bool VpnConnected;
            public bool VpnEnable;
            public LteState LteState;
            public string WifiIpAddress;
            public string EthIpAddress;

            public UpdateNetworkScreensInfo()
            {
                ServiceManager = ServiceManager.GetInstance();
                // The "as" cast yields null instead of throwing when the lookup returns null or a
                // service of another type.
                SystemService = ServiceManager.GetService("SystemService") as SystemService;
                DisplayScreens = BodyCamDisplayScreens.GetInstance();
                QrCodeHelper = Ion.Services.Core.QrCodeHelper.GetInstance();
            }
        }

        /// <summary>
        /// Shared by every UpdateNetworkScreens caller; MinValue makes the first throttled check
        /// pass, since the gap to now is far over five minutes.
        /// </summary>
        static DateTime ms_LastUpdateNetLog = DateTime.MinValue;
        /// <summary>
        /// Filled lazily by GetLogger, which every method that logs calls before its first Log
        /// call.
        /// </summary>
        static IonLogger ms_Logger = null;

        // key=Process Name, Value = max memory usage allowed in kB
        static readonly Dictionary<string, int> m_MonitoredProcs = new Dictionary<string, int>()
        {
            {"lowi-server", 25000}, 
            {"com.android.phone", 200000}
        };

        /// <summary>
        /// Fetches the logger singleton once and reuses it on later calls.
        /// </summary>
        private static void GetLogger()
        {
            if ( ms_Logger == null )
            {
                ms_Logger = IonLogger.GetInstance();
            }
        }

        /// <summary>
        ///     This function monitors the memory usage of important processes like phone and lowi-partner-channel.
        ///	    It goes over the list of the commont hashable m_MonitoredProcs is monitored
        ///     For each of the apps and if the memory exceeds that limit ( which is also inside the dictionary entry
        ///     of that pair), it kills that process
        /// </summary>
        /// <param name="state">the docker state"</param>
        public static void ProcessMemorySanityCheck(DockerState state)
        {
            // memory monotoring only run on device, never on emulator
            if (Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // memory monotoring is never run not on charging mode ( no other apps are running then)
            if (state != DockerState.CHARGING_STATE)
            {
                // Only CHARGING_STATE gets past this point; INITIAL_STATE, OFFLOAD_STATE and any
                // other state return without checking memory.
                return;
            }

            GetLogger();

            // Each process is checked and, if needed, killed on its own, so a missing process does
            // not stop the checks on the others.
            foreach ( KeyValuePair<String, Int32> entry in m_MonitoredProcs )
            {
                string result = "";
                string error = "";
                // pidof gives the process id, and grep plus awk take the second field of the VmRSS
                // line (resident memory in kB) from /proc/<pid>/status, which xargs trims. With no
                // such process the path becomes /proc//status and the output is empty. A zero
                // return is taken as success.
                if (LinuxHelper.ExecuteLinuxCommandEx("cat /proc/$(pidof \"" + entry.Key + "\")/status | grep VmRSS | awk '{print $2}' | xargs", ref result, ref error) == 0)
                {
                    // Output that is not a number, such as when the process is absent, leaves this
                    // entry unchecked and the next entry is tried.
                    int iVmRSS;
                    if (!int.TryParse(result, out iVmRSS))
                    {
                        ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Info, "MISSING PROCESS " + entry.Key);
                        continue;
                    }
                    // The limit is exclusive: com.android.phone at 210000 kB is over 200000 and is
                    // killed, but at exactly 200000 it is left alone.
                    if (iVmRSS > entry.Value)
                    {
                        ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Critical, string.Format("{0} memory usage is too high {1}kB.  About to kill it.", entry.Key, iVmRSS));
                        // killall matches by name, so every process with this name is signalled;
                        // result and error are reused as output holders.
                        if (LinuxHelper.ExecuteLinuxCommandEx("killall " + entry.Key, ref result, ref error) != 0)
                        {
                            ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Error, "Unable to kill " + entry.Key);
                        }
                    }
                }
                else
                {
                    // A nonzero return from the shell command is logged the same way as an absent
                    // process, and the loop moves on.
                    ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Info, "MISSING PROCESS " + entry.Key);
                }
            }
        }


        /// <summary>
        ///     This function does the post docking station dection works, as following;
        ///     1. Generic function calls to update the screens and functionkey's state ( MUST BE THE FIRST THING to invoke )
        ///     2. Update the LED docking mode
        /// </summary>
        /// <param name="state">the docker state"</param>
        public static void RefreshDockingStationStatus(
            DockerState state,
            BodyCamDisplayScreens displayScreens,
            FunctionKeysWorkflow functionKeysWorkflow,
            LedManager ledManager,
            Action refreshMainDisplayToDefault = null)
        {
            GetLogger();
            ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("RefreshDockingStationStatus: {0}", state));

            // INITIAL_STATE (sent as "Undocked" by FireDockingStationStateBroadcast) gives
            // orientation 1 and clears the docker key flag; every other state gives orientation 0
            // and sets it.
            if (state == DockerState.INITIAL_STATE)
            {
                if (displayScreens != null)
                {
                    displayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_1);

                    // The display-reset callback runs only when displayScreens is non-null, after
                    // the orientation is set.
                    if (refreshMainDisplayToDefault != null)
                    {
                        refreshMainDisplayToDefault();
                    }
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
                    {
                        refreshMainDisplayToDefault();
                    }
                }

                if (functionKeysWorkflow != null)
                {
                    functionKeysWorkflow.SetKeyDocker(true);
                }
            }

            // The LED receives the raw docking state in every case, including INITIAL_STATE.
            if (ledManager != null)
            {
                ledManager.SetDckMode(state);
            }
        }


        /// <summary>
        ///     this function is invoked when network related events are detected, i.e. eth, wifi, cellular,
        ///     and vpn state changes. The main purpose is to refresh the states of network screens.
        /// </summary>
        /// <param name="updateInfo"></param>
        public static void UpdateNetworkScreens(UpdateNetworkScreensInfo updateInfo, bool testConfig = false)
        {
            // Sub-component names under "system" that start with "networkinterface_"; each is
            // combined into keys of the form "system.<name>.<field>".
            List<String> networkInterfaceList = updateInfo.ServiceManager.GetPropertySubComponentNames("system", "networkinterface_", true);

            PropertyDescription propertyDescription = null;
            GetLogger();
            // Normal calls always log. With testConfig, logging passes at most once per five
            // minutes: after a logged call at minute 0, calls at minutes 3 and 6 log only at 6.
            bool doLog = !testConfig;
            DateTime now = DateTime.UtcNow;

            // throttling the LOG
            if (!doLog)
            {
                if ((now - ms_LastUpdateNetLog).TotalMinutes > 5)
                {
                    ms_LastUpdateNetLog = now;
                    doLog = true;
                }
            }
            
            // interate thru the interfaces:
            foreach ( string subComponent in networkInterfaceList)
            {
                propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".connected");
                // An interface without a "connected" property is skipped entirely, including its
                // type, address and screen.
                if ( propertyDescription != null )
                {
                    bool connected = Convert.ToBoolean(propertyDescription.Value);

                    // get type of the interface
                    propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".type");
                    // The type text must name a NetworkInterfaceType member, because Enum.Parse
                    // throws otherwise. Nothing in this method catches that, so the exception
                    // leaves UpdateNetworkScreens.
                    NetworkInterfaceType type = (NetworkInterfaceType)Enum.Parse(typeof(NetworkInterfaceType), Convert.ToString(propertyDescription.Value));

                    // signal quality stays zero when the interface does not report one
                    SignalQuality signalQuality = 0;
                    propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".signalquality");
                    if (propertyDescription != null)
                    {
                        signalQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(propertyDescription.Value));
                    }

                    // In this loop the level only appears in the log lines; the screens receive
                    // signalQuality itself.
                    int signalLevel = IonNetInterface.GetSignallevel(signalQuality);

                    string macaddress = string.Empty;
                    // Used as the shown address when the interface has no ipaddressv4 property.
                    string ipaddress = "0.0.0.0";

                    propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".ipaddressv4");
                    if (propertyDescription != null)
                    {
                        ipaddress = Convert.ToString(propertyDescription.Value);
                    }

                    // ethernet
                    if (type == NetworkInterfaceType.Ethernet)
                    {
                        // With testConfig, only the stored state is updated: no screen is
                        // refreshed or selected.
                        if (!testConfig)
                        {
                            updateInfo.DisplayScreens.RefreshEthernetStatus(connected, ipaddress);

                            // The Ethernet screen is brought forward only when the connected flag
                            // flips and the QR reader is not running. The stored flag is updated
                            // either way, so a flip seen while scanning does not switch screens
                            // later.
                            if (updateInfo.EthConnected != connected)
                            {
                                if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
                                {
                                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Ethernet;
                                }
                                updateInfo.EthConnected = connected;
                            }
                        }
                        else if (updateInfo.EthConnected != connected)
                        {
                            updateInfo.EthConnected = connected;
                        }

                        // The address is stored on every pass, in test mode too, even when the
                        // connected flag did not change.
                        updateInfo.EthIpAddress = ipaddress;

                        if (doLog)
                        {
                            ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("UpdateNetworkScreens: ( type:ethernet, connected:{0}, level:{1} )", connected, signalLevel));
                        }
                    }
                    // wifi
                    else if (type == NetworkInterfaceType.Wireless80211)
                    {
                        propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".macaddress");
                        macaddress = Convert.ToString(propertyDescription.Value);

                        // get access point
                        propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".accesspoint");
                        // With "?." a missing property gives Convert.ToBoolean(null), which is
                        // false; the ssid below becomes an empty string the same way.
                        bool accesspoint = Convert.ToBoolean(propertyDescription?.Value);

                        // get ssid
                        propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".accesspointssid");
                        string ssid = Convert.ToString(propertyDescription?.Value);

                        if (!testConfig)
                        {
                            updateInfo.DisplayScreens.RefreshWIFINetworkStatus(connected, signalQuality, ipaddress, macaddress, accesspoint, ssid);

                            if (updateInfo.WifiConnected != connected)
                            {
                                if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
                                {
                                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Wifi;
                                }
                                updateInfo.WifiConnected = connected;
                            }
                        }
                        else if (updateInfo.WifiConnected != connected)
                        {
                            updateInfo.WifiConnected = connected;
                        }

                        updateInfo.WifiIpAddress = ipaddress;

                        if (doLog)
                        {
                            ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("UpdateNetworkScreens: ( type:wifi, connected:{0}, level:{1} )", connected, signalLevel));
                        }
                    }
                    // tunnel like vpn
                    else if (type == NetworkInterfaceType.Ppp ||
                            type == NetworkInterfaceType.Tunnel)
                    {
                        // PPP and tunnel interfaces are handled only outside test mode; with
                        // testConfig, the VPN fields stay as they were and nothing is logged.
                        if (!testConfig)
                        {
                            propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system." + subComponent + ".enabled");
                            bool enabled = Convert.ToBoolean(propertyDescription.Value);

                            updateInfo.DisplayScreens.RefreshVPNNetworkStatus(enabled, connected, ipaddress);

                            // A change in either the connected flag or the enabled flag selects
                            // the VPN screen, and both stored values are updated together.
                            if (updateInfo.VpnConnected != connected || updateInfo.VpnEnable != enabled)
                            {
                                if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
                                {
                                    updateInfo.DisplayScreens.CurrentScreen = BCScreens.Vpn;
                                }
                                updateInfo.VpnConnected = connected;
                                updateInfo.VpnEnable = enabled;
                            }

                            if (doLog)
                            {
                                ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("UpdateNetworkScreens: ( type:vpn, connected:{0}, level:{1} )", connected, signalLevel));
                            }
                        }
                    }
                }
            }

            // Cellular screen
            if ( !testConfig )
            {
                // Cellular is handled only outside test mode. When there is no
                // "system.cellular.enabled" property, the LTE screen and LteState are left as they
                // were.
                propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system.cellular.enabled");
                if (propertyDescription != null)
                {
                    SignalQuality signalQuality = 0;

                    if (Convert.ToBoolean(propertyDescription.Value))
                    {
                        propertyDescription = updateInfo.ServiceManager.GetPropertyDescription("system.cellular.signalquality");
                        if (propertyDescription != null)
                        {
                            signalQuality = (SignalQuality)Enum.Parse(typeof(SignalQuality), Convert.ToString(propertyDescription.Value));
                        }

                        // Connection is inferred from signal quality alone: a missing
                        // signalquality property leaves 0, which counts as disconnected.
                        bool connected = (signalQuality != 0);
                        int signalLevel = IonNetInterface.GetSignallevel(signalQuality);

                        updateInfo.SystemService.GetSimCardStatus();
                        LteState newLteState = LteState.Disconnected;
                        // The two Any checks run over separate lists, so one SIM entry may satisfy
                        // DATA_CONNECTED and a different one the not-absent test.
                        bool dataState = updateInfo.SystemService.GetSimCardStatus().Any(x => x.DataState == DataState.DATA_CONNECTED);
                        dataState = dataState && updateInfo.SystemService.GetSimCardStatus().Any(x => x.State != SimState.SIM_STATE_ABSENT);

                        // With bools, & gives the same result as &&; the only difference is that
                        // both sides are evaluated.
                        if (connected & dataState)
                        {
                            newLteState = LteState.Connected;
                        }

                        // OLD logic here, so only connecto/disconnect state change OR enable flag is set, the UI
                        // gets updated. That means that flag is really only powerful for the UI update
                        if (newLteState != updateInfo.LteState || ((updateInfo.DisplayScreens.UpdateMsgLanguage & BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE) == BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE))
                        {
                            if (connected && dataState)
                            {
                                updateInfo.DisplayScreens.RefreshLTENetworkStatus(true, true, signalQuality, signalLevel);
                            }
                            else
                            {
                                updateInfo.DisplayScreens.RefreshLTENetworkStatus(true, false, 0, 0);
                            }

                            updateInfo.LteState = newLteState;
                            // The LTE bit is cleared after the redraw, so a forced refresh happens
                            // once per time the bit is set.
                            updateInfo.DisplayScreens.UpdateMsgLanguage &= ~BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE;

                            if (doLog)
                            {
                                ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("UpdateNetworkScreens: ( type:cellular, connected:{0}, level:{1} )", (connected && dataState), signalLevel));
                            }

                            // The LTE screen is selected only after an actual redraw, and not
                            // while the QR reader is running.
                            if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
                            {
                                updateInfo.DisplayScreens.CurrentScreen = BCScreens.LTE;
                            }
                        }
                    }
                    else if ( ( LteState.Disabled != updateInfo.LteState ) ||
                              ( (updateInfo.DisplayScreens.UpdateMsgLanguage & BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE) == BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE ) )
                    {
                        updateInfo.LteState = LteState.Disabled;

                        if (doLog)
                        {
                            ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("UpdateNetworkScreens: ( type:cellular, enabled: False, m_LteState={0})", updateInfo.LteState));
                        }

                        updateInfo.DisplayScreens.RefreshLTENetworkStatus(false, false, 0, 0);
                        updateInfo.DisplayScreens.UpdateMsgLanguage &= ~BodyCamDisplayScreens.UpdateMsgLanguageEnum.LTE;

                        if (!updateInfo.QrCodeHelper.QrCodeReaderStarted)
                        {
                            updateInfo.DisplayScreens.CurrentScreen = BCScreens.LTE;
                        }
                    }
                }
            }
        }


        /// <summary>
        ///     This function is a the runner on the thread that is running to answer if there is any recording event is
        ///     lauched. It monitors on an event queue, and process the event and invoke the backend service accordingly.
        ///     
        ///     It runs until stopProcessRecordingInstructions returns true.
        /// </summary>
        public static void ProcessRecordingInstructions(Func<bool> stopProcessRecordingInstructions,
                                                        AutoResetEvent recordingInstructionsResetEvent,
                                                        List<RecordingInstruction> recordingInstructions,
                                                        IMediaRecorder mediaRecorder,
                                                        ref BCRecordingState latestRecState,
                                                        Action refreshMainDisplayToDefault,
                                                        BodyCamDisplayScreens displayScreens,
                                                        ServiceManager serviceManager,
                                                        bool testConfig = false)
        {
            GetLogger();

            // The stop callback is checked before each wait, so a stop request takes effect within
            // about 250 ms plus the time to drain the queue.
            while (!stopProcessRecordingInstructions())
            {
                // Any exception is logged at Debug1 and the outer loop keeps running; instructions
                // not yet taken stay in the list.
                try
                {
                    // The 250 ms timeout makes the stop check run about four times a second even
                    // when nothing is signalled. Every queued instruction is taken on each
                    // wake-up, oldest first.
                    if (recordingInstructionsResetEvent.WaitOne(250))
                    {
                        while (recordingInstructions.Count > 0)
                        {
                            // The recorder is looked up again before each instruction while it is
                            // null. Only the local parameter is set, not the caller's variable.
                            if (mediaRecorder == null)
                            {
                                mediaRecorder = serviceManager.GetService("RecorderService") as IMediaRecorder;
                            }

                            // Taking index 0 and removing it handles instructions first-in,
                            // first-out.
                            RecordingInstruction recordingInstruction = recordingInstructions[0];
                            recordingInstructions.RemoveAt(0);

                            ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, string.Format("ProcessRecordingInstruction: {0} : {1} - latest: {2}",
                                              recordingInstruction.BCRecState, recordingInstruction.StartRecording, latestRecState));

                            bool startRecording = false;
                            // A change of state acts by StartRecording, or else by the new state.
                            // For example, from ERecording, {CRecording, false} sets latest to
                            // CRecording and stops with true; {ERecording, false} from CRecording
                            // stops with false.
                            if (latestRecState != recordingInstruction.BCRecState)
                            {
                                // latestRecState is a ref, so the caller sees the new state even
                                // when no recorder is available.
                                latestRecState = recordingInstruction.BCRecState;

                                if (recordingInstruction.StartRecording)   // Start recording
                                {
                                    if (mediaRecorder != null)
                                    {
                                        mediaRecorder.StartOnDemandRecording("videoinput_1:0", "127.0.0.1");
                                    }
                                    // Set even when no recorder was found, so the main screen is
                                    // still reset and selected below.
                                    startRecording = true;
                                }
                                else if (latestRecState == BCRecordingState.CRecording)   // Stop audio and video recording
                                {
                                    if (mediaRecorder != null)
                                    {
                                        mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                                    }
                                }
                                else    // Stop audio recording
                                {
                                    if (mediaRecorder != null)
                                    {
                                        mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                                    }
                                }
                            }
                            else if (latestRecState == BCRecordingState.CRecording && !recordingInstruction.StartRecording)   // Stop audio and video recording
                            {
                                if (mediaRecorder != null)
                                {
                                    mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                                }
                            }
                            else if (latestRecState == BCRecordingState.ERecording && !recordingInstruction.StartRecording) // Stop audio recording
                            {
                                if (mediaRecorder != null)
                                {
                                    mediaRecorder.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                                }
                            }
                            
                            // this is a hack to better display the video recording message so it is not trampled by the
                            // main display drawer
                            if ( startRecording && (!testConfig))
                            {
                                if (refreshMainDisplayToDefault != null)
                                {
                                    refreshMainDisplayToDefault();
                                }
                                displayScreens.CurrentScreen = BCScreens.Main;
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    ms_Logger.Log(TraceModule.BODYCAM_UI, TraceLevel.Debug1, e.ToString());
                }
            }
        }


        /// <summary>
        /// The docking event is raised on every call, even when the state did not change; screen
        /// and LED refresh, the memory check and the wearer-id update run only on a real change
        /// outside test mode.
        /// </summary>
        public static void FireDockingStationStateBroadcast(DockerState state, ref DockerState dockerOldState,
                                                            BodyCamDisplayScreens displayScreens,
                                                            FunctionKeysWorkflow functionKeysWorkflow,
                                                            LedManager ledManager,
                                                            Action refreshMainDisplayToDefault,
                                                            Action<Object, string, EventArgs> raiseEvent,
                                                            Action updateWearerId,
                                                            bool testConfig = false)
        {
            // did the state really change?
            bool stationStateChanged = false;
            // The ref old state is updated here, so the next call compares against this state.
            if (dockerOldState != state)
            {
                stationStateChanged = true;

                dockerOldState = state;
            }

            // argument values: we could be lazy and always raise the event. But we will raise the event when something
            // has changed only
            if (stationStateChanged && !testConfig)
            {
                RefreshDockingStationStatus(state, displayScreens, functionKeysWorkflow, ledManager, refreshMainDisplayToDefault);
            }

            EventManagerArgs args = new EventManagerArgs("System");
            // A state outside these three leaves "stationState" unset, but the event is still
            // raised with the "System" args.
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

            if (stationStateChanged && !testConfig)
            {
                // memory is trying to pile up when bodcam goes from not charging ( and undocked!!?!?!") to
                // charging. shows up mostly after shutdown. Let's reap the defunct memory first
                ProcessMemorySanityCheck(state);

                // Runs after the memory check, on every real state change outside test mode.
                if (updateWearerId != null)
                {
                    updateWearerId();
                }
            }
        }


        /// <summary>
        ///     The latest function added to support RecorderService's new swithcable recording mode,
        ///     currently used to meet videos audit's approval request.
        /// </summary>
        /// <param name="serviceManager"></param>
        /// see also:Bug #202542
        public static void EnableOnDemandRecording( ServiceManager serviceManager )
        {
            // bodycam 4 wants to support on demand recording only. This property
            // controls the functionality on recorder service.
            if ( BoardInfoWrapper.GetBoardType( BoardInfoBoard.BOARD_INDEX_DEFAULT ) == BoardInfoBoardType.BOARD_4 ) 
            {
                // Boards other than BOARD_4 skip all of this and keep their current record mode.
                PropertyDescription propertyDescription = serviceManager.GetPropertyDescription("videoinput_1:0.recording.recordmode");

                if ( propertyDescription != null )
                {
                    // The stored value must name a RecordMode member; Enum.Parse throws for any
                    // other text, and nothing here catches it.
                    RecordMode recordmode = (RecordMode)Enum.Parse(typeof(RecordMode), Convert.ToString(propertyDescription.Value));
                    // When the mode is already on demand, nothing is written.
                    if ( RecordMode.REC_MODE_ON_DEMAND != recordmode )
                    {
                        recordmode = RecordMode.REC_MODE_ON_DEMAND;

                        IService recorderService = serviceManager.GetService("RecorderService" );
                        if (recorderService != null)
                        {
                            // The new value reuses the existing property's name and alternate name
                            // and carries the enum name as text; the returned Response is not
                            // examined.
                            PropertyDescription propDesc = new PropertyDescription(
                                new PropertyName(propertyDescription.Name, propertyDescription.AlternateName), recordmode.ToString());
                            Response response = recorderService.SetProperty(propDesc);
                        }
                    }
                }
            }
        }

        public static void CacheCleanShellThread(ManualResetEvent cacheCleanShellReset)
        {
            // A starting wait of 0 makes the first sync-and-drop pass run at once.
            int waitTime = 0;
            int iCount = 0;
            GetLogger();

            // A set ManualResetEvent stays set, so once it is signalled the loop exits at its next
            // wait instead of sleeping.
            while (!cacheCleanShellReset.WaitOne(waitTime))
            {
                try
                {
                    string output = LinuxHelper.ExecuteLinuxCommand("sync");
                    ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Debug, "CacheCleanShellThread: Sync done {0}", output);

                    // Writing "1" to drop_caches tells the Linux kernel to free the page cache;
                    // the sync before it writes dirty pages out first.
                    File.WriteAllText("/proc/sys/vm/drop_caches", "1");

                    ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Debug, "CacheCleanShellThread: Clean Cache done.");

                    // Passes run at 0, 30, 60, 90 and 120 seconds: the first four leave the wait
                    // at 30000 ms and raise iCount to 4. The fifth raises it to 5 and sets 1800000
                    // ms, after which neither branch matches and every pass is 30 minutes apart.
                    if (4 > iCount)
                    {
                        iCount++;
                        waitTime = 30000;
                        ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Debug, "CacheCleanShellThread: Using the period at {0} ms. Count={1}", waitTime, iCount);
                    }
                    else if (4 == iCount)
                    {
                        iCount++;
                        waitTime = 1800000;
                        ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Debug, "CacheCleanShellThread: Setting the period at {0} ms", waitTime);
                    }
                }
                catch (Exception ex)
                {
                    // A throw skips the counter update, so waitTime keeps its last value; if the
                    // very first pass throws, the wait is still 0 and the loop retries at once.
                    ms_Logger.Log(TraceModule.BODYCAM_CORE, TraceLevel.Error, "CacheCleanShellThread exception: " + ex.ToString());
                }
            }
        }
    }
}
