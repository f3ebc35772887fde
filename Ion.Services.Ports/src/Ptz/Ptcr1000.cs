/*
 * Drives a pan-tilt head over a serial link by building binary command frames and turning the
 * head's replies into driver messages. Public calls such as Move, Zoom, GotoPosition or Auxiliary
 * fill a pooled buffer with address, opcode and payload in an Internal* builder, and FormatMessage
 * then wraps it with STX, escaping, an XOR checksum and ETX. Incoming bytes go to
 * ProcessIncomingData, which collects an ACK/NAK-led frame up to ETX, and then to ProcessMessage,
 * which unescapes it, verifies the checksum and dispatches on the opcode to parsers that update
 * position, fault and auxiliary state. Every jog frame carries all axes at once, so the last jog
 * is kept in m_LastJog and resent for queries. A network-side filter matches status replies
 * against status requests seen on the net link before queuing them for GetMessageData.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    public class Ptcr1000 : BasePtzControlDriver, IPtzPayloadControlDriver, IPtzControlAnalogDriver, ISerialNetFilter
    {
        #region Variables

        /// <summary>
        /// Decoded message handed back through ProcessIncomingData. The fields are public so the
        /// parsers can fill them with object initializers. Value is boxed and, depending on the
        /// message type, holds an int, a string or a List&lt;object&gt;.
        /// </summary>
        private class Ptcr1000ControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            public object m_Value;

            public IPtzControlDriverMessageType MessageType
            {
                get { return m_MessageType; }
            }
            public DateTime TimeStamp
            {
                get { return m_Timestamp; }
            }
            public virtual object Value
            {
                get { return m_Value; }
            }
        }

        /// <summary>
        /// Snapshot of one jog frame's motion. Each axis has a direction flag and a speed; a
        /// nonzero direction selects the second direction (down, right, tele, near, open). It
        /// covers pan, tilt and four analog channels, plus the LowSpeed and OverrideSoftLimit mode
        /// flags. Pan and tilt speeds are sent as full bytes (0-255). Each analog speed shares a
        /// byte with its direction bit, so it must stay within 0-127.
        /// </summary>
        private class JogInfo
        {
            #region Constructor

            /// <summary>
            /// An all-zero JogInfo is a stop frame: BootstrapMessage and PostInitilizationMessage
            /// send a fresh one to halt every axis.
            /// </summary>
            public JogInfo()
            {
                PanDir = 0;
                PanSpeed = 0;
                TiltDir = 0;
                TiltSpeed = 0;

                Analog1Dir = 0;
                Analog1Speed = 0;
                Analog2Dir = 0;
                Analog2Speed = 0;
                Analog3Dir = 0;
                Analog3Speed = 0;
                Analog4Dir = 0;
                Analog4Speed = 0;

                LowSpeed = false;
                OverrideSoftLimit = false;
            }
            #endregion

            #region Variables

            public int PanDir;
            public int PanSpeed;

            public int TiltDir;
            public int TiltSpeed;

            public int Analog1Dir;
            public int Analog1Speed;
            public int Analog2Dir;
            public int Analog2Speed;
            public int Analog3Dir;
            public int Analog3Speed;
            public int Analog4Dir;
            public int Analog4Speed;

            public bool LowSpeed;
            public bool OverrideSoftLimit;

            #endregion
        }

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Device address written as the first payload byte of every frame except InternalStatus.
        /// It is cast to byte there, so only its low 8 bits reach the wire. Initialize overwrites
        /// the default of 1.
        /// </summary>
        protected uint m_PtzId = 1;
        /// <summary>
        /// Sub id: ParseMoveStatus skips two extra reply bytes when it is above zero,
        /// InternalSetCameraSettingsAsInitial sets bit 6 when it equals 1, and
        /// ParseSupportedFunctions picks its index from it.
        /// </summary>
        protected uint m_PtzSubId = 0;

        /// <summary>
        /// Last jog sent. InternalStatusJog copies each new jog's directions and speeds into it.
        /// LowSpeed and OverrideSoftLimit are changed only by the gearspeed and softlimitoverride
        /// commands, so they persist across later jogs.
        /// </summary>
        private JogInfo m_LastJog = new JogInfo();
        private int m_LowerPresetId = 0;
        /// <summary>
        /// Upper preset id. MaximumNumberOfPresets reports it plus one: 32 by default, or 256 when
        /// the constructor raises it to 255.
        /// </summary>
        private int m_HigherPresetId = 31;
        /// <summary>
        /// Limits and step sizes returned by GetPanLimits, GetTiltLimits and GetStepAngle. No code
        /// in this class changes them after initialization; ParseSoftLimits reports received limits
        /// as messages instead of storing them here.
        /// </summary>
        private int m_PanLeftLimit = 0;
        private int m_PanRightLimit = 35999;
        private int m_TiltUpLimit = 27000;
        private int m_TiltDownLimit = 9000;
        private int m_PanStep = 1;
        private int m_TiltStep = 1;
        private bool m_CameraOnly = false;
        /// <summary>
        /// One-shot flag set by PtzReset. The next InternalStatusJog puts it in bit 0 of the mode
        /// byte and then clears it, so exactly one jog frame carries the reset request.
        /// </summary>
        private bool m_ResetFaults = false;

        /// <summary>
        /// Address used by InternalStatus instead of m_PtzId. ProcessMessage accepts 0x31 replies
        /// from address 0xC8 (200) in addition to the configured id.
        /// </summary>
        private const byte HARDCODED_STATUS_ID = 200;

        /// <summary>
        /// Last continuous-pan bit seen by ParseStatus. A change rebuilds the argument list of the
        /// setsoftlimit command.
        /// </summary>
        private bool m_PanContinous = false;

        /// <summary>
        /// Last raw 8-bit readings of analog channels 1-4 from a status or move-status reply; -1
        /// until the first reply arrives.
        /// </summary>
        private int m_LastAnalog1Pos = -1;
        private int m_LastAnalog2Pos = -1;
        private int m_LastAnalog3Pos = -1;
        private int m_LastAnalog4Pos = -1;
        /// <summary>
        /// Full-scale (0-65535) zoom, focus and iris positions. InternalMoveTo records the
        /// requested value, and a jog or preset recall resets it to -1. ComputeAnalogPosition keeps
        /// the value while it still rounds to the latest 8-bit reading, so a requested position is
        /// reported back exactly rather than as the coarser reading.
        /// </summary>
        private int m_LastPreciseZoom = -1;
        private int m_LastPreciseFocus = -1;
        private int m_LastPreciseIris = -1;

        /// <summary>
        /// Function of each analog channel. The constructor sets channels 1-3 to zoom, focus and
        /// iris only for one board/product pair. Otherwise all four stay Unknown, and the zoom,
        /// focus and iris commands leave every analog channel idle.
        /// </summary>
        private AnalogType m_Analog1 = AnalogType.Unknown;
        private AnalogType m_Analog2 = AnalogType.Unknown;
        private AnalogType m_Analog3 = AnalogType.Unknown;
        private AnalogType m_Analog4 = AnalogType.Unknown;

        /// <summary>
        /// Guards the precise positions while InternalMoveTo updates them, and the bootstrap flag
        /// in ProcessMessage.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// Framing bytes. Any of these five inside a payload or checksum is sent as ESCAPE_CHAR
        /// followed by the byte with bit 7 set. All five are below 0x80, so the receiver restores
        /// them with an XOR by 0x80.
        /// </summary>
        private const byte ESCAPE_CHAR = 0x1B;
        private const byte STX_CHAR = 0x02;
        private const byte ETX_CHAR = 0x03;
        private const byte ACK_CHAR = 0x06;
        private const byte NAK_CHAR = 0x15;
        /// <summary>
        /// Looked up for every byte in FormatMessage to decide escaping. The same five bytes
        /// trigger restarts or frame ends in ProcessIncomingData.
        /// </summary>
        private List<byte> m_ControlChars = new List<byte>{STX_CHAR, ETX_CHAR, ACK_CHAR, NAK_CHAR, ESCAPE_CHAR};

        /// <summary>
        /// Last auxiliary output byte reported by a 0x66 reply. InternalAuxiliary starts from it,
        /// so switching one output leaves the others as the head last reported them.
        /// </summary>
        private byte m_LastAuxiliariesState = 0x00;

        /// <summary>
        /// Speed ranges. Move clamps to them. The value 255 also serves as the preset id ceiling in
        /// GotoPreset and the constructor, and as the 8-bit full scale in the position conversions.
        /// </summary>
        private const int MIN_PAN_TILT_SPEED = 0;
        private const int MAX_PAN_TILT_SPEED = 255;
        private const int MIN_ANALOG_SPEED = 0;
        private const int MAX_ANALOG_SPEED = 127;

        /// <summary>
        /// Argument name and values for setsoftlimit; SetSoftLimit maps the values to axis codes
        /// 0-3.
        /// </summary>
        private const string ARGUMENT_AXIS = "axis";
        private const string ARG_AXIS_TILT_UP = "up";
        private const string ARG_AXIS_TILT_DOWN = "down";
        private const string ARG_AXIS_PAN_CW = "cw";
        private const string ARG_AXIS_PAN_CCW = "ccw";

        private const string ARGUMENT_FEATURE_TYPE = "featuretype";
        private const string ARG_INIT_PTZ_PAYLOAD_PRESET_LABEL = "payloadpresetlabels";

        /// <summary>
        /// Receive buffer for the frame being assembled. ProcessIncomingData empties it when it
        /// fills, so a frame longer than 256 raw bytes is lost.
        /// </summary>
        protected const int INCOMMING_DATA_BUFFER_SIZE = 256;
        protected byte[] m_IncommingData = new byte[INCOMMING_DATA_BUFFER_SIZE];
        protected int m_UsedIncommingData = 0;
        /// <summary>
        /// Raw (escaped) length of the last frame. It is kept after ProcessMessage replaces
        /// m_UsedIncommingData with the decoded length, so FilterMessage can forward the frame
        /// exactly as received.
        /// </summary>
        private int m_RawIncommingDataSize = 0;
        /// <summary>
        /// Decoded copy of the frame. The parsers index it with [0] as the ACK/NAK lead byte, [1]
        /// as the address and [2] as the opcode.
        /// </summary>
        protected byte[] m_UnescapeData = new byte[INCOMMING_DATA_BUFFER_SIZE];
        /// <summary>
        /// Time the lead byte of the current frame arrived; it is stamped on every message decoded
        /// from that frame.
        /// </summary>
        protected DateTime m_MessageStartTimestamp;

        #region Filtering

        /// <summary>
        /// Opcodes whose replies are forwarded to the network side only when a matching request was
        /// seen there. 0x31 is the opcode used for jog and status frames.
        /// </summary>
        private HashSet<byte> m_FilterForbiddenNetMessage = new HashSet<byte> { 0x31 };
        /// <summary>
        /// Assembly buffer for frames arriving from the network side, kept apart from the serial
        /// receive buffer.
        /// </summary>
        private byte[] m_IncommingNetData = new byte[256];
        private int m_UsedIncommingNetData = 0;
        /// <summary>
        /// Cap on pending grants. ProcessIncomingNetData drops the oldest once more than five are
        /// held, so at most six are pending at a time.
        /// </summary>
        private int m_FilterGrantedForbiddenNetMessageMaxLength = 5;
        /// <summary>
        /// Holds one entry per forbidden-opcode request seen on the network. FilterMessage consumes
        /// one entry per matching reply.
        /// </summary>
        private List<byte> m_FilterGrantedForbiddenNetMessage = new List<byte>();
        private object m_LockFilter = new object();
        /// <summary>
        /// Serial frames approved for forwarding, dequeued by GetMessageData; the queue is created
        /// with a bound of 10.
        /// </summary>
        private BoundedDroppingQueue<CommandBuffer> m_FilterMessageToReturn = new BoundedDroppingQueue<CommandBuffer>(10);

        #endregion

        /// <summary>
        /// Set by the first parsed status reply. SupportsPositionQuerying returns it, so position
        /// features and move options are advertised only after the head has answered a status.
        /// </summary>
        private bool m_GotPositionMessage = false;
        private bool m_CurrentIncommingMessagePtcr1000 = true;

        private ILogger m_IonLogger = IonLogger.GetInstance();

        private IPtzControlCameraAddon m_CameraAddon = null;
        #endregion

        #region Methods

        /// <summary>
        /// Marks bootstrap, initialization and post-initialization as required, so
        /// BootstrapMessage, InitilizationMessage and PostInitilizationMessage are expected to run.
        /// Bootstrap stays incomplete until ProcessMessage accepts a first valid frame. The
        /// property names registered below match the attributed properties further down.
        /// </summary>
        public Ptcr1000(string source, bool CameraOnly, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool) :
            base("ptz.ptcr1000", source, BufferListPool, BufferPool)
        {
            m_CameraOnly = CameraOnly;
            m_BootstrapCompleted = false;
            m_RequireBootstrap = true;
            m_RequireInitialization = true;
            m_RequirePostInitialization = true;
            // Both boards get 256 preset ids when paired with that product. Only XP40 also gets
            // the fixed zoom/focus/iris channel mapping.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.None);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            if (((boardType == BoardInfoBoardType.XP50) && (productId == BoardInfoProductId.IonCameraUnit11x)) ||
                ((boardType == BoardInfoBoardType.XP40) && (productId == BoardInfoProductId.IonCameraUnit11x)))
            {
                //special case for ICU1100V
                //  problem 1 are 4 possible analog functions
                //  problem 2 iris, zoom and focus speed are not separated
                m_HigherPresetId = MAX_PAN_TILT_SPEED;
            }

            // Hardcoding iris, zoom and focus
            if ((boardType == BoardInfoBoardType.XP40) && (productId == BoardInfoProductId.IonCameraUnit11x))
            {
                m_Analog1 = AnalogType.Zoom;
                m_Analog2 = AnalogType.Focus;
                m_Analog3 = AnalogType.Iris;
            }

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
        /// Sets the address and sub id used in every frame; Convert.ToUInt32 throws
        /// OverflowException on a negative id. Custom commands are registered here rather than in
        /// the constructor, and only when the driver controls more than the camera.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId)
        {
            m_PtzId = Convert.ToUInt32(ptzId);
            m_PtzSubId = Convert.ToUInt32(ptzSubId);

            if (!m_CameraOnly)
            {
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "gearspeed",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = GearSpeed,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                        { ARGUMENT_VALUE, new PtzCustomArgEnum(ARGUMENT_VALUE, new List<String>{ARG_VALUE_LOW, ARG_VALUE_HIGH}) }
                    }
                });
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "reset",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = PtzReset,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                });
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "softlimitoverride",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = SoftLimitOverride,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                        { ARGUMENT_VALUE, new PtzCustomArgEnum(ARGUMENT_VALUE, new List<string>{ARG_VALUE_ON, ARG_VALUE_OFF}) }
                    }
                });
                // ParseStatus narrows this axis list when the head reports continuous pan.
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "setsoftlimit",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = SetSoftLimit,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                        { ARGUMENT_AXIS, new PtzCustomArgEnum(ARGUMENT_AXIS, new List<String>{ARG_AXIS_PAN_CW, ARG_AXIS_PAN_CCW, ARG_AXIS_TILT_UP, ARG_AXIS_TILT_DOWN}) }
                    }
                });
                // The three commands registered with Confirmation set run no motion. The two sync
                // commands only fire events and send no frame.
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "initializepresettable",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = InitializePtzPresetTable,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                    },
                    Confirmation = true
                });
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "syncpayloadpresets",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = SyncPayloadPresets,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                    },
                    Confirmation = true
                });
                RegisterCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "syncpayloadparameters",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = SyncPayloadParameters,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                    },
                    Confirmation = true
                });
            }
        }

        /// <summary>
        /// Presets, auxiliary outputs and free-run lens control are always offered. Absolute pan,
        /// tilt, zoom, focus and iris appear only once a status reply has been parsed.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                PtzFeatures features = PtzFeatures.Presets | PtzFeatures.Auxiliary | PtzFeatures.FreeRunFocus | PtzFeatures.FreeRunIris | PtzFeatures.FreeRunZoom;

                if (SupportsPositionQuerying)
                {
                    features |= PtzFeatures.Pan | PtzFeatures.Tilt | PtzFeatures.Zoom | PtzFeatures.Focus | PtzFeatures.Iris;
                }

                return features;
            }
        }
        /// <summary>
        /// Variable-speed, fixed-speed and continuous pan/tilt jogs are always offered. Instant
        /// moves and position queries depend on a parsed status reply.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                PtzMoveOptions moveOptions = PtzMoveOptions.MoveVariableSpeed | PtzMoveOptions.MoveFixedSpeed | PtzMoveOptions.ContinuousPanTilt;

                if (SupportsPositionQuerying)
                {
                    moveOptions |= PtzMoveOptions.InstantPanTiltZoomFocusIris | PtzMoveOptions.InitiatePanTiltZoomFocusIris | PtzMoveOptions.QueryPanTiltZoomFocusIris;
                }

                return moveOptions;
            }
        }

        public override ImagingFeatures SupportedImagingFeatures 
        {
            get
            {
                return ImagingFeatures.Brightness | ImagingFeatures.Contrast | ImagingFeatures.IrisMode |
                    ImagingFeatures.ExposureTime | ImagingFeatures.Gain | ImagingFeatures.WideDynamicRange;
            }
        }

        /// <summary>
        /// Manual iris and focus moves are always offered. Focus and iris position initiate/query
        /// appear only after a status reply.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                ImagingMoveOptions moveOptions = ImagingMoveOptions.IrisManualMoveVariableSpeed |
                    ImagingMoveOptions.FocusManualMoveVariableSpeed | ImagingMoveOptions.FocusAutoMoveVariableSpeed;

                if (SupportsPositionQuerying)
                {
                    moveOptions |= (ImagingMoveOptions.FocusInitiatePosition | ImagingMoveOptions.FocusQueryPosition | ImagingMoveOptions.IrisInitiatePosition | ImagingMoveOptions.IrisQueryPosition);
                }
                
                return moveOptions;
            }
        }

        public PtzProtocol Protocol
        {
            get { return PtzProtocol.ptcr1000; }
        }

        public int PtzId
        {
            get { return (int)m_PtzId; }
        }

        public int PtzSubId
        {
            get { return (int)m_PtzSubId; }
        }

        /// <summary>
        /// Empty string when no camera addon is attached.
        /// </summary>
        public string Addon
        {
            get
            {
                string addonName = string.Empty;
                if (m_CameraAddon != null)
                {
                    addonName = m_CameraAddon.AddonName;
                }
                return addonName;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresets
        {
            // Count includes preset 0, hence the +1.
            get { return m_HigherPresetId + 1; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            // Fixed at 31, the same ceiling SetPreset and ClearPreset enforce and the slot
            // SetHomePosition writes.
            get { return 31; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }
        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxPanSpeed
        {
            get
            {
                return MAX_PAN_TILT_SPEED;
            }
            set
            {
                // Nothing to do...
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get
            {
                return MAX_PAN_TILT_SPEED;
            }
            set
            {
                // Nothing to do...
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxZoomSpeed
        {
            get { return MAX_PAN_TILT_SPEED; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxFocusSpeed
        {
            get { return MAX_PAN_TILT_SPEED; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxirisspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxIrisSpeed
        {
            get { return MAX_PAN_TILT_SPEED; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int LowerPresetId
        {
            get { return m_LowerPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HigherPresetId
        {
            get { return m_HigherPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool HomePositionSupported
        {
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool EFlipSupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool ReverseSupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool AuxiliarySupported
        {
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfAuxiliary
        {
            get { return 4; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.analogtypes", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public override string AnalogTypes
        {
            get
            {
                // With the XP40 mapping this gives "1:zoom,2:focus,3:iris,4:unknown".
                return string.Format("1:{0},2:{1},3:{2},4:{3}", m_Analog1.ToString().ToLower(), m_Analog2.ToString().ToLower(), m_Analog3.ToString().ToLower(), m_Analog4.ToString().ToLower());
            }
        }

        /// <summary>
        /// Ids outside 1-4 yield Unknown.
        /// </summary>
        public AnalogType GetAnalogType(int id)
        {
            if (id == 1)
                return m_Analog1;
            else if (id == 2)
                return m_Analog2;
            else if (id == 3)
                return m_Analog3;
            else if (id == 4)
                return m_Analog4;

            return AnalogType.Unknown;
        }

        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public virtual bool SupportsPositionQuerying
        {
            get
            {
                return m_GotPositionMessage;
            }
        }

        /// <summary>
        /// Always reports the serial port interface.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual PtzInterface InterfaceUsed
        {
            get { return PtzInterface.serialport; }
        }

        /// <summary>
        /// Home is stored as preset 31, the highest programmable slot.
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
        /// Focus and iris default to no command at speed 0, so this overload also stops any running
        /// focus or iris motion.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            return Move(moveCommands, pan, tilt, zoomCommands, zoom, default(PtzFocusCommand), 0, default(PtzIrisCommand), 0);
        }

        /// <summary>
        /// Turns percentages (0-100) into a single jog frame. Pan and tilt scale to 0-255 with
        /// rounding: 50% gives (50*255+50)/100 = 128. Zoom, focus and iris scale to 0-127: 50%
        /// gives (50*127+50)/100 = 64. When opposing flags are both set, the later check wins
        /// (down, right, tele, near, open). Axes without a flag get speed 0, so the frame stops
        /// them.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommands, int iris)
        {
            // Checked out from the pool; the caller receives the list together with its buffers.
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            int panDir = 0, tiltDir = 0, panSpeed = 0, tiltSpeed = 0;

            if ((moveCommands & PtzMoveCommand.MoveUp) != 0)
            {
                tiltSpeed = (tilt * MAX_PAN_TILT_SPEED + 50) / 100;
                tiltDir = 0;
            }
            if ((moveCommands & PtzMoveCommand.MoveDown) != 0)
            {
                tiltSpeed = (tilt * MAX_PAN_TILT_SPEED + 50) / 100;
                tiltDir = 1;
            }
            if ((moveCommands & PtzMoveCommand.MoveLeft) != 0)
            {
                panSpeed = (pan * MAX_PAN_TILT_SPEED + 50) / 100;
                panDir = 0;
            }
            if ((moveCommands & PtzMoveCommand.MoveRight) != 0)
            {
                panSpeed = (pan * MAX_PAN_TILT_SPEED + 50) / 100;
                panDir = 1;
            }

            int zoomDir = 0, zoomSpeed = 0;
            if ((zoomCommands & PtzZoomCommand.MoveWide) != 0)
            {
                zoomDir = 0;
                zoomSpeed = (zoom * MAX_ANALOG_SPEED + 50) / 100;
            }
            if ((zoomCommands & PtzZoomCommand.MoveTele) != 0)
            {
                zoomDir = 1;
                zoomSpeed = (zoom * MAX_ANALOG_SPEED + 50) / 100;
            }

            int focusDir = 0, focusSpeed = 0;
            if ((focusCommands & PtzFocusCommand.MoveFar) != 0)
            {
                focusDir = 0;
                focusSpeed = (focus * MAX_ANALOG_SPEED + 50) / 100;
            }
            if ((focusCommands & PtzFocusCommand.MoveNear) != 0)
            {
                focusDir = 1;
                focusSpeed = (focus * MAX_ANALOG_SPEED + 50) / 100;
            }

            int irisDir = 0, irisSpeed = 0;
            if ((irisCommands & PtzIrisCommand.Close) != 0)
            {
                irisDir = 0;
                irisSpeed = (iris * MAX_ANALOG_SPEED + 50) / 100;
            }
            if ((irisCommands & PtzIrisCommand.Open) != 0)
            {
                irisDir = 1;
                irisSpeed = (iris * MAX_ANALOG_SPEED + 50) / 100;
            }

            // Clamping keeps an input outside 0-100 from overflowing the bytes in
            // InternalStatusJog. For example, 150% pan computes to 383 and is cut to 255.
            panSpeed = Math.Max(panSpeed, MIN_PAN_TILT_SPEED);
            panSpeed = Math.Min(panSpeed, MAX_PAN_TILT_SPEED);
            tiltSpeed = Math.Max(tiltSpeed, MIN_PAN_TILT_SPEED);
            tiltSpeed = Math.Min(tiltSpeed, MAX_PAN_TILT_SPEED);

            zoomSpeed = Math.Max(zoomSpeed, MIN_ANALOG_SPEED);
            zoomSpeed = Math.Min(zoomSpeed, MAX_ANALOG_SPEED);
            focusSpeed = Math.Max(focusSpeed, MIN_ANALOG_SPEED);
            focusSpeed = Math.Min(focusSpeed, MAX_ANALOG_SPEED);
            irisSpeed = Math.Max(irisSpeed, MIN_ANALOG_SPEED);
            irisSpeed = Math.Min(irisSpeed, MAX_ANALOG_SPEED);

            // Routes zoom, focus and iris onto the channels given by m_Analog1-3. Pan and tilt are
            // then filled in on the same JogInfo.
            JogInfo analogJog = ConvertToAnalog(zoomDir, zoomSpeed, focusDir, focusSpeed, irisDir, irisSpeed);

            analogJog.PanDir = panDir;
            analogJog.PanSpeed = panSpeed;
            analogJog.TiltDir = tiltDir;
            analogJog.TiltSpeed = tiltSpeed;

            Messages.Add(FormatMessage(InternalStatusJog(analogJog)));

            return Messages;
        }

        /// <summary>
        /// Builds a fresh JogInfo with pan, tilt and channel 4 at zero. Each function's direction
        /// and speed are copied onto whichever of channels 1-3 is mapped to it. Unmapped functions
        /// are dropped, and channels left Unknown stay at 0.
        /// </summary>
        private JogInfo ConvertToAnalog(int zoomDir, int zoomSpeed, int focusDir, int focusSpeed, int irisDir, int irisSpeed)
        {
            JogInfo jogInfo = new JogInfo();

            if (m_Analog1 == AnalogType.Zoom)
            {
                jogInfo.Analog1Dir = zoomDir;
                jogInfo.Analog1Speed = zoomSpeed;
            }
            else if (m_Analog1 == AnalogType.Focus)
            {
                jogInfo.Analog1Dir = focusDir;
                jogInfo.Analog1Speed = focusSpeed;
            }
            else if (m_Analog1 == AnalogType.Iris)
            {
                jogInfo.Analog1Dir = irisDir;
                jogInfo.Analog1Speed = irisSpeed;
            }

            if (m_Analog2 == AnalogType.Zoom)
            {
                jogInfo.Analog2Dir = zoomDir;
                jogInfo.Analog2Speed = zoomSpeed;
            }
            else if (m_Analog2 == AnalogType.Focus)
            {
                jogInfo.Analog2Dir = focusDir;
                jogInfo.Analog2Speed = focusSpeed;
            }
            else if (m_Analog2 == AnalogType.Iris)
            {
                jogInfo.Analog2Dir = irisDir;
                jogInfo.Analog2Speed = irisSpeed;
            }

            if (m_Analog3 == AnalogType.Zoom)
            {
                jogInfo.Analog3Dir = zoomDir;
                jogInfo.Analog3Speed = zoomSpeed;
            }
            else if (m_Analog3 == AnalogType.Focus)
            {
                jogInfo.Analog3Dir = focusDir;
                jogInfo.Analog3Speed = focusSpeed;
            }
            else if (m_Analog3 == AnalogType.Iris)
            {
                jogInfo.Analog3Dir = irisDir;
                jogInfo.Analog3Speed = irisSpeed;
            }

            return jogInfo;
        }

        /// <summary>
        /// Drives one raw analog channel by percentage. Ids other than 1-3, including 0 or 5, go to
        /// channel 4. The jog starts from a fresh JogInfo, so the frame also stops pan, tilt and
        /// every other channel. The speed is not clamped here, so callers must keep it within 0-100
        /// to stay inside the 7-bit field.
        /// </summary>
        public override PtzCommandBufferList MoveAnalog(int id, PtzAnalogDirection direction, int speed)
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            speed = (speed * MAX_ANALOG_SPEED + 50) / 100;

            JogInfo analogJog = new JogInfo();
            if (id == 1)
            {
                // Any nonzero enum value sets the direction bit in InternalStatusJog.
                analogJog.Analog1Dir = (int)direction;
                analogJog.Analog1Speed = speed;
            }
            else if (id == 2)
            {
                analogJog.Analog2Dir = (int)direction;
                analogJog.Analog2Speed = speed;
            }
            else if (id == 3)
            {
                analogJog.Analog3Dir = (int)direction;
                analogJog.Analog3Speed = speed;
            }
            else
            {
                analogJog.Analog4Dir = (int)direction;
                analogJog.Analog4Speed = speed;
            }

            Messages.Add(FormatMessage(InternalStatusJog(analogJog)));

            return Messages;
        }

        /// <summary>
        /// Iris-only jog with the same 0-127 scaling as Move; Open wins over Close. It is routed
        /// through ConvertToAnalog, and as with every jog, pan, tilt and the other lens functions
        /// are sent at speed 0.
        /// </summary>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            int irisDir = 0, irisSpeed = 0;
            if ((irisCommand & PtzIrisCommand.Close) != 0)
            {
                irisDir = 0;
                irisSpeed = (iris * MAX_ANALOG_SPEED + 50) / 100;

            }
            if ((irisCommand & PtzIrisCommand.Open) != 0)
            {
                irisDir = 1;
                irisSpeed = (iris * MAX_ANALOG_SPEED + 50) / 100;
            }
        
            JogInfo analogJog = ConvertToAnalog(0, 0, 0, 0, irisDir, irisSpeed);

            Messages.Add(FormatMessage(InternalStatusJog(analogJog)));

            return Messages;
        }

        /// <summary>
        /// Zoom-only jog with the same scaling and the same stop-everything-else behaviour as Iris;
        /// Tele wins when both flags are set.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            int zoomDir = 0, zoomSpeed = 0;
            if ((zoomCommand & PtzZoomCommand.MoveWide) != 0)
            {
                zoomDir = 0;
                zoomSpeed = (zoom * MAX_ANALOG_SPEED + 50) / 100;
            }
            if ((zoomCommand & PtzZoomCommand.MoveTele) != 0)
            {
                zoomDir = 1;
                zoomSpeed = (zoom * MAX_ANALOG_SPEED + 50) / 100;
            }
            JogInfo analogJog = ConvertToAnalog(zoomDir, zoomSpeed, 0, 0, 0, 0);
            Messages.Add(FormatMessage(InternalStatusJog(analogJog)));

            return Messages;
        }

        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        /// <summary>
        /// Focus-only jog; the speed parameter is the percentage, and Near wins over Far.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            int focusDir = 0, focusSpeed = 0;
            if ((focusCommand & PtzFocusCommand.MoveFar) != 0)
            {
                focusDir = 0;
                focusSpeed = (speed * MAX_ANALOG_SPEED + 50) / 100;
            }
            if ((focusCommand & PtzFocusCommand.MoveNear) != 0)
            {
                focusDir = 1;
                focusSpeed = (speed * MAX_ANALOG_SPEED + 50) / 100;
            }
            JogInfo analogJog = ConvertToAnalog(0, 0, focusDir, focusSpeed, 0, 0);
            Messages.Add(FormatMessage(InternalStatusJog(analogJog)));

            return Messages;
        }

        /// <summary>
        /// Copies the preset range, 0-31 by default.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        /// <summary>
        /// Accepts ids up to 255 and returns null above that; InternalGotoPreset casts the id to a
        /// byte.
        /// </summary>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            IPtzCommandBuffer Message = null;
            if (presetId <= MAX_PAN_TILT_SPEED)
                Message = FormatMessage(InternalGotoPreset(presetId));

            return Message;
        }

        /// <summary>
        /// Only ids up to 31 can be stored; a larger id returns null and no frame is built.
        /// </summary>
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            IPtzCommandBuffer Message = null;
            if (presetId <= 31)
                Message = FormatMessage(InternalSetPreset(presetId));

            return Message;
        }

        /// <summary>
        /// Same ceiling of 31 as SetPreset.
        /// </summary>
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            IPtzCommandBuffer Message = null;
            if (presetId <= 31)
                Message = FormatMessage(InternalClearPreset(presetId));

            return Message;
        }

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

        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }

        /// <summary>
        /// Asks the camera addon for its autofocus frame and wraps it. With no addon, or when the
        /// addon returns null, the list comes back empty rather than null. AutoIris, AutoFocusOff
        /// and AutoIrisOff follow the same pattern.
        /// </summary>
        public PtzCommandBufferList AutoFocus()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer Message = m_CameraAddon.AutoFocus(true);
                if (Message != null)
                {
                    Messages.Add(FormatMessage(Message));
                }
            }

            return Messages;
        }

        public PtzCommandBufferList AutoIris()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer Message = m_CameraAddon.AutoIris(true);
                if (Message != null)
                {
                    Messages.Add(FormatMessage(Message));
                }
            }

            return Messages;
        }

        public PtzCommandBufferList AutoFocusOff()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer Message = m_CameraAddon.AutoFocus(false);
                if (Message != null)
                {
                    Messages.Add(FormatMessage(Message));
                }
            }

            return Messages;
        }

        public PtzCommandBufferList AutoIrisOff()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            if (m_CameraAddon != null)
            {
                IPtzCommandBuffer Message = m_CameraAddon.AutoIris(false);
                if (Message != null)
                {
                    Messages.Add(FormatMessage(Message));
                }
            }

            return Messages;
        }

        /// <summary>
        /// Sends a 0x31 frame with no direction bits and all speeds zero, but with the current
        /// LowSpeed, OverrideSoftLimit and reset flags. QueryPosition, by contrast, resends the
        /// whole last jog.
        /// </summary>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return FormatMessage(InternalSensorStatusJog());
        }

        /// <summary>
        /// Resends m_LastJog unchanged, so ongoing motion continues. A 0x31 reply is then parsed by
        /// ParseStatus into position messages.
        /// </summary>
        public virtual PtzCommandBufferList QueryPosition()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();
            Messages.Add(FormatMessage(InternalStatusJog()));
        
            return Messages;
        }

        /// <summary>
        /// Status frame addressed to 200 rather than m_PtzId.
        /// </summary>
        public IPtzCommandBuffer GetStatus()
        {
            return FormatMessage(InternalStatus());
        }

        /// <summary>
        /// Frame assembler for serial bytes. A frame starts only at ACK or NAK, and other bytes
        /// arriving while idle are dropped. A further ACK/NAK mid-frame restarts assembly at that
        /// byte and treats it as a new frame start. On ETX the frame goes to ProcessMessage, which
        /// empties the buffer. decodedMessages stays null when nothing was decoded, so callers must
        /// test for null rather than for an empty list.
        /// </summary>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;

            List<IPtzControlDriverMessage> Message = new List<IPtzControlDriverMessage>();
            DateTime now = DateTime.UtcNow;

            for (int i = 0; i < dataLen; i++)
            {
                bool accept = true;
                if (m_UsedIncommingData == 0)
                {
                    if ((data[i] == ACK_CHAR) || (data[i] == NAK_CHAR))
                    {
                        m_CurrentIncommingMessagePtcr1000 = true;
                        m_MessageStartTimestamp = now;
                    }
                    else
                    {
                        accept = false;
                    }
                }

                if (accept && m_CurrentIncommingMessagePtcr1000)
                {
                    if ((data[i] == ACK_CHAR) || (data[i] == NAK_CHAR))
                    {
                        if (m_UsedIncommingData != 0)
                        {
                            m_UsedIncommingData = 0;
                        }
                    }
                    if ((data[i] == ACK_CHAR) || (data[i] == NAK_CHAR))
                    {
                        m_MessageStartTimestamp = now;
                    }
                    m_IncommingData[m_UsedIncommingData] = data[i];
                    m_UsedIncommingData++;

                    if (data[i] == ETX_CHAR)
                    {
                        ProcessMessage(ref Message);
                    }

                    // At 256 bytes without ETX the partial frame is discarded, and the next byte
                    // must again be ACK or NAK.
                    if (m_UsedIncommingData >= INCOMMING_DATA_BUFFER_SIZE)
                    {
                        m_UsedIncommingData = 0;
                    }
                }
            }

            if (Message.Count > 0)
            {
                decodedMessages = Message;
            }
        }

        /// <summary>
        /// The 0x3A full move is used only when zoom, focus or iris is present; otherwise the
        /// shorter 0x33 pan/tilt move is sent. The builders send a missing pan or tilt as 99999. A
        /// focus target adds a status jog with Delay 2500, and an iris level set through the camera
        /// addon adds a sensor status jog with the same delay.
        /// </summary>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();

            if (Values.ContainsKey(PtzPositionElement.Zoom) || Values.ContainsKey(PtzPositionElement.Focus) || Values.ContainsKey(PtzPositionElement.Iris))
            {
                Messages.Add(FormatMessage(InternalMoveTo(Values)));

                if (Values.ContainsKey(PtzPositionElement.Focus))
                {
                    // InternalStatusJog() resends m_LastJog; Delay is set to 2500 on that buffer.
                    IPtzCommandBuffer status = FormatMessage(InternalStatusJog());
                    status.Delay = 2500;
                    Messages.Add(status);
                }
            }
            else
            {
                Messages.Add(FormatMessage(InternalMoveToPanTilt(Values)));
            }

            int iris;
            if ((m_CameraAddon != null) && (Values.TryGetValue(PtzPositionElement.Iris, out iris)))
            {
                IPtzCommandBuffer Message = m_CameraAddon.SetIrisLevel(iris);
                if (Message != null)
                {
                    Messages.Add(FormatMessage(Message));

                    // Follows the addon's iris frame with a motionless sensor status jog, also
                    // with Delay 2500.
                    IPtzCommandBuffer queryMessage = FormatMessage(InternalSensorStatusJog());
                    queryMessage.Delay = 2500;
                    Messages.Add(queryMessage);
                }
            }

            return Messages;
        }

        public virtual PtzCommandBufferList QueryVersion()
        {
            PtzCommandBufferList Messages = m_CmdListPool.Checkout();
            Messages.Add(FormatMessage(InternalQueryVersion()));

            return Messages;
        }

        /// <summary>
        /// Bootstrap and post-initialization both send an all-zero jog, which stops every axis and
        /// also zeroes the motion part of m_LastJog.
        /// </summary>
        public override IPtzCommandBuffer BootstrapMessage()
        {
            return FormatMessage(InternalStatusJog(new JogInfo()));
        }

        public override IPtzCommandBuffer PostInitilizationMessage()
        {
            return FormatMessage(InternalStatusJog(new JogInfo()));
        }

        /// <summary>
        /// Initialization sends the 0x66 auxiliary frame with payload 0x80. ProcessMessage stores
        /// byte 3 of any 0x66 reply in m_LastAuxiliariesState.
        /// </summary>
        public override IPtzCommandBuffer InitilizationMessage()
        {
            return FormatMessage(InternalAuxiliariesStatus());
        }

        public IPtzCommandBuffer SetNorth()
        {
            return FormatMessage(InternalSetNorth());
        }

        public IPtzCommandBuffer ClearNorth()
        {
            return FormatMessage(InternalClearNorth());
        }

        /// <summary>
        /// Always returns false; the outs carry the field initializers, 0 and 35999 for pan.
        /// </summary>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            bool result = false;

            LeftLimit = m_PanLeftLimit;
            RigthLimit = m_PanRightLimit;

            return result;
        }

        /// <summary>
        /// Same pattern: returns false, with 27000 up and 9000 down.
        /// </summary>
        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            bool result = false;

            UpLimit = m_TiltUpLimit;
            DownLimit = m_TiltDownLimit;

            return result;
        }

        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            bool result = false;

            PanStep = m_PanStep;
            TiltStep = m_TiltStep;

            return result;
        }

        public int GetIrisTimeout()
        {
            return 500;
        }

        /// <summary>
        /// The id is 1-based; InternalAuxiliary maps id 1-4 to bits 0-3.
        /// </summary>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return FormatMessage(InternalAuxiliary(id, setAuxiliary, persist));
        }

        /// <summary>
        /// Without an addon, autofocus reports Off and auto iris reports Manual.
        /// </summary>
        public override LensFeatureMode AutoFocusMode
        {
            get 
            {
                if (m_CameraAddon != null)
                {
                    return m_CameraAddon.CurrentAutoFocusMode;
                }
                
                return LensFeatureMode.Off;
            }
        }

        public override LensFeatureMode AutoIrisMode
        {
            get 
            {
                if (m_CameraAddon != null)
                {
                    return m_CameraAddon.CurrentAutoIrisMode;
                }
                
                return LensFeatureMode.Manual;
            }
        }

        /// <summary>
        /// Without an addon, Off is the only focus mode offered, and the iris list below is empty.
        /// </summary>
        public override List<LensFeatureMode> SupportedFocusModes
        {
            get
            {
                if (m_CameraAddon != null)
                {
                    return m_CameraAddon.SupportedFocusModes;
                }
                else
                {
                    return new List<LensFeatureMode>{LensFeatureMode.Off};
                }
            }
        }

        public override List<LensFeatureMode> SupportedIrisModes
        {
            get
            {
                if (m_CameraAddon != null)
                {
                    return m_CameraAddon.SupportedIrisModes;
                }
                else
                {
                    return new List<LensFeatureMode>();
                }
            }
        }

        #region IPtzPayloadControlDriver

        /// <summary>
        /// Each payload method wraps one Internal* builder. The get variants mark the payload byte
        /// with bit 7, and the set variants send it plain.
        /// </summary>
        public IPtzCommandBuffer GetPayloadPresetLabel(int payloadId, int presetId)
        {
            return FormatMessage(InternalGetPayloadPresetLabel(payloadId, presetId));
        }

        public IPtzCommandBuffer SetPayloadPresetLabel(int payloadId, int presetId, string label)
        {
            return FormatMessage(InternalSetPayloadPresetLabel(payloadId, presetId, label));
        }

        public IPtzCommandBuffer CallPayloadPreset(int payloadId, int presetId)
        {
            return FormatMessage(InternalCallPayloadPreset(payloadId, presetId));
        }

        public IPtzCommandBuffer GetPayloadParameterLabel(int payloadId, int parameterId)
        {
            return FormatMessage(InternalGetPayloadParameterLabel(payloadId, parameterId));
        }

        public IPtzCommandBuffer SetPayloadParameterLabel(int payloadId, int parameterId, string label)
        {
            return FormatMessage(InternalSetPayloadParameterLabel(payloadId, parameterId, label));
        }

        public IPtzCommandBuffer GetPayloadParameterValue(int payloadId, int parameterId)
        {
            return FormatMessage(InternalGetPayloadParameterValue(payloadId, parameterId));
        }

        public IPtzCommandBuffer SetPayloadParameterValue(int payloadId, int parameterId, ushort value)
        {
            return FormatMessage(InternalSetPayloadParameterValue(payloadId, parameterId, Convert.ToUInt16(value)));
        }

        #endregion

        #region Custom Commands

        /// <summary>
        /// Custom command handlers share one signature: they read string arguments, set WaitTimeMs
        /// to 5 and return a pooled list. Here any value other than ARG_VALUE_LOW selects high
        /// speed. The flag is kept in m_LastJog, and the resent jog carries it immediately in bits
        /// 3-4 of the mode byte. A missing argument throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        private PtzCommandBufferList GearSpeed(Dictionary<String, String> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            WaitTimeMs = 5;

            bool lowSpeed = false;
            string value = Args[ARGUMENT_VALUE];
            if (String.Compare(value, ARG_VALUE_LOW) == 0)
            {
                lowSpeed = true;
            }
            m_LastJog.LowSpeed = lowSpeed;
            Message.Add(FormatMessage(InternalStatusJog()));

            return Message;
        }

        /// <summary>
        /// Arms the one-shot reset bit and clears m_IsPtzFaulty locally. ParseStatus sets the flag
        /// again if a later status still shows an alarm bit.
        /// </summary>
        private PtzCommandBufferList PtzReset(Dictionary<String, String> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            m_ResetFaults = true;
            m_IsPtzFaulty = false;
            Message.Add(FormatMessage(InternalStatusJog()));

            return Message;
        }

        /// <summary>
        /// Builds special feature 2 with its set bit taken from ARG_VALUE_ON: on gives mode byte
        /// 0x42, and off gives 0x02.
        /// </summary>
        private PtzCommandBufferList FovJog(Dictionary<String, String> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            WaitTimeMs = 5;

            bool fovJog = false;
            String value = Args[ARGUMENT_VALUE];
            if (String.Compare(value, ARG_VALUE_ON) == 0)
            {
                fovJog = true;
            }
            Message.Add(FormatMessage(InternalSpecialFeature(2, false, fovJog, false, null)));

            return Message;
        }

        /// <summary>
        /// Sends the 0x66 frame built by InternalSetCameraSettingsAsInitial.
        /// </summary>
        private PtzCommandBufferList CameraSaveAsInitial(Dictionary<String, String> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            Message.Add(FormatMessage(InternalSetCameraSettingsAsInitial()));

            return Message;
        }

        /// <summary>
        /// Only ARG_VALUE_ON turns the override on. The flag persists in m_LastJog and is carried
        /// in bit 2 of every later jog's mode byte.
        /// </summary>
        private PtzCommandBufferList SoftLimitOverride(Dictionary<String, String> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            WaitTimeMs = 5;

            bool SoftLimitOverride = false;
            String Value = Args[ARGUMENT_VALUE];
            if (String.Compare(Value, ARG_VALUE_ON) == 0)
            {
                SoftLimitOverride = true;
            }
            m_LastJog.OverrideSoftLimit = SoftLimitOverride;
            Message.Add(FormatMessage(InternalStatusJog()));

            return Message;
        }

        /// <summary>
        /// Maps axis names to codes: cw 0, ccw 1, up 2, down 3. An unrecognised value falls back to
        /// 0.
        /// </summary>
        private PtzCommandBufferList SetSoftLimit(Dictionary<String, String> args, ref int waitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            waitTimeMs = 5;

            int Axis = 0;
            String value = args[ARGUMENT_AXIS];
            if (String.Compare(value, ARG_AXIS_TILT_UP) == 0) Axis = 2;
            if (String.Compare(value, ARG_AXIS_TILT_DOWN) == 0) Axis = 3;

            if (String.Compare(value, ARG_AXIS_PAN_CW) == 0) Axis = 0;
            if (String.Compare(value, ARG_AXIS_PAN_CCW) == 0) Axis = 1;

            Message.Add(FormatMessage(InternalSetSoftLimits(false, Axis)));

            return Message;
        }

        /// <summary>
        /// Sends opcode 0x94 with no payload.
        /// </summary>
        private PtzCommandBufferList InitializePtzPresetTable(Dictionary<String, String> args, ref int waitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            waitTimeMs = 5;

            Message.Add(FormatMessage(InternalInitializePtzPresetTable()));


            return Message;
        }

        /// <summary>
        /// Synchronize payload presets
        /// </summary>
        /// <param name="args"></param>
        /// <param name="waitTimeMs"></param>
        /// <returns></returns>
        private PtzCommandBufferList SyncPayloadPresets(Dictionary<String, String> args, ref int waitTimeMs)
        {
            // Builds no frame. The request is passed on as an event tagged with the protocol, and
            // null is returned instead of a list.
            EventManagerArgs e = new EventManagerArgs("ptcr1000");
            e["protocol"] = PtzProtocol.ptcr1000;
            EventManager.GetInstance().Fire(this, "Payload/SyncPresets", e);

            return null;
        }

        /// <summary>
        /// Synchronize payload parameters
        /// </summary>
        /// <param name="args"></param>
        /// <param name="waitTimeMs"></param>
        /// <returns></returns>
        private PtzCommandBufferList SyncPayloadParameters(Dictionary<String, String> args, ref int waitTimeMs)
        {
            EventManagerArgs e = new EventManagerArgs("ptcr1000");
            e["protocol"] = PtzProtocol.ptcr1000;
            EventManager.GetInstance().Fire(this, "Payload/SyncParameters", e);

            return null;
        }

        /// <summary>
        /// Sends the payload preset label initialization frame only for the payloadpresetlabels
        /// feature type; any other type returns an empty list.
        /// </summary>
        private PtzCommandBufferList InitializePtzFeature(Dictionary<String, String> args, ref int waitTimeMs)
        {
            PtzCommandBufferList Message = m_CmdListPool.Checkout();

            waitTimeMs = 5;
            string featuretype = args[ARGUMENT_FEATURE_TYPE];
            if (featuretype == ARG_INIT_PTZ_PAYLOAD_PRESET_LABEL)
            {
                Message.Add(FormatMessage(InternalInitializePayloadPresetLabels()));
            }

            return Message;
        }

        #endregion

        #region Internal Commands

        /// <summary>
        /// Pan/tilt-only absolute move (opcode 0x33). Angles above 18000 wrap negative by
        /// subtracting 36000. They are then sent as 24-bit little-endian two's complement: 27000
        /// becomes -9000, sent as 0xD8 0xDC 0xFF. A missing axis is sent as 99999.
        /// </summary>
        private IPtzCommandBuffer InternalMoveToPanTilt(Dictionary<PtzPositionElement, int> values)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            int pan;
            if (!values.TryGetValue(PtzPositionElement.Pan, out pan))
            {
                pan = 99999;
            }
            else if (pan > 18000)
            {
                pan -= 36000;
            }

            int tilt;
            if (!values.TryGetValue(PtzPositionElement.Tilt, out tilt))
            {
                tilt = 99999;
            }
            else if (tilt > 18000)
            {
                tilt -= 36000;
            }

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x33;

            Message.Buffer[2] = (byte)((pan >> 0) & 0xFF);
            Message.Buffer[3] = (byte)((pan >> 8) & 0xFF);
            Message.Buffer[4] = (byte)((pan >> 16) & 0xFF);

            Message.Buffer[5] = (byte)((tilt >> 0) & 0xFF);
            Message.Buffer[6] = (byte)((tilt >> 8) & 0xFF);
            Message.Buffer[7] = (byte)((tilt >> 16) & 0xFF);

            Message.ValidSize = 8;
            return Message;
        }

        /// <summary>
        /// Full absolute move (opcode 0x3A): pan and tilt are encoded as in InternalMoveToPanTilt,
        /// plus one byte per mapped analog channel. Lens values arrive in full scale 0-65535 and
        /// are reduced to a byte with rounding: 32768 gives (32768*255+32767)/65535 = 128. An
        /// absent value is sent as 0, while a present value that rounds to 0 is raised to 1. The
        /// requested full-scale value is stored so status replies can report it exactly.
        /// </summary>
        private IPtzCommandBuffer InternalMoveTo(Dictionary<PtzPositionElement, int> values)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            int pan;
            if (!values.TryGetValue(PtzPositionElement.Pan, out pan))
            {
                pan = 99999;
            }
            else if (pan > 18000)
            {
                pan -= 36000;
            }

            int tilt;
            if (!values.TryGetValue(PtzPositionElement.Tilt, out tilt))
            {
                tilt = 99999;
            }
            else if (tilt > 18000)
            {
                tilt -= 36000;
            }

            int zoom;
            int focus;
            int iris;
            lock (m_LockObject)
            {
                if (values.TryGetValue(PtzPositionElement.Zoom, out zoom))
                {
                    m_LastPreciseZoom = zoom;
                    zoom = ((zoom * MAX_PAN_TILT_SPEED + 32767) / 65535);
                    if (zoom == 0)
                        zoom = 1;               // 1 is the lowest zoom speed supported for analog jog
                }
                else
                {
                    zoom = 0;
                }

                if (values.TryGetValue(PtzPositionElement.Focus, out focus))
                {
                    m_LastPreciseFocus = focus;
                    focus = ((focus * MAX_PAN_TILT_SPEED + 32767) / 65535);
                    if (focus == 0)
                        focus = 1;               // 1 is the lowest focus speed supported for analog jog
                }
                else
                {
                    focus = 0;
                }

                if (values.TryGetValue(PtzPositionElement.Iris, out iris))
                {
                    m_LastPreciseIris = iris;
                    iris = ((iris * MAX_PAN_TILT_SPEED + 32767) / 65535);
                    if (iris == 0)
                        iris = 1;               // 1 is the lowest iris speed supported for analog jog
                }
                else
                {
                    iris = 0;
                }
            }
                        
            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x3A;

            Message.Buffer[2] = (byte)((pan >> 0) & 0xFF);
            Message.Buffer[3] = (byte)((pan >> 8) & 0xFF);
            Message.Buffer[4] = (byte)((pan >> 16) & 0xFF);

            Message.Buffer[5] = (byte)((tilt >> 0) & 0xFF);
            Message.Buffer[6] = (byte)((tilt >> 8) & 0xFF);
            Message.Buffer[7] = (byte)((tilt >> 16) & 0xFF);

            // Bytes 8-10 are written only for channels mapped to a function; byte 11 (channel 4)
            // is always 0.
            if (m_Analog1 == AnalogType.Zoom)
                Message.Buffer[8] = (byte)zoom;
            else if (m_Analog1 == AnalogType.Focus)
                Message.Buffer[8] = (byte)focus;
            else if (m_Analog1 == AnalogType.Iris)
                Message.Buffer[8] = (byte)iris;

            if (m_Analog2 == AnalogType.Zoom)
                Message.Buffer[9] = (byte)zoom;
            else if (m_Analog2 == AnalogType.Focus)
                Message.Buffer[9] = (byte)focus;
            else if (m_Analog2 == AnalogType.Iris)
                Message.Buffer[9] = (byte)iris;

            if (m_Analog3 == AnalogType.Zoom)
                Message.Buffer[10] = (byte)zoom;
            else if (m_Analog3 == AnalogType.Focus)
                Message.Buffer[10] = (byte)focus;
            else if (m_Analog3 == AnalogType.Iris)
                Message.Buffer[10] = (byte)iris;

            Message.Buffer[11] = 0x00;

            Message.ValidSize = 12;
            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Ptcr1000 InternalMoveTo: Pan: {0}, Tilt: {1}, Zoom: {2}, Focus: {3}, Iris: {4}", pan, tilt, zoom, focus, iris);
            return Message;
        }

        /// <summary>
        /// Two-byte status request to fixed address 200. ProcessMessage accepts 0x31 replies from
        /// 0xC8.
        /// </summary>
        internal IPtzCommandBuffer InternalStatus()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = HARDCODED_STATUS_ID;
            Message.Buffer[1] = 0x31;

            Message.ValidSize = 2;
            return Message;
        }

        /// <summary>
        /// Resends the stored jog; the overload below then copies m_LastJog onto itself.
        /// </summary>
        internal IPtzCommandBuffer InternalStatusJog()
        {
            return InternalStatusJog(m_LastJog);
        }

        /// <summary>
        /// Builds the 9-byte jog frame (opcode 0x31) and records the jog in m_LastJog. Mode byte:
        /// bit 7 pan direction, bit 6 tilt direction, bits 3-4 low speed, bit 2 soft-limit
        /// override, bit 0 reset. Example: pan right, tilt down and low speed give 0x80|0x40|0x18 =
        /// 0xD8. Each analog byte is the speed shifted left by one plus the direction bit, so speed
        /// 64 in the second direction gives 0x81.
        /// </summary>
        private IPtzCommandBuffer InternalStatusJog(JogInfo jogInfo)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            m_LastJog.PanDir = jogInfo.PanDir;
            m_LastJog.PanSpeed = jogInfo.PanSpeed;
            m_LastJog.TiltDir = jogInfo.TiltDir;
            m_LastJog.TiltSpeed = jogInfo.TiltSpeed;

            m_LastJog.Analog1Dir = jogInfo.Analog1Dir;
            m_LastJog.Analog1Speed = jogInfo.Analog1Speed;
            m_LastJog.Analog2Dir = jogInfo.Analog2Dir;
            m_LastJog.Analog2Speed = jogInfo.Analog2Speed;
            m_LastJog.Analog3Dir = jogInfo.Analog3Dir;
            m_LastJog.Analog3Speed = jogInfo.Analog3Speed;
            m_LastJog.Analog4Dir = jogInfo.Analog4Dir;
            m_LastJog.Analog4Speed = jogInfo.Analog4Speed;

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x31;
            Message.Buffer[2] =    (byte)((((jogInfo.PanDir    != 0) ? 1 : 0) << 7) | 
                                   (((jogInfo.TiltDir   != 0) ? 1 : 0) << 6) | 
                                   ((m_LastJog.LowSpeed ? 3 : 0) << 3) | 
                                   ((m_LastJog.OverrideSoftLimit != false ? 1 : 0) << 2) | 
                                   ((m_ResetFaults != false ? 1 : 0) << 0));
            // Cleared right after encoding, so the reset request goes out once.
            m_ResetFaults = false;

            Message.Buffer[3] = (byte)jogInfo.PanSpeed;
            Message.Buffer[4] = (byte)jogInfo.TiltSpeed;
            Message.Buffer[5] = (byte)((jogInfo.Analog1Speed << 1) | ((jogInfo.Analog1Dir != 0) ? 1 : 0));
            Message.Buffer[6] = (byte)((jogInfo.Analog2Speed << 1) | ((jogInfo.Analog2Dir != 0) ? 1 : 0));
            Message.Buffer[7] = (byte)((jogInfo.Analog3Speed << 1) | ((jogInfo.Analog3Dir != 0) ? 1 : 0));
            Message.Buffer[8] = (byte)((jogInfo.Analog4Speed << 1) | ((jogInfo.Analog4Dir != 0) ? 1 : 0));
            Message.ValidSize = 9;
            // Jogging a channel moves its lens function away from any requested position. The
            // matching precise value is therefore reset to -1, and the next status reply rebuilds
            // it from the 8-bit reading.
            if (jogInfo.Analog1Speed != 0)
            {
                if (m_Analog1 == AnalogType.Zoom)
                    m_LastPreciseZoom = -1;
                else if (m_Analog1 == AnalogType.Focus)
                    m_LastPreciseFocus = -1;
                else if (m_Analog1 == AnalogType.Iris)
                    m_LastPreciseIris = -1;
            }
            if (jogInfo.Analog2Speed != 0)
            {
                if (m_Analog2 == AnalogType.Zoom)
                    m_LastPreciseZoom = -1;
                else if (m_Analog2 == AnalogType.Focus)
                    m_LastPreciseFocus = -1;
                else if (m_Analog2 == AnalogType.Iris)
                    m_LastPreciseIris = -1;
            }
            if (jogInfo.Analog3Speed != 0)
            {
                if (m_Analog3 == AnalogType.Zoom)
                    m_LastPreciseZoom = -1;
                else if (m_Analog3 == AnalogType.Focus)
                    m_LastPreciseFocus = -1;
                else if (m_Analog3 == AnalogType.Iris)
                    m_LastPreciseIris = -1;
            }

            return Message;
        }

        /// <summary>
        /// Uses the same opcode and mode flags as a jog, but the direction bits and all speeds are
        /// zero. m_LastJog and the reset flag are left unchanged, so a pending reset is still sent
        /// by the next real jog.
        /// </summary>
        private IPtzCommandBuffer InternalSensorStatusJog()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x31;
            Message.Buffer[2] = (byte)((0 << 7) | 
                                (0 << 6) | 
                                ((m_LastJog.LowSpeed ? 3 : 0) << 3) | 
                                ((m_LastJog.OverrideSoftLimit ? 1 : 0) << 2) | 
                                 ((m_ResetFaults ? 1 : 0) << 0));
            Message.Buffer[3] = 0x00;
            Message.Buffer[4] = 0x00;
            Message.Buffer[5] = 0x00;
            Message.Buffer[6] = 0x00;
            Message.Buffer[7] = 0x00;
            Message.Buffer[8] = 0x00;
            Message.ValidSize = 9;

            return Message;
        }

        /// <summary>
        /// Recalls preset Id (opcode 0x32). The lens ends at stored positions, so the precise
        /// values are reset and rebuilt from the next reading.
        /// </summary>
        private IPtzCommandBuffer InternalGotoPreset(int Id)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x32;
            Message.Buffer[2] = (byte)Id;

            Message.ValidSize = 3;

            m_LastPreciseZoom = -1;
            m_LastPreciseFocus = -1;
            m_LastPreciseIris = -1;

            return Message;
        }

        /// <summary>
        /// Opcode 0x36. In emulator configuration it also sets m_IsPtzFaulty. The precise values
        /// are reset, as on a preset recall.
        /// </summary>
        private IPtzCommandBuffer InternalGotoHome()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                m_IsPtzFaulty = true;
            }

            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x36;

            Message.ValidSize = 2;

            m_LastPreciseZoom = -1;
            m_LastPreciseFocus = -1;
            m_LastPreciseIris = -1;

            return Message;
        }

        /// <summary>
        /// Opcode 0x42 with the preset id as its only payload byte.
        /// </summary>
        private IPtzCommandBuffer InternalSetPreset(int Id)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x42;
            Message.Buffer[2] = (byte)Id;

            Message.ValidSize = 3;
            return Message;
        }

        /// <summary>
        /// Opcode 0x41 with the preset id followed by six fixed bytes.
        /// </summary>
        private IPtzCommandBuffer InternalClearPreset(int Id)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x41;
            Message.Buffer[2] = (byte)Id;

            Message.Buffer[3] = 0x01;
            Message.Buffer[4] = 0x86;
            Message.Buffer[5] = 0x9f;
            Message.Buffer[6] = 0x01;
            Message.Buffer[7] = 0x86;
            Message.Buffer[8] = 0x9F;

            Message.ValidSize = 9;
            return Message;
        }

        /// <summary>
        /// Overload taking raw values. Pan and tilt are written most significant byte first, and
        /// lens values are only masked to a byte, not scaled.
        /// </summary>
        private IPtzCommandBuffer InternalMoveTo(int Pan, int Tilt, int Zoom, int Focus, int Iris)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x3A;

            Message.Buffer[2] = (byte)((Pan >> 16) & 0xFF);
            Message.Buffer[3] = (byte)((Pan >> 8) & 0xFF);
            Message.Buffer[4] = (byte)((Pan >> 0) & 0xFF);

            Message.Buffer[5] = (byte)((Tilt >> 16) & 0xFF);
            Message.Buffer[6] = (byte)((Tilt >> 8) & 0xFF);
            Message.Buffer[7] = (byte)((Tilt >> 0) & 0xFF);

            if (m_Analog1 == AnalogType.Zoom)
                Message.Buffer[8] = (byte)(Zoom & 0xFF);
            else if (m_Analog1 == AnalogType.Focus)
                Message.Buffer[8] = (byte)(Focus & 0xFF);
            else if (m_Analog1 == AnalogType.Iris)
                Message.Buffer[8] = (byte)(Iris & 0xFF);

            if (m_Analog2 == AnalogType.Zoom)
                Message.Buffer[9] = (byte)(Zoom & 0xFF);
            else if (m_Analog2 == AnalogType.Focus)
                Message.Buffer[9] = (byte)(Focus & 0xFF);
            else if (m_Analog2 == AnalogType.Iris)
                Message.Buffer[9] = (byte)(Iris & 0xFF);

            if (m_Analog3 == AnalogType.Zoom)
                Message.Buffer[10] = (byte)(Zoom & 0xFF);
            else if (m_Analog3 == AnalogType.Focus)
                Message.Buffer[10] = (byte)(Focus & 0xFF);
            else if (m_Analog3 == AnalogType.Iris)
                Message.Buffer[10] = (byte)(Iris & 0xFF);

            Message.Buffer[11] = 0x00;

            Message.ValidSize = 12;
            return Message;
        }

        /// <summary>
        /// 0x3A frame with fixed pan/tilt bytes and every analog byte set to zero.
        /// </summary>
        private IPtzCommandBuffer InternalMoveNoMove()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x3A;

            Message.Buffer[2] = 0x01;
            Message.Buffer[3] = 0x86;
            Message.Buffer[4] = 0x9F;

            Message.Buffer[5] = 0x01;
            Message.Buffer[6] = 0x86;
            Message.Buffer[7] = 0x9F;

            Message.Buffer[8] = 0x00;
            Message.Buffer[9] = 0x00;
            Message.Buffer[10] = 0x00;
            Message.Buffer[11] = 0x00;

            Message.ValidSize = 12;
            return Message;
        }

        /// <summary>
        /// Opcode 0x9A; replies with that opcode are decoded by ParseVersion.
        /// </summary>
        private IPtzCommandBuffer InternalQueryVersion()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x9A;

            Message.ValidSize = 2;
            return Message;
        }

        /// <summary>
        /// Opcode 0x6C. Bit 7 on the payload byte distinguishes this read from
        /// InternalSetPayloadPresetLabel, which sends the id plain. 0x6C replies go to
        /// ParsePayloadPresetParameterLabel.
        /// </summary>
        private IPtzCommandBuffer InternalGetPayloadPresetLabel(int payloadId, int presetId)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6C;
            Message.Buffer[2] = (byte)(payloadId | 0x80);
            Message.Buffer[3] = (byte)presetId;

            Message.ValidSize = 4;
            return Message;
        }

        /// <summary>
        /// Label write: 4 header bytes plus a 20-byte field, 24 bytes in all. The label is
        /// ASCII-encoded, so non-ASCII characters become '?', then cut to 20 bytes and padded with
        /// zeros. A null label throws ArgumentNullException from GetBytes.
        /// </summary>
        private IPtzCommandBuffer InternalSetPayloadPresetLabel(int payloadId, int presetId, string label)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6C;
            Message.Buffer[2] = (byte)payloadId;
            Message.Buffer[3] = (byte)presetId;
            // The zeroed 20-byte array supplies the padding; the second BlockCopy then writes the
            // whole field at offset 4.
            byte[] preset = new byte[20];
            byte[] labelb = System.Text.Encoding.ASCII.GetBytes(label);
            Buffer.BlockCopy(labelb, 0, preset, 0, Math.Min(labelb.Length, preset.Length));
            Buffer.BlockCopy(preset, 0, Message.Buffer, 4, 20);  
            Message.ValidSize = 24;
            return Message;
        }

        /// <summary>
        /// Same as the preset label read, with bit 6 added to the payload byte.
        /// ParsePayloadPresetParameterLabel reads that bit back to choose between a preset and a
        /// parameter label message.
        /// </summary>
        private IPtzCommandBuffer InternalGetPayloadParameterLabel(int payloadId, int parameterId)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6C;
            Message.Buffer[2] = (byte)(payloadId | 0x80);
            Message.Buffer[2] |= 0x40;
            Message.Buffer[3] = (byte)parameterId;

            Message.ValidSize = 4;
            return Message;
        }

        /// <summary>
        /// Parameter label write: bit 6 on the payload byte, then the same padded 20-byte ASCII
        /// field as the preset label write.
        /// </summary>
        private IPtzCommandBuffer InternalSetPayloadParameterLabel(int payloadId, int parameterId, string label)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6C;
            Message.Buffer[2] = (byte)payloadId;
            Message.Buffer[2] |= 0x40;
            Message.Buffer[3] = (byte)parameterId;
            byte[] parameter = new byte[20];
            byte[] labelb = System.Text.Encoding.ASCII.GetBytes(label);
            Buffer.BlockCopy(labelb, 0, parameter, 0, Math.Min(labelb.Length, parameter.Length));
            Buffer.BlockCopy(parameter, 0, Message.Buffer, 4, 20);
            Message.ValidSize = 24;
            return Message;
        }

        /// <summary>
        /// Opcode 0x6E read with bit 7 on the payload byte; ParsePayloadParameterValue decodes 0x6E
        /// replies.
        /// </summary>
        private IPtzCommandBuffer InternalGetPayloadParameterValue(int payloadId, int parameterId)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6E;
            Message.Buffer[2] = (byte)(payloadId | 0x80);
            Message.Buffer[3] = (byte)parameterId;

            Message.ValidSize = 4;
            return Message;
        }

        /// <summary>
        /// The 16-bit value goes into bytes 4-5 in BitConverter's order, which follows the host's
        /// byte order.
        /// </summary>
        private IPtzCommandBuffer InternalSetPayloadParameterValue(int payloadId, int parameterId, ushort value)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6E;
            Message.Buffer[2] = (byte)payloadId;
            Message.Buffer[3] = (byte)parameterId;
            byte[] temp = BitConverter.GetBytes(value);
            Message.Buffer[4] = temp[0];
            Message.Buffer[5] = temp[1];

            Message.ValidSize = 6;
            return Message;
        }

        /// <summary>
        /// Opcode 0x69 with the payload id and preset id sent plain.
        /// </summary>
        private IPtzCommandBuffer InternalCallPayloadPreset(int payloadId, int presetId)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x69;
            Message.Buffer[2] = (byte)payloadId;
            Message.Buffer[3] = (byte)presetId;

            Message.ValidSize = 4;
            return Message;
        }

        private IPtzCommandBuffer InternalAuxiliariesStatus()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x66;
            Message.Buffer[2] = 0x80;

            Message.ValidSize = 3;
            return Message;
        }

        /// <summary>
        /// Outputs are 1-based: bit (id-1) is set or cleared in the byte taken from
        /// m_LastAuxiliariesState, and bit 6 follows persist. Example: state 0x01, setting output 3
        /// with persist, gives 0x01|0x04|0x40 = 0x45. The stored state changes only when a 0x66
        /// reply arrives, not here.
        /// </summary>
        private IPtzCommandBuffer InternalAuxiliary(int id, bool setAuxiliary, bool persist)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x66;
            Message.Buffer[2] = m_LastAuxiliariesState;
            if (setAuxiliary)
            {
                Message.Buffer[2] |= (byte)(0x01 << (id - 1));
            }
            else
            {
                byte mask = (byte)(0x01 << (id - 1));
                Message.Buffer[2] &= (byte)(~mask);
            }
            if (persist)
            {
                Message.Buffer[2] |= 0x40;
            }
            else
            {
                byte mask = 0x40;
                Message.Buffer[2] &= (byte)(~mask);
            }

            Message.ValidSize = 3;
            return Message;
        }

        /// <summary>
        /// Opcode 0x6F with no payload.
        /// </summary>
        private IPtzCommandBuffer InternalSupportedFunctions()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6F;

            Message.ValidSize = 2;
            return Message;
        }

        /// <summary>
        /// Mode byte: bit 7 query, bit 6 set, bit 5 value follows, low five bits the feature
        /// number. With UseVal, the bytes of Value follow from index 3, so Value must not be null
        /// in that case.
        /// </summary>
        private IPtzCommandBuffer InternalSpecialFeature(int FeatureNum, bool Query, bool Set, bool UseVal, Byte[] Value)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x6D;
            Message.Buffer[2] = (byte)((((Query != false) ? (byte)1 : (byte)0) << 7) | (((Set != false) ? (byte)1 : (byte)0) << 6) | (((UseVal != false) ? (byte)1 : (byte)0) << 5) | ((FeatureNum >> 0) & 0x1F));
            if (UseVal)
            {
                for (int i = 0; i < Value.Length; i++)
                {
                    Message.Buffer[3 + i] = Value[i];
                }
                Message.ValidSize = 3 + Value.Length;
            }
            else
            {
                Message.ValidSize = 3;
            } 
            return Message;
        }

        /// <summary>
        /// Opcode 0x66 with only bit 6 set when the sub id is 1, otherwise 0.
        /// </summary>
        private IPtzCommandBuffer InternalSetCameraSettingsAsInitial()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x66;
            Message.Buffer[2] = (byte)(((m_PtzSubId == 1 ? (byte)1 : (byte)0) << 6));

            Message.ValidSize = 3;
            return Message;
        }

        /// <summary>
        /// Mode byte: bit 7 query, low three bits the axis code from SetSoftLimit. Replies with
        /// opcode 0x86 are decoded by ParseSoftLimits.
        /// </summary>
        private IPtzCommandBuffer InternalSetSoftLimits(bool Query, int Axis)
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x81;
            Message.Buffer[2] = (byte)((((Query != false) ? (byte)1 : (byte)0) << 7) | ((Axis >> 0) & 0x07));

            Message.ValidSize = 3;
            return Message;
        }

        private IPtzCommandBuffer InternalInitializePtzPresetTable()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x94;

            Message.ValidSize = 2;
            return Message;
        }

        /// <summary>
        /// Opcode 0x99 with a single zero payload byte.
        /// </summary>
        private IPtzCommandBuffer InternalInitializePayloadPresetLabels()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x99;
            Message.Buffer[2] = 0x00;

            Message.ValidSize = 3;
            return Message;
        }

        /// <summary>
        /// Opcode 0x82 with no payload; ClearNorth below uses 0x84.
        /// </summary>
        private IPtzCommandBuffer InternalSetNorth()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x82;

            Message.ValidSize = 2;
            return Message;
        }

        private IPtzCommandBuffer InternalClearNorth()
        {
            IPtzCommandBuffer Message = m_BufferPool.Checkout();

            Message.Buffer[0] = (byte)m_PtzId;
            Message.Buffer[1] = 0x84;

            Message.ValidSize = 2;
            return Message;
        }

        #endregion

        /// <summary>
        /// Frames a payload as STX, then each payload byte (escaped when it is a control byte),
        /// then the XOR checksum of the unescaped payload (escaped the same way), then ETX.
        /// Example: home for id 1 is {0x01, 0x36}; the XOR is 0x37, giving 02 01 36 37 03. With id
        /// 3 the address equals ETX and goes out as 1B 83. The input buffer goes back to the pool,
        /// so callers must use only the returned buffer.
        /// </summary>
        internal IPtzCommandBuffer FormatMessage(IPtzCommandBuffer Message)
        {
            IPtzCommandBuffer formattedMessage = m_BufferPool.Checkout();

            int index, formattedMessageSize = 0;
            int Sum = 0x00;
            Boolean needEscape = false;

            for (index = 0; index < Message.ValidSize; index++)
            {
                Sum ^= Message.Buffer[index];
            }
            if (m_ControlChars.Contains((byte)(Sum & 0xFF)))
            {
                needEscape = true;
            }

            formattedMessage.Buffer[formattedMessageSize] = STX_CHAR;
            formattedMessageSize++;
            for (index = 0; index < Message.ValidSize; index++)
            {
                if (m_ControlChars.Contains(Message.Buffer[index]))
                {
                    formattedMessage.Buffer[formattedMessageSize] = ESCAPE_CHAR;
                    formattedMessageSize++;
                    formattedMessage.Buffer[formattedMessageSize] = (byte)(Message.Buffer[index] | 0x80);
                    formattedMessageSize++;
                }
                else
                {
                    formattedMessage.Buffer[formattedMessageSize] = Message.Buffer[index];
                    formattedMessageSize++;
                }
            }
            if (!needEscape)
            {
                formattedMessage.Buffer[formattedMessageSize] = (byte)(Sum & 0xFF);
            }
            else
            {
                formattedMessage.Buffer[formattedMessageSize] = ESCAPE_CHAR;
                formattedMessageSize++;
                formattedMessage.Buffer[formattedMessageSize] = (byte)((Sum & 0xFF) | 0x80);
            }
            formattedMessageSize++;
            formattedMessage.Buffer[formattedMessageSize] = ETX_CHAR;
            formattedMessageSize++;

            formattedMessage.ValidSize = formattedMessageSize;

            m_BufferPool.Checkin(Message);
            Message = null;

            return formattedMessage;
        }

        /// <summary>
        /// Unescapes m_IncommingData into m_UnescapeData. Every decoded byte is XORed into the sum
        /// except the lead ACK/NAK and the raw final ETX. Because the checksum byte is included, a
        /// correct frame XORs to zero: 06 01 36 37 03 gives 01^36^37 = 0. A frame that does not is
        /// logged and dropped.
        /// </summary>
        private void ProcessMessage(ref List<IPtzControlDriverMessage> message)
        {
            int index;
            int decodeMessageSize = 0;
            int Sum = 0;
            StringBuilder sb = new StringBuilder();

            for (index = 0; index < m_UsedIncommingData; index++)
            {
                if (m_IncommingData[index] == ESCAPE_CHAR)
                {
                    // Skips the escape byte and restores the next one by XOR with 0x80, undoing
                    // the |0x80 applied when sending.
                    index++;
                    m_UnescapeData[decodeMessageSize] = (byte)(m_IncommingData[index] ^ 0x80);
                }
                else
                {
                    m_UnescapeData[decodeMessageSize] = m_IncommingData[index];
                }

                if ((decodeMessageSize != 0) && (index != (m_UsedIncommingData - 1)))
                {
                    Sum ^= m_UnescapeData[decodeMessageSize];
                }
                decodeMessageSize++;
            }
            // From here on, m_UsedIncommingData is the decoded length, used by the log loop and
            // the label parser. It is zeroed at the end.
            m_RawIncommingDataSize = m_UsedIncommingData;
            m_UsedIncommingData = decodeMessageSize;

            if (Sum != 0)
            {
                m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Ptcr1000 Error in checksum");
                m_UsedIncommingData = 0;
                return;
            }

            // Any frame with a valid checksum, even one for another address, updates the
            // last-communication time. The first such frame also yields a BootstrapCompletion
            // message.
            lock (m_LockObject)
            {
                m_LastIncomingPtzCommunication = DateTime.UtcNow;
                if (!m_BootstrapCompleted)
                {
                    message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.BootstrapCompletion, m_Timestamp = m_LastIncomingPtzCommunication, m_Value = 0 });
                }
                m_BootstrapCompleted = true;
            }

            if (m_LogLevel > 0)
            {
                for (int i = 0; i < m_UsedIncommingData; i++)
                {
                    sb.AppendFormat(" 0x{0:x2}", m_UnescapeData[i]);
                }
            }

            // Accepts replies for this address, or 0x31 replies from 0xC8 (200, see
            // InternalStatus). Accepted frames are offered to the network filter before parsing;
            // frames for other addresses produce nothing.
            if ((m_UnescapeData[1] == m_PtzId) || ((0x31 == m_UnescapeData[2]) && (m_UnescapeData[1] == 0xC8)))
            {
                FilterMessage();
                // Opcodes without a case pass the filter but produce no message.
                switch (m_UnescapeData[2])
                {
                    case 0x31:
                        ParseStatus(ref message);
                        break;
                    case 0x3A:
                        ParseMoveStatus(ref message);
                        break;
                    case 0x86:
                        if(m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Process Incoming message: {0} for PTCR-1000", sb.ToString());
                        ParseSoftLimits(ref message);
                        break;
                    case 0x9A:
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Process Incoming message: {0} for PTCR-1000", sb.ToString());
                        ParseVersion(ref message);
                        break;
                    case 0x6C:
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Process Incoming message: {0} for PTCR-1000", sb.ToString());
                        ParsePayloadPresetParameterLabel(ref message);
                        break;
                    case 0x6E:
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Process Incoming message: {0} for PTCR-1000", sb.ToString());
                        ParsePayloadParameterValue(ref message);
                        break;
                    case 0x66:
                        if (m_LogLevel > 0)
                            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Process Incoming message: {0} for PTCR-1000", sb.ToString());
                        // Byte 3 of a 0x66 reply becomes the base for the next InternalAuxiliary
                        // frame.
                        m_LastAuxiliariesState = m_UnescapeData[3];
                        break;
                }
            }

            m_UsedIncommingData = 0;
        }

        /// <summary>
        /// Move-status reply layout: pan at 3-5 and tilt at 6-8 as 24-bit little-endian signed
        /// values, three skipped bytes, two more when the sub id is above zero, then four analog
        /// readings. A negative tilt is shifted up by 36000, so -9000 becomes 27000. Pan is passed
        /// on signed, and unlike ParseStatus this does not set m_GotPositionMessage.
        /// </summary>
        private void ParseMoveStatus(ref List<IPtzControlDriverMessage> Message)
        {
            int i = 3;

            int Pan = 0;
            int Tilt = 0;

            Pan |= m_UnescapeData[i];
            i++;
            Pan |= m_UnescapeData[i] << 8;
            i++;
            Pan |= m_UnescapeData[i] << 16;
            i++;
            // Sign extension from bit 23: raw 0xFFDCD8 becomes -9000.
            if ((Pan & 0x00800000) != 0) Pan |= unchecked((int)0xFF000000);

            Tilt |= m_UnescapeData[i];
            i++;
            Tilt |= m_UnescapeData[i] << 8;
            i++;
            Tilt |= m_UnescapeData[i] << 16;
            i++;
            if ((Tilt & 0x00800000) != 0) Tilt |= unchecked((int)0xFF000000);
            if (Tilt < 0)
                Tilt += 36000;

            i += 3;

            if (m_PtzSubId > 0)
                i += 2;

            m_LastAnalog1Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog2Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog3Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog4Pos = m_UnescapeData[i] & 0xFF;
            i++;
            ComputeAnalogPosition();

            m_PtzPositionInfo.PanPosition = Pan;
            m_PtzPositionInfo.TiltPosition = Tilt;
            m_PtzPositionInfo.ZoomPosition = m_LastPreciseZoom;
            m_PtzPositionInfo.FocusPosition = m_LastPreciseFocus;
            m_PtzPositionInfo.IrisPosition = m_LastPreciseIris;

            // All five messages share the frame's start timestamp. Zoom, focus and iris carry
            // full-scale values, or a negative value when unknown.
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.PanPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = Pan });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.TiltPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = Tilt });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.ZoomPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseZoom });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.FocusPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseFocus });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.IrisPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseIris });
            m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, "Receive move status from PTCR1000 - pan: {0}, tilt: {1}, analog1: {2}, analog2: {3}, analog3: {4}, analog4: {5}", 
                            Pan, Tilt, m_LastAnalog1Pos, m_LastAnalog2Pos, m_LastAnalog3Pos, m_LastAnalog4Pos);
        }

        /// <summary>
        /// Status reply layout: pan 3-5, tilt 6-8 (decoded as in ParseMoveStatus), alarm bytes 9
        /// and 10, a flag byte at 11 whose bit 7 means continuous pan, then analog readings 12-15.
        /// It also sets m_GotPositionMessage, which turns on the position features.
        /// </summary>
        private void ParseStatus(ref List<IPtzControlDriverMessage> Message)
        {
            int i = 3;

            int Pan = 0;
            int Tilt = 0;

            Pan |= m_UnescapeData[i];
            i++;
            Pan |= m_UnescapeData[i] << 8;
            i++;
            Pan |= m_UnescapeData[i] << 16;
            i++;
            if ((Pan & 0x00800000) != 0) Pan |= unchecked((int)0xFF000000);

            Tilt |= m_UnescapeData[i];
            i++;
            Tilt |= m_UnescapeData[i] << 8;
            i++;
            Tilt |= m_UnescapeData[i] << 16;
            if ((Tilt & 0x00800000) != 0) Tilt |= unchecked((int)0xFF000000);
            if (Tilt < 0)
                Tilt += 36000;
            i++;

            byte alarm1 = m_UnescapeData[i];
            i++;
            byte alarm2 = m_UnescapeData[i];
            // Bit 3 or bit 2 in either alarm byte sets m_IsPtzFaulty. In this class only PtzReset
            // clears the flag again.
            if (((alarm1 & 0x08) > 0) || ((alarm2 & 0x08) > 0))
            {
                m_IsPtzFaulty = true;
            }
            if (((alarm1 & 0x04) > 0) || ((alarm2 & 0x04) > 0))
            {
                m_IsPtzFaulty = true;
            }

            i++;
            bool isPanContinous = ((m_UnescapeData[i] & 0x80) != 0);
            // With continuous pan, the cw and ccw choices are removed from setsoftlimit. This runs
            // only when the bit changes, and not in camera-only mode, where the command was never
            // registered.
            if (isPanContinous != m_PanContinous && !m_CameraOnly)
            {
                m_PanContinous = isPanContinous;

                List<String> availableValues = new List<String>();
                if (!m_PanContinous)
                {
                    availableValues.Add(ARG_AXIS_PAN_CW);
                    availableValues.Add(ARG_AXIS_PAN_CCW);
                }
                availableValues.Add(ARG_AXIS_TILT_UP);
                availableValues.Add(ARG_AXIS_TILT_DOWN);

                UpdateCustomCommand(new CustomPtzCommandInfo()
                {
                    CommandName = "setsoftlimit",
                    CmdCategory = PtzCustomCommandCategory.Maintenance,
                    GenerateDelegate = SetSoftLimit,
                    Arguments = new Dictionary<string, IPtzCustomCommandArg>
                    {
                        { ARGUMENT_AXIS, new PtzCustomArgEnum(ARGUMENT_AXIS, availableValues) }
                    }
                });
                
            }

            i++;
            m_LastAnalog1Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog2Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog3Pos = m_UnescapeData[i] & 0xFF;
            i++;
            m_LastAnalog4Pos = m_UnescapeData[i] & 0xFF;
            i++;
            ComputeAnalogPosition();

            m_PtzPositionInfo.PanPosition = Pan;
            m_PtzPositionInfo.TiltPosition = Tilt;
            m_PtzPositionInfo.ZoomPosition = m_LastPreciseZoom;
            m_PtzPositionInfo.FocusPosition = m_LastPreciseFocus;
            m_PtzPositionInfo.IrisPosition = m_LastPreciseIris;

            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.PanPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = Pan });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.TiltPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = Tilt });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.ZoomPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseZoom });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.FocusPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseFocus });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.IrisPositionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = m_LastPreciseIris });

            m_GotPositionMessage = true;
        }

        /// <summary>
        /// Takes each function's reading from the first channel mapped to it, or -1 if none is. It
        /// then reconciles the stored precise values with those readings.
        /// </summary>
        private void ComputeAnalogPosition()
        {
            int zoomPos = -1;
            int focusPos = -1;
            int irisPos = -1;

            if (m_Analog1 == AnalogType.Zoom)
                zoomPos = m_LastAnalog1Pos;
            else if (m_Analog2 == AnalogType.Zoom)
                zoomPos = m_LastAnalog2Pos;
            else if (m_Analog3 == AnalogType.Zoom)
                zoomPos = m_LastAnalog3Pos;
            else if (m_Analog4 == AnalogType.Zoom)
                zoomPos = m_LastAnalog4Pos;

            if (m_Analog1 == AnalogType.Focus)
                focusPos = m_LastAnalog1Pos;
            else if (m_Analog2 == AnalogType.Focus)
                focusPos = m_LastAnalog2Pos;
            else if (m_Analog3 == AnalogType.Focus)
                focusPos = m_LastAnalog3Pos;
            else if (m_Analog4 == AnalogType.Focus)
                focusPos = m_LastAnalog4Pos;

            if (m_Analog1 == AnalogType.Iris)
                irisPos = m_LastAnalog1Pos;
            else if (m_Analog2 == AnalogType.Iris)
                irisPos = m_LastAnalog2Pos;
            else if (m_Analog3 == AnalogType.Iris)
                irisPos = m_LastAnalog3Pos;
            else if (m_Analog4 == AnalogType.Iris)
                irisPos = m_LastAnalog4Pos;

            // Each check compares the stored value, rescaled to a byte, with the fresh reading,
            // and replaces it on a mismatch or when it is unset (negative). The rebuild adds 127
            // (MAX_ANALOG_SPEED) for rounding, half of 255.
            if ((m_LastPreciseZoom < 0) || ((((m_LastPreciseZoom * MAX_PAN_TILT_SPEED) + 0x7FFF) / 0xFFFF) != zoomPos))
                m_LastPreciseZoom = (zoomPos * 0xFFFF + MAX_ANALOG_SPEED) / MAX_PAN_TILT_SPEED;
            // The same check is applied to focus and iris. Example: a reading of 130 rebuilds to
            // (130*65535+127)/255 = 33410, which is 130*257, while a stored 32768 survives a
            // reading of 128. With no mapped channel the reading is -1, and the rebuild gives
            // (-65535+127)/255 = -256, which stays negative and so still reads as unset.
            if ((m_LastPreciseFocus < 0) || ((((m_LastPreciseFocus * MAX_PAN_TILT_SPEED) + 0x7FFF) / 0xFFFF) != focusPos))
                m_LastPreciseFocus = (focusPos * 0xFFFF + MAX_ANALOG_SPEED) / MAX_PAN_TILT_SPEED;
            if ((m_LastPreciseIris < 0) || ((((m_LastPreciseIris * MAX_PAN_TILT_SPEED) + 0x7FFF) / 0xFFFF) != irisPos))
                m_LastPreciseIris = (irisPos * 0xFFFF + MAX_ANALOG_SPEED) / MAX_PAN_TILT_SPEED;
        }

        /// <summary>
        /// Soft-limit reply: four 24-bit little-endian signed values in the order right pan, left
        /// pan, up tilt, down tilt. Each is reported as its own message; none is stored in the
        /// limit fields.
        /// </summary>
        private void ParseSoftLimits(ref List<IPtzControlDriverMessage> Message)
        {
            int i = 3;

            int PanRight = 0;
            int PanLeft = 0;
            int TiltUp = 0;
            int TiltDown = 0;

            PanRight |= m_UnescapeData[i];
            i++;
            PanRight |= m_UnescapeData[i] << 8;
            i++;
            PanRight |= m_UnescapeData[i] << 16;
            i++;
            if ((PanRight & 0x00800000) != 0) PanRight |= unchecked((int)0xFF000000);

            PanLeft |= m_UnescapeData[i];
            i++;
            PanLeft |= m_UnescapeData[i] << 8;
            i++;
            PanLeft |= m_UnescapeData[i] << 16;
            i++;
            if ((PanLeft & 0x00800000) != 0) PanLeft |= unchecked((int)0xFF000000);

            TiltUp |= m_UnescapeData[i];
            i++;
            TiltUp |= m_UnescapeData[i] << 8;
            i++;
            TiltUp |= m_UnescapeData[i] << 16;
            i++;
            if ((TiltUp & 0x00800000) != 0) TiltUp |= unchecked((int)0xFF000000);

            TiltDown |= m_UnescapeData[i];
            i++;
            TiltDown |= m_UnescapeData[i] << 8;
            i++;
            TiltDown |= m_UnescapeData[i] << 16;
            i++;
            if ((TiltDown & 0x00800000) != 0) TiltDown |= unchecked((int)0xFF000000);

            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.RightPanRangeReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = PanRight });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.LeftPanRangeReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = PanLeft });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.UpTiltRangeReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = TiltUp });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.DownTiltRangeReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = TiltDown });
        }

        /// <summary>
        /// Version reply: five bytes starting at index 3. Model is "M1.M2" with M2 in two digits,
        /// so 1 and 5 give "1.05". Driver is "D1-D2-D3" with two digits each, so 3, 7 and 12 give
        /// "03-07-12". The model string is reported as both the pan and the tilt version.
        /// </summary>
        private void ParseVersion(ref List<IPtzControlDriverMessage> Message)
        {
            int i = 3;

            int M1 = 0;
            int M2 = 0;
            int D1 = 0;
            int D2 = 0;
            int D3 = 0;

            M1 = m_UnescapeData[i]; 
            i++;

            M2 = m_UnescapeData[i];
            i++;

            D1 = m_UnescapeData[i];
            i++;

            D2 = m_UnescapeData[i];
            i++;

            D3 = m_UnescapeData[i];
            i++;

            String modelVersion = String.Format("{0}.{1:D2}", M1, M2);

            String driverVersion = String.Format("{0:D2}-{1:D2}-{2:D2}", D1, D2, D3);

            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.PanVersionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = modelVersion });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.TiltVersionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = modelVersion });
            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.ProtocolVersionReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = driverVersion });
        }

        /// <summary>
        /// Label reply: byte 3 holds the payload id in its low six bits and the parameter flag in
        /// bit 6, byte 4 holds the preset or parameter id, and the label runs up to the checksum.
        /// The label length is the decoded length minus 7 (lead, address, opcode, two ids,
        /// checksum, ETX). Id 0xFF leaves the name null, and so does a label longer than 20 bytes,
        /// because BlockCopy then throws.
        /// </summary>
        private void ParsePayloadPresetParameterLabel(ref List<IPtzControlDriverMessage> message)
        {
            int payloadId = m_UnescapeData[3] & 0x3F;
            int isParameter = m_UnescapeData[3] & 0x40;
            int presetId = m_UnescapeData[4];
            string presetname = null;

            if (m_UnescapeData[4] != 0xFF)
            {
                try
                {
                    byte[] label = new byte[20];
                    Buffer.BlockCopy(m_UnescapeData, 5, label, 0, (m_UsedIncommingData - 7));
                    // filter non printable characters
                    for (int j = 0; j < 20; j++)
                    {
                        // Non-printable bytes become NUL. Trim strips NULs only at the ends, so
                        // NULs inside the label stay in the string.
                        if (label[j] != 0)
                        {
                            if ((label[j] < 0x20) || (label[j] > 0x7F))
                                label[j] = 0;
                        }
                    }

                    presetname = System.Text.Encoding.ASCII.GetString(label);

                    // "Space" will not be trimmed in the beginning and ending
                    presetname = presetname.Trim((char)(00));
                }
                catch
                {
                }
            }

            if (isParameter == 0)
            {
                message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.PresetLabelReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = new List<object> { payloadId, presetId, presetname } });
            }
            else
            {
                message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.ParameterLabelReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = new List<object> { payloadId, presetId, presetname } });
            }
        }

        /// <summary>
        /// Value reply: payload id in the low six bits of byte 3 and parameter id at byte 4. The
        /// current and maximum values follow as 16-bit values at offsets 5 and 7, in BitConverter's
        /// host byte order. Id 0xFF reports both values as 0.
        /// </summary>
        private void ParsePayloadParameterValue(ref List<IPtzControlDriverMessage> Message)
        {
            int payloadId = m_UnescapeData[3] & 0x3F;
            int parameterId = m_UnescapeData[4];
            UInt16 parameterValue = 0;
            UInt16 maximumPossibleValue = 0;


            // package may return with invalid valueid with content 0xff
            if (m_UnescapeData[4] != 0xFF)
            {
                try
                {
                    parameterValue = BitConverter.ToUInt16(m_UnescapeData, 5);
                    maximumPossibleValue = BitConverter.ToUInt16(m_UnescapeData, 7);
                }
                catch
                { }
            }

            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.ParameterValueReceived, m_Timestamp = m_MessageStartTimestamp, m_Value = new List<object> { payloadId, parameterId, parameterValue, maximumPossibleValue } });
        }

        /// <summary>
        /// Reads the functions byte from index 3, or from 13 when the sub id is nonzero, and posts
        /// SupportedFunctionsRead with value 0.
        /// </summary>
        private void ParseSupportedFunctions(ref List<IPtzControlDriverMessage> Message)
        {
            int Functions = 0;

            if (m_PtzSubId == 0)
            {
                Functions = m_UnescapeData[3];
            }
            else
            {
                Functions = m_UnescapeData[13];
            }

            Message.Add(new Ptcr1000ControlerMessage { m_MessageType = IPtzControlDriverMessageType.SupportedFunctionsRead, m_Timestamp = m_MessageStartTimestamp, m_Value = 0 });
        }

        /// <summary>
        /// Forwarding rule for serial replies. A frame whose raw opcode byte is in the forbidden
        /// set passes only if a grant for that opcode is pending, and it consumes that grant; all
        /// other frames always pass. Passing frames are copied raw (escaped, lead byte included)
        /// into a pooled CommandBuffer and queued.
        /// </summary>
        private void FilterMessage()
        {
            bool valid = true;

            lock (m_LockFilter)
            {
                if (m_FilterForbiddenNetMessage.Contains(m_IncommingData[2]))
                {
                    valid = false;
                    for (int i = 0; i < m_FilterGrantedForbiddenNetMessage.Count; i++)
                    {
                        if (m_FilterGrantedForbiddenNetMessage[i] == m_IncommingData[2])
                        {
                            m_FilterGrantedForbiddenNetMessage.RemoveAt(i);
                            valid = true;
                            break;
                        }
                    }
                }

                if (valid == true)
                {
                    CommandBuffer buffer = CommandBufferPool.GetInstance().BufferPool.Checkout();
                    buffer.ValidSize = m_RawIncommingDataSize;
                    Buffer.BlockCopy(m_IncommingData, 0, buffer.Buffer, 0, m_RawIncommingDataSize);
                    m_FilterMessageToReturn.Enqueue(buffer);
                }
            }
        }

        /// <summary>
        /// Scans frames from the network side for requests with a forbidden opcode. STX resets the
        /// buffer and is then stored at index 0, so the opcode sits at index 2, as in serial
        /// replies. On ETX with more than two bytes collected, a forbidden opcode adds a grant,
        /// dropping the oldest first when more than five are pending.
        /// </summary>
        public void ProcessIncomingNetData(byte[] data, uint dataLen)
        {
            for (int i = 0; i < dataLen; i++)
            {
                if (data[i] == STX_CHAR)
                {
                    m_UsedIncommingNetData = 0;
                }

                else if (data[i] == ETX_CHAR)
                {
                    m_IncommingNetData[m_UsedIncommingNetData] = data[i];
                    if (m_UsedIncommingNetData > 2)
                    {
                        lock (m_LockFilter)
                        {
                            if (m_FilterForbiddenNetMessage.Contains(m_IncommingNetData[2]))
                            {
                                if (m_FilterGrantedForbiddenNetMessage.Count > m_FilterGrantedForbiddenNetMessageMaxLength)
                                {
                                    m_FilterGrantedForbiddenNetMessage.RemoveAt(0);
                                }
                                m_FilterGrantedForbiddenNetMessage.Add(m_IncommingNetData[2]);
                                if (m_LogLevel > 0)
                                {
                                    m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, string.Format("ProcessIncomingNetData: Add to granted: {0} - FilterGrantedForbiddenNetMessage: {1}",
                                                                                                                    StringUtility.ToHexString(data, (int)dataLen), m_FilterGrantedForbiddenNetMessage.Count));
                                }
                            }
                        }
                    }
                    m_UsedIncommingNetData = 0;
                    continue;
                }
                m_IncommingNetData[m_UsedIncommingNetData] = data[i];
                m_UsedIncommingNetData++;
                // Restarts assembly if 256 bytes arrive without an ETX.
                if (m_UsedIncommingNetData >= m_IncommingNetData.Length)
                {
                    m_UsedIncommingNetData = 0;
                }
            }
        }

        /// <summary>
        /// Returns one queued frame, or null when the queue is empty. The buffer comes from the
        /// pool via FilterMessage.
        /// </summary>
        public CommandBuffer GetMessageData()
        {
            CommandBuffer returnValue = null;
            lock (m_LockFilter)
            {
                if (m_FilterMessageToReturn.Count > 0)
                {
                    returnValue = m_FilterMessageToReturn.Dequeue();
                    if (m_LogLevel > 0)
                    {
                        m_IonLogger.Log(TraceModule.Ptcr, TraceLevel.Notice, string.Format("GetMessageData: {0} - FilterMessageToReturn: {1} - FilterGrantedForbiddenNetMessage: {2}",
                                                                                                        StringUtility.ToHexString(returnValue.Buffer, returnValue.ValidSize), m_FilterMessageToReturn.Count, m_FilterGrantedForbiddenNetMessage.Count));
                    }
                }
            }
            return returnValue;
        }

        #endregion
    }
}
