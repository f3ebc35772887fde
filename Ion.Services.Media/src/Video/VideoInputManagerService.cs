/*
 * Runs the video input manager service, which holds video inputs and their child objects (sensors,
 * sources, motion regions, texts, privacy masks, PTZ, markings, hardware controls) in dictionaries
 * and lists. The constructor registers published properties and reads the board identity once.
 * InitializeDatabase loads the XML-backed configuration, and Initialize brings up the native layer
 * in the order create, initialize, start, then starts the timer and worker threads. Shutdown
 * undoes this in reverse. ApplyProperties pushes a batch of changed properties to each object,
 * collects boards that need a reboot, and releases m_ApplyLock when done, so the caller must hold
 * that semaphore first.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Timers;
using Ion.Services.Core.Common;
using Ion.Framework.AsfFileParser;

namespace Ion.Services.Media.Video
{
    [DisplayName("ION VideoInput Manager Service")]
    [Description("VideoInput Manager Service")]
    [ServiceIdentifier("VideoInputManagerService")]
    [ServiceCategory("FDA54087-E04C-4440-8ADE-279F5A90871B")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.VideoInputManagerServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("VideoInputManagerService", "Video Input Manager", "internalservice", "Internal Services", HealthCheckState.unknown)]

    [EventPublisher("System/InstancesUpdated")]
    [EventPublisher("VideoInput/RegisterVideoSource")]
    [EventPublisher("VideoInput/UnregisterVideoSource")]
    [EventPublisher("VideoInput/VideoSignal")]
    [EventPublisher("VideoInput/MotionEvent")]
    [EventPublisher("VideoInput/MotionEventInternal")]
    [EventPublisher("VideoInput/VideoSource/StreamingConfigurationChanged")]
    [EventPublisher("Configuration/ConfigurationChanged")]

    [EventPublisher("VideoInput/PlugNPlayChangeAudio")]
    [EventPublisher("VideoInput/PlugNPlayChangeVideo")]
    [EventPublisher("VideoInput/PlugNPlayChangeDescription")]

    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        /// <summary>
        /// Service name under which the input objects publish their properties.
        /// </summary>
        public const string SERVICE_NAME = "VideoInputManagerService";

        private IPtzManager m_PtzManager;
        private ISerialPortManager m_SerialManager;

         private readonly Dictionary<int, IVideoInput> m_VideoInputsUID = new Dictionary<int, IVideoInput>();
        /// <summary>
        /// Inputs keyed by string; ApplyProperties walks every value here, changed or not, after a
        /// batch to recompute managed video attributes.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_VideoInputs = new Dictionary<string, IVideoInput>();
        private bool m_UpdatedInputUniqueId;
        private bool m_UpdatedSensorUniqueId;
        private bool m_UpdatedSourceUniqueId;
        private bool m_UpdatedMotionUniqueId;
        private bool m_UpdatedTextUniqueId;
        private bool m_UpdatedSensorTextUniqueId;
        private bool m_UpdatedPrivacyUniqueId;
        private bool m_UpdatedPtzPrivacyUniqueId;
        private bool m_UpdatedPtzUniqueId;
        private bool m_UpdatedPtzCustomCommandUniqueId;
        private bool m_UpdatedVideoInputIveMArkingUniqueId;
        private readonly Dictionary<string, InputLockState> m_VideoInputLockStates = new Dictionary<string, InputLockState>();
        private readonly List<IVideoInput> m_VinDoNotChangeStandard = new List<IVideoInput>();
        private readonly List<IVideoSensor> m_VideoSensors = new List<IVideoSensor>();
        private readonly List<IVideoSource> m_VideoSources = new List<IVideoSource>();
        private readonly List<IVideoMotionRoi> m_VideoMotionRois = new List<IVideoMotionRoi>();
        private readonly List<IVideoText> m_VideoTexts = new List<IVideoText>();
        private readonly List<IVideoSensorText> m_VideoSensorTexts = new List<IVideoSensorText>();
        private readonly List<IVideoPrivacy> m_VideoPrivacys = new List<IVideoPrivacy>();
        private readonly List<IVideoPtz> m_VideoPtzs = new List<IVideoPtz>();
        private readonly List<IVideoPtzPrivacy> m_VideoPtzPrivacies = new List<IVideoPtzPrivacy>();
        private readonly List<IP2PMediaInputConnection> m_P2PVideoConnections = new List<IP2PMediaInputConnection>();
        private readonly Dictionary<int, IPtz> m_PtzCollection = new Dictionary<int, IPtz>();
        private readonly Dictionary<string, EncoderProfile> m_EncoderProfiles = new Dictionary<string, EncoderProfile>();
        private readonly List<IVideoPtzCustomCommand> m_VideoPtzCustomCommands = new List<IVideoPtzCustomCommand>();
        private readonly List<IVideoInputIveMarking> m_VideoInputIveMarking = new List<IVideoInputIveMarking>();
        private readonly List<IVideoInputHwCtrl> m_VideoInputHwCtrl = new List<IVideoInputHwCtrl>();
        private readonly Dictionary<string, IVideoInputHwCtrl> m_VideoInputHwCtrlDict = new Dictionary<string, IVideoInputHwCtrl>();

        private readonly BoardInfoBoardFamily m_BoardFamily = (BoardInfoBoardFamily)(-1);
        private readonly BoardInfoBoardType m_BoardType = (BoardInfoBoardType)(-1);
        private readonly BoardInfoProductId m_ProductId = (BoardInfoProductId)(-1);
        private readonly BoardInfoOemId m_OemId = (BoardInfoOemId)(-1);
        private readonly IonVersion m_BoardVersion = new IonVersion(0, 0, 0, 0);

        private readonly object m_StandardChangeLock = new object();
        private readonly object m_LockObject = new object();
        private readonly object m_AddRemLockObj = new object();
        private readonly object m_LockStateChangeObj = new object();

        /// <summary>
        /// In seconds: Initialize passes it to ScheduleTaskInSeconds for the alive-check timer.
        /// </summary>
        private readonly int m_AliveCheckTimerInterval = 15;
        private IonTimer m_AliveCheckTimer;
        private bool m_HdmiEdidSent;
        private int m_HdmiHpdState;
        private int m_ColorSpace;
        private string m_ImgTypeSelectionSensor = "";
        private string m_ImgTypeSelectionOptions = "OV12A10,IMX415";

        private readonly IThreadManager m_ThreadManager;

        /// <summary>
        /// -1 means no generator thread was created, which is the case outside the emulator;
        /// Shutdown calls StopThread only when the id differs from -1.
        /// </summary>
        private int m_MotionEventThreadId = -1;
        /// <summary>
        /// Cleared in Initialize before the alarm thread is created, and set to true in Shutdown
        /// before the alarm event is signalled and the thread is stopped.
        /// </summary>
        private bool m_StopAlarmThread;
        /// <summary>
        /// Manual-reset, so once Shutdown sets it, it stays signalled for any later waiter until it
        /// is reset.
        /// </summary>
        private readonly ManualResetEvent m_MotionEventResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// One permit, initially free. ApplyProperties releases it in its finally block, so the
        /// caller must take it first. Releasing without a matching wait raises
        /// SemaphoreFullException.
        /// </summary>
        private readonly Semaphore m_ApplyLock = new Semaphore(1, 1);
        /// <summary>
        /// Same -1 convention as the motion thread id; Shutdown puts it back to -1 after stopping,
        /// so a second Shutdown skips the alarm thread.
        /// </summary>
        private int m_AlarmMotionEventThreadId = -1;
        /// <summary>
        /// Initialize resets it before the alarm thread starts, and Shutdown sets it after raising
        /// m_StopAlarmThread. Being auto-reset, each Set releases one waiter.
        /// </summary>
        private readonly AutoResetEvent m_AlarmMotionEventResetEvent = new AutoResetEvent(false);
        private readonly Dictionary<string, AlarmInfo> m_AlarmsInfo = new Dictionary<string, AlarmInfo>();
        private readonly object m_AlarmLockObject = new object();
        private int m_ZoomSendThreadId = -1;
        private bool m_ZoomSendThreadRunning;
        private bool m_DischargeMode;
        /// <summary>
        /// Timeout argument given to StopThread for the motion generator thread; the alarm thread
        /// uses its own literal 1500.
        /// </summary>
        private const int m_WaitDuration = 2000;
        private readonly object m_LockStateUpdateLock = new object();
        private readonly Dictionary<IVideoInput, LockStateUpdate> m_InProgressLockState = new Dictionary<IVideoInput, LockStateUpdate>();
        /// <summary>
        /// Its Elapsed event is wired to TimerLockState in the constructor; nothing here starts the
        /// timer.
        /// </summary>
        private readonly System.Timers.Timer m_LockStateUpdateTimer = new System.Timers.Timer();

        /// <summary>
        /// Native export from Ion.Framework.Unmanaged.dll; SetLastError lets a caller read the OS
        /// error through Marshal.GetLastWin32Error after a false return.
        /// </summary>
        [DllImport(@"Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool RegisterExternalSource(uint sourceId);

        [DllImport(@"Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool UnregisterExternalSource(uint sourceId);

        [DllImport(@"Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool SendDataFromExternalSource(uint sourceId, byte[] data, uint startIndex, uint dataLen);

        [DllImport(@"Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void FreeVariant(IntPtr variant);

        /// <summary>
        /// Passes a name and a flag to the base service. It then registers the published properties
        /// and caches the board identity that later code uses to branch per board.
        /// </summary>
        public VideoInputManagerService()
            : base("videoinputmanager", true)
        {
            // The thread manager is a singleton; holding it here keeps the same instance the rest
            // of the class reaches through ThreadManager.GetInstance().
            m_ThreadManager = ThreadManager.GetInstance();
            // Each call registers a property name under which this service publishes state; the
            // overloads with a second argument also pass a method group, such as
            // IsActiveUseOnlyOneInput, with the name.
            AddPropertyRegInfo("Count");
            AddPropertyRegInfo("ChangeAnalogFormatSupported");
            AddPropertyRegInfo("UseOnlyOneInput", IsActiveUseOnlyOneInput);
            AddPropertyRegInfo("HdmiSpecialMode", IsActiveHdmiSpecialMode);
            AddPropertyRegInfo("ResolutionThrottling", ResolutionThrottlingAvailable);
            AddPropertyRegInfo("DisableVideoWatchdog", IsActiveDisableVideoWatchdog);
            AddPropertyRegInfo("VideoInputMode", IsVideoInputModeAvailable);
            AddPropertyRegInfo("ImgTypeSelectionBySensor", EnableImgVariantSelection);

            AddPropertyRegInfo("DelayedLockProcessing", IsActiveDelayedLockProcessing);

            // Read once at construction: Initialize and Shutdown both compare m_BoardType against
            // the same board types, so the subscribe and unsubscribe decisions always agree.
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.boardDefault);
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.boardDefault);
            m_ProductId = BoardInfoWrapper.GetProductId();
            m_OemId = BoardInfoWrapper.GetOemId();
            m_BoardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.boardDefault);

            // Only the handler is attached here; the timer's interval and start are not set in
            // this constructor.
            m_LockStateUpdateTimer.Elapsed += TimerLockState;
        }

        /// <summary>
        /// Creates the configuration tables from embedded XML resources and loads this service's
        /// own configuration into m_Configuration. Any exception marks health critical and returns
        /// false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // At each position, the name in the second array is the file name in the first
                // array without its .xml suffix (17 entries each), so a new configuration must go
                // into both arrays at the same index. Resource.ResourceManager supplies the files.
                CreateDatabase(new string[]
                                   {
                                       "VideoInputManagerServiceConfiguration.xml",
                                       "VideoInputConfiguration.xml",
                                       "VideoSensorConfiguration.xml",
                                       "VideoSourceConfiguration.xml",
                                       "VideoMotionRoiConfiguration.xml",
                                       "VideoTextConfiguration.xml",
                                       "VideoSensorTextConfiguration.xml",
                                       "VideoPrivacyConfiguration.xml",
                                       "P2PMediaInputConnectionConfiguration.xml", 
                                       "VideoPtzConfiguration.xml",
                                       "VideoPtzPrivacyConfiguration.xml", 
                                       "VideoSensorSonyFcbPresetConfiguration.xml",
                                       "VideoSensorHitachiPresetConfiguration.xml",
                                       "EncoderProfileConfiguration.xml",
                                       "VideoPtzCustomCommandConfiguration.xml",
                                       "VideoInputIveMarkingConfiguration.xml",
                                       "VideoInputHwCtrlConfiguration.xml"
                                   },
                               new string[]
                                   {
                                       "VideoInputManagerServiceConfiguration",
                                       "VideoInputConfiguration",
                                       "VideoSensorConfiguration",
                                       "VideoSourceConfiguration",
                                       "VideoMotionRoiConfiguration",
                                       "VideoTextConfiguration",
                                       "VideoSensorTextConfiguration",
                                       "VideoPrivacyConfiguration",
                                       "P2PMediaInputConnectionConfiguration",
                                       "VideoPtzConfiguration",
                                       "VideoPtzPrivacyConfiguration",
                                       "VideoSensorSonyFcbPresetConfiguration",
                                       "VideoSensorHitachiPresetConfiguration",
                                       "EncoderProfileConfiguration",
                                       "VideoPtzCustomCommandConfiguration",
                                       "VideoInputIveMarkingConfiguration",
                                       "VideoInputHwCtrlConfiguration"
                                   }, Resource.ResourceManager); 

                // Loads the service configuration as VideoInputManagerServiceConfiguration;
                // Initialize later changes VideoInputMode on it and calls Persist.
                m_Configuration = Configuration.Retrieve("VideoInputManagerService", GetType().Name, typeof(VideoInputManagerServiceConfiguration));
                
            }
            catch
            {
                // The exception is swallowed without logging; only the health state (critical) and
                // the invalid_data_format error code record the failure.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Steps run in a fixed order: base initialization, then native create, initialize and
        /// start, then health subscription, timer, threads and mode validation. Health becomes
        /// healthy only when every step succeeds.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                // A base failure is reported as an initialization error, which differs from the
                // internal_error code used for the native steps below.
                if(!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }
                // The result of the native create call is not checked; only the initialize and
                // start calls that follow can fail this method.
                LibWrap.VideoInputManagerServiceCreate();

                if (!LibWrap.VideoInputManagerServiceInitialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                    return false;
                }

                if (!LibWrap.VideoInputManagerServiceStart())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                    return false;
                }

                // UpdateThreatLevel is attached only on Contessa, Maui and Maggie boards; Shutdown
                // detaches it under the same three-way test.
                if (m_BoardType == BoardInfoBoardType.BoardContessa
                     || m_BoardType == BoardInfoBoardType.BoardMaui
                     || m_BoardType == BoardInfoBoardType.BoardMaggie)
                {
                    HealthCheckManager.GetInstance().HealthCheckConditionChanged += UpdateThreatLevel;
                }

                // The alive-check callback is attached before the task is scheduled, so the first
                // expiry, 15 seconds later, already finds its handler.
                m_AliveCheckTimer = new IonTimer("Vin Alive CheckTimer");
                m_AliveCheckTimer.ExpirationCallback += AliveCheckTimer_ExpirationCallback;
                m_AliveCheckTimer.ScheduleTaskInSeconds(m_AliveCheckTimerInterval);

                StartZoomSendThread();
                // The motion event generator thread exists only under the emulator, so
                // m_MotionEventThreadId stays -1 on real hardware.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    m_MotionEventThreadId = ThreadManager.GetInstance().CreateThread("MotionEventGenerator", MotionEventGenerator, true);
                }

                // The alarm motion thread runs on every board except Contessa and Maggie. The stop
                // flag is cleared and the event reset before creation, so the new thread does not
                // start from a stop request left by an earlier Shutdown.
                if (m_BoardType != BoardInfoBoardType.BoardContessa
                    && m_BoardType != BoardInfoBoardType.BoardMaggie)
                {
                    m_StopAlarmThread = false;
                    m_AlarmMotionEventResetEvent.Reset();
                    m_AlarmMotionEventThreadId = ThreadManager.GetInstance().CreateThread("AlarmMotionEvent", AlarmMotionEventTriggerThread, true);
                }

                // Only when the mode feature is available, the stored VideoInputMode must exactly
                // match (case-sensitive) one entry of the comma-separated possible values. For
                // example, with possible values "A,B" and a stored "C", the mode becomes "A" and
                // the configuration is persisted at once.
                if (IsVideoInputModeAvailable())
                {
                    bool isValid = Array.Exists(VideoInputModePossibleValues.Split(','), element => element == VideoInputMode);
                    if (!isValid)
                    {
                        VideoInputMode = VideoInputModePossibleValues.Split(',')[0];
                        m_Configuration.Persist();
                    }
                }
           
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including the mode check, marks health
                // critical with an initialization code, is logged, and makes the method return
                // false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.ModuleService, "Initialization error", ex);

                return false;
            }

            // Reached only when no step returned early or threw.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Reverses Initialize. It detaches the health and timer handlers, stops the worker
        /// threads, removes video for the board instance, then runs the native stop, shutdown and
        /// destroy in that order before the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            
            // Same board test as in Initialize, so the handler is removed only where it was added.
            if (m_BoardType == BoardInfoBoardType.BoardContessa
                || m_BoardType == BoardInfoBoardType.BoardMaui
                || m_BoardType == BoardInfoBoardType.BoardMaggie)
            {
                HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;
            }
            // Detaches the alive-check callback so a pending expiry no longer reaches this
            // service.
            m_AliveCheckTimer.ExpirationCallback -= AliveCheckTimer_ExpirationCallback;

            // The motion event is signalled whether or not the generator thread exists, and before
            // StopThread is asked to stop it.
            m_MotionEventResetEvent.Set();
            if(m_MotionEventThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_MotionEventThreadId, m_WaitDuration);
            }

            // The flag is raised before the event is set, so the alarm thread sees the stop
            // request when the wait returns. StopThread is then given 1500 as its timeout, and the
            // id is reset so a repeated call skips this block.
            if(m_AlarmMotionEventThreadId != -1)
            {
                m_StopAlarmThread = true;
                m_AlarmMotionEventResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_AlarmMotionEventThreadId, 1500);
                m_AlarmMotionEventThreadId = -1;
            }
            // The zoom sender thread is stopped and the board instance's video removed before the
            // native layer is torn down below.
            StopZoomSendThread();
            RemoveVideo(BoardInfoBoard.boardInstance, false); 

            m_SvcMgr.GetService("SystemService");
            // Native teardown mirrors the create, initialize and start order of Initialize in
            // reverse; base.Shutdown runs last.
            LibWrap.VideoInputManagerServiceStop();
            LibWrap.VideoInputManagerServiceShutdown();
            LibWrap.VideoInputManagerServiceDestroy();
            base.Shutdown();
        }

        /// <summary>
        /// Expects an Array whose element 0 is a SortedPropList keyed by board and element 1 a bool
        /// that decides whether ChangeVideoStandard runs. Each changed object is dispatched by kind
        /// to its SetConfigToDestination, and board reboots are issued only after everything else.
        /// </summary>
        private void ApplyProperties(object inParams)
        {
            var list = (Array)inParams;

            var dict = (SortedPropList)list.GetValue(0);
            var applyVideoStandard = (bool)list.GetValue(1);
            var enabled = new List<VideoInputObjects>();
            var disabled = new List<VideoInputObjects>();
            try
            {
                var boardsToReboot = new List<BoardInfoBoard>();
                // Each board's changes are handled in turn; the P2P and PTZ-monitor flags below
                // are reset per board.
                foreach (var boardId in dict.Keys)
                {
                    var bDict = dict[boardId];
                    // Selects the video inputs whose change set includes Enabled. The deferred
                    // query runs twice to split them by the new value; the split lists are handled
                    // only after all boards finish.
                    var query = bDict.Values.Cast<VideoInputObjects>().Where(x => x.IsVideoInput && x.GetPropDesc("Enabled") != null);
                    enabled.AddRange(query.Where(x => Convert.ToBoolean(x.GetPropDesc("Enabled").Value)));
                    disabled.AddRange(query.Where(x => Convert.ToBoolean(x.GetPropDesc("Enabled").Value) == false));
                   // Set by a sensor change that carries UseForPtzCommands and cleared by a PTZ
                   // identity change; while true, PTZ registration runs after each object of the
                   // board.
                   var destinationUsePtzControlsMonitor = false; 
                    var p2PUpdate = false;
                    foreach (VideoInputObjects toSet in bDict.Values.Cast<VideoInputObjects>())
                    {
                        // Objects without a property name list carry no changes and are skipped
                        // entirely.
                        if (toSet.GetPropertyNameList() == null) continue;
                        // P2P connections are not applied one by one; a single
                        // UpdateP2PConnections call per board follows the loop.
                        if (toSet.IsP2PVideoConnection)
                        {
                            p2PUpdate = true;
                        }
                        else if (toSet.IsVideoSensor)
                        {
                            var sensorPnl = toSet.GetPropertyNameList();
                            // If DigitalZoomEnable changed but DigitalZoomLevel did not, the level
                            // is added, so the sensor pushes both values together.
                            if (sensorPnl["DigitalZoomEnable"] != null && sensorPnl["DigitalZoomLevel"] == null)
                            {
                                sensorPnl.AddPropertyName("DigitalZoomLevel");
                            }
                            toSet.VSensorInstance.SetConfigToDestination(sensorPnl);
                            if (toSet.GetPropDesc("UseForPtzCommands") != null)
                            {
                                destinationUsePtzControlsMonitor = true;
                            }

                            // For the Maggie sensor, a FrameAverager change also reapplies
                            // DigitalInputFormat on the input the sensor refers to.
                            if (toSet.VSensorInstance.SensorType == VideoSensorType.s_Maggie_Sensor && sensorPnl["FrameAverager"] != null)
                            {
                                var inputPropNameList = new PropertyNameList(new[] { "DigitalInputFormat"});
                                toSet.VSensorInstance.Base.ReferencedVideoInput().SetConfigToDestination(inputPropNameList);
                            }
                        }
                        else if (toSet.IsVideoSource)
                        {
                            IVideoSource toSource = toSet.VSInstance;
                            var inputSource = toSource.Base.ReferencedVideoInput();
                            var tempProperty = toSet.GetPropDesc("KeyFrameInterval");
                            if (tempProperty != null)
                            {
                                // KeyFrameInterval is written to the source object directly, ahead
                                // of the SetConfigToDestination call that follows.
                                toSource.KeyFrameInterval = Convert.ToInt32(tempProperty.Value);
                            }
                            // A type change rebuilds the source in this order: clean up
                            // components, shut down, update the component name, reinitialize with
                            // its stream id, and re-register attributes. It then fires
                            // VideoSource/VideoSourceType with the input and the source.
                            if (toSet.GetPropDesc("VideoSourceType") != null)
                            {
                                toSource.CleanUpComponents();
                                toSource.Base.Shutdown();
                                toSource.UpdateComponentName();
                                toSource.Base.Initialize(toSource.StreamManagerStreamId);
                                m_SvcMgr.RegisterComponentAttributes(toSource);

                                var eventArgs = new EventManagerArgs(GetType().Name);
                                eventArgs.Args.Add("videoinput", inputSource);
                                eventArgs.Args.Add("videosource", toSource);
                                EventManager.GetInstance().Fire(this, "VideoInput/VideoSource/VideoSourceType", eventArgs);
                            }
                            // Runs for every changed source, after any rebuild above, so the new
                            // settings reach the rebuilt source.
                            toSource.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoMotionRoi)
                        {
                            toSet.VMInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoText)
                        {
                            toSet.VTInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoPrivacy)
                        {
                            toSet.VPInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoPtzPrivacy)
                        {
                            toSet.VPtzPInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoSensorText)
                        {
                            toSet.VSTInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoPtz)
                        {
                            var pnl = toSet.GetPropertyNameList();
                            // A change to any of these five properties re-registers the PTZ and
                            // clears the sensor-set monitor flag.
                            if (pnl["Enabled"] != null ||
                                pnl["ControlProtocol"] != null ||
                                pnl["SerialPortId"] != null ||
                                pnl["PtzId"] != null ||
                                pnl["PtzSubId"] != null)
                            {
                                destinationUsePtzControlsMonitor = false;
                                RegisterPtzVideoInput(toSet.VPTZInstance);
                            }
                            else
                            {
                                // Both spellings of the preset override property trigger the same
                                // override call.
                                if (pnl["OverrideMaximumNumberOfProgrammablePresets"] != null ||
                                pnl["OverridedMaximumNumberOfProgrammablePresets"] != null)
                                {
                                    OverrideMaximumNumberOfProgrammablePresets(toSet.VPTZInstance);
                                }
                            }
                        }
                        else if (toSet.IsVideoInput)
                        {
                            var toConfig = toSet.VIInstance;
                            var pnl = toSet.GetPropertyNameList();
                            var bid = (BoardInfoBoard)toConfig.BoardId;
                            // Input settings are pushed when the board can change standard on the
                            // fly, when Standard is not in the change, or when more than one
                            // property changed. For example, a change of Standard alone on a board
                            // without on-the-fly support is not pushed here.
                            if (BoardInfoWrapper.BoardSupportsOnTheFlyStandardChange(bid) || pnl["Standard"] == null || pnl.Count > 1)
                            {
                                toConfig.SetConfigToDestination(toSet.GetPropertyNameList());
                            }
                            // InputSelect and HdSensor changes queue their board for reboot unless
                            // it is boardMain; the Contains checks keep each board in the list
                            // once.
                            if (pnl["InputSelect"] != null)
                            {
                                if (bid != BoardInfoBoard.boardMain && !boardsToReboot.Contains(bid))
                                    boardsToReboot.Add(bid);
                            }
                            if (pnl["HdSensor"] != null)
                            {
                                if (bid != BoardInfoBoard.boardMain && !boardsToReboot.Contains(bid))
                                    boardsToReboot.Add(bid);
                            }
                            // Changes to format, aspect ratio, standard or input select reboot
                            // non-main NTSC-family boards and resend Enabled to each source on
                            // non-main Maggie-family boards.
                            if (pnl["DigitalInputFormat"] != null || pnl["DigitalInputAspectRatio"] != null || pnl["Standard"] != null || pnl["InputSelect"] != null)
                            {
                                if (bid != BoardInfoBoard.boardMain)
                                {
                                    if (BoardInfoWrapper.GetBoardFamily(bid) == BoardInfoBoardFamily.BoardFamilyNtsc)
                                    {
                                        if(!boardsToReboot.Contains(bid))
                                            boardsToReboot.Add(bid);
                                    }
                                    else if (BoardInfoWrapper.GetBoardFamily(bid) == BoardInfoBoardFamily.BoardFamilyMaggie)
                                    {
                                        var enabledPnl = new PropertyNameList(new[] { "Enabled" });
                                        foreach (var vs in toConfig.VideoSourceList)
                                        {
                                            vs.SetConfigToDestination(enabledPnl);
                                        }
                                    }
                                }

                                // On every board, a source whose resolution became invalid falls
                                // back to the first ResolutionList entry. For example,
                                // "1920x1080,1280x720" gives "1920x1080". The value is pushed at
                                // once except on NTSC-family boards.
                                var resPnl = new PropertyNameList(new[] { "Resolution" });
                                foreach (var vs in toConfig.VideoSourceList)
                                {
                                    if (!vs.IsCurrentResolutionValid())
                                    {
                                        vs.Resolution = vs.ResolutionList.Split(',')[0];
                                        if (BoardInfoWrapper.GetBoardFamily(bid) != BoardInfoBoardFamily.BoardFamilyNtsc)
                                        {
                                            vs.SetConfigToDestination(resPnl);
                                        }
                                    }
                                }
                                // The input's sensor, if any, then reapplies its configuration
                                // with a null property list.
                                toConfig.Base.GetVideoSensor()?.SetConfigToDestination(null);
                            }
                            // SecondEncoderSelect queues a reboot only for non-main NTSC-family
                            // boards.
                            if (pnl["SecondEncoderSelect"] != null)
                            {
                                if (bid != BoardInfoBoard.boardMain && BoardInfoWrapper.GetBoardFamily(bid) == BoardInfoBoardFamily.BoardFamilyNtsc && !boardsToReboot.Contains(bid))
                                    boardsToReboot.Add(bid);
                            }
                        }    
                        else if (toSet.IsVideoPtzCustomCommand)
                        {
                            toSet.VPtzCCInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }
                        else if (toSet.IsVideoInputIveMarking)
                        {
                            toSet.VIIMInstance.SetConfigToDestination(toSet.GetPropertyNameList());
                        }

                        // When set, the PTZ returned by GetVideoPtz(string.Empty) on this object's
                        // video input is registered.
                        if (destinationUsePtzControlsMonitor)
                        {
                            RegisterPtzVideoInput(toSet.VIInstance.Base.GetVideoPtz(string.Empty));
                        }
                    }
                    // Runs once per board, after all of that board's objects are applied.
                    if (p2PUpdate)
                    {
                        UpdateP2PConnections(BoardInfoBoard.boardInstance, P2PUpdateReason.P2PUpdateReasonVinAdded);
                    }
                }
                // Across all boards, inputs being disabled are processed before those being
                // enabled.
                disabled.ForEach(x => UpdateVideoSourcesEnabled(x));
                enabled.ForEach(x => UpdateVideoSourcesEnabled(x));
                // The standard change runs only after every board's properties are applied, and
                // only if the caller asked for it.
                if (applyVideoStandard)
                {
                    ChangeVideoStandard();
                }

                // Every input is visited, not only the changed ones; only those implementing
                // IManagedVideoAttribute recompute.
                foreach (var vin in m_VideoInputs.Values)
                {
                    var session = vin as IManagedVideoAttribute;
                    session?.ComputeOptimalManagedVideoAttributes();
                }

                // Reboots come last, after every other setting in the batch has been pushed.
                foreach (var brd in boardsToReboot)
                {
                    CpuManager.CpuManagerRpcReboot(brd, BoardInfoCpu.CpuDefault, 1);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown; objects after the failing one in the batch
                // are not applied.
                m_Logger.Log(TraceModule.ModuleService, ex);
            }
            finally
            {
                // Frees the single permit whether the batch succeeded or failed, letting the next
                // apply run.
                m_ApplyLock.Release();
            }
            
        }
    }
}
