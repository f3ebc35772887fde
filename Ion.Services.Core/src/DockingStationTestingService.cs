/*
 * Runs a bench test of a docking station from the unit docked in it. A once-per-second state
 * machine keeps the unit's battery level in a narrow band, checks the dock's Ethernet link, the
 * MAC prefix in its EEPROM and its gateway, and measures charge current. It then signs the result
 * and posts it to a cloud endpoint. Initialize starts pool threads for queued events, recording
 * instructions and cache cleaning, but MainLoop starts only when the system-booted notification
 * arrives. The event thread sets flags and refreshes network screen data that the loop reads, and
 * each State method picks the next state by writing m_DockingStationTestingState.
 */
using FtpServer;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core.Data;
using Ion.Services.Core.Haptics;
using Ion.Services.Media.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;

namespace Ion.Services.Core
{
    /// <summary>
    /// The service is registered by these attributes under the "dockingstationtester" name and
    /// reports its health through HealthCheckManager. Its only moving part is MainLoop's state
    /// machine, fed by events queued on a separate thread.
    /// </summary>
    [DisplayName("Docking Station Testing Service")]
    [Description("Docking Station Testing Service")]
    [ServiceIdentifier("DockingStationTestingService")]
    [ServiceCategory("614277C7-F126-4CB9-98DF-12A9A3C433D9")]
    [ServiceVersion("1.0")]
    [HealthCheck("DockingStationTestingService", "Docking Station Testing Service", "internalservice", "Internal Services", HealthCheckState.disabled)]
    public class DockingStationTestingService : BaseService, IEventSubscribers
    {
        /// <summary>
        /// Its names are sent through ToString, so the cloud receives the text "PASS" or "FAIL",
        /// not the numbers.
        /// </summary>
        private enum TestStatus
        {
            FAIL = 0,
            PASS = 1
        }

        /// <summary>
        /// Each failure sets its own bit, so several can be reported at once. For example, a
        /// missing Ethernet link plus an unreachable gateway gives 0x2 | 0x8 = 0xA.
        /// </summary>
        [Flags]
        private enum ErrorCode
        {
            NO_ERROR = 0,
            CHARGE_CURRENT_TOO_LOW = 0x1,
            CANNOT_CONNECT_TO_ETH = 0x2,
            INVALID_MAC_ADDRESS = 0x4,
            CANNOT_REACH_GATEWAY = 0x8
        }

        /// <summary>
        /// Serialized to JSON and stored as a string in TestData.TestResult.
        /// </summary>
        private class TestResult
        {
            public string Status;
            public string Error;
        }

        /// <summary>
        /// Record posted to the cloud. Signature is filled only after the other fields, from the
        /// bytes that Serialize returns.
        /// </summary>
        private class TestData
        {
            public string BodycamSerialNumber;
            public string Dck1SerialNumber;
            public string TestResult;
            public DateTime UtcTestTime;
            public string Signature;

            /// <summary>
            /// Builds the byte image that gets signed. Signature is left out because it is computed
            /// from this image.
            /// </summary>
            public byte[] Serialize()
            {
                byte[] data;
                using (var memoryStream = new MemoryStream())
                {
                    using (var binaryWriter = new BinaryWriter(memoryStream))
                    {
                        // BinaryWriter writes each string with a length prefix, in this fixed
                        // order, which is not the field order. Any check of the signature has to
                        // rebuild exactly these bytes.
                        binaryWriter.Write(BodycamSerialNumber);
                        // The time is written through DateTime.ToString, so its text follows the
                        // current culture's default format, not a fixed format.
                        binaryWriter.Write(UtcTestTime.ToString());
                        binaryWriter.Write(Dck1SerialNumber);
                        binaryWriter.Write(TestResult);
                    }
                    // Read after the writer's using block ends, so everything the writer buffered
                    // has already reached the stream.
                    data = memoryStream.ToArray();
                }
                return data;
            }
        }

        #region FIELDS
        /// <summary>
        /// Measured in main-loop ticks of about one second. It also bounds how many ticks
        /// StateSendTestResults waits for a cloud connection before falling back to Wi-Fi setup.
        /// </summary>
        const int CHARGING_STABILIZATION_DELAY = 10;
        /// <summary>
        /// Number of current readings averaged by the charge test. It is also the retry count for
        /// posting results.
        /// </summary>
        const int CHARGING_TEST_SAMPLES = 5;
        /// <summary>
        /// Lowest average charge current, in the battery status units, that passes the charge test.
        /// </summary>
        const int CURRENT_PASS_LIMIT = 1750;
        /// <summary>
        /// The unit charges up to this level from NEED_CHARGE. StateEvaluateChargeNeed then holds
        /// the battery near it.
        /// </summary>
        const int MAINTAINED_BATT_PERCENTAGE = 25;
        /// <summary>
        /// A level above this sends READY_TO_TEST into DISCHARGING before any test runs.
        /// </summary>
        const int MAX_BATTERY_LEVEL = 30;
        /// <summary>
        /// A level below this sends READY_TO_TEST into NEED_CHARGE.
        /// </summary>
        const int MIN_BATTERY_LEVEL = 10;
        /// <summary>
        /// Character width of a display line, used by CenterTextInScreen.
        /// </summary>
        const int DISPLAY_CHARS = 15;
        private readonly ServiceManager m_ServiceManager;
        private readonly QrCodeHelper m_QrCodeHelper;
        private BodyCamDisplayScreens m_DisplayScreens;
        private CmdSystemManager m_CmdSystemManager;
        private IBatteryHelper m_BatHelper;
        /// <summary>
        /// StateNetworkTesting accepts the dock only if its upper-case, dash-separated MAC starts
        /// with one of these prefixes.
        /// </summary>
        private readonly List<string> m_AltetixMacAddresses = new List<string>() { "00-22-CB" };   // For OUI's see https://standards.ieee.org/develop/regauth/oui/oui.txt
        private LedManager m_LedManager;
        /// <summary>
        /// Result LED pattern, set by the pass and fail states and reapplied by
        /// StateEvaluateChargeNeed and the later states so the verdict stays visible.
        /// </summary>
        private LedState m_LedState = LedState.OFF;
        private int m_BatLevel = 0;
        /// <summary>
        /// Counts ticks in SEND_TEST_RESULTS without a cloud connection. It is reset only in
        /// READY_TO_TEST.
        /// </summary>
        private int m_wifiConnectedTimeout = 0;
        private string m_Dck1SerialNumber = "";
        private string m_Eth0MAC = "";
        private ErrorCode m_ErrorCode = ErrorCode.NO_ERROR;
        /// <summary>
        /// Current state. MainLoop dispatches on it, and the event thread reads it to decide what a
        /// key press means.
        /// </summary>
        DockingStationTestingState m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
        /// <summary>
        /// State that CONFIGURING_WIFI returns to once Wi-Fi and the cloud are reachable:
        /// READY_TO_TEST or SEND_TEST_RESULTS.
        /// </summary>
        DockingStationTestingState m_PrevState = DockingStationTestingState.READY_TO_TEST;
        /// <summary>
        /// State that EVALUATE_CHARGE_NEED jumps to after adjusting charging, so that step can be
        /// inserted between ticks of any other state.
        /// </summary>
        DockingStationTestingState m_ReturnToState = DockingStationTestingState.DISCHARGING;
        private enum DockingStationTestingState
        {
            READY_TO_TEST,
            NEED_CHARGE,
            CHARGING,
            DISCHARGING,
            CONFIGURING_WIFI,
            CHARGE_TESTING,
            CHARGE_TEST_FAILED,
            NETWORK_TESTING,
            NETWORK_TEST_FAILED,
            EVALUATE_CHARGE_NEED,
            SEND_TEST_RESULTS,
            WAIT_FOR_UNDOCK,
        }
        /// <summary>
        /// Passed by ref to BodyCamHelper, which keeps the previous dock state in it between
        /// broadcasts.
        /// </summary>
        private DockerState m_DockerOldState = DockerState.INVALID_STATE;
        private readonly List<BodyCamHelper.RecordingInstruction> m_RecordingInstructions = new List<BodyCamHelper.RecordingInstruction>();
        /// <summary>
        /// Dequeue timeout, in ms, which bounds how long the event thread takes to notice its stop
        /// flag.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;
        /// <summary>
        /// Wait, in ms, between main-loop ticks. Every tick-based count in the states is in units
        /// of this period.
        /// </summary>
        private readonly int m_MainLoopPeriod = 1000;
        private int m_CacheCleanShellThreadId = -1;
        private int m_RecordingInstructionsThreadId = -1;
        private int m_MainLoopThreadId = -1;
        private int m_EventsThreadId = -1;
        private readonly ManualResetEvent m_MainLoopResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        private readonly AutoResetEvent m_RecordingInstructionsResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Every event goes here, because of the "*" subscription, and is consumed on the events
        /// thread.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// Set by a key press on the events thread and consumed by StateConfiguringWiFi, which
        /// starts the QR reader and clears it.
        /// </summary>
        private bool m_QrScanRequested = false;
        private PropertyDescription m_Flashlight;
        private IMediaRecorder m_MediaRecorder;
        private SystemService m_SystemService;
        private HapticsManager m_HapticsManager;
        BCRecordingState m_LatestRecState = BCRecordingState.None;
        /// <summary>
        /// RSA key in the XML form read by FromXmlString. SignHash needs it to carry the private
        /// parameters.
        /// </summary>
        const string m_PrivateKey = "RSA_PRIVATE_KEY_XML_PLACEHOLDER";
        private readonly BodyCamDockingStation m_DockingStation;
        /// <summary>
        /// Stop flags polled by the event and recording threads. Shutdown sets each one before
        /// stopping its thread.
        /// </summary>
        bool m_StopProcessNotificationQueued;
        bool m_StopProcessRecordingInstructions;
        BodyCamHelper.UpdateNetworkScreensInfo m_NetScreenInfo;
        /// <summary>
        /// Toggled by key presses in READY_TO_TEST to show the Wi-Fi IP address instead of the dock
        /// prompt. MainLoop clears it in every other state.
        /// </summary>
        bool m_DisplayIpAddr = false;
        #endregion
        /// <summary>
        /// Only builds helpers here. Threads, LEDs and display settings wait for Initialize, and
        /// the main loop waits for system boot.
        /// </summary>
        public DockingStationTestingService()
            : base("dockingstationtester", true)
        {
            m_QrCodeHelper = QrCodeHelper.GetInstance();
            // The docking station object calls FireDockingStationStateBroadcast back whenever the
            // dock state changes.
            m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast, true);
            m_ServiceManager = ServiceManager.GetInstance();
            m_NetScreenInfo = new BodyCamHelper.UpdateNetworkScreensInfo();
        }
        /// <summary>
        /// Creates the configuration database from the embedded XML resource and loads this
        /// service's configuration. Any failure marks the service critical and returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "DockingStationTestingServiceConfiguration.xml" }, new string[] { "DockingStationTestingServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve("DockingStationTestingService", GetType().Name, typeof(DockingStationTestingServiceConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.ServiceInitFailed);
                return false;
            }
            return true;
        }
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return base.SetProperties(properties);
        }
        /// <summary>
        /// Sets up hardware helpers and starts the worker threads. Any exception, or a failing base
        /// initialization, marks health critical and returns false, and success marks it healthy.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.InitInconsistency);
                    return false;
                }

                var threadManager = ThreadManager.GetInstance();

                m_CmdSystemManager = new CmdSystemManager();
                m_HapticsManager = HapticsManager.GetInstance();

                m_DisplayScreens = BodyCamDisplayScreens.GetInstance();
                m_DisplayScreens.SetDisplayScreenOrientation(BodyCamDisplayScreens.Orientation.ORIENTATION_0);
                // A timeout of -1 keeps the test screen from timing out while the state machine
                // writes to it.
                m_DisplayScreens.DisplayTimeout = -1;
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
                m_SystemService = m_ServiceManager.GetService("SystemService") as SystemService;

                m_LedManager = LedManager.GetInstance();
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_1, 100);
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_2, 100);
                // Turns the Android charging sound off, since the tests switch charging on and off
                // repeatedly.
                m_SystemService.AndroidChargingSoundEnable(false);
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
                // Pool threads started here run for the service's lifetime. Their ids stay -1
                // until started, which Shutdown uses to skip threads that never ran.
                m_EventsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceProcessEvents", ProcessNotificationQueued, true);
                m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", ProcessRecordingInstructions, true);
                m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread, true);
                // MainLoop is started from this handler, not here, so no test state runs before
                // the board has booted.
                BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;
                m_NetScreenInfo.ServiceManager = m_ServiceManager;
                m_NetScreenInfo.SystemService = m_SystemService;
                m_NetScreenInfo.DisplayScreens = m_DisplayScreens;
                m_NetScreenInfo.QrCodeHelper = m_QrCodeHelper;
                m_NetScreenInfo.EthConnected = false;
                m_NetScreenInfo.WifiConnected = false;
                m_NetScreenInfo.VpnConnected = false;
                m_NetScreenInfo.VpnEnable = false;
                m_NetScreenInfo.LteState = BodyCamHelper.LteState.Undefined;
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.InitInconsistency);
                m_Logger.Log(TraceModule.BODYCAM, "DockingStationTestingService initialization error:", ex);
                return false;
            }
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }
        /// <summary>
        /// The docking station is initialized only after the base post-initialization, once the
        /// display and threads set up in Initialize exist.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            m_DockingStation.Initialize();
        }
        /// <summary>
        /// Stops each started thread with a 1000 ms limit, signalling it first (reset event or stop
        /// flag) so it can leave its loop. Shared helpers are disposed and the boot handler is
        /// detached afterwards.
        /// </summary>
        public override void Shutdown()
        {
            ThreadManager threadManager = ThreadManager.GetInstance();
            if (m_CacheCleanShellThreadId != -1)
            {
                // Setting this event lets the cache clean helper end its wait before StopThread is
                // called.
                m_CacheCleanShellReset.Set();
                threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
            }
            if (m_EventsThreadId != -1)
            {
                // The event loop checks this flag at least once per 250 ms dequeue timeout.
                m_StopProcessNotificationQueued = true;
                threadManager.StopThread(m_EventsThreadId, 1000);
                m_EventsThreadId = -1;
            }
            if (m_MainLoopThreadId != -1)
            {
                // Setting the reset event makes MainLoop's WaitOne return true, which ends its
                // while loop.
                m_MainLoopResetEvent.Set();
                threadManager.StopThread(m_MainLoopThreadId, 1000);
                m_MainLoopThreadId = -1;
            }
            if (m_RecordingInstructionsThreadId != -1)
            {
                m_StopProcessRecordingInstructions = true;
                m_RecordingInstructionsResetEvent.Set();
                threadManager.StopThread(m_RecordingInstructionsThreadId, 1000);
                m_RecordingInstructionsThreadId = -1;
            }
            m_DockingStation?.Shutdown();
            m_QrCodeHelper?.Dispose();
            m_DisplayScreens?.Dispose();
            m_LedManager?.Dispose();
            BoardInfoWrapper.OnSystemBooted -= BoardInfoWrapper_OnSystemBooted;
            base.Shutdown();
        }
        public override bool Validate()
        {
            return true;
        }

        #region BASIC THREAD
        private void CacheCleanShellThread()
        {
            BodyCamHelper.CacheCleanShellThread(m_CacheCleanShellReset);
        }
        /// <summary>
        /// Starts MainLoop on a pool thread once the board reports it has booted.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
            ThreadManager threadManager = ThreadManager.GetInstance();
            m_MainLoopThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceMainLoop", MainLoop, true);
        }
        #endregion
        #region RECORD
        /// <summary>
        /// Returns false when the recorder property is missing. Otherwise its value is converted to
        /// bool.
        /// </summary>
        bool RecorderReady()
        {
            bool ready = false;
            var recorderisready = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
            if (recorderisready != null)
            {
                ready = Convert.ToBoolean(recorderisready.Value);
            }
            return ready;
        }
        bool RecorderStarted()
        {
            bool ready = false;
            var recordingstarted = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.recordingstarted");
            if (recordingstarted != null)
            {
                ready = Convert.ToBoolean(recordingstarted.Value);
            }
            return ready;
        }
        /// <summary>
        /// Queues a recording instruction only when the recorder is ready. A start is queued only
        /// when recording has not started yet, while a stop is always queued. The AutoResetEvent
        /// wakes ProcessRecordingInstructions to handle it.
        /// </summary>
        public void ContinuousRecordingTriggered(bool stop)
        {
            if (RecorderReady())
            {
                if (stop || !RecorderStarted())
                {
                    m_RecordingInstructions.Add(new BodyCamHelper.RecordingInstruction { BCRecState = BCRecordingState.CRecording, StartRecording = !stop });
                    m_RecordingInstructionsResetEvent.Set();
                }
            }
        }
        #endregion
        #region BODYCAM DOCKER PROCESSING
        /// <summary>
        /// Callback given to BodyCamDockingStation. It forwards each dock state to the helper,
        /// which compares it with m_DockerOldState and raises events through RaiseEvent.
        /// </summary>
        public void FireDockingStationStateBroadcast(DockerState state)
        {
            BodyCamHelper.FireDockingStationStateBroadcast(state, ref m_DockerOldState, m_DisplayScreens, null, null, null, RaiseEvent, null, true);
        }
        public void RefreshDisplayScreenInformation(string header, string msg)
        {
            m_DisplayScreens.RefreshDockingTestStatusDetail(header, msg);
        }
        /// <summary>
        /// Publishes "System/TransportDischargeMode" with the enable flag. StateDischarging calls
        /// it while the battery is above MAX_BATTERY_LEVEL.
        /// </summary>
        void FireDischargeEvent(bool on)
        {
            EventManagerArgs evtMgrEvt = new EventManagerArgs("DockingStationTestingService");
            evtMgrEvt.Args.Add("enable", on);
            EventManager.GetInstance().Fire(evtMgrEvt.Source, "System/TransportDischargeMode", evtMgrEvt);
        }
        #endregion
        #region EVENT MANAGEMENT
        /// <summary>
        /// Returns Event subscribers
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // "*" routes every event to ProcessEvents for queuing. The two named topics have their
            // own handlers, which run directly.
            var eventList = new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", null, OnPostCpuStart),
                new EventSubscriberAttribute("System/DockingDetection", OnDockingStationStateChange),
            };
            return eventList.GetEnumerator();
        }
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            BodyCamHelper.EnableOnDemandRecording(m_ServiceManager);
        }
        [EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
        {
            // Tells the docking station object whether a dock is present. StateReadyToTest and
            // StateWaitForUndock read this as DockerFound.
            bool stationState = Convert.ToBoolean(((e as EventManagerArgs).Args)["stationState"]);
            if (m_DockingStation != null)
            {
                m_DockingStation.DockerFound = stationState;
            }
        }
        /// <summary>
        /// Only enqueues, so the publisher is not blocked. The events thread does the work.
        /// </summary>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            m_EventQueue.Enqueue(e as EventManagerArgs);
        }
        /// <summary>
        /// Consumes queued events until Shutdown sets the stop flag. A null result just means the
        /// 250 ms timeout passed.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    EventManagerArgs evt = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                    if (evt == null)
                        continue;
                    if (evt.TopicName == "InputPin/StateChange")
                    {
                        // In Wi-Fi setup, or while EVALUATE_CHARGE_NEED is set to return there,
                        // any input pin change requests a QR scan.
                        if (m_DockingStationTestingState == DockingStationTestingState.CONFIGURING_WIFI ||
                            m_ReturnToState == DockingStationTestingState.CONFIGURING_WIFI)
                        {
                            m_QrScanRequested = true;
                        }
                        else if (m_DockingStationTestingState == DockingStationTestingState.READY_TO_TEST &&
                            string.Compare(evt.Source, "inputpin_6:0") == 0 &&
                            string.Compare("on", Convert.ToString(evt.Args["state"])) == 0)
                        {
                            // In READY_TO_TEST, only the "on" edge of inputpin_6:0 toggles the IP
                            // address display, so one press and release flips it once.
                            m_DisplayIpAddr = !m_DisplayIpAddr;
                        }
                    }
                    else if (evt.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        // Only validity affects behaviour here, by choosing the success or error
                        // haptic pattern. stopAcquisition is read but not used.
                        var isValid = Convert.ToBoolean(evt["isValid"]);
                        var stopAcquisition = Convert.ToBoolean(evt["stopAcquisition"]);
                        if (isValid)
                        {
                            m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                        }
                        else
                        {
                            m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                        }
                    }
                    else if (evt.TopicName == "System/NetworkConnectionStatusChanged" ||
                        evt.TopicName == "System/NetworkActiveInterfaceChanged" ||
                        evt.TopicName == "System/IpChange" )
                    {
                        // Refreshes the shared network screen info so the main loop sees current
                        // Ethernet and Wi-Fi flags and the Wi-Fi address.
                        BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
                    }
                }
                catch (ThreadAbortException)
                {
                    // Cancels a thread abort so the loop keeps running. Only the stop flag ends
                    // it.
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.EVENT, TraceLevel.ERROR, "ProcessNotificationQueued exception {0}", ex);
                }
            }
        }
        #endregion
        /// <summary>
        /// Looks up the recorder once, then hands the shared instruction list, the wake event and
        /// the stop flag to the helper loop, which runs on this thread.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }
            BodyCamHelper.ProcessRecordingInstructions(() => m_StopProcessRecordingInstructions,
                m_RecordingInstructionsResetEvent, m_RecordingInstructions, m_MediaRecorder, ref m_LatestRecState,
                null, m_DisplayScreens, m_ServiceManager, true);
        }

        #region MAIN LOOP
        /// <summary>
        /// Drives the state machine: about once per second it reads battery current and level, then
        /// runs the current state's handler. The charge-test counters live here and are passed by
        /// ref, so they survive across ticks until READY_TO_TEST zeroes them.
        /// </summary>
        private void MainLoop()
        {
            string current;
            int chargingTime=0;
            double chargingCurrentSum = 0;
            if (m_BatHelper == null)
            {
                m_BatHelper = m_SystemService.GetBatteryHelper();
            }
            DisablePrePostRecording();
            // WaitOne returns false on each 1000 ms timeout and true once Shutdown sets the event,
            // which ends the loop.
            while (!m_MainLoopResetEvent.WaitOne(m_MainLoopPeriod))
            {
                // Keeps only the integer part of the current as text for display. For example,
                // 1823.6 becomes "1823".
                current = $"{m_CmdSystemManager.GetBatteryStatus().current}".Split('.')[0];
                m_BatLevel = m_BatHelper.GetBatteryLevel();
                // Any state other than READY_TO_TEST hides the IP address, so a new test cycle
                // starts showing the dock prompt.
                if (m_DockingStationTestingState != DockingStationTestingState.READY_TO_TEST)
                {
                    m_DisplayIpAddr = false;
                }
                switch (m_DockingStationTestingState)
                {
                    case DockingStationTestingState.READY_TO_TEST:
                        // Every return to READY_TO_TEST restarts the charge-test sample count and
                        // the cloud-wait counter.
                        chargingTime = 0;
                        chargingCurrentSum = 0;
                        m_wifiConnectedTimeout = 0;
                        StateReadyToTest();
                        break;
                    case DockingStationTestingState.NEED_CHARGE:
                        StateNeedCharge();
                        break;
                    case DockingStationTestingState.CHARGING:
                        StateNeedCharge_Charging(current);
                        break;
                    case DockingStationTestingState.DISCHARGING:
                        StateDischarging(current);
                        break;
                    case DockingStationTestingState.CONFIGURING_WIFI:
                        StateConfiguringWiFi();
                        break;
                    case DockingStationTestingState.NETWORK_TESTING:
                        StateNetworkTesting();
                        break;
                    case DockingStationTestingState.NETWORK_TEST_FAILED:
                        StateNetworkTestFailed();
                        break;
                    case DockingStationTestingState.CHARGE_TESTING:
                        StateChargeTesting(current, ref chargingTime, ref chargingCurrentSum);
                        break;
                    case DockingStationTestingState.CHARGE_TEST_FAILED:
                        StateChargeTestFailed();
                        break;
                    case DockingStationTestingState.EVALUATE_CHARGE_NEED:
                        StateEvaluateChargeNeed();
                        break;
                    case DockingStationTestingState.SEND_TEST_RESULTS:
                        StateSendTestResults();
                        break;
                    case DockingStationTestingState.WAIT_FOR_UNDOCK:
                        StateWaitForUndock();
                        break;
                    default:
                        m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
                        break;
               }
            }
        }

        /// <summary>
        /// Clears errors and shows the idle screen with charging disabled. It then picks the next
        /// state by battery level (above 30: discharge, below 10: charge), then by Wi-Fi and cloud
        /// reachability. Testing starts only at a level of 10 to 30, with connectivity, and with a
        /// dock present.
        /// </summary>
        private void StateReadyToTest()
        {
            m_ErrorCode = ErrorCode.NO_ERROR;
            BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
            string dockWiFiIpAddress = CenterTextInScreen("PLEASE DOCK");
            if (m_DisplayIpAddr)
            {
                dockWiFiIpAddress = CenterTextInScreen(m_NetScreenInfo.WifiIpAddress);
            }
            RefreshDisplayScreenInformation(CenterTextInScreen("READY TO TEST"), dockWiFiIpAddress);
            m_LedManager.ForceLedStateMode(LedState.ReadyToTest);
            // Charging stays off while idle, so the level can only drift down toward the window.
            m_BatHelper.SetDischargeOnly(false);
            m_BatHelper.SetDisableCharge(true);
            // If battery level over 30%, discharge before testing
            if (m_BatLevel > MAX_BATTERY_LEVEL)
            {
                m_DockingStationTestingState = DockingStationTestingState.DISCHARGING;
            }
            // If battery level under 10 %, need charge
            else if (m_BatLevel < MIN_BATTERY_LEVEL)
            {
                m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
            }
            else if (m_NetScreenInfo.WifiConnected == false || !CloudConnectionValid())
            {
                m_PrevState = DockingStationTestingState.READY_TO_TEST;
                m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
            }
            else
            {
                // With connectivity confirmed, any QR scan left running from Wi-Fi setup is
                // stopped.
                m_QrCodeHelper.StopQrCodeReader(true);
                // With no dock present the state stays READY_TO_TEST, and the checks repeat on the
                // next tick.
                if (m_DockingStation.DockerFound)
                {
                    m_DockingStationTestingState = DockingStationTestingState.NETWORK_TESTING;
                }
            }
        }
        /// <summary>
        /// Waits for external power. Once it is plugged in, it moves to CHARGING.
        /// </summary>
        private void StateNeedCharge()
        {
            m_LedManager.ForceLedStateMode(LedState.NeedCharge);
            if (m_CmdSystemManager.GetBatteryStatus().isPlugged == true)
            {
                m_DockingStationTestingState = DockingStationTestingState.CHARGING;
            }
            else
            {
                RefreshDisplayScreenInformation(CenterTextInScreen("WAITING POWER"), CenterTextInScreen("PLUG UNIT"));
            }
        }
        /// <summary>
        /// Charging is enabled while the level is at most 25 and power is present. Losing power
        /// goes back to NEED_CHARGE, and passing 25 returns to READY_TO_TEST, which disables
        /// charging again.
        /// </summary>
        private void StateNeedCharge_Charging(string current)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("CHARGING"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
            m_LedManager.ForceLedStateMode(LedState.IsCharging);
            if (m_BatLevel <= MAINTAINED_BATT_PERCENTAGE)
            {
                if (m_CmdSystemManager.GetBatteryStatus().isPlugged == false)
                {
                    m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
                }
                else
                {
                    m_BatHelper.SetDischargeOnly(false);
                    m_BatHelper.SetDisableCharge(false);
                }
            }
            else
            {
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
        }

        /// <summary>
        /// While the level is above 30, the state forces discharge-only mode, disables charging and
        /// turns on recording plus the flashlight. At 30 or below it undoes these and returns to
        /// READY_TO_TEST.
        /// </summary>
        private void StateDischarging(string current)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("DISCHARGING"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
            m_LedManager.ForceLedStateMode(LedState.Discharging);
            if (m_BatLevel > MAX_BATTERY_LEVEL)
            {
                FireDischargeEvent(true);
                m_BatHelper.SetDischargeOnly(true);
                m_BatHelper.SetDisableCharge(true);
                EnableMaximumDraining(true);
            }
            else
            {
                m_BatHelper.SetDischargeOnly(false);
                m_BatHelper.SetDisableCharge(false);
                EnableMaximumDraining(false);
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
        }
        /// <summary>
        /// While Wi-Fi or the cloud is unreachable, it shows a prompt and starts the QR reader when
        /// a key press asked for it. It then routes through EVALUATE_CHARGE_NEED and comes back
        /// here on the next tick. Once both are reachable, it stops the reader and returns to
        /// m_PrevState.
        /// </summary>
        private void StateConfiguringWiFi()
        {
            string qrScanPrompt = "PRESS A KEY->QR";
            BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
            if (m_NetScreenInfo.WifiConnected == false || !CloudConnectionValid())
            {
                // A running reader only changes the prompt. A new start happens only when the
                // reader is stopped and a scan was requested.
                if (m_QrCodeHelper.QrCodeReaderStarted)
                {
                    qrScanPrompt = "SCAN QR";
                }
                else if (m_QrScanRequested)
                {
                    m_QrCodeHelper.QrCodeAddPublicInfo = true;
                    m_QrCodeHelper.StartQrCodeReader();
                    m_QrScanRequested = false;
                }
                RefreshDisplayScreenInformation(CenterTextInScreen("WAITING WIFI"), CenterTextInScreen(qrScanPrompt));
                m_LedManager.ForceLedStateMode(LedState.QrCodeScanMode);
                // Alternating with EVALUATE_CHARGE_NEED keeps the battery managed while waiting
                // for the network, which can take a long time.
                m_ReturnToState = DockingStationTestingState.CONFIGURING_WIFI;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
            }
            else
            {
                m_QrCodeHelper.StopQrCodeReader(true);
                m_DockingStationTestingState = m_PrevState;
            }
        }

        /// <summary>
        /// Enables charging, then averages the battery current over ticks 11 to 15. Ticks 1 to 10
        /// let it settle. For example, readings of 1800, 1700, 1760, 1740 and 1800 sum to 8800, and
        /// 8800 / 5 = 1760 passes against 1750.
        /// </summary>
        private void StateChargeTesting(string current, ref int chargingTime, ref double chargingCurrentSum)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE TEST"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
            m_LedManager.ForceLedStateMode(LedState.Testing);
            EnableMaximumDraining(false);
            m_BatHelper.SetDischargeOnly(false);
            m_BatHelper.SetDisableCharge(false);
            // One increment per main-loop tick, so the delay and sample count are roughly seconds.
            chargingTime++;
            if (chargingTime > CHARGING_STABILIZATION_DELAY)
            {
                chargingCurrentSum += m_CmdSystemManager.GetBatteryStatus().current;

                // Reached on the 15th tick, after exactly CHARGING_TEST_SAMPLES readings have been
                // added.
                if (chargingTime >= CHARGING_STABILIZATION_DELAY + CHARGING_TEST_SAMPLES)
                {
                    if ((chargingCurrentSum / CHARGING_TEST_SAMPLES) < CURRENT_PASS_LIMIT)
                    {
                        m_ErrorCode |= ErrorCode.CHARGE_CURRENT_TOO_LOW;
                        m_DockingStationTestingState = DockingStationTestingState.CHARGE_TEST_FAILED;
                    }
                    else
                    {
                        RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE&NETWORK"), CenterTextInScreen("ALL TESTS PASS"));
                        m_LedState = LedState.TestPassed;
                        m_LedManager.ForceLedStateMode(m_LedState);
                        m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
                        m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
                    }
                    // The counter restarts, but the sum is zeroed only when MainLoop passes
                    // through READY_TO_TEST.
                    chargingTime = 0;
                }
            }
        }
        /// <summary>
        /// Shows the error code, latches the fail LED and then alternates with EVALUATE_CHARGE_NEED
        /// on the way to SEND_TEST_RESULTS.
        /// </summary>
        private void StateChargeTestFailed()
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("CHG TEST FAILED"), CenterTextInScreen(DisplayErrorCode()));
            m_LedState = LedState.TestFailed;
            m_LedManager.ForceLedStateMode(m_LedState);
            m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
            m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
        }

        /// <summary>
        /// Switches the battery to discharge-only, waits up to 30 s for Ethernet and reads the
        /// dock's MAC and serial number from its EEPROM through ethtool. The gateway is pinged only
        /// if those steps left no error. A reachable gateway leads to the charge test, and anything
        /// else leads to NETWORK_TEST_FAILED.
        /// </summary>
        private void StateNetworkTesting()
        {
            bool gatewayReachable = false;

            RefreshDisplayScreenInformation(CenterTextInScreen("NETWORK  TEST"), CenterTextInScreen("IN PROGRESS"));
            m_LedManager.ForceLedStateMode(LedState.Testing);
            // Charging is turned off for the network test. StateChargeTesting turns it back on.
            m_BatHelper.SetDischargeOnly(true);
            m_BatHelper.SetDisableCharge(true);
            m_DockingStation.ManageManualOffloadState();
            m_DisplayScreens.DisplayTimeout = -1;
            m_DisplayScreens.CurrentScreen = BCScreens.Main;
            // Making "sure" Ethernet is ready
            int tries = 0;
            // Blocks the main loop for up to 30 one-second retries, refreshing link state each
            // time. A timeout records CANNOT_CONNECT_TO_ETH.
            while (!m_NetScreenInfo.EthConnected)
            {
                if (tries >= 30)
                {
                    m_ErrorCode |= ErrorCode.CANNOT_CONNECT_TO_ETH;
                    break;
                }
                tries++;
                Thread.Sleep(1000);
                BodyCamHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
            }
            LinuxHelper.ExecuteLinuxCommand("killall apipa"); // prevent from adding 169.254 fixed ip address
            // Reading data from eeprom
            m_Eth0MAC = "";
            // Both values are cleared first, so a failed read never leaves data from an earlier
            // dock.
            m_Dck1SerialNumber = "";
            try
            {
                // ethernet mac address
                m_Eth0MAC = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x1 length 6");
                // serial number
                string offset = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x29 length 2").Split('\n')[2].Split(':')[1].Trim().ToUpper();
                // The two bytes at 0x29 give the serial number's length in bytes and its location
                // in 16-bit words. The second value is doubled below to get the byte offset for
                // ethtool.
                string[] vals = offset.Split(' ');
                int length = Convert.ToInt32(vals[0], 16);
                int offsetVal = Convert.ToInt32(vals[1], 16)*2;
                string value = LinuxHelper.ExecuteLinuxCommand($"ethtool -e eth0 offset {offsetVal} length {length}");
                for (int i = 0; i < 3; i++)
                {
                    foreach (string hexa in value.Split('\n')[2 + i].Split(':')[1].Trim().ToUpper().Split(' '))
                    {
                        m_Dck1SerialNumber += char.ConvertFromUtf32(Convert.ToInt32(hexa, 16));
                    }
                }
                // Drops the first two decoded characters and removes NUL padding.
                m_Dck1SerialNumber = string.Format(m_Dck1SerialNumber.Substring(2).Replace("\0", ""));

                // Ethernet mac adress verification
                m_Eth0MAC = m_Eth0MAC.Split('\n')[2].Split(':')[1].Trim().Replace(' ', '-').ToUpper();

                // Before this check the MAC is rebuilt from ethtool's third output line, with
                // spaces turned into dashes and letters upper-cased, to match the prefix list. Any
                // parsing exception in the serial or MAC steps also lands in the catch below.
                if (!m_AltetixMacAddresses.Any(x => m_Eth0MAC.StartsWith(x)))
                {
                    throw new Exception("INVALID MAC");
                }
            }
            catch
            {
                // Every EEPROM read or parse failure is reported under this one bit, including a
                // bad serial number.
                m_ErrorCode |= ErrorCode.INVALID_MAC_ADDRESS;
                m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, "INVALID DATA RECEIVED FROM EEPROM");
            }
            // Gateway Testing
            if (m_ErrorCode == ErrorCode.NO_ERROR)
            {
                try
                {
                    // Gateway of the second network interface, which this test treats as the
                    // dock's Ethernet. A missing property counts as unreachable.
                    string gatewayv4 = m_ServiceManager.GetPropertyDescription("system.networkinterface_2.gatewayv4")?.Value as string;
                    if (gatewayv4 != null)
                    {
                        if (!string.IsNullOrEmpty(gatewayv4))
                        {
                            gatewayReachable = IonPinger.PingHost(gatewayv4);
                            if (!gatewayReachable)
                            {
                                m_ErrorCode |= ErrorCode.CANNOT_REACH_GATEWAY;
                            }
                        }
                    }
                    else
                    {
                        m_ErrorCode |= ErrorCode.CANNOT_REACH_GATEWAY;
                    }
                }
                catch
                {
                    m_ErrorCode |= ErrorCode.CANNOT_REACH_GATEWAY;
                    m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, "Error during Network Testing");
                }
            }
            m_DockingStation.ManageManualChargingState();
            m_DisplayScreens.DisplayTimeout = -1;
            m_DisplayScreens.CurrentScreen = BCScreens.Main;
            // Only a successful ping reaches the charge test. Every other outcome goes to
            // NETWORK_TEST_FAILED.
            if (gatewayReachable)
            {
                m_DockingStationTestingState = DockingStationTestingState.CHARGE_TESTING;
            }
            else
            {
                // Gives the report a visible value when the serial number could not be read.
                if (string.IsNullOrEmpty(m_Dck1SerialNumber))
                {
                    m_Dck1SerialNumber = "N/A";
                }
                m_DockingStationTestingState = DockingStationTestingState.NETWORK_TEST_FAILED;
            }
        }

        /// <summary>
        /// Like StateChargeTestFailed, it shows the combined error code, latches the fail LED and
        /// heads for SEND_TEST_RESULTS through EVALUATE_CHARGE_NEED.
        /// </summary>
        private void StateNetworkTestFailed()
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("NET TEST FAILED"), CenterTextInScreen(DisplayErrorCode()));
            m_LedState = LedState.TestFailed;
            m_LedManager.ForceLedStateMode(m_LedState);
            m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
            m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
        }

        /// <summary>
        /// Holds the battery around 25 between ticks of other states. At exactly 25 charging stops.
        /// Above 25 the battery also drains through recording, the flashlight and discharge-only
        /// mode, and below 24 charging resumes. At 24 nothing is changed, which leaves a one-point
        /// gap. It always continues to m_ReturnToState.
        /// </summary>
        private void StateEvaluateChargeNeed()
        {
            m_LedManager.ForceLedStateMode(m_LedState);
            if (m_BatLevel >= MAINTAINED_BATT_PERCENTAGE)
            {
                bool discharging = (m_BatLevel > MAINTAINED_BATT_PERCENTAGE);
                EnableMaximumDraining(discharging);
                m_BatHelper.SetDischargeOnly(discharging);
                m_BatHelper.SetDisableCharge(true);
            }
            else if (m_BatLevel < 24)
            {
                m_BatHelper.SetDischargeOnly(false);
                m_BatHelper.SetDisableCharge(false);
                EnableMaximumDraining(false);
            }
            // m_ReturnToState is not cleared here, so it stays at its last value until another
            // state sets it.
            m_DockingStationTestingState = m_ReturnToState;
        }

        /// <summary>
        /// Posts a signed result once Wi-Fi and the cloud are reachable. After more than 10 ticks
        /// without them it hands over to CONFIGURING_WIFI, which returns here when connected.
        /// Success waits for undock, and a failed round waits 10 s and tries again through
        /// EVALUATE_CHARGE_NEED.
        /// </summary>
        private void StateSendTestResults()
        {
            if (m_NetScreenInfo.WifiConnected == false || !CloudConnectionValid())
            {
                // Returns at once while unconnected, so each tick adds one to the count, and the
                // 11th tick switches to Wi-Fi setup.
                m_wifiConnectedTimeout++;
                if (m_wifiConnectedTimeout > CHARGING_STABILIZATION_DELAY)
                {
                    m_PrevState = DockingStationTestingState.SEND_TEST_RESULTS;
                    m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
                }
                return;
            }
            // With no error the screen shows "ALL TESTS PASS". Otherwise it shows the hex code
            // from DisplayErrorCode.
            string errorDetail = (m_ErrorCode == ErrorCode.NO_ERROR) ? "ALL TESTS PASS" : DisplayErrorCode();
            RefreshDisplayScreenInformation(CenterTextInScreen("SENDING RESULTS"), CenterTextInScreen(errorDetail));
            m_LedManager.ForceLedStateMode(m_LedState);
            TestResult testResult = new TestResult
            {
                Status = (m_ErrorCode == ErrorCode.NO_ERROR) ? TestStatus.PASS.ToString() : TestStatus.FAIL.ToString(),
                Error = m_ErrorCode.ToString()
            };
            m_DisplayScreens.GetBoardSerialNumberString(BoardInfoBoard.Board, out var serialNumber);
            // The unit's board serial goes in BodycamSerialNumber. Signature stays empty until
            // ComputeSignature runs on the serialized fields.
            TestData testData = new TestData
            {
                BodycamSerialNumber = serialNumber,
                Dck1SerialNumber = m_Dck1SerialNumber,
                TestResult = JsonConvert.SerializeObject(testResult),
                UtcTestTime = DateTime.UtcNow,
                Signature = ""
            };
            // The signature covers only the bytes from Serialize, and the same object is then
            // serialized to JSON with the signature included.
            testData.Signature = ComputeSignature(testData.Serialize());
            m_Logger.Log(TraceModule.SERVICE, TraceLevel.INFO, "Result to send to cloud " + JsonConvert.SerializeObject(testData));
            int i;
            bool success = false;
            // Up to five immediate attempts, reusing CHARGING_TEST_SAMPLES as the count. The first
            // OK response stops them.
            for (i = 0; i < CHARGING_TEST_SAMPLES; i++)
            {
                if (SendMessageToCloud(JsonConvert.SerializeObject(testData)))
                {
                    success = true;
                    break;
                }
            }
            if (!success)
            {
                RefreshDisplayScreenInformation(CenterTextInScreen("SENDING  FAILED"), CenterTextInScreen("RETRY IN 10 SEC"));
                m_LedManager.ForceLedStateMode(LedState.TestFailed);
                // Blocks the main loop for 10 s so the failure message stays on screen before the
                // next round.
                Thread.Sleep(10000);
                m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
                return;
            }
            else
            {
                m_DockingStationTestingState = DockingStationTestingState.WAIT_FOR_UNDOCK;
            }
        }

        /// <summary>
        /// Shows the final verdict until the dock is removed, then returns to READY_TO_TEST for the
        /// next dock. While docked it alternates with EVALUATE_CHARGE_NEED and runs a memory sanity
        /// check on each pass.
        /// </summary>
        private void StateWaitForUndock()
        {
            string deviceState, serialstr;
            if (m_ErrorCode == ErrorCode.NO_ERROR)
            {
                deviceState = "TST DONE UNDOCK";
                // A pass shows the 15 characters after the first one of the dock serial number,
                // which fill the 15-character line.
                serialstr = m_Dck1SerialNumber.Substring(1, 15);
            }
            else
            {
                deviceState = "TESTS COMPLETED";
                serialstr = null;
            }
            RefreshDisplayScreenInformation(CenterTextInScreen(deviceState), CenterTextInScreen(serialstr));
            m_LedManager.ForceLedStateMode(m_LedState);
            // DockerFound is updated from OnDockingStationStateChange on the events side.
            if (!m_DockingStation.DockerFound)
            {
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
            else
            {
                m_ReturnToState = DockingStationTestingState.WAIT_FOR_UNDOCK;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
                BodyCamHelper.ProcessMemorySanityCheck(m_DockingStation.State);
            }
        }
        #endregion
        /// <summary>
        /// Posts the JSON with a JSON content type and an API key header. Only HTTP 200 counts as
        /// success, and any other status or exception is logged and returns false.
        /// </summary>
        private bool SendMessageToCloud(string jsonMessage)
        {
            try
            {
                HttpClientHandler httpClientHandler = new HttpClientHandler();
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    var content = new StringContent(jsonMessage, System.Text.Encoding.UTF8, "application/json");
                    content.Headers.Add("x-api-key", "API_KEY_PLACEHOLDER");
                    var response = client.PostAsync("https://testreports.example/api/v1/test-reports", content).Result;
                    // Any other success code, such as 201, is treated as a failure here.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, $"Could not save test results in cloud. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, $"Could not save test results in cloud : {ex}");
            }
            return false;
        }

        /// <summary>
        /// Checks reachability with a GET to the service's current-time endpoint. Only HTTP 200
        /// returns true. It is called from several states on each tick, so each call costs a full
        /// request.
        /// </summary>
        bool CloudConnectionValid()
        {
            try
            {
                HttpClientHandler httpClientHandler = new HttpClientHandler();
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    var response = client.GetAsync("https://testreports.example/api/v1/date-time/current-date-time-utc").Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, $"Could not connect to Cloud Services. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, $"Could not connect to Cloud Services : {ex}");
            }
            return false;
        }
        #region TOOLS
        /// <summary>
        /// Shows the last two hex digits of the flag value. For example, 0x2 | 0x8 formats as
        /// "0000000A" and is shown as "ERROR CODE=0x0A".
        /// </summary>
        private string DisplayErrorCode()
        {
            var errorStr = Enum.Format(typeof(ErrorCode), m_ErrorCode, "x");
            return "ERROR CODE=0x" + errorStr.Substring(errorStr.Length - 2);
        }

        /// <summary>
        /// Pads on the left only, with half the free width rounded down. For example, "PLEASE DOCK"
        /// (11 characters) gets 2 spaces, and a 14-character string gets none. Null or empty input
        /// is returned unchanged.
        /// </summary>
        private string CenterTextInScreen(string str)
        {
            var newStr = str;
            if (!string.IsNullOrEmpty(newStr))
            {
                // Strings of 15 or more characters give an offset of 1 or less and are left as
                // they are.
                int offset = DISPLAY_CHARS - str.Length;
                if (offset > 1)
                {
                    offset = offset / 2;
                    for (int i = 0; i < offset; i++)
                    {
                        newStr = ' ' + newStr;
                    }
                }
            }
            return newStr;
        }

        /// <summary>
        /// Hashes the data with SHA-256 and signs the hash with the RSA key.
        /// RSACryptoServiceProvider uses PKCS#1 v1.5 padding for this.
        /// </summary>
        private string ComputeSignature(byte[] data)
        {
            SHA256CryptoServiceProvider sha256CryptoServiceProvider = new SHA256CryptoServiceProvider();
            var datahash = sha256CryptoServiceProvider.ComputeHash(data);

            RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
            rSACryptoServiceProvider.FromXmlString(m_PrivateKey);
            // The OID tells SignHash that the 32-byte hash is SHA-256, which it needs to build the
            // padded block.
            var signature = rSACryptoServiceProvider.SignHash(datahash, CryptoConfig.MapNameToOID("SHA256"));

            // The signature comes back big-endian and is reversed to little-endian before Base64
            // encoding, so a verifier must reverse it back.
            Array.Reverse(signature);
            return Convert.ToBase64String(signature);
        }
        /// <summary>
        /// Looks up the illuminator property once and caches it. Turning on writes only when the
        /// light is currently off, while turning off always writes false. Nothing happens if the
        /// property is missing.
        /// </summary>
        private void ActivateFlashLight(bool activate)
        {
            if (m_Flashlight == null)
            {
                m_Flashlight = m_ServiceManager.GetPropertyDescription("illuminator_1:0.activated");
            }
            if (m_Flashlight != null)
            {
                if (activate)
                {
                    if (!Convert.ToBoolean(m_Flashlight.Value))
                    {
                        m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, $"Run scenario flashlight on m_Flashlight.Name= {m_Flashlight.Name}, m_Flashlight.AlternateName = {m_Flashlight.AlternateName}, m_SystemService = {m_SystemService}");
                        PropertyDescription propertyDescription = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                        m_SystemService?.SetProperties(new List<PropertyDescription>() { propertyDescription });
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.BODYCAM, TraceLevel.DEBUG, "Run scenario flashlight off");
                    PropertyDescription propertyDescription = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                    m_SystemService?.SetProperties(new List<PropertyDescription>() { propertyDescription });
                }
            }
        }
        /// <summary>
        /// Turns off the pre- and post-event recording durations through the recorder service.
        /// MainLoop calls it once before its first tick, so recordings started for draining carry
        /// no extra segments.
        /// </summary>
        void DisablePrePostRecording()
        {
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }
            List<PropertyDescription> props = new List<PropertyDescription>();
            var propertyDescription = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpredurationenabled");
            props.Add(new PropertyDescription(new PropertyName(propertyDescription.Name, propertyDescription.AlternateName), false));
            propertyDescription = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpostdurationenabled");
            props.Add(new PropertyDescription(new PropertyName(propertyDescription.Name, propertyDescription.AlternateName), false));
            ((IService)m_MediaRecorder).SetProperties(props);
        }

        /// <summary>
        /// Recording and the flashlight go on together while the state machine wants the battery
        /// level to fall, and off together otherwise. A stop instruction is queued whenever the
        /// recorder is ready.
        /// </summary>
        private void EnableMaximumDraining(bool enable)
        {
            if (enable)
            {
                ContinuousRecordingTriggered(false);
                ActivateFlashLight(true);
            }
            else
            {
                ContinuousRecordingTriggered(true);
                ActivateFlashLight(false);
            }
        }
        #endregion
    }
}
