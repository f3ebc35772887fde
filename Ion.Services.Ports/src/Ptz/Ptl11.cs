/*
 * Builds command frames for a pan-tilt-zoom head on a serial link and decodes the head's replies
 * into typed driver messages. The public interface methods build raw payloads with the Internal*
 * builders and wrap them with FormatMessage into escaped, XOR-checksummed STX…ETX frames. A few
 * commands instead use seven-byte Dranetia-D frames from FormatMessageDranetiaD. Incoming bytes go
 * through ProcessIncomingData, which rebuilds frames in one shared buffer and hands them to
 * ProcessMessage or ProcessDranetiaMessage; their parsers emit messages and update the base
 * position info. The jog state in m_LastJog is reused by later jogs, so flags set by custom
 * commands stay in effect. Initialize sets the ids used in the frames; until it runs, the address
 * is 1 and the sub id is 0.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Implements the driver and imaging interfaces on top of BasePtzControlDriver, whose buffer
    /// pools, bootstrap flags and position info it uses. Each instance keeps one receive buffer and
    /// one jog state, so it serves a single head address and sub camera.
    /// </summary>
    public class Ptl11 : BasePtzControlDriver, IPtzControlDriver, Ion.Services.Media.Common.IImagingFeatures
    {

        #region Private Structures

        /// <summary>
        /// Snapshot of the most recent jog. Directions are 0 or nonzero, and speeds are already
        /// clamped. The two flags are sticky settings from the gearspeed and softlimitoverride
        /// commands. InternalStatusJog() replays this snapshot, so a re-sent jog keeps the current
        /// motion and flags.
        /// </summary>
        struct LastJogInfo
        {
            /// <summary>
            /// Nonzero means right, as set by Move; it becomes bit 7 of the jog flag byte.
            /// </summary>
            public int PanDir;
            public int PanSpeed;
            /// <summary>
            /// Nonzero means up; it becomes bit 6 of the jog flag byte.
            /// </summary>
            public int TiltDir;
            public int TiltSpeed;
            /// <summary>
            /// Nonzero means near; it becomes bit 0 of the zoom byte, below the speed bits.
            /// </summary>
            public int ZoomDir;
            public int ZoomSpeed;
            /// <summary>
            /// Nonzero means near for focus, encoded the same way as the zoom direction.
            /// </summary>
            public int FocusDir;
            public int FocusSpeed;
            /// <summary>
            /// Set by the gearspeed command. It adds 0x18 to the flag byte of every jog and sensor
            /// query built here.
            /// </summary>
            public bool LowSpeed;
            /// <summary>
            /// Set by softlimitoverride; it becomes bit 2 of the flag byte.
            /// </summary>
            public bool OverrideSoftLimit;
        }

        #endregion

        #region private Classes

        /// <summary>
        /// Plain message record. The parse methods fill its public fields with object initializers,
        /// and the properties expose them through IPtzControlDriverMessage.
        /// </summary>
        private class Ptl11ControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            /// <summary>
            /// Boxed payload. It holds an int or UInt32 position, a version string, or 0 for
            /// signal-only messages such as BootstrapCompleted and SupportedFunctions.
            /// </summary>
            public object m_Value;

            #region IPtzControlMessage Members

            public Ion.Services.Ports.Common.IPtzControlDriverMessageType MessageType
            {
                get { return m_MessageType; }
            }

            public DateTime TimeStamp
            {
                get { return m_Timestamp; }
            }

            /// <summary>
            /// Virtual so that a subclass can transform the stored value when it is read, as the
            /// Dranetia-D tilt message does.
            /// </summary>
            public virtual object Value
            {
                get { return m_Value; }
            }
            #endregion
        }

        /// <summary>
        /// A message whose value turns a raw Dranetia-D tilt reading into 36000 minus that reading, so
        /// the tilt direction matches the native replies. For example, a raw value of 9000 is
        /// reported as 27000.
        /// </summary>
        private class Ptl11ControlerDranetiaDTiltMessage : Ptl11ControlerMessage
        {
            public override object Value
            {
                get {
                    // Convert.ToInt32 unboxes the stored UInt32. The subtraction runs on every
                    // read, not when the value is stored.
                    int Pos = Convert.ToInt32(base.Value);
                    return 36000 - Pos;
                }
            }
        }

        #endregion

        #region Private Constants
        /// <summary>
        /// Argument name and values for setsoftlimit. SetSoftLimit maps the four values to axis
        /// codes 0 to 3, and ParseStatus may re-register the list without the two pan entries.
        /// </summary>
        private const string ARGUMENT_AXIS = "axis";
        private const string ARG_AXIS_TILT_UP = "up";
        private const string ARG_AXIS_TILT_DOWN = "down";
        private const string ARG_AXIS_PAN_CW = "cw";
        private const string ARG_AXIS_PAN_CCW = "ccw";

        private const byte PELCOD_STX = 0xFF;
        /// <summary>
        /// Framing bytes of the native protocol. m_ControlChars repeats STX, ETX, ACK, NAK and ESC
        /// as the set that must be escaped inside a frame.
        /// </summary>
        private const byte ESCAPE_CHAR = 0x1B;
        private const byte STX_CHAR = 0x02;
        private const byte ETX_CHAR = 0x03;
        private const byte ACK_CHAR = 0x06;
        private const byte NAK_CHAR = 0x15;
        /// <summary>
        /// Pan and tilt speeds fill a whole byte. Zoom and focus stop at 127 because
        /// InternalStatusJog shifts them left one bit to make room for the direction bit.
        /// </summary>
        private const int MIN_PAN_TILT_SPEED = 0;
        private const int MAX_PAN_TILT_SPEED = 255;
        private const int MIN_ZOOM_FOCUS_SPEED = 0;
        private const int MAX_ZOOM_FOCUS_SPEED = 127;
        /// <summary>
        /// Size of both receive buffers. ProcessIncomingData resets the fill count when it reaches
        /// this size, which drops the partial frame.
        /// </summary>
        protected const int INCOMMING_DATA_BUFFER_SIZE = 256;
        #endregion

        #region Private Members

        /// <summary>
        /// Head address, written as the first payload byte of each native frame built here. It is
        /// cast to byte there, so only its low 8 bits are sent.
        /// </summary>
        protected UInt32 m_PtzId = 1;
        /// <summary>
        /// Sub id 0 uses the first zoom/focus field pair; a nonzero sub id moves them to the second
        /// pair. In Dranetia-D frames the sub id is added to the address.
        /// </summary>
        protected UInt32 m_PtzSubId;
        /// <summary>
        /// Preset range reported to callers. The constructor raises the top to 255 for one board
        /// and product combination.
        /// </summary>
        private int m_LowerPresetId;
        private int m_HigherPresetId = 99;
        /// <summary>
        /// Default travel limits in hundredths of a degree; 35999 is 359.99 degrees. Only the
        /// legacy getters read them. Soft-limit replies are emitted as messages and are not stored
        /// here.
        /// </summary>
        private int m_PanRightLimit = 35999;
        private int m_PanLeftLimit;             // 0
        private int m_TiltUpLimit = 27000;
        private int m_TiltDownLimit = 9000;
        private int m_PanStep = 1;              // 0.01 degrees
        private int m_TiltStep = 1;             // 0.01 degrees

        /// <summary>
        /// Last zoom and focus on the 0 to 65535 scale, or -1 when unknown. They are kept so that a
        /// value read back through the coarse 0 to 255 byte keeps its precision. A zoom or focus
        /// jog, a goto-preset or a goto-home resets them to -1.
        /// </summary>
        private int m_LastPreciseZoom = -1;
        private int m_LastPreciseFocus = -1;

        /// <summary>
        /// Tells whether the frame being buffered is native or Dranetia-D. It is set by the first byte
        /// of each frame.
        /// </summary>
        private bool m_CurrentIncommingMessagePtl11 = true;
        /// <summary>
        /// When set, no custom commands are registered, QueryPosition returns an empty list, and
        /// ParseStatus never re-registers the soft-limit command.
        /// </summary>
        private bool m_CameraOnly;


        /// <summary>
        /// One-shot request from the reset command. The next InternalStatusJog encodes it as bit 0
        /// of the flag byte and clears it.
        /// </summary>
        private bool m_ResetFaults;

        private LastJogInfo m_LastJog;

        /// <summary>
        /// Number of bytes buffered for the frame in progress; 0 means no frame is open.
        /// </summary>
        protected int m_UsedIncommingData;
        /// <summary>
        /// Arrival time of the first byte of the current frame. It is copied into every message
        /// decoded from that frame and is used for the 15 ms gap check.
        /// </summary>
        protected DateTime m_MessageStartTimestamp;
        /// <summary>
        /// Raw bytes of the frame in progress; for native frames they are still escaped.
        /// </summary>
        protected byte[] m_IncommingData = new byte[INCOMMING_DATA_BUFFER_SIZE];
        /// <summary>
        /// Unescaped copy of a native frame. Byte [0] is ACK or NAK, [1] the address, [2] the reply
        /// command, and data starts at [3]; the Parse methods index into this layout.
        /// </summary>
        protected byte[] m_UnescapeData = new byte[INCOMMING_DATA_BUFFER_SIZE];

        /// <summary>
        /// Set by the first status reply or the first Dranetia-D position reply.
        /// SupportsPositionQuerying returns it, and it gates the extra feature and move-option
        /// flags.
        /// </summary>
        private bool m_GotPositionMessage;

        /// <summary>
        /// Created in ParseSupportedFunctions from the option byte; null when the camera type is
        /// not recognized. Without it, the imaging methods only queue a sensor query.
        /// </summary>
        private IPtzControlCameraAddon m_CameraAddon;

        /// <summary>
        /// Bytes that may not appear raw inside a native frame. FormatMessage escapes any payload
        /// or checksum byte found in this list.
        /// </summary>
        private List<byte> m_ControlChars = new List<byte>() { 0x02, 0x03, 0x06, 0x15, 0x1B };

        private Ion.Framework.Logging.ILogger m_IonLogger = IonLogger.GetInstance();
        #endregion

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        #region Constructor
        /// <summary>
        /// Marks bootstrap, initialization and post-initialization as required. This class supplies
        /// the frames for those steps through BootstrapMessage, InitilizationMessage and
        /// PostInitilizationMessage, and ProcessMessage sets m_BootstrapCompleted on the first
        /// valid native reply.
        /// </summary>
        public Ptl11(string source, bool CameraOnly, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base("ptz.ptl11", source, BufferListPool, BufferPool)
        {
            m_CameraOnly = CameraOnly;
            m_BootstrapCompleted = false;
            m_RequireBootstrap = true;
            m_RequireInitialization = true;
            m_RequirePostInitialization = true;

            // The board and product are read here once for the preset range; QueryPosition repeats
            // the same kind of check on each call.
            BoardInfoBoardType BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Motherboard);
            BoardInfoProductId ProductId = BoardInfoWrapper.GetProductId();
            if (BoardType == BoardInfoBoardType.SCE_CORE_9000 && ProductId == BoardInfoProductId.SCE_CORE_9100L_EDUCATION)
            {
                // With 255 the preset count becomes 256. Ids from 32 up then go out as Dranetia-D
                // presets, whose id field holds exactly one byte.
                m_HigherPresetId = 255;
            }

            // Lists the attributed read-only properties below by name for the base class.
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
        #endregion

        #region Interface IPtzControlDriver
        /// <summary>
        /// Home, presets, auxiliaries and status are always advertised. Encoder queries are added
        /// only after a position reply has set m_GotPositionMessage, so the answer can change while
        /// the driver runs.
        /// </summary>
        public override Ion.Framework.PtzFeatures SupportedPtzFeatures
        {
            get
            {
                PtzFeatures Features = PtzFeatures.Home |
                                       PtzFeatures.Preset |
                                       PtzFeatures.Auxiliaries |
                                       PtzFeatures.Status;
                if(SupportsPositionQuerying)
                    Features |= PtzFeatures.EncoderQuery;

                return Features;
            }
        }

        /// <summary>
        /// Absolute, continuous and relative moves are advertised only once a position reply has
        /// arrived. Before that, only quick stop and dual compound move are offered.
        /// </summary>
        public override Ion.Framework.PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                PtzMoveOptions Moves = PtzMoveOptions.QuickStop | PtzMoveOptions.DualCompoundMove;
                if (SupportsPositionQuerying)
                    Moves |= PtzMoveOptions.Absolute | PtzMoveOptions.ContinuousMove | PtzMoveOptions.Relative;

                return Moves;
            }
        }

        public override Ion.Framework.ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.IrisMode;
            }
        }

        /// <summary>
        /// Absolute and relative iris moves follow the same position-reply gate as the move
        /// options.
        /// </summary>
        public override Ion.Framework.ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                ImagingMoveOptions Moves = ImagingMoveOptions.IrisMove;
                if (SupportsPositionQuerying)
                    Moves |= ImagingMoveOptions.IrisAbsolute | ImagingMoveOptions.IrisRelative;
                return Moves;
            }
        }

        /// <summary>
        /// Stores the address and sub id used by every later frame. Convert.ToUInt32 throws
        /// OverflowException on a negative id. The custom commands are registered only for a full
        /// PTZ head, not in camera-only mode.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId)
        {
            m_PtzId = Convert.ToUInt32(ptzId);
            m_PtzSubId = Convert.ToUInt32(ptzSubId);

            if (!m_CameraOnly)
            {
                // gearspeed takes low or high. GearSpeed sets the sticky low-speed flag and
                // re-sends the last jog.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "gearspeed",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(GearSpeed),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_VALUE, new PtzCustomArgEnum( ARGUMENT_VALUE, new List<string>()
                                { 
                                    ARG_VALUE_LOW,      
                                    ARG_VALUE_HIGH
                                })
                            }
                        }
                    });

                // reset takes no arguments. PtzReset arms the one-shot fault reset bit and sends
                // it with the current jog.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "reset",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(PtzReset),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                        }
                    });

                // fovjog takes on or off and is sent as special feature 2 without a value byte.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "fovjog",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(FovJog),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_VALUE, new PtzCustomArgEnum( ARGUMENT_VALUE, new List<string>()
                                { 
                                    ARG_VALUE_ON,      
                                    ARG_VALUE_OFF
                                })
                            }
                        }
                    });

                // camsaveasinit takes no arguments and sends command 0x66 for the current camera.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "camsaveasinit",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(CameraSaveAsInitial),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                        }
                    });

                // softlimitoverride sets the sticky override bit that later jogs carry.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "softlimitoverride",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(SoftLimitOverride),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_VALUE, new PtzCustomArgEnum( ARGUMENT_VALUE, new List<string>()
                                { 
                                    ARG_VALUE_ON,      
                                    ARG_VALUE_OFF
                                })
                            }
                        }
                    });

                // setsoftlimit offers four axes. ParseStatus may later remove the two pan entries
                // when the head reports continuous pan.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "setsoftlimit",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(SetSoftLimit),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_AXIS, new PtzCustomArgEnum( ARGUMENT_AXIS, new List<string>()
                                { 
                                    ARG_AXIS_PAN_CW,      
                                    ARG_AXIS_PAN_CCW,
                                    ARG_AXIS_TILT_UP,
                                    ARG_AXIS_TILT_DOWN
                                })
                            }
                        }
                    });

                // inactivitytimer takes on or off and a timeout from 0 to 255. It is sent as
                // special feature 1 with a one-byte value.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "inactivitytimer",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(InactivityTimer),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_VALUE, new PtzCustomArgEnum( ARGUMENT_VALUE, new List<string>()
                                { 
                                    ARG_VALUE_ON,      
                                    ARG_VALUE_OFF
                                })
                            },
                            { ARGUMENT_TIMEOUT, new PtzCustomArgInt( ARGUMENT_TIMEOUT, 0, 255) }
                        }
                    });

                // centerposition takes set or clear, which map to commands 0x82 and 0x84.
                RegisterCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "centerposition",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(CenterPosition),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_ACTION, new PtzCustomArgEnum( ARGUMENT_ACTION, new List<string>()
                                { 
                                    ARG_ACTION_SET,      
                                    ARG_ACTION_CLEAR
                                })
                            }
                        }
                    });
            }
        }
        /// <summary>
        /// Also pushes the new level to the camera add-on if one exists. ParseSupportedFunctions
        /// copies the level again when it creates an add-on later.
        /// </summary>
        public override int LogLevel {
            set
            {
                base.m_LogLevel = value;
                if (m_CameraAddon != null)
                    m_CameraAddon.LogLevel = m_LogLevel;

            }
        }
        #endregion

        #region Interface IPtzControlDriver

        public Ion.Framework.PtzProtocol Protocol
        {
            get { return PtzProtocol.ptl11; }
        }

        public int PtzId
        {
            get
            {
                return (int)m_PtzId;
            }
        }

        public int PtzSubId
        {
            get
            {
                return (int)m_PtzSubId;
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when no add-on has been created.
        /// </summary>
        public string Addon
        {
            get
            {
                string InstalledAddon = string.Empty;
                if (m_CameraAddon != null)
                    InstalledAddon = m_CameraAddon.AddonName;

                return InstalledAddon;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Same value as HigherPresetId.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid",  IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            get
            {
                return m_HigherPresetId;
            }
            
        }

        /// <summary>
        /// Ids start at 0, so the count is one more than the top id: 99 gives 100 presets and 255
        /// gives 256.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresets
        {
            get
            {
                return ( m_HigherPresetId + 1);
            }
            
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresetTours
        {
            get
            {
                return 0;
            }
            
        }
        
        /// <summary>
        /// The setter ignores its value; the getter always returns the constant 255.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic=true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxPanSpeed 
        {
            get { return MAX_PAN_TILT_SPEED; }

            set
            { 
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get { return MAX_PAN_TILT_SPEED; }
            set { }
        }

        /// <summary>
        /// Zoom and focus report 127 because their speed shares a byte with the direction bit.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxZoomSpeed
        {
            get
            {
                return MAX_ZOOM_FOCUS_SPEED;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxFocusSpeed
        {
            get
            {
                return MAX_ZOOM_FOCUS_SPEED;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic=true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int LowerPresetId 
        {
            get { return m_LowerPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic=true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HigherPresetId 
        {
            get { return m_HigherPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool HomePositionSupported
        {
            get
            {
                return true;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool EFlipSupported
        {
            get
            {
                return false;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool ReverseSupported
        {
            get
            {
                return false;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool AuxiliarySupported
        {
            get
            {
                return false;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfAuxiliary
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Virtual. It is false until a status reply or a Dranetia-D position reply has been
        /// decoded.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public virtual bool SupportsPositionQuerying
        {
            get
            {
                return m_GotPositionMessage;
            }
        }

        /// <summary>
        /// Returns none here; subclasses can override it.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual PtzInterface InterfaceUsed
        {
            get
            {
                return PtzInterface.none;
            }
        }

        #endregion

        #region Legacy Methods

        /// <summary>
        /// Returns null, so callers get no frame to send.
        /// </summary>
        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary>
        /// Copies the default limit fields (pan 0 to 35999, tilt 9000 to 27000) and returns false.
        /// </summary>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = this.m_PanLeftLimit;
            RigthLimit = this.m_PanRightLimit;
            return false;
        }

        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = this.m_TiltUpLimit;
            DownLimit = this.m_TiltDownLimit;
            return false;
        }

        /// <summary>
        /// Both steps are 1 unit, and the method returns false.
        /// </summary>
        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = this.m_PanStep;
            TiltStep = this.m_TiltStep;
            return false;
        }

        /// <summary>
        /// Returns the fixed value 500; nothing in this class changes it.
        /// </summary>
        public int GetIrisTimeout()
        {
            return 500;
        }
        #endregion

        #region Interface IPtzCameraDriver
        /// <summary>
        /// Home is stored with the native set-preset command using id 31, the highest id the native
        /// preset path handles. MoveToHomePosition instead sends the separate go-home command 0x36.
        /// </summary>
        public IPtzCommandBuffer SetHomePosition()
        {

            return FormatMessage(InternalSetPreset(31));
        }

        public IPtzCommandBuffer MoveToHomePosition()
        {
            return FormatMessage(InternalGotoHome());
        }


        /// <summary>
        /// Short form: focus and iris are off with zero speed.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt,  PtzZoomCommand zoomCommands,
                                        int zoom)
        {
            return Move(moveCommands, pan, tilt, zoomCommands, zoom, PtzFocusCommand.Off, 0, PtzIrisCommand.Off, 0);
        }

        /// <summary>
        /// Turns percentage speeds into one jog frame. When opposite flags are both set, the later
        /// check wins: PanRight over PanLeft, TiltUp over TiltDown, ZoomNear over ZoomFar, and
        /// FocusNear over FocusFar. An add-on iris frame, if any, is queued before the jog.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands,
            int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            int PanDir = 0;
            int TiltDir = 0;
            int PanSpeed = 0;
            int TiltSpeed = 0;
            int ZoomDir = 0;
            int ZoomSpeed = 0;
            int FocusDir = 0;
            int FocusSpeed = 0;

            if ((moveCommands & PtzMoveCommand.TiltDown) != 0)
            {
                // Scales a percent from 0 to 100 onto 0 to 255 with rounding: tilt 50 gives (12750
                // + 50) / 100 = 128, and 100 gives 255. InternalStatusJog clamps values above 100
                // to 255.
                TiltSpeed = ((tilt * MAX_PAN_TILT_SPEED) + 50) / 100;
                TiltDir = 0;
            }
            if ((moveCommands & PtzMoveCommand.PanLeft) != 0)
            {
                PanSpeed = ((pan * MAX_PAN_TILT_SPEED) + 50) / 100;
                PanDir = 0;
            }
            if ((moveCommands & PtzMoveCommand.PanRight) != 0)
            {
                PanSpeed = ((pan * MAX_PAN_TILT_SPEED) + 50) / 100;
                PanDir = 1;
            }
            if ((moveCommands & PtzMoveCommand.TiltUp) != 0)
            {
                TiltSpeed = ((tilt * MAX_PAN_TILT_SPEED) + 50) / 100;
                TiltDir = 1;
            }
            if ((zoomCommands & Ion.Framework.PtzZoomCommand.ZoomFar) != 0)
            {
                ZoomDir = 0;
                // Zoom uses the 0 to 127 range: zoom 50 gives (6350 + 50) / 100 = 64.
                ZoomSpeed = ((zoom * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            if ((zoomCommands & Ion.Framework.PtzZoomCommand.ZoomNear) != 0)
            {
                ZoomDir = 1;
                ZoomSpeed = ((zoom * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            if ((focusCommands & Ion.Framework.PtzFocusCommand.FocusFar) != 0)
            {
                FocusDir = 0;
                FocusSpeed = ((focus * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            if ((focusCommands & Ion.Framework.PtzFocusCommand.FocusNear) != 0)
            {
                FocusDir = 1;
                FocusSpeed = ((focus * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            // The add-on's iris frame depends only on irisCommand. Without an add-on, no iris
            // frame is added.
            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer Buffer = m_CameraAddon.Iris(irisCommand);
                if (Buffer != null)
                    CmdList.Add(FormatMessage(Buffer));

            }
            // The jog is added last and also becomes the new m_LastJog. Any axis without a flag is
            // sent, and stored, with speed 0.
            CmdList.Add(FormatMessage(InternalStatusJog(PanDir, PanSpeed, TiltDir, TiltSpeed, ZoomDir, ZoomSpeed, FocusDir, FocusSpeed)));

            return CmdList;
        }

        /// <summary>
        /// Only the add-on can drive the iris; without one, the returned list is empty.
        /// </summary>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            if (m_CameraAddon != null)
            {
                var TempBuffer = m_CameraAddon.Iris(irisCommand);
                if (TempBuffer != null)
                    CmdList.Add(FormatMessage(TempBuffer));

            }
            return CmdList;            
        }

        /// <summary>
        /// Sends a zoom-only jog. Pan, tilt and focus are written as speed 0, and m_LastJog is
        /// overwritten with those zeros.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            int ZoomDir = 0;
            int ZoomSpeed = 0;
            if ((zoomCommand & PtzZoomCommand.ZoomFar) != 0)
            {                
                ZoomDir = 0;
                ZoomSpeed = ((zoom * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            if ((zoomCommand & PtzZoomCommand.ZoomNear) != 0)
            {
                ZoomDir = 1;
                ZoomSpeed = ((zoom * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            CmdList.Add(FormatMessage(InternalStatusJog(0, 0, 0, 0, ZoomDir, ZoomSpeed, 0, 0)));
            return CmdList;
        }

        /// <summary>
        /// Returns a single buffer, not a list. It is a jog with zero speeds that keeps the
        /// low-speed, override and reset flags and leaves m_LastJog untouched.
        /// </summary>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return FormatMessage(InternalSensorStatusJog());
        }

        /// <summary>
        /// Some boards are polled with three Dranetia-D queries for pan, tilt and zoom, and the others
        /// with a native status jog. With camera only, the list is left empty.
        /// </summary>
        public virtual PtzCommandBufferList QueryPosition()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            if (!m_CameraOnly)
            {
                BoardInfoBoardType BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Motherboard);
                BoardInfoProductId ProductId = BoardInfoWrapper.GetProductId();

                if (BoardType == BoardInfoBoardType.SCE_MEDIA_4)
                {
                    if (ProductId == BoardInfoProductId.SCE_MEDIA_4_422 ||
                        ProductId == BoardInfoProductId.SCE_MEDIA_4_432 ||
                        ProductId == BoardInfoProductId.SCE_MEDIA_4_430)
                    {
                        // Three separate Dranetia-D queries. The parser expects each reply as its
                        // own seven-byte frame and decodes it in ProcessDranetiaMessage.
                        CmdList.Add(FormatMessageDranetiaD(0x00, 0x51, 0x00, 0x00));
                        CmdList.Add(FormatMessageDranetiaD(0x00, 0x53, 0x00, 0x00));
                        CmdList.Add(FormatMessageDranetiaD(0x00, 0x55, 0x00, 0x00));
                    }
                    else
                    {
                        // This native poll is InternalStatusJog(), which re-sends the speeds and
                        // directions in m_LastJog rather than zeros. Any pending fault reset goes
                        // out with it.
                        CmdList.Add(FormatMessage(InternalStatusJog()));
                    }
                }
                else if (BoardType == BoardInfoBoardType.SCE_CORE_9000 && ProductId == BoardInfoProductId.SCE_CORE_9100L_EDUCATION)
                {
                    CmdList.Add(FormatMessageDranetiaD(0x00, 0x51, 0x00, 0x00));
                    CmdList.Add(FormatMessageDranetiaD(0x00, 0x53, 0x00, 0x00));
                    CmdList.Add(FormatMessageDranetiaD(0x00, 0x55, 0x00, 0x00));
                }
                else
                {
                    CmdList.Add(FormatMessage(InternalStatusJog()));
                }
            }
            
            return CmdList;
        }

        /// <summary>
        /// Presets up to 31 use the native command. Higher ids use the Dranetia-D form, and the id is
        /// cut to one byte there, so ids above 255 wrap.
        /// </summary>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            IPtzCommandBuffer retValue = null;
            if (presetId <= 31)
            {
                retValue = FormatMessage(InternalGotoPreset(presetId));
            }
            else
            {
                // With address 1, sub id 0 and preset 40, the frame is FF 01 00 07 00 28 30; the
                // last byte is 1 + 7 + 40 = 48.
                retValue = FormatMessageDranetiaD(0x00, 0x07, 0x00, (byte)presetId);
            }
            return retValue;
        }

        /// <summary>
        /// Same split as GotoPreset. Ids up to 31, negatives included, use native command 0x42;
        /// higher ids use Dranetia-D command byte 0x03 with the id cut to one byte.
        /// </summary>
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            IPtzCommandBuffer retValue = null;
            if (presetId <= 31)
            {
                retValue = FormatMessage(InternalSetPreset(presetId));
            }
            else
            {
                retValue = FormatMessageDranetiaD(0x00, 0x03, 0x00, (byte)presetId);
            }
            return retValue;
        }

        /// <summary>
        /// The native clear is 0x41 followed by the id and six zero bytes. Above 31 it is
        /// Dranetia-D command byte 0x05.
        /// </summary>
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            IPtzCommandBuffer retValue = null;
            if (presetId <= 31)
            {
                retValue = FormatMessage(InternalClearPreset(presetId));
            }
            else
            {
                retValue = FormatMessageDranetiaD(0x00, 0x05, 0x00, (byte)presetId);
            }
            return retValue;

        }

        /// <summary>
        /// Returns null, not an empty list.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            return null;
        }
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }

        /// <summary>
        /// Feeds bytes one at a time into a single shared receive buffer, so a frame may span
        /// several calls. Native frames start with ACK or NAK and end with ETX. Dranetia-D frames
        /// start with 0xFF and are seven bytes long. Bytes that arrive while no frame is open and
        /// that start neither kind are dropped.
        /// </summary>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Stays null unless at least one message was decoded, so callers see null rather than
            // an empty list.
            decodedMessages = null;
            List<IPtzControlDriverMessage> Messages = new List<IPtzControlDriverMessage>();

            // Read once per call, so every frame started in this call shares one timestamp. The 15
            // ms gap below can therefore only be exceeded by bytes from a later call.
            DateTime Timestamp = DateTime.UtcNow;

            for (int i = 0; i < dataLen; i++)
            {
                bool StoreData = true;
                if (m_UsedIncommingData >= INCOMMING_DATA_BUFFER_SIZE)
                {
                    // We have a leak of data
                    m_UsedIncommingData = 0;
                }

                // With no frame open, the byte either selects the frame type or is dropped.
                if (m_UsedIncommingData == 0)
                {
                    if (data[i] == 0x06 || data[i] == 0x15)
                    {
                        m_CurrentIncommingMessagePtl11 = true;
                        m_MessageStartTimestamp = Timestamp;
                    }
                    else if (data[i] == 0xFF)
                    {
                        m_CurrentIncommingMessagePtl11 = false;
                        m_MessageStartTimestamp = Timestamp;
                    }
                    else
                    {
                        // The byte is not stored, so bytes between frames are skipped until the
                        // next start byte.
                        StoreData = false;
                    }
                }

                if (StoreData)
                {
                    // Data for Ptl11
                    if (m_CurrentIncommingMessagePtl11)
                    {
                        // A raw ACK or NAK inside a native frame starts a new frame. The partial
                        // bytes are discarded rather than merged with the new reply.
                        if (data[i] == 0x06 || data[i] == 0x15)
                        {
                            if (m_UsedIncommingData != 0)
                            {
                                m_UsedIncommingData = 0;
                            }
                        }

                        // Restamps the frame so its messages carry the time of the newest start
                        // byte.
                        if (data[i] == 0x06 || data[i] == 0x15)
                        {
                            m_MessageStartTimestamp = Timestamp;
                        }

                        m_IncommingData[m_UsedIncommingData++] = data[i];

                        // ETX closes the frame. ProcessMessage unescapes and checks it, then
                        // empties the buffer for the next frame.
                        if (data[i] == 0x03)
                        {
                            ProcessMessage(ref Messages);
                        }
                    }
                    else
                    {
                        bool ProcessMsg = false;

                        // Check if we got position messages finished without the ETX
                        if (m_UsedIncommingData == 4)
                        {
                            // Only the three start-byte values count here, and only when the four
                            // buffered bytes began more than 15 ms earlier. Within one call the
                            // difference is 0, because Timestamp is shared.
                            if (data[i] == 0xFF || data[i] == 0x06 || data[i] == 0x15)
                            {
                                // We have to look at the time stamp
                                if ((Timestamp - m_MessageStartTimestamp).TotalMilliseconds > 15)
                                {
                                    ProcessDranetiaMessage(ref Messages);
                                    ProcessMsg = true;
                                    // Then process the byte again, but do not increment the counter
                                    i--;
                                }
                            }
                        }
                        
                        if(ProcessMsg == false)
                        {
                            // Any other byte, including a start value that failed the gap test, is
                            // stored as Dranetia-D data.
                            m_IncommingData[m_UsedIncommingData++] = data[i];

                            // Only seven-byte Dranetia-D frames are counted as full replies. A short
                            // one processed above fails the length checks in ProcessDranetiaMessage
                            // and is discarded.
                            if (m_UsedIncommingData == 7)
                            {
                                ProcessDranetiaMessage(ref Messages);
                            }
                        }
                    }
                }
            }

            // Repeats the overflow guard after the loop so that the next call starts from a valid
            // count.
            if (m_UsedIncommingData >= INCOMMING_DATA_BUFFER_SIZE)
            {
                // We have a leak of data
                m_UsedIncommingData = 0;
            }

            if (Messages.Count > 0)
                decodedMessages = Messages;
        }



        /// <summary>
        /// Chooses between the 12-byte move with zoom and focus (0x3A) and the 8-byte pan and tilt
        /// move (0x33). A pan or tilt missing from Values is sent as 99999 in either form.
        /// </summary>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            if((Values.ContainsKey( PtzPositionElement.Zoom) || Values.ContainsKey( PtzPositionElement.Focus)))
            {
                // Send Precise command
                CmdList.Add(FormatMessage(InternalMoveTo(Values)));

                if (Values.ContainsKey(PtzPositionElement.Focus))
                {
                    // A status jog with Delay 2500 is queued after any move that sets focus. It
                    // replays m_LastJog, and its reply goes through ParseStatus, which refreshes
                    // zoom and focus.
                    IPtzCommandBuffer TempCmd = FormatMessage(InternalStatusJog());
                    TempCmd.Delay = 2500;
                    CmdList.Add(TempCmd);
                }
            }
            else
            {
                // Send pan/tilt only move
                CmdList.Add(FormatMessage(InternalMoveToPanTilt(Values)));
            }

            int Iris = 0;
            // Just in case the camera has an addon and we have a value for the iris.....
            if (m_CameraAddon != null)
            {
                // Iris is applied only through the add-on. It needs an Iris entry in Values and a
                // frame returned by the add-on, and that frame is followed by a delayed sensor
                // query.
                if (Values.TryGetValue(PtzPositionElement.Iris, out Iris))
                {
                    IPtzCommandBuffer TempCommand = m_CameraAddon.SetIrisLevel(Iris);
                    if (TempCommand != null)
                    {
                        CmdList.Add(FormatMessage(TempCommand));

                        // We need more time to finish the action
                        IPtzCommandBuffer TempCmd = FormatMessage(InternalSensorStatusJog());
                        TempCmd.Delay = 2500;
                        CmdList.Add(TempCmd); 
                    }
                }
            }
            return CmdList;

        }

        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        /// <summary>
        /// The reply to this 0x9A query is decoded by ParseVersion.
        /// </summary>
        public virtual PtzCommandBufferList QueryVersion()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            CmdList.Add( FormatMessage(InternalQueryVersion()));
            return CmdList;
        }

        /// <summary>
        /// Bootstrap sends an all-zero jog, which also zeros m_LastJog and clears any pending
        /// reset. Any valid native reply then completes bootstrap in ProcessMessage.
        /// </summary>
        public override IPtzCommandBuffer BootstrapMessage()
        {
            return FormatMessage(InternalStatusJog(0, 0, 0, 0, 0, 0, 0, 0));
        }

        /// <summary>
        /// The same zero jog is sent after initialization and leaves m_LastJog with zero speeds.
        /// </summary>
        public override IPtzCommandBuffer PostInitilizationMessage()
        {
            return FormatMessage(InternalStatusJog(0, 0, 0, 0, 0, 0, 0, 0));
        }

        /// <summary>
        /// Asks for the supported functions (0x6F). The reply selects the camera add-on in
        /// ParseSupportedFunctions, so add-on features exist only after this query is answered.
        /// </summary>
        public override IPtzCommandBuffer InitilizationMessage()
        {
            return FormatMessage(InternalSupportedFunctions());
        }

        /// <summary>
        /// Focus uses the same 0 to 127 scale as zoom. The other axes are sent as 0 and stored that
        /// way in m_LastJog.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            int FocusDir = 0;
            int FocusSpeed = 0;
            if ((focusCommand & PtzFocusCommand.FocusFar) != 0)
            {
                FocusDir = 0;
                FocusSpeed = ((speed * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            if ((focusCommand & PtzFocusCommand.FocusNear) != 0)
            {
                FocusDir = 1;
                FocusSpeed = ((speed * MAX_ZOOM_FOCUS_SPEED) + 50) / 100;
            }
            CmdList.Add(FormatMessage(InternalStatusJog(0, 0, 0, 0, 0, 0, FocusDir, FocusSpeed)));
            return CmdList;
        }

        /// <summary>
        /// Copies the preset range into the ref arguments; their incoming values are ignored.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        /// <summary>
        /// The sensor query with Delay 2500 is queued even when no add-on exists, so the list is
        /// never empty.
        /// </summary>
        public PtzCommandBufferList AutoFocus()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer TempCommand = m_CameraAddon.AutoFocus(true);
                if (TempCommand != null)
                {
                    CmdList.Add(FormatMessage(TempCommand));
                }
            }
            IPtzCommandBuffer TempCmd = FormatMessage(InternalSensorStatusJog());
            TempCmd.Delay = 2500;
            CmdList.Add(TempCmd); 
            return CmdList;
        }

        /// <summary>
        /// Same pattern as AutoFocus, using the add-on's AutoIris(true).
        /// </summary>
        public PtzCommandBufferList AutoIris()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer TempCommand = m_CameraAddon.AutoIris(true);
                if (TempCommand != null)
                {
                    CmdList.Add(FormatMessage(TempCommand));
                }
            }
            IPtzCommandBuffer TempCmd = FormatMessage(InternalSensorStatusJog());
            TempCmd.Delay = 2500;
            CmdList.Add(TempCmd);            
            return CmdList;
        }

        /// <summary>
        /// Same pattern as AutoFocus with AutoFocus(false); the delayed sensor query is always
        /// queued.
        /// </summary>
        public PtzCommandBufferList AutoFocusOff()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer TempCommand = m_CameraAddon.AutoFocus(false);
                if (TempCommand != null)
                {
                    CmdList.Add(FormatMessage(TempCommand));
                }
            }
            IPtzCommandBuffer TempCmd = FormatMessage(InternalSensorStatusJog());
            TempCmd.Delay = 2500;
            CmdList.Add(TempCmd); 
            return CmdList;
        }

        /// <summary>
        /// Same pattern with AutoIris(false), again followed by the delayed sensor query.
        /// </summary>
        public PtzCommandBufferList AutoIrisOff()
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer TempCommand = m_CameraAddon.AutoIris(false);
                if (TempCommand != null)
                {
                    CmdList.Add(FormatMessage(TempCommand));
                }
            }
            IPtzCommandBuffer TempCmd = FormatMessage(InternalSensorStatusJog());
            TempCmd.Delay = 2500;
            CmdList.Add(TempCmd); 
            return CmdList;
        }
        #endregion

        #region obsolete Interface IPtzCameraDriver
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }

        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }

        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }
        #endregion

        #region Interface IImagingFeatures
        /// <summary>
        /// Reports Unknown without an add-on; otherwise returns the add-on's CurrentAutoFocusMode.
        /// </summary>
        public override Ion.Services.Ports.Common.LensFeatureMode AutoFocusMode
        {
            get
            {
                if (m_CameraAddon != null)
                    return m_CameraAddon.CurrentAutoFocusMode;

                return LensFeatureMode.Unknown;
            }
        }

        public override Ion.Services.Ports.Common.LensFeatureMode AutoIrisMode
        {
            get
            {
                if (m_CameraAddon != null)
                    return m_CameraAddon.CurrentAutoIrisMode;

                return LensFeatureMode.Unknown;
            }
        }

        /// <summary>
        /// A new empty list is returned when no add-on exists.
        /// </summary>
        public override List<LensFeatureMode> SupportedFocusModes
        {
            get
            {
                if (m_CameraAddon != null)
                    return m_CameraAddon.SupportedFocusModes;

                return new List<LensFeatureMode>();
            }
        }

        public override List<LensFeatureMode> SupportedIrisModes
        {
            get
            {
                if (m_CameraAddon != null)
                    return m_CameraAddon.SupportedIrisModes;
                return new List<LensFeatureMode>();
            }
        }
        #endregion

        #region custom commands

        /// <summary>
        /// Any value other than ARG_VALUE_LOW selects high speed, and a missing argument makes the
        /// indexer throw KeyNotFoundException. The last jog is re-sent so that the new flag is sent
        /// now rather than with the next move.
        /// </summary>
        private PtzCommandBufferList GearSpeed(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            // Every custom command in this class sets WaitTimeMs to 5.
            WaitTimeMs = 5;

            bool bLowSpeed = false;

            // String.Compare with two strings is case-sensitive, so only the exact spelling of the
            // constant selects low speed.
            string value = Args[ARGUMENT_VALUE];
            if (String.Compare(value, ARG_VALUE_LOW) == 0)
            {
                bLowSpeed = true;
            }

            m_LastJog.LowSpeed = bLowSpeed;
            CmdList.Add(FormatMessage(InternalStatusJog()));

            return CmdList;
        }

        private PtzCommandBufferList PtzReset(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
     
            WaitTimeMs = 5;

            // The InternalStatusJog built right below consumes this flag, so the reset goes out
            // together with the current motion.
            m_ResetFaults = true;

            CmdList.Add(FormatMessage(InternalStatusJog()));

            return CmdList;
        }

        private PtzCommandBufferList FovJog(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            bool bFovJog = false;

            string value = Args[ARGUMENT_VALUE];
            // Only ARG_VALUE_ON enables the feature; any other value turns it off.
            if (String.Compare(value, ARG_VALUE_ON) == 0)
            {
                bFovJog = true;
            }

            // Feature 2 with only the set bit: on gives flag byte 0x42 and off gives 0x02. No
            // value bytes follow.
            CmdList.Add(FormatMessage(InternalSpecialFeature(0x02, false, bFovJog, false, null)));

            return CmdList;
        }

        private PtzCommandBufferList CameraSaveAsInitial(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            CmdList.Add(FormatMessage(InternalSetCameraSettingsAsInitial()));

            return CmdList;
        }

        private PtzCommandBufferList SoftLimitOverride(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            bool bSoftLimitOverride = false;

            string value = Args[ARGUMENT_VALUE];
            if (String.Compare(value, ARG_VALUE_ON) == 0)
            {
                bSoftLimitOverride = true;
            }
            // Sticky: every later jog carries the override bit until this command is sent again
            // with off.
            m_LastJog.OverrideSoftLimit = bSoftLimitOverride;
            CmdList.Add(FormatMessage(InternalStatusJog()));

            return CmdList;
        }

        private PtzCommandBufferList SetSoftLimit(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            int axis = 0;

            string value = Args[ARGUMENT_AXIS];
            // Axis codes are cw 0, ccw 1, up 2 and down 3; an unrecognized value keeps 0.
            if (String.Compare(value, ARG_AXIS_TILT_UP) == 0)
            {
                axis = 2;
            }
            else if (String.Compare(value, ARG_AXIS_TILT_DOWN) == 0)
            {
                axis = 3;
            }
            else if (String.Compare(value, ARG_AXIS_PAN_CW) == 0)
            {
                axis = 0;
            }
            else if (String.Compare(value, ARG_AXIS_PAN_CCW) == 0)
            {
                axis = 1;
            }

            // The query bit is cleared, so the frame is 0x81 followed by the axis code alone.
            CmdList.Add(FormatMessage(InternalSetSoftLimits(false, axis)));

            return CmdList;
        }

        private PtzCommandBufferList InactivityTimer(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            bool bInactivityOn = false;

            string value1 = Args[ARGUMENT_VALUE];
            if (String.Compare(value1, ARG_VALUE_ON) == 0)
            {
                bInactivityOn = true;
            }
            // int.Parse throws FormatException on a non-number. The byte cast keeps the low 8
            // bits, so 300 would become 44.
            int timeout = int.Parse(Args[ARGUMENT_TIMEOUT]);

            byte[] TempValue = new byte[1];
            TempValue[0] = (byte)timeout;

            // Feature 1 with the set and value bits: on gives 0x61 and off gives 0x21. The timeout
            // byte follows.
            CmdList.Add(FormatMessage(InternalSpecialFeature(0x1, false, bInactivityOn, true, TempValue)));

            return CmdList;
        }

        PtzCommandBufferList CenterPosition(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList CmdList = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            bool bSetIsSet = false;

            string value = Args[ARGUMENT_ACTION];
            // Anything other than ARG_VALUE_SET sends the clear command.
            if (String.Compare(value, ARG_ACTION_SET) == 0)
            {
                bSetIsSet = true;
            }
     
            // Set sends 0x82 and clear sends 0x84, with no data bytes.
            CmdList.Add(FormatMessage(InternalCenterPosition(bSetIsSet)));

            return CmdList;
        }

        #endregion

        /// <summary>
        /// Builds the 8-byte pan and tilt move 0x33. Each angle is written as a 24-bit
        /// little-endian two's complement value: -9000 is 0xFFDCD8, sent as D8 DC FF.
        /// </summary>
        private IPtzCommandBuffer InternalMoveToPanTilt(Dictionary<PtzPositionElement, int> Values)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            int Pan;

            if (!Values.TryGetValue(PtzPositionElement.Pan, out Pan))
            {
                Pan = 99999;
            }
            else if (Pan > 18000)
            {
                // Angles above 18000 move into the signed range, so 27000 becomes -9000. Values
                // from 0 to 18000 are sent unchanged.
                Pan = Pan - 36000;
            }

            int Tilt;
            if (!Values.TryGetValue(PtzPositionElement.Tilt, out Tilt))
            {
                Tilt = 99999;
            }
            else if (Tilt > 18000)
            {
                Tilt = Tilt - 36000;
            }

            // Address, command 0x33 and two 3-byte angles: 8 bytes in all.
            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x33;  // 51 "Move To Position and Status" 

            CommandBuffer.Buffer[2] = (byte)((Pan >> 0) & 0xFF);
            CommandBuffer.Buffer[3] = (byte)((Pan >> 8) & 0xFF);
            CommandBuffer.Buffer[4] = (byte)((Pan >> 16) & 0xFF);

            CommandBuffer.Buffer[5] = (byte)((Tilt >> 0) & 0xFF);
            CommandBuffer.Buffer[6] = (byte)((Tilt >> 8) & 0xFF);
            CommandBuffer.Buffer[7] = (byte)((Tilt >> 16) & 0xFF);

            CommandBuffer.ValidSize = 8;
            return CommandBuffer;
        }

        /// <summary>
        /// Builds the 12-byte move 0x3A with zoom and focus. Pan and tilt are encoded as in
        /// InternalMoveToPanTilt. Zoom and focus are scaled from 0..65535 down to one byte, and the
        /// precise input is kept so the status parsers can keep it.
        /// </summary>
        private IPtzCommandBuffer InternalMoveTo(Dictionary<PtzPositionElement, int> Values)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();
            int Pan;

            if (!Values.TryGetValue(PtzPositionElement.Pan, out Pan))
            {
                Pan = 99999;
            }
            else if (Pan > 18000)
            {
                Pan = Pan - 36000;
            }

            int Tilt;
            if (!Values.TryGetValue(PtzPositionElement.Tilt, out Tilt))
            {
                Tilt = 99999;
            }
            else if (Tilt > 18000)
            {
                Tilt = Tilt - 36000;
            }

            int Zoom;
            if (Values.TryGetValue(PtzPositionElement.Zoom, out Zoom))
            {
                m_LastPreciseZoom = Zoom;
                // Rounded scaling: 32768 gives (8355840 + 32767) / 65535 = 128. A small value such
                // as 100 rounds to 0 and is raised to 1, so a present zoom never encodes as the 0
                // written for an absent one.
                Zoom = ((Zoom * 255) + 32767) / 65535;
                if (Zoom == 0)
                    Zoom = 1;
            }
            else
            {
                Zoom = 0;
            }

            int Focus;
            if (Values.TryGetValue(PtzPositionElement.Focus, out Focus))
            {
                m_LastPreciseFocus = Focus;
                // Same rounding and the same floor of 1 as zoom.
                Focus = ((Focus * 255) + 32767) / 65535;
                if (Focus == 0)
                    Focus = 1;
            }
            else
            {
                Focus = 0;
            }

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x3A;  // 58 "Move To Position, Zoom and Focus, and Status" 

            CommandBuffer.Buffer[2] = (byte)((Pan >> 0) & 0xFF);
            CommandBuffer.Buffer[3] = (byte)((Pan >> 8) & 0xFF);
            CommandBuffer.Buffer[4] = (byte)((Pan >> 16) & 0xFF);

            CommandBuffer.Buffer[5] = (byte)((Tilt >> 0) & 0xFF);
            CommandBuffer.Buffer[6] = (byte)((Tilt >> 8) & 0xFF);
            CommandBuffer.Buffer[7] = (byte)((Tilt >> 16) & 0xFF);

            // The main camera uses bytes 8 and 9. Any nonzero sub id uses bytes 10 and 11 and
            // zeros the other pair.
            if (m_PtzSubId == 0)
            {
                CommandBuffer.Buffer[8] = (byte)Zoom;
                CommandBuffer.Buffer[9] = (byte)Focus;
                CommandBuffer.Buffer[10] = 0;
                CommandBuffer.Buffer[11] = 0;
            }
            else
            {
                CommandBuffer.Buffer[8] = 0;
                CommandBuffer.Buffer[9] = 0;
                CommandBuffer.Buffer[10] = (byte)Zoom;
                CommandBuffer.Buffer[11] = (byte)Focus;
            }
            CommandBuffer.ValidSize = 12;

            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug, "Ptl-11 InternalMoveTo: Pan: {0}, Tilt: {1}, Zoom: {2}, Focus: {3}", Pan, Tilt, Zoom, Focus);
            return CommandBuffer;
        }
        #region Camera Control Internal write message

        /// <summary>
        /// Move the PTZ, with current values
        /// </summary>        
        internal IPtzCommandBuffer InternalStatusJog()
        {
            // Used by polling and by the custom commands that change a flag, so their frame keeps
            // the current motion.
            return InternalStatusJog(m_LastJog.PanDir, m_LastJog.PanSpeed, m_LastJog.TiltDir,
               m_LastJog.TiltSpeed, m_LastJog.ZoomDir, m_LastJog.ZoomSpeed, m_LastJog.FocusDir, m_LastJog.FocusSpeed);
        }

        /// <summary>
        /// Clamps the speeds, records them in m_LastJog, then builds the 9-byte jog 0x31. Example
        /// flag byte: pan right, tilt down, low speed, no override and no reset give 0x80 | 0x18 =
        /// 0x98.
        /// </summary>
        private IPtzCommandBuffer InternalStatusJog(int PanDir, int PanSpeed, int TiltDir, int TiltSpeed, int ZoomDir, int ZoomSpeed, int FocusDir, int FocusSpeed)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            // Clamping happens before the state is saved, so m_LastJog holds only in-range speeds:
            // a pan speed of 300 is stored and sent as 255.
            PanSpeed = Math.Max(PanSpeed, 0);
            PanSpeed = Math.Min(PanSpeed, 0xFF);

            TiltSpeed = Math.Max(TiltSpeed, 0);
            TiltSpeed = Math.Min(TiltSpeed, 0xFF);

            ZoomSpeed = Math.Max(ZoomSpeed, 0);
            ZoomSpeed = Math.Min(ZoomSpeed, 0x7F);

            FocusSpeed = Math.Max(FocusSpeed, 0);
            FocusSpeed = Math.Min(FocusSpeed, 0x7F);

            m_LastJog.PanDir = PanDir;
            m_LastJog.PanSpeed = PanSpeed;
            m_LastJog.TiltDir = TiltDir;
            m_LastJog.TiltSpeed = TiltSpeed;
            m_LastJog.ZoomDir = ZoomDir;
            m_LastJog.ZoomSpeed = ZoomSpeed;
            m_LastJog.FocusDir = FocusDir;
            m_LastJog.FocusSpeed = FocusSpeed;

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x31;     // 49 jog control

            // Flag byte bits: 7 pan direction, 6 tilt direction, 3 and 4 low speed, 2 soft-limit
            // override, 0 fault reset.
            CommandBuffer.Buffer[2] =
                (byte)(
                  (PanDir != 0 ? 0x01 : 0x00) << 7 |
                  (TiltDir != 0 ? 0x01 : 0x00) << 6 |
                  (m_LastJog.LowSpeed ? 0x03 : 0x00) << 3 |
                  (m_LastJog.OverrideSoftLimit == true ? 0x01 : 0x00) << 2 |
                  (m_ResetFaults == true ? 0x01 : 0x00)
                    );
            // One-shot: the reset request is cleared once encoded, so later jogs do not repeat it.
            m_ResetFaults = false;

            CommandBuffer.Buffer[3] = (byte)(PanSpeed);
            CommandBuffer.Buffer[4] = (byte)(TiltSpeed);

            if (m_PtzSubId == 0)
            {
                // Speed in bits 1 to 7 and direction in bit 0: zoom speed 64 toward near gives
                // 0x81. The 127 clamp keeps the shifted speed within a byte.
                CommandBuffer.Buffer[5] = (byte)(ZoomSpeed << 1 | (ZoomDir != 0 ? 0x01 : 0x00));
                CommandBuffer.Buffer[6] = (byte)(FocusSpeed << 1 | (FocusDir != 0 ? 0x01 : 0x00));
                CommandBuffer.Buffer[7] = 0x00;
                CommandBuffer.Buffer[8] = 0x00;
            }
            else
            {
                CommandBuffer.Buffer[5] = 0x00;
                CommandBuffer.Buffer[6] = 0x00;
                CommandBuffer.Buffer[7] = (byte)(ZoomSpeed << 1 | (ZoomDir != 0 ? 0x01 : 0x00));
                CommandBuffer.Buffer[8] = (byte)(FocusSpeed << 1 | (FocusDir != 0 ? 0x01 : 0x00));
            }

            CommandBuffer.ValidSize = 9;

            // A zoom or focus jog makes the stored precise value stale. Setting -1 makes the next
            // status reply rebuild it from the byte.
            if (ZoomSpeed != 0)
                m_LastPreciseZoom = -1;

            if (FocusSpeed != 0)
                m_LastPreciseFocus = -1;

            return CommandBuffer;
        }

        /// <summary>
        /// Query the PTZ sensor
        /// </summary>       
        private IPtzCommandBuffer InternalSensorStatusJog()
        {
            // Same 0x31 layout with zero directions and speeds. The flag byte still carries low
            // speed, override and any pending reset, but neither m_LastJog nor m_ResetFaults is
            // changed.
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x31;     // 49 jog control

            CommandBuffer.Buffer[2] =
                (byte)(
                  0x00 | (m_LastJog.LowSpeed ? 0x03 : 0x00) << 3 | (m_LastJog.OverrideSoftLimit == true ? 0x01 : 0x00) << 2 | (m_ResetFaults == true ? 0x01 : 0x00)
                    );


            CommandBuffer.Buffer[3] = 0x00;
            CommandBuffer.Buffer[4] = 0x00;

            if (m_PtzSubId == 0)
            {
                CommandBuffer.Buffer[5] = 0x00;
                CommandBuffer.Buffer[6] = 0x00;
                CommandBuffer.Buffer[7] = 0x00;
                CommandBuffer.Buffer[8] = 0x00;
            }
            else
            {
                CommandBuffer.Buffer[5] = 0x00;
                CommandBuffer.Buffer[6] = 0x00;
                CommandBuffer.Buffer[7] = 0x00;
                CommandBuffer.Buffer[8] = 0x00;
            }

            CommandBuffer.ValidSize = 9;
            return CommandBuffer;
        }

        /// <summary>
        /// Native go-to-preset 0x32 with a one-byte id. Zoom and focus after the move are unknown,
        /// so both precise values are reset to -1.
        /// </summary>
        private IPtzCommandBuffer InternalGotoPreset(int Id)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 50;       // 0x32
            CommandBuffer.Buffer[2] = (byte)Id;
            CommandBuffer.ValidSize = 3;

            m_LastPreciseZoom = -1;
            m_LastPreciseFocus = -1;

            return CommandBuffer;
        }

        /// <summary>
        /// Go-home 0x36 with no data. It clears the precise zoom and focus in the same way as a
        /// preset move.
        /// </summary>
        private IPtzCommandBuffer InternalGotoHome()
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x36;     // 54
            CommandBuffer.ValidSize = 2;

            m_LastPreciseZoom = -1;
            m_LastPreciseFocus = -1;

            return CommandBuffer;
        }

        /// <summary>
        /// Set-preset 0x42 with a one-byte id. Unlike the goto commands, it leaves the precise zoom
        /// and focus alone.
        /// </summary>
        private IPtzCommandBuffer InternalSetPreset(int Id)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x42;     // 66 Value 
            CommandBuffer.Buffer[2] = (byte)Id;
            CommandBuffer.ValidSize = 3;

            return CommandBuffer;
        }

        /// <summary>
        /// Clear-preset 0x41: the id followed by six zero bytes, nine bytes in all.
        /// </summary>
        private IPtzCommandBuffer InternalClearPreset(int Id)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x41;     // 65 Value 
            CommandBuffer.Buffer[2] = (byte)Id;

            CommandBuffer.Buffer[3] = 0x00;
            CommandBuffer.Buffer[4] = 0x00;
            CommandBuffer.Buffer[5] = 0x00;
            CommandBuffer.Buffer[6] = 0x00;
            CommandBuffer.Buffer[7] = 0x00;
            CommandBuffer.Buffer[8] = 0x00;

            CommandBuffer.ValidSize = 9;

            return CommandBuffer;
        }

        /// <summary>
        /// Takes values that are already encoded. Each 24-bit pan and tilt is written high byte
        /// first, and zoom and focus go as single bytes into the pair chosen by the sub id.
        /// </summary>
        private IPtzCommandBuffer InternalMoveTo(int Pan, int Tilt, int Zoom, int Focus)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x3A;  // 58 "Move To Position, Zoom and Focus, and Status" 

            CommandBuffer.Buffer[2] = (byte)((Pan >> 16) & 0xFF);
            CommandBuffer.Buffer[3] = (byte)((Pan >> 8) & 0xFF);
            CommandBuffer.Buffer[4] = (byte)((Pan >> 0) & 0xFF);

            CommandBuffer.Buffer[5] = (byte)((Tilt >> 16) & 0xFF);
            CommandBuffer.Buffer[6] = (byte)((Tilt >> 8) & 0xFF);
            CommandBuffer.Buffer[7] = (byte)((Tilt >> 0) & 0xFF);

            if (m_PtzSubId == 0)
            {
                CommandBuffer.Buffer[8] = (byte)Zoom;
                CommandBuffer.Buffer[9] = (byte)Focus;
                CommandBuffer.Buffer[10] = 0;
                CommandBuffer.Buffer[11] = 0;
            }
            else
            {
                CommandBuffer.Buffer[8] = 0;
                CommandBuffer.Buffer[9] = 0;
                CommandBuffer.Buffer[10] = (byte)Zoom;
                CommandBuffer.Buffer[11] = (byte)Focus;
            }
            CommandBuffer.ValidSize = 12;

            return CommandBuffer;
        }


        /// <summary>
        /// Fixed 0x3A frame with constant pan and tilt bytes, and zero zoom and focus in the pair
        /// chosen by the sub id.
        /// </summary>
        private IPtzCommandBuffer InternalMoveNoMove()
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x3A;     // 58 "Move To Position, Zoom and Focus, and Status" 
            CommandBuffer.Buffer[2] = 0x01;     // Pan
            CommandBuffer.Buffer[3] = 0x86;
            CommandBuffer.Buffer[4] = 0x9F;
            CommandBuffer.Buffer[5] = 0x01;     // Tilt
            CommandBuffer.Buffer[6] = 0x86;
            CommandBuffer.Buffer[7] = 0x9F;

            if (m_PtzSubId == 0)
            {
                CommandBuffer.Buffer[8] = 0;    // Zoom
                CommandBuffer.Buffer[9] = 0;    // Focus
                CommandBuffer.Buffer[10] = 0;
                CommandBuffer.Buffer[11] = 0;
            }
            else
            {
                CommandBuffer.Buffer[8] = 0;
                CommandBuffer.Buffer[9] = 0;
                CommandBuffer.Buffer[10] = 0;    // Zoom
                CommandBuffer.Buffer[11] = 0;   // Focus
            }
            CommandBuffer.ValidSize = 12;

            return CommandBuffer;
        }

        /// <summary>
        /// Version query 0x9A with no data; ParseVersion decodes the answer.
        /// </summary>
        private IPtzCommandBuffer InternalQueryVersion()
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 154;     // 9A

            CommandBuffer.ValidSize = 2;

            return CommandBuffer;
        }

        /// <summary>
        /// Supported-functions query 0x6F; ParseSupportedFunctions handles the answer.
        /// </summary>
        private IPtzCommandBuffer InternalSupportedFunctions()
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x6F;             // 111

            CommandBuffer.ValidSize = 2;

            return CommandBuffer;
        }

        /// <summary>
        /// Special-feature command 0x6D. The flag byte holds query in bit 7, set in bit 6,
        /// use-value in bit 5 and the feature number in bits 0 to 4, so numbers above 31 wrap. With
        /// UseVal, Value is copied after the flag byte and must not be null.
        /// </summary>
        private IPtzCommandBuffer InternalSpecialFeature(int FeatureNum, bool Query, bool Set, bool UseVal, byte[] Value)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x6D;         // 109
            CommandBuffer.Buffer[2] = (byte)((Query ? 0x01 : 0x00) << 7 | (Set ? 0x01 : 0x00) << 6 | (UseVal ? 0x01 : 0x00) << 5 | FeatureNum & 0x1F);
            if (UseVal)
            {
                for (int i = 0; i < Value.Length; i++)
                {
                    CommandBuffer.Buffer[3+i] = Value[i];
                }
                CommandBuffer.ValidSize = Value.Length + 3;
            }
            else
            {
                CommandBuffer.ValidSize = 3;
            }
            return CommandBuffer;
        }

        private IPtzCommandBuffer InternalSetCameraSettingsAsInitial()
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x66;         // 102
            // Bit 6 is set only for sub id 1; every other sub id writes 0.
            CommandBuffer.Buffer[2] = (byte)((m_PtzSubId==1?0x01:0x00)<<6);
            CommandBuffer.ValidSize = 3;

            return CommandBuffer;
        }

        private IPtzCommandBuffer InternalSetSoftLimits(bool Query, int Axis)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = 0x81;         // 129
            // Query in bit 7 and the axis in bits 0 to 2.
            CommandBuffer.Buffer[2] = (byte)((Query ? 0x01 : 0x00) << 7 | Axis & 0x07);
            CommandBuffer.ValidSize = 3;

            return CommandBuffer;
        }

        private IPtzCommandBuffer InternalCenterPosition(bool IsSet)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            
            CommandBuffer.Buffer[0] = (byte)m_PtzId;
            CommandBuffer.Buffer[1] = (byte)( IsSet ?  0x82 : 0x84);         // 130 TRUE, 132 FALSE
            
            CommandBuffer.ValidSize = 2;

            return CommandBuffer;
        }

        #endregion

        #region utility functions

        /// <summary>
        /// Wraps a raw payload as STX, the escaped payload, the escaped XOR checksum and ETX, with
        /// the checksum taken over the unescaped payload. Example: go-home for address 1 is 01 36
        /// with XOR 37, so the frame is 02 01 36 37 03 with ValidSize 5. The payload buffer is
        /// checked back into the pool here, so callers must not use it after this call.
        /// </summary>
        internal IPtzCommandBuffer FormatMessage(IPtzCommandBuffer Message)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            int idx;
            int idx2 = 0;
            int chksum = 0;
            bool ProcessChkSum = false;

            for (idx = 0; idx < Message.ValidSize; idx++)
            {
                chksum = (chksum ^ Message.Buffer[idx]);
            }

            // The checksum is escaped like a payload byte when it matches a control byte;
            // otherwise a checksum of 0x03 would look like ETX.
            if (m_ControlChars.Contains((byte)(chksum & 0xFF)))
            {
                ProcessChkSum = true;
            }


            CommandBuffer.Buffer[idx2++] = 0x02;     // STX

            for (idx = 0; idx < Message.ValidSize; idx++)
            {
                if(m_ControlChars.Contains(Message.Buffer[idx]))
                {
                    // Escaping is ESC followed by the byte with bit 7 set, so an address of 2
                    // becomes 1B 82. ProcessMessage undoes it with XOR 0x80.
                    CommandBuffer.Buffer[idx2++] = 0x1B;     // ESC

                    CommandBuffer.Buffer[idx2++] = (byte)(Message.Buffer[idx] | 0x80);     // Code w/ 8th most significant bit one.

                }
                else
                {
                    CommandBuffer.Buffer[idx2++] = Message.Buffer[idx];
                }
            }
            if (ProcessChkSum == false)
            {
                CommandBuffer.Buffer[idx2] = (byte)(chksum & 0xFF);
            }
            else
            {
                CommandBuffer.Buffer[idx2++] = 0x1B;    // ESC char is reserved for special codes.

                CommandBuffer.Buffer[idx2] = (byte)((chksum & 0xFF) | 0x80);
            }
            // Both branches leave idx2 on the last checksum byte, so this single step moves past
            // it.
            idx2++;
            CommandBuffer.Buffer[idx2++] = 0x03;        // ETX

            // With escaping, the frame can reach 2 × payload + 4 bytes.
            CommandBuffer.ValidSize = idx2;

            m_BufferPool.Checkin(Message);
            Message = null;

            return CommandBuffer;
        }

        /// <summary>
        /// Builds a seven-byte Dranetia-D style frame: 0xFF, address, two command bytes, two data
        /// bytes, and a sum checksum. This is used for high presets and for position queries on
        /// some boards.
        /// </summary>
        internal IPtzCommandBuffer FormatMessageDranetiaD(byte command1, byte command2, byte data1, byte data2)
        {
            IPtzCommandBuffer CommandBuffer = m_BufferPool.Checkout();

            // The Dranetia-D address is the PTZ id plus the sub id, so a sub camera answers on the
            // next address. The reply filter in ProcessDranetiaMessage uses the same sum.
            UInt32 Address = m_PtzId + m_PtzSubId;
            // Sum modulo 256 of the five bytes after 0xFF. Unlike native frames there is no
            // escaping, so every byte goes out raw.
            byte Checksum = (byte) ((Address + (UInt32)command1 + (UInt32)command2 + (UInt32)data1 + (UInt32)data2) % 256);

            CommandBuffer.Buffer[0] = 0xFF;
            CommandBuffer.Buffer[1] = (byte)Address;
            CommandBuffer.Buffer[2] = command1;
            CommandBuffer.Buffer[3] = command2;
            CommandBuffer.Buffer[4] = data1;
            CommandBuffer.Buffer[5] = data2;
            CommandBuffer.Buffer[6] = Checksum;

            CommandBuffer.ValidSize = 7;

            return CommandBuffer;
        }

        #endregion

        #region Process messages coming from camera

        /// <summary>
        /// Unescapes a complete native frame, checks its XOR checksum and dispatches on the reply
        /// command when byte 1 equals m_PtzId; the sub id plays no part in that match. The receive
        /// count is reset at the end in every case.
        /// </summary>
        private void ProcessMessage(ref List<IPtzControlDriverMessage> Message)
        {
            if (m_LogLevel > 50)
                m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug, "Ptl-11 ProcessMessage");

            int idx;

            // Process message, start with removing escape characters
            int outIdx = 0;
            int checksum = 0;

            #region Remove Escape data from incoming packet

            for (idx = 0; idx < m_UsedIncommingData; idx++)
            {
                // ESC means the next raw byte is the real value with bit 7 flipped, so the loop
                // consumes two input bytes and writes one.
                if (m_IncommingData[idx] == 0x1B)
                {
                    // Remove format
                    idx++;
                    m_UnescapeData[outIdx] = (byte)(m_IncommingData[idx] ^ 0x80);
                }
                else
                {
                    m_UnescapeData[outIdx] = m_IncommingData[idx];
                }
                // The XOR skips the leading ACK or NAK and the final raw byte (ETX) but includes
                // the received checksum, so a good frame XORs to 0.
                if ((outIdx != 0) && (idx != (m_UsedIncommingData - 1)))
                {
                    checksum = (checksum ^ m_UnescapeData[outIdx]);
                }
                outIdx++;
            }
            m_UsedIncommingData = outIdx;
            #endregion

            // A frame with a bad checksum is logged and dropped without producing any message.
            if (checksum != 0)
            {
                m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug,  "Ptl-11 Error in checksum");
            }
            else
            {
                // The first valid native reply completes bootstrap and yields a single
                // BootstrapCompleted message; Dranetia-D replies never do.
                if (!m_BootstrapCompleted)
                {
                    Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.BootstrapCompleted, m_Timestamp = DateTime.UtcNow, m_Value = 0 });
                }

                m_BootstrapCompleted = true;

                if (m_LogLevel > 10)
                    m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug, 
                        "Ptl-11 ProcessMessage Id x{0:X2}, CMD x{1:X2}", m_UnescapeData[1], m_UnescapeData[2]);

                // Replies for other addresses are unescaped and checked but not parsed.
                if (m_UnescapeData[1] == m_PtzId)
                {
                    if (0x31 == m_UnescapeData[2])
                    {
                        ParseStatus(ref Message);
                    }
                    else if (0x3A == m_UnescapeData[2])
                    {
                        ParseMoveStatus(ref Message);
                    }
                    else if (0x6F == m_UnescapeData[2])
                    {
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug, "Ptl-11 ParseSupportedFunctions");

                        ParseSupportedFunctions(ref Message);
                    }
                    else if (0x86 == m_UnescapeData[2])
                    {
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug,  "Ptl-11 ParseSoftLimits");
                        ParseSoftLimits(ref Message);
                    }
                    else if (0x9A == m_UnescapeData[2])
                    {
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug,  "Ptl-11 ParseVersion");
                        ParseVersion(ref Message);
                    }
                    else if (0x64 == m_UnescapeData[2])
                    {
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug,  "Ptl-11 Set Camera Value");
                    }
                }
            }
            m_UsedIncommingData = 0;

        }

        /// <summary>
        /// Checks and decodes a buffered Dranetia-D reply. Bytes 1 to 5 are summed and compared with
        /// byte 6. Only seven-byte replies for this driver's address are decoded. The buffer is
        /// cleared whatever the outcome.
        /// </summary>
        private void ProcessDranetiaMessage(ref List<IPtzControlDriverMessage> Message)
        {
            int checksum = 0;
            int idx;

            StringBuilder TempChars = new StringBuilder();
            // Sums bytes 1 up to the one before last; for seven bytes these are the address, two
            // command bytes and two data bytes.
            for (idx=1; idx< m_UsedIncommingData-1; idx++)
            {
                TempChars.AppendFormat("x{0:X2} ", m_IncommingData[idx]);
                checksum += m_IncommingData[idx];
            }

            // A bad checksum is reported only for full seven-byte frames. Shorter flushed frames
            // fail both tests and are discarded silently.
            if (((checksum & 0xFF) != m_IncommingData[m_UsedIncommingData-1]) && m_UsedIncommingData == 7)
            {
                Console.WriteLine( "{0} {1} {2}", TempChars.ToString(), checksum, m_IncommingData[m_UsedIncommingData-1] );
                m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug,  "Ptl-11 (DranetiaD) Error in checksum");
            }
            else if (m_UsedIncommingData == 7 && m_IncommingData[1] == (m_PtzId + m_PtzSubId))
            {
                if(0x59 == m_IncommingData[3])
                {
                    // The value is big-endian in bytes 4 and 5, so 0x23 0x28 gives 9000.
                    UInt32 Pan = (UInt32)((m_IncommingData[4] << 8) | (m_IncommingData[5] << 0));
                    Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentHPosition, m_Timestamp = m_MessageStartTimestamp, m_Value = Pan });
                    m_PtzPositionInfo.PanPosition = (int) Pan;
                    // Any valid Dranetia-D position reply switches on position querying. That also
                    // widens the feature and move-option flags reported above.
                    m_GotPositionMessage = true;
                }
                else if (0x5B == m_IncommingData[3])
                {
                    UInt32 Tilt = (UInt32)((m_IncommingData[4] << 8) | (m_IncommingData[5] << 0));
                    Message.Add(new Ptl11ControlerDranetiaDTiltMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentVPosition, m_Timestamp = m_MessageStartTimestamp, m_Value = Tilt});
                    // The message converts tilt when it is read, while the position info keeps the
                    // raw reading.
                    m_PtzPositionInfo.TiltPosition = (int) Tilt;
                    m_GotPositionMessage = true;
                }
                else if (0x5D == m_IncommingData[3])
                {
                    UInt32 Zoom = (UInt32)((m_IncommingData[4] << 8) | (m_IncommingData[5] << 0));
                    // A Dranetia-D zoom reading becomes the precise zoom directly, without the
                    // byte scaling used for native replies.
                    m_LastPreciseZoom = (int) Zoom;

                    Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentZoom, m_Timestamp = m_MessageStartTimestamp, m_Value = Zoom });
                    m_PtzPositionInfo.ZoomPosition = (int) Zoom;
                    m_GotPositionMessage = true;
                }
            }

            m_UsedIncommingData = 0;
        }

        /// <summary>
        /// Decodes the 0x3A move reply. Only focus is published: it updates FocusPosition and is
        /// sent as a CurrentIris message. Pan, tilt and zoom are decoded but only logged.
        /// </summary>
        private void ParseMoveStatus(ref List<IPtzControlDriverMessage> Message)
        {
            int Idx = 3;

            int Pan = 0;
            int Tilt = 0;
            int Zoom = 0;
            int Focus = 0;

            Pan |= m_UnescapeData[Idx++];
            Pan |= m_UnescapeData[Idx++] << 8;
            Pan |= m_UnescapeData[Idx++] << 16;
            // Sign extension of the 24-bit value: bytes D8 DC FF give 0xFFDCD8, and OR-ing in
            // 0xFF000000 yields -9000.
            if ((Pan & 0x00800000) != 0)  // is it a negative one?
            {
                Pan |= unchecked((int) 0xFF000000);
            }

            Tilt |= m_UnescapeData[Idx++];
            Tilt |= m_UnescapeData[Idx++] << 8;
            Tilt |= m_UnescapeData[Idx++] << 16;
            if ((Tilt & 0x00800000) != 0)  // is it a negative one?
            {
                Tilt |= unchecked((int) 0xFF000000);
            }
            // The unit uses 360.00 degrees for its absolute position scale, rather than the -180 to 180 standard.
            // To put this angle into the standard range, we should add 36000 if the value is negative
            if (Tilt < 0)
            {
                Tilt += 36000;
            }

            // Skips three bytes after tilt, plus two more for a sub camera, so zoom and focus come
            // from bytes 12 and 13, or 14 and 15.
            Idx += 3;
            if (m_PtzSubId > 0)
            {
                Idx += 2;
            }

            Zoom = m_UnescapeData[Idx++];
            Focus = m_UnescapeData[Idx++];

            // Keeps the stored precise focus while it still rounds to the reported byte, and
            // rebuilds it otherwise. A stored 32768 stays when 128 is reported; a reported 130
            // gives (8519550 + 127) / 255 = 33410.
            int temp = (((m_LastPreciseFocus * 255) + 32767) / 65535);
            if (m_LastPreciseFocus < 0 || temp != Focus)
            {
                m_LastPreciseFocus = (((Focus * 65535) + 127) / 255);
            }

            m_PtzPositionInfo.FocusPosition = m_LastPreciseFocus;
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentIris, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseFocus});

            m_IonLogger.Log(TraceModule.PTZ, TraceLevel.Debug, "Receive move status from PTL11 - pan: {0}, tilt: {1}, zoom: {2}, focus: {3}", Pan, Tilt, Zoom, Focus);
        }

        /// <summary>
        /// Last continuous-pan flag seen in a status reply. It starts false, matching the initial
        /// setsoftlimit list, which includes the pan axes.
        /// </summary>
        bool m_PanContinous = false;
        /// <summary>
        /// Decodes the 0x31 status reply: pan and tilt from bytes 3 to 8, and the continuous-pan
        /// flag from byte 11. Zoom and focus come from bytes 12 and 13 for the main camera or 22
        /// and 23 for sub id 1; other sub ids leave them 0. It updates the position info, emits
        /// four messages, lets the add-on parse the same buffer and marks position querying as
        /// supported.
        /// </summary>
        private void ParseStatus(ref List<IPtzControlDriverMessage> Message)
        {
            int Idx = 3;

            int Pan = 0;
            int Tilt = 0;

            int Zoom = 0;
            int Focus = 0;

            Pan |= m_UnescapeData[Idx++];
            Pan |= m_UnescapeData[Idx++] << 8;
            Pan |= m_UnescapeData[Idx++] << 16;
            if((Pan & 0x00800000) != 0)  // is it a negative one?
            {
                Pan |= unchecked((int)0xFF000000);
            }

            Tilt |= m_UnescapeData[Idx++];
            Tilt |= m_UnescapeData[Idx++] << 8;
            Tilt |= m_UnescapeData[Idx++] << 16;
            if ((Tilt & 0x00800000) != 0)  // is it a negative one?
            {
                Tilt |= unchecked((int)0xFF000000);
            }
            // The unit uses 360.00 degrees for its absolute position scale, rather than the -180 to 180 standard.
            // To put this angle into the standard range, we should add 36000 if the value is negative
            if (Tilt < 0)
            {
                Tilt += 36000;
            }

            Idx += 2;

            // Bit 7 of byte 11. Only a change re-registers setsoftlimit, and only when the driver
            // is not camera-only.
            bool PanContinous = (m_UnescapeData[Idx] & 0x80) != 0;
            if (PanContinous != m_PanContinous && !m_CameraOnly)
            {
                m_PanContinous = PanContinous;

                List<string> Arguments = new List<string>();
                // With continuous pan, the pan soft-limit choices are withheld and only up and
                // down remain.
                if (!m_PanContinous)
                {
                    Arguments.Add(ARG_AXIS_PAN_CW);
                    Arguments.Add(ARG_AXIS_PAN_CCW);
                }
                Arguments.Add(ARG_AXIS_TILT_UP);
                Arguments.Add(ARG_AXIS_TILT_DOWN);

                UpdateCustomCommand(
                    new CustomPtzCommandInfo()
                    {
                        CommandName = "setsoftlimit",
                        CmdCategory = PtzCustomCommandCategory.Movement,
                        GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(SetSoftLimit),
                        Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                        {
                            { ARGUMENT_AXIS, new PtzCustomArgEnum( ARGUMENT_AXIS, Arguments)
                                   
                            }
                        }
                    });
            }

            // Skips the flag byte to reach the main camera's zoom and focus at byte 12.
            Idx++;

            if (m_PtzSubId == 0)
            {
                Zoom = m_UnescapeData[Idx++];
                Focus = m_UnescapeData[Idx++];
                Idx += 5;
            }
            else
            {
                Idx += 7;
            }
            // After ten bytes for the main camera, three more are skipped, so the sub camera block
            // starts at byte 22.
            Idx += 3;

            if (m_PtzSubId == 1)
            {
                Zoom = m_UnescapeData[Idx++];
                Focus = m_UnescapeData[Idx++];
                Idx += 5;
            }
            else
            {
                Idx += 7;
            }

            // Applies the same keep-or-rebuild rule as ParseMoveStatus to zoom, then to focus. A
            // stored 32768 survives a reported 128, while a reported 130 becomes 33410.
            int temp = (((m_LastPreciseZoom * 255) + 32767) / 65535);
            if (m_LastPreciseZoom < 0 || temp != Zoom)
            {
                m_LastPreciseZoom = (((Zoom * 65535) + 127) / 255);
            }
            temp = (((m_LastPreciseFocus * 255) + 32767) / 65535);
            if (m_LastPreciseFocus < 0 || temp != Focus)
            {
                m_LastPreciseFocus = (((Focus * 65535) + 127) / 255);
            }

            m_PtzPositionInfo.PanPosition = Pan;
            m_PtzPositionInfo.TiltPosition = Tilt;
            m_PtzPositionInfo.ZoomPosition = m_LastPreciseZoom;
            m_PtzPositionInfo.FocusPosition = m_LastPreciseFocus;

            // Pan and tilt go out as ints here, and focus is carried under the CurrentIris message
            // type.
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentHPosition, m_Timestamp = m_MessageStartTimestamp, m_Value = Pan});
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentVPosition, m_Timestamp = m_MessageStartTimestamp, m_Value = Tilt});
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentZoom, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseZoom});
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CurrentIris, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseFocus });

            // The add-on reads its own fields from the same unescaped buffer and may append
            // messages to the list.
            if (m_CameraAddon != null)
                m_CameraAddon.ParseStatus(m_UnescapeData, m_MessageStartTimestamp, ref Message);

            m_GotPositionMessage = true;
        }

        /// <summary>
        /// Reads four signed 24-bit little-endian limits from byte 3 on, in the order pan left, pan
        /// right, tilt up, tilt down, and emits each as a message. The default limit fields are not
        /// updated.
        /// </summary>
        private void ParseSoftLimits(ref List<IPtzControlDriverMessage> Message)
        {
            int Idx = 3;

            int PanL = 0;
            int PanR = 0;
            int TiltU = 0;
            int TiltD = 0;

            PanL |= m_UnescapeData[Idx++];
            PanL |= m_UnescapeData[Idx++] << 8;
            PanL |= m_UnescapeData[Idx++] << 16;
            if ((PanL & 0x00800000) != 0)  // is it a negative one?
            {
                PanL |= unchecked((int)0xFF000000);
            }

            PanR |= m_UnescapeData[Idx++];
            PanR |= m_UnescapeData[Idx++] << 8;
            PanR |= m_UnescapeData[Idx++] << 16;
            if ((PanR & 0x00800000) != 0)  // is it a negative one?
            {
                PanR |= unchecked((int)0xFF000000);
            }

            TiltU |= m_UnescapeData[Idx++];
            TiltU |= m_UnescapeData[Idx++] << 8;
            TiltU |= m_UnescapeData[Idx++] << 16;
            if ((TiltU & 0x00800000) != 0)  // is it a negative one?
            {
                TiltU |= unchecked((int)0xFF000000);
            }

            TiltD |= m_UnescapeData[Idx++];
            TiltD |= m_UnescapeData[Idx++] << 8;
            TiltD |= m_UnescapeData[Idx++] << 16;
            if ((TiltD & 0x00800000) != 0)  // is it a negative one?
            {
                TiltD |= unchecked((int)0xFF000000);
            }

            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.PanLeft, m_Timestamp = m_MessageStartTimestamp, m_Value = PanL });
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.PanRight, m_Timestamp = m_MessageStartTimestamp, m_Value = PanR });
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.TiltUp, m_Timestamp = m_MessageStartTimestamp, m_Value = TiltU });
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.TiltDown, m_Timestamp = m_MessageStartTimestamp, m_Value = TiltD });
        }
        
        /// <summary>
        /// Bytes 3 to 7 are major, minor and three date fields. Major 2 and minor 5 give 2.05, and
        /// each date field is padded to two digits. The version string is sent both as the firmware
        /// version and as the MCU engine version.
        /// </summary>
        private void ParseVersion(ref List<IPtzControlDriverMessage> Message)
        {
            int Idx = 3;
            int Major =0;
            int Minor=0;
            int Year=0;
            int Month=0;
            int Day=0;

            Major =m_UnescapeData[Idx++];
            Minor =m_UnescapeData[Idx++];
            Year =m_UnescapeData[Idx++];
            Month =m_UnescapeData[Idx++];
            Day =m_UnescapeData[Idx++];

            string versionvalue = string.Format("{0}.{1:D2}", Major, Minor);
            string datevalue = string.Format("{0:D2}-{1:D2}-{2:D2}", Year, Month, Day);
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.FirmwareVersion, m_Timestamp = m_MessageStartTimestamp, m_Value = versionvalue });
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.MCUEngineVersion, m_Timestamp = m_MessageStartTimestamp, m_Value = versionvalue });
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.FirmwareReleaseDate, m_Timestamp = m_MessageStartTimestamp, m_Value = datevalue });
        }

        private void ParseSupportedFunctions(ref List<IPtzControlDriverMessage> Message)
        {
            int OptionIndex =0;
            // Get the option byte for the main camera or the sub camera
            if (m_PtzSubId == 0)
            {
                OptionIndex =  m_UnescapeData[3];
            }
            else
            {
                OptionIndex =  m_UnescapeData[13];
            }
            // The add-on is created only once. Later supported-function replies keep the existing
            // add-on even if the option byte changes.
            if (m_CameraAddon == null)
            {
                // Let's initialize the camera add on        
                switch (OptionIndex)
                {
                    // Three option values select three add-on classes, and each one gets the same
                    // ids, this driver and both pools.
                    case 0x83:
                        m_CameraAddon = new Ptl11SonyCameraAddon((int)m_PtzId, (int)m_PtzSubId, this, m_BufferPool, m_CmdListPool);
                        break;
                    case 0x8c:
                        m_CameraAddon = new Ptl11Tau640CameraAddon((int)m_PtzId, (int)m_PtzSubId, this, m_BufferPool, m_CmdListPool);
                        break;
                    case 0x98:
                        m_CameraAddon = new Ptl11L3CameraAddon((int)m_PtzId, (int)m_PtzSubId, this, m_BufferPool, m_CmdListPool);
                        break;
                    // anything else won't set the camera addon
                    default:                        
                        break;
                }
                // Copies the current log level here, because the LogLevel setter only reaches an
                // add-on that already exists.
                if (m_CameraAddon != null)
                    m_CameraAddon.LogLevel = m_LogLevel;
            }
            // The SupportedFunctions message is sent whether or not an add-on was created.
            Message.Add(new Ptl11ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.SupportedFunctions, m_Timestamp = m_MessageStartTimestamp, m_Value = 0 });
        }
        #endregion
    }
}
