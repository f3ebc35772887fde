/*
 * Drives a two-axis pan/tilt head over a CAN bus. It builds 11-bit standard identifiers that carry
 * a source node, a destination node and a 3-bit command, sends them through ICanBus, and turns the
 * controllers' replies into driver messages: ProcessIncomingData returns some of them, and
 * OnNewVirtualMessages publishes the rest. Initialize chooses transmit queues, sets receive
 * filters, registers custom commands and queries, then starts a pool thread that enables both
 * controllers. Heartbeat and that thread together set m_BusIsAlive, which gates most outgoing
 * traffic. The fwupdate command parses hex records, switches the filters to 29-bit bootloader
 * frames, flashes pan then tilt in acknowledged 256-byte blocks, and then restores normal
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Common;
using System.IO;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Keeps per-axis motion state (heading to a position target, or turning at a velocity) that
    /// Move, GotoPosition and ParseFeedback read and update, so each new command knows whether a
    /// stop frame must go out before it. Commands are written straight to the CAN bus, so every
    /// PtzCommandBufferList this class returns is an empty list from the pool.
    /// </summary>
    public class ZenvoniaCanPtzDriver : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
        #region class constants

        /// <summary>
        /// Node address of this host. It is the source of the standard-ID commands built here and
        /// the destination the receive filters accept replies for.
        /// </summary>
        private const int ENCODER_CTRL_ID = 1;
        /// <summary>
        /// Node addresses of the two motor controllers. GetQueueId maps them to transmit queues,
        /// and ConfigureRxFilters gives each one its own receive queue.
        /// </summary>
        private const int PAN_CTRL_ID = 2;
        private const int TILT_CTRL_ID = 3;

        /// <summary>
        /// Broadcast destination. The heartbeat this driver sends goes to it, and a command-7 frame
        /// that a controller addresses to it is read as that controller's heartbeat rather than as
        /// a parameter reply.
        /// </summary>
        private const int BCAST_CTRL_ID = 15;

        /// <summary>
        /// 3-bit command codes that GenerateId puts in the low bits of the identifier. PARAM_MSG_ID
        /// and HEARTBEAT_MSG_ID are both 0x07, so ProcessNormalMessage tells them apart only by the
        /// destination field.
        /// </summary>
        private const int STATUS_MSG_ID = 0x00;
        private const int SYSTEM_MSG_ID = 0x01;
        private const int FEEDBACK_MSG_ID = 0x02;
        private const int MOVE_MSG_ID = 0x03;
        private const int PARAM_MSG_ID = 0x07;
        private const int HEARTBEAT_MSG_ID = 0x07;

        /// <summary>
        /// The first three are low bytes of received 29-bit bootloader identifiers (status,
        /// confirm, error). The rest are complete 29-bit identifiers sent to a controller, and each
        /// of those is also the value its confirm reply must echo (see
        /// SendUpdateMessageAndWaitAck).
        /// </summary>
        private const int BOOTLOADER_STATUS_MSG_ID = 0x07;
        private const int BOOTLOADER_CONFIRM_MSG_ID = 0x01;
        private const int BOOTLOADER_ERROR_MSG_ID = 0x28;
        private const int BOOTLOADER_STARTUPDATE_MSG_ID = 0x10000002;
        private const int BOOTLOADER_ADDRESS_MSG_ID = 0x10000004;
        /// <summary>
        /// Each data-chunk identifier is this base ORed with the chunk index 0..36 inside a
        /// 256-byte block; see FillUpdateChunkMessage.
        /// </summary>
        private const int BOOTLOADER_DATACHUNK_MSG_ID_BASE = 0x11000000;
        private const int BOOTLOADER_END_OF_LINE_MSG_ID = 0x10000008;
        private const int BOOTLOADER_END_OF_FILE_MSG_ID = 0x10000020;

        /// <summary>
        /// ID_MASK 0x7F8 covers bits 3..10, which are exactly GenerateId's source field (0x780) and
        /// destination field (0x78), so a filter matches one sender/receiver pair with any command.
        /// ID_FWU_MASK drops the low byte of a 29-bit identifier, so both 0x10000007 and 0x10000001
        /// reduce to 0x10000000.
        /// </summary>
        private const int ID_MASK = 0x7F8;
        private const int ID_FWU_MASK = 0x1FFFFF00;

        /// <summary>
        /// Axis limits held as fractions: 50/360 is about 0.1389 and 200/360 about 0.5556. The two
        /// speed limits also scale percent speeds in ConvertVelocity and ConvertBackVelocity. All
        /// six are the starting values of the m_Max… profile fields and what the max-value queries
        /// report.
        /// </summary>
        private const double MAX_PAN_SPEED = 50 / 360.0;
        private const double MAX_TILT_SPEED = 50 / 360.0;
        private const double MAX_PAN_ACC = 200 / 360.0;
        private const double MAX_PAN_DEC = 200 / 360.0;
        private const double MAX_TILT_ACC = 200 / 360.0;
        private const double MAX_TILT_DEC = 200 / 360.0;

        /// <summary>
        /// Full-scale value of the three custom limit commands. 10000 keeps the constant limit,
        /// 5000 halves it and 0 gives zero.
        /// </summary>
        private const int MOTION_PROFILE_CUSTOM_SCALING = 10000;

        /// <summary>
        /// Argument key and values shared by the per-axis custom commands. CmdMotorState treats any
        /// value other than pan as tilt, while the limit commands ignore a value that is neither.
        /// </summary>
        private const string ARGUMENT_PANTILT_SELECT = "motor";
        private const string ARG_VALUE_PAN = "pan";
        private const string ARG_VALUE_TILT = "tilt";

        /// <summary>
        /// Name of the firmware-update custom command. FireFwUpdateEvent attaches it to every
        /// progress event.
        /// </summary>
        private const string CMD_FWUPDATE = "fwupdate";

        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_IS_PAN_ALIVE = IPtzControlDriverMessageType.IsPanAlive;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_MAX_ACCELERATION = IPtzControlDriverMessageType.PanMaxAcceleration;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_MAX_DECELERATION = IPtzControlDriverMessageType.PanMaxDeceleration;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_MAX_ACCELERATION = IPtzControlDriverMessageType.TiltMaxAcceleration;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_MAX_DECELERATION = IPtzControlDriverMessageType.TiltMaxDeceleration;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_MOTOR_TEMP = IPtzControlDriverMessageType.TiltMotorTemp;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_MAX_SPEED = IPtzControlDriverMessageType.PanMaxSpeed;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_MAX_SPEED = IPtzControlDriverMessageType.TiltMaxSpeed;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_SERIAL = IPtzControlDriverMessageType.PanSerial;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_SERIAL = IPtzControlDriverMessageType.TiltSerial;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_OFFSET = IPtzControlDriverMessageType.PanOffset;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_OFFSET = IPtzControlDriverMessageType.TiltOffset;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_IS_TILT_ALIVE = IPtzControlDriverMessageType.IsTiltAlive;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_MOTION_PROFILE = IPtzControlDriverMessageType.PanMotionProfile;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_MOTION_PROFILE = IPtzControlDriverMessageType.TiltMotionProfile;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_PAN_BOOTLOADER_VER = IPtzControlDriverMessageType.PanBootloaderVer;
        private const IPtzControlDriverMessageType QUERY_MESSAGE_TYPE_TILT_BOOTLOADER_VER = IPtzControlDriverMessageType.TiltBootloaderVer;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ZenvoniaCanPtzDriver"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="BufferListPool">The buffer list pool.</param>
        /// <param name="BufferPool">The buffer pool.</param>
        /// <param name="CanBus">The can bus.</param>
        public ZenvoniaCanPtzDriver(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool, ICanBus CanBus)
            : base("ptz.zenvoniacan", source, BufferListPool, BufferPool)
        {
            // Every frame this class sends or filters goes through this bus object, including the
            // bootloader traffic during an update.
            m_CanBus = CanBus;
            // m_BootstrapCompleted starts false, so the first BootstrapMessage call publishes a
            // BootstrapComplete message and later calls do not.
            m_RequirePosition = true;
            m_RequireBootstrap = true;
            m_BootstrapCompleted = false;

            // Each name matches a property below that carries a PropertyAttribute.
            AddPropertyRegInfo("HighestProgrammablePresetId");
            AddPropertyRegInfo("MaximumNumberOfPresets");
            AddPropertyRegInfo("MaximumNumberOfPresetTours");
            AddPropertyRegInfo("MaxPanSpeed");
            AddPropertyRegInfo("MaxTiltSpeed");
            AddPropertyRegInfo("MaxZoomSpeed");
            AddPropertyRegInfo("MaxFocusSpeed");
            AddPropertyRegInfo("LowerPresetId");
            AddPropertyRegInfo("HigherPresetId");
            AddPropertyRegInfo("HomePositionSupported");
            AddPropertyRegInfo("EFlipSupported");
            AddPropertyRegInfo("ReverseSupported");
            AddPropertyRegInfo("AuxiliarySupported");
            AddPropertyRegInfo("MaximumNumberOfAuxiliary");
            AddPropertyRegInfo("AnalogTypes");
            AddPropertyRegInfo("SupportsInstantaneousMovement");
            AddPropertyRegInfo("SupportsPositionQuerying");
            AddPropertyRegInfo("InterfaceUsed");
        }

        /// <summary>
        /// Gets the supported ptz features.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                // SupportsPositionQuerying is virtual and true here, so this driver reports
                // PanTilt plus PositionQuery. A derived class that returns false reports PanTilt
                // alone.
                PtzFeatures features = PtzFeatures.PanTilt;
                if (SupportsPositionQuerying)
                {
                    features |= PtzFeatures.PositionQuery;
                }
                return features;
            }
        }

        /// <summary>
        /// Gets the supported ptz move options.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                // Continuous moves are always offered. Absolute and relative moves are offered
                // only while positions can be queried, because GotoPosition targets rely on
                // ParseFeedback to see arrival.
                PtzMoveOptions options = PtzMoveOptions.Continuous;
                if (SupportsPositionQuerying)
                {
                    options |= PtzMoveOptions.Absolute | PtzMoveOptions.Relative;
                }
                return options;
            }
        }

        #endregion

        #region IPtzControlDriver Implementation

        /// <summary>
        /// Event called by the driver when there is new message available with +module functions which are not part of the regular syntax.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="ptzId">The ptz id.</param>
        /// <param name="ptzSubId">The PTZ sub id.</param>
        public void Initialize(int ptzId, int ptzSubId)
        {
            // Convert.ToUInt32 throws OverflowException for a negative ptzId, before any queue or
            // filter is set up.
            m_PtzId = Convert.ToUInt32(ptzId);

            // The defaults are pan 2, tilt 1 and other traffic 0. With exactly two transmit
            // queues, pan moves onto queue 1 beside tilt. With one or none, all traffic uses queue
            // 0. With three or more, the defaults stay. GetQueueId then routes system and
            // bootloader frames for each axis to these same queues.
            int queueCount = m_CanBus.GetBusCarateristics.TxQueueDepth.Count;
            if (queueCount < 3)
            {
                // See if we're missing just one.... i'll take it
                if (queueCount == 2)  
                {
                    m_PanMoveQueue = 1;
                }
                else
                {
                    m_PanMoveQueue = 0;
                    m_TiltMoveQueue = 0;
                }
            }

            // setup the rx filters
            ConfigureRxFilters();

            // register custom commands
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "emergencystop", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdEmergencyStop, Arguments = new Dictionary<string, IPtzCustomCommandArg>() });
            // Commands with no arguments get an empty dictionary. The delegate receives the parsed
            // Args and may set a wait time for the caller.
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "reset", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdReset, Arguments = new Dictionary<string, IPtzCustomCommandArg>() });
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "builtintest", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdBuildinTest, Arguments = new Dictionary<string, IPtzCustomCommandArg>() });
            // motorstate takes an axis and enable/disable, and CmdMotorState reads both from Args
            // under these same keys. Values outside the lists are expected to be refused by the
            // argument types before the delegate runs.
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "motorstate", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdMotorState, Arguments = new Dictionary<string, IPtzCustomCommandArg> {
                                                                                                                                                                                { ARGUMENT_PANTILT_SELECT, new PtzCustomArgEnum(ARGUMENT_PANTILT_SELECT, new List<string> { ARG_VALUE_PAN, ARG_VALUE_TILT }) },
                                                                                                                                                                                { ARGUMENT_ACTION, new PtzCustomArgEnum(ARGUMENT_ACTION, new List<string> { ARG_ACTION_ENABLE, ARG_ACTION_DISABLE }) }
                                                                                                                                                                             }});
            // The three limit commands take an axis and an integer 0..10000. The handler divides
            // that integer by MOTION_PROFILE_CUSTOM_SCALING to get a fraction of the constant
            // limit.
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "maximumvelocity", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdMaximumVelocity, Arguments = new Dictionary<string, IPtzCustomCommandArg> {
                                                                                                                                                                                { ARGUMENT_PANTILT_SELECT, new PtzCustomArgEnum(ARGUMENT_PANTILT_SELECT, new List<string> { ARG_VALUE_PAN, ARG_VALUE_TILT }) },
                                                                                                                                                                                { ARGUMENT_VALUE, new PtzCustomArgInt(ARGUMENT_VALUE, 0, MOTION_PROFILE_CUSTOM_SCALING) },
                                                                                                                                                                             }});
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "maximumacceleration", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdMaximumAcceleration, Arguments = new Dictionary<string, IPtzCustomCommandArg> {
                                                                                                                                                                                { ARGUMENT_PANTILT_SELECT, new PtzCustomArgEnum(ARGUMENT_PANTILT_SELECT, new List<string> { ARG_VALUE_PAN, ARG_VALUE_TILT }) },
                                                                                                                                                                                { ARGUMENT_VALUE, new PtzCustomArgInt(ARGUMENT_VALUE, 0, MOTION_PROFILE_CUSTOM_SCALING) },
                                                                                                                                                                             }});
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = "maximumdeceleration", CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdMaximumDeceleration, Arguments = new Dictionary<string, IPtzCustomCommandArg> {
                                                                                                                                                                                { ARGUMENT_PANTILT_SELECT, new PtzCustomArgEnum(ARGUMENT_PANTILT_SELECT, new List<string> { ARG_VALUE_PAN, ARG_VALUE_TILT }) },
                                                                                                                                                                                { ARGUMENT_VALUE, new PtzCustomArgInt(ARGUMENT_VALUE, 0, MOTION_PROFILE_CUSTOM_SCALING) },
                                                                                                                                                                             }});
            // fwupdate is registered with HasUpdates and a binary argument declared with 131072.
            // CmdFwUpdate base64-decodes that argument and fires progress events from 0 to 100
            // while the update runs.
            RegisterCustomCommand(new CustomPtzCommandInfo() { CommandName = CMD_FWUPDATE, CmdCategory = PtzCustomCommandCategory.Operation, GenerateDelegate = CmdFwUpdate, HasUpdates = true, Arguments = new Dictionary<string, IPtzCustomCommandArg> {
                                                                                                                                                                                                  {ARGUMENT_DATA, new PtzCustomArgBin(ARGUMENT_DATA, 131072) },
                                                                                                                                                                                              }});

            // Register Custom Queries
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "ispanalive", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryIsAlive, 
                                                           QueryType = PtzCustomQueryType.Response, 
                                                           QueryMessageType = IPtzControlDriverMessageType.IsPanAlive,
                                                           StaleTime = 1000});

            // Both alive queries use QueryIsAlive, which tells pan from tilt by the message type
            // it is called with. It answers from cached flags without any bus traffic.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "istiltalive", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryIsAlive, 
                                                           QueryType = PtzCustomQueryType.Response, 
                                                           QueryMessageType = IPtzControlDriverMessageType.IsTiltAlive,
                                                           StaleTime = 1000});

            // Motor status queries only send a status request. The answer comes back later through
            // ProcessIncomingData and ParseStatus as a PanMotorStatus or TiltMotorStatus message.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panmotorstatus", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanMotorStatus, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanMotorStatus,
                                                           StaleTime = 1000});

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltmotorstatus", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltMotorStatus, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltMotorStatus,
                                                           StaleTime = 1000});

            // Velocity queries send the feedback request, whose reply ParseFeedback turns into
            // both a position and a velocity message. They have the shortest stale time here, 75.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panvelocity", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanVelocity, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanVelocity,
                                                           StaleTime = 75});

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltvelocity", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltVelocity, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltVelocity,
                                                           StaleTime = 75});

            // Max velocity, acceleration and deceleration queries publish the class constants at
            // once through OnNewVirtualMessages; nothing is sent on the bus.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxpanvelocity", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxPanVelocity, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanMaxSpeed });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxtiltvelocity", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxTiltVelocity, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltMaxSpeed });

            // Version queries send both the MSB and LSB parameter reads, and ParseParameterAccess
            // joins the two halves when they arrive close together.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panversion", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanVersion, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanFirmwareVer});

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltversion", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltVersion, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltFirmwareVer });
    
            // Both offset queries use FillQueryPanOffsetMessage; only the destination node
            // differs.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panoffset", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanOffset, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanOffset });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltoffset", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltOffset, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltOffset });

            // Motion-profile queries publish the current m_Max… fields, which the custom limit
            // commands change, with no bus traffic.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panmotionprofile",
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanMotionProfile, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanMotionProfile, 
                                                           StaleTime = new TimeSpan(0, 30, 0).Milliseconds });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltmotionprofile",
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltMotionProfile, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltMotionProfile, 
                                                           StaleTime = new TimeSpan(0, 30, 0).Milliseconds });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxpanacceleration", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxPanAcceleration, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanMaxAcceleration  });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxpandeceleration", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxPanDeceleration, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanMaxDeceleration });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxtiltacceleration", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxTiltAcceleration, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltMaxAcceleration });
        
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "maxtiltdeceleration", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryMaxTiltDeceleration, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltMaxDeceleration });

            // The bootloader version is one parameter read. ParseParameterAccess prints its four
            // value bytes as a dotted string.
            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "panbootloaderversion", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryPanBootloaderVersion, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.PanBootloaderVer });

            RegisterCustomQuery(new CustomPtzQueryInfo() { QueryName = "tiltbootloaderversion", 
                                                           QueryCategory = PtzCustomCommandCategory.Operation, 
                                                           GenerateDelegate = QueryTiltBootloaderVersion, 
                                                           QueryType = PtzCustomQueryType.Automatic, 
                                                           QueryMessageType = IPtzControlDriverMessageType.TiltBootloaderVer });

            // Time to initialize
            m_InitTreadWaitEvent.Reset();
            // The wait event is reset before the thread starts, so InitThread's back-off waits run
            // their full length until Shutdown or PerformUpdate sets the event to wake it.
            m_InitThreadRunning = true;

            var threadManager = ThreadManager.GetInstance();
            // InitThread runs on a system pool thread, and its id is kept so Shutdown and
            // PerformUpdate can stop it. Until the thread has enabled both controllers,
            // m_Initialized stays false, so m_BusIsAlive is false and Move, GotoPosition and the
            // bus queries send nothing.
            m_InitThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "ZenvoniaInit", InitThread, true, null);
        }
        public override void Shutdown()
        {
            // Blocks while a firmware update runs, so the controllers are not disabled in the
            // middle of flashing. It polls every 250 ms with no upper limit.
            while (m_UpdateInProgress)
            {
                Thread.Sleep(250);
            }

            // kill the init tread before we shutdown the controllers
            if (-1 != m_InitThreadId)
            {
                // Clearing the flag and setting the event make InitThread leave its loop at the
                // next check instead of finishing a back-off wait of up to 5000. StopThread is
                // then given 150 and the id is cleared so it is not stopped twice.
                m_InitThreadRunning = false;
                m_InitTreadWaitEvent.Set();

                ThreadManager.GetInstance().StopThread(m_InitThreadId, 150);
                m_InitThreadId = -1;
            }

            // Tilt, then pan, receive a Disable system command on their move queues. After that
            // the bus goes into configuration mode, where it stays.
            ShutdownController(TILT_CTRL_ID);
            ShutdownController(PAN_CTRL_ID);

            // change the bus mode
            var result = m_CanBus.SetMode(CanBusMode.Configuration);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtzDriver.Shutdown Unable to change can bus mode to Configuration ({0})", result);
            }
        }

        /// <summary>
        /// Gets the protocol.
        /// </summary>
        /// <value>
        /// The protocol.
        /// </value>
        public PtzProtocol Protocol { get { return PtzProtocol.zenvoniacan; } }
        /// <summary>
        /// Gets the ptz id.
        /// </summary>
        /// <value>
        /// The ptz id.
        /// </value>
        public int PtzId {
            get {
                // The value was stored unsigned by Initialize; casting back gives the same
                // non-negative id.
                return (int)m_PtzId;
            }
        }

        /// <summary>
        /// Gets the PTZ sub id (not used in Zenvonia CAN driver).
        /// </summary>
        /// <value>
        /// The PTZ sub id.
        /// </value>
        public int PtzSubId
        {
            get
            {
                // This driver has no sub-address, so the sub id passed to Initialize is not kept.
                return 0;
            }
        }

        /// <summary>
        /// Gets the addon.
        /// </summary>
        /// <value>
        /// The addon.
        /// </value>
        public string Addon
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Gets the highest programmable preset id.
        /// </summary>
        /// <value>
        /// The highest programmable preset id.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int HighestProgrammablePresetId
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets the maximum number of presets.
        /// </summary>
        /// <value>
        /// The maximum number of presets.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaximumNumberOfPresets
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets the maximum number of preset tours.
        /// </summary>
        /// <value>
        /// The maximum number of preset tours.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaximumNumberOfPresetTours
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets or sets the maximum pan speed.
        /// </summary>
        /// <value>
        /// The maximum pan speed.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaxPanSpeed
        {
            get
            {
                // Fixed at 255; the setter discards its value.
                return 255;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets or sets the maximum tilt speed.
        /// </summary>
        /// <value>
        /// The maximum tilt speed.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaxTiltSpeed
        {
            get
            {
                // Fixed at 255 like the pan value; the setter discards its value.
                return 255;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets or sets the maximum zoom speed.
        /// </summary>
        /// <value>
        /// The maximum zoom speed.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaxZoomSpeed
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets or sets the maximum focus speed.
        /// </summary>
        /// <value>
        /// The maximum focus speed.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaxFocusSpeed
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets or sets the lower preset identifier.
        /// </summary>
        /// <value>
        /// The lower preset identifier.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int LowerPresetId
        {
            get
            {
                // Both preset bounds start at 0 and nothing in this class changes them, so
                // PresetRange also reports 0 and 0.
                return m_LowerPresetId;
            }
        }
        /// <summary>
        /// Gets or sets the higher preset identifier.
        /// </summary>
        /// <value>
        /// The higher preset identifier.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int HigherPresetId
        {
            get
            {
                return m_HigherPresetId;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [home position supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [home position supported]; otherwise, <c>false</c>.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.homesupported", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public bool HomePositionSupported
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [electronic image flip supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [electronic image flip supported]; otherwise, <c>false</c>.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public bool EFlipSupported
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [reverse supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [reverse supported]; otherwise, <c>false</c>.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.reversesupported", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public bool ReverseSupported
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [auxiliary supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [auxiliary supported]; otherwise, <c>false</c>.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public bool AuxiliarySupported
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets the maximum number of auxiliary.
        /// </summary>
        /// <value>
        /// The maximum number of auxiliary.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public int MaximumNumberOfAuxiliary
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        ///  Gets a value indicating if the driver is capable of querying the current PTZ position
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User)]
        public virtual bool SupportsPositionQuerying
        {
            get
            {
                // Always true in this class. SupportedPtzFeatures and SupportedPtzMoveOptions read
                // it, so an override here changes both.
                return true;
            }
        }
        /// <summary>
        /// Gets the interface used.
        /// </summary>
        /// <value>
        /// The interface used.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.interfaceused", HttpServiceName = "io", ServiceName = "PtzManager", IsPublic = true, IsExportable = false, ReadAccess = IonRole.User)]
        public virtual PtzInterface InterfaceUsed
        {
            get
            {
                return PtzInterface.serialport;
            }
        }

        /// <summary>
        /// Sets the home position.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer SetHomePosition()
        {
            // Home position is reported as unsupported, so no buffer is built and null is
            // returned.
            return null;
        }
        /// <summary>
        /// Moves to home position.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }

        /// <summary>
        /// Move the camera
        /// </summary>
        /// <param name="moveCommands">The move commands.</param>
        /// <param name="pan">The pan speed, negative is left</param>
        /// <param name="tilt">The tilt speed, negative is down</param>
        /// <param name="zoomCommands">The zoom commands.</param>
        /// <param name="zoom">The zoom speed, negative is zoom out</param>
        /// <returns>
        /// PtzCommandBufferList
        /// </returns>
        /// <remarks>
        /// if velocity > .1 then a position command is cancelled
        /// if there is a move velocity currently present and one of the 4 left right command is in the set moveCommands then only that movement is changed
        /// </remarks>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            // An axis gets a stop frame unless it is named in moveCommands. The checks below clear
            // the flag for named axes and set it again when a named axis is still heading to a
            // position.
            bool shouldCancel = true;
            bool shouldCancelTilt = true;

            // While the bus is not alive, nothing is taken from the bus or sent, and an empty list
            // is returned.
            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            // pre get some tx messages
            var msgCancelPan = m_CanBus.GetEmptyMessage();
            var msgCancelTilt = m_CanBus.GetEmptyMessage();
            var msgMovePanVel = m_CanBus.GetEmptyMessage();
            var msgMoveTiltVel = m_CanBus.GetEmptyMessage();

            List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();
            try
            {
                if ((null != msgCancelPan) && (null != msgCancelTilt) && (null != msgMovePanVel) && (null != msgMoveTiltVel))
                {
                    // Percent speeds become the controller's signed 16-bit velocity through
                    // ConvertVelocity, capped by the current custom limit. Example: pan 50 with
                    // the default limit gives 0.5 × 0.1389 × 4096 ≈ 284.44, which rounds to 284.
                    short panVel = ConvertVelocity(pan, MAX_PAN_SPEED, m_MaxPanVelocity);
                    short tiltVel = ConvertVelocity(tilt, MAX_TILT_SPEED, m_MaxTiltVelocity);

                    if (((moveCommands & PtzMoveCommand.LeftMove)      != 0) ||
                        ((moveCommands & PtzMoveCommand.RightMove)     != 0))
                    {
                        shouldCancel = false;
                    }
                    if (((moveCommands & PtzMoveCommand.DownMove)      != 0) ||
                        ((moveCommands & PtzMoveCommand.UpMove)        != 0))
                    {
                        shouldCancelTilt = false;
                    }

                    // Direction is applied after scaling, so pan and tilt are taken as magnitudes.
                    // LeftMove and DownMove negate the result, so 284 becomes -284.
                    if ((moveCommands & PtzMoveCommand.LeftMove) != 0)
                    {
                        panVel = (short)-panVel;

                    }
                    if ((moveCommands & PtzMoveCommand.DownMove) != 0)
                    {
                        tiltVel = (short)-tiltVel;

                    }

                    // test to see if we're currently moving to a preset and if we got a move command, if so we have to stop the preset and change into velocity mode
                    if (!shouldCancel && m_IsPanMovingToPos)
                    {
                        shouldCancel = true;
                    }
                    if (!shouldCancelTilt && m_IsTiltMovingToPos)
                    {
                        shouldCancelTilt = true;
                    }

                    if (shouldCancel)
                    {
                        // cancel any pending pan movements
                        FillMoveCancelMessage(msgCancelPan, ENCODER_CTRL_ID, PAN_CTRL_ID, m_PanMoveQueue);
                        MsgList.Add(msgCancelPan);
                        if (m_LogLevel >= (int)TraceLevel.TLVL_VERBOSE)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Move Stop Pan");
                        }
                        // Nulling the local records that MsgList now owns the frame, so the catch
                        // block releases it once, through MsgList, and not twice.
                        msgCancelPan = null;

                        // Both motion flags clear, so a later GotoPosition on this axis does not
                        // send a redundant cancel.
                        m_IsPanMovingCont = false;
                        m_IsPanMovingToPos = false;
                    }
                    else
                    {
                        // Not needed: the axis is continuing at a velocity, and the new velocity
                        // frame simply replaces the old speed.
                        m_CanBus.ReleaseMessage(msgCancelPan);
                        msgCancelPan = null;
                    }

                    if (shouldCancelTilt)
                    {
                        // cancel any pending tilt movements
                        FillMoveCancelMessage(msgCancelTilt, ENCODER_CTRL_ID, TILT_CTRL_ID, m_TiltMoveQueue);
                        MsgList.Add(msgCancelTilt);
                        if (m_LogLevel >= (int)TraceLevel.TLVL_VERBOSE)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Move Stop Tilt");
                        }
                        msgCancelTilt = null;

                        m_IsTiltMovingCont = false;
                        m_IsTiltMovingToPos = false;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgCancelTilt);
                        msgCancelTilt = null;
                    }

                    string dbgPanVel = string.Empty;
                    string dbgTiltVel = string.Empty;

                    if (((moveCommands & PtzMoveCommand.LeftMove)      != 0) ||
                        ((moveCommands & PtzMoveCommand.RightMove)     != 0))
                    {
                        // Example: LeftMove at pan 50 gives -284, which is 0xFEE4. It is stored
                        // low byte first, so Data[3] = 0xE4 and Data[4] = 0xFE, and the debug text
                        // reads FEE4.
                        FillMoveVelMessage(msgMovePanVel, ENCODER_CTRL_ID, PAN_CTRL_ID, panVel, m_PanMoveQueue);
                        MsgList.Add(msgMovePanVel);
                        dbgPanVel = string.Format("{0:X2}{1:X2}", msgMovePanVel.Data[4], msgMovePanVel.Data[3]);
                        msgMovePanVel = null;

                        // The continuous flag makes the next GotoPosition on this axis send a
                        // cancel before its position target.
                        m_IsPanMovingCont = true;
                    }
                    else
                    {
                        // The axis is not named, so no velocity is sent; its cancel above already
                        // stopped it.
                        m_CanBus.ReleaseMessage(msgMovePanVel);
                        msgMovePanVel = null;
                    }

                    if (((moveCommands & PtzMoveCommand.DownMove)      != 0) ||
                        ((moveCommands & PtzMoveCommand.UpMove)        != 0))
                    {
                        FillMoveVelMessage(msgMoveTiltVel, ENCODER_CTRL_ID, TILT_CTRL_ID, tiltVel, m_TiltMoveQueue);
                        MsgList.Add(msgMoveTiltVel);
                        dbgTiltVel = string.Format("{0:X2}{1:X2}", msgMoveTiltVel.Data[4], msgMoveTiltVel.Data[3]);
                        msgMoveTiltVel = null;

                        m_IsTiltMovingCont = true;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgMoveTiltVel);
                        msgMoveTiltVel = null;
                    }

                    // Logs both the input percents and the encoded velocity words, so a wrong
                    // scale shows up directly in the trace.
                    if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Move Speeds ({0}, {1}) -> ({2}, {3}) msg cnt {4}", pan, dbgPanVel, tilt, dbgTiltVel, MsgList.Count);
                    }

                    // send the messages
                    IonResult result = m_CanBus.SendMessges(MsgList);
                    // A failed send is only logged. The motion flags were already updated as
                    // though the frames had gone out.
                    if (result != IonResult.Success)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz Move unable to send message ({0})", result);
                    }
                }
                else
                {
                    // If any of the four frames could not be obtained, none is sent and the ones
                    // that were obtained go back to the bus; ReleaseTxMessage skips nulls.
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Move unable to get empty tx message");
                    ReleaseTxMessage(ref msgCancelPan);
                    ReleaseTxMessage(ref msgCancelTilt);
                    ReleaseTxMessage(ref msgMovePanVel);
                    ReleaseTxMessage(ref msgMoveTiltVel);
                }
            }
            catch (Exception ex)
            {
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Move exception {0}", ex);
                }

                // In the catch block, locals that are still non-null were never handed to MsgList,
                // and MsgList holds the rest, so together they cover every frame obtained.
                if (null != msgCancelPan)
                {
                    ReleaseTxMessage(ref msgCancelPan);
                }
                if (null != msgCancelTilt)
                {
                    ReleaseTxMessage(ref msgCancelTilt);
                }
                if (null != msgMovePanVel)
                {
                    ReleaseTxMessage(ref msgMovePanVel);
                }
                if (null != msgMoveTiltVel)
                {
                    ReleaseTxMessage(ref msgMoveTiltVel);
                }

                // release any claimed messages too
                if (MsgList.Count > 0)
                {
                    // The lambda's ref nulls only its own copy; MsgList is discarded after this,
                    // so that does no harm.
                    MsgList.ForEach(x => ReleaseTxMessage(ref x));
                }
            }

            // Commands went straight to the bus, so the list checked out here carries no buffers.
            return m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Move the camera witjh iris and focus
        /// </summary>
        /// <param name="moveCommands">The move commands.</param>
        /// <param name="pan">The pan speed, negative is left</param>
        /// <param name="tilt">The tilt speed, negative is down</param>
        /// <param name="zoomCommands">The zoom commands.</param>
        /// <param name="zoom">The zoom speed, negative is zoom out</param>
        /// <param name="focusCommands">The focus commands.</param>
        /// <param name="focus">The focus speed, negative is near</param>
        /// <param name="irisCommand">The iris command.</param>
        /// <param name="iris">The iris speed, positive is brighter</param>
        /// <returns>
        /// PtzCommandBufferList
        /// </returns>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            // Focus and iris arguments are dropped; only the pan/tilt part is acted on.
            return Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }
        /// <summary>
        /// Sets the iris.
        /// </summary>
        /// <param name="irisCommand">The iris command.</param>
        /// <param name="iris">The iris speed, positive is brighter</param>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            // There is no iris hardware behind this driver, so an empty list is returned.
            return m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Sets the zoom.
        /// </summary>
        /// <param name="zoomCommand">The zoom command.</param>
        /// <param name="zoom">The zoom speed, negative is zoom out</param>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            return m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Sets the zoomquery response.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }
        /// <summary>
        /// Sets the focus.
        /// </summary>
        /// <param name="focusCommand">The focus command.</param>
        /// <param name="speed">The speed.</param>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            return m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Presets the range.
        /// </summary>
        /// <param name="lowerPresetId">The lower preset id.</param>
        /// <param name="higherPresetId">The higher preset id.</param>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            // Copies the stored bounds, which stay 0 in this class.
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }
        /// <summary>
        /// Gotoes the preset.
        /// </summary>
        /// <param name="presetId">The preset id.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            return null;
        }
        /// <summary>
        /// Sets the preset.
        /// </summary>
        /// <param name="presetId">The preset id.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            return null;
        }
        /// <summary>
        /// Clears the preset.
        /// </summary>
        /// <param name="presetId">The preset id.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            return null;
        }
        /// <summary>
        /// Sends the key pad command.
        /// </summary>
        /// <param name="keypadCommands">The keypad commands.</param>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }
        /// <summary>
        /// Raws the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer RawCommand(string command)
        {
            return null;
        }
        /// <summary>
        /// Sets the type of the camera.
        /// </summary>
        /// <param name="cameraType">Type of the camera.</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }
        /// <summary>
        /// Triggers the auto focus.
        /// </summary>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }
        /// <summary>
        /// Autoes the focus.
        /// </summary>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }
        /// <summary>
        /// Autoes the iris.
        /// </summary>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList AutoIris()
        {
            return null;
        }
        /// <summary>
        /// Autoes the focus off.
        /// </summary>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }
        /// <summary>
        /// Autoes the iris off.
        /// </summary>
        /// <returns>PtzCommandBufferList</returns>
        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }
        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }
        /// <summary>
        /// Queries the position.
        /// </summary>
        /// <returns></returns>
        public virtual PtzCommandBufferList QueryPosition()
        {
            // Like Move, nothing is sent unless the bus is alive.
            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            // get some messages
            var msgPanPosReq = m_CanBus.GetEmptyMessage();
            var msgTiltPosReq = m_CanBus.GetEmptyMessage();

            if ((null != msgPanPosReq) && (null != msgTiltPosReq))
            {
                List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();

                // Feedback requests for both axes go on the shared other queue rather than the
                // move queues. Each reply passes through ParseFeedback and yields a position and a
                // velocity message.
                FillGetFeedbackMessage(msgPanPosReq, ENCODER_CTRL_ID, PAN_CTRL_ID, m_OtherQueue);
                MsgList.Add(msgPanPosReq);

                FillGetFeedbackMessage(msgTiltPosReq, ENCODER_CTRL_ID, TILT_CTRL_ID, m_OtherQueue);
                MsgList.Add(msgTiltPosReq);

                if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPosition");
                }

                // send the messages
                var result = m_CanBus.SendMessges(MsgList, 150);
                // This send, unlike the one in Move, is given 150 as its bound.
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz QueryPosition unable to send message ({0})", result);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz QueryPosition unable to get empty tx message");
                // ReleaseTxMessage ignores null, so only the frame that was actually obtained goes
                // back.
                ReleaseTxMessage(ref msgPanPosReq);
                ReleaseTxMessage(ref msgTiltPosReq);
            }

            return m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Queries the sensor position.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }
        /// <summary>
        /// Processes the incoming data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataLen">The data length.</param>
        /// <param name="decodedMessages">The decoded messages.</param>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Raw byte streams do not apply to this CAN driver; decoding happens in the
            // ICanBusRxMessage overload.
            decodedMessages = null;
        }

        /// <summary>
        /// Processes the incoming data.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        /// <param name="decodedMessages">The decoded messages.</param>
        public override void ProcessIncomingData(ICanBusRxMessage rxMessage, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Stays null unless at least one driver message is decoded, so callers see null rather
            // than an empty list.
            decodedMessages = null;

            try
            {
                var MsgList = new List<IPtzControlDriverMessage>();

                // only handle packets not address to the bus (cmd ctrl acks for example)
                if (!rxMessage.MessageId.IsExtended)
                {
                    // Standard 11-bit frames are controller traffic and may produce driver
                    // messages. Extended 29-bit frames come from the bootloader during a firmware
                    // update and are queued for the update thread, never returned.
                    ProcessNormalMessage(rxMessage, MsgList);
                }
                else
                {
                    ProcessBootloaderMessage(rxMessage);
                }

                if (MsgList.Count > 0)
                {
                    // Assigned last, so an exception above always leaves decodedMessages null.
                    decodedMessages = MsgList;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the frame id and size and then swallowed, so one
                // bad frame does not stop the receive path.
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("Message ID {0:X} dataSize {1}", rxMessage.MessageId.Id, rxMessage.DataSize));
                m_Logger.Log(TraceModule.BUSSTANDARD, ex);
            }
        }

        /// <summary>
        /// The new api for goto position using the preset-position hash structure for the driver 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            // An axis absent from Values gets a stop frame, so a pan-only goto also cancels any
            // tilt movement.
            bool shouldCancelPan = true;
            bool shouldCancelTilt = true;

            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            // nothing to do if we have neither a pan nor a tilt command
            if (!Values.ContainsKey(PtzPositionElement.PtzPositionElement_Pan) && !Values.ContainsKey(PtzPositionElement.PtzPositionElement_Tilt))
            {
                return m_CmdListPool.Checkout();
            }

            // pre get some tx messages
            var msgCancelPan = m_CanBus.GetEmptyMessage();
            var msgCancelTilt = m_CanBus.GetEmptyMessage();
            var msgMovePanPos = m_CanBus.GetEmptyMessage();
            var msgMoveTiltPos = m_CanBus.GetEmptyMessage();

            List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();
            try
            {
                if ((null != msgCancelPan) && (null != msgCancelTilt) && (null != msgMovePanPos) && (null != msgMoveTiltPos))
                {
                    bool shouldMovePan = false;
                    bool shouldMoveTilt = false;

                    // change the cancel based on what commands are issued
                    if (Values.ContainsKey(PtzPositionElement.PtzPositionElement_Pan))
                    {
                        shouldCancelPan = false;
                        shouldMovePan = true;
                    }
                    if (Values.ContainsKey(PtzPositionElement.PtzPositionElement_Tilt))
                    {
                        shouldCancelTilt = false;
                        shouldMoveTilt = true;
                    }

                    if (shouldMovePan )
                    {
                        // test if we need to abort a movement
                        if (m_IsPanMovingToPos || m_IsPanMovingCont)
                        {
                            shouldCancelPan = true;
                        }
                    }
                    if (shouldMoveTilt)
                    {
                        // test if we need to abort a movement
                        if (m_IsTiltMovingToPos || m_IsTiltMovingCont)
                        {
                            shouldCancelTilt = true;
                        }
                    }

                    // handle the cancels
                    if (shouldCancelPan)
                    {
                        // cancel any pending pan movements
                        FillMoveCancelMessage(msgCancelPan, ENCODER_CTRL_ID, PAN_CTRL_ID, m_PanMoveQueue);
                        MsgList.Add(msgCancelPan);
                        msgCancelPan = null;
                        if (m_LogLevel >= (int)TraceLevel.TLVL_VERBOSE)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz GotoPosition Stop Pan");
                        }
                        // Both flags clear here. For an axis that is about to get a target, the
                        // position flag is set again below.
                        m_IsPanMovingCont = false;
                        m_IsPanMovingToPos = false;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgCancelPan);
                        msgCancelPan = null;
                    }

                    if (shouldCancelTilt)
                    {
                        // cancel any pending tilt movements
                        FillMoveCancelMessage(msgCancelTilt, ENCODER_CTRL_ID, TILT_CTRL_ID, m_TiltMoveQueue);
                        MsgList.Add(msgCancelTilt);
                        msgCancelTilt = null;
                        if (m_LogLevel >= (int)TraceLevel.TLVL_VERBOSE)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz GotoPosition Stop Tilt");
                        }
                        m_IsTiltMovingCont = false;
                        m_IsTiltMovingToPos = false;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgCancelTilt);
                        msgCancelTilt = null;
                    }

                    string dbgPanPos = string.Empty;
                    string dbgTiltPos = string.Empty;

                    // handle the moves
                    if (shouldMovePan)
                    {
                        // Example: pan 9000 becomes 9000 / 36000 × 8192 = 2048 (0x0800), which is
                        // sent as Data[3] = 0x00 and Data[4] = 0x08.
                        var panPosition = ConvertPosition(Values[PtzPositionElement.PtzPositionElement_Pan]);
                        FillMovePosMessage(msgMovePanPos, ENCODER_CTRL_ID, PAN_CTRL_ID, panPosition, m_PanMoveQueue);
                        MsgList.Add(msgMovePanPos);
                        dbgPanPos = string.Format("{0:X2}{1:X2}", msgMovePanPos.Data[4], msgMovePanPos.Data[3]);
                        msgMovePanPos = null;
                        // ParseFeedback clears this when the axis reports zero velocity. The next
                        // Move or GotoPosition cancel also clears it.
                        m_IsPanMovingToPos = true;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgMovePanPos);
                        msgMovePanPos = null;
                    }

                    if (shouldMoveTilt)
                    {
                        var tiltPosition = ConvertPosition(Values[PtzPositionElement.PtzPositionElement_Tilt]);
                        FillMovePosMessage(msgMoveTiltPos, ENCODER_CTRL_ID, TILT_CTRL_ID, tiltPosition, m_TiltMoveQueue);
                        MsgList.Add(msgMoveTiltPos);
                        dbgTiltPos = string.Format("{0:X2}{1:X2}", msgMoveTiltPos.Data[4], msgMoveTiltPos.Data[3]);
                        msgMoveTiltPos = null;
                        m_IsTiltMovingToPos = true;
                    }
                    else
                    {
                        m_CanBus.ReleaseMessage(msgMoveTiltPos);
                        msgMoveTiltPos = null;
                    }

                    // Logs the requested values next to the encoded words, so a scaling problem is
                    // visible in one line.
                    if (m_LogLevel >= (int)TraceLevel.TLVL_FUNCS)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz GotoPosition ({0}, {1}) -> ({2} {3}) msg cnt {4}",
                                        shouldMovePan ? Values[PtzPositionElement.PtzPositionElement_Pan].ToString() : string.Empty,
                                        dbgPanPos,
                                        shouldMoveTilt ? Values[PtzPositionElement.PtzPositionElement_Tilt].ToString() : string.Empty,
                                        dbgTiltPos,
                                        MsgList.Count);
                    }

                    // send the messages
                    IonResult result = m_CanBus.SendMessges(MsgList);
                    if (result != IonResult.Success)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz GotoPosition unable to send message ({0})", result);
                    }
                }
                else
                {
                    // Same all-or-nothing frame handling as Move: with any frame missing, none is
                    // sent and the rest are released.
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Move unable to get empty tx message");
                    ReleaseTxMessage(ref msgCancelPan);
                    ReleaseTxMessage(ref msgCancelTilt);
                    ReleaseTxMessage(ref msgMovePanPos);
                    ReleaseTxMessage(ref msgMoveTiltPos);
                }
            }
            catch (Exception ex)
            {
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz GotoPosition exception {0}", ex);
                }

                if (null != msgCancelPan)
                {
                    ReleaseTxMessage(ref msgCancelPan);
                }
                if (null != msgCancelTilt)
                {
                    ReleaseTxMessage(ref msgCancelTilt);
                }
                if (null != msgMovePanPos)
                {
                    ReleaseTxMessage(ref msgMovePanPos);
                }
                if (null != msgMoveTiltPos)
                {
                    ReleaseTxMessage(ref msgMoveTiltPos);
                }

                // release any claimed messages too
                if (MsgList.Count > 0)
                {
                    MsgList.ForEach(x => ReleaseTxMessage(ref x));
                }
            }

            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Queries the version.
        /// </summary>
        /// <returns></returns>
        public virtual PtzCommandBufferList QueryVersion()
        {
            // Nothing is sent here. Controller versions are read through the panversion and
            // tiltversion custom queries.
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Driver only
        /// Sets the north.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        /// <summary>
        /// Driver only
        /// Clears the north.
        /// </summary>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary> 
        /// Driver only
        /// Gets the Pan limits.
        /// </summary>
        /// <param name="LeftLimit">The left limit.</param>
        /// <param name="RigthLimit">The rigth limit.</param>
        /// <returns>true;value is valid , false;value is invalid </returns>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = 0;
            RigthLimit = 0;
            
            // false tells the caller that the zeroed outputs are not valid limits.
            return false;
        }

        /// <summary>
        /// Driver only
        /// Gets the Tilt limits.
        /// </summary>
        /// <param name="UpLimit">The up limit.</param>
        /// <param name="DownLimit">The down limit.</param>
        /// <returns>true;value is valid , false;value is invalid </returns>
        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = 0;
            DownLimit = 0;

            // false marks the zeroed outputs as not valid.
            return false;
        }

        /// <summary>
        /// Driver only
        /// Gets the step angle.
        /// </summary>
        /// <param name="PanStep">The pan step.</param>
        /// <param name="TiltStep">The tilt step.</param>
        /// <returns>true;value is valid , false;value is invalid </returns>
        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = 0;
            TiltStep = 0;

            // false marks the zeroed outputs as not valid.
            return false;
        }

        /// <summary>
        /// Driver only
        /// Gets Iris timeout in milliseconds
        /// </summary>
        /// <returns>milliseconds</returns>
        public int GetIrisTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Auxiliaries the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="setAuxiliary">if set to <c>true</c> [set auxiliary].</param>
        /// <param name="persist">if set to <c>true</c> [persist].</param>
        /// <returns>PtzCommandBuffer</returns>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }

        /// <summary>
        /// Send the heartbeat command this is mandated by us not a driver thing
        /// </summary>
        /// <returns></returns>
        public override IPtzCommandBuffer Heartbeat()
        {
            // if the plc lost the heartbeat then it has to reinit so let's check if we're alive every 2 seconds to give us the best chance of recovery
            var now = DateTime.UtcNow;
            // After a failed send, retries are throttled to one per BUS_CHECK_INTERVAL_MS (2000).
            // While the heartbeat is healthy, one goes out on every call.
            if (!m_HeartbeatOk)
            {
                if ((now - m_BusLastCheck).TotalMilliseconds < BUS_CHECK_INTERVAL_MS)
                {
                    return null;
                }
            }

            // No heartbeat during a firmware update, so the only normal-ID traffic on the bus is
            // what the update itself sends.
            if(m_UpdateInProgress)
            {
                return null;
            }

            // Refreshed only when a send is actually attempted, so the 2000 throttle counts from
            // the last attempt.
            m_BusLastCheck = now;

            var msgHeartBeat = m_CanBus.GetEmptyMessage();
            if (msgHeartBeat != null)
            {
                msgHeartBeat.MessageId.IsExtended = false;
                // GenerateId(1, 15, 7) = 0x80 | 0x78 | 0x07 = 0x0FF. The single data byte is the
                // rolling counter.
                msgHeartBeat.MessageId.Id = GenerateId(ENCODER_CTRL_ID, BCAST_CTRL_ID, HEARTBEAT_MSG_ID);
                msgHeartBeat.Rtr = false;
                msgHeartBeat.DataSize = 1;
                msgHeartBeat.Data[0] = (byte)m_HeartBeatCount;
                msgHeartBeat.QueueId = m_OtherQueue;

                // The counter runs 0..255 and wraps: after 255 is sent, the next heartbeat sends
                // 0.
                m_HeartBeatCount++;
                if (m_HeartBeatCount >= 256)
                {
                    m_HeartBeatCount = 0;
                }

                // send this message immediately 
                var result = m_CanBus.SendMessges(new List<ICanBusTxMessage>{ msgHeartBeat }, 250);
                // A failed send marks the heartbeat bad, which also clears m_BusIsAlive and stops
                // Move, GotoPosition and the bus queries. A success restores the bus only if
                // initialization has also finished.
                if (result != IonResult.Success)
                {
                    if (m_HeartbeatOk)
                    {
                        // Warn only on the transition from healthy; repeated failures while
                        // already unhealthy are logged at info level below.
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz Heartbeat unable to send message ({0})", result);
                    }
                    else
                    {
                        // don't issue warnings if we know we have a missing control
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Heartbeat unable to send message ({0})", result);
                    }
                    UpdateHeatbeatState(false);
                }
                else
                {
                    if (!m_HeartbeatOk)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Heartbeat Success");
                    }
                    UpdateHeatbeatState(true);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz Heartbeat unable to get empty tx message");
            }

            // check how old our last hear beat is
            now = DateTime.UtcNow;
            // Controller liveness comes from the controllers' own heartbeats, which
            // ProcessNormalMessage timestamps. Example: with m_DeadTimeoutMs at 500, a pan
            // heartbeat last seen 650 ms ago marks pan absent. ParseFeedback sets it present again
            // on the next feedback frame.
            var elapsed = (int)(now - m_LastPanHb).TotalMilliseconds;
            if (m_PanPresent && (elapsed > m_DeadTimeoutMs))
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Pan is unresponsive ({0})", elapsed);
                m_PanPresent = false;
            }
            elapsed = (int)(now - m_LastTiltHb).TotalMilliseconds;
            if (m_TiltPresent && (elapsed > m_DeadTimeoutMs))
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Tilt is unresponsive ({0})", elapsed);
                m_TiltPresent = false;
            }

            // The heartbeat was sent directly on the bus, so there is no buffer to return.
            return null;
        }

        /// <summary>
        /// Send the bootstrap message this allows the controller specific drivers to issues and settings / requests
        /// </summary>
        /// <returns></returns>
        public override IPtzCommandBuffer BootstrapMessage()
        {
            // Publishes BootstrapComplete only on the first call; with no subscriber the message
            // is dropped.
            if (m_BootstrapCompleted == false)
            {
                var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.BootstrapComplete,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = 0
                };
                OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });
            }
            m_BootstrapCompleted = true;

            return null;
        }

        /// <summary>
        /// Emergency stop the PTZ control motors (motors stay enabled)
        /// </summary>
        /// <param name="Args"></param>
        /// <param name="WaitTimeMs"></param>
        /// <returns></returns>
        public PtzCommandBufferList CmdEmergencyStop(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            // Tells the caller to wait 5 after this command, as the other custom commands do.
            WaitTimeMs = 5;

            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz CmdEmergencyStop");
            }

            var msg = m_CanBus.GetEmptyMessage();
            if (msg != null)
            {
                byte[] data = new byte[1];
                // Addressed to destination 0 with command 0 and one zero byte, which gives
                // identifier GenerateId(1, 0, 0) = 0x080. It uses the shared other queue instead
                // of a move queue.
                FillMessage(msg, ENCODER_CTRL_ID, 0, 0, m_OtherQueue, data);
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "CmdEmergencyStop");
                }
                var result = m_CanBus.SendMessges(new List<ICanBusTxMessage> { msg });
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdEmergencyStop unable to send message ({0})", result);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdEmergencyStop unable to get Tx buffer");
            }
            return Buffers;
        }

        /// <summary>
        /// Reset the PTZ controls
        /// </summary>
        /// <param name="Args"></param>
        /// <param name="WaitTimeMs"></param>
        /// <returns></returns>
        public PtzCommandBufferList CmdReset(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz CmdReset");
            }

            List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();
            // Sends one Reset system command per controller, each on that controller's own queue.
            // A controller whose frame could not be obtained is skipped, and the remaining frames
            // still go out in one send.
            List<int> DestList = new List<int>() { PAN_CTRL_ID, TILT_CTRL_ID };
            foreach (var dest in DestList)
            {
                var msg = m_CanBus.GetEmptyMessage();
                if (msg != null)
                {
                    FillSysCmdMessage(msg, ENCODER_CTRL_ID, dest, SystemCmd.Reset, GetQueueId(dest));
                    if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "CmdReset {0}:{1} on {2}", ENCODER_CTRL_ID, SystemCmd.Reset, dest);
                    }
                    MsgList.Add(msg);
                }
                else
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdReset {0} unable to get Tx buffer", dest);
                }
            }
            var result = m_CanBus.SendMessges(MsgList);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdReset unable to send message ({0})", result);
            }

            return Buffers;
        }

        /// <summary>
        /// Perform PTZ control buit in test
        /// </summary>
        /// <param name="Args"></param>
        /// <param name="WaitTimeMs"></param>
        /// <returns></returns>
        public PtzCommandBufferList CmdBuildinTest(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz CmdBuildinTest");
            }

            List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();
            List<int> DestList = new List<int>() { PAN_CTRL_ID, TILT_CTRL_ID };
            foreach (var dest in DestList)
            {
                var msg = m_CanBus.GetEmptyMessage();
                if (msg != null)
                {
                    // Same pattern as CmdReset, using PerformBits (system byte 1).
                    FillSysCmdMessage(msg, ENCODER_CTRL_ID, dest, SystemCmd.PerformBits, GetQueueId(dest));
                    if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "CmdBuildinTest {0}:{1} on {2}", ENCODER_CTRL_ID, SystemCmd.PerformBits, dest);
                    }
                    MsgList.Add(msg);
                }
                else
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdBuildinTest {0} unable to get Tx buffer", dest);
                }
            }

            var result = m_CanBus.SendMessges(MsgList);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdBuildinTest unable to send message ({0})", result);
            }
            return Buffers;
        }

        /// <summary>
        /// Enable/Disable PTZ motor
        /// </summary>
        /// <param name="Args"></param>
        /// <param name="WaitTimeMs"></param>
        /// <returns></returns>
        public PtzCommandBufferList CmdMotorState(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            // Indexing Args throws KeyNotFoundException if either argument is missing; the caller
            // is expected to have validated them against the registered schema.
            string which = Args[ARGUMENT_PANTILT_SELECT];
            string action = Args[ARGUMENT_ACTION];

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz CmdMotorState {0} {1}", which, action);
            }
            // Anything but enable means disable, and anything but pan targets tilt.
            bool enable = (action == ARG_ACTION_ENABLE) ? true : false;
            var dest = (which == ARG_VALUE_PAN) ? PAN_CTRL_ID : TILT_CTRL_ID;
            var msg = m_CanBus.GetEmptyMessage();
            if(msg != null)
            {
                // System byte 3 enables and 2 disables (SystemCmd).
                FillSysCmdMessage(msg, ENCODER_CTRL_ID, dest, enable ? SystemCmd.Enable : SystemCmd.Disable, GetQueueId(dest));
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "CmdMotorState {0} on {1}", action, which);
                }

                var result = m_CanBus.SendMessges(new List<ICanBusTxMessage> { msg });
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdMotorState unable to send message ({0})", result);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "CmdMotorState unable to get Tx buffer");
            }

            return Buffers;
        }

        /// <summary>
        /// Changes only the local velocity limit that ConvertVelocity caps against, then publishes
        /// the new profile. No bus frame is sent, and the bus state is not checked.
        /// </summary>
        public PtzCommandBufferList CmdMaximumVelocity(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            string which = Args[ARGUMENT_PANTILT_SELECT];
            // Int32.Parse throws FormatException on text that is not a number.
            int value = Int32.Parse(Args[ARGUMENT_VALUE]);

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, String.Format("ZenvoniaCanPtz CmdMaximumVelocity {0} {1}", which, value));
            }
            if (which == ARG_VALUE_PAN)
            {
                // Example: value 5000 gives 0.1389 × 5000 / 10000 ≈ 0.0694, so a 100 % pan request
                // is capped at 0.0694 × 4096 ≈ 284 instead of 569.
                m_MaxPanVelocity = MAX_PAN_SPEED * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.PanMotionProfile);
            }
            else if (which == ARG_VALUE_TILT)
            {
                m_MaxTiltVelocity = MAX_TILT_SPEED * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.TiltMotionProfile);
            }

            return Buffers;
        }

        /// <summary>
        /// The acceleration limit is stored and published in the motion profile; this class does
        /// not send it to the controllers.
        /// </summary>
        public PtzCommandBufferList CmdMaximumAcceleration(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            string which = Args[ARGUMENT_PANTILT_SELECT];
            int value = Int32.Parse(Args[ARGUMENT_VALUE]);

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, String.Format("ZenvoniaCanPtz CmdMaximumAcceleration {0} {1}", which, value));
            }

            if (which == ARG_VALUE_PAN)
            {
                // Example: value 2500 gives 0.5556 × 2500 / 10000 ≈ 0.1389.
                m_MaxPanAcceleration = MAX_PAN_ACC * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.PanMotionProfile);
            }
            else if (which == ARG_VALUE_TILT)
            {
                m_MaxTiltAcceleration = MAX_TILT_ACC * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.TiltMotionProfile);
            }

            return Buffers;
        }

        /// <summary>
        /// The deceleration limit is stored and published in the motion profile, scaled the same
        /// way as acceleration.
        /// </summary>
        public PtzCommandBufferList CmdMaximumDeceleration(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffers = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            string which = Args[ARGUMENT_PANTILT_SELECT];
            int value = Int32.Parse(Args[ARGUMENT_VALUE]);

            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, String.Format("ZenvoniaCanPtz CmdMaximumDeceleration {0} {1}", which, value));
            }

            if (which == ARG_VALUE_PAN)
            {
                // Example: value 10000 restores the constant 0.5556.
                m_MaxPanDeceleration = MAX_PAN_DEC * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.PanMotionProfile);
            }
            else if (which == ARG_VALUE_TILT)
            {
                m_MaxTiltDeceleration = MAX_TILT_DEC * value / MOTION_PROFILE_CUSTOM_SCALING;
                GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType.TiltMotionProfile);
            }

            return Buffers;
        }

        /// <summary>
        /// Runs the whole update on the caller's thread before returning: decode, parse, stop and
        /// disable the controllers, flash pan then tilt, then restore the filters and restart
        /// initialization. Progress events mark each stage from 0 to 100.
        /// </summary>
        public PtzCommandBufferList CmdFwUpdate(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            var commandBufferList = m_CmdListPool.Checkout();

            // first step is to parse out and process firmware update file
            FireFwUpdateEvent(0);
            // Convert.FromBase64String throws FormatException on invalid text. That happens before
            // m_UpdateInProgress is set, so heartbeats continue.
            byte[] rawData = Convert.FromBase64String(Args[ARGUMENT_DATA]);
            FireFwUpdateEvent(5);

            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver CmdFwUpdate Processing Data");
            // Set before parsing so Heartbeat stays silent and Shutdown waits. The finally clears
            // it even if the update throws.
            m_UpdateInProgress = true;
            try
            {
                var dataSections = ProcessUpdateData(rawData);
                FireFwUpdateEvent(10);

                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver CmdFwUpdate Start");
                // A null result means the hex text failed validation. No stop, reset or flashing
                // happens then, though progress 100 is still fired below.
                if (dataSections != null)
                {
                    PerformUpdate(dataSections);
                }
            }
            finally
            {
                m_UpdateInProgress = false;
            }
            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver CmdFwUpdate Done");
            FireFwUpdateEvent(100);

            return commandBufferList;
        }

        public PtzCommandBufferList QueryIsAlive(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryIsAlive {0}", MessageType);
            }

            // Alive means the bus is alive and that axis has been seen present. Any type other
            // than IsPanAlive reads the tilt flag.
            var controllerPresent = m_BusIsAlive;
            if (MessageType == IPtzControlDriverMessageType.IsPanAlive)
            {
                controllerPresent &= m_PanPresent;
            }
            else
            {
                controllerPresent &= m_TiltPresent;
            }

            // create/publish the message
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = controllerPresent
            };
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryPanMotorStatus(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanMotorStatus");
            }

            // Sends one status request to pan on the other queue. The reply comes back
            // asynchronously through ParseStatus.
            return GenericQueryBuilder(MessageType, PAN_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction>{FillGetStatusMessage}, (int)TraceLevel.TLVL_DEBUGLOGGING);
        }

        public PtzCommandBufferList QueryTiltMotorStatus(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryTiltMotorStatus");
            }

            // Tilt version of the status request; ParseStatus also reads the overuse byte for
            // tilt.
            return GenericQueryBuilder(MessageType, TILT_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction> { FillGetStatusMessage }, (int)TraceLevel.TLVL_DEBUGLOGGING);
        }

        public PtzCommandBufferList QueryPanVelocity(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanVelocity");
            }

            // Uses the feedback request, so the reply yields both position and velocity messages.
            // Logging uses the full-debug threshold because this query runs often.
            return GenericQueryBuilder(MessageType, PAN_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction> { FillGetFeedbackMessage }, (int)TraceLevel.TLVL_FULLDBG);
        }

        public PtzCommandBufferList QueryTiltVelocity(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryTiltVelocity");
            }

            return GenericQueryBuilder(MessageType, TILT_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction> { FillGetFeedbackMessage }, (int)TraceLevel.TLVL_FULLDBG);
        }

        public PtzCommandBufferList QueryMaxPanVelocity(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxPanVelocity");
            }
            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_PAN_SPEED.ToString()
            };
            // Reports the constant MAX_PAN_SPEED as a string, whatever CmdMaximumVelocity has set.
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage>{ statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryMaxTiltVelocity(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxTiltVelocity");
            }
            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_TILT_SPEED.ToString()
            };
            // Reports the constant MAX_TILT_SPEED as a string.
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryPanVersion(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanVersion");
            }

            // Both halves are requested in one send, MSB first. A version is published only when
            // the second reply lands within 100 ms of the first.
            return GenericQueryBuilder(MessageType, PAN_CTRL_ID, m_OtherQueue, 
                                       new List<CanMessageFillFunction> { FillQueryVersionMsbMessage, FillQueryVersionLsbMessage }, 1);
        }


        public PtzCommandBufferList QueryTiltVersion(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryTiltVersion");
            }

            return GenericQueryBuilder(MessageType, TILT_CTRL_ID, m_OtherQueue, 
                                       new List<CanMessageFillFunction> { FillQueryVersionMsbMessage, FillQueryVersionLsbMessage }, 1);
        }

        public PtzCommandBufferList QueryPanOffset(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanOffset");
            }

            // The reply is decoded in ParseParameterAccess as a signed 16.16 fixed-point value.
            return GenericQueryBuilder(MessageType, PAN_CTRL_ID, m_OtherQueue, 
                                       new List<CanMessageFillFunction> { FillQueryPanOffsetMessage }, 1);
        }

        public PtzCommandBufferList QueryTiltOffset(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanOffset");
            }

            // Same offset read sent to the tilt controller; the reply source makes it a TiltOffset
            // message.
            return GenericQueryBuilder(MessageType, TILT_CTRL_ID, m_OtherQueue, 
                                       new List<CanMessageFillFunction> { FillQueryPanOffsetMessage }, 1);
        }

        public PtzCommandBufferList QueryPanMotionProfile(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanMotionProfile");
            }

            // Reports the current m_Max… pan profile values; no bus frame is sent.
            GenerateAndSendMotionProfileResult(MessageType);
            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryTiltMotionProfile(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryTiltMotionProfile");
            }

            // Reports the current tilt profile values; no bus frame is sent.
            GenerateAndSendMotionProfileResult(MessageType);
            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryMaxPanAcceleration(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxPanAcceleration");
            }

            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_PAN_ACC.ToString()
            };
            // A constant default is published whatever CmdMaximumAcceleration has stored.
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryMaxPanDeceleration(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxPanDeceleration");
            }

            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_PAN_DEC.ToString()
            };
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryMaxTiltAcceleration(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxTiltAcceleration");
            }

            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_TILT_ACC.ToString()
            };

            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryMaxTiltDeceleration(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryMaxTiltDeceleration");
            }

            // return a default value.
            var statusMsg = new BasePtzControlDriver.BaseControlerMessage()
            {
                m_MessageType = MessageType,
                m_Timestamp = DateTime.UtcNow,
                m_Value = MAX_TILT_DEC.ToString()
            };

            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { statusMsg });

            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList QueryPanBootloaderVersion(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryPanBootloaderVersion");
            }

            // A single BootloaderVersion parameter read; ParseParameterAccess formats the reply.
            return GenericQueryBuilder(MessageType, PAN_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction> { FillQueryBootloaderVersionMsbMessage }, 1);
        }

        public PtzCommandBufferList QueryTiltBootloaderVersion(IPtzControlDriverMessageType MessageType)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz QueryTiltBootloaderVersion");
            }

            return GenericQueryBuilder(MessageType, TILT_CTRL_ID, m_OtherQueue, new List<CanMessageFillFunction> { FillQueryBootloaderVersionMsbMessage }, 1);
        }
        #endregion

        #region Internal Message Processing

        /// <summary>
        /// Generates the and send motion profile result.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        private void GenerateAndSendMotionProfileResult(IPtzControlDriverMessageType messageType)
        {
            // The message's Value is the profile object, whose ToString gives
            // velocity;acceleration;deceleration.
            var message = new MotionProfileControlerMessage()
            {
                m_MessageType = messageType,
                m_Timestamp = DateTime.UtcNow
            };
            // Any type other than PanMotionProfile reports the tilt limits.
            if (messageType == IPtzControlDriverMessageType.PanMotionProfile)
            {
                message.m_Profile = new MotionProfileControlerMessage.MotionProfile()
                {
                    MaxVelocity = m_MaxPanVelocity,
                    MaxAcceleration = m_MaxPanAcceleration,
                    MaxDeceleration = m_MaxPanDeceleration
                };
            }
            else
            {
                message.m_Profile = new MotionProfileControlerMessage.MotionProfile()
                {
                    MaxVelocity = m_MaxTiltVelocity,
                    MaxAcceleration = m_MaxTiltAcceleration,
                    MaxDeceleration = m_MaxTiltDeceleration
                };
            }
            // Delivered through OnNewVirtualMessages; with no subscriber the profile is dropped.
            OnNewVirtualMessages?.Invoke(new List<IPtzControlDriverMessage> { message });
        }
        /// <summary>
        /// Fires the fw update event.
        /// </summary>
        /// <param name="progress">The progress.</param>
        private void FireFwUpdateEvent(int progress)
        {
            // Each event carries the driver source, the progress value and the fwupdate command
            // name, and is fired as Ptz/CommandProgress under PTZ.
            var eventArgs = new EventManagerArgs(m_Source);
            eventArgs.Args.Add("progress", progress);
            eventArgs.Args.Add("command", CMD_FWUPDATE);
            EventManager.GetInstance().Fire("PTZ", "Ptz/CommandProgress", eventArgs);
        }

        /// <summary>
        /// Processes the regular Zenvonia can message.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        /// <param name="msgList">The message list.</param>
        private void ProcessNormalMessage(ICanBusRxMessage rxMessage, List<IPtzControlDriverMessage> msgList)
        {
            int src = 0;
            int dst = 0;
            int cmd = 0;

            // Example: identifier 0x10A splits into source 2 (pan), destination 1 (this host) and
            // command 2 (feedback).
            ParseMessageId(rxMessage.MessageId.Id, ref src, ref dst, ref cmd);

            switch (cmd)
            {
                case FEEDBACK_MSG_ID: // MotorControlCommand
                    {
                        if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive FEEDBACK_MSG_ID from {0}", src);
                        }
                        ParseFeedback(rxMessage, src, msgList);
                        break;
                    }
                case HEARTBEAT_MSG_ID:
                    {
                        // Command 7 to the broadcast address is a controller heartbeat. Command 7
                        // to any other destination is a parameter reply.
                        if (dst == BCAST_CTRL_ID)
                        {
                            if (m_LogLevel >= (int)TraceLevel.TLVL_SPAM)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive HEARTBEAT_MSG_ID from {0}", src);
                            }

                            if (src == PAN_CTRL_ID)
                            {
                                // The arrival time feeds the m_DeadTimeoutMs check in Heartbeat,
                                // even when the frame carries no counter byte.
                                m_LastPanHb = DateTime.UtcNow;
                                if (rxMessage.DataSize > 0)
                                {
                                    // The expected counter is the last value plus 1, wrapping past
                                    // 255 to 0. Example: last 10 and received 14 logs 3 missed.
                                    // Received 12 is not logged, because the gap must exceed 1.
                                    // The first frame after start (last -1) is never logged.
                                    int msgCounter = rxMessage.Data[0];
                                    var expectedMsgCounter = m_LastPanCnt + 1;
                                    if (expectedMsgCounter > 0xff)
                                    {
                                        expectedMsgCounter = 0;
                                    }

                                    if ((expectedMsgCounter != msgCounter) &&
                                        (-1 != m_LastPanCnt) &&
                                        ((msgCounter - expectedMsgCounter) > 1))
                                    {
                                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_COMMDBG, "ZenvoniaCanPtz PAN_CTRL_ID missed packets {0}", msgCounter - expectedMsgCounter);
                                    }
                                    // The received value becomes the new base even after a gap, so
                                    // one loss is reported once.
                                    m_LastPanCnt = msgCounter;
                                }
                            }
                            else if (src == TILT_CTRL_ID)
                            {
                                // Tilt heartbeats are tracked the same way with their own counter
                                // and time.
                                m_LastTiltHb = DateTime.UtcNow;
                                if (rxMessage.DataSize > 0)
                                {
                                    int msgCounter = rxMessage.Data[0];
                                    var expectedMsgCounter = m_LastTiltCnt + 1;
                                    if (expectedMsgCounter > 0xff)
                                    {
                                        expectedMsgCounter = 0;
                                    }

                                    if ((expectedMsgCounter != msgCounter) && 
                                        (-1 != m_LastTiltCnt) && 
                                        ((msgCounter - expectedMsgCounter) > 1))
                                    {
                                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_COMMDBG, "ZenvoniaCanPtz TILT_CTRL_ID missed packets {0}", msgCounter - expectedMsgCounter);
                                    }
                                    m_LastTiltCnt = msgCounter;
                                }
                            }
                        }
                        else
                        {
                            ParseParameterAccess(rxMessage, src, msgList);
                        }
                        break;
                    }
                case STATUS_MSG_ID:
                    {
                        if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive STATUS_MSG_ID from {0}", src);
                        }
                        ParseStatus(rxMessage, src, msgList);
                        break;
                    }
                // MOVE and SYSTEM replies, and any other command, are only logged.
                default:
                    {
                        if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive {0} from {1}", cmd, src);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Processes the incoming zenvonia bootloader can messages.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        private void ProcessBootloaderMessage(ICanBusRxMessage rxMessage)
        {

            // the Zenvonia bootloader sends out broadcast messages
            // so the lower command byte needs to be masked off
            uint id = rxMessage.MessageId.Id & ID_FWU_MASK;

            // The low byte selects the reply type; for example 0x10000001 gives command 1, a
            // confirm.
            int command = (int)rxMessage.MessageId.Id & 0xff;

            // Create the message object
            BootloaderMsg Msg = null;


            // see if this is a bootloader message
            if (id == 0x10000000u)
            {
                // process the bootloader response
                switch (command)
                {
                    case BOOTLOADER_STATUS_MSG_ID:
                        {
                            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive Boot Status");
                            }

                            // Status replies must carry 6 bytes: node, mode and four version
                            // parts. Any other size is logged and dropped.
                            if (rxMessage.DataSize != 6)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Boot Status Error Invalid Size {0}", rxMessage.DataSize));
                            }
                            else
                            {
                                int nodeId = rxMessage.Data[0];
                                int mode = rxMessage.Data[1];
                                var ver = new Version(rxMessage.Data[2], rxMessage.Data[3], rxMessage.Data[4], rxMessage.Data[5]);
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Boot Status node x{0:X2} mode x{1:X2} version {2}", nodeId, mode, ver));
                                Msg = new BootloaderMsgBootInit(nodeId, mode, ver);
                            }
                            break;
                        }

                    case BOOTLOADER_CONFIRM_MSG_ID:
                        {
                            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive Confirm");
                            }

                            if (rxMessage.DataSize != 4)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Boot Confirm Error Invalid Size {0}", rxMessage.DataSize));
                            }
                            else
                            {
                                // Four bytes little-endian; for example 02 00 00 10 gives
                                // 0x10000002, the start-update acknowledgement.
                                int response = (rxMessage.Data[0] | (rxMessage.Data[1] << 8) | (rxMessage.Data[2] << 16) | (rxMessage.Data[3] << 24));
                                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                                {
                                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Confirm data {0:X8}", response));
                                }

                                Msg = new BootloaderMsgConfirm(response);
                            }
                            break;

                        }
                    case BOOTLOADER_ERROR_MSG_ID:
                        {
                            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive Boot Error");
                            }

                            if (rxMessage.DataSize != 1)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Boot Error Error Invalid Size {0}", rxMessage.DataSize));
                            }
                            else
                            {
                                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                                {
                                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtz Boot Error data {0:X2}", rxMessage.Data[0]));
                                }

                                // The single byte is cast to the ErrorCode flags, so 0x05 reads as
                                // BadStartLine | BadEndLine.
                                Msg = new BootloaderMsgError(rxMessage.Data[0]);
                            }
                            break;
                        }
                    default:
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive Boot {0}", command);
                            break;
                        }
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz Receive Boot unknown message Id{0}", rxMessage.MessageId.Id);
            }

            // if we decoded a message then queue it up
            if (Msg != null)
            {
                // The update thread reads this queue through WaitForInitMessage and
                // WaitForAckMessage, and UpdateDevice clears it before each controller.
                m_BootMsgQueue.Enqueue(Msg);
            }
        }

        #endregion

        #region Firmware Updating

        /// <summary>
        /// Hand-off between the receive path, which produces decoded bootloader replies, and the
        /// firmware-update thread, which blocks on them.
        /// </summary>
        private ModifiableBlockingQueue<BootloaderMsg> m_BootMsgQueue = new ModifiableBlockingQueue<BootloaderMsg>();

        /// <summary>
        /// Performs the update.
        /// </summary>
        /// <param name="dataSections">Data sections.</param>
        private void PerformUpdate(List<BootloaderUpdateDataSection> dataSections)
        {
            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver PerformUpdate Stopping");

            // first step it to stop any movements that are currently on going
            bool stopped = FwUpdateStop();
            FireFwUpdateEvent(11);

            // unload drivers
            if (stopped)
            {
                // kill the init tread before we shutdown the controllers
                if (-1 != m_InitThreadId)
                {
                    m_InitThreadRunning = false;
                    m_InitTreadWaitEvent.Set();

                    ThreadManager.GetInstance().StopThread(m_InitThreadId, 150);
                    m_InitThreadId = -1;
                }

                // Clearing the init state drops m_BusIsAlive, so Move, GotoPosition and the bus
                // queries send nothing until InitThread succeeds again.
                UpdateInitState(false);

                ShutdownController(PAN_CTRL_ID);
                ShutdownController(TILT_CTRL_ID);
            }
            FireFwUpdateEvent(12);

            if (stopped)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver PerformUpdate Reconfiguring Filters");
                // From here on, only extended frames 0x100000xx reach ProcessIncomingData, so
                // controller heartbeats and feedback stop arriving until ConfigureRxFilters runs
                // again.
                FwUpdateConfigureRxFilters();
                FireFwUpdateEvent(13);

                // update each of the 2 controllers
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver PerformUpdate Updating Pan");
                // Progress bands: pan covers 15..54 and tilt 55..94, each laid out in UpdateDevice
                // as base to base + 39.
                UpdateDevice(PAN_CTRL_ID, dataSections, 15);
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver PerformUpdate Updating Tilt");
                UpdateDevice(TILT_CTRL_ID, dataSections, 55);
                FireFwUpdateEvent(95);

                // restore the old filter
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtzDriver PerformUpdate Setting Back Filters");
                // The normal filters go back before the init thread restarts, so its status
                // replies can be received.
                ConfigureRxFilters();
                FireFwUpdateEvent(96);

                // Time to initialize
                m_InitTreadWaitEvent.Reset();
                m_InitThreadRunning = true;

                var threadManager = ThreadManager.GetInstance();
                // Same start sequence as Initialize. InitThread sets m_Initialized again once both
                // controllers answer and are enabled.
                m_InitThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "ZenvoniaInit", InitThread, true, null);
                FireFwUpdateEvent(97);


            }

        }

        /// <summary>
        /// Processes the updated data and generates the fw data structures needed for upload to the controller.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <returns>An updated list of updated sections.</returns>
        private List<BootloaderUpdateDataSection> ProcessUpdateData(byte[] rawData)
        {
            // Results stays null unless the text is read through to its end with no rejected line;
            // any failure or exception returns null, and CmdFwUpdate then skips flashing.
            List<BootloaderUpdateDataSection> Results = null;
            var dataSections = new List<BootloaderUpdateDataSection>();
            try
            {
                using (var stream = new MemoryStream(rawData, false))
                {
                    using (var sr = new StreamReader(stream))
                    {
                        bool keepGoing = true;
                        var dataChunks = new List<byte[]>();
                        BootloaderUpdateDataSection currSection = null;
                        int currAddr = 0;
                        int lineNum = 0;
                        bool stopProcessing = false;
                        // Each line is a hex record of the form ':' + count(2) + address(4) +
                        // type(2) + data + checksum(2) in hex digits. Only data (00) and end (01)
                        // records are accepted, so addresses stay within 16 bits.
                        while (keepGoing && !sr.EndOfStream)
                        {
                            // ReadLine strips line endings. An empty line makes line[0] throw
                            // before the length test, and the outer catch turns that into a null
                            // result.
                            string line = sr.ReadLine();

                            // start : size{2} address{4} content checksum{2}
                            if ((line[0] != ':') || (line.Length < 11))
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_ERROR, string.Format("ProcessUpdateData Start of line {0} not what expected ({1}) or too short ({2})", lineNum, line[0], line.Length));
                                keepGoing = false;
                            }

                            int size = 0;
                            if (keepGoing)
                            {
                                // The length check is 11 fixed characters plus two per data byte;
                                // for example count 02 needs exactly 15 characters.
                                size = int.Parse(line.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                                int expectedSize = 11 + size * 2;
                                if (line.Length != expectedSize)
                                {
                                    keepGoing = false;
                                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_ERROR, string.Format("ProcessUpdateData Line {0} size invalid ({1} != {2})", lineNum, line.Length, expectedSize));
                                }
                            }

                            if (keepGoing)
                            {
                                int fieldType = int.Parse(line.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
                                // An end record is accepted only as the last line. It completes
                                // the open section, which CompleteSection pads to a whole 256-byte
                                // block.
                                if (fieldType == 01) // EOF
                                {
                                    if (!sr.EndOfStream)
                                    {
                                        keepGoing = false;
                                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_ERROR, string.Format("ProcessUpdateData End record before end of file at line {0}", lineNum));
                                    }
                                    else
                                    {
                                        CompleteSection(currSection, dataChunks);
                                        stopProcessing = true;
                                    }

                                }
                                else if (fieldType != 00)
                                {
                                    keepGoing = false;
                                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_ERROR, string.Format("ProcessUpdateData Unexpected record type ({0:X2}) at line {1}", fieldType, lineNum));
                                }
                            }

                            if (keepGoing && !stopProcessing)
                            {
                                // A new section starts when this record is not contiguous with the
                                // previous one, or when no section exists yet.
                                int nextAddr = int.Parse(line.Substring(3, 4), System.Globalization.NumberStyles.HexNumber);

                                // sanity check
                                if ((nextAddr != currAddr) || (currSection == null))
                                {
                                    if (currSection != null)
                                    {
                                        // the system works in 256 byte section at 0xff pad
                                        int overFill = (currSection.Size & 0xff);
                                        // Example: a section holding 0x130 bytes has overFill
                                        // 0x30, so 0xD0 bytes of 0xFF bring it to 0x200 before it
                                        // is completed.
                                        if (overFill != 0)
                                        {
                                            int fillerSize = 0x100 - overFill;
                                            var filler = new byte[fillerSize];
                                            for (int i = 0; i < fillerSize; i++)
                                            {
                                                filler[i] = 0xff;
                                            }
                                            currSection.Size += fillerSize;
                                            dataChunks.Add(filler);
                                        }

                                        // complete the section
                                        CompleteSection(currSection, dataChunks);
                                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_COMMDBG, string.Format("ProcessUpdateData Address is not what expected ({0:X4} != {1:X4}), changing section", nextAddr, currAddr));
                                    }

                                    // see if we need to backup a bit
                                    currAddr = nextAddr;
                                    // Sections start on a 256-byte boundary, with 0xFF fill before
                                    // the first byte. Example: a first record at 0x0110 gives
                                    // StartAddress 0x0100, 0x10 filler bytes and Size 0x10.
                                    currSection = new BootloaderUpdateDataSection() { StartAddress = (nextAddr & ~0xff), Size = 0 };
                                    dataSections.Add(currSection);
                                    if ((nextAddr & 0xff) != 0)
                                    {
                                        // fill first part of block to align properly
                                        var fillSize = (nextAddr & 0xff);
                                        var filler = new byte[fillSize];
                                        for (int i = 0; i < fillSize; i++)
                                        {
                                            filler[i] = 0xff;
                                        }
                                        currSection.Size += fillSize;
                                        dataChunks.Add(filler);

                                    }
                                }
                            }

                            if (keepGoing)
                            {
                                // validate checksum
                                int calulatedChecksum = 0;
                                // The checksum covers the count, address, type and data bytes and
                                // is the two's complement of their low byte. Example:
                                // :02010000ABCD85 sums to 0x17B; the low byte 0x7B inverts to
                                // 0x84, plus 1 gives 0x85, which matches.
                                for (int i = 1; i < line.Length - 2; i += 2)
                                {
                                    calulatedChecksum += int.Parse(line.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                                }
                                byte checksum = (byte)(calulatedChecksum & 0xff);
                                checksum = (byte)~checksum;
                                checksum++;

                                byte givenChecksum = byte.Parse(line.Substring(line.Length - 2, 2), System.Globalization.NumberStyles.HexNumber);
                                if (givenChecksum != checksum)
                                {
                                    keepGoing = false;
                                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_ERROR, string.Format("Checksum is not what expected ({0:X2} != {1:X2})", checksum, givenChecksum));
                                }
                            }

                            if (keepGoing && !stopProcessing)
                            {
                                // get the data
                                var data = new byte[size];
                                for (int i = 0; i < size; i++)
                                {
                                    // Data starts at character 9, two hex digits per byte.
                                    data[i] = byte.Parse(line.Substring(9 + i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                                }
                                dataChunks.Add(data);
                                // Size counts filler plus data, so it is always the offset of the
                                // next byte from StartAddress.
                                currSection.Size += size;
                            }

                            if (keepGoing && !stopProcessing)
                            {
                                // The next contiguous address. A following record at exactly this
                                // address stays in the same section; any other address opens a new
                                // one.
                                currAddr += size;
                            }
                            lineNum++;
                        }
                        if (keepGoing)
                        {
                            Results = dataSections;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, ex);
            }
            return Results;
        }

        /// <summary>
        /// Completes the section.
        /// </summary>
        /// <param name="currSection">The curr section.</param>
        /// <param name="chunks">The chunks.</param>
        private void CompleteSection(BootloaderUpdateDataSection currSection, List<byte[]> chunks)
        {
            // the last section comes here unpadded, so fill with 0xff up to the whole 256 byte block UpdateSection sends
            currSection.Data = new byte[(currSection.Size + 0xff) & ~0xff];
            // Example: Size 0x130 gives a 0x200-byte array. Bytes 0x130..0x1FF are 0xFF, and the
            // chunks are copied in from offset 0 in the order they were collected.
            for (int i = currSection.Size; i < currSection.Data.Length; i++)
            {
                currSection.Data[i] = 0xff;
            }
            int dataOffset = 0;
            foreach (var chunk in chunks)
            {
                chunk.CopyTo(currSection.Data, dataOffset);
                dataOffset += chunk.Length;
            }
            // Clearing the shared chunk list lets the next section collect only its own bytes.
            chunks.Clear();
        }

        /// <summary>
        /// Shutdowns the motors stopping them
        /// </summary>
        /// <returns></returns>
        private bool FwUpdateStop()
        {
            // Returns false only when the send fails. With no axis moving, an empty list is sent.
            bool returnResult = true;

            // pre get some tx messages
            var msgCancelPan = m_CanBus.GetEmptyMessage();
            var msgCancelTilt = m_CanBus.GetEmptyMessage();

            List<ICanBusTxMessage> MsgList = new List<ICanBusTxMessage>();

            // handle the cancels
            if (m_IsPanMovingCont || m_IsPanMovingToPos)
            {
                // cancel any pending pan movements
                FillMoveCancelMessage(msgCancelPan, ENCODER_CTRL_ID, PAN_CTRL_ID, m_PanMoveQueue);
                // The flags are left as they are; UpdateInitState and the init restart decide what
                // happens next.
                MsgList.Add(msgCancelPan);
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "PerformUpdate Stop Pan");
                }
            }
            else
            {
                m_CanBus.ReleaseMessage(msgCancelPan);
                msgCancelPan = null;
            }

            if (m_IsTiltMovingCont || m_IsTiltMovingToPos)
            {
                // cancel any pending tilt movements
                FillMoveCancelMessage(msgCancelTilt, ENCODER_CTRL_ID, TILT_CTRL_ID, m_TiltMoveQueue);
                MsgList.Add(msgCancelTilt);
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "PerformUpdate Stop Tilt");
                }
            }
            else
            {
                m_CanBus.ReleaseMessage(msgCancelTilt);
                msgCancelTilt = null;
            }

            // send the messages
            var result = m_CanBus.SendMessges(MsgList);
            if (result != IonResult.Success)
            {
                returnResult = false;
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "PerformUpdate unable to send messages ({0})", result);
            }

            return returnResult;
        }

        /// <summary>
        /// Reconfigures the RX filters in a can 2.0B can bus to only accept bootloader messages
        /// </summary>
        private void FwUpdateConfigureRxFilters()
        {
            // Filters can only be changed in configuration mode. Normal mode is restored at the
            // end even if an earlier step failed.
            var result = m_CanBus.SetMode(CanBusMode.Configuration);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "FwU Unable to change can bus mode to Configuration ({0})", result);
            }

            var msgId = new CanMessageId();
            msgId.IsExtended = true;
            // Mask 0x1FFFFF00 with filter 0x10000000 on queue 0 passes only extended identifiers
            // 0x10000000..0x100000FF, which are the bootloader replies ProcessBootloaderMessage
            // decodes.
            msgId.Id = ID_FWU_MASK;
            result = m_CanBus.SetRxMask(0, msgId);  // for now only handle queue 0
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "FwU Unable to set mask ({0})", result);
            }

            msgId.Id = 0x10000000u;
            result = m_CanBus.SetRxFilter(0, 0, msgId);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "FwU Unable to set filter ({0})", result);
            }

            // turn call messages
            result = m_CanBus.SetMode(CanBusMode.Normal);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "FwU Unable to change can bus mode to Configuration ({0})", result);
            }
        }

        /// <summary>
        /// Updates the zenvonia horizontal or vertical controller
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <param name="dataSections">The data sections.</param>
        /// <param name="baseProgress">The base progress.</param>
        /// <returns>
        /// Success/failure code
        /// </returns>
        private IonResult UpdateDevice(int nodeId, List<BootloaderUpdateDataSection> dataSections, int baseProgress)
        {
            IonResult result = IonResult.Success;
            // All of this node's bootloader frames go on its move queue, keeping them in send
            // order.
            int queueId = GetQueueId(nodeId);

            // make sure we have a clean set of data
            m_BootMsgQueue.Clear();

            FireFwUpdateEvent(baseProgress);

            // Reset the node
            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtzDriver UpdateDevice Reset Ctrl {0}", nodeId));
            // After the reset, the update waits for a bootloader status frame naming this node
            // before it sends anything else.
            result = ResetControler(nodeId);
            FireFwUpdateEvent(baseProgress + 1);
            if (result == IonResult.Success)
            {
                result = WaitForInitMessage(nodeId);
            }
            FireFwUpdateEvent(baseProgress + 3);

            if (result == IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtzDriver UpdateDevice Start Update {0}", nodeId));
                var startMsg = m_CanBus.GetEmptyMessage();
                // The start-update frame is acknowledged by a confirm echoing its identifier,
                // 0x10000002.
                FillUpdateMessage(startMsg, nodeId, BOOTLOADER_STARTUPDATE_MSG_ID, queueId);
                result = SendUpdateMessageAndWaitAck(startMsg);
            }
            FireFwUpdateEvent(baseProgress + 4);

            // Sections are flashed in list order, and the loop stops at the first failed section.
            for (int i = 0; (i < dataSections.Count) && result == IonResult.Success; i++)
            {
                // Sections share 30 progress points. For example three sections get 10 each,
                // starting at base + 5, base + 15 and base + 25.
                int minProgress = 30 / dataSections.Count;
                result = UpdateSection(nodeId, dataSections[i], baseProgress + 5 + i * minProgress, minProgress);
            }
            FireFwUpdateEvent(baseProgress + 35);

            if (result == IonResult.Success)
            {
                var eofMsg = m_CanBus.GetEmptyMessage();
                // The end-of-file frame is acknowledged with its identifier 0x10000020. A second
                // status wait then waits for the controller to announce itself again.
                FillUpdateMessage(eofMsg, nodeId, BOOTLOADER_END_OF_FILE_MSG_ID, queueId);
                result = SendUpdateMessageAndWaitAck(eofMsg);
            }
            FireFwUpdateEvent(baseProgress + 36);

            if (result == IonResult.Success)
            {
                result = WaitForInitMessage(nodeId);
            }
            FireFwUpdateEvent(baseProgress + 39);

            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("ZenvoniaCanPtzDriver UpdateDevice Done {0}", nodeId));
            // The result is the first failure met, or Success. Later steps are skipped after a
            // failure, but the progress events still fire.
            return result;
        }

        /// <summary>
        /// Updates the section.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <param name="sectionInfo">The section information.</param>
        /// <param name="baseProgress">The base progress.</param>
        /// <param name="progressInterval">The progress interval.</param>
        /// <returns></returns>
        private IonResult UpdateSection(int nodeId, BootloaderUpdateDataSection sectionInfo, int baseProgress, int progressInterval)
        {
            IonResult result = IonResult.Success;
            int queueId = GetQueueId(nodeId);

            if (result == IonResult.Success)
            {
                // iterate 256 byte blocks
                var chunkCount = (sectionInfo.Size + 255) / 256;
                for (int chunk = 0; ((chunk * 256) < sectionInfo.Size) && (result == IonResult.Success); chunk++)
                {
                    var chunkOffset = chunk * 256;

                    // Progress is reported every eighth block, interpolated across
                    // progressInterval.
                    if ((chunk % 8) == 0)
                    {
                        FireFwUpdateEvent(baseProgress + (chunk * progressInterval) / chunkCount);
                    }

                    // specify the address for this chunk
                    var addrMsg = m_CanBus.GetEmptyMessage();
                    // Data[0] holds the node id from FillUpdateMessage, and the 32-bit address
                    // follows little-endian in Data[1..4]; for example 0x00001200 gives 00 12 00
                    // 00.
                    FillUpdateMessage(addrMsg, nodeId, BOOTLOADER_ADDRESS_MSG_ID, queueId);
                    int address = sectionInfo.StartAddress + chunkOffset;
                    addrMsg.Data[1] = (byte)(address & 0xff);
                    addrMsg.Data[2] = (byte)((address >> 8) & 0xff);
                    addrMsg.Data[3] = (byte)((address >> 16) & 0xff);
                    addrMsg.Data[4] = (byte)((address >> 24) & 0xff);
                    addrMsg.DataSize = 5;

                    // send the address message and wait for the ack
                    result = SendUpdateMessageAndWaitAck(addrMsg);

                    // now send the 7 byte chunks
                    int checksum = 0;
                    // Each block goes out as 37 frames: indexes 0..35 carry 7 bytes and index 36
                    // carries the last 4 (36 × 7 = 252). The node id takes Data[0], so each frame
                    // holds up to 8 bytes.
                    for (int byteInc = 0; ((byteInc * 7) < 256) && (result == IonResult.Success); byteInc++)
                    {
                        int size = Math.Min(7, 256 - (byteInc * 7));
                        // The frame indexes 0..36 sum to 666 (0x29A), and the end-of-line confirm
                        // must echo that sum.
                        checksum += byteInc;
                        var chunkMsg = m_CanBus.GetEmptyMessage();
                        FillUpdateChunkMessage(chunkMsg, nodeId, byteInc, queueId);
                        // Needs sectionInfo.Data to hold the full 256 bytes of the block, which
                        // CompleteSection's rounding provides.
                        Array.Copy(sectionInfo.Data, chunkOffset + byteInc * 7, chunkMsg.Data, 1, size);
                        chunkMsg.DataSize = size + 1;

                        var list = new List<ICanBusTxMessage> { chunkMsg };
                        result = m_CanBus.SendMessges(list);
                        if (result != IonResult.Success)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, string.Format("UpdateSection unable to send chunk {0} message ({1})", byteInc, result));
                        }
                    }

                    // now send the end of line msg
                    var eolMsg = m_CanBus.GetEmptyMessage();
                    FillUpdateMessage(eolMsg, nodeId, BOOTLOADER_END_OF_LINE_MSG_ID, queueId);
                    // The end-of-line frame is acknowledged with the index sum, not its own
                    // identifier.
                    result = SendUpdateMessageAndWaitAck(eolMsg, checksum);
                    if (result != IonResult.Success)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, string.Format("UpdateSection end of line message ({0}) failed", result));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the update message and waits for the ack.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns>Sucess/failure code</returns>
        private IonResult SendUpdateMessageAndWaitAck(ICanBusTxMessage msg)
        {
            // By default the ack is the frame's own identifier, for example 0x10000004 for an
            // address frame.
            return SendUpdateMessageAndWaitAck(msg, (int)msg.MessageId.Id);
        }

        /// <summary>
        /// Sends the update message and waits for the ack.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="ack">The ack.</param>
        /// <returns>Sucess/failure code</returns>
        private IonResult SendUpdateMessageAndWaitAck(ICanBusTxMessage msg, int ack)
        {
            var result = IonResult.Success;
            var list = new List<ICanBusTxMessage> { msg };
            result = m_CanBus.SendMessges(list);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, string.Format("SendUpdateMessageAndWaitAck unable to send message {0} ({1})", msg.MessageId.Id, result));
            }

            // Waits for the ack only when the send succeeded, so a send failure returns at once.
            if (result == IonResult.Success)
            {
                result = WaitForAckMessage(ack);
            }
            return result;
        }

        /// <summary>
        /// Resets the controler.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>Success if everything goes well</returns>
        private IonResult ResetControler(int nodeId)
        {
            //  send the update driver message
            var msg = m_CanBus.GetEmptyMessage();
            // A plain standard-ID Reset system command, the same frame CmdReset sends.
            FillSysCmdMessage(msg, ENCODER_CTRL_ID, nodeId, SystemCmd.Reset, GetQueueId(nodeId));
            var result = m_CanBus.SendMessges(new List<ICanBusTxMessage> { msg });
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, string.Format("ResetControler unable to send messages ({0})", result));
            }
            return result;
        }

        /// <summary>
        /// Waits for the init message.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns></returns>
        private IonResult WaitForInitMessage(int nodeId)
        {
            IonResult Result = IonResult.Success;

            bool foundIt = false;

            while (!foundIt && (Result == IonResult.Success))
            {
                // Blocks up to 5000 for the first frame, then drains whatever is queued without
                // blocking. Status frames for other nodes, and other kinds of message, are
                // discarded.
                var msg = m_BootMsgQueue.DequeueBlock(5000);
                if (msg == null)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "WaitForInitMessage timeout waiting for init message");
                    // Keeps waiting in 5000 slices while frames arrive without a match; a wait
                    // that returns nothing ends with Timeout.
                    Result = IonResult.Timeout;
                }

                while (msg != null)
                {
                    if (msg.MsgId == BootloaderMsg.BootloaderMsgId.BootStatus)
                    {
                        var Response = msg as BootloaderMsgBootInit;
                        if (Response.NodeId == nodeId)
                        {
                            foundIt = true;
                        }
                    }
                    msg = m_BootMsgQueue.Dequeue();
                }
            }

            return Result;
        }

        /// <summary>
        /// Waits for the ack message.
        /// </summary>
        /// <param name="ackId">The ack id.</param>
        /// <returns>Success/failure code</returns>
        private IonResult WaitForAckMessage(int ackId)
        {
            IonResult Result = IonResult.Success;
            bool foundIt = false;
            

            while (!foundIt && Result == IonResult.Success)
            {
                // Same wait-then-drain pattern as WaitForInitMessage.
                var msg = m_BootMsgQueue.DequeueBlock(5000);

                // this is a timeout situation, we won't
                // retry just fail
                if (msg == null)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, string.Format("WaitForAckMessage timeout waiting for ack message {0:X}", ackId));
                    Result = IonResult.Timeout;
                }
                while (msg != null)
                {
                    if (msg.MsgId == BootloaderMsg.BootloaderMsgId.Confirm)
                    {
                        var confirm = msg as BootloaderMsgConfirm;
                        // Confirms carrying another value are logged and skipped, and the wait
                        // continues.
                        if (confirm.Data == ackId)
                        {
                            foundIt = true;
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("WaitForAckMessage unexpected ack {0:X}", confirm.Data));
                        }
                    }
                    else if (msg.MsgId == BootloaderMsg.BootloaderMsgId.Error)
                    {
                        var error = msg as BootloaderMsgError;
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("WaitForAckMessage Error {0}", error.Error));
                        // A bootloader error fails the wait, though the queue is still drained
                        // first so stale replies do not reach the next wait.
                        Result = IonResult.Fail;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("WaitForAckMessage unexpected message {0}", msg.MsgId));
                    }
                    msg = m_BootMsgQueue.Dequeue();
                }
            }

            return Result;
        }
        #endregion

        #region Generic CAN Helper Functions / Enums

        /// <summary>
        /// Gets the queue identifier based on the node id.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>queue id for that node</returns>
        private int GetQueueId(int nodeId)
        {
            // Any id other than pan maps to the tilt queue.
            return (nodeId == PAN_CTRL_ID) ? m_PanMoveQueue : m_TiltMoveQueue;
        }

        /// <summary>
        /// Configures the rx filters in a can 2.0b can bus
        /// </summary>
        private void ConfigureRxFilters()
        {
            int queueCount = m_CanBus.GetBusCarateristics.RxQueues.Count;

            // make sure we have what we expect
            bool atLeast2Filters = true;
            // Filtering is set only when every receive queue has at least two filters. Otherwise
            // this method only switches the bus to normal mode.
            m_CanBus.GetBusCarateristics.RxQueues.ForEach(x => atLeast2Filters &= x.FilterCount > 1);

            IonResult result;
            if (atLeast2Filters)
            {
                // set the bus mode to configuration
                result = m_CanBus.SetMode(CanBusMode.Configuration);
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to change can bus mode to Configuration ({0})", result);
                }

                //set the mask
                var msgId = new CanMessageId();
                msgId.IsExtended = false;
                msgId.Id = ID_MASK;
                // The same mask goes on every queue, so only source and destination must match.
                for (int i = 0; i < queueCount; i++)
                {
                    result = m_CanBus.SetRxMask(i, msgId);
                    if (result != IonResult.Success)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to set mask for queue {0} ({1})", i, result);
                    }
                }

                // sent the filters
                msgId.Id = GenerateId(PAN_CTRL_ID, ENCODER_CTRL_ID, STATUS_MSG_ID);
                // Queue 0 takes pan traffic: filter 0 is GenerateId(2, 1, 0) = 0x108 (pan to host)
                // and filter 1 is 0x178 (pan broadcasts such as heartbeats).
                result = m_CanBus.SetRxFilter(0, 0, msgId);
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to set filter {0} for queue {1} ({2})", 0, 0, result);
                }

                msgId.Id = GenerateId(PAN_CTRL_ID, BCAST_CTRL_ID, STATUS_MSG_ID);
                result = m_CanBus.SetRxFilter(0, 1, msgId);
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to set filter {0} for queue {1} ({2})", 0, 1, result);
                }

                msgId.Id = GenerateId(TILT_CTRL_ID, ENCODER_CTRL_ID, STATUS_MSG_ID);
                // Queue 1 mirrors this for tilt, with 0x188 and 0x1F8.
                result = m_CanBus.SetRxFilter(1, 0, msgId);
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to set filter {0} for queue {1} ({2})", 1, 0, result);
                }

                msgId.Id = GenerateId(TILT_CTRL_ID, BCAST_CTRL_ID, STATUS_MSG_ID);
                result = m_CanBus.SetRxFilter(1, 1, msgId);
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to set filter {0} for queue {1} ({2})", 1, 1, result);
                }
            }
            // don't worry about 3 tx queue (replication module keeps then all the same which means be we get messages in all of them so we can take the first tx queue if needed)

            // turn call messages
            result = m_CanBus.SetMode(CanBusMode.Normal);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "Unable to change can bus mode to Configuration ({0})", result);
            }
        }
        /// <summary>
        /// Updates the state of the heatbeat.
        /// </summary>
        /// <param name="newHeartbeat">if set to <c>true</c> [new heartbeat].</param>
        private void UpdateHeatbeatState(bool newHeartbeat)
        {
            // m_BusIsAlive is the AND of the heartbeat and init flags. Both setters recompute it,
            // so neither leaves it stale.
            m_HeartbeatOk = newHeartbeat;
            m_BusIsAlive = m_Initialized & newHeartbeat;
        }

        /// <summary>
        /// Updates the state of the initialize.
        /// </summary>
        /// <param name="newInit">if set to <c>true</c> [new init].</param>
        private void UpdateInitState(bool newInit)
        {
            // Same recomputation from the init side.
            m_Initialized = newInit;
            m_BusIsAlive = m_HeartbeatOk & newInit;
        }

        /// <summary>
        /// Initializes the thread.
        /// </summary>
        private void InitThread()
        {
            bool panInited = false;
            bool tiltInited = false;

            int Count = 0;

            // Retries each controller until both are enabled or m_InitThreadRunning is cleared. A
            // controller that has succeeded is not tried again.
            while (!(panInited & tiltInited) && m_InitThreadRunning)
            {
                if (!panInited)
                {
                    if (IonResult.Success == IntializeController(PAN_CTRL_ID))
                    {
                        panInited = true;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "InitThread IntializeController for pan failed");
                    }
                }

                if (!tiltInited)
                {
                    if (IonResult.Success == IntializeController(TILT_CTRL_ID))
                    {
                        tiltInited = true;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "InitThread IntializeController for tilt failed");
                    }
                }
                Count++;

                // Back-off: the first 10 waits are 250, the next 10 are 1000, then each is 5000.
                // Setting the event ends a wait early.
                var timeout = 250;
                if (Count > 20)
                {
                    // up the timeout once we've failed a few times to only check on occationaly
                    timeout = 5000;
                }
                else if (Count > 10)
                {
                    timeout = 1000;
                }

                m_InitTreadWaitEvent.WaitOne(timeout, true);
            }

            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, string.Format("InitThread Completed {0}", panInited & tiltInited));
            // The init state is set only here, and stopping the thread early records false.
            UpdateInitState(panInited & tiltInited);
        }

        /// <summary>
        /// Intializes the controler.
        /// </summary>
        /// <param name="Id">The id.</param>
        /// <returns>Success/Failure code</returns>
        private IonResult IntializeController(int Id)
        {
            IonResult result = IonResult.Success;
            ManualResetEvent statusEvent = null;
            int queueId = 0;
            int refreshCount = 0;

            // boot straps and status is being tx'ed on the move queue see QueryStatus
            if (Id == PAN_CTRL_ID)
            {
                // Status and Enable frames for an axis go on its move queue.
                statusEvent = m_PanStatusEvent;
                queueId = m_PanMoveQueue;
            }
            else
            {
                statusEvent = m_TiltStatusEvent;
                queueId = m_TiltMoveQueue;
            }
            SystemStatusMotion status = SystemStatusMotion.Disable;
            var msgs = new List<ICanBusTxMessage>();
            
            // make sure the motor isn't overused and is properly enabled
            while((status == SystemStatusMotion.Disable) && (result == IonResult.Success) && (refreshCount < 2))
            {
                // tell it to stop the move sent a status request
                statusEvent.Reset();
                var statMsg = m_CanBus.GetEmptyMessage();
                if (statMsg != null)
                {
                    if(m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "IntializeController {0} Sending Status Query", Id);
                    }
                    // The status request is a one-byte frame with command 0, handled on the
                    // controller side and answered to this host.
                    FillGetStatusMessage(statMsg, ENCODER_CTRL_ID, Id, queueId);
                    msgs.Add(statMsg);

                    result = m_CanBus.SendMessges(msgs, 100);
                    if (result != IonResult.Success)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "IntializeController {0} Failed to send status query {1}", Id, result);
                    }
                }
                else
                {
                    result = IonResult.Fail;
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "IntializeController {0} unable to get Tx buffer", Id);
                }

                // wait for the status to come back
                if (result == IonResult.Success)
                {
                    // ParseStatus stores the motion state and sets this event. 150 is the reply
                    // window; past it the round fails.
                    if (statusEvent.WaitOne(150, true))
                    {
                        status = (Id == PAN_CTRL_ID) ? m_PanStatus : m_TiltStatus;
                    }
                    else
                    {
                        result = IonResult.Fail;
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "IntializeController {0} Wait failed", Id);
                    }
                }

                if ((result == IonResult.Success) && (status == SystemStatusMotion.Disable))
                {
                    // tell it to enable the control
                    var cmdMsg = m_CanBus.GetEmptyMessage();

                    if (cmdMsg == null)
                    {
                        result = IonResult.Fail;
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "IntializeController {0} unable to get Tx buffer for sysCmd", Id);
                    }
                    else
                    {
                        FillSysCmdMessage(cmdMsg, ENCODER_CTRL_ID, Id, SystemCmd.Enable, queueId);
                        if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                        {
                            m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "IntializeController {0} Sending Enable command", Id);
                        }

                        if (cmdMsg != null)
                        {
                            result = m_CanBus.SendMessges(new List<ICanBusTxMessage> { cmdMsg });
                            if (result != IonResult.Success)
                            {
                                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "IntializeController {0} Failed to send system cmd", Id);
                            }
                        }
                    }
                }

                if (msgs.Count != 0)
                {
                    // The status query frames are handed back to the bus after each round.
                    msgs.ForEach(x => m_CanBus.ReleaseMessage(x));
                    msgs.Clear();
                }

                // space out the commands to give us some time for processing
                if (status == SystemStatusMotion.Disable)
                {
                    // A 50 ms pause gives the Enable time to take effect before the next query.
                    System.Threading.Thread.Sleep(50);
                }
                refreshCount++;
            }

            // A failed send or wait also leaves the status at Disable, so every failure path ends
            // here as Fail.
            if (status == SystemStatusMotion.Disable)
            {
                result = IonResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Shutdowns the controller.
        /// </summary>
        /// <param name="Id">The id.</param>
        private void ShutdownController(int Id)
        {
            var queueId = GetQueueId(Id);

            // tell it to shutdown
            var cmdMsg = m_CanBus.GetEmptyMessage();

            if (cmdMsg != null)
            {
                // A Disable system command (byte 2) on the axis's queue; failures are only logged.
                FillSysCmdMessage(cmdMsg, ENCODER_CTRL_ID, Id, SystemCmd.Disable, queueId);
                if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ShutdownController {0} Sending Disable command", Id);
                }

                var result = m_CanBus.SendMessges(new List<ICanBusTxMessage> { cmdMsg });
                if (result != IonResult.Success)
                {
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ShutdownController {0} Failed to send system cmd", Id);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ShutdownController {0} unable to get Tx buffer for sysCmd", Id);
            }
        }

        /// <summary>
        /// Generates the id.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="messageId">The message identifier.</param>
        /// <returns>Formated zenvonia can id</returns>
        private static uint GenerateId(int source, int dest, int messageId)
        {
            // Layout: source in bits 7..10, destination in bits 3..6, command in bits 0..2, each
            // masked. Example: GenerateId(1, 2, 3) = 0x80 | 0x10 | 0x03 = 0x093.
            return (uint)((source & 0xF) << 7 | (dest & 0xF) << 3 | (messageId & 0x7));
        }

        /// <summary>
        /// Parses the message id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="source">The source.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="messageId">The message identifier.</param>
        private static void ParseMessageId(uint id, ref int source, ref int dest, ref int messageId)
        {
            // The inverse of GenerateId; for example 0x1FF gives source 3, destination 15 and
            // command 7, which is a tilt heartbeat.
            source = (int)(id >> 7) & 0xF;
            dest = (int)(id >> 3) & 0xF;
            messageId = (int)(id & 0x7);
        }

        /// <summary>
        /// Converts a -100 to 100 speed percent into the zenvonia velocity
        /// </summary>
        /// <param name="Velocity">The velocity.</param>
        /// <returns>movement speed</returns>
        private static short ConvertVelocity(int Velocity, double Max, double limit)
        {
            // translate into -1 to 1 
            var final = Math.Min((Velocity / 100.0) * Max, limit) * 4096;
            // truncate the rounded velocity into a 16 bit signed number
            return (short)Math.Round(final, 0);
        }

        /// <summary>
        /// Converts the back into a velocity.
        /// </summary>
        /// <param name="Velocity">The velocity.</param>
        /// <returns>movement speed</returns>
        private static int ConvertBackVelocity(short Velocity, double Max)
        {
            // translate into -1 to 1 
            var final = Velocity / 4096.0;

            // nornalize to the -50 to 50 degrees/sec range
            final = Math.Min(Max, final);
            // The value is clamped to ±Max, then expressed as a percentage of Max. Example: raw
            // 569 is about 0.1389, which clamps to Max and gives 100; raw -284 gives about -49.9,
            // which rounds to -50.
            final = Math.Max(-Max, final);
            return (int)Math.Round((final * 100.0) / Max, 0);
        }

        /// <summary>
        /// Converts the position.
        /// </summary>
        /// <param name="Position">The position.</param>
        /// <returns>adjusted movement target in arc us</returns>
        private static short ConvertPosition(int Position)
        {
            // translate into -1 to 1 
            var final = (Position / 36000.0) * 8192;
            // truncate the rounded velocity into a 16 bit signed number
            return (short)Math.Round(final, 0); 
        }

        /// <summary>
        /// Converts the back into a position.
        /// </summary>
        /// <param name="Position">The position.</param>
        /// <returns>movement target in arc</returns>
        private static int ConvertBackPosition(short Position)
        {
            // translate into -1 to 1 
            var final = (Position / 8192.0) * 360.0 * 100.0;
            // Example: raw 2048 gives 2048 / 8192 × 36000 = 9000, the inverse of ConvertPosition;
            // a negative raw value gives a negative result.
            return (int)Math.Round(final, 0);
        }

        #endregion

        #region Message Parsing and Generation

        /// <summary>
        /// Parses the feedback message.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        /// <param name="src">The src.</param>
        /// <param name="MsgList">The MSG list.</param>
        private void ParseFeedback(ICanBusRxMessage rxMessage, int src, List<IPtzControlDriverMessage> MsgList)
        {
            bool shouldUpdate = false;
            if (m_LogLevel >= (int)TraceLevel.TLVL_FULLDBG)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz ParseFeedback {0} {1} {2} {3}", rxMessage.Data[0], rxMessage.Data[1], rxMessage.Data[2], rxMessage.Data[3]);
            }

            // Position is in bytes 0..1 and velocity in bytes 2..3, both signed 16-bit
            // little-endian; for example 00 08 gives 2048.
            short rawPosition = (short)((rxMessage.Data[0] & 0xFF) | (rxMessage.Data[1] << 8));
            short rawVelocity = (short)((rxMessage.Data[2] & 0xFF) | (rxMessage.Data[3] << 8));

            var angle = ConvertBackPosition(rawPosition);
            int AdjVelocity = 0;
            double convertValue = 0;
            BasePtzControlDriver.BaseControlerMessage positionMessage = new BasePtzControlDriver.BaseControlerMessage() { m_Value = angle, m_Timestamp = DateTime.UtcNow };
            BasePtzControlDriver.BaseControlerMessage velocityMessage = new BasePtzControlDriver.BaseControlerMessage() { m_Timestamp = DateTime.UtcNow };

            if (src == PAN_CTRL_ID)
            {
                // Velocity is scaled against the constant limit, not the custom one, so 100 means
                // the full MAX_PAN_SPEED.
                convertValue = MAX_PAN_SPEED;
                m_PanPresent = true;
                positionMessage.m_MessageType = IPtzControlDriverMessageType.PanPosition;
                velocityMessage.m_MessageType = IPtzControlDriverMessageType.PanVelocity;
                // Zero velocity during a position move is taken as arrival, which clears the flag
                // that GotoPosition and Move check.
                if (m_IsPanMovingToPos && rawVelocity == 0)
                {
                    m_IsPanMovingToPos = false;
                }
            }
            else if (src == TILT_CTRL_ID)
            {
                convertValue = MAX_TILT_SPEED;
                m_TiltPresent = true;
                positionMessage.m_MessageType = IPtzControlDriverMessageType.TiltPosition;
                velocityMessage.m_MessageType = IPtzControlDriverMessageType.TiltVelocity;
                if (m_IsTiltMovingToPos && rawVelocity == 0)
                {
                    m_IsTiltMovingToPos = false;
                }
            }
            else
            {
                // Frames from any other source add nothing to the list.
                shouldUpdate = true;
            }

            if (!shouldUpdate)
            {
                AdjVelocity = ConvertBackVelocity(rawVelocity, convertValue);

                velocityMessage.m_Value = AdjVelocity;
            }

            if (!shouldUpdate)
            {
                MsgList.Add(positionMessage);
                MsgList.Add(velocityMessage);
            }
        }

        /// <summary>
        /// Parses the status.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        /// <param name="src">The src.</param>
        /// <param name="MsgList">The MSG list.</param>
        private void ParseStatus(ICanBusRxMessage rxMessage, int src, List<IPtzControlDriverMessage> MsgList)
        {
            bool shouldUpdate = false;

            // enums converted to ints
            var comm = SystemStatusCommPos.Timeout;
            var motion = SystemStatusMotion.Disable;
            var pos = SystemStatusCommPos.Timeout;
            bool overuse = false;
            if (m_LogLevel >= (int)TraceLevel.TLVL_DEBUGLOGGING)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz ParseStatus {5:X} L {6} {0} {1} {2} {3} {4}", rxMessage.Data[0], rxMessage.Data[1], rxMessage.Data[2], rxMessage.Data[3], rxMessage.Data[4], rxMessage.MessageId.Id, rxMessage.DataSize);
            }
            if (Enum.IsDefined(typeof(SystemStatusCommPos), (int)rxMessage.Data[0]))
            {
                comm = (SystemStatusCommPos)rxMessage.Data[0];
            }

            if (Enum.IsDefined(typeof(SystemStatusMotion), (int)rxMessage.Data[1]))
            {
                motion = (SystemStatusMotion)rxMessage.Data[1];
            }

            if (Enum.IsDefined(typeof(SystemStatusCommPos), (int)rxMessage.Data[2]))
            {
                pos = (SystemStatusCommPos)rxMessage.Data[2];
            }

            // Byte 3 is read as overuse only for tilt.
            if ((src == TILT_CTRL_ID) && (rxMessage.Data[3] != 0))
            {
                overuse = true;
            }

            PanStatusControlerMessage statusMsg = null;
            if (src == PAN_CTRL_ID)
            {
                statusMsg = new PanStatusControlerMessage();
                statusMsg.m_MessageType = IPtzControlDriverMessageType.PanMotorStatus;
            }
            else if (src == TILT_CTRL_ID)
            {
                statusMsg = new TiltStatusControlerMessage();
                (statusMsg as TiltStatusControlerMessage).m_TiltStatus.Overuse = overuse;
                statusMsg.m_MessageType = IPtzControlDriverMessageType.TiltMotorStatus;
            }

            if (statusMsg != null)
            {
                // For tilt, the virtual Status returns the TiltStatus object, so these three
                // fields and Overuse land in the same object.
                statusMsg.Status.CommLinkState = comm;
                statusMsg.Status.MotionControlState = motion;
                statusMsg.Status.PositionSensorState = pos;
            }

            if (src == PAN_CTRL_ID)
            {
                m_PanStatus = motion;
                // Wakes IntializeController, which waits on this event after sending a status
                // query.
                m_PanStatusEvent.Set();
            }
            else if (src == TILT_CTRL_ID)
            {
                m_TiltStatus = motion;
                m_TiltStatusEvent.Set();
            }
            else
            {
                shouldUpdate = true;
            }

            if (!shouldUpdate)
            {
                MsgList.Add(statusMsg);
            }

        }

        /// <summary>
        /// Creates the version controller message.
        /// </summary>
        /// <param name="last">The last Message time stamp.</param>
        /// <param name="now">The now.</param>
        /// <param name="msb">The MSB.</param>
        /// <param name="lsb">The LSB.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private BasePtzControlDriver.BaseControlerMessage CreateVersionControllerMsg(DateTime now, DateTime last, uint msb, uint lsb, IPtzControlDriverMessageType type)
        {
            BasePtzControlDriver.BaseControlerMessage statusMsg = null;
            if ((now - last).TotalMilliseconds < 100)
            {
                // yes this is a trick; query response encoder processing is internal and added after the driver and it depends on a specific value, so we had to trick it here
                statusMsg = new BasePtzControlDriver.BaseControlerMessage()
                {
                    m_MessageType = type,
                    m_Timestamp = now,
                    m_Value = new Version((int)(msb >> 16) & 0xFFFF, (int)(msb & 0xFFFF), (int)(lsb >> 16) & 0xFFFF, (int)lsb & 0xFFFF).ToString()
                };
            }

            return statusMsg;
        }

        /// <summary>
        /// Parses the parameter access feedback.
        /// </summary>
        /// <param name="rxMessage">The rx message.</param>
        /// <param name="src">The src.</param>
        /// <param name="MsgList">The MSG list.</param>
        private void ParseParameterAccess(ICanBusRxMessage rxMessage, int src, List<IPtzControlDriverMessage> MsgList)
        {
            if (m_LogLevel > (int)TraceLevel.TLVL_DISABLED)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz ParseParameterAccess {0} {1} {2:X} {3:X} {4:X} {5:X}", rxMessage.Data[0], rxMessage.Data[1], rxMessage.Data[4], rxMessage.Data[5], rxMessage.Data[6], rxMessage.Data[7]);
            }

            // enums converted to ints
            ParameterResult result = ParameterResult.Read_Success;
            ParameterIndex param = ParameterIndex.Serial;

            // Index bytes outside ParameterIndex keep the default Serial, so they are reported as
            // a serial number.
            if (Enum.IsDefined(typeof(ParameterResult), (int)rxMessage.Data[0]))
            {
                result = (ParameterResult)rxMessage.Data[0];
            }

            if (Enum.IsDefined(typeof(ParameterIndex), (int)rxMessage.Data[1]))
            {
                param = (ParameterIndex)rxMessage.Data[1];
            }

            // The value is in bytes 4..7, little-endian; bytes 2..3 are not read.
            var paramData = (uint)(rxMessage.Data[4] | (rxMessage.Data[5] << 8) | (rxMessage.Data[6] << 16) | (rxMessage.Data[7] << 24));
            var currTime = DateTime.UtcNow;

            BasePtzControlDriver.BaseControlerMessage statusMsg = null;
            switch (param)
            {
                case ParameterIndex.VersionLSB:
                    if (src == PAN_CTRL_ID)
                    {
                        m_PanVerLsb = paramData;
                        // Each half stores its value and time and is compared with the other
                        // half's time, so whichever reply arrives second produces the version
                        // message.
                        statusMsg = CreateVersionControllerMsg(currTime, m_PanVerMsbTime, m_PanVerMsb, m_PanVerLsb, IPtzControlDriverMessageType.PanFirmwareVer);
                        m_PanVerLsbTime = currTime;
                    }
                    else
                    {
                        m_TiltVerLsb = paramData;
                        statusMsg = CreateVersionControllerMsg(currTime, m_TiltVerMsbTime, m_TiltVerMsb, m_TiltVerLsb, IPtzControlDriverMessageType.TiltFirmwareVer);
                        m_TiltVerLsbTime = currTime;
                    }
                    break;

                case ParameterIndex.VersionMSB:
                    if (src == PAN_CTRL_ID)
                    {
                        m_PanVerMsb = paramData;
                        statusMsg = CreateVersionControllerMsg(currTime, m_PanVerLsbTime, m_PanVerMsb, m_PanVerLsb, IPtzControlDriverMessageType.PanFirmwareVer);
                        m_PanVerMsbTime = currTime;
                    }
                    else
                    {
                        m_TiltVerMsb = paramData;
                        statusMsg = CreateVersionControllerMsg(currTime, m_TiltVerLsbTime, m_TiltVerMsb, m_TiltVerLsb, IPtzControlDriverMessageType.TiltFirmwareVer);
                        m_TiltVerMsbTime = currTime;
                    }
                    break;

                case ParameterIndex.Serial:
                    {
                        var msgType = IPtzControlDriverMessageType.PanSerial;
                        if (src != PAN_CTRL_ID)
                        {
                            msgType = IPtzControlDriverMessageType.TiltSerial;
                        }

                        statusMsg = new BasePtzControlDriver.BaseControlerMessage()
                        {
                            m_MessageType = msgType,
                            m_Timestamp = currTime,
                            m_Value = paramData.ToString()
                        };
                    }
                    break;

                case ParameterIndex.PositionOffset:
                    {
                        // Signed 16.16 fixed point: 0x00018000 gives 1.5 and 0xFFFF8000 gives
                        // -0.5.
                        var offsetVal = ((int)paramData) / 65536.0;
                        var msgType = IPtzControlDriverMessageType.PanOffset;
                        if (src != PAN_CTRL_ID)
                        {
                            msgType = IPtzControlDriverMessageType.TiltOffset;
                        }

                        statusMsg = new BasePtzControlDriver.BaseControlerMessage()
                        {
                            m_MessageType = msgType,
                            m_Timestamp = currTime,
                            m_Value = offsetVal.ToString()
                        };
                    }
                    break;

                case ParameterIndex.BootloaderVersion:
                {
                    var msgType = IPtzControlDriverMessageType.PanBootloaderVer;
                    if (src != PAN_CTRL_ID)
                    {
                        msgType = IPtzControlDriverMessageType.TiltBootloaderVer;
                    }

                    var bvData = paramData;

                    // Bytes are shown low byte first, so 0x04030201 reads as 1.2.3.4.
                    statusMsg = new BasePtzControlDriver.BaseControlerMessage()
                    {
                        m_MessageType = msgType,
                        m_Timestamp = currTime,
                        m_Value = string.Format("{0}.{1}.{2}.{3}", bvData & 0xFF, (bvData >> 8) & 0xFF, (bvData >> 16) & 0xFF, (bvData >> 24) & 0xFF)
                    };
                    break;
                }
            }

            if (statusMsg != null)
            {
                MsgList.Add(statusMsg);
            }

        }

        /// <summary>
        /// Fills the message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="msgId">The message identifier.</param>
        /// <param name="queueId">The queue identifier.</param>
        /// <param name="data">The data.</param>
        private static void FillMessage(ICanBusTxMessage Msg, int src, int dst, int msgId, int queueId, byte[] data)
        {
            // Copies data into Msg.Data from index 0, and DataSize follows data.Length.
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, msgId);
            Msg.Rtr = false;
            Msg.DataSize = data.Length;
            data.CopyTo(Msg.Data, 0);
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Releases the Tx message.
        /// </summary>
        /// <param name="Message">The message.</param>
        private void ReleaseTxMessage(ref ICanBusTxMessage Message)
        {
            // Null-safe, and it nulls the caller's reference, so a second call on the same
            // variable does nothing.
            if (Message != null)
            {
                m_CanBus.ReleaseMessage(Message);
                Message = null;
            }
        }

        /// <summary>
        /// Fills the move cancel message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillMoveCancelMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, MOVE_MSG_ID);
            Msg.Rtr = false;
            // A move frame with mode byte 0 (MoveCmd.Stop) and a zero payload.
            Msg.DataSize = 5;
            Msg.Data[0] = 0;
            Msg.Data[1] = 0;
            Msg.Data[2] = 0;
            Msg.Data[3] = 0;
            Msg.Data[4] = 0;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the move position message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="position">The position.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillMovePosMessage(ICanBusTxMessage Msg, int src, int dst, short position, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, MOVE_MSG_ID);
            Msg.Rtr = false;
            Msg.DataSize = 5;
            // Mode byte 1 (MoveCmd.Position). The target is in bytes 3..4, low byte first; bytes
            // 1..2 are zero.
            Msg.Data[0] = 1;
            Msg.Data[1] = 0;
            Msg.Data[2] = 0;
            Msg.Data[3] = (byte)(position & 0xFF);
            Msg.Data[4] = (byte)((position >> 8) & 0xFF);
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the move velocity message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillMoveVelMessage(ICanBusTxMessage Msg, int src, int dst, short velocity, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, MOVE_MSG_ID);
            Msg.Rtr = false;
            Msg.DataSize = 5;
            // Mode byte 2 (MoveCmd.Velocity), with the same layout as the position frame.
            Msg.Data[0] = 2;
            Msg.Data[1] = 0;
            Msg.Data[2] = 0;
            Msg.Data[3] = (byte)(velocity & 0xFF);
            Msg.Data[4] = (byte)((velocity >> 8) & 0xFF);
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the get status message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillGetStatusMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, STATUS_MSG_ID);
            Msg.Rtr = false;
            // One zero byte with command 0; ParseStatus decodes the reply.
            Msg.DataSize = 1;
            Msg.Data[0] = 0;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the get feedback message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillGetFeedbackMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, FEEDBACK_MSG_ID);
            Msg.Rtr = false;
            // One zero byte with command 2; ParseFeedback decodes the reply.
            Msg.DataSize = 1;
            Msg.Data[0] = 0;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the sys command message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="cmd">The command.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillSysCmdMessage(ICanBusTxMessage Msg, int src, int dst, SystemCmd cmd, int queueId)
        {
            Msg.MessageId.IsExtended = false;
            Msg.MessageId.Id = GenerateId(src, dst, SYSTEM_MSG_ID);
            Msg.Rtr = false;
            Msg.DataSize = 1;
            // Data[0] carries the SystemCmd value: Reset 0, PerformBits 1, Disable 2, Enable 3.
            Msg.Data[0] = (byte)cmd;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the update message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillUpdateMessage(ICanBusTxMessage Msg, int dst, int id, int queueId)
        {
            // Bootloader frames use the given 29-bit identifier as is and put the target node in
            // Data[0]. Callers may add more bytes and raise DataSize.
            Msg.MessageId.IsExtended = true;
            Msg.MessageId.Id = (uint)id;
            Msg.Rtr = false;
            Msg.DataSize = 1;
            Msg.Data[0] = (byte)dst;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the update chunk message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="dst">The dst.</param>
        /// <param name="chunk">The chunk.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillUpdateChunkMessage(ICanBusTxMessage Msg, int dst, int chunk, int queueId)
        {
            Msg.MessageId.IsExtended = true;
            // Example: chunk 36 gives 0x11000024.
            Msg.MessageId.Id = (uint)(BOOTLOADER_DATACHUNK_MSG_ID_BASE | (chunk & 0xFFFF));
            Msg.Rtr = false;
            Msg.DataSize = 1;
            Msg.Data[0] = (byte)dst;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// generic tx messages and message response builder
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="dstId"></param>
        /// <param name="queueId"></param>
        /// <param name="fillFuncList"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        private PtzCommandBufferList GenericQueryBuilder(IPtzControlDriverMessageType msgType,
                                                         int dstId,
                                                         int queueId,
                                                         List<CanMessageFillFunction> fillFuncList,
                                                         int logLevel)
        {
            // Builds one frame per fill function, in list order, all from this host to dstId on
            // queueId, and sends them in one batch. Replies arrive later through
            // ProcessIncomingData.
            if (!m_BusIsAlive)
            {
                return m_CmdListPool.Checkout();
            }

            // get some messages
            var msgList = new List<ICanBusTxMessage>();

            foreach(var fillFunc in fillFuncList)
            {
                var msg = m_CanBus.GetEmptyMessage();
                if (msg != null)
                {
                    fillFunc(msg, ENCODER_CTRL_ID, dstId, queueId);

                    // Logging uses the threshold the caller passes, so frequent queries such as
                    // velocity log only at higher levels.
                    if (m_LogLevel >= logLevel)
                    {
                        m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_INFO, "ZenvoniaCanPtz {0} on {1}", msgType, dstId);
                    }

                    msgList.Add(msg);
                }
                else
                {
                    // A frame that cannot be obtained is skipped, and the others are still sent.
                    m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "GenericQueryBuilder {0} unable to get Tx buffer", msgType);
                }
            }

            var result = m_CanBus.SendMessges(msgList);
            if (result != IonResult.Success)
            {
                m_Logger.Log(TraceModule.BUSSTANDARD, TraceLevel.TLVL_WARNING, "ZenvoniaCanPtz {0} on {1} unable to send message ({2})", msgType, dstId, result);
            }

            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Fills the parameter message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        /// <param name="action">The action.</param>
        /// <param name="param">The parameter.</param>
        private static void FillParameterMessage(ICanBusTxMessage Msg, int src, int dst, int queueId, ParameterAction action, ParameterIndex param)
        {
            Msg.MessageId.IsExtended = false;
            // A parameter request is an action byte, an index byte, then six zero bytes, making an
            // 8-byte frame. PARAM_MSG_ID is 7, the same code heartbeats use.
            Msg.MessageId.Id = GenerateId(src, dst, PARAM_MSG_ID);
            Msg.Rtr = false;
            Msg.DataSize = 8;
            Msg.Data[0] = (byte)action;
            Msg.Data[1] = (byte)param;
            Msg.Data[2] = 0;
            Msg.Data[3] = 0;
            Msg.Data[4] = 0;
            Msg.Data[5] = 0;
            Msg.Data[6] = 0;
            Msg.Data[7] = 0;
            Msg.QueueId = queueId;
        }

        /// <summary>
        /// Fills the query version MSB message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillQueryVersionMsbMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            // The reply is stored as the MSB half in ParseParameterAccess.
            FillParameterMessage(Msg, src, dst, queueId, ParameterAction.Read, ParameterIndex.VersionMSB);
        }

        /// <summary>
        /// Fills the query version LSB message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillQueryVersionLsbMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            FillParameterMessage(Msg, src, dst, queueId, ParameterAction.Read, ParameterIndex.VersionLSB);
        }

        /// <summary>
        /// Fills the query pan offset message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillQueryPanOffsetMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            FillParameterMessage(Msg, src, dst, queueId, ParameterAction.Read, ParameterIndex.PositionOffset);
        }

        /// <summary>
        /// Fills the query Bootloader Version MSB message.
        /// </summary>
        /// <param name="Msg">The MSG.</param>
        /// <param name="src">The src.</param>
        /// <param name="dst">The DST.</param>
        /// <param name="queueId">The queue identifier.</param>
        private static void FillQueryBootloaderVersionMsbMessage(ICanBusTxMessage Msg, int src, int dst, int queueId)
        {
            FillParameterMessage(Msg, src, dst, queueId, ParameterAction.Read, ParameterIndex.BootloaderVersion);
        }


        #endregion

        #region private class definitions

        /// <summary>
        /// controller message to store message containers
        /// </summary>
        class PanStatusControlerMessage : BasePtzControlDriver.BaseControlerMessage
        {
            /// <summary>
            /// status storage
            /// </summary>
            public PanStatus m_PanStatus = new PanStatus();

            /// <summary>
            /// PanStatus structure
            /// </summary>
            public class PanStatus
            {
                /// <summary>
                /// Comm link state
                /// </summary>
                public SystemStatusCommPos CommLinkState;

                /// <summary>
                /// Motion control state
                /// </summary>
                public SystemStatusMotion MotionControlState;

                /// <summary>
                /// Position sensor state
                /// </summary>
                public SystemStatusCommPos PositionSensorState;

                /// <summary>
                /// returns string version of status
                /// </summary>
                /// <returns></returns>
                public override string ToString()
                {
                    // For example Comm:Present;Motion:Velocity;Pos:Present.
                    return string.Format("Comm:{0};Motion:{1};Pos:{2}", CommLinkState, MotionControlState, PositionSensorState);
                }
            }

            /// <summary>
            /// expose our properties
            /// </summary>
            public virtual PanStatus Status
            {
                get
                {
                    // Virtual so the tilt subclass can return its own status object.
                    return m_PanStatus;
                }
            }

            /// <summary>
            /// Gets the value of the message.
            /// </summary>
            public override object Value
            {
                get
                {
                    // Value exposes the status object itself, and its ToString gives the text
                    // form.
                    return m_PanStatus;
                }
            }
        }

        /// <summary>
        /// tilt status derived from pan status, they all have the same state
        /// </summary>
        class TiltStatusControlerMessage : PanStatusControlerMessage
        {
            /// <summary>
            /// Both Status and Value return this object for tilt messages.
            /// </summary>
            public TiltStatus m_TiltStatus = new TiltStatus();

            public class TiltStatus : PanStatusControlerMessage.PanStatus
            {
                public bool Overuse;

                public override string ToString()
                {
                    // Adds ;Overuse:True or ;Overuse:False to the pan text.
                    return base.ToString() + string.Format(";Overuse:{0}", Overuse);
                }
            }

            /// <summary>
            /// expose tilt status too
            /// </summary>
            public override PanStatus Status
            {
                get
                {
                    return m_TiltStatus;
                }
            }

            /// <summary>
            /// Gets the value getter for the driver.
            /// </summary>
            public override object Value
            {
                get
                {
                    return m_TiltStatus;
                }
            }
        }

        /// <summary>
        /// contains the motion profile parameters
        /// </summary>
        class MotionProfileControlerMessage : BasePtzControlDriver.BaseControlerMessage
        {
            public class MotionProfile
            {
                public double MaxVelocity;

                public double MaxAcceleration;

                public double MaxDeceleration;

                public override string ToString()
                {
                    // Velocity, acceleration and deceleration separated by semicolons.
                    return string.Format("{0};{1};{2}", MaxVelocity, MaxAcceleration, MaxDeceleration);
                }
            }

            public MotionProfile m_Profile = new MotionProfile();

            /// <summary>
            /// Gets the value of the message.
            /// </summary>
            public override object Value
            {
                get
                {
                    return m_Profile;
                }
            }
        }

        /// <summary>
        /// Base message class of all the zenvonia firmware messages
        /// </summary>
        abstract class BootloaderMsg
        {
            /// <summary>
            /// Bootloader message ids
            /// </summary>
            public enum BootloaderMsgId : int
            {
                /// <summary>
                /// Kinds decoded by ProcessBootloaderMessage; they differ from the wire command
                /// codes.
                /// </summary>
                BootStatus = 0,
                Confirm = 1,
                Error = 2,
            }

            /// <summary>
            /// Error codes
            /// </summary>
            [Flags]
            public enum ErrorCode : int
            {
                /// <summary>
                /// Flags, so one error byte may combine several.
                /// </summary>
                BadStartLine = 0x01,
                BadStartUpdate = 0x02,
                BadEndLine = 0x04,
                BadDataChunk = 0x08,
                BadWriteAddress = 0x10,
                BadEof = 0x20,
            }

            /// <summary>
            /// Gets the message identifier.
            /// </summary>
            public abstract BootloaderMsgId MsgId { get; }

        }

        /// <summary>
        /// Start up status message
        /// </summary>
        class BootloaderMsgBootInit : BootloaderMsg
        {
            /// <summary>
            /// Gets the node identifier.
            /// </summary>
            public int NodeId { get; private set; }

            /// <summary>
            /// Gets the mode.
            /// </summary>
            public int Mode { get; private set; }

            /// <summary>
            /// Gets the version.
            /// </summary>
            public Version Version { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="BootloaderMsgBootInit"/> class.
            /// </summary>
            /// <param name="nodeId">The node id.</param>
            /// <param name="mode">The mode.</param>
            /// <param name="ver">The ver.</param>
            public BootloaderMsgBootInit(int nodeId, int mode, Version ver) : base()
            {
                NodeId = nodeId;
                Mode = mode;
                Version = ver;
            }

            /// <summary>
            /// Gets the message identifier.
            /// </summary>
            public override BootloaderMsgId MsgId
            {
                get
                {
                    return BootloaderMsgId.BootStatus;
                }
            }
        }

        /// <summary>
        /// Acknowledge message
        /// </summary>
        class BootloaderMsgConfirm : BootloaderMsg
        {
            /// <summary>
            /// Gets the data.
            /// </summary>
            public int Data { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="BootloaderMsgConfirm"/> class.
            /// </summary>
            /// <param name="data">The data.</param>
            public BootloaderMsgConfirm(int data) : base()
            {
                Data = data;
            }

            /// <summary>
            /// Gets the message identifier.
            /// </summary>
            public override BootloaderMsgId MsgId
            {
                get
                {
                    return BootloaderMsgId.Confirm;
                }
            }
        }

        /// <summary>
        /// Error message
        /// </summary>
        class BootloaderMsgError : BootloaderMsg
        {
            /// <summary>
            /// Gets the error.
            /// </summary>
            public ErrorCode Error { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="BootloaderMsgError"/> class.
            /// </summary>
            /// <param name="data">The data.</param>
            public BootloaderMsgError(int data) : base()
            {
                // The cast keeps bits that have no named flag as well.
                Error = (ErrorCode)data;
            }

            /// <summary>
            /// Gets the message identifier.
            /// </summary>
            public override BootloaderMsgId MsgId
            {
                get
                {
                    return BootloaderMsgId.Error;
                }
            }
        }

        /// <summary>
        /// Stores the firmware update data
        /// </summary>
        class BootloaderUpdateDataSection
        {
            /// <summary>
            /// Raw data
            /// </summary>
            public byte[] Data;

            /// <summary>
            /// Section Size
            /// </summary>
            public int Size = -1;

            /// <summary>
            /// Start address of section 
            /// Note: for the zenvonia controls this value must lie on an even 256 byte boundary
            /// </summary>
            public int StartAddress = -1;
        }

        #endregion
 
        #region Private enums

        /// <summary>
        /// Pdate manner defines
        /// </summary>
        enum MoveCmd
        {
            /// <summary>
            /// The values match the mode byte the move fill functions write as literals.
            /// </summary>
            Stop = 0,
            Position,
            Velocity
        }

        /// <summary>
        /// Defnitions for the params byte in the controller
        /// </summary>
        enum ParameterAction
        {
            /// <summary>
            /// Written to Data[0] of a parameter request.
            /// </summary>
            Read = 0,
            Write,
        }

        /// <summary>
        /// definition for the type byte in the params
        /// </summary>
        enum ParameterIndex
        {
            /// <summary>
            /// Written to Data[1] of a request and read back from Data[1] of the reply.
            /// </summary>
            Serial = 0x00,
            VersionMSB = 0x01,
            VersionLSB = 0x02,

            PositionOffset = 0x03,

            Calibration_0 = 0x04,
            Calibration_1 = 0x05,
            Calibration_2 = 0x06,
            Calibration_3 = 0x07,
            Calibration_4 = 0x08,
            Calibration_5 = 0x09,
            Calibration_6 = 0x0A,
            Calibration_7 = 0x0B,
            Calibration_8 = 0x0C,
            Calibration_9 = 0x0D,
            Calibration_10 = 0x0E,
            Calibration_11 = 0x0F,
            Calibration_12 = 0x10,
            Calibration_13 = 0x11,
            Calibration_14 = 0x12,
            Calibration_15 = 0x13,

            BootloaderVersion = 0x14,
        }

        /// <summary>
        /// definition for the return code for querries of status
        /// </summary>
        enum ParameterResult
        {
            /// <summary>
            /// Decoded from Data[0] of a parameter reply.
            /// </summary>
            Write_Success = 0,
            Write_Failed,

            Read_Success,
            Read_Failed
        }

        /// <summary>
        /// definition for host controler
        /// </summary>
        enum SystemCmd
        {
            Reset = 0,
            PerformBits,
            Disable,
            Enable,
        }

        /// <summary>
        /// deinition for zenvonia position sensor statuses
        /// </summary>
        enum SystemStatusCommPos
        {
            /// <summary>
            /// Decoded from status bytes 0 and 2.
            /// </summary>
            Timeout = 0,
            Present = 1,
        }

        /// <summary>
        /// definition for zenvonia motor statuses
        /// </summary>
        enum SystemStatusMotion
        {
            /// <summary>
            /// Decoded from status byte 1. IntializeController treats only Disable as not ready.
            /// </summary>
            Disable = 0,
            Position = 1,
            Velocity = 2,
            Override = 3,
        }

        /// <summary>
        /// Helper delegate to help define can message filling functions
        /// </summary>
        /// <param name="Msg"></param>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        /// <param name="queueId"></param>
        delegate void CanMessageFillFunction(ICanBusTxMessage Msg, int src, int dst, int queueId);
        #endregion

        #region class locals

        private int m_LowerPresetId = 0;
        private int m_HigherPresetId = 0;

        /// <summary>
        /// Set by Initialize from ptzId; it is protected, so derived drivers can read it.
        /// </summary>
        protected uint m_PtzId = 1;

        // Can Related
        ICanBus m_CanBus;

        /// <summary>
        /// Set true by feedback frames from that axis, and set false by Heartbeat after
        /// m_DeadTimeoutMs with no heartbeat from it.
        /// </summary>
        bool m_PanPresent = false;
        bool m_TiltPresent = false;

        /// <summary>
        /// MinValue makes a controller that has never been heard look stale on the first check.
        /// </summary>
        DateTime m_LastPanHb = DateTime.MinValue;
        DateTime m_LastTiltHb = DateTime.MinValue;

        /// <summary>
        /// -1 means no counter has been seen yet, which suppresses the missed-frame log once.
        /// </summary>
        int m_LastPanCnt = -1;
        int m_LastTiltCnt = -1;

        /// <summary>
        /// The window after a controller's last heartbeat before Heartbeat marks that axis absent.
        /// </summary>
        int m_DeadTimeoutMs = 500;

        /// <summary>
        /// Tracks only whether this driver's own heartbeat send succeeded.
        /// </summary>
        bool m_HeartbeatOk = false;

        bool m_Initialized = false;

        /// <summary>
        /// A derived flag; change it only through UpdateHeatbeatState and UpdateInitState.
        /// </summary>
        bool m_BusIsAlive = false;

        /// <summary>
        /// Read by Heartbeat and Shutdown on other threads; set and cleared by CmdFwUpdate.
        /// </summary>
        bool m_UpdateInProgress = false;

        // used to control how often we recheck the bus to see if it's responding
        const int BUS_CHECK_INTERVAL_MS = 2000;
        /// <summary>
        /// MinValue lets the very first Heartbeat call send without waiting.
        /// </summary>
        DateTime m_BusLastCheck = DateTime.MinValue;

        // initialization related
        int m_InitThreadId = -1;
        /// <summary>
        /// Cleared by Shutdown and PerformUpdate to end InitThread, and set again before each
        /// restart.
        /// </summary>
        bool m_InitThreadRunning = true;
        ManualResetEvent m_InitTreadWaitEvent = new ManualResetEvent(false);

        // queue assignements
        int m_PanMoveQueue = 2;
        int m_TiltMoveQueue = 1;
        int m_OtherQueue = 0;

        // to track movement statuses
        bool m_IsPanMovingToPos = false;
        bool m_IsTiltMovingToPos = false;
        bool m_IsPanMovingCont = false;
        bool m_IsTiltMovingCont = false;

        // heartbeat message tx count
        int m_HeartBeatCount = 0;

        // used to store the current cmp motion status
        ManualResetEvent m_PanStatusEvent = new ManualResetEvent(false);
        ManualResetEvent m_TiltStatusEvent = new ManualResetEvent(false);
        SystemStatusMotion m_PanStatus = SystemStatusMotion.Disable;
        SystemStatusMotion m_TiltStatus = SystemStatusMotion.Disable;

        /// <summary>
        /// Version halves and their arrival times, paired by CreateVersionControllerMsg when they
        /// arrive within 100 ms of each other.
        /// </summary>
        UInt32 m_PanVerLsb;
        UInt32 m_PanVerMsb;
        UInt32 m_TiltVerLsb;
        UInt32 m_TiltVerMsb;
        DateTime m_PanVerLsbTime = DateTime.MinValue;
        DateTime m_PanVerMsbTime = DateTime.MinValue;
        DateTime m_TiltVerLsbTime = DateTime.MinValue;
        DateTime m_TiltVerMsbTime = DateTime.MinValue;

        // motion profile
        private double m_MaxPanVelocity = MAX_PAN_SPEED;
        private double m_MaxPanAcceleration = MAX_PAN_ACC;
        private double m_MaxPanDeceleration = MAX_PAN_DEC;
        private double m_MaxTiltVelocity = MAX_TILT_SPEED;
        private double m_MaxTiltAcceleration = MAX_TILT_ACC;
        private double m_MaxTiltDeceleration = MAX_TILT_DEC;

        #endregion
    }
}
