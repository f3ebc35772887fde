/*
 * Drives a serial zoom-and-focus lens by formatting ASCII commands wrapped in '#' and a carriage
 * return, and by parsing replies that begin with '$' (acknowledged) or '!' (error) and end with a
 * '>' prompt. Focus, position and version requests come back to the caller as pooled command
 * buffers. Zoom is handled differently: a background thread takes commands from a blocking queue
 * and writes them straight to the serial line through SendDataToSerialAction. ProcessIncomingData
 * gathers reply bytes across calls, and each completed reply updates the shared m_PtzPositionInfo
 * zoom or focus value. The zoom thread reads that value to choose between moving the optical lens
 * and applying digital zoom on VideoSensor. Initialize starts that thread, and Shutdown stops it
 * by clearing the running flag and queueing an empty command to wake it.
 */
using Ion.Services.Media.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using Ion.Services.Ports.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Implements the driver, imaging and base PTZ contracts for a lens that only zooms and
    /// focuses; most pan, tilt, preset and iris members return null, zero or false.
    /// </summary>
    public class CzM007 : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
        /// <summary>
        /// Read-only message handed back by ProcessIncomingData; its public fields are filled by
        /// object initializers in ProcessMessage and exposed through the interface properties.
        /// </summary>
        protected class CzM007ControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            public Object m_Value;

            public IPtzControlDriverMessageType MessageType
            {
                get { return m_MessageType; }
            }

            public DateTime TimeStamp
            {
                get { return m_Timestamp; }
            }

            public Object Value
            {
                get { return m_Value; }
            }
        }

        /// <summary>
        /// Immutable command: Instruction is a composite format string, and Param is the value
        /// placed in its {0} slot when ToString builds the wire text.
        /// </summary>
        private readonly struct CzM007Command
        {
            public string Instruction { get; }
            public double Param { get; }

            public CzM007Command(string commandInstruction, double param)
            {
                Instruction = commandInstruction;
                Param = param;
            }
     
            /// <summary>
            /// Param -1 marks a command with no parameter; instructions without a {0} slot ignore
            /// it when formatted, so StopAllActions becomes "#/MPSfv" followed by a carriage
            /// return.
            /// </summary>
            public CzM007Command(string commandInstruction) : this(commandInstruction, -1) { }

            public override string ToString()
            {
                // Invariant culture keeps the decimal point a dot whatever the host locale, e.g.
                // ZoomInAction with Param 1.5 becomes "/MPAv 12800, e, 1.5" before the start and
                // end characters are added.
                var decorateInstruction = string.Format(CultureInfo.InvariantCulture, Instruction, Param);
                return START_OF_COMMAND_CHARACTER + decorateInstruction + END_OF_COMMAND_CHARACTER;
            }
        }

        /// <summary>
        /// Command templates; the continuous zoom actions target 12800 and 200 and the focus
        /// actions 9800 and 300, the same values as the MAX and MIN range constants, with the speed
        /// placed in {0}.
        /// </summary>
        private readonly struct CommandInstruction
        {
            public const string ZoomInAction = "/MPAv 12800, e, {0}";
            public const string ZoomOutAction = "/MPAv 200, e, {0}";
            public const string FocusNearAction = "/MPAf 9800, e, {0}";
            public const string FocusFarAction = "/MPAf 300, e, {0}";
            public const string GotoZoom = "/MPAv {0}, e";
            public const string GotoFocus = "/MPAf {0}, e";
            /// <summary>
            /// ProcessMessage recognises replies by the text before the first space of these query
            /// strings, so editing them also changes how responses are matched.
            /// </summary>
            public const string GetZoomUnit = "/GMSv[2] 1";
            public const string GetFocusUnit = "/GMSf[2] 1";
            public const string StopAllActions = "/MPSfv";
            public const string GetVersion = "q/MID0[1] 1";
            /// <summary>
            /// Empty instruction used to wake the zoom thread; when the thread is idle it just
            /// sleeps, but if it arrives during a repeated zoom it becomes prevCmd and the default
            /// case sends a stop.
            /// </summary>
            public const string None = "";
        }


        /// <summary>
        /// Reply state for the bytes being parsed: NONE until the first '$' or '!' of a reply is
        /// seen, and reset to NONE by ProcessMessage.
        /// </summary>
        private enum CzM007CommandStatus : int
        {
            ACK = 0,
            ERR,
            NONE
        }

        private const byte CMD_ERR_CHARACTER = (byte)'!';
        private const byte CMD_ACK_CHARACTER = (byte)'$';
        private const byte CMD_PROMPT_CHARACTER = (byte)'>';
        private const string RESPONSE_END_LINE = "\r\n";
        /// <summary>
        /// Capacity of m_IncomingData; reply bytes beyond 128 that arrive before the prompt are
        /// dropped.
        /// </summary>
        private const int RESPONSE_MESSAGE_LENGTH = 128;
        /// <summary>
        /// Pause in milliseconds between zoom thread passes; MaxZoomSpeed and MaxFocusSpeed also
        /// return this value (100), so it enters the speed scaling too.
        /// </summary>
        private const int THREAD_WAIT_PERIOD = 100;
        private const ushort MIN_ABSOLUTE_ZOOM_VALUE = 200;
        private const ushort MAX_ABSOLUTE_ZOOM_VALUE = 12800;
        private const ushort MIN_ABSOLUTE_FOCUS_VALUE = 300;
        private const ushort MAX_ABSOLUTE_FOCUS_VALUE = 9800;
        private const string START_OF_COMMAND_CHARACTER = "#";
        private const string END_OF_COMMAND_CHARACTER = "\r";
        /// <summary>
        /// Speed divisors: a requested speed s becomes s*100/1500 for zoom and s*100/1000 for
        /// focus, e.g. 15 gives 1.0 for zoom and 10 gives 1.0 for focus.
        /// </summary>
        private const int ZOOM_SPEED_SCALING_FACTOR = 1500;
        private const int FOCUS_SPEED_SCALING_FACTOR = 1000;
        /// <summary>
        /// Multiplier that turns the zoom command's speed Param into a digital zoom step for
        /// VideoSensor, e.g. 1.0 gives 2000 and the 0.11 minimum gives 220.
        /// </summary>
        private const int DIGITAL_ZOOM_SCALING = 2000;
        /// <summary>
        /// Lower bound on any computed motor speed, so a speed of 0 or 1 (1*100/1500 is about
        /// 0.067) still moves at 0.11.
        /// </summary>
        private const double MIN_MOTOR_SPEED = 0.11;

        //This member holds the incoming serial string
        private readonly byte[] m_IncomingData = new byte[RESPONSE_MESSAGE_LENGTH];
        /// <summary>
        /// Number of bytes stored for the reply in progress; it survives between
        /// ProcessIncomingData calls, so a reply split across serial reads is joined.
        /// </summary>
        private int m_UsedIncomingData = 0;
        /// <summary>
        /// Persists across calls for the same reason as m_UsedIncomingData, so the status byte and
        /// the prompt may come in different reads.
        /// </summary>
        CzM007CommandStatus m_ResultType = CzM007CommandStatus.NONE;
        /// <summary>
        /// Set once any reply ends with a prompt, acknowledged or not, and reported through
        /// SupportsPositionQuerying.
        /// </summary>
        private bool m_GotPositionMessage = false;

        /// <summary>
        /// Reported by PtzId; stays 1 until Initialize sets it.
        /// </summary>
        private uint m_PtzId = 1;

        /// <summary>
        /// Guards a single zoom thread: set only after a successful start, cleared by Shutdown, and
        /// read by the thread loop and its stop handler.
        /// </summary>
        private bool m_CzM007ZoomThreadRunning = false;
        private int m_CzM007ZoomThreadId = -1;

        private readonly IThreadManager m_ThreadManager;

        /// <summary>
        /// Zoom and Shutdown add to this queue; CzM007ZoomThread is its only consumer.
        /// </summary>
        private readonly BlockingCollection<CzM007Command> m_ZoomCommandQueue = new BlockingCollection<CzM007Command>();

        public static ushort MinZoomValue
        {
            get { return MIN_ABSOLUTE_ZOOM_VALUE; }
        }

        public static ushort MaxZoomValue
        {
            get { return MAX_ABSOLUTE_ZOOM_VALUE; }
        }

        public static ushort MinFocusValue
        {
            get { return MIN_ABSOLUTE_FOCUS_VALUE; }
        }

        public static ushort MaxFocusValue
        {
            get { return MAX_ABSOLUTE_FOCUS_VALUE; }
        }


        /// <summary>
        /// Used for digital zoom; the zoom thread reads PreciseZoom on every zoom-out pass and
        /// calls GotoPosition once optical zoom is at its maximum, so it has to be set before
        /// zooming.
        /// </summary>
        public ICommonVideoSensor VideoSensor { get; set; }
        /// <summary>
        /// Receives the source name, buffer and valid length for every command written directly by
        /// SendSerialCommand; it has to be set before any zoom command is issued.
        /// </summary>
        public Action<string, byte[], int> SendDataToSerialAction { get; set; }

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Gets the shared thread manager used later by Initialize and Shutdown, and registers the
        /// driver's property names with the base class.
        /// </summary>
        public CzM007(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool) : base("ptz.czm007", source, BufferListPool, BufferPool)
        {
            m_ThreadManager = ThreadManager.GetInstance();

            AddPropertyRegInfo("HighestProgrammablePresetId");
            AddPropertyRegInfo("MaximumNumberOfPresets");
            AddPropertyRegInfo("MaximumNumberOfPresetTours");
            AddPropertyRegInfo("MaxZoomSpeed");
            AddPropertyRegInfo("MaxFocusSpeed");
            AddPropertyRegInfo("MaxPanSpeed");
            AddPropertyRegInfo("MaxTiltSpeed");
            AddPropertyRegInfo("LowerPresetId");
            AddPropertyRegInfo("HigherPresetId");
            AddPropertyRegInfo("HomePositionSupported");
            AddPropertyRegInfo("EFlipSupported");
            AddPropertyRegInfo("ReverseSupported");
            AddPropertyRegInfo("AuxiliarySupported");
            AddPropertyRegInfo("MaximumNumberOfAuxiliary");
            AddPropertyRegInfo("AnalogTypes");
            AddPropertyRegInfo("SupportsPositionQuerying");
        }

        public void Initialize(int ptzId, int ptzSubId)
        {
            // Convert.ToUInt32 throws an OverflowException for a negative ptzId, before any thread
            // is started.
            m_PtzId = Convert.ToUInt32(ptzId);

            // The thread is started only while the flag is false; if StartThread fails the flag
            // stays false, so a later call tries again.
            if (!m_CzM007ZoomThreadRunning)
            {
                // Registers CzM007ZoomThread with the system pool and StopCzM007ZoomHandler as its
                // stop handler; Shutdown needs the returned id.
                m_CzM007ZoomThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "CzM007ZoomThread",
                new ThreadStart(CzM007ZoomThread),
                false,
                 StopCzM007ZoomHandler);

                if (m_ThreadManager.StartThread(m_CzM007ZoomThreadId) == false)
                {
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_ERROR, "CzM007Zoom::Initialize: Failed to start the CzM007Zoom Thread");
                    return;
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_INFO, "CzM007Zoom::Initialize: CzM007Zoom Thread successfully launched");
                }

                // Set only after a successful start, so Shutdown does nothing but log a warning
                // when the thread never ran.
                m_CzM007ZoomThreadRunning = true;
            }
        }

        public override void Shutdown()
        {
            if (m_CzM007ZoomThreadRunning == true)
            {
                // The flag is cleared first so the thread exits at its next loop check; the queued
                // empty command unblocks TryTake, which otherwise waits forever while the thread
                // is idle.
                m_CzM007ZoomThreadRunning = false;
                m_ZoomCommandQueue.Add(new CzM007Command(CommandInstruction.None));
                // Waits for the thread with a timeout of 5000 before discarding its id.
                m_ThreadManager.StopThread(m_CzM007ZoomThreadId, 5000);
                m_CzM007ZoomThreadId = -1;

                IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_INFO, "CzM007Zoom::Shutdown: CzM007Zoom Thread successfully stopped");
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_WARN, "CzM007Zoom::Shutdown: m_CzM007ZoomThreadRunning wasn't true");
            }
        } //Shutdown

        /// <summary>
        /// Only zoom and focus are advertised, matching the commands this driver builds.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get { return PtzFeatures.Zoom | PtzFeatures.Focus; }
        }

        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get { return PtzMoveOptions.RelativeZoom | PtzMoveOptions.RelativeFocus | PtzMoveOptions.ContinuousZoom | PtzMoveOptions.ContinuousFocus; }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get { return ImagingFeatures.Focus | ImagingFeatures.AutomaticFocus; }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get { return ImagingMoveOptions.RelativeFocus | ImagingMoveOptions.ContinuousFocus; }
        }

        public PtzProtocol Protocol
        {
            get { return PtzProtocol.czm007; }
        }

        public int PtzId
        {
            get { return (int) m_PtzId; }
        }

        public int PtzSubId
        {
            get { return 0; }
        }

        public string Addon => string.Empty;

        [PropertyAttribute(
        ComponentAttributeName = "#.highestprogrammablepresetid",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            get { return 0; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.maxnumberofpresets",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaximumNumberOfPresets
        {
            get { return 0; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.maxnumberofpresettours",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.maxzoomspeed",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaxZoomSpeed
        {
            // Also used as the speed numerator in Zoom and Focus, so changing it changes every
            // computed motor speed.
            get { return THREAD_WAIT_PERIOD; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.maxfocusspeed",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaxFocusSpeed
        {
            get { return THREAD_WAIT_PERIOD; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.lowerpresetid",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int LowerPresetId
        {
            get { return 0; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.higherpresetid",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int HigherPresetId
        {
            get { return 0; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.homesupported",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public bool HomePositionSupported
        {
            get { return false; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.eflipsupported",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public bool EFlipSupported
        {
            get { return false; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.reversesupported",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public bool ReverseSupported
        {
            get { return false; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.auxiliarysupported",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public bool AuxiliarySupported
        {
            get { return false; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.auxiliarycount",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaximumNumberOfAuxiliary
        {
            get { return 0; }
        }


        [PropertyAttribute(
        ComponentAttributeName = "#.supportspositionquerying",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public bool SupportsPositionQuerying
        {
            // False until the first reply has been parsed by ProcessMessage.
            get { return m_GotPositionMessage; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.interfaceused",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public virtual PtzInterface InterfaceUsed
        {
            get { return PtzInterface.serialport; }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.maxpanspeed",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaxPanSpeed
        {
            // The setter discards values and the getter always returns 0.
            get { return 0; }
            set { }
        }

        [PropertyAttribute(
        ComponentAttributeName = "#.maxtiltspeed",
        IsPublic = true,
        ReadAccess = 1,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// This and the following single-buffer operations return null, so callers receive nothing
        /// to send.
        /// </summary>
        public IPtzCommandBuffer SetHomePosition()
        {
            return null;
        }

        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }

        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            return null;
        }

        public IPtzCommandBuffer SetPreset(int presetId)
        {
            return null;
        }

        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            return null;
        }

        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            return null;
        }

        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }

        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }

        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }

        /// <summary>
        /// The keypad, autofocus and iris methods likewise return null instead of a list.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }

        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }

        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }

        public PtzCommandBufferList AutoIris()
        {
            return null;
        }

        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }

        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int speed)
        {
            return null;
        }

        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommand, int zoomSpeed)
        {
            // Pan and tilt arguments are not acted on; Zoom returns an empty list because it
            // writes to the serial line itself.
            DebugConsole("Zoom: " + zoomCommand.ToString());
            return Zoom(zoomCommand, zoomSpeed);
        }

        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommand, int zoomSpeed, PtzFocusCommand focusCommand, int focusSpeed, PtzIrisCommand irisCommand, int irisSpeed)
        {
            // Zoom contributes no buffers, so the result holds only the focus buffers copied from
            // Focus's list.
            var ret_val = m_CmdListPool.Checkout();

            DebugConsole("Zoom: " + zoomCommand.ToString() + ", Focus: " + focusCommand.ToString());

            ret_val.AddRange(Zoom(zoomCommand, zoomSpeed));
            ret_val.AddRange(Focus(focusCommand, focusSpeed));

            return ret_val;
        }

        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int speed)
        {
            // Example: speed 30 gives 30*100/1500 = 2.0, while speed 0 gives 0 and is raised to
            // 0.11.
            var relSpeed = speed * (double)MaxZoomSpeed / ZOOM_SPEED_SCALING_FACTOR;
            relSpeed = Math.Max(relSpeed, MIN_MOTOR_SPEED);

            // Flags are tested in order, so ZoomInContinuous wins when several flags are set.
            if (zoomCommand.HasFlag(PtzZoomCommand.ZoomInContinuous))
            {
                // Queries the zoom position right away so that a reply can refresh
                // m_PtzPositionInfo.ZoomPosition, which the thread checks against the range
                // limits.
                SendSerialCommand(new CzM007Command("/GMSv[2] 1"));

                // The thread sends the move, not this call, and keeps resending it every pass
                // until another command arrives.
                m_ZoomCommandQueue.Add(new CzM007Command(CommandInstruction.ZoomInAction, relSpeed));
            }
            else if (zoomCommand.HasFlag(PtzZoomCommand.ZoomOutContinuous))
            {
                SendSerialCommand(new CzM007Command("/GMSv[2] 1"));

                // For zoom-out, the thread first removes digital zoom from VideoSensor, repeating
                // each pass, and only then sends the optical move.
                m_ZoomCommandQueue.Add(new CzM007Command(CommandInstruction.ZoomOutAction, relSpeed));
            }
            else if (zoomCommand.HasFlag(PtzZoomCommand.ZoomStop) || zoomCommand.HasFlag(PtzZoomCommand.ZoomIn))
            {
                var stopCmd = new CzM007Command(CommandInstruction.StopAllActions);
                SendSerialCommand(stopCmd);
                // The stop is written at once and also queued, so the thread leaves its repeat
                // mode and sends the stop again.
                m_ZoomCommandQueue.Add(new CzM007Command(CommandInstruction.StopAllActions));
            }

            // Returns a fresh empty list, because all zoom traffic goes through
            // SendDataToSerialAction rather than through returned buffers.
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Unlike Zoom, focus commands are returned as buffers for the caller to send, with no
        /// thread or position limit check involved.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            var ret_val = m_CmdListPool.Checkout();

            // Example: speed 5 gives 5*100/1000 = 0.5; any speed below 1.1 yields less than 0.11
            // and is raised to 0.11.
            var relSpeed = speed * (double)MaxZoomSpeed / FOCUS_SPEED_SCALING_FACTOR;
            relSpeed = Math.Max(relSpeed, MIN_MOTOR_SPEED);

            if (focusCommand.HasFlag(PtzFocusCommand.FocusFarContinuous))
            {
                var cmd = new CzM007Command(CommandInstruction.FocusFarAction, relSpeed);

                ret_val.Add(ConvertCommandToPtzBuffer(cmd));
            }
            else if (focusCommand.HasFlag(PtzFocusCommand.FocusNearContinuous))
            {
                var cmd = new CzM007Command(CommandInstruction.FocusNearAction, relSpeed);
                ret_val.Add(ConvertCommandToPtzBuffer(cmd));
            }
            else if (focusCommand.HasFlag(PtzFocusCommand.FocusStop) || focusCommand.HasFlag(PtzFocusCommand.FocusNear))
            {
                var cmd = new CzM007Command(CommandInstruction.StopAllActions);
                ret_val.Add(ConvertCommandToPtzBuffer(cmd));
            }

            return ret_val;
        }


        /// <summary>
        /// Builds the zoom query buffer for the caller to send; the reply is parsed later by
        /// ProcessIncomingData.
        /// </summary>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            var cmd = new CzM007Command(CommandInstruction.GetZoomUnit);
            
            return ConvertCommandToPtzBuffer(cmd);
        }

        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = LowerPresetId;
            higherPresetId = HigherPresetId;
        }

        /// <summary>
        /// Returns the zoom and focus queries as two buffers; ProcessMessage later tells each reply
        /// apart by the command text in its first line.
        /// </summary>
        public PtzCommandBufferList QueryPosition()
        {
            var cmdList = m_CmdListPool.Checkout();

            var zoomCmd = new CzM007Command(CommandInstruction.GetZoomUnit);
  
            cmdList.Add(ConvertCommandToPtzBuffer(zoomCmd));

            var focusCmd = new CzM007Command(CommandInstruction.GetFocusUnit);
    
            cmdList.Add(ConvertCommandToPtzBuffer(focusCmd));

            return cmdList;
        }

        /// <summary>
        /// Byte-wise parser that keeps state between calls: the first '$' or '!' of a reply sets
        /// the status, other bytes are buffered, and each '&gt;' closes the reply and parses it, so
        /// one chunk can yield several messages.
        /// </summary>
        public void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Stays null when no reply was completed in this chunk.
            decodedMessages = null;
            List<IPtzControlDriverMessage> messageList = new List<IPtzControlDriverMessage>();

            for (int i = 0; i < dataLen; i++)
            {
                //If the first byte received was the command not recognized prompt 
                if (m_ResultType == CzM007CommandStatus.NONE && data[i] == CMD_ERR_CHARACTER)
                {
                    m_ResultType = CzM007CommandStatus.ERR;
                }
                //If the first byte received was the command acknowledge prompt 
                else if (m_ResultType == CzM007CommandStatus.NONE && data[i] == CMD_ACK_CHARACTER)
                {
                    m_ResultType = CzM007CommandStatus.ACK;
                }
                //If the parser encounters a prompt character it means the answer is all there
                else if (data[i] == CMD_PROMPT_CHARACTER)
                {
                    // A prompt with no '$' before it leaves the status at NONE, which
                    // ProcessMessage logs as a camera error.
                    ProcessMessage(ref messageList);
                }
                else
                {
                    // Bytes past the 128-byte buffer are dropped; a '$' or '!' seen after the
                    // status is set is also stored here as data.
                    if (m_UsedIncomingData < m_IncomingData.Length)
                        m_IncomingData[m_UsedIncomingData++] = data[i];
                }
            }

            if (messageList.Count > 0)
            {
                decodedMessages = messageList;
            }
        }

        /// <summary>
        /// Only the Zoom and Focus keys are used; each value in 0..65535 is scaled by GotoZoom or
        /// GotoFocus, and a missing key adds nothing.
        /// </summary>
        public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            var ret_val = m_CmdListPool.Checkout();

            if (Values.TryGetValue(PtzPositionElement.Zoom, out int zoom_final_pos))
            {
                DebugConsole(string.Format("GotoZoom : {0}", zoom_final_pos));
                ret_val.Add(GotoZoom(zoom_final_pos));
            }

            if (Values.TryGetValue(PtzPositionElement.Focus, out int focus_final_pos))
            {
                DebugConsole(string.Format("GotoFocus : {0}", focus_final_pos));
                ret_val.Add(GotoFocus(focus_final_pos));
            }
            return ret_val;
        }

        /// <summary>
        /// Version query; ProcessMessage turns its reply into pan and tilt readings of 0 plus a
        /// serial-number message.
        /// </summary>
        public PtzCommandBufferList QueryVersion()
        {
            var cmdList = m_CmdListPool.Checkout();

            var uptimeCmd = new CzM007Command(CommandInstruction.GetVersion);
            cmdList.Add(ConvertCommandToPtzBuffer(uptimeCmd));

            return cmdList;
        }

        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            // No pan, tilt or step values exist for this lens: the outputs are zeroed and false is
            // returned.
            LeftLimit = RigthLimit = 0;
            return false;
        }

        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = DownLimit = 0;
            return false;
        }

        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = TiltStep = 0;
            return false;
        }

        public int GetIrisTimeout()
        {
            return 0;
        }


        #region "Non-IPtzControlDriver Methods and Properties"

        private IPtzCommandBuffer GotoZoom(int zoom)
        {
            // Maps a caller value in 0..65535 onto the lens zoom range by scaling with
            // MaxZoomValue minus MinZoomValue and then adding MinZoomValue. For example, 32768 gives
            // 32768*12600/65535 = 6300 (integer division), plus 200, so 6500. At 65535 the result
            // is 12600+200 = 12800, which is MAX_ABSOLUTE_ZOOM_VALUE, and nothing here
            // clamps it. The multiplication is done in int, so callers must keep the input within
            // the 0..65535 range.
            var absZoom = (zoom * (MaxZoomValue - MinZoomValue)) / 65535 + MinZoomValue;

            // Example: absZoom 6500 is formatted as "#/MPAv 6500, e" followed by a carriage
            // return.
            var zoomInst = new CzM007Command(CommandInstruction.GotoZoom, absZoom);
            return ConvertCommandToPtzBuffer(zoomInst);
        }


        private IPtzCommandBuffer GotoFocus(int focus)
        {
            // Uses the same scaling as GotoZoom, applied to the focus range. For example, 65535
            // gives 9500+300 = 9800, and 0 gives 300.
            var absoluteFocus = (focus * (MaxFocusValue - MinFocusValue)) / 65535 + MinFocusValue;

            // Example: absoluteFocus 300 is formatted as "#/MPAf 300, e" followed by a carriage
            // return.
            var zoomInst = new CzM007Command(CommandInstruction.GotoFocus, absoluteFocus);
            return ConvertCommandToPtzBuffer(zoomInst);
        }
        /// <summary>
        /// Decodes the whole 128-byte array as ASCII and splits it on CRLF, so unused zero bytes
        /// end up in the last line.
        /// </summary>
        private void ProcessMessage(ref List<IPtzControlDriverMessage> messageList)
        {
            string dataStr = Encoding.ASCII.GetString(m_IncomingData);

            // The status is copied here so the branches below can still use it after the reset.
            CzM007CommandStatus status = m_ResultType;
            var separators = new string[] { RESPONSE_END_LINE };

            var lines = dataStr.Split(separators, StringSplitOptions.None);

            // Buffer, count and status are reset before parsing, so the next reply starts clean
            // even if parsing below throws.
            Array.Clear(m_IncomingData, 0, m_IncomingData.Length);
            m_UsedIncomingData = 0;
            m_ResultType = CzM007CommandStatus.NONE;

            if (status == CzM007CommandStatus.ACK)
            {
                // Fewer than two lines means no value line followed the command line.
                if (lines.Length >= 2)
                {
                    // The first line must contain the query text before its first space, e.g.
                    // "/GMSv[2]" for zoom; the value is read from the second line.
                    if (lines[0].Contains(CommandInstruction.GetZoomUnit.Split(' ')[0]))
                    {
                        // Keeps only digits and dots, e.g. " 6500.4 " becomes "6500.4", which
                        // rounds to 6500.
                        string onlyDigits = Regex.Replace(lines[1], @"[^\d\.]", "");
                        if (!String.IsNullOrWhiteSpace(onlyDigits))
                        {
                            int val = (int)Math.Round(double.Parse(onlyDigits));

                            messageList.Add(new CzM007ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.ZoomRead, m_Timestamp = DateTime.UtcNow, m_Value = val });

                            // Stored in the shared position info that the zoom thread reads for
                            // its limit checks.
                            m_PtzPositionInfo.ZoomPosition = val;

                            DebugConsole("New zoom position: " + val);
                        }
                        else
                        {
                            IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_INFO, "CzM007Zoom::ProcessMessage: Received an empty zoom string " + String.Join(" ", lines));
                        }
                    }
                    else if (lines[0].Contains(CommandInstruction.GetFocusUnit.Split(' ')[0]))
                    {
                        string onlyDigits = Regex.Replace(lines[1], @"[^\d\.]", "");
                        if (!String.IsNullOrWhiteSpace(onlyDigits))
                        {
                            int val = (int)Math.Round(double.Parse(onlyDigits));

                            messageList.Add(new CzM007ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.FocusRead, m_Timestamp = DateTime.UtcNow, m_Value = val });

                            // Stored the same way as zoom, although the zoom thread reads only the
                            // zoom value.
                            m_PtzPositionInfo.FocusPosition = val;

                            DebugConsole("New focus position: " + val);
                        }
                        else
                        {
                            IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_INFO, "CzM007Zoom::ProcessMessage: Received an empty focus string " + String.Join(" ", lines));
                        }
                    }
                    else if (lines[0].Contains(CommandInstruction.GetVersion.Split(' ')[0]))
                    {
                        // A version reply reports pan and tilt as 0 and passes the second line on
                        // as the serial number.
                        messageList.Add(new CzM007ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.PanRead, m_Timestamp = DateTime.UtcNow, m_Value = 0 });
                        messageList.Add(new CzM007ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.TiltRead, m_Timestamp = DateTime.UtcNow, m_Value = 0 });
                        messageList.Add(new CzM007ControlerMessage() { m_MessageType = IPtzControlDriverMessageType.CameraSerialNumber, m_Timestamp = DateTime.UtcNow, m_Value = lines[1] });

                        DebugConsole("Cz version: " + lines[1]);
                    }
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_ERROR, "CzM007Zoom::ProcessMessage: An incomplete message from the camera could not be interpreted.");
                }
            }
            else
            {
                // Anything not acknowledged, including a reply with no status character, is logged
                // as an error, with the first four lines when at least four exist.
                if (lines.Length > 3)
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_ERROR, "CzM007Zoom::ProcessMessage: A command received by the camera caused an error: " + lines[0] + " " + lines[1] + " " + lines[2] + " " + lines[3]);
                else
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_ERROR, "CzM007Zoom::ProcessMessage:A command received by the camera caused an error.");
            }

            // Set for every completed reply, whether it was an error or not.
            m_GotPositionMessage = true;
        }

        private void DebugConsole(string message)
        {
            // Logs only when the base log level is above zero.
            if (m_LogLevel > 0)
                IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_INFO, "CzM007 : {0}", message);
        }

        /// <summary>
        /// CzM007ZoomThread stop handler.
        /// </summary>        
        private bool StopCzM007ZoomHandler(int threadId, Exception exception)
        {
            // The answer depends only on the running flag: true after Shutdown has cleared it,
            // false otherwise.
            if (m_CzM007ZoomThreadRunning == false)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Zoom worker with two modes: idle, where it blocks on the queue, and repeat, where it
        /// polls without waiting and reruns the previous command each 100 ms pass if nothing new
        /// arrived. Each pass in which the optical lens is in charge also sends a zoom query, so
        /// ZoomPosition keeps being refreshed.
        /// </summary>
        private void CzM007ZoomThread()
        {
            bool isNewCommand;
            bool stopQueueing = false;
            bool nextStopQueueing = false;
            bool isCameraMoving = false;
            CzM007Command cmd;
            // Starts as None, so a repeat pass with nothing ever taken falls to the default case
            // and sends a stop.
            var prevCmd = new CzM007Command(CommandInstruction.None);

            while (m_CzM007ZoomThreadRunning == true)
            {
                try
                {
                    if (!stopQueueing)
                    {
                        isNewCommand = true;
                        // Waits with no timeout; Shutdown's empty command is what wakes it when
                        // idle.
                        m_ZoomCommandQueue.TryTake(out cmd, Timeout.Infinite);
                    }
                    else
                    {
                        // Non-blocking: when the queue is empty, isNewCommand is false and cmd
                        // holds the default value, so prevCmd is repeated.
                        isNewCommand = m_ZoomCommandQueue.TryTake(out cmd);                   
                    }

                    // In idle mode an empty or default command is skipped after a pause; in repeat
                    // mode the check falls through so prevCmd runs again.
                    if (cmd.Equals(default(CzM007Command)) || cmd.Instruction == CommandInstruction.None)
                    {
                        if (!stopQueueing)
                        {  
                            Thread.Sleep(millisecondsTimeout: THREAD_WAIT_PERIOD);
                            continue;
                        }
                    }

                    if (isNewCommand)
                    {
                        // Only a command actually taken from the queue replaces prevCmd.
                        prevCmd = cmd;
                    }

                    switch (prevCmd.Instruction)
                    {
                        case CommandInstruction.ZoomInAction:
                            nextStopQueueing = true;

                            // Below the optical maximum the move is resent each pass, e.g.
                            // ZoomPosition 12000 is below 12800, so the optical command is sent.
                            if (m_PtzPositionInfo.ZoomPosition < MaxZoomValue)
                            {
                                isCameraMoving = false;
                                SendSerialCommand(prevCmd);
                            }
                            else
                            {
                                // Increase zoom using digital gain
                                isCameraMoving = true;
                                // Example: Param 1.0 gives a digital step of 2000 for
                                // VideoSensor.GotoPosition, repeated on each pass while in repeat
                                // mode.
                                var zoom = (int)Math.Round(prevCmd.Param * DIGITAL_ZOOM_SCALING);
                                VideoSensor.GotoPosition(true, new Dictionary<VideoSensorCommand, int>() { { VideoSensorCommand.Zoom, zoom } });
                            }

                            break;
                        case CommandInstruction.ZoomOutAction:
                            nextStopQueueing = true;

                            // Digital zoom is removed first: while PreciseZoom is above 0, a
                            // negative step of Param*2000 is sent on each pass.
                            if (VideoSensor.PreciseZoom > 0)
                            {
                                // Decrease zoom using digital gain
                                isCameraMoving = true;
                                var zoom = (int)Math.Round(prevCmd.Param * DIGITAL_ZOOM_SCALING);
                                VideoSensor.GotoPosition(true, new Dictionary<VideoSensorCommand, int>() { { VideoSensorCommand.Zoom, -zoom } });
                            }
                            else
                            {
                                isCameraMoving = false;
                                // With no digital zoom left and the lens above 200, the optical
                                // move is sent once and the thread returns to idle; at 200 nothing
                                // is sent and repeat mode continues.
                                if (m_PtzPositionInfo.ZoomPosition > MinZoomValue)
                                {
                                    nextStopQueueing = false;
                                    SendSerialCommand(prevCmd);
                                }
                            }
                            
                            break;
                        case CommandInstruction.StopAllActions:
                            // A stop leaves repeat mode; isCameraMoving keeps its last value
                            // because only the zoom cases change it.
                            nextStopQueueing = false;

                            SendSerialCommand(prevCmd);
                            break;

                        default:
                            // Any other instruction, including None taken during repeat mode,
                            // sends a stop and returns the thread to idle.
                            nextStopQueueing = false;

                            var stopCmd = new CzM007Command(CommandInstruction.StopAllActions);
                            SendSerialCommand(stopCmd);
                            break;
                    }

                    // Skipped while digital zoom is driving, so no position query is sent in those
                    // passes.
                    if (isCameraMoving == false)
                    {
                        SendSerialCommand(new CzM007Command(CommandInstruction.GetZoomUnit));
                    }

                    // The mode change takes effect only at the end of the pass, so the next
                    // TryTake uses the mode chosen by this command.
                    stopQueueing = nextStopQueueing;
                }
                catch (Exception ex)
                {
                    // stopQueueing is not updated for a pass that throws, so the loop goes on in
                    // the previous pass's mode.
                    IonLogger.GetInstance().Log(TraceModule.IONTM_PORTSERVICE, TraceLevel.IONTL_ERROR, $"CzM007Zoom::CzM007ZoomThread: Unexpected error: {ex}");
                }

                // Pause between passes, which sets the repeat rate to about one command every 100
                // ms plus send time.
                Thread.Sleep(millisecondsTimeout: THREAD_WAIT_PERIOD);    
            }

        }

        private IPtzCommandBuffer ConvertCommandToPtzBuffer(CzM007Command cmd)
        {
            // Encodes the command's wire text as ASCII into a buffer checked out of the base pool.
            var ret_val = m_BufferPool.Checkout();

            var buffer = Encoding.ASCII.GetBytes(cmd.ToString());
            Array.Copy(buffer, ret_val.Buffer, Math.Min(buffer.Length, ret_val.Buffer.Length));
            ret_val.ValidSize = buffer.Length;

            return ret_val;
        }

        private void SendSerialCommand(CzM007Command cmd)
        {
            // Writes a command straight to the serial line instead of returning it; both Zoom and
            // the zoom thread call it, so it can run on either thread.
            var ret_val = ConvertCommandToPtzBuffer(cmd);

            DebugConsole("Send Zoom message: " + BitConverter.ToString(ret_val.Buffer, 0, ret_val.ValidSize));
            SendDataToSerialAction.Invoke(m_Source, ret_val.Buffer, ret_val.ValidSize);
        }

        #endregion
    }
}
