/*
 * Runs a production test for a body camera sitting in a docking station, using a state machine
 * that MainLoop ticks about once per second after the board reports it has booted. On each tick
 * MainLoop reads the battery and calls one state handler. That handler sets the LEDs, display text
 * and charge or discharge controls, then writes the next state into m_DockingStationTestingState.
 * States that must keep the battery level in check pass through EVALUATE_CHARGE_NEED, which
 * returns to whatever m_ReturnToState holds. The network test checks the Ethernet link, the EEPROM
 * MAC and serial number, and a gateway ping. The charge test then averages the charging current,
 * and every failure is OR-ed as a bit into m_ErrorCode. Results are signed with RSA over SHA-256
 * and posted over HTTPS, while separate worker threads handle queued events (button presses, QR
 * scans, network changes) and the recording instructions used to drain the battery.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Head;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Core.HostRepositoryService.HostRepository;
using Ion.Services.Core.Data;
using Ion.Services.Core.BodyCamService.Common;
using Ion.Services.Core.BodyCamService.QrCodeHelper;
using Ion.Services.Core.BodyCamService.BodyCam;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Haptics;

using static Ion.Services.Core.BodyCamService.Common.BodyCamHelper;
using Newtonsoft.Json;

namespace Ion.Services.Core.BodyCamService.DockingStationTesting
{
    /// <summary>
    /// Registered as a framework service. The test fields below are written by the main loop thread
    /// and read by the event thread, which also sets m_QrScanRequested and m_DisplayIpAddr.
    /// </summary>
    [DisplayName("Docking Station Testing Service")]
    [Description("Docking Station Testing Service")]
    [ServiceIdentifier("DockingStationTestingService")]
    [ServiceCategory("614277C7-F126-4CB9-98DF-12A9A3C433D9")]
    [ServiceVersion("1.0")]
    [HealthCheck("DockingStationTestingService", "Docking Station Testing Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class DockingStationTestingService : BaseService, IEventSubscribers
    {
        /// <summary>
        /// Each failure has its own bit so several can be combined in m_ErrorCode. For example, a
        /// missing Ethernet link plus an unreadable EEPROM gives 2 | 4 = 6, which DisplayErrorCode
        /// shows as "ERROR CODE=0x06".
        /// </summary>
        [Flags]
        private enum ErrorCode
        {
            /// <summary>
            /// Zero is the only value treated as a pass when results are displayed and sent.
            /// </summary>
            NO_ERROR                         = 0,
            CHARGE_CURRENT_TOO_LOW           = 1,
            CANNOT_CONNECT_TO_ETH            = 2,
            INVALID_MAC_ADDRESS              = 4,
            CANNOT_REACH_GATEWAY             = 8
        }

        /// <summary>
        /// Main loop states. The first nine are test stages; the last three are housekeeping steps
        /// shared by several stages.
        /// </summary>
        private enum DockingStationTestingState
        {
            READY_TO_TEST = 0,
            NEED_CHARGE,
            CHARGING,
            DISCHARGING,
            CONFIGURING_WIFI,
            CHARGE_TESTING,
            CHARGE_TEST_FAILED,
            NETWORK_TESTING,
            NETWORK_TEST_FAILED,

            /// <summary>
            /// This step never chooses a new stage on its own. It adjusts charging and then jumps
            /// to m_ReturnToState.
            /// </summary>
            EVALUATE_CHARGE_NEED,
            SEND_TEST_RESULTS,
            WAIT_FOR_UNDOCK,
        }

        /// <summary>
        /// ToString of these values gives the "PASS" or "FAIL" text stored in TestResult.Status.
        /// </summary>
        private enum TestStatus
        {
            FAIL = 0,
            PASS
        }

        /// <summary>
        /// Serialized to JSON and embedded as a string in TestData.TestResult.
        /// </summary>
        private class TestResult
        {
            public string Status;
            public string Error;
        }

        /// <summary>
        /// Payload posted to the cloud as JSON. Signature covers only the bytes produced by
        /// Serialize, not the JSON text.
        /// </summary>
        private class TestData
        {
            public string BodycamSerialNumber;
            public string Dck1SerialNumber;
            public string TestResult;
            public DateTime UtcTestTime;
            public string Signature;

            /// <summary>
            /// Writes the four signed fields as length-prefixed strings in a fixed order: bodycam
            /// serial, time text, dock serial, result JSON. Whatever checks Signature must rebuild
            /// the same bytes in the same order. The time is written with DateTime.ToString(), so
            /// its text follows the current culture. BinaryWriter.Write(string) throws on a null
            /// field, so all four must be set before calling.
            /// </summary>
            public byte[] Serialize()
            {
                using (var stream = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(stream))
                    {
                        writer.Write(BodycamSerialNumber);
                        writer.Write(UtcTestTime.ToString());
                        writer.Write(Dck1SerialNumber);
                        writer.Write(TestResult);
                    }

                    // The writer is disposed first so every byte is flushed. MemoryStream.ToArray
                    // still works after the stream is closed.
                    return stream.ToArray();
                }
            }
        }

        // Limits in %
        private const int MAINTAINED_BATT_PERCENTAGE = 25;
        /// <summary>
        /// Upper and lower battery limits checked in READY_TO_TEST: above 30% the unit discharges,
        /// below 10% it must charge, and 10% to 30% inclusive lets testing proceed.
        /// MAINTAINED_BATT_PERCENTAGE is the level that charging and EVALUATE_CHARGE_NEED hold the
        /// battery around.
        /// </summary>
        private const int MAX_BATTERY_LEVEL = 30;
        private const int MIN_BATTERY_LEVEL = 10;

        // Charging current limit in mA.  Current limit = 2A but do not accept < 1.75A.
        private const int CURRENT_PASS_LIMIT = 1750;

        // Charging test samples
        private const int CHARGING_STABILIZATION_DELAY = 10;

        /// <summary>
        /// With a 1000 ms loop period, the charge test takes 10 ignored ticks plus 5 sampled ticks,
        /// roughly 15 seconds in total.
        /// </summary>
        private const int CHARGING_TEST_SAMPLES = 5;

        /// <summary>
        /// Key text in the XML format read by RSA.FromXmlString in ComputeSignature.
        /// </summary>
        private const string m_PrivateKey = "<RSA_PRIVATE_KEY_XML>";

        private readonly IServiceManager m_ServiceManager;
        private readonly QrCodeHelper.QrCodeHelper m_QrCodeHelper;
        private IBodyCamDisplayScreens m_DisplayScreens;
        private ILedManager m_LedManager;
        private IBatteryFacade m_BatFacade;
        private HapticFacade m_HapticFacade;
        /// <summary>
        /// Refreshed at the top of every main loop tick. The state handlers compare against this
        /// value instead of querying the battery themselves.
        /// </summary>
        private uint m_BatLevel = 0;
        /// <summary>
        /// Accepted MAC prefixes, compared with StartsWith against the upper-case, dash-separated
        /// form built in StateNetworkTesting.
        /// </summary>
        private readonly List<string> m_AltetixMacAddresses = new List<string>
        {
            "00-22-CB",
        };
        /// <summary>
        /// Counts ticks spent in SEND_TEST_RESULTS without a working connection. Only the
        /// READY_TO_TEST branch of MainLoop resets it.
        /// </summary>
        private int m_WifiConnectedTimeout = 0;
        /// <summary>
        /// Both are filled during the network test and replaced with "N/A" when nothing could be
        /// read.
        /// </summary>
        private string m_Dck1SerialNumber = "";
        private string m_Eth0MAC = "";
        /// <summary>
        /// Error bits gathered over one test run. Cleared only by StateReadyToTest, so the bits
        /// last through sending results and waiting for undock.
        /// </summary>
        private ErrorCode m_ErrorCode = ErrorCode.NO_ERROR;
        private DockingStationTestingState m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
        /// <summary>
        /// The state CONFIGURING_WIFI resumes once Wi-Fi and the cloud health check are both fine.
        /// It is set by READY_TO_TEST and SEND_TEST_RESULTS before they switch to Wi-Fi setup.
        /// </summary>
        private DockingStationTestingState m_PrevState = DockingStationTestingState.READY_TO_TEST;
        /// <summary>
        /// Target of EVALUATE_CHARGE_NEED. The event thread also reads it, so button presses count
        /// as QR scan requests while the loop is bouncing between CONFIGURING_WIFI and the evaluate
        /// step. Until first assigned it holds the enum's zero value, READY_TO_TEST.
        /// </summary>
        private DockingStationTestingState m_ReturnToState;
        /// <summary>
        /// LED pattern that stays in force through the evaluate, send and undock states. It is set
        /// to the pass or fail pattern when a test stage ends.
        /// </summary>
        private LedState m_LedState = LedState.OFF;
        /// <summary>
        /// Set by the event thread on a button press and cleared by StateConfiguringWiFi once the
        /// QR reader has been started.
        /// </summary>
        private bool m_QrScanRequested = false;
        private PropertyDescription m_Flashlight;
        private IMediaRecorder m_MediaRecorder;
        private SystemService m_SystemService = null;
        private BCRecordingState m_LatestRecState;
        private readonly BodyCamDockingStation m_DockingStation;

        /// <summary>
        /// Previous docking state, passed by ref to the broadcast helper so it can compare it with
        /// the new one.
        /// </summary>
        private DockerState m_DockerOldState = DockerState.INVALID_STATE;

        /// <summary>
        /// The thread ids start at -1, meaning not started; Shutdown only stops threads whose id is
        /// not -1.
        /// </summary>
        private bool m_StopProcessNotificationQueued = false;
        private readonly int m_ProcessQueueTimeout = 250;
        private readonly int m_MainLoopPeriod = 1000;
        private int m_CacheCleanShellThreadId = -1;
        private int m_RecordingInstructionsThreadId = -1;
        private int m_MainLoopThreadId = -1;
        private int m_EventsThreadId = -1;
        /// <summary>
        /// MainLoop waits on this event with the loop period as timeout, so the event serves both
        /// as the tick delay and as the stop signal.
        /// </summary>
        private readonly ManualResetEvent m_MainLoopResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        /// <summary>
        /// Auto-reset, so each Set wakes the recording instruction processor once to handle newly
        /// added instructions.
        /// </summary>
        private readonly AutoResetEvent m_RecordingInstructionsResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Filled by ProcessEvents on the publisher's thread and drained by
        /// ProcessNotificationQueued on the events thread.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// One slot per processor, reused by LoadCpu so each core has at most one live burner
        /// thread.
        /// </summary>
        private readonly Thread[] m_CpuBurnThreads = new Thread[Environment.ProcessorCount];

        private bool m_StopProcessRecordingInstructions = false;
        /// <summary>
        /// List shared with BodyCamHelper.ProcessRecordingInstructions.
        /// ContinuousRecordingTriggered appends to it.
        /// </summary>
        private readonly List<RecordingInstruction> m_RecordingInstructions = new List<RecordingInstruction>();

        /// <summary>
        /// Toggled by a press of one input pin while in READY_TO_TEST, and forced back to false by
        /// MainLoop in every other state.
        /// </summary>
        private bool m_DisplayIpAddr = false;
        private UpdateNetworkScreensInfo m_NetScreenInfo = null;

        /// <summary>
        /// The constructor only builds helpers. No thread starts here; worker threads start in
        /// Initialize and the main loop starts on system boot.
        /// </summary>
        public DockingStationTestingService()
            : base("dockingstationtester", true)
        {
            m_ServiceManager = ServiceManager.GetInstance();
            // A single QR parser is registered. Parsed results come back as
            // "BodyCam/QrCodeConfigScanned" events, which ProcessNotificationQueued handles.
            m_QrCodeHelper = QrCodeHelper.QrCodeHelper.CreateInstance(new List<IQrCodeParser> { new AltetixQrCodeParser(m_Logger, m_ServiceManager) });

            // Docking state changes are reported through FireDockingStationStateBroadcast.
            m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast, true);
        }

        /// <summary>
        /// Creates the configuration database from the embedded resource, then loads the service
        /// configuration. Any exception marks the health check critical and returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new[] { "DockingStationTestingServiceConfiguration.xml" }, new[] { "DockingStationTestingServiceConfiguration" }, Resource.ResourceManager);

                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("DockingStationTestingService", GetType().Name, typeof(DockingStationTestingServiceConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.DATABASE_INITIALIZE_FAILED);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Setup order: base initialization, haptics, display (fixed orientation, main screen),
        /// full-intensity status LEDs, charging sound off, then three worker threads and the boot
        /// subscription that later starts MainLoop. Any exception marks the health check critical,
        /// logs it and returns false.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.SERVICE_INITIALIZE_FAILED);

                    return false;
                }

                m_HapticFacade = HapticFacade.CreateInstance(ProductManager.GetInstance(), ConfigurationSettings.GetInstance(), m_Logger);

                m_DisplayScreens = BodyCamDisplayScreens.GetInstance();
                m_DisplayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_0);
                m_DisplayScreens.DisplayTimeout = -1;
                m_DisplayScreens.CurrentScreen = BCScreens.Main;

                m_SystemService = m_ServiceManager.GetService("SystemService") as SystemService;

                m_LedManager = LedManager.GetInstance();
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_1, 100);
                m_LedManager.SetIntensity(LedId.LED_ID_STATUS_2, 100);

                // m_SystemService comes from an as-cast. If SystemService is not registered, this
                // call throws and the catch below makes Initialize return false.
                m_SystemService.AndroidChargingSoundEnable(false);

                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;

                Ion.Framework.Helpers.IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();

                // The events thread starts before the main loop exists, so events queued before
                // boot are still handled in order.
                m_EventsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceProcessEvents", ProcessNotificationQueued);
                m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", ProcessRecordingInstructions);
                m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread);

                // MainLoop is started only from this handler, so no state processing happens until
                // the board reports it has booted.
                BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;

                // The network flags start as disconnected. UpdateNetworkScreens refreshes them,
                // and several states read WifiConnected, EthConnected and WifiIpAddress from this
                // object.
                m_NetScreenInfo = new UpdateNetworkScreensInfo(m_ServiceManager, m_SystemService, m_DisplayScreens, m_QrCodeHelper) { EthConnected = false, WifiConnected = false, VpnConnected = false, VpnEnable = false, LteState = LteState.Undefined };
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.SERVICE_INITIALIZE_FAILED);
                m_Logger.Log(TraceModule.MODULE_BODYCAM, "DockingStationTestingService initialization error:", ex);

                return false;
            }

            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

            return true;
        }

        /// <summary>
        /// Stops the workers in turn, each with a one-second StopThread timeout: cache clean shell,
        /// events, main loop, then recording instructions. It then shuts down the docking station,
        /// disposes helpers and unsubscribes from the boot event.
        /// </summary>
        public override void Shutdown()
        {
            IThreadManager threadManager = ThreadManager.GetInstance();

            if (m_CacheCleanShellThreadId != -1)
            {
                // Setting the event lets the helper's wait return so the thread can finish.
                m_CacheCleanShellReset.Set();
                threadManager.StopThread(m_CacheCleanShellThreadId, 1 * 1000);
            }

            if (m_EventsThreadId != -1)
            {
                // ProcessNotificationQueued checks this flag after each dequeue timeout of
                // m_ProcessQueueTimeout (250 ms), so it exits within about that time.
                m_StopProcessNotificationQueued = true;
                threadManager.StopThread(m_EventsThreadId, 1 * 1000);
                m_EventsThreadId = -1;
            }
            if (m_MainLoopThreadId != -1)
            {
                // WaitOne in MainLoop then returns true, and the loop ends after the current
                // tick's handler finishes.
                m_MainLoopResetEvent.Set();
                threadManager.StopThread(m_MainLoopThreadId, 1 * 1000);
                m_MainLoopThreadId = -1;
            }

            if (m_RecordingInstructionsThreadId != -1)
            {
                // The flag tells the helper loop to stop, and the event wakes it if it is waiting
                // for instructions.
                m_StopProcessRecordingInstructions = true;
                m_RecordingInstructionsResetEvent.Set();
                threadManager.StopThread(m_RecordingInstructionsThreadId, 1 * 1000);
                m_RecordingInstructionsThreadId = -1;
            }

            m_DockingStation?.Shutdown();

            m_QrCodeHelper?.Dispose();
            m_DisplayScreens?.Dispose();
            m_LedManager?.Dispose();
            m_HapticFacade.Dispose();
            m_HapticFacade = null;
            BoardInfoWrapper.OnSystemBooted -= BoardInfoWrapper_OnSystemBooted;

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        private void CacheCleanShellThread()
        {
            BodyCamHelper.CacheCleanShellThread(m_CacheCleanShellReset);
        }

        /// <summary>
        /// Runs on the boot notification and takes a pool thread to run MainLoop.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
            Ion.Framework.Helpers.IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
            m_MainLoopThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceMainLoop", MainLoop);
        }

        /// <summary>
        /// Reads the recorder's ready property. A missing property counts as not ready.
        /// </summary>
        private bool RecorderReady()
        {
            var ready = false;
            var readyParam = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
            if (readyParam != null)
            {
                ready = Convert.ToBoolean(readyParam.Value);
            }
            return ready;
        }

        /// <summary>
        /// Reads whether a recording is in progress. A missing property counts as not started.
        /// </summary>
        private bool RecorderStarted()
        {
            var started = false;
            var startedParam = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.recordingstarted");
            if (startedParam != null)
            {
                started = Convert.ToBoolean(startedParam.Value);
            }
            return started;
        }

        /// <summary>
        /// Queues a continuous-recording instruction only while the recorder reports ready. A start
        /// is skipped if a recording is already running; a stop is queued whenever the recorder is
        /// ready. Set wakes the processing thread.
        /// </summary>
        public void ContinuousRecordingTriggered(bool start)
        {
            if (RecorderReady())
            {
                if (!start || !RecorderStarted())
                {
                    m_RecordingInstructions.Add(new RecordingInstruction
                    {
                        BCRecState = BCRecordingState.CRecording,
                        StartRecording = start
                    });
                    m_RecordingInstructionsResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Forwards the new state to the shared helper, which updates m_DockerOldState by ref and
        /// raises events through RaiseEvent.
        /// </summary>
        public void FireDockingStationStateBroadcast(DockerState state)
        {
            BodyCamHelper.FireDockingStationStateBroadcast(state, ref m_DockerOldState, m_DisplayScreens, null, null, null, RaiseEvent);
        }

        /// <summary>
        /// Writes a header and detail line to the docking test status screen. Callers pass text
        /// already padded by CenterTextInScreen.
        /// </summary>
        public void RefreshDisplayScreenInformation(string header, string msg)
        {
            m_DisplayScreens.RefreshDockingTestStatusDetail(header, msg);
        }

        /// <summary>
        /// Publishes "System/TransportDischargeMode" with an "enable" argument. In this file it is
        /// only called with true, from StateDischarging.
        /// </summary>
        private void FireDischargeEvent(bool on)
        {
            EventManagerArgs eventArgs = new EventManagerArgs("DockingStationTestingService");
            eventArgs.Args.Add("enable", on);

            EventManager.GetInstance().Fire(eventArgs.Source, "System/TransportDischargeMode", eventArgs);
        }

        /// <summary>
        /// "*" sends every topic into the event queue. The other two entries handle board start and
        /// docking detection directly.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("*", ProcessEvents),
                new EventSubscriberAttribute("System/BoardStarted", null, OnPostCpuStart),
                new EventSubscriberAttribute("System/DockingDetection", OnDockingStationStateChange),
            }.GetEnumerator();
        }

        /// <summary>
        /// After the CPU starts, initializes the docking station with the RTSP server service and
        /// enables on-demand recording.
        /// </summary>
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            m_DockingStation.Initialize(m_ServiceManager.GetService("RtspServerService") as IRtspServer);
            EnableOnDemandRecording(m_ServiceManager);
        }

        [Ion.Framework.EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, System.EventArgs e)
        {
            // DockerFound, set here from the "stationState" argument, decides whether
            // READY_TO_TEST starts the network test and whether WAIT_FOR_UNDOCK ends the run.
            bool state = Convert.ToBoolean((e as EventManagerArgs).Args["stationState"]);
            if (m_DockingStation != null)
            {
                m_DockingStation.DockerFound = state;
            }
        }

        /// <summary>
        /// Runs on the publisher's thread and only enqueues, so the event is processed later on the
        /// events thread.
        /// </summary>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        /// <summary>
        /// Event loop. DequeueBlock returns null after the timeout, and continue goes back to
        /// checking the stop flag. Only three kinds of topics are acted on; others are dropped. An
        /// exception is logged and the loop keeps running.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    var eventManagerArgs = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);

                    if (eventManagerArgs == null)
                    {
                        continue;
                    }

                    // Any input pin change counts as a QR scan request while Wi-Fi is being
                    // configured. The check includes m_ReturnToState because CONFIGURING_WIFI
                    // always hands over to EVALUATE_CHARGE_NEED, so the state field may briefly
                    // hold the evaluate step.
                    if (eventManagerArgs.TopicName == "InputPin/StateChange")
                    {
                        if (m_DockingStationTestingState == DockingStationTestingState.CONFIGURING_WIFI ||
                            m_ReturnToState == DockingStationTestingState.CONFIGURING_WIFI)
                        {
                            m_QrScanRequested = true;
                        }
                        else if (m_DockingStationTestingState == DockingStationTestingState.READY_TO_TEST)
                        {
                            // In READY_TO_TEST, only pin "inputpin_6:0" switching to "on" toggles
                            // the IP display. The release sends another state and is ignored.
                            if (String.Compare(eventManagerArgs.Source, "inputpin_6:0") == 0 &&
                                String.Compare("on", Convert.ToString(eventManagerArgs.Args["state"])) == 0)
                            {
                                m_DisplayIpAddr = !m_DisplayIpAddr;
                            }
                        }
                    }
                    else if (eventManagerArgs.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        // Only a valid network-configuration QR code is applied. Every other scan
                        // plays the error haptic pattern.
                        var valid = Convert.ToBoolean(eventManagerArgs["isValid"]);
                        var config = (AltetixQrCodeConfiguration)eventManagerArgs["config"];

                        if (valid && config.QrCodeType == QrCodeType.AltetixNetworkConfig)
                        {
                            m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                            ApplyNetworkQrCode(config);
                        }
                        else
                        {
                            m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                        }
                    }
                    else if (eventManagerArgs.TopicName == "System/NetworkConnectionStatusChanged" ||
                             eventManagerArgs.TopicName == "System/NetworkActiveInterfaceChanged" ||
                             eventManagerArgs.TopicName == "System/IpChange")
                    {
                        // Any of these network topics refreshes the connection flags and network
                        // screens.
                        UpdateNetworkScreens(m_NetScreenInfo, true);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.MODULE_SYSTEM, TraceLevel.LVL_ERROR, "ProcessNotificationQueued exception {0}", ex);
                }
            }
        }

        /// <summary>
        /// Resolves the recorder service once, then hands the shared instruction list, wake event
        /// and stop predicate to the helper. The helper runs until
        /// m_StopProcessRecordingInstructions becomes true.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }

            BodyCamHelper.ProcessRecordingInstructions(
                                    () => { return m_StopProcessRecordingInstructions; },
                                    m_RecordingInstructionsResetEvent,
                                    m_RecordingInstructions,
                                    m_MediaRecorder,
                                    ref m_LatestRecState,
                                    null,
                                    m_DisplayScreens,
                                    m_ServiceManager,
                                    true);
        }

        /// <summary>
        /// Applies the scanned configuration in three stages: Wi-Fi properties, APN, then saving.
        /// Each stage runs only if every earlier one succeeded. success starts as true, so the
        /// first check always passes.
        /// </summary>
        private void ApplyNetworkQrCode(AltetixQrCodeConfiguration config)
        {
            var success = true;

            var systemProps = new List<PropertyDescription>();

            if (success)
            {
                // When an SSID or passkey is present, enabling the interface and forcing WPA2
                // Personal AES are always added alongside them.
                if (config.WifiSsid != null || config.WifiPasskey != null)
                {
                    try
                    {
                        if (config.WifiSsid != null)
                        {
                            var wifiSsidSetting = new PropertyDescription("SSID", "system.networkinterface_1.ssid", AttributeStatus.READ_WRITE)
                            {
                                Value = config.WifiSsid
                            };
                            systemProps.Add(wifiSsidSetting);
                        }

                        if (config.WifiPasskey != null)
                        {
                            var wifiPasskeySetting = new PropertyDescription("PassKey", "system.networkinterface_1.passkey", AttributeStatus.READ_WRITE)
                            {
                                Value = config.WifiPasskey
                            };
                            systemProps.Add(wifiPasskeySetting);
                        }

                        var wifiEnableSetting = new PropertyDescription("Enabled", "system.networkinterface_1.enabled", AttributeStatus.READ_WRITE)
                        {
                            Value = true
                        };
                        systemProps.Add(wifiEnableSetting);

                        m_Logger.Log(TraceModule.MODULE_SYSTEM, TraceLevel.LVL_DEBUG, "BodyCamService: Enabling WiFi upon successful network QR code scan.");

                        var wifiAuthenticationMode = new PropertyDescription("Authentication", "system.networkinterface_1.authentication", AttributeStatus.READ_WRITE)
                        {
                            Value = IonNetInterface.GetAuthenticationModeString(IonNetInterface.AuthenticationMode.WPA2Personal_AES)
                        };
                        systemProps.Add(wifiAuthenticationMode);

                        m_Logger.Log(TraceModule.MODULE_SYSTEM, TraceLevel.LVL_DEBUG, "BodyCamService: Forcing WiFi Auth Mode to WPA2Personal_AES upon successful network QR code scan.");

                        // SetProperties reports a Status on each property. The Wi-Fi stage
                        // succeeds only if every one is SUCCESS or SUCCESS_REBOOT_REQUIRED.
                        m_SystemService.SetProperties(systemProps);

                        success &= systemProps.All(prop => prop.Status == AttributeStatus.SUCCESS ||
                                                           prop.Status == AttributeStatus.SUCCESS_REBOOT_REQUIRED);
                    }
                    catch { success = false; }
                }
            }

            // AddApn fields by index: 0 is the name, 1 the APN, 4 the username when the array is
            // longer than 4, and 5 the password when it is longer than 5. Indices 2 and 3 are not
            // read here. An array shorter than two throws, which sets success to false.
            if (success && config.AddApn != null)
            {
                try
                {
                    var module = config.AddApnModule;

                    var apnInfo = new AddApnInfo
                    {
                        Name = config.AddApn[0],
                        Apn = config.AddApn[1]
                    };
                    if (config.AddApn.Length > 4)
                    {
                        apnInfo.Username = config.AddApn[4];
                    }
                    if (config.AddApn.Length > 5)
                    {
                        apnInfo.Password = config.AddApn[5];
                    }
                    m_SystemService.AddApn(module, apnInfo);
                }
                catch (Exception) { success = false; }
            }

            // Persists both the system service's properties and this service's own properties.
            if (success)
            {
                try
                {
                    m_SystemService.SaveProperties(null);
                    SaveProperties(null);
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                    success = false;
                }
            }

            // Logs what was applied, with the passkey masked.
            if (success)
            {
                var confAppliedMsg = new StringBuilder();
                confAppliedMsg.AppendLine("QR code configuration applied:");

                if (config.Language != null)
                {
                    confAppliedMsg.AppendLine("Language: " + config.Language);
                }
                if (config.WifiSsid != null)
                {
                    confAppliedMsg.AppendLine("Wifi SSID: " + config.WifiSsid);
                }
                if (config.WifiPasskey != null)
                {
                    confAppliedMsg.AppendLine("Wifi Password: " + "********");
                }

                m_Logger.Log(TraceModule.MODULE_BODYCAM, TraceLevel.LVL_INFO, confAppliedMsg.ToString());
            }
            else
            {
                // SaveParamsFailed is set whichever stage failed. Changes made by earlier stages
                // stay in place.
                config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                m_Logger.Log(TraceModule.MODULE_BODYCAM, TraceLevel.LVL_INFO, "QR code configuration was invalid, may be partially applied.");
            }
        }

        /// <summary>
        /// chargingTime and chargingCurrentSum live on this thread and are passed by ref to the
        /// charge test; the READY_TO_TEST branch resets them. The battery facade is resolved and
        /// pre/post event recording disabled once, before the loop. Each tick is the 1000 ms wait
        /// plus however long the handler blocks.
        /// </summary>
        private void MainLoop()
        {
            int chargingTime = 0;
            double chargingCurrentSum = 0;

            if (m_BatFacade == null)
            {
                m_BatFacade = m_SystemService.GetBatteryFacade();
            }

            DisablePrePostRecording();

            while (!m_MainLoopResetEvent.WaitOne(m_MainLoopPeriod))
            {
                // A null status gives level 0, which sends READY_TO_TEST to NEED_CHARGE.
                BatteryStatus stat = m_BatFacade.GetBatteryStatus();

                m_BatLevel = (uint)(stat?.batteryPct ?? 0);
                // The current is formatted and cut at the first '.', so 1834.6 mA is displayed as
                // "1834".
                string current = string.Format("{0}", stat?.current_mA ?? 0).Split('.')[0];

                if (m_DockingStationTestingState != DockingStationTestingState.READY_TO_TEST)
                {
                    // show IP address only in READY_TO_TEST state
                    m_DisplayIpAddr = false;
                }

                switch (m_DockingStationTestingState)
                {
                    case DockingStationTestingState.READY_TO_TEST:
                        chargingTime = 0;
                        chargingCurrentSum = 0;
                        m_WifiConnectedTimeout = 0;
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

                    // Any value outside the handled states restarts the sequence.
                    default:
                        m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the error bits and shows either the dock prompt or the Wi-Fi IP address, with
        /// charging disabled while deciding. Decision order: above 30% goes to DISCHARGING, below
        /// 10% to NEED_CHARGE, otherwise connectivity is checked. Example: at 20%, with Wi-Fi up,
        /// the cloud health check answering OK and the camera docked, the next state is
        /// NETWORK_TESTING. CloudConnectionValid runs a blocking HTTP GET on every tick that
        /// reaches it.
        /// </summary>
        private void StateReadyToTest()
        {
            m_ErrorCode = ErrorCode.NO_ERROR;
            UpdateNetworkScreens(m_NetScreenInfo, true);
            var msg = CenterTextInScreen("PLEASE DOCK");

            if (m_DisplayIpAddr)
            {
                msg = CenterTextInScreen(m_NetScreenInfo.WifiIpAddress);
            }

            RefreshDisplayScreenInformation(CenterTextInScreen("READY TO TEST"), msg);
            m_LedManager.ForceLedStateMode(LedState.ReadyToTest);

            m_BatFacade.SetDischargeOnly(false);
            m_BatFacade.SetDisableCharge(true);

            if (m_BatLevel > MAX_BATTERY_LEVEL)
            {
                m_DockingStationTestingState = DockingStationTestingState.DISCHARGING;
            }
            else if (m_BatLevel < MIN_BATTERY_LEVEL)
            {
                m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
            }
            else
            {
                // Without Wi-Fi or cloud access the unit goes to Wi-Fi setup, and m_PrevState
                // brings it back here once connected.
                if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
                {
                    m_PrevState = DockingStationTestingState.READY_TO_TEST;
                    m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
                }
                else
                {
                    m_QrCodeHelper.StopQrCodeReader(QrCodeStopReason.UserDemand);

                    // While connected but undocked, the state stays READY_TO_TEST and the checks
                    // repeat every tick.
                    if (m_DockingStation.DockerFound)
                    {
                        m_DockingStationTestingState = DockingStationTestingState.NETWORK_TESTING;
                    }
                }
            }
        }

        /// <summary>
        /// Waits for external power. A null status counts as unplugged.
        /// </summary>
        private void StateNeedCharge()
        {
            m_LedManager.ForceLedStateMode(LedState.NeedCharge);
            var stat = m_BatFacade.GetBatteryStatus();

            if (stat?.isPlugged ?? false)
            {
                m_DockingStationTestingState = DockingStationTestingState.CHARGING;
            }
            else
            {
                RefreshDisplayScreenInformation(CenterTextInScreen("WAITING POWER"), CenterTextInScreen("PLUG UNIT"));
            }
        }

        /// <summary>
        /// Enables charging on every tick while plugged in. It returns to READY_TO_TEST once the
        /// level exceeds 25% (for example 26%) and falls back to NEED_CHARGE if power is removed.
        /// </summary>
        private void StateNeedCharge_Charging(string current)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("CHARGING"), CenterTextInScreen(string.Format("B={0}% C={1}mA", m_BatLevel, current)));
            m_LedManager.ForceLedStateMode(LedState.IsCharging);

            if (m_BatLevel > MAINTAINED_BATT_PERCENTAGE)
            {
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
            else
            {
                var stat = m_BatFacade.GetBatteryStatus();
                if (!(stat?.isPlugged ?? false))
                {
                    m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
                }
                else
                {
                    m_BatFacade.SetDischargeOnly(false);
                    m_BatFacade.SetDisableCharge(false);
                }
            }
        }

        /// <summary>
        /// While above 30%, each tick enables discharge-only mode, disables charging, and runs
        /// maximum draining (CPU burners, continuous recording, flashlight). At 30% or below it
        /// undoes all of that and returns to READY_TO_TEST. For example, 31% keeps draining and 30%
        /// stops.
        /// </summary>
        private void StateDischarging(string current)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("DISCHARGING"), CenterTextInScreen(string.Format("B={0}% C={1}mA", m_BatLevel, current)));
            m_LedManager.ForceLedStateMode(LedState.Discharging);

            if (m_BatLevel > MAX_BATTERY_LEVEL)
            {
                FireDischargeEvent(true);
                m_BatFacade.SetDischargeOnly(true);
                m_BatFacade.SetDisableCharge(true);
                EnableMaximumDraining(true);
            }
            else
            {
                m_BatFacade.SetDischargeOnly(false);
                m_BatFacade.SetDisableCharge(false);
                EnableMaximumDraining(false);
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
        }

        /// <summary>
        /// While Wi-Fi or cloud access is missing, the QR reader starts only after a button press
        /// has set m_QrScanRequested. Each tick then goes through EVALUATE_CHARGE_NEED and back
        /// here, so the battery level is managed while waiting. Once connected, the reader is
        /// stopped and m_PrevState resumes.
        /// </summary>
        private void StateConfiguringWiFi()
        {
            UpdateNetworkScreens(m_NetScreenInfo, true);
            string message = "PRESS A KEY->QR";

            if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
            {
                if (!m_QrCodeHelper.QrCodeReaderStarted)
                {
                    if (m_QrScanRequested)
                    {
                        m_QrCodeHelper.StartQrCodeReader(false);
                        m_QrScanRequested = false;
                    }
                }
                else
                {
                    // The reader is already running, so the prompt changes from asking for a key
                    // press to asking for a scan.
                    message = "SCAN QR";
                }

                RefreshDisplayScreenInformation(CenterTextInScreen("WAITING WIFI"), CenterTextInScreen(message));
                m_LedManager.ForceLedStateMode(LedState.QrCodeScanMode);

                m_ReturnToState = DockingStationTestingState.CONFIGURING_WIFI;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
            }
            else
            {
                m_QrCodeHelper.StopQrCodeReader(QrCodeStopReason.UserDemand);
                m_DockingStationTestingState = m_PrevState;
            }
        }

        /// <summary>
        /// Enables charging and counts ticks. Ticks 1 to 10 are ignored while the current settles,
        /// and ticks 11 to 15 each add a fresh reading. On tick 15 the average of the 5 samples is
        /// compared with 1750 mA. Example: 1800, 1790, 1700, 1760 and 1750 sum to 8800, giving an
        /// average of 1760, which passes.
        /// </summary>
        private void StateChargeTesting(string current, ref int chargingTime, ref double chargingCurrentSum)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE TEST"), CenterTextInScreen(string.Format("B={0}% C={1}mA", m_BatLevel, current)));
            m_LedManager.ForceLedStateMode(LedState.Testing);

            EnableMaximumDraining(false);
            m_BatFacade.SetDischargeOnly(false);
            m_BatFacade.SetDisableCharge(false);

            chargingTime++;

            if (chargingTime > CHARGING_STABILIZATION_DELAY)
            {
                BatteryStatus status = m_BatFacade?.GetBatteryStatus();
                double current_ma = status?.current_mA ?? 0;
                chargingCurrentSum += current_ma;

                // The sum is divided by CHARGING_TEST_SAMPLES, so this must trigger only after
                // exactly that many samples have been added.
                if (chargingTime >= (CHARGING_STABILIZATION_DELAY + CHARGING_TEST_SAMPLES))
                {
                    if ((chargingCurrentSum / CHARGING_TEST_SAMPLES) < CURRENT_PASS_LIMIT)
                    {
                        m_ErrorCode |= ErrorCode.CHARGE_CURRENT_TOO_LOW;
                        m_DockingStationTestingState = DockingStationTestingState.CHARGE_TEST_FAILED;
                    }
                    else
                    {
                        // This state is reached only after the network test succeeded, so passing
                        // here means both tests passed.
                        RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE&NETWORK"), CenterTextInScreen("ALL TESTS PASS"));
                        m_LedState = LedState.TestPassed;
                        m_LedManager.ForceLedStateMode(m_LedState);

                        m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
                        m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
                    }

                    // chargingTime is reset here, but chargingCurrentSum is reset only in the
                    // READY_TO_TEST branch of MainLoop.
                    chargingTime = 0;
                }
            }
        }

        /// <summary>
        /// Shows the error code, switches to the failure LED pattern, and goes through the evaluate
        /// step to send results.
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
        /// Runs to completion inside one tick and can block for about 30 seconds waiting for a
        /// link, plus the ping. Steps: discharge-only mode, switch the dock to offload (Ethernet
        /// on), wait for the link, read the EEPROM on older boards, ping the gateway if no error so
        /// far, switch back to charging, fill placeholders, then pick the next state.
        /// </summary>
        private void StateNetworkTesting()
        {
            bool success = false;
            RefreshDisplayScreenInformation(CenterTextInScreen("NETWORK  TEST"), CenterTextInScreen("IN PROGRESS"));
            m_LedManager.ForceLedStateMode(LedState.Testing);
            m_BatFacade.SetDischargeOnly(true);
            m_BatFacade.SetDisableCharge(true);

            // Turn ethernet on
            m_DockingStation.ManageManualOffloadState();
            m_DisplayScreens.DisplayTimeout = -1;
            m_DisplayScreens.CurrentScreen = BCScreens.Main;

            // Checks the link up to 30 times, one second apart. After that it sets
            // CANNOT_CONNECT_TO_ETH and carries on with the remaining steps.
            var ethConnRetries = 0;
            var ethConnDelayMs = 1000;
            var maxEthConnRetries = 30;
            while (!m_NetScreenInfo.EthConnected)
            {
                if (ethConnRetries < maxEthConnRetries)
                {
                    ethConnRetries++;
                    Thread.Sleep(ethConnDelayMs);

                    UpdateNetworkScreens(m_NetScreenInfo, true);
                }
                else
                {
                    m_ErrorCode |= ErrorCode.CANNOT_CONNECT_TO_ETH;
                    break;
                }
            }

            LinuxHelper.ExecuteLinuxCommand("killall apipa");

            m_Eth0MAC = "";
            m_Dck1SerialNumber = "";
            // On Hexgen2 and older boards, all Altetix have a MAC address that starts with "00-22-CB". Make sure the unit is a legit Altetix board.
            try
            {
                // The EEPROM is read only when the main board's major version is below 3. On newer
                // boards the MAC and serial stay empty, later become "N/A", and no MAC prefix
                // check takes place.
                if (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Main).Major < 3)
                {
                    // ethtool output is parsed as data starting on the third line, with
                    // space-separated hex bytes after the first ':'.
                    m_Eth0MAC = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x1 length 6");

                    // Get DCK1 serial number
                    var lengthOffsetResult = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x29 length 2").Split('\n')[2].Split(':')[1].Trim().ToUpper().Split(' ');
                    var stringLen = Convert.ToInt32(lengthOffsetResult[0], 16);
                    var stringOffset = Convert.ToInt32(lengthOffsetResult[1], 16) * 2;
                    var serialNumberResult = LinuxHelper.ExecuteLinuxCommand(String.Format("ethtool -e eth0 offset {0} length {1}", stringOffset, stringLen));

                    // Exactly three data lines are read, and every hex byte becomes one character.
                    // Output with fewer lines throws into the catch below, which sets
                    // INVALID_MAC_ADDRESS.
                    for (int i = 0; i < 3; ++i)
                    {
                        var serialLine = serialNumberResult.Split('\n')[2 + i].Split(':')[1].Trim().ToUpper().Split(' ');

                        foreach (var serialString in serialLine)
                        {
                            m_Dck1SerialNumber += Char.ConvertFromUtf32(Convert.ToInt32(serialString, 16));
                        }
                    }

                    // The first two characters are dropped and NUL characters removed before the
                    // serial number is kept.
                    m_Dck1SerialNumber = String.Format(m_Dck1SerialNumber.Substring(2).Replace("\0", ""));

                    // A data line ending in "aa bb cc dd ee ff" becomes "AA-BB-CC-DD-EE-FF", the
                    // form compared with the accepted prefixes.
                    m_Eth0MAC = m_Eth0MAC.Split('\n')[2].Split(':')[1].Trim().Replace(' ', '-').ToUpper();

                    // A prefix mismatch throws into the catch below. That catch also handles any
                    // parsing failure, so both show up as the same INVALID_MAC_ADDRESS bit.
                    if (!m_AltetixMacAddresses.Any(x => m_Eth0MAC.StartsWith(x)))
                    {
                        throw new Framework.IonException("INVALID MAC");
                    }
                }
            }
            catch
            {
                m_ErrorCode |= ErrorCode.INVALID_MAC_ADDRESS;
                m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, "INVALID DATA RECEIVED FROM EEPROM");
            }

            // The gateway ping runs only when no earlier bit is set. Otherwise success stays false
            // and the test moves to NETWORK_TEST_FAILED.
            if (m_ErrorCode == ErrorCode.NO_ERROR)
            {
                try
                {
                    // The gateway comes from networkinterface_2. A null value sets
                    // CANNOT_REACH_GATEWAY. An empty string sets no bit but leaves success false,
                    // so the state still moves to NETWORK_TEST_FAILED.
                    var ip = m_ServiceManager.GetPropertyDescription("system.networkinterface_2.gatewayv4")?.Value as string;
                    if (ip != null)
                    {
                        if (!string.IsNullOrEmpty(ip))
                        {
                            success = IonPinger.PingHost(ip);

                            if (!success)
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
                    m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, "Error during Network Testing");
                }
            }

            // Turn ethernet off
            m_DockingStation.ManageManualChargingState();
            m_DisplayScreens.DisplayTimeout = -1;
            m_DisplayScreens.CurrentScreen = BCScreens.Main;

            // Placeholders keep the display and the signed payload from carrying empty serial or
            // MAC text.
            if (string.IsNullOrEmpty(m_Eth0MAC))
            {
                m_Eth0MAC = "N/A";
            }

            if (string.IsNullOrEmpty(m_Dck1SerialNumber))
            {
                m_Dck1SerialNumber = "N/A";
            }

            // success becomes true only through a successful gateway ping.
            if (success)
            {
                m_DockingStationTestingState = DockingStationTestingState.CHARGE_TESTING;
            }
            else
            {
                m_DockingStationTestingState = DockingStationTestingState.NETWORK_TEST_FAILED;
            }
        }

        /// <summary>
        /// Same handling as a failed charge test: show the code, switch to the failure LED pattern,
        /// then send results after the evaluate step.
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
        /// Holds the battery near 25% between stages. At 25% or more, charging is disabled, and
        /// above 25% the unit also drains. Below 24% it charges. At exactly 24%, the previous
        /// charge settings are kept. Examples: 27% drains, 25% holds, 24% is unchanged, 20%
        /// charges. The LED pattern is reapplied each time.
        /// </summary>
        private void StateEvaluateChargeNeed()
        {
            m_LedManager.ForceLedStateMode(m_LedState);

            if (m_BatLevel >= MAINTAINED_BATT_PERCENTAGE)
            {
                var discharge = m_BatLevel > MAINTAINED_BATT_PERCENTAGE;
                EnableMaximumDraining(discharge);
                m_BatFacade.SetDischargeOnly(discharge);
                m_BatFacade.SetDisableCharge(true);
            }
            else if (m_BatLevel < (MAINTAINED_BATT_PERCENTAGE - 1))
            {
                m_BatFacade.SetDischargeOnly(false);
                m_BatFacade.SetDisableCharge(false);
                EnableMaximumDraining(false);
            }
            else
            {
                // Leave current state since not enought charge to make a decision
            }

            // Control always returns to the state that sent the loop here.
            m_DockingStationTestingState = m_ReturnToState;
        }

        /// <summary>
        /// Sends signed results once Wi-Fi and the cloud health check are both available. Without
        /// them it waits, and after more than 10 offline ticks it switches to Wi-Fi setup with this
        /// state saved in m_PrevState. The counter is not reset when the connection returns.
        /// </summary>
        private void StateSendTestResults()
        {
            if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
            {
                m_WifiConnectedTimeout++;

                // Give 10 seconds to reconnect to WiFi before asking system to switch back to WiFi
                if (m_WifiConnectedTimeout > 10)
                {
                    m_PrevState = DockingStationTestingState.SEND_TEST_RESULTS;
                    m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
                }

                return;
            }

            // Shows "ALL TESTS PASS" when no bit is set, otherwise the hex error code.
            string errorMsg = m_ErrorCode == ErrorCode.NO_ERROR ? "ALL TESTS PASS" : DisplayErrorCode();

            RefreshDisplayScreenInformation(CenterTextInScreen("SENDING RESULTS"), CenterTextInScreen(errorMsg));
            m_LedManager.ForceLedStateMode(m_LedState);

            // Error uses the [Flags] enum's ToString, so several bits appear as comma-separated
            // names and a pass appears as "NO_ERROR".
            var testResult = new TestResult
            {
                Status = m_ErrorCode == ErrorCode.NO_ERROR ? TestStatus.PASS.ToString() : TestStatus.FAIL.ToString(),
                Error = m_ErrorCode.ToString()
            };
            var boardSerialNumber = new BoardInfoString();
            // The serial string is read for BoardInfoBoard.DockingStation and cast to string for
            // BodycamSerialNumber.
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.DockingStation, ref boardSerialNumber);
            var testData = new TestData
            {
                BodycamSerialNumber = (string)boardSerialNumber,
                Dck1SerialNumber = m_Dck1SerialNumber,
                TestResult = JsonConvert.SerializeObject(testResult),
                UtcTestTime = DateTime.UtcNow,
                Signature = "",
            };

            // The signature is computed only after every signed field is set. Serialize does not
            // include Signature, so its empty placeholder has no effect on the bytes.
            testData.Signature = ComputeSignature(testData.Serialize());

            m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_DEBUG, "Result to send to cloud " + JsonConvert.SerializeObject(testData));

            var retries = 0;
            var successSent = false;
            var maxRetries = 5;
            // Up to five attempts are made back to back with no delay between them. The same
            // testData, including its timestamp, is reused for each attempt.
            while (retries < maxRetries)
            {
                var jsonMessage = JsonConvert.SerializeObject(testData);
                if (SendMessageToCloud(jsonMessage))
                {
                    successSent = true;
                    break;
                }
                retries++;
            }

            if (!successSent)
            {
                RefreshDisplayScreenInformation(CenterTextInScreen("SENDING  FAILED"), CenterTextInScreen("RETRY IN 10 SEC"));
                m_LedManager.ForceLedStateMode(LedState.TestFailed);
                // Blocks the main loop for 10 seconds. The next tick then goes through
                // EVALUATE_CHARGE_NEED and back here to try again.
                Thread.Sleep(10000);

                m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
            }
            else
            {
                m_DockingStationTestingState = DockingStationTestingState.WAIT_FOR_UNDOCK;
            }
        }

        /// <summary>
        /// On a pass, shows 15 characters of the dock serial starting at index 1. On a fail, the
        /// second line is null, which CenterTextInScreen returns unchanged. While still docked,
        /// each tick goes through EVALUATE_CHARGE_NEED and runs the memory sanity check. Undocking
        /// returns to READY_TO_TEST.
        /// </summary>
        private void StateWaitForUndock()
        {
            string serialNumberMessage;
            string testCompletionMessage;
            if (m_ErrorCode == ErrorCode.NO_ERROR)
            {
                testCompletionMessage = "TST DONE UNDOCK";
                serialNumberMessage = m_Dck1SerialNumber.Substring(1, 15);
            }
            else
            {
                serialNumberMessage = null;
                testCompletionMessage = "TESTS COMPLETED";
            }
            RefreshDisplayScreenInformation(CenterTextInScreen(testCompletionMessage), CenterTextInScreen(serialNumberMessage));

            m_LedManager.ForceLedStateMode(m_LedState);

            if (!m_DockingStation.DockerFound)
            {
                m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            }
            else
            {
                m_ReturnToState = DockingStationTestingState.WAIT_FOR_UNDOCK;
                m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;

                ProcessMemorySanityCheck(m_DockingStation.State);
            }
        }

        /// <summary>
        /// Posts the JSON and blocks on .Result. Only HTTP 200 counts as success. Other status
        /// codes have their response body logged, and exceptions are logged; both return false.
        /// </summary>
        private bool SendMessageToCloud(string jsonMessage)
        {
            try
            {
                var httpClientHandler = new HttpClientHandler();
                
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    StringContent content = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                    // The URL's query string carries the code parameter used by the report
                    // endpoint.
                    HttpResponseMessage response = client.PostAsync("https://test-report.example/api/CreateTestReport?code=<FUNCTION_KEY>", content).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, 
                            $"Could not save test results in cloud. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, 
                    $"Could not save test results in cloud : {e}");
            }

            return false;
        }

        /// <summary>
        /// Blocking GET on the health endpoint. Only HTTP 200 returns true; any other status or
        /// exception is logged and returns false.
        /// </summary>
        private bool CloudConnectionValid()
        {
            try
            {
                var httpClientHandler = new HttpClientHandler();
                
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    HttpResponseMessage response = client.GetAsync("https://test-report.example/api/Health?code=<FUNCTION_KEY>").Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, 
                            $"Could not connect to Cloud Services. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_SERVICEHOST, TraceLevel.LVL_ERROR, 
                    $"Could not connect to Cloud Services : {e}");
            }

            return false;
        }

        /// <summary>
        /// Enum.Format with "x" gives eight hex digits for this int-based enum, and the last two
        /// are kept. For example, 9 becomes "00000009" and then "ERROR CODE=0x09".
        /// </summary>
        private string DisplayErrorCode()
        {
            string codeString = Enum.Format(typeof(ErrorCode), m_ErrorCode, "x");
            return "ERROR CODE=0x" + codeString.Substring(codeString.Length - 2);
        }

        /// <summary>
        /// Left-pads text to center it on a 15-character line, adding half of the spare width
        /// rounded down, and only when more than one character is spare. "CHARGING" (8) has 7 spare
        /// and gets 3 spaces; "READY TO TEST" (13) gets 1; a 14-character text gets none. Null,
        /// empty and longer text come back unchanged.
        /// </summary>
        private static string CenterTextInScreen(string str)
        {
            string centeredStr = str;

            if (!string.IsNullOrEmpty(centeredStr))
            {
                var maxCar = 15;

                var spaceToAdd = maxCar - str.Length;
                if (spaceToAdd > 1)
                {
                    var spaceCenteredToAdd = spaceToAdd / 2;
                    for (int i = 0; i < spaceCenteredToAdd; ++i)
                    {
                        centeredStr = ' ' + centeredStr;
                    }
                }
            }

            return centeredStr;
        }

        /// <summary>
        /// Hashes the data with SHA-256 and signs the hash with PKCS#1 v1.5 RSA padding, returning
        /// the signature as Base64.
        /// </summary>
        private static string ComputeSignature(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                using (RSA rsa = RSA.Create())
                {
                    byte[] hash = sha.ComputeHash(data);

                    // The key is reloaded on every call from the constant XML text.
                    rsa.FromXmlString(m_PrivateKey);
                    
                    return Convert.ToBase64String(rsa.SignHash(hash, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                }
            }
        }

        /// <summary>
        /// Looks up the flashlight property once and caches it; if it cannot be found, nothing
        /// happens. Switching on is written only when the light is currently off, while switching
        /// off is always written.
        /// </summary>
        private void ActivateFlashLight(bool activate)
        {
            if (m_Flashlight == null)
            {
                m_Flashlight = m_ServiceManager.GetPropertyDescription("illuminator_1:0.activated");
            }

            if (m_Flashlight != null)
            {
                // Check first, to avoid errors inside illuminatorservice
                if (activate)
                {
                    bool isActivated = Convert.ToBoolean(m_Flashlight.Value);

                    if(!isActivated)
                    {
                        m_Logger.Log(TraceModule.MODULE_BODYCAM, TraceLevel.LVL_TRACE,
                                     String.Format("Run scenario flashlight on m_Flashlight.Name= {0}, m_Flashlight.AlternateName = {1}, m_SystemService = {2}", m_Flashlight.Name, m_Flashlight.AlternateName, m_SystemService));

                        var currentFlashlightState = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                        m_SystemService?.SetProperties(new List<PropertyDescription> { currentFlashlightState });
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.MODULE_BODYCAM, TraceLevel.LVL_TRACE,
                                 "Run scenario flashlight off");

                    var currentFlashlightState = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                    m_SystemService?.SetProperties(new List<PropertyDescription> { currentFlashlightState });
                }
            }
        }

        /// <summary>
        /// Turns off the pre- and post-duration settings for event recording through the recorder
        /// service. It is called once before the main loop starts so that drain recordings use only
        /// continuous mode.
        /// </summary>
        private void DisablePrePostRecording()
        {
            if (m_MediaRecorder == null)
            {
                m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            }

            var predur = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpredurationenabled");
            var postdur = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpostdurationenabled");
            List<PropertyDescription> props = new List<PropertyDescription>();
            props.Add(new PropertyDescription(new PropertyName(predur.Name, predur.AlternateName), false));
            props.Add(new PropertyDescription(new PropertyName(postdur.Name, postdur.AlternateName), false));
            ((IService)m_MediaRecorder).SetProperties(props);
        }

        /// <summary>
        /// When enabling, it starts CPU burners, queues a continuous-recording start and turns the
        /// flashlight on. When disabling, it starts no burners, so running ones finish within their
        /// 250 ms, and it queues a stop and turns the light off.
        /// </summary>
        private void EnableMaximumDraining(bool enable)
        {
            if (enable)
            {
                LoadCpu();
            }
            ContinuousRecordingTriggered(enable);
            ActivateFlashLight(enable);
        }

        /// <summary>
        /// Starts one burner thread per processor, each spinning for a quarter of the loop period
        /// (250 ms). A slot whose thread is still alive is skipped. Called on every draining tick,
        /// this keeps each core busy for roughly a quarter of every tick.
        /// </summary>
        private void LoadCpu()
        {
            int durationMs = m_MainLoopPeriod / 4;
            for (int i = 0; i < Environment.ProcessorCount; ++i)
            {
                if(m_CpuBurnThreads[i] != null && m_CpuBurnThreads[i].IsAlive)
                {
                    continue;
                }

                m_CpuBurnThreads[i] = new Thread(() =>
                {
                    DateTime end = DateTime.UtcNow.AddMilliseconds(durationMs);

                    double x = 0;
                    while (DateTime.UtcNow < end)
                    {
                        // The arithmetic only keeps the core busy, and resetting x keeps the value
                        // bounded.
                        x += Math.Sqrt(12345.6789) * 1.0000001;
                        if (x > 1e16) x = 0;
                    }
                })
                {
                    IsBackground = true,
                    Priority = ThreadPriority.AboveNormal,
                    Name = String.Format("CPU-Burner-{0}", i)
                };

                m_CpuBurnThreads[i].Start();
            }
        }
    }
}
