/*
 * Runs a test bench on the device: a main loop ticking about once a second drives a state machine.
 * The machine first holds the battery between 10% and 30% and gets Wi-Fi plus an HTTP health check
 * working, using a QR code scan when needed. Once docked, it checks Ethernet, the EEPROM-derived
 * MAC and serial number, and a gateway ping, then measures the average charge current. The verdict
 * is kept as ErrorCode bits, signed with RSA over a binary serialization, posted as JSON with
 * retries, and shown on the display and LEDs until undock. Event-manager events are queued and
 * handled on a separate thread, recording instructions run on a third, and the main loop thread
 * starts only when the system-booted event fires after Initialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Core.Haptics;
using Ion.Services.Core.PerceptServices.BodyCam;
using Ion.Services.Core.PerceptServices.Common;
using static Ion.Services.Core.PerceptServices.Common.PerceptHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Newtonsoft.Json;
using Service = Ion.Framework.Service;

namespace Ion.Services.Core.PerceptServices.DockingStationTesting;

[DisplayName("Docking Station Testing Service")]
[Description("Docking Station Testing Service")]
[ServiceIdentifier("DockingStationTestingService")]
[ServiceCategory("614277C7-F126-4CB9-98DF-12A9A3C433D9")]
[ServiceVersion("1.0")]
[HealthCheck("DockingStationTestingService", "Docking Station Testing Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
public class DockingStationTestingService : BaseService, IEventSubscribers
{
    /// <summary>
    /// Bit flags OR-ed together by the network and charge steps; NO_ERROR (0) is the only value
    /// that counts as a pass. For example, an Ethernet timeout plus unreadable EEPROM data gives
    /// 0x06, which DisplayErrorCode shows as "ERROR CODE=0x06" and whose ToString, sent in
    /// TestResult.Error, lists both flag names separated by a comma.
    /// </summary>
    [Flags]
    private enum ErrorCode
    {
        NO_ERROR                 = 0x00,
        CHARGE_CURRENT_TOO_LOW   = 0x01,
        CANNOT_CONNECT_TO_ETH    = 0x02,
        INVALID_MAC_ADDRESS      = 0x04,
        CANNOT_REACH_GATEWAY     = 0x08,
    }

    /// <summary>
    /// Only the names matter: ToString turns these into the "PASS" or "FAIL" text placed in
    /// TestResult.Status.
    /// </summary>
    private enum TestStatus
    {
        FAIL = 0,
        PASS = 1
    }

    /// <summary>
    /// Each value has one case in MainLoop. The usual path is READY_TO_TEST, NETWORK_TESTING,
    /// CHARGE_TESTING or a failed state, SEND_TEST_RESULTS, WAIT_FOR_UNDOCK, and back to
    /// READY_TO_TEST. EVALUATE_CHARGE_NEED sits between many of these steps and forwards to
    /// m_ReturnToState.
    /// </summary>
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
    };

    /// <summary>
    /// Serialized to JSON and stored as a string in TestData.TestResult, so the verdict is covered
    /// by the signature.
    /// </summary>
    private class TestResult
    {
        public string Status;
        public string Error;
    };

    /// <summary>
    /// The record posted to the results endpoint; Signature is computed over Serialize(), which
    /// leaves Signature itself out.
    /// </summary>
    private class TestData
    {
        public string BodycamSerialNumber;
        public string Dck1SerialNumber;
        public string TestResult;
        public DateTime UtcTestTime;
        public string Signature;

        /// <summary>
        /// Writes the four fields in a fixed order, each as a length-prefixed string from
        /// BinaryWriter, so any receiver checking the signature must rebuild exactly these bytes.
        /// UtcTestTime goes through DateTime.ToString(), which uses the current culture's default
        /// format. A null field makes BinaryWriter.Write throw.
        /// </summary>
        public byte[] Serialize()
        {
            using var ms = new System.IO.MemoryStream();
            using (var writer = new System.IO.BinaryWriter(ms))
            {
                writer.Write(BodycamSerialNumber);
                writer.Write(UtcTestTime.ToString());
                writer.Write(Dck1SerialNumber);
                writer.Write(TestResult);
            }

            // The using block closes the writer before this line so its buffered bytes reach the
            // stream; MemoryStream.ToArray still works after the stream is closed.
            return ms.ToArray();
        }
    }

    /// <summary>
    /// These counts are main-loop ticks; at m_MainLoopPeriod = 1000 ms the charge test ignores
    /// ticks 1–10 and samples ticks 11–15.
    /// </summary>
    private const int CHARGING_STABILIZATION_DELAY  = 10;   // Wait 10s before sampling the current
    private const int CHARGING_TEST_SAMPLES         = 5;    // Take 5 samples
    private const int CURRENT_PASS_LIMIT            = 1750; // 1750mA
    /// <summary>
    /// CHARGING stops once the level passes this value, so a unit found at 8% charges to 26% and
    /// then returns to READY_TO_TEST. EVALUATE_CHARGE_NEED also holds the battery around this
    /// level.
    /// </summary>
    private const int MAINTAINED_BATT_PERCENTAGE    = 25;   // Maintain 25%
    /// <summary>
    /// READY_TO_TEST only proceeds when the level is inside MIN_BATTERY_LEVEL..MAX_BATTERY_LEVEL
    /// inclusive; above it the unit goes to DISCHARGING, below it to NEED_CHARGE.
    /// </summary>
    private const int MAX_BATTERY_LEVEL             = 30;   // 30%
    private const int MIN_BATTERY_LEVEL             = 10;   // 10%

    private DockingStationTestingState m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
    /// <summary>
    /// Where CONFIGURING_WIFI returns once Wi-Fi and the health check succeed: READY_TO_TEST or
    /// SEND_TEST_RESULTS.
    /// </summary>
    private DockingStationTestingState m_PrevState                  = DockingStationTestingState.READY_TO_TEST;
    /// <summary>
    /// Where EVALUATE_CHARGE_NEED jumps next. The event thread also reads it, so a key press still
    /// counts as a QR request while CONFIGURING_WIFI is spending alternate ticks in
    /// EVALUATE_CHARGE_NEED.
    /// </summary>
    private DockingStationTestingState m_ReturnToState              = DockingStationTestingState.READY_TO_TEST;
    private readonly IServiceManager   m_ServiceManager;
    private readonly QrCodeHelper.QrCodeHelper m_QrCodeHelper;
    /// <summary>
    /// Set by the event thread on any input pin change during Wi-Fi setup; cleared by
    /// StateConfiguringWiFi once it starts the QR reader.
    /// </summary>
    private bool                       m_QrScanRequested            = false;

    private IPerceptDisplayScreens  m_DisplayScreens                = null;
    private ILedManager             m_LedManager                    = null;
    private IBatteryFacade          m_BatFacade                     = null;
    private HapticFacade            m_HapticFacade                  = null;
    /// <summary>
    /// Refreshed every tick from the battery facade; it becomes 0 when no status is returned, which
    /// sends READY_TO_TEST to NEED_CHARGE.
    /// </summary>
    private uint                    m_BatLevel                      = 0;
    /// <summary>
    /// Counts SEND_TEST_RESULTS ticks without Wi-Fi or a valid health check. Only the READY_TO_TEST
    /// case of MainLoop resets it.
    /// </summary>
    private int                     m_WifiConnectedTimeout          = 0;
    private ErrorCode               m_ErrorCode                     = ErrorCode.NO_ERROR;
    private Service.PropertyDescription m_Flashlight                = null;
    private IMediaRecorder          m_MediaRecorder                 = null;
    private SystemService           m_SystemService                 = null;
    private PerceptRecordingState   m_LatestRecState                = PerceptRecordingState.None;

    private readonly BodyCamDockingStation              m_DockingStation;
    /// <summary>
    /// Passed by ref to the helper broadcast so the helper can compare each new docker state
    /// against the previous one and update it.
    /// </summary>
    private DockerState                                 m_DockerOldState                    = DockerState.INVALID_STATE;
    /// <summary>
    /// Polled by ProcessNotificationQueued; Shutdown sets it before stopping that thread.
    /// </summary>
    private bool                                        m_StopProcessNotificationQueued     = false;
    private bool                                        m_StopProcessRecordingInstructions  = false;
    /// <summary>
    /// The dequeue timeout bounds how long the event thread takes to notice
    /// m_StopProcessNotificationQueued.
    /// </summary>
    private readonly int                                m_ProcessQueueTimeout               = 250;
    private readonly int                                m_MainLoopPeriod                    = 1000;
    private int                                         m_CacheCleanShellThreadId           = -1;
    private int                                         m_RecordingInstructionsThreadId     = -1;
    private int                                         m_MainLoopThreadId                  = -1;
    private int                                         m_EventsThreadId                    = -1;
    /// <summary>
    /// MainLoop uses WaitOne on this as its one-second tick timer; Shutdown sets it to end the
    /// loop.
    /// </summary>
    private readonly ManualResetEvent                   m_MainLoopResetEvent                = new(false);
    private readonly ManualResetEvent                   m_CacheCleanShellReset              = new(false);
    /// <summary>
    /// Auto-reset, so each Set wakes ProcessRecordingInstructions once to drain
    /// m_RecordingInstructions.
    /// </summary>
    private readonly AutoResetEvent                     m_RecordingInstructionsResetEvent   = new(false);
    private readonly SampleBlockingQueue<EventManagerArgs>      m_EventQueue                = new();
    /// <summary>
    /// FIFO of recording requests: ContinuousRecordingTriggered appends from the main loop thread
    /// and ProcessRecordingInstructions removes from index 0.
    /// </summary>
    private readonly List<RecordingInstruction>         m_RecordingInstructions             = new();

    /// <summary>
    /// Accepted eth0 MAC prefixes, compared with StartsWith against the MAC in the dash-separated
    /// uppercase form built in StateNetworkTesting, so entries must use that form.
    /// </summary>
    private readonly List<string>                       m_AltetixMacAddresses               = new(){ "00-22-CB"};
    /// <summary>
    /// Filled from EEPROM during NETWORK_TESTING; set to "N/A" when nothing was read, and used in
    /// the signed record and the undock screen.
    /// </summary>
    private string                                      m_Dck1SerialNumber                  = "";
    private string                                      m_Eth0MAC                           = "";

    /// <summary>
    /// Toggled by the inputpin_6:0 key in READY_TO_TEST to show the Wi-Fi IP instead of "PLEASE
    /// DOCK"; MainLoop clears it in every other state.
    /// </summary>
    private bool                                        m_DisplayIpAddr = false;
    /// <summary>
    /// XML key text loaded by ComputeSignature through RSA.FromXmlString for every result
    /// signature.
    /// </summary>
    private static readonly string                      m_PrivateKey                        = "<RSA_PRIVATE_KEY_XML>";
    /// <summary>
    /// Holds the last verdict LED mode (TestPassed or TestFailed); EVALUATE_CHARGE_NEED,
    /// SEND_TEST_RESULTS and WAIT_FOR_UNDOCK reapply it so the LEDs keep showing the verdict.
    /// </summary>
    private LedState                                    m_LedState                          = LedState.OFF;
    /// <summary>
    /// One slot per logical processor; LoadCpu fills or reuses a slot only when its previous burner
    /// thread has finished.
    /// </summary>
    private Thread[]                                    m_CpuBurnThreads                    = new Thread[Environment.ProcessorCount];

    /// <summary>
    /// Shared connection flags and the Wi-Fi IP, refreshed by UpdateNetworkScreens from both the
    /// event thread and the main loop; the states read WifiConnected and EthConnected from it.
    /// </summary>
    private PerceptHelper.UpdateNetworkScreensInfo  m_NetScreenInfo;

    /// <summary>
    /// Builds the QR helper with a single parser and hands FireDockingStationStateBroadcast to the
    /// docking station as its state-change callback; the station stays uninitialized until
    /// OnPostCpuStart.
    /// </summary>
    public DockingStationTestingService() : base("dockingstationtester", true)
    {
        m_ServiceManager = ServiceManager.GetInstance();
        m_QrCodeHelper = QrCodeHelper.QrCodeHelper.CreateInstance(new List<QrCodeHelper.Interfaces.IQrCodeParser>()
        {
            new AltetixQrCodeParser(m_Logger, m_ServiceManager)
        });
        m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast, true);
    }

    /// <summary>
    /// Creates the service database from the embedded script and loads the configuration; any
    /// exception marks health critical with a database error and returns false.
    /// </summary>
    public override bool InitializeDatabase()
    {
        try
        {
            string[] scripts = { "DockingStationTestingServiceConfiguration.xml" };
            string[] dataFiles = { "DockingStationTestingServiceConfiguration" };
            CreateDatabase(scripts, dataFiles, Resource.ResourceManager);
            m_Configuration = Configuration.Retrieve("DockingStationTestingService", GetType().Name, typeof(Ion.Services.Core.Data.DockingStationTestingServiceConfiguration), false);
        }
        catch
        {
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Brings up display, LEDs, haptics and worker threads, but not the main loop, which waits for
    /// BoardInfoWrapper.OnSystemBooted. Any exception, or a failed base.Initialize, marks health
    /// critical and returns false.
    /// </summary>
    public override bool Initialize()
    {
        try
        {
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return false;
            }
            m_HapticFacade = HapticFacade.CreateInstance(ProductManager.GetInstance(), ConfigurationSettings.GetInstance(), m_Logger);
            m_DisplayScreens = PerceptDisplayScreens.GetInstance();
            m_DisplayScreens.SetDisplayScreenOrientation(Orientation.ORIENTATION_0);
            m_DisplayScreens.DisplayTimeout = -1;
            m_DisplayScreens.CurrentScreen = PerceptScreens.Dck;

            m_SystemService = m_ServiceManager.GetService("SystemService") as SystemService;
            m_LedManager = LedManager.GetInstance();
            m_LedManager.SetIntensity(LedId.LED_ID_STATUS_1, 100);
            m_LedManager.SetIntensity(LedId.LED_ID_STATUS_2, 100);
            // Turns off the platform charging sound, which the charge and discharge switching in
            // the state machine would otherwise trigger repeatedly.
            m_SystemService.AndroidChargingSoundEnable(false);

            m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
            IThreadManager threadManager = ThreadManager.GetInstance();

            // Three pool threads start here: event processing, recording instructions and cache
            // cleaning. Their ids are kept so Shutdown can stop each one.
            m_EventsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceProcessEvents", ProcessNotificationQueued, true);
            m_RecordingInstructionsThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "BodyCamServiceProcessRecordingInstructions", ProcessRecordingInstructions, true);
            m_CacheCleanShellThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CacheCleanShellThread", CacheCleanShellThread, true);

            BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;

            // All flags start false or Undefined; the first UpdateNetworkScreens call sets the
            // real values before any state reads them.
            m_NetScreenInfo = new PerceptHelper.UpdateNetworkScreensInfo(m_ServiceManager, m_SystemService, m_DisplayScreens, m_QrCodeHelper)
            {
                    EthConnected        = false,
                    WifiConnected       = false,
                    VpnConnected        = false,
                    VpnEnable           = false,
                    LteState            = PerceptHelper.LteState.Undefined
            };
        }
        catch (Exception e)
        {
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            m_Logger.Log(TraceModule.IONCLIENT, "DockingStationTestingService initialization error:", e);
            return false;
        }
        HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
        return true;
    }

    /// <summary>
    /// Each worker is first told to exit (by a flag or event) and then stopped with a 1000 ms wait,
    /// so its loop can leave on its own. Helpers are disposed only after their threads are stopped.
    /// </summary>
    public override void Shutdown()
    {
    	IThreadManager threadManager = ThreadManager.GetInstance();
        if (m_CacheCleanShellThreadId != -1)
        {
            m_CacheCleanShellReset.Set();
            threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
        }

        if (m_EventsThreadId != -1)
        {
            m_StopProcessNotificationQueued = true;
            threadManager.StopThread(m_EventsThreadId, 1000);
            m_EventsThreadId = -1;
        }
        
        if (m_MainLoopThreadId != -1)
        {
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
        m_HapticFacade.Dispose();
        m_HapticFacade = null;

        // Unsubscribing keeps a late boot event from starting the main loop after shutdown.
        BoardInfoWrapper.OnSystemBooted -= BoardInfoWrapper_OnSystemBooted;
        base.Shutdown();
    }

    public override bool Validate() => true;

    /// <summary>
    /// Delegates to the shared helper; m_CacheCleanShellReset is the event Shutdown sets to end it.
    /// </summary>
    private void CacheCleanShellThread()
    {
        PerceptHelper.CacheCleanShellThread(m_CacheCleanShellReset);
    }

    /// <summary>
    /// Starts the state machine thread only once the system reports it has booted, because MainLoop
    /// needs the battery facade and recorder properties.
    /// </summary>
    private void BoardInfoWrapper_OnSystemBooted()
    {
        IThreadManager threadManager = ThreadManager.GetInstance();
        m_MainLoopThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "DockingStationTestingServiceMainLoop", MainLoop, true);
    }

    /// <summary>
    /// Reads the recorder's ready property; a missing property counts as not ready.
    /// </summary>
    private bool RecorderReady()
    {
        bool returnValue = false;
        var recorderIsReady = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");
        if (recorderIsReady != null)
        {
            returnValue = Convert.ToBoolean(recorderIsReady.Value);
        }

        return returnValue;
    }

    private bool RecorderStarted()
    {
        bool returnValue = false;
        var  recorderIsStarted = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.recordingstarted");
        if (recorderIsStarted != null)
        {
            returnValue = Convert.ToBoolean(recorderIsStarted.Value);
        }

        return returnValue;
    }

    /// <summary>
    /// Queues a CRecording instruction and wakes the recording thread only when the recorder is
    /// ready. A start is also skipped if a recording has already started; a stop is queued whenever
    /// the recorder is ready.
    /// </summary>
    public void ContinuousRecordingTriggered(bool start)
    {
        if (RecorderReady() &&
            (!start || !RecorderStarted()))
        {
            m_RecordingInstructions.Add(new RecordingInstruction()
            {
                BCRecState = PerceptRecordingState.CRecording,
                StartRecording = start
            });
            m_RecordingInstructionsResetEvent.Set();
        }
    }

    /// <summary>
    /// Forwards docker state changes to the shared helper with only the display screens and
    /// RaiseEvent; the other three helper arguments are null.
    /// </summary>
    public void FireDockingStationStateBroadcast(DockerState state)
    {
        PerceptHelper.FireDockingStationStateBroadcast(
            state,
            ref m_DockerOldState,
            m_DisplayScreens,
            null,
            null,
            null,
            RaiseEvent);
    }

    public void RefreshDisplayScreenInformation(string header, string msg)
    {
        m_DisplayScreens.RefreshDockingTestStatusDetail(header, msg);
    }

    /// <summary>
    /// Publishes System/TransportDischargeMode with the given flag; StateDischarging calls it with
    /// true on every tick while draining.
    /// </summary>
    private void FireDischargeEvent(bool on)
    {
        EventManagerArgs eventArgs = new("DockingStationTestingService")
        {
            Args =
            {
                { "enable", on }
            }
        };

        EventManager.GetInstance().Fire(eventArgs.Source, "System/TransportDischargeMode", eventArgs);
    }

    /// <summary>
    /// The "*" entry sends every topic to ProcessEvents for queued handling. Board start and
    /// docking detection are also handled directly on the publisher's thread.
    /// </summary>
    public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
    {
        return new List<EventSubscriberAttribute>()
        {
            new ("*", ProcessEvents),
            new ("System/BoardStarted", null, OnPostCpuStart),
            new ("System/DockingDetection", OnDockingStationStateChange)
        }.GetEnumerator();
    }

    /// <summary>
    /// Runs on System/BoardStarted: initializes the docking station with the RTSP server service
    /// and enables on-demand recording, which ContinuousRecordingTriggered relies on.
    /// </summary>
    public void OnPostCpuStart(object sender, string topicName, EventArgs e)
    {
        m_DockingStation.Initialize(m_ServiceManager.GetService("RtspServerService") as IRtspServer);
        PerceptHelper.EnableOnDemandRecording(m_ServiceManager);
    }

    /// <summary>
    /// Copies stationState into DockerFound, which READY_TO_TEST reads to start a test and
    /// WAIT_FOR_UNDOCK reads to detect undocking.
    /// </summary>
    [EventSubscriber("System/DockingDetection")]
    public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
    {
        var args = (e as EventManagerArgs).Args;
        var stationState = Convert.ToBoolean(args["stationState"]);
        if (m_DockingStation != null)
        {
            m_DockingStation.DockerFound = stationState;
        }
    }


    /// <summary>
    /// Runs on the publisher's thread, so it only enqueues; all handling happens in
    /// ProcessNotificationQueued.
    /// </summary>
    private void ProcessEvents(object sender, string topicName, EventArgs e)
    {
        m_EventQueue.Enqueue((EventManagerArgs)e);
    }

    /// <summary>
    /// Event-thread loop; a null dequeue means the 250 ms timeout passed, and any exception is
    /// logged so the loop keeps running.
    /// </summary>
    private void ProcessNotificationQueued()
    {
        while (!m_StopProcessNotificationQueued)
        {
            try
            {
                var sampleEvtArgs = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);
                if (sampleEvtArgs == null)
                {
                    continue;
                }

                if (sampleEvtArgs.TopicName == "InputPin/StateChange")
                {
                    // During Wi-Fi setup, any input pin change requests a QR scan;
                    // StateConfiguringWiFi starts the reader on its next tick.
                    if (m_DockingStationTestingState == DockingStationTestingState.CONFIGURING_WIFI ||
                        m_ReturnToState == DockingStationTestingState.CONFIGURING_WIFI)
                    {
                        m_QrScanRequested = true;
                    }
                    else
                    {
                        // Outside Wi-Fi setup, only inputpin_6:0 going "on" while READY_TO_TEST
                        // toggles the IP display; a second press toggles it back.
                        if ((m_DockingStationTestingState == DockingStationTestingState.READY_TO_TEST) &&
                            (string.Compare(sampleEvtArgs.Source, "inputpin_6:0") == 0) &&
                            (string.Compare("on", Convert.ToString(sampleEvtArgs.Args["state"])) == 0))
                        {
                            m_DisplayIpAddr = !m_DisplayIpAddr;
                        }
                    }
                }

                else if (sampleEvtArgs.TopicName == "BodyCam/QrCodeConfigScanned")
                {
                    // Only a valid network-config QR code is applied; invalid codes or other QR
                    // types just play the error haptic pattern.
                    bool isConfigValid = Convert.ToBoolean(sampleEvtArgs["isValid"]);
                    AltetixQrCodeConfiguration config = (AltetixQrCodeConfiguration)sampleEvtArgs["config"];
                    if (isConfigValid && config.QrCodeType == QrCodeHelper.Interfaces.QrCodeType.AltetixNetworkConfig)
                    {
                        m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeSuccess);
                        ApplyNetworkQrCode(config);
                    }
                    else
                    {
                        m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                    }
                }
                else if ((sampleEvtArgs.TopicName == "System/NetworkConnectionStatusChanged") ||
                        (sampleEvtArgs.TopicName == "System/NetworkActiveInterfaceChanged")    ||
                        (sampleEvtArgs.TopicName == "System/IpChange"))
                {
                    // Network status changes refresh the shared connection flags right away
                    // instead of waiting for the next main-loop tick.
                    PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.QRRECORDER, TraceLevel.ERROR, "ProcessNotificationQueued exception {0}", e);
            }
        }
    }

    /// <summary>
    /// The AutoResetEvent wakes this thread once per Set, and every queued instruction is taken
    /// on each wake, oldest first.
    /// </summary>
    private void ProcessRecordingInstructions()
    {
        while (!m_StopProcessRecordingInstructions)
        {
            try
            {
                // The 250 ms timeout lets the loop recheck m_StopProcessRecordingInstructions even
                // when no instruction arrives.
                if (m_RecordingInstructionsResetEvent.WaitOne(250))
                {
                    while (m_RecordingInstructions.Count > 0)
                    {
                        // The recorder service is looked up lazily; while the lookup returns null,
                        // instructions are still consumed and the ?. calls do nothing.
                        if (m_MediaRecorder == null)
                        {
                            m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
                        }

                        var recordingInstruction = m_RecordingInstructions[0];
                        m_RecordingInstructions.RemoveAt(0);

                        m_Logger.Log(TraceModule.QRRECORDER, TraceLevel.DEBUG, $"ProcessRecordingInstruction: {recordingInstruction.BCRecState} : {recordingInstruction.StartRecording} - latest: {m_LatestRecState}");

                        // A state change is recorded and acted on: start starts on-demand
                        // recording, and stop ends it with true for CRecording or false otherwise.
                        // With the same state as the last instruction, only a stop reaches the
                        // recorder. Every instruction queued by ContinuousRecordingTriggered
                        // carries CRecording, so only the first one starting from None takes this
                        // branch.
                        if (m_LatestRecState != recordingInstruction.BCRecState)
                        {
                            m_LatestRecState = recordingInstruction.BCRecState;
                            if (recordingInstruction.StartRecording)
                            {
                                m_MediaRecorder?.StartOnDemandRecording("videoinput_1:0", "127.0.0.1");
                            }
                            else if (m_LatestRecState == PerceptRecordingState.CRecording)
                            {
                                m_MediaRecorder?.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                            }
                            else
                            {
                                m_MediaRecorder?.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                            }
                        }
                        else
                        {
                            // Should only reach her if m_LatestRecState == BCRecState
                            if (m_LatestRecState == PerceptRecordingState.CRecording &&
                                !recordingInstruction.StartRecording)
                            {
                                m_MediaRecorder?.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", true);
                            }
                            else if (m_LatestRecState == PerceptRecordingState.ERecording &&
                                     !recordingInstruction.StartRecording)
                            {
                                m_MediaRecorder?.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", false);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.QRRECORDER, TraceLevel.ERROR, e.ToString());
            }
        }
    }

    /// <summary>
    /// Applies the scanned settings in gated steps: Wi-Fi properties, then an APN, then saving. A
    /// failed step skips the later ones, and applied steps are not undone.
    /// </summary>
    private void ApplyNetworkQrCode(AltetixQrCodeConfiguration config)
    {
        bool success = true;

        var properties = new List<Service.PropertyDescription>();

        if (success)
        {
            // The Wi-Fi block runs only when SSID or passkey is present; it always adds
            // enabled=true and WPA2 Personal AES authentication beside them.
            if (config.WifiSsid != null || config.WifiPasskey != null)
            {
                try
                {
                    if (config.WifiSsid != null)
                    {
                        var wifiSsid = new Service.PropertyDescription("SSID", "system.networkinterface_1.ssid", AttributeStatus.ok)
                        {
                            Value = config.WifiSsid
                        };
                        properties.Add(wifiSsid);
                    }
                    if (config.WifiPasskey != null)
                    {
                        var wifiPasskey = new Service.PropertyDescription("PassKey", "system.networkinterface_1.passkey", AttributeStatus.ok)
                        {
                            Value = config.WifiPasskey
                        };
                        properties.Add(wifiPasskey);
                    }

                    //Enable WiFi in case it was disabled
                    var wifiSetting = new Service.PropertyDescription("Enabled", "system.networkinterface_1.enabled", AttributeStatus.ok)
                    {
                        Value = true
                    };
                    properties.Add(wifiSetting);
                    m_Logger.Log(TraceModule.QRRECORDER, TraceLevel.INFO, "BodyCamService: Enabling WiFi upon successful network QR code scan.");

                    var authSetting = new Service.PropertyDescription("Authentication", "system.networkinterface_1.authentication", AttributeStatus.ok)
                    {
                        Value = IonNetInterface.GetAuthenticationModeString(IonNetInterface.AuthenticationMode.WPA2Personal_AES)
                    };
                    properties.Add(authSetting);
                    m_Logger.Log(TraceModule.QRRECORDER, TraceLevel.INFO, "BodyCamService: Forcing WiFi Auth Mode to WPA2Personal_AES upon successful network QR code scan.");
                    m_SystemService.SetProperties(properties);
                    // Checks the Status of each property object after SetProperties; any status
                    // other than ok or none fails the step.
                    success &= properties.All(prop => prop.Status == AttributeStatus.ok || prop.Status == AttributeStatus.none);
                }
                catch
                {
                    //Handle failure
                    success = false;
                }
            }
        }

        if (success)
        {
            if (config.AddApn != null)
            {
                try
                {
                    string module = config.AddApnModule;
                    AddApnInfo info = new AddApnInfo();
                    // AddApn array layout as used here: [0] name, [1] APN, [4] username, [5]
                    // password; [2] and [3] are not read. For example, a 5-element array sets a
                    // username but no password, and fewer than 2 elements throws and fails the
                    // step.
                    info.Name = config.AddApn[0];
                    info.Apn = config.AddApn[1];
                    if (config.AddApn.Length > 4)
                    {
                        info.Username = config.AddApn[4];
                    }
                    if (config.AddApn.Length > 5)
                    {
                        info.Password = config.AddApn[5];
                    }
                    m_SystemService.AddApn(module, info);
                }
                catch (Exception)
                {
                    success = false;
                }
            }
        }


        // Both the system service and this service save their properties, so the applied settings
        // are kept across a power cycle.
        if (success)
        {
            try
            {
                //Save all changes made via QR Code Config, or there was a power cycle.
                m_SystemService.SaveProperties();
                SaveProperties();
            }
            catch
            {
                //Handle failure
                config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                success = false;
            }
        }

        // The success log shows the SSID but masks the passkey.
        if (success)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("QR code configuration applied:");
            if (config.Language != null)
            {
                sb.AppendLine("Language: " + config.Language);
            }
            if (config.WifiSsid != null)
            {
                sb.AppendLine("Wifi SSID: " + config.WifiSsid);
            }
            if (config.WifiPasskey != null)
            {
                sb.AppendLine("Wifi Password: ********");
            }
            m_Logger.Log(TraceModule.IONCLIENT, TraceLevel.WARN, sb.ToString());
        }
        else
        {
            //Default failure code
            config.ErrorCode = QrCodeErrors.SaveParamsFailed;
            // Every failure ends with SaveParamsFailed in config.ErrorCode, whichever step failed.
            m_Logger.Log(TraceModule.IONCLIENT, TraceLevel.WARN, "QR code configuration was invalid, may be partially applied.");
        }
    }

    /// <summary>
    /// Runs on its own pool thread from the boot event until Shutdown sets m_MainLoopResetEvent.
    /// chargingTime and chargingCurrentSum live here and pass by ref to StateChargeTesting, so they
    /// persist across ticks.
    /// </summary>
    private void MainLoop()
    {
        string          strCurrent;
        int             chargingTime        = 0;
        double          chargingCurrentSum  = 0.0;

        if (m_BatFacade == null)
        {
            m_BatFacade = m_SystemService.GetBatteryFacade();
        }
        DisablePrePostRecording();
        // WaitOne returns false on timeout, so each iteration is one tick of about
        // m_MainLoopPeriod; it returns true only when Shutdown sets the event.
        while (!m_MainLoopResetEvent.WaitOne(m_MainLoopPeriod))
        {
            var battInfo = m_BatFacade.GetBatteryStatus();
            m_BatLevel = battInfo?.batteryPct ?? 0;
            // Keeps the integer part of the current text, e.g. 1234.7 becomes "1234"; the display
            // strings use this value.
            strCurrent = $"{battInfo?.current_mA ?? 0}".Split('.')[0];

            if (m_DockingStationTestingState != DockingStationTestingState.READY_TO_TEST)
            {
                m_DisplayIpAddr = false;
            }

            switch (m_DockingStationTestingState)
            {
                // Each new cycle starts with no charge samples and a zero Wi-Fi wait count.
                case DockingStationTestingState.READY_TO_TEST:
                    chargingTime        = 0;
                    chargingCurrentSum  = 0;
                    m_WifiConnectedTimeout = 0;
                    StateReadyToTest();
                    break;

                case DockingStationTestingState.NEED_CHARGE:
                    StateNeedCharge();
                    break;

                case DockingStationTestingState.CHARGING:
                    StateNeedCharge_Charging(strCurrent);
                    break;

                case DockingStationTestingState.DISCHARGING:
                    StateDischarging(strCurrent);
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
                    StateChargeTesting(strCurrent, ref chargingTime, ref chargingCurrentSum);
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

                // Values with no case reset the machine to READY_TO_TEST.
                default:
                    m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
                    break;
            }
        }

    }

    private void StateReadyToTest()
    {
        m_ErrorCode = ErrorCode.NO_ERROR;
        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, true);

        string qrCodeInfo = CenterTextInScreen("PLEASE DOCK");
        if (m_DisplayIpAddr)
        {
            qrCodeInfo = CenterTextInScreen(m_NetScreenInfo.WifiIpAddress);
        }
        RefreshDisplayScreenInformation(CenterTextInScreen("READY TO TEST"), qrCodeInfo);

        m_LedManager.ForceLedStateMode(LedState.ReadyToTest);
        // Charging off and discharge-only off keep the battery idle while waiting for a dock.
        m_BatFacade.SetDischargeOnly(false);
        m_BatFacade.SetDisableCharge(true);

        // The battery window is checked before the network, so an out-of-range battery is
        // corrected first even if Wi-Fi is down.
        if (m_BatLevel > MAX_BATTERY_LEVEL)
        {
            m_DockingStationTestingState = DockingStationTestingState.DISCHARGING;
        }
        else if (m_BatLevel < MIN_BATTERY_LEVEL)
        {
            m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
        }
        else if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
        {
            m_PrevState = DockingStationTestingState.READY_TO_TEST;
            m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
        }
        else
        {
            // The QR reader is stopped once the network is good; without a dock the state stays
            // READY_TO_TEST and rechecks every tick.
            m_QrCodeHelper.StopQrCodeReader(QrCodeStopReason.UserDemand);
            if (m_DockingStation.DockerFound)
            {
                m_DockingStationTestingState = DockingStationTestingState.NETWORK_TESTING;
            }
        }
    }

    private void StateNeedCharge()
    {
        m_LedManager.ForceLedStateMode(LedState.NeedCharge);
        // A null battery status counts as unplugged, so the unit stays here showing "PLUG UNIT".
        if (m_BatFacade.GetBatteryStatus()?.isPlugged == true)
        {
            m_DockingStationTestingState = DockingStationTestingState.CHARGING;
        }
        else
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("WAITING POWER"), CenterTextInScreen("PLUG UNIT"));
        }
    }

    private void StateNeedCharge_Charging(string current)
    {
        RefreshDisplayScreenInformation(CenterTextInScreen("CHARGING"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
        m_LedManager.ForceLedStateMode(LedState.IsCharging);

        // Charges while at or below 25% and plugged; unplugging returns to NEED_CHARGE. Example:
        // at 20% plugged, charging is enabled; at 26% the state returns to READY_TO_TEST, which
        // turns charging off again.
        if (m_BatLevel <= MAINTAINED_BATT_PERCENTAGE)
        {
            if (m_BatFacade.GetBatteryStatus()?.isPlugged != true)
            {
                m_DockingStationTestingState = DockingStationTestingState.NEED_CHARGE;
            }
            else
            {
                m_BatFacade.SetDischargeOnly(false);
                m_BatFacade.SetDisableCharge(false);
            }
        }
        else
        {
            m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
        }
    }

    private void StateDischarging(string current)
    {
        RefreshDisplayScreenInformation(CenterTextInScreen("DISCHARGING"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
        m_LedManager.ForceLedStateMode(LedState.Discharging);

        // Above 30%, every tick re-fires the discharge event, forces discharge-only, and restarts
        // CPU bursts, recording and the flashlight. At 30% or below these are turned off, charging
        // is re-enabled, and READY_TO_TEST takes over.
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

    private void StateConfiguringWiFi()
    {
        string qrCodeInfo = "PRESS A KEY->QR";
        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
        // While Wi-Fi or the health check is down, the reader starts only after a key press sets
        // m_QrScanRequested; the screen then shows "SCAN QR". The scanned configuration reaches
        // ApplyNetworkQrCode on the event thread.
        if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
        {
            if (!m_QrCodeHelper.QrCodeReaderStarted)
            {
                if (m_QrScanRequested)
                {
                    m_QrCodeHelper.StartQrCodeReader(QrCodeScanMode.NetworkConfiguration);
                    m_QrScanRequested = false;
                }
            }
            else
            {
                qrCodeInfo = "SCAN QR";
            }
            RefreshDisplayScreenInformation(CenterTextInScreen("WAITING WIFI"), CenterTextInScreen(qrCodeInfo));
            m_LedManager.ForceLedStateMode(LedState.QrCodeScanMode);

            // Routing through EVALUATE_CHARGE_NEED makes Wi-Fi setup alternate with battery
            // management tick by tick, so the battery stays near 25% while waiting.
            m_ReturnToState = DockingStationTestingState.CONFIGURING_WIFI;
            m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
        }
        else
        {
            m_QrCodeHelper.StopQrCodeReader(QrCodeStopReason.UserDemand);
            // Once connected, control returns to whichever state asked for Wi-Fi setup through
            // m_PrevState.
            m_DockingStationTestingState = m_PrevState;
        }
    }
    /// <summary>
    /// Charging is forced on every tick. The first 10 ticks only let the current settle, ticks
    /// 11–15 add one sample each, and tick 15 averages them. Example: samples 1800, 1700, 1760,
    /// 1750 and 1790 sum to 8800, averaging 1760 mA, which passes the 1750 mA limit.
    /// </summary>
    private void StateChargeTesting(string current, ref int chargingTime, ref double chargingCurrentSum)
    {
        RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE TEST"), CenterTextInScreen($"B={m_BatLevel}% C={current}mA"));
        m_LedManager.ForceLedStateMode(LedState.Testing);

        // Check the charging current
        EnableMaximumDraining(false);
        m_BatFacade.SetDischargeOnly(false);
        m_BatFacade.SetDisableCharge(false);

        chargingTime++;
        if (chargingTime > CHARGING_STABILIZATION_DELAY)
        {
            var battInfo = m_BatFacade?.GetBatteryStatus();
            double  battCurrent = battInfo?.current_mA ?? 0.0;
            chargingCurrentSum += battCurrent;
            if (chargingTime >= (CHARGING_STABILIZATION_DELAY + CHARGING_TEST_SAMPLES))
            {
                // The sum is divided by CHARGING_TEST_SAMPLES; chargingCurrentSum is reset only in
                // the READY_TO_TEST case of MainLoop.
                double averageCurrent = chargingCurrentSum / CHARGING_TEST_SAMPLES;
                if (averageCurrent < CURRENT_PASS_LIMIT)
                {
                    m_ErrorCode |= ErrorCode.CHARGE_CURRENT_TOO_LOW;
                    m_DockingStationTestingState = DockingStationTestingState.CHARGE_TEST_FAILED;
                }
                else
                {
                    // This path runs only when the network test passed, so a good current here
                    // means every test passed; results are sent next.
                    RefreshDisplayScreenInformation(CenterTextInScreen("CHARGE&NETWORK"), CenterTextInScreen("ALL TESTS PASS"));
                    m_LedState = LedState.TestPassed;
                    m_LedManager.ForceLedStateMode(m_LedState);

                    m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
                    m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
                }
                chargingTime = 0;
            }
        }
    }

    /// <summary>
    /// Shows the hex error code, latches the failed LED mode, and still sends results, going first
    /// through EVALUATE_CHARGE_NEED.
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
    /// Runs the whole network test in one tick and may block for about 30 s on the Ethernet wait
    /// plus the ethtool calls. Charging is disabled meanwhile.
    /// </summary>
    private void StateNetworkTesting()
    {
        bool        pingSuccess = false;

        RefreshDisplayScreenInformation(CenterTextInScreen("NETWORK  TEST"), CenterTextInScreen("IN PROGRESS"));
        m_LedManager.ForceLedStateMode(LedState.Testing);

        m_BatFacade.SetDischargeOnly(true);
        m_BatFacade.SetDisableCharge(true);

        // The docking station is put into manual offload before the checks and back into manual
        // charging afterwards; the display is forced back to the Dck screen after each call.
        m_DockingStation.ManageManualOffloadState();
        m_DisplayScreens.DisplayTimeout = -1;
        m_DisplayScreens.CurrentScreen = PerceptScreens.Dck;

        // Waiting for POE to be available
        int waitingCounter = 0;
        // Each pass sleeps one main-loop period and refreshes EthConnected. After
        // MAX_BATTERY_LEVEL (30) passes it sets CANNOT_CONNECT_TO_ETH and goes on with the EEPROM
        // read anyway.
        while (!m_NetScreenInfo.EthConnected)
        {
            if (waitingCounter >= MAX_BATTERY_LEVEL)
            {
                m_ErrorCode |= ErrorCode.CANNOT_CONNECT_TO_ETH;
                break;
            }
            waitingCounter++;
            Thread.Sleep(m_MainLoopPeriod);
            PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, true);
        }

        // Stop the APIPA daemon to avoid conflict with normal IP net configuration
        LinuxHelper.ExecuteLinuxCommand("killall apipa");

        m_Eth0MAC = "";
        m_Dck1SerialNumber = "";

        // Determine the eth0 MAC address from eeprom bytes 1 to 6
        // Determine the Dck1 serial number from the eeprom block pointed to by bytes 41 and 42 (length, then offset) translated from Ascii hex to Ascii string
        try
        {
            // Only DCK1 boards below major version 3 are read; on others the MAC and serial stay
            // empty, become "N/A", and the MAC prefix check is skipped.
            if (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.DCK1).Major < 3)
            {
                // Get Eth0 mac address
                m_Eth0MAC = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x1 length 6");

                // Takes the third line of the ethtool dump, keeps the text after its first colon,
                // and splits it into hex byte strings. Example: bytes "10 20" give length 16 and
                // offset 0x20 × 2 = 64.
                string[] output = LinuxHelper.ExecuteLinuxCommand("ethtool -e eth0 offset 0x29 length 2").Split('\n')[2].Split(':')[1].Trim().ToUpper().Split(' ');
                int length = Convert.ToInt32(output[0], 16);
                int offset = Convert.ToInt32(output[1], 16) * 2;

                var rawDataOutput = LinuxHelper.ExecuteLinuxCommand($"ethtool -e eth0 offset {offset} length {length}");
                for (int count = 0; count < 3; count++)
                {
                    // Reads three dump lines and turns each hex byte into the character with that
                    // code; any bytes past the third line are ignored.
                    foreach (string value in rawDataOutput.Split('\n')[2 + count].Split(':')[1].Trim().ToUpper().Split(' '))
                    {
                        m_Dck1SerialNumber += Char.ConvertFromUtf32(Convert.ToInt32(value, 16));
                    }
                }

                // Drops the first two characters and any NUL padding to leave the printable
                // serial.
                m_Dck1SerialNumber = $"{m_Dck1SerialNumber.Substring(2).Replace("\0", "")}";
                // Reformats the dumped MAC bytes, e.g. "aa bb cc dd ee ff" becomes
                // "AA-BB-CC-DD-EE-FF", the form the prefix list uses.
                m_Eth0MAC = m_Eth0MAC.Split('\n')[2].Split(':')[1].Trim().Replace(' ', '-').ToUpper();

                // A prefix mismatch throws into the catch below, so it is reported the same way as
                // an unparsable dump: INVALID_MAC_ADDRESS.
                if (!m_AltetixMacAddresses.Any(x => m_Eth0MAC.StartsWith(x)))
                    throw new IonException("INVALID MAC");
            }
        }
        catch
        {
            m_ErrorCode |= ErrorCode.INVALID_MAC_ADDRESS;
            m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"INVALID DATA RECEIVED FROM EEPROM");
        }

        // Check if the Gateway is reachable only if NETWORK test didn't fail before
        if (m_ErrorCode == ErrorCode.NO_ERROR)
        {
            try
            {
                // The gateway comes from networkinterface_2; a missing or non-string value sets
                // CANNOT_REACH_GATEWAY. An empty string sets no flag but leaves pingSuccess false.
                string propertyValue = (m_ServiceManager.GetPropertyDescription("system.networkinterface_2.gatewayv4")?.Value as string)!;
                if (propertyValue != null)
                {
                    if (!string.IsNullOrEmpty(propertyValue))
                    {
                        pingSuccess = IonPinger.PingHost(propertyValue);
                        if (!pingSuccess)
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
                m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"Error during Network Testing");
            }
        }

        m_DockingStation.ManageManualChargingState();

        m_DisplayScreens.DisplayTimeout = -1;
        m_DisplayScreens.CurrentScreen = PerceptScreens.Dck;

        if (string.IsNullOrEmpty(m_Eth0MAC))
        {
            m_Eth0MAC = "N/A";
        }

        if (string.IsNullOrEmpty(m_Dck1SerialNumber))
        {
            m_Dck1SerialNumber = "N/A";
        }

        // Only a successful ping leads on to the charge test, so any earlier error flag skips it
        // and the result is a network failure.
        if (pingSuccess)
        {
            m_DockingStationTestingState = DockingStationTestingState.CHARGE_TESTING;
        }
        else
        {
            m_DockingStationTestingState = DockingStationTestingState.NETWORK_TEST_FAILED;
        }
    }

    /// <summary>
    /// Shows the hex error code and latches the failed LED mode; results are still sent, going
    /// first through EVALUATE_CHARGE_NEED.
    /// </summary>
    private void StateNetworkTestFailed()
    {
        RefreshDisplayScreenInformation(CenterTextInScreen("NET TEST FAILED"), CenterTextInScreen(DisplayErrorCode()));

        m_LedState = LedState.TestFailed;
        m_LedManager.ForceLedStateMode(m_LedState);

        m_ReturnToState = DockingStationTestingState.SEND_TEST_RESULTS;
        m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
    }

    private void StateEvaluateChargeNeed()
    {
        // Reapplies the latched verdict LED, since the state before this one may have shown a
        // different mode.
        m_LedManager.ForceLedStateMode(m_LedState);

        // Holds the battery near 25% with a gap of one point. At exactly 25% charging is off and
        // discharge-only is off; at 27% discharge-only plus maximum draining; below 24%, e.g. 23%,
        // charging is on; at 24% neither branch runs and the previous settings stay.
        if (m_BatLevel >= MAINTAINED_BATT_PERCENTAGE)
        {
            //Enable discharge during data offload
            bool    dischargeMode = (m_BatLevel > MAINTAINED_BATT_PERCENTAGE) ? true : false;
            EnableMaximumDraining(dischargeMode);

            m_BatFacade.SetDischargeOnly(dischargeMode);
            m_BatFacade.SetDisableCharge(true);
        }
        else if (m_BatLevel < (MAINTAINED_BATT_PERCENTAGE - 1))
        {
            //Enable charge during data offload
            m_BatFacade.SetDischargeOnly(false);
            m_BatFacade.SetDisableCharge(false);
            EnableMaximumDraining(false);
        }

        // Lasts one tick: the next tick runs the state saved in m_ReturnToState.
        m_DockingStationTestingState = m_ReturnToState;
    }

    /// <summary>
    /// Waits for Wi-Fi and the health check, then signs and posts the result, retrying the post up
    /// to five times in a row.
    /// </summary>
    private void StateSendTestResults()
    {
        if (!m_NetScreenInfo.WifiConnected || !CloudConnectionValid())
        {
            m_WifiConnectedTimeout++;
            // With m_MainLoopPeriod = 1000 the limit is (1000 / 1000) × 10 = 10, so the 11th
            // failing tick hands over to Wi-Fi setup, which later returns here through
            // m_PrevState. The counter is not reset after this, so later failures before
            // READY_TO_TEST hand over at once.
            if (m_WifiConnectedTimeout > (1000 / m_MainLoopPeriod) * 10)    // 10 = 10 seconds
            {
                m_PrevState = DockingStationTestingState.SEND_TEST_RESULTS;
                m_DockingStationTestingState = DockingStationTestingState.CONFIGURING_WIFI;
            }
            return;
        }

        var testResultString = (m_ErrorCode == ErrorCode.NO_ERROR) ? "ALL TESTS PASS" : DisplayErrorCode();
        RefreshDisplayScreenInformation(CenterTextInScreen("SENDING RESULTS"), CenterTextInScreen(testResultString));
        m_LedManager.ForceLedStateMode(m_LedState);

        var testResult = new TestResult()
        {
            Status = (m_ErrorCode == ErrorCode.NO_ERROR) ? TestStatus.PASS.ToString() : TestStatus.FAIL.ToString(),
            Error = m_ErrorCode.ToString()
        };

        // Filled by ref with the BCAM_BATT board serial, which goes into the record as
        // BodycamSerialNumber.
        BoardInfoString espn = new BoardInfoString();
        BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.BCAM_BATT, ref espn);
        var testData = new TestData()
        {
            BodycamSerialNumber = espn,
            Dck1SerialNumber = m_Dck1SerialNumber,
            TestResult = JsonConvert.SerializeObject(testResult),
            UtcTestTime = DateTime.UtcNow,
            Signature = ""
        };

        // The signature covers the serialized bytes taken before Signature is set; the JSON sent
        // afterwards contains all five fields, including Signature.
        var testDataSerialized = testData.Serialize();
        testData.Signature = ComputeSignature(testDataSerialized);
        m_Logger.Log(TraceModule.SDK, TraceLevel.INFO, "Result to send to cloud " + JsonConvert.SerializeObject(testData));

        int secondWebQueryCounter = 0;
        bool sendingSucceed = false;
        // The five attempts run back to back with no delay, and each one blocks the main loop
        // until its HTTP call ends.
        while (secondWebQueryCounter < 5)
        {
            if (SendMessageToCloud(JsonConvert.SerializeObject(testData)))
            {
                sendingSucceed = true;
                break;
            }
            secondWebQueryCounter++;
        }

        // After a total failure the main loop sleeps 10 s and then returns here through
        // EVALUATE_CHARGE_NEED; the next attempt builds and signs a new record with a new
        // timestamp.
        if (!sendingSucceed)
        {
            RefreshDisplayScreenInformation(CenterTextInScreen("SENDING  FAILED"), CenterTextInScreen("RETRY IN 10 SEC"));
            m_LedManager.ForceLedStateMode(LedState.TestFailed);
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
    /// Stays here while docked, alternating with EVALUATE_CHARGE_NEED each tick and running the
    /// memory sanity check; undocking starts a new cycle at READY_TO_TEST.
    /// </summary>
    private void StateWaitForUndock()
    {
        string line1Text;
        string line2Text;
        if (m_ErrorCode != ErrorCode.NO_ERROR)
        {
            line1Text = "TESTS COMPLETED";
            // A null second line passes through CenterTextInScreen unchanged.
            line2Text = null;
        }
        else
        {
            line1Text = "TST DONE UNDOCK";
            // Shortens long serials to fit the 15-character line: a 16-character serial keeps
            // characters 1–15, dropping its first character.
            line2Text = m_Dck1SerialNumber.Length >= 16 ? m_Dck1SerialNumber.Substring(1, 15) : m_Dck1SerialNumber;
        }

        RefreshDisplayScreenInformation(CenterTextInScreen(line1Text), CenterTextInScreen(line2Text));
        m_LedManager.ForceLedStateMode(m_LedState);
        if (!m_DockingStation.DockerFound)
        {
            m_DockingStationTestingState = DockingStationTestingState.READY_TO_TEST;
        }
        else
        {
            m_ReturnToState = DockingStationTestingState.WAIT_FOR_UNDOCK;
            m_DockingStationTestingState = DockingStationTestingState.EVALUATE_CHARGE_NEED;
            PerceptHelper.ProcessMemorySanityCheck(m_DockingStation.State);
        }
    }

    /// <summary>
    /// Posts the JSON synchronously by blocking on Result; only HTTP 200 counts as success, so any
    /// other status, such as 201, is logged and returns false.
    /// </summary>
    private bool SendMessageToCloud(string jsonMessage)
    {
        try
        {
            var handler =  new HttpClientHandler();
            using var client = new HttpClient(handler);
            var httpContent = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
            var response = client.PostAsync("https://results-upload.example/api/CreateTestReport?code=<FUNCTION_KEY>", httpContent).Result;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"Could not save test results in cloud. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
            }
        }
        catch (Exception e)
        {
            m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"Could not save test results in cloud : {e}");
        }
        return false;
    }

    /// <summary>
    /// A blocking GET of the health endpoint, called on the main loop thread by READY_TO_TEST,
    /// CONFIGURING_WIFI and SEND_TEST_RESULTS, so a slow response stretches that tick. Only HTTP
    /// 200 counts as valid.
    /// </summary>
    private bool CloudConnectionValid()
    {
        try
        {
            var handler =  new HttpClientHandler();
            using var client = new HttpClient(handler);
            var response = client.GetAsync("https://results-upload.example/api/Health?code=<FUNCTION_KEY>").Result;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"Could not connect to Cloud Services. Error {response.StatusCode}, Response = {response.Content.ReadAsStringAsync().Result}");
            }
        }
        catch (Exception e)
        {
            m_Logger.Log(TraceModule.SDK, TraceLevel.ERROR, $"Could not connect to Cloud Services : {e}");
        }
        return false;
    }

    /// <summary>
    /// The "x" format of an int-based enum gives eight hex digits, and the last two are kept.
    /// Example: CHARGE_CURRENT_TOO_LOW | CANNOT_REACH_GATEWAY = 9 gives "00000009", shown as "ERROR
    /// CODE=0x09".
    /// </summary>
    private string DisplayErrorCode()
    {
        var hexErrorCode = Enum.Format(typeof(ErrorCode), m_ErrorCode, "x");
        return "ERROR CODE=0x" + hexErrorCode.Substring(hexErrorCode.Length - 2);
    }

    /// <summary>
    /// Pads the left side with half the free space of a 15-character line. Example: "READY TO TEST"
    /// (13) leaves 2, so 1 space; "PLEASE DOCK" (11) leaves 4, so 2 spaces. Null or empty input
    /// comes back unchanged.
    /// </summary>
    private static string CenterTextInScreen(string str)
    {
        string strOut = str;
        if (!string.IsNullOrEmpty(strOut))
        {
            //string to display has 15 char max.
            int spaceSize = 15 - str.Length;
            // A free space of 0 or 1, or text longer than 15 (negative space), gets no padding.
            if (spaceSize > 1)
            {
                int shift = spaceSize/2;

                //Align text
                for (int i = 0; i < shift; i++)
                {
                    strOut = ' ' + strOut;
                }
            }
        }
        return strOut;
    }

    /// <summary>
    /// Hashes the data with SHA-256 and signs that hash with RSA using PKCS#1 v1.5 padding; the
    /// signature is returned as Base64.
    /// </summary>
    private static string ComputeSignature(byte[] data)
    {
        using var sha256 = SHA256.Create();
        using var rsa = RSA.Create();
        var hash = sha256.ComputeHash(data);
        rsa.FromXmlString(m_PrivateKey);
        var result = Convert.ToBase64String(rsa.SignHash(hash, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        return result;
    }

    /// <summary>
    /// The flashlight property is looked up once and cached. Turning it on writes only when it is
    /// currently off; turning it off always writes false. Nothing happens if the property is
    /// missing.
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
                    m_Logger.Log(TraceModule.IONCLIENT, TraceLevel.DEBUG, $"Run scenario flashlight on m_Flashlight.Name= {m_Flashlight.Name}, m_Flashlight.AlternateName = {m_Flashlight.AlternateName}, m_SystemService = {m_SystemService}");
                    var flashLightOn = new Service.PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                    m_SystemService?.SetProperties(new List<Service.PropertyDescription>() { flashLightOn });
                }
            }
            else
            {
                m_Logger.Log(TraceModule.IONCLIENT, TraceLevel.DEBUG, "Run scenario flashlight off");
                var flashLightOff = new Service.PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                m_SystemService?.SetProperties(new List<Service.PropertyDescription>() { flashLightOff });
            }
        }
    }

    /// <summary>
    /// Turns off the event-recording pre-duration and post-duration flags in one SetProperties
    /// call; MainLoop calls this once, before its first tick.
    /// </summary>
    private void DisablePrePostRecording()
    {
        if (m_MediaRecorder == null)
        {
            m_MediaRecorder = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
        }
        List<Service.PropertyDescription> propertiesToSet = new ();
        var prepost = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpredurationenabled");
        propertiesToSet.Add(new Service.PropertyDescription (new PropertyName(prepost.Name, prepost.AlternateName), false));
        prepost = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.eventrecordingpostdurationenabled");
        propertiesToSet.Add(new Service.PropertyDescription (new PropertyName(prepost.Name, prepost.AlternateName), false));
        m_MediaRecorder.SetProperties(propertiesToSet);
    }

    /// <summary>
    /// Raises power draw by combining CPU bursts, a continuous recording and the flashlight.
    /// Disabling stops the recording request and turns off the flashlight, and the CPU threads end
    /// on their own within a burst.
    /// </summary>
    private void EnableMaximumDraining(bool enable)
    {
        if (enable)
        {
            LoadCpu();
        }
        // Trigger a recording to drain the video encoder
        ContinuousRecordingTriggered(enable);
        // We also enable the flashlight to increase the max discharge rate
        ActivateFlashLight(enable);
    }

    /// <summary>
    /// Starts one background burner per logical processor, each spinning for m_MainLoopPeriod / 4 =
    /// 250 ms, so repeated calls each tick give short bursts rather than a steady full load.
    /// </summary>
    void LoadCpu()
    {
        int durationMs = m_MainLoopPeriod / 4; // short bursts
        for (int i = 0; i < Environment.ProcessorCount; i++)
        {
            // A slot is refilled only when its thread is missing or has finished, so repeated
            // calls never stack extra burners on a processor.
            if (m_CpuBurnThreads[i] == null || !m_CpuBurnThreads[i].IsAlive)
            {
                m_CpuBurnThreads[i] = new Thread(() =>
                {
                    var endTime = DateTime.UtcNow.AddMilliseconds(durationMs);
                    double x = 0;
                    while (DateTime.UtcNow < endTime)
                    {
                        x += Math.Sqrt(12345.6789) * 1.0000001;
                        // Resetting x keeps the running sum bounded so the loop stays on plain
                        // arithmetic.
                        if (x > 1e16) x = 0; // prevent overflow

                    }
                })
                {
                    IsBackground = true,
                    Priority = System.Threading.ThreadPriority.AboveNormal,
                    Name = $"CPU-Burner-{i}"
                };
                m_CpuBurnThreads[i].Start();
            }
        }
    }
}
