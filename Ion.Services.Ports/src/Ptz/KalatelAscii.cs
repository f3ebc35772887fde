/*
 * Turns pan, tilt, zoom, iris, focus, preset and keypad requests into fixed 7-byte ASCII frames:
 * two parameter characters, a command letter, the three camera id characters and a closing '~'.
 * Each command method checks a list and buffers out of the pools that the constructor hands to the
 * base class, fills every buffer through Message.GetMessage and hands the result to the caller,
 * who owns it from then on. Initialize should run before any command, because every frame except
 * RawCommand's copies the cached id characters it sets. Move scales percentages into a 0..31
 * speed, while zoom, iris and focus send a fixed "01". Query, status, auto and incoming-data
 * members return null or an empty list, and no reply is decoded.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Capabilities are reported through attribute-tagged properties, and commands come back as
    /// pooled buffers or lists for the caller to transmit. No method in this class writes to a
    /// device itself.
    /// </summary>
    public class KalatelAscii : BasePtzControlDriver, IPtzControlDriver, Ion.Services.Media.Common.IImagingFeatures
    {
        #region Constants Strings

        /// <summary>
        /// Each axis has an upper-case letter that starts motion and a lower-case letter that ends
        /// it. CameraPan, CameraTilt, CameraZoom, CameraIris and CameraFocus use the upper-case
        /// letters, and CameraStop uses the lower-case ones. Changing one letter changes only the
        /// frames for that axis and direction.
        /// </summary>
        private const char PanLeftStartCommand       = 'L';
        private const char PanLeftEndCommand        = 'l';
        private const char PanRightStartCommand   = 'R';
        private const char PanRightEndCommand    = 'r';

        private const char TiltDownStartCommand  = 'D';
        private const char TiltDownStopCommand   = 'd';
        private const char TiltUpStartCommand    = 'U';
        private const char TiltUpStopCommand     = 'u';

        private const char ZoomInStartCommand      = 'I';
        private const char ZoomInStopCommand       = 'i';
        private const char ZoomOutStartCommand     = 'O';
        private const char ZoomOutStopCommand      = 'o';

        /// <summary>
        /// Preset uses FindPresetCommand for GotoPreset and uses SetPresetCommand for both
        /// SetPreset and ClearPreset.
        /// </summary>
        private const char FindPresetCommand        = 'E';
        private const char SetPresetCommand         = 'Q';      

        private const char IrisOpenStartCommand      = 'P';
        private const char IrisOpenStopCommand       = 'p';
        private const char IrisCloseStartCommand     = 'C';
        private const char IrisCloseStopCommand       = 'c';

        private const char FocusFarStartCommand      = 'F';
        private const char FocusFarStopCommand       = 'f';
        private const char FocusNearStartCommand     = 'N';
        private const char FocusNearStopCommand       = 'n';

        private const char Cancel = '_';

        #endregion

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Message holds no state and only hosts the static builder. GetMessage never reassigns the
        /// ref argument, so after the call the caller's variable still names the same pooled
        /// buffer, now filled.
        /// </summary>
        public struct Message
        {
            /// <summary>
            /// Builds the fixed 7-byte frame: two parameter characters, one command letter, the
            /// three-digit camera id, then the '~' terminator. The buffer must hold at least 7
            /// bytes. Each char is cast to byte, so only characters below 256 survive unchanged.
            /// </summary>
            public static void GetMessage(char pos1, char pos2, char pos3, char pos4, char pos5, char pos6, ref IPtzCommandBuffer FormatedMessage)
            {
                FormatedMessage.Buffer[0] = (byte)pos1;
                FormatedMessage.Buffer[1] = (byte)pos2;
                FormatedMessage.Buffer[2] = (byte)pos3;
                FormatedMessage.Buffer[3] = (byte)pos4;
                FormatedMessage.Buffer[4] = (byte)pos5;
                FormatedMessage.Buffer[5] = (byte)pos6;
                // The terminator is always added here, so callers never supply it. A RawCommand
                // string that ends in '~' would end up with the character twice, once in its sixth
                // slot and once here.
                FormatedMessage.Buffer[6] = (byte)'~';
                // ValidSize is set on every call. A reused pooled buffer therefore reports exactly
                // seven meaningful bytes, whatever frame it held before.
                FormatedMessage.ValidSize = 7;
            }
        }

        /// <summary>
        /// The driver name and both pools go to the base constructor. The command methods below
        /// check their lists out of m_CmdListPool and their single frames out of m_BufferPool.
        /// </summary>
        public KalatelAscii(
            string source,
            SimpleObjectPool<PtzCommandBufferList> BufferListPool,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool
            )
            : base(
            "ptz.kalatelascii",
            source,
            BufferListPool,
            BufferPool
            )
        {
            // These registrations are plain strings and are not tied to the properties by the
            // compiler. Renaming an attributed property below means changing its string here by
            // hand.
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

        #region SimulatorDriver

        /// <summary>
        /// ptzSubId is ignored, and PtzSubId always reports 0.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId)
        {
            // m_PtzId keeps the full number that was passed in. PtzId returns it even when the
            // three id characters below hold a truncated form, as with 1234 becoming "123".
            m_PtzId = ptzId;
            // The camera id is sent as three decimal characters. 7 becomes "007". Ids above 999
            // give four or more characters and only the first three are used, so 1234 is sent as
            // "123". A negative id such as -5 becomes "0-5".
            string id = m_PtzId.ToString().PadLeft(3, '0');
            // The three characters are cached once so that every frame builder copies them without
            // formatting the id again. Calling Initialize again overwrites them, and later frames
            // address the new id.
            m_Char1PtzId = id[0];
            m_Char2PtzId = id[1];
            m_Char3PtzId = id[2];
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Until Initialize runs, m_PtzId is 1 but the id characters stay "000", so frames address
        /// camera "000" and not "001".
        /// </summary>
        private int m_PtzId = 1;
        private char m_Char1PtzId = '0';
        private char m_Char2PtzId = '0';
        private char m_Char3PtzId = '0';
        /// <summary>
        /// Both maxima default to 120 and act as divisors in Move. If MaxPanSpeed or MaxTiltSpeed
        /// is set to 0, the second scaling step divides an integer by zero and Move throws
        /// DivideByZeroException.
        /// </summary>
        private int m_PanSpeedMax = 120;
        private int m_TiltSpeedMax = 120;
        /// <summary>
        /// No setter is shown for these two fields, so PresetRange, LowerPresetId and
        /// HigherPresetId always report 1 and 255.
        /// </summary>
        private int m_LowerPresetId = 1;
        private int m_HigherPresetId = 255;
        #endregion

#region ImagingFeatures

        /// <summary>
        /// Move uses this value in both scaling steps, so it mostly cancels out. With a max of 200
        /// and pan 50, the steps give 100 and then 3100/200 = 15, the same result as with the
        /// default 120.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxPanSpeed { get { return m_PanSpeedMax; } set { m_PanSpeedMax = value; } }

        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxTiltSpeed { get { return m_TiltSpeedMax; } set { m_TiltSpeedMax = value; } }

        /// <summary>
        /// The constant 1 matches the fixed "01" parameter that CameraZoom and CameraFocus write,
        /// since the frames carry no variable zoom or focus speed.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxZoomSpeed { get { return 1; } }

        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxFocusSpeed { get { return 1; } }

        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int LowerPresetId { get { return m_LowerPresetId; } }

        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            get
            {
                // -1 means no override is set. m_OverridedNumberOfProgrammablePresets is used
                // unchanged when it holds any other value.
                if (m_OverridedNumberOfProgrammablePresets != -1)
                {
                    return m_OverridedNumberOfProgrammablePresets;
                }
                else
                {
                    return m_HigherPresetId;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HigherPresetId { get { return m_HigherPresetId; } }

        /// <summary>
        /// This is fixed at 255 whatever m_HigherPresetId holds.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresets { get { return 255; } }

        /// <summary>
        /// The count of 4 is a constant report. No method in this class builds frames that use it.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresetTours { get { return 4; } }

        /// <summary>
        /// Home is reported as supported, yet SetHomePosition and MoveToHomePosition return null.
        /// The only frames tied to home come from the PanTiltHome case of SendKeyPadCommand.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool HomePositionSupported { get { return true; } }

        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool EFlipSupported { get { return false; } }

        [PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool ReverseSupported { get { return false; } }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool AuxiliarySupported { get { return false; } }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfAuxiliary { get { return 0; } }

        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool SupportsPositionQuerying { get { return false; } }

        /// <summary>
        /// This is virtual, so a derived driver can report another interface. Here it is always
        /// PtzInterface.none.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual PtzInterface InterfaceUsed { get { return PtzInterface.none; } }

        #endregion

        #region Commands


        /// <summary>
        /// Protocol, PtzId, PtzSubId and Addon identify the driver to its callers. Only PtzId
        /// changes, and it changes through Initialize.
        /// </summary>
        public PtzProtocol Protocol { get { return PtzProtocol.kalatelascii; } }
        
        public int PtzId { get { return m_PtzId; } }

        public int PtzSubId { get { return 0; } }

        public string Addon { get { return string.Empty; } }

        /// <summary>
        /// Focus appears only among the imaging features, not the PTZ features.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures { get { return PtzFeatures.Pan | PtzFeatures.Tilt | PtzFeatures.Zoom | PtzFeatures.Iris; } }

        public override PtzMoveOptions SupportedPtzMoveOptions { get { return PtzMoveOptions.Move | PtzMoveOptions.Relative; } }

        /// <summary>
        /// Brightness is listed among the imaging features, but no method here builds a brightness
        /// frame.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures { get { return ImagingFeatures.Brightness | ImagingFeatures.Focus | ImagingFeatures.Zoom | ImagingFeatures.Iris; } }

        /// <summary>
        /// The imaging options add Focus, which the PTZ move options leave out. This matches Focus
        /// being an imaging feature only.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions { get { return ImagingMoveOptions.Move | ImagingMoveOptions.Relative | ImagingMoveOptions.Focus; } }

        /// <summary>
        /// A null return means this request produces no frame, so callers must check for null
        /// before sending. The other null-returning members below follow the same rule.
        /// </summary>
        public IPtzCommandBuffer SetHomePosition() { return null; }

        public IPtzCommandBuffer MoveToHomePosition() { return null; }

        /// <summary>
        /// Frames are appended in a fixed order: pan left, pan right, tilt down, tilt up, then all
        /// pan/tilt stops, then zoom. The pan and tilt arguments are percentages, and values
        /// outside 0..100 are not clamped. For example, pan 200 gives 240, then 7440/120 = 62,
        /// which is sent as "62".
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            // The caller receives the pooled list and is expected to check it back in.
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();
            // The flag tests use a bitwise AND, so several directions can be requested in one
            // call. Each set flag adds its own start frame.
            if ((moveCommands & PtzMoveCommand.Left) > 0)
            {
                // Convert (pan , tilt) values from (0 %  - 100 %) to (1  - Max speed Value)
                pan = (int)Math.Round(((decimal)pan / 100) * m_PanSpeedMax);
                // Integer division runs before the cast, so the result is floored and Math.Round
                // has nothing left to round. With pan 50 and max 120: step one gives 60, then
                // 60*31/120 = 1860/120 = 15. Percent 100 gives 120*31/120 = 31, the top of the
                // 0..31 range the frame sends.
                pan = (int)Math.Round((double)((pan * 31) / m_PanSpeedMax));

                // Small percentages round down to zero. Pan 1 gives 1.2, rounded to 1, then 31/120
                // = 0. Pan 2 gives 2.4, rounded to 2, then 62/120 = 0. Both send "00", the
                // parameter the stop frames use. Pan 3 gives 4, then 124/120 = 1.
                commandBufferList.Add(CameraPan(Command.PanLeft, pan));

                // Only the pan branches write to the console when m_LogLevel is positive. The tilt
                // branches log nothing.
                if (m_LogLevel > 0) Console.WriteLine("Pan left: " + pan.ToString());
            }
            if ((moveCommands & PtzMoveCommand.Right) > 0)
            {
                // Convert (pan , tilt) values from (0 %  - 100 %) to (1  - Max speed Value)
                pan = (int)Math.Round(((decimal)pan / 100) * m_PanSpeedMax);
                // Same two-step scaling as the left branch. If Left and Right are both set, this
                // runs on the already scaled pan, so the percentage is applied twice. With pan 50
                // that is 15, then 18, then 4.
                pan = (int)Math.Round((double)((pan * 31) / m_PanSpeedMax));

                commandBufferList.Add(CameraPan(Command.PanRight, pan));

                if (m_LogLevel > 0) Console.WriteLine("Pan right: " + pan.ToString());
            }
            if ((moveCommands & PtzMoveCommand.Down) > 0)
            {
                // Convert (pan , tilt) values from (0 %  - 100 %) to (1  - Max speed Value)
                tilt = (int)Math.Round(((decimal)tilt / 100) * m_TiltSpeedMax);
                // Tilt uses m_TiltSpeedMax but the same 0..31 end scale. With tilt 100 and max
                // 120: 120, then 3720/120 = 31. With tilt 10: 12, then 372/120 = 3.
                tilt = (int)Math.Round((double)((tilt * 31) / m_TiltSpeedMax));

                // CameraTilt is given TiltDown here and TiltUp in the next branch, so each branch
                // produces its own direction letter.
                commandBufferList.Add(CameraTilt(Command.TiltDown, tilt));
            }
            if ((moveCommands & PtzMoveCommand.Up) > 0)
            {
                // Convert (pan , tilt) values from (0 %  - 100 %) to (1  - Max speed Value)
                tilt = (int)Math.Round(((decimal)tilt / 100) * m_TiltSpeedMax);
                // If Down and Up are both set, this rescales the tilt value the Down branch
                // already changed.
                tilt = (int)Math.Round((double)((tilt * 31) / m_TiltSpeedMax));

                commandBufferList.Add(CameraTilt(Command.TiltUp, tilt));
            }
            // Any single stop flag sends all four pan/tilt stop frames. The stops come after any
            // start frames produced in the same call.
            if ((moveCommands & PtzMoveCommand.LeftStop) > 0 ||
                (moveCommands & PtzMoveCommand.RightStop) > 0 ||
                (moveCommands & PtzMoveCommand.DownStop) > 0 ||
                (moveCommands & PtzMoveCommand.UpStop) > 0)
            {
                // CameraStop builds the four stops in its own order: pan left, pan right, tilt
                // down, tilt up. That order holds whichever stop flag triggered this branch.
                PtzCommandBufferList panTiltStops = CameraStop(Command.PanLeft | Command.PanRight | Command.TiltUp | Command.TiltDown);
                commandBufferList.AddRange(panTiltStops);
                panTiltStops.Clear();
                // The temporary list goes back to the pool after its buffers are copied into the
                // result. Clear runs first so the pooled list holds no references to those
                // buffers.
                m_CmdListPool.Checkin(panTiltStops);
                panTiltStops = null;
            }
            // Zoom is always appended, even when zoomCommands has no flags. In that case an empty
            // pooled list is checked out and then returned.
            PtzCommandBufferList commandBufferList1 = this.Zoom(zoomCommands, zoom);
            // The zoom frames come after the pan/tilt stops. A call that carries both a stop flag
            // and a zoom start therefore sends the stops first. Zoom's buffers move into the
            // result list, so only the emptied wrapper list goes back to the pool.
            commandBufferList.AddRange(commandBufferList1);
            commandBufferList1.Clear();
            m_CmdListPool.Checkin(commandBufferList1);
            return commandBufferList;
        }

        /// <summary>
        /// The focus, iris and their values are ignored here. Only pan, tilt and zoom frames are
        /// produced.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            return Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }

        /// <summary>
        /// Both ref arguments are overwritten whatever they held on entry. This method and the
        /// LowerPresetId and HigherPresetId properties report the same pair.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        /// <summary>
        /// This frame carries FindPresetCommand as its letter. The preset id is limited to two
        /// characters, as described in Preset.
        /// </summary>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            return Preset(presetId, Command.GotoPreset);
        }

        public IPtzCommandBuffer SetPreset(int presetId)
        {
            return Preset(presetId, Command.SetPreset);
        }

        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            return Preset(presetId, Command.ClearPreset);
        }

        /// <summary>
        /// A null keypadCommands throws when the foreach starts. Each recognised key checks out its
        /// own buffer, and the result list owns it from then on. Duplicate keys in the input
        /// produce duplicate frames.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();
            // Each requested key adds frames in request order. Keys with no case here add nothing.
            // An empty list returns an empty pooled list.
            foreach (PtzKeyPadCommand keypadCommand in keypadCommands)
            {
                switch (keypadCommand)
                {
                    // Home is sent as two consecutive keypad frames, in this order.
                    case PtzKeyPadCommand.PanTiltHome:
                        // Both buffers are checked out before either is filled. Each is filled and
                        // then added in order, so the first pair sent is "43" and the second "62".
                        IPtzCommandBuffer formatedMessage1 = m_BufferPool.Checkout();
                        IPtzCommandBuffer formatedMessage2 = m_BufferPool.Checkout();
                        // Every keypad frame puts ')' in the command-letter slot and a two-digit
                        // code in the parameter slots, followed by the usual camera id.
                        Message.GetMessage('4', '3', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage1);
                        Message.GetMessage('6', '2', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage2);
                        commandBufferList.Add(formatedMessage1);
                        commandBufferList.Add(formatedMessage2);
                        break;
                    case PtzKeyPadCommand.MenuOpen:
                        IPtzCommandBuffer formatedMessage3 = m_BufferPool.Checkout();
                        Message.GetMessage('4', '7', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage3);
                        commandBufferList.Add(formatedMessage3);
                        break;
                    case PtzKeyPadCommand.PadEnter:
                        IPtzCommandBuffer formatedMessage4 = m_BufferPool.Checkout();
                        Message.GetMessage('4', '0', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage4);
                        commandBufferList.Add(formatedMessage4);
                        break;
                    case PtzKeyPadCommand.PanRightPlus:
                        IPtzCommandBuffer formatedMessage5 = m_BufferPool.Checkout();
                        Message.GetMessage('4', '5', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage5);
                        commandBufferList.Add(formatedMessage5);
                        break;
                    case PtzKeyPadCommand.TiltUpPlus:
                        IPtzCommandBuffer formatedMessage6 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '2', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage6);
                        commandBufferList.Add(formatedMessage6);
                        break;
                    case PtzKeyPadCommand.PadOne:
                        IPtzCommandBuffer formatedMessage7 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '9', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage7);
                        commandBufferList.Add(formatedMessage7);
                        break;
                    case PtzKeyPadCommand.PadTwo:
                        IPtzCommandBuffer formatedMessage8 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '8', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage8);
                        commandBufferList.Add(formatedMessage8);
                        break;
                    case PtzKeyPadCommand.PadThree:
                        IPtzCommandBuffer formatedMessage9 = m_BufferPool.Checkout();
                        Message.GetMessage('1', '6', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage9);
                        commandBufferList.Add(formatedMessage9);
                        break;
                    case PtzKeyPadCommand.PadFour:
                        IPtzCommandBuffer formatedMessage10 = m_BufferPool.Checkout();
                        Message.GetMessage('1', '7', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage10);
                        commandBufferList.Add(formatedMessage10);
                        break;
                    case PtzKeyPadCommand.PadFive:
                        IPtzCommandBuffer formatedMessage11 = m_BufferPool.Checkout();
                        Message.GetMessage('1', '8', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage11);
                        commandBufferList.Add(formatedMessage11);
                        break;
                    case PtzKeyPadCommand.PadSix:
                        IPtzCommandBuffer formatedMessage12 = m_BufferPool.Checkout();
                        Message.GetMessage('1', '9', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage12);
                        commandBufferList.Add(formatedMessage12);
                        break;
                    case PtzKeyPadCommand.PadSeven:
                        IPtzCommandBuffer formatedMessage13 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '0', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage13);
                        commandBufferList.Add(formatedMessage13);
                        break;
                    case PtzKeyPadCommand.PadEight:
                        IPtzCommandBuffer formatedMessage14 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '1', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage14);
                        commandBufferList.Add(formatedMessage14);
                        break;
                    case PtzKeyPadCommand.PadNine:
                        IPtzCommandBuffer formatedMessage15 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '2', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage15);
                        commandBufferList.Add(formatedMessage15);
                        break;
                    case PtzKeyPadCommand.PadTen:
                        IPtzCommandBuffer formatedMessage16 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '3', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage16);
                        commandBufferList.Add(formatedMessage16);
                        break;
                    case PtzKeyPadCommand.IrisClose:
                        IPtzCommandBuffer formatedMessage17 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '4', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage17);
                        commandBufferList.Add(formatedMessage17);
                        break;
                    case PtzKeyPadCommand.IrisOpen:
                        IPtzCommandBuffer formatedMessage18 = m_BufferPool.Checkout();
                        Message.GetMessage('2', '5', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage18);
                        commandBufferList.Add(formatedMessage18);
                        break;
                    case PtzKeyPadCommand.FocusNear:
                        IPtzCommandBuffer formatedMessage19 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '3', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage19);
                        commandBufferList.Add(formatedMessage19);
                        break;
                    case PtzKeyPadCommand.FocusFar:
                        IPtzCommandBuffer formatedMessage20 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '4', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage20);
                        commandBufferList.Add(formatedMessage20);
                        break;
                    case PtzKeyPadCommand.ZoomOut:
                        IPtzCommandBuffer formatedMessage21 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '5', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage21);
                        commandBufferList.Add(formatedMessage21);
                        break;
                    case PtzKeyPadCommand.ZoomIn:
                        IPtzCommandBuffer formatedMessage22 = m_BufferPool.Checkout();
                        Message.GetMessage('3', '6', ')', m_Char1PtzId, m_Char2PtzId, m_Char3PtzId, ref formatedMessage22);
                        commandBufferList.Add(formatedMessage22);
                        break;
                }
            }
            return commandBufferList;
        }

        /// <summary>
        /// The iris argument is ignored. Frames are appended as open start, open stop, close start,
        /// close stop, so OpenStart|OpenStop gives "01P" followed by "01p" for the same camera.
        /// </summary>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();
            if ((irisCommand & PtzIrisCommand.OpenStart) > 0)
            {
                commandBufferList.Add(CameraIris(Command.IrisOpen));
            }
            if ((irisCommand & PtzIrisCommand.OpenStop) > 0)
            {
                // CameraStop is called with a single flag, so it returns a list holding exactly
                // one frame. That frame is copied into the result before the temporary list is
                // cleared.
                PtzCommandBufferList irisOpenStop = CameraStop(Command.IrisOpen);
                commandBufferList.AddRange(irisOpenStop);
                irisOpenStop.Clear();
                // Unlike Move, this list is cleared but not checked back into m_CmdListPool.
                irisOpenStop = null;
            }
            if ((irisCommand & PtzIrisCommand.CloseStart) > 0)
            {
                commandBufferList.Add(CameraIris(Command.IrisClose));
            }
            // As with the open flags, close stop frames go after any close start frame produced in
            // the same call.
            if ((irisCommand & PtzIrisCommand.CloseStop) > 0)
            {
                PtzCommandBufferList irisCloseStop = CameraStop(Command.IrisClose);
                commandBufferList.AddRange(irisCloseStop);
                irisCloseStop.Clear();
                irisCloseStop = null;
            }
            return commandBufferList;
        }

        /// <summary>
        /// Zoom is also called by Move with the same zoomCommand. When no zoom flag is set, it
        /// returns an empty list.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();
            // Order of appended frames: in start, in stop, out start, out stop. Requesting InStart
            // and OutStart together sends both start frames, in that order.
            if ((zoomCommand & PtzZoomCommand.InStart) > 0)
            {
                commandBufferList.Add(CameraZoom(Command.ZoomIn));
            }
            if ((zoomCommand & PtzZoomCommand.InStop) > 0)
            {
                PtzCommandBufferList zoomInStop = CameraStop(Command.ZoomIn);
                commandBufferList.AddRange(zoomInStop);
                zoomInStop.Clear();
                // The stop list is cleared and dropped without Checkin, as in Iris and Focus.
                zoomInStop = null;
            }
            if ((zoomCommand & PtzZoomCommand.OutStart) > 0)
            {
                commandBufferList.Add(CameraZoom(Command.ZoomOut));
            }
            if ((zoomCommand & PtzZoomCommand.OutStop) > 0)
            {
                PtzCommandBufferList zoomOutStop = CameraStop(Command.ZoomOut);
                commandBufferList.AddRange(zoomOutStop);
                zoomOutStop.Clear();
                zoomOutStop = null;
            }
            return commandBufferList;
        }

        /// <summary>
        /// The position argument is ignored and no frame is built.
        /// </summary>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        /// <summary>
        /// The speed argument is ignored. Both start frames carry "01" from CameraFocus. Order of
        /// frames: far start, far stop, near start, near stop.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();
            if ((focusCommand & PtzFocusCommand.FarStart) > 0)
            {
                commandBufferList.Add(CameraFocus(Command.FocusFar));
            }
            if ((focusCommand & PtzFocusCommand.FarStop) > 0)
            {
                PtzCommandBufferList focusFarStop = CameraStop(Command.FocusFar);
                commandBufferList.AddRange(focusFarStop);
                focusFarStop.Clear();
                focusFarStop = null;
            }
            if ((focusCommand & PtzFocusCommand.NearStart) > 0)
            {
                commandBufferList.Add(CameraFocus(Command.FocusNear));
            }
            if ((focusCommand & PtzFocusCommand.NearStop) > 0)
            {
                PtzCommandBufferList focusNearStop = CameraStop(Command.FocusNear);
                commandBufferList.AddRange(focusNearStop);
                focusNearStop.Clear();
                focusNearStop = null;
            }
            return commandBufferList;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            // Only exactly six characters are accepted, and the terminator is appended. Any other
            // length returns null without using a pool buffer. A null command throws.
            if (command.Length != 6) return null;
            // The six characters fill the parameter, letter and id slots as given. For example,
            // "01L007" produces the bytes 0, 1, L, 0, 0, 7 followed by '~'. The buffer's id slots
            // come from the string, not from Initialize.
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            Message.GetMessage(command[0], command[1], command[2],
                               command[3], command[4], command[5],
                               ref commandBuffer);
            return commandBuffer;
        }

        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType) { return null; }

        /// <summary>
        /// These auto functions return null, while QueryPosition, GotoPosition and QueryVersion
        /// return an empty list. A caller must handle both forms.
        /// </summary>
        public PtzCommandBufferList TriggerAutoFocus() { return null; }

        public PtzCommandBufferList AutoFocus() { return null; }

        public PtzCommandBufferList AutoIris() { return null; }

        public PtzCommandBufferList AutoFocusOff() { return null; }

        public PtzCommandBufferList AutoIrisOff() { return null; }

        public IPtzCommandBuffer GetStatus() { return null; }

        /// <summary>
        /// These return an empty pooled list and not null. The caller still owns the list and is
        /// expected to return it.
        /// </summary>
        public PtzCommandBufferList QueryPosition() { return m_CmdListPool.Checkout(); }

        public IPtzCommandBuffer QuerySensorPosition() { return null; }

        /// <summary>
        /// No incoming data is decoded. Callers always receive null.
        /// </summary>
        public void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
        }

        /// <summary>
        /// The Values dictionary is ignored. The caller gets back an empty pooled list and is
        /// expected to return it to the pool.
        /// </summary>
        public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values) { return m_CmdListPool.Checkout(); }
        
        public PtzCommandBufferList QueryVersion() { return m_CmdListPool.Checkout(); }

        public IPtzCommandBuffer SetNorth() { return null; }

        public IPtzCommandBuffer ClearNorth() { return null; }

        /// <summary>
        /// Returning false means the limits are unknown, and the zero outputs carry no meaning.
        /// </summary>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit) { LeftLimit = 0; RigthLimit = 0; return false; }
        
        public bool GetTiltLimits(out int UpLimit, out int DownLimit) { UpLimit = 0; DownLimit = 0; return false; }

        /// <summary>
        /// Like the pan and tilt limits, false tells the caller that the zero outputs are
        /// placeholders.
        /// </summary>
        public bool GetStepAngle(out int PanStep, out int TiltStep) { PanStep = 0; TiltStep = 0; return false; }

        /// <summary>
        /// Returns 0 with no other state involved.
        /// </summary>
        public int GetIrisTimeout() { return 0; }

        /// <summary>
        /// None of the three arguments is used, which agrees with AuxiliarySupported reporting
        /// false.
        /// </summary>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist) { return null; }

        #endregion

        #region Non-API
        #region Enums

        /// <summary>
        /// These are bit flags so that CameraStop can take several axes in one call.
        /// </summary>
        [FlagsAttribute]
        public enum Command
        {
            /// <summary>
            /// Each value is a distinct power of two, so OR-ing them keeps every flag recoverable
            /// with a bitwise AND. For example, PanLeft | TiltUp is 0x05.
            /// </summary>
            None        = 0x00,
            PanLeft     = 0x01,   // start pan left
            PanRight    = 0x02,  // start pan right
            TiltUp      = 0x04,    // start tilt up
            TiltDown    = 0x08,  // start tilt down
            ZoomIn      = 0x10,    // start zoom in
            ZoomOut     = 0x20,  // start zoom out
            /// <summary>
            /// Preset compares its action against these preset values with exact equality. A
            /// combined value such as SetPreset | GotoPreset matches no case and sends the default
            /// Set letter.
            /// </summary>
            ClearPreset = 0x40,
            SetPreset   = 0x80,
            GotoPreset  = 0x100,
            OpenMenu    = 0x200,
            CloseMenu   = 0x400,
            IrisOpen    = 0x800,
            IrisClose   = 0x1000,
            FocusFar    = 0x2000,
            FocusNear   = 0x4000
        }

        #endregion
        #region Private Members

        /// <summary>
        /// Example: speed 15 with camera id 7 gives the frame "15L007~". Speed 0 gives "00L007~",
        /// which has the same parameter as a pan stop but the start letter.
        /// </summary>
        private IPtzCommandBuffer CameraPan(Command action, int speed)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            // The speed must fit in two characters. Values 0..99 pad to "00".."99". A negative or
            // three-digit speed gives a string whose first two characters are sent, so -5 becomes
            // "-5" and 100 becomes "10". Move keeps scaled speeds within 0..31 only while the
            // input percentage is within 0..100.
            string str = speed.ToString().PadLeft(2, '0');
            // Any action other than PanLeft produces a pan-right frame.
            if (action == Command.PanLeft)
            {
                Message.GetMessage(str[0], str[1], PanLeftStartCommand,
                                   m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                   ref commandBuffer);
            }
            else
            {
                Message.GetMessage(str[0], str[1], PanRightStartCommand,
                                   m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                   ref commandBuffer);
            }

            return commandBuffer;
        }

        /// <summary>
        /// Example: speed 31 for camera 7 with TiltUp gives "31U007~", and with TiltDown it gives
        /// "31D007~". Speeds outside 0..99 are truncated to two characters exactly as in CameraPan.
        /// </summary>
        private IPtzCommandBuffer CameraTilt(Command action, int speed)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            string str = speed.ToString().PadLeft(2, '0');
            // Any action other than TiltUp, including PanLeft, produces a tilt-down frame.
            if (action == Command.TiltUp)
            {
                Message.GetMessage(str[0], str[1], TiltUpStartCommand,
                                   m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                   ref commandBuffer);
            }
            else
            {
                Message.GetMessage(str[0], str[1], TiltDownStartCommand,
                                   m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                   ref commandBuffer);
            }

            return commandBuffer;
        }

        /// <summary>
        /// Any action other than ZoomIn, including None, produces a zoom-out frame. For camera 7,
        /// ZoomIn gives "01I007~".
        /// </summary>
        private IPtzCommandBuffer CameraZoom(Command action)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            if (action == Command.ZoomIn)
            {
                // Zoom, iris and focus start frames always carry the fixed parameter "01", so the
                // zoom argument of Zoom has no effect. MaxZoomSpeed and MaxFocusSpeed report 1 to
                // match.
                Message.GetMessage('0', '1', ZoomInStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            else
            { 
                Message.GetMessage('0', '1', ZoomOutStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            return commandBuffer;
        }

        /// <summary>
        /// Any action other than IrisOpen produces an iris-close frame. For camera 7, IrisOpen
        /// gives "01P007~" and anything else gives "01C007~".
        /// </summary>
        private IPtzCommandBuffer CameraIris(Command action)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            if (action == Command.IrisOpen)
            {
                Message.GetMessage('0', '1', IrisOpenStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            else
            {
                Message.GetMessage('0', '1', IrisCloseStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            return commandBuffer;
        }

        private IPtzCommandBuffer CameraFocus(Command action)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            // Any action other than FocusFar produces a focus-near frame.
            if (action == Command.FocusFar)
            {
                Message.GetMessage('0', '1', FocusFarStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            else
            {
                Message.GetMessage('0', '1', FocusNearStartCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
            }
            return commandBuffer;
        }

        /// <summary>
        /// One stop frame is built per flag set, in this fixed order, whatever order the flags were
        /// combined in.
        /// </summary>
        private PtzCommandBufferList CameraStop(Command commands)
        {
            PtzCommandBufferList commandBufferList = m_CmdListPool.Checkout();

            if ((commands & Command.PanLeft) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                // For camera 7 this stop frame is "00l007~". The parameter is "00" while the pan
                // start frame carries the speed.
                Message.GetMessage('0', '0', PanLeftEndCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.PanRight) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '0', PanRightEndCommand,
                                      m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                      ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.TiltDown) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                // Tilt down is checked before tilt up, so a combined request stops down first.
                Message.GetMessage('0', '0', TiltDownStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.TiltUp) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();

                Message.GetMessage('0', '0', TiltUpStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.ZoomIn) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                // Pan and tilt stops carry "00". Zoom, iris and focus stops carry "01", the same
                // parameter their start frames use.
                Message.GetMessage('0', '1', ZoomInStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.ZoomOut) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '1', ZoomOutStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.IrisOpen) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '1', IrisOpenStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.IrisClose) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '1', IrisCloseStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.FocusFar) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '1', FocusFarStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            if ((commands & Command.FocusNear) > 0)
            {
                IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
                Message.GetMessage('0', '1', FocusNearStopCommand,
                                       m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                       ref commandBuffer);
                commandBufferList.Add(commandBuffer);
            }

            return commandBufferList;
        }

        /// <summary>
        /// Example: GotoPreset with id 7 on camera 12 gives "07E012~". A single-digit id is padded
        /// to "07", and a negative id such as -3 is sent as "-3".
        /// </summary>
        private IPtzCommandBuffer Preset(int presetId, Command action)
        {
            IPtzCommandBuffer commandBuffer = m_BufferPool.Checkout();
            // The preset id is written as two characters, so only ids 0..99 are sent intact. For
            // id 150 the string is "150" and only "15" goes out, even though LowerPresetId and
            // HigherPresetId report 1..255.
            string str = presetId.ToString().PadLeft(2, '0');
            // The default covers any action not listed below, which therefore sends a Set frame.
            char startPresetCommand = SetPresetCommand;
            switch (action)
            {
                case Command.SetPreset:
                    startPresetCommand = SetPresetCommand;
                    break;
                case Command.ClearPreset:
                    // Clear sends the same frame as Set. The frame has no separate clear letter.
                    startPresetCommand = SetPresetCommand;
                    break;
                case Command.GotoPreset:
                    startPresetCommand = FindPresetCommand;
                    break;
            }
            // The id characters come after the letter, as in every other builder. The result is a
            // single buffer, not a list, so the caller sends one frame per preset request.
            Message.GetMessage(str[0], str[1], startPresetCommand, m_Char1PtzId, m_Char2PtzId, m_Char3PtzId,
                                   ref commandBuffer);

            return commandBuffer;
        }

        #endregion
        #endregion
    }

}
