using System;
using System.Collections.Generic;
using System.Text;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Driver for the camera head. Each command is framed as [0x80 + unit
    /// address][type][category][payload...][0xFF]. Buffers come from the shared pools, and each
    /// returned buffer or list passes to the caller.
    /// </summary>
    public class PrivaRen : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
       
        /// <summary>
        /// The frame's first byte is this value plus the unit address, so address 1 gives 0x81.
        /// </summary>
        private static readonly byte StartMessage = 0x80;
        private static readonly byte EndMessage = 0xFF;
        /// <summary>
        /// The top of the byte range the pan speed byte may hold. Move scales a 0..100 percentage
        /// onto 0..254.
        /// </summary>
        private readonly int m_MaxPanSpeed = 0xFE;
        private readonly int m_MaxTiltSpeed = 0xFE;
        /// <summary>
        /// Zoom and focus speeds are added to the low nibble of the variable command byte, so 0..7
        /// keeps 0x20 within 0x20..0x27 and 0x30 within 0x30..0x37.
        /// </summary>
        private readonly int m_MaxZoomSpeed = 7;
        private readonly int m_MaxFocusSpeed = 7;
        private readonly int m_MaximumNumberOfPresets = 100;
        private readonly int m_MaximumNumberOfPresetTours;
        
        private UInt32 m_PtzId = 1;
        private int m_LowerPresetId = 0;
        /// <summary>
        /// Presets are addressed 0..99, which matches the 100 presets reported above.
        /// </summary>
        private int m_HigherPresetId = 99;

        private const byte CmdTypeCommand = 0x01;
        private const byte CmdTypeInquiry = 0x09;
        private const byte CmdTypeMotion = 0x06;
        private const byte CmdTypeCamera = 0x04;

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Builds one framed message into a pooled buffer. Payload bytes are copied after the three
        /// header bytes and followed by the end byte, so ValidSize is payload length + 4.
        /// </summary>
        public struct Message
        {
            public static void GetMessage(UInt32 address,byte command1, byte command2, byte[] data, ref IPtzCommandBuffer FormatedMessage)
            {
                if (address < 1 & address > 7) throw new Exception("Protocol PrivaRen support 7 devices only");
                // Convert.ToByte throws OverflowException when 0x80 + address exceeds 255, that is
                // for any address above 127.
                byte addres = Convert.ToByte(StartMessage + address);
                FormatedMessage.Buffer[0] = addres;
                FormatedMessage.Buffer[1] = command1;
                FormatedMessage.Buffer[2] = command2;
                // The target buffer must hold data.Length + 4 bytes, or BlockCopy and the end byte
                // write go out of range.
                Buffer.BlockCopy(data, 0, FormatedMessage.Buffer, 3, data.Length);
                FormatedMessage.Buffer[3 + data.Length] = EndMessage;
                // Example: address 1, types 0x01/0x06 and payload 04 03 give 81 01 06 04 03 FF,
                // with ValidSize 6.
                FormatedMessage.ValidSize = 3 + data.Length + 1;
            }
            /// <summary>
            /// Same framing, but it copies only the first data.ValidSize bytes of a pooled buffer,
            /// so stale bytes past ValidSize are never sent.
            /// </summary>
            public static void GetMessage(UInt32 address, byte command1, byte command2, IPtzCommandBuffer data, ref IPtzCommandBuffer FormatedMessage)
            {
                if (address < 1 & address > 7) throw new Exception("Protocol PrivaRen support 7 devices only");
                byte addres = Convert.ToByte(StartMessage + address);
                FormatedMessage.Buffer[0] = addres;
                FormatedMessage.Buffer[1] = command1;
                FormatedMessage.Buffer[2] = command2;
 
                Buffer.BlockCopy(data.Buffer, 0, FormatedMessage.Buffer, 3, data.ValidSize);
                FormatedMessage.Buffer[3 + data.ValidSize] = EndMessage;
                FormatedMessage.ValidSize = 3 + data.ValidSize + 1;
            }
        }

  #region buffers
        /// <summary>
        /// Payload templates. Move, Zoom, Focus and the preset commands copy them into a pooled
        /// buffer before patching bytes, so the templates themselves are not modified.
        /// </summary>
        private  byte[] CmdDataCameraSelect = new byte[] { 0x23, 0x02 };
        private  byte[] CmdDataIRSelect = new byte[] { 0x23, 0x03 };

        private  byte[] CmdDataZoomTele = new byte[] { 0x07, 0x02 };
        private  byte[] CmdDataZoomWide = new byte[] { 0x07, 0x03 };
        private  byte[] CmdDataZoomTeleVariable = new byte[] { 0x07, 0x20 };
        private  byte[] CmdDataZoomWideVariable = new byte[] { 0x07, 0x30 };
        private  byte[] CmdDataZoomStop = new byte[] { 0x07, 0x00 };
        
        private  byte[] CmdDataFocusFar = new byte[] { 0x08, 0x02 };
        private  byte[] CmdDataFocusNear = new byte[] { 0x08, 0x03 };
        private  byte[] CmdDataFocusFarVariable = new byte[] { 0x08, 0x20 };
        private  byte[] CmdDataFocusNearVariable = new byte[] { 0x08, 0x30 };
        private  byte[] CmdDataFocusStop = new byte[] { 0x08, 0x00 };

        private  byte[] CmdDataIrisOpen = new byte[] { 0x0B, 0x02 };
        private  byte[] CmdDataIrisClose = new byte[] { 0x0B, 0x03 };
        private  byte[] CmdDataIrisReset = new byte[] { 0x0B, 0x00 };

        /// <summary>
        /// Layout is [0x01][pan speed][tilt speed][pan direction][tilt direction]. Move fills bytes
        /// 1..4. The zero direction bytes remain when no direction or stop flag is set.
        /// </summary>
        private  byte[] CmdDataPanTilt = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00 };
        private  byte[] CmdDataGotoHome = new byte[] { 0x04, 0x03 };
        private  byte[] CmdDataSetHome = new byte[] { 0x04, 0x02 };

        /// <summary>
        /// The third byte is a placeholder that the preset methods overwrite with the preset id.
        /// </summary>
        private byte[] CmdDataGotoPreset = new byte[] { 0x3F, 0x02, 0x00 };
        private byte[] CmdDataSetPreset = new byte[] { 0x3F, 0x01, 0x00 };
        private byte[] CmdDataClearPreset = new byte[] { 0x3F, 0x00, 0x00 };

        private  byte[] CmdDataAutoFocusOn = new byte[] { 0x38, 0x02 };
        private  byte[] CmdDataAutoFocusOff = new byte[] { 0x38, 0x03 };
        private  byte[] CmdDataICROn = new byte[] { 0x01, 0x02 };
        private  byte[] CmdDataICROff = new byte[] { 0x01, 0x03 };
#endregion buffers

        /// <summary>
        /// Registers the property names exposed to the port manager. Each name must match a
        /// property with a Property attribute below.
        /// </summary>
        public PrivaRen(string source,  SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : 
            base("ptz.privaren", source, BufferListPool, BufferPool)
        {
            this.m_SupportedFocusModes.Add(LensFeatureMode.Manual);
            this.m_SupportedFocusModes.Add(LensFeatureMode.Auto);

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
        /// Represents a cast to access features specific to the PTZ unit.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                return   PtzFeatures.Pan
                       | PtzFeatures.Tilt
                       | PtzFeatures.Zoom
                       | PtzFeatures.Focus;
            }
        }

        /// <summary>
        /// Represents the supported PTZ move options.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                return PtzMoveOptions.Relative | PtzMoveOptions.Continuous;
            }
        }

        /// <summary>
        /// Represents a cast to access features specific to the Imaging unit.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return  ImagingFeatures.Iris
                      | ImagingFeatures.Focus
                      | ImagingFeatures.SelectCamera;

            }
        }

        /// <summary>
        /// Represents the supported imaging move options.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return ImagingMoveOptions.Continuous | ImagingMoveOptions.Relative | ImagingMoveOptions.FocusContinuous | ImagingMoveOptions.IrisContinuous;
            }
        }

        /// <summary>
        /// Represents an initialization to custom ptz commands.
        /// </summary>
        /// <param name="ptzId"></param>
        /// <param name="ptzSubId"></param>
        public void Initialize(int ptzId, int ptzSubId)
        {
            // Convert.ToUInt32 throws OverflowException for a negative ptzId.
            m_PtzId = Convert.ToUInt32(ptzId);
            // The argument is an enum of visible or infrared. SelectCamera treats any value other
            // than visible as infrared.
            RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName     = "selectcamera",
                FriendlyName    = "Select Camera",
                CmdCategory     = PtzCustomCommandCategory.Imaging,
                GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(SelectCamera),
                Arguments = new Dictionary<string, IPtzCustomCommandArg> 
                    { 
                        { ARGUMENT_VALUE, new PtzCustomArgEnum(
                            ARGUMENT_VALUE, 
                            new List<string> 
                            {
                                ARG_VALUE_VISIBLE,
                                ARG_VALUE_IR
                            }) } 
                    },
            });

            // The only listed value is toggle. InfraredMode sends the on command for it and the
            // off command for anything else.
            RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "infraredmode",
                FriendlyName = "Polarity Mode",
                CmdCategory = PtzCustomCommandCategory.Imaging,
                GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(InfraredMode),
                Arguments = new Dictionary<string, IPtzCustomCommandArg> 
                    { 
                        { ARGUMENT_VALUE, new PtzCustomArgEnum(
                            ARGUMENT_VALUE, 
                            new List<string> 
                            {
                                ARG_VALUE_TOGGLE
                            }) } 
                    },
            });
        }

        /// <summary>
        /// Represents the custom generation of the RAW command
        /// </summary>
        /// <param name="args">Argument RAWCOMMAND value</param>
        /// <param name="waitTimeMs">the wait time</param>
        /// <returns>The buffer list.</returns>
        public override PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
        {
            int numBytes;
            // A missing raw command key throws KeyNotFoundException. The hex bytes are sent
            // exactly as decoded, with no address, header or end byte added.
            byte[] RawBytes = HexEncoding.GetBytes( args[ARG_ACTION_RAWCOMMAND] , out numBytes);

            PtzCommandBufferList Serial = m_CmdListPool.Checkout();
            Serial.Clear();
            IPtzCommandBuffer Cmd = m_BufferPool.Checkout();

            // The pooled buffer must be at least as long as the decoded bytes.
            Buffer.BlockCopy(RawBytes, 0, Cmd.Buffer, 0, RawBytes.Length);
            Cmd.ValidSize = RawBytes.Length;

            Serial.Add(Cmd);
            return Serial;
        }

        /// <summary>
        /// Represents the definition to process generate a custom command.
        /// </summary>
        /// <param name="Args">Request a command arguments.</param>
        /// <param name="WaitTimeMs">the wait time ms.</param>
        /// <returns></returns>
        private PtzCommandBufferList SelectCamera(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            // A 5 ms wait is requested after the camera select message.
            WaitTimeMs = 5;

            string value = Args[ARGUMENT_VALUE];
            // This is an exact, case-sensitive ordinal comparison with the visible value. Every
            // other string falls through to infrared.
            if (string.Compare(value, ARG_VALUE_VISIBLE) == 0)
            {
               serial.Add(SetCameraType( PtzCameraType.Visible));
            }
            else
            {
                serial.Add(SetCameraType(PtzCameraType.Infrared));
            }

            return serial;
        }

        /// <summary>
        /// Represents generate a custom command define to determine excecute ir mode.
        /// </summary>
        /// <param name="Args">the command arguments.</param>
        /// <param name="WaitTimeMs">the wait time.</param>
        /// <returns></returns>
        private PtzCommandBufferList InfraredMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            WaitTimeMs = 5;

            string value = Args[ARGUMENT_VALUE];
            // Only an exact match of the toggle value turns the mode on. Any other value sends the
            // off command.
            if (string.Compare(value, ARG_VALUE_TOGGLE) == 0)
            {
                serial.Add(InfraredModeOn());
            }
            else
            {
                serial.Add(InfraredModeOff());
            }
            return serial;
        }


        /// <summary>
        /// The PTZ Protocol this object implements.
        /// </summary>
        public PtzProtocol Protocol
        {
            get { return PtzProtocol.privaren; }
        }

        /// <summary>
        /// Property obligated <see cref="PtzId"/>
        /// </summary>
        public int PtzId
        {
            get { return (int)m_PtzId; }
        }

        /// <summary>
        /// Property obligated <see cref="PtzSubId"/>
        /// </summary>
        public int PtzSubId
        {
            get { return 0; }
        }

        /// <summary>
        /// Represents the add-on name.
        /// </summary>
        public string Addon { get { return string.Empty; } }

        /// <summary>
        /// Property obligated <see cref="SupportsCustomCommands"/>
        /// </summary>
        public override bool SupportsCustomCommands { get { return true; } }

        /// <summary>
        /// Property obligated <see cref="HighestProgrammablePresetId"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.highestprogrammablepresetid",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            get
            {
                // -1 means no override is set, and the fixed upper preset id is used.
                if (m_OverridedNumberOfProgrammablePresets != -1)
                {
                    return m_OverridedNumberOfProgrammablePresets;
                }

                return m_HigherPresetId;
            }
        }

        /// <summary>
        /// Property obligated <see cref="MaximumNumberOfPresets"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.maxnumberofpresets",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaximumNumberOfPresets
        {
            get
            {
                return m_MaximumNumberOfPresets;
            }
        }
        
        /// <summary>
        /// Property obligated <see cref="MaximumNumberOfPresetTours"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.maxnumberofpresettours",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaximumNumberOfPresetTours
        {
            get
            {
                return m_MaximumNumberOfPresetTours;
            }
        }

        /// <summary>
        /// Property obligated <see cref="MaxPanSpeed"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.maxpanspeed",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaxPanSpeed
        {
            get { return m_MaxPanSpeed; }
            // Writes are ignored, so the value stays at the maximum.
            set { ;}
        }

        /// <summary>
        /// Property obligated <see cref="MaxTiltSpeed"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.maxtiltspeed",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get { return m_MaxTiltSpeed; }
            set { ;}
        }
        
        /// <summary>
        /// Property obligated <see cref="MaxZoomSpeed"/>
        /// </summary>
          [Property(ComponentAttributeName = "#.maxzoomspeed",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaxZoomSpeed
        {
            get { return m_MaxZoomSpeed; }
        }

        /// <summary>
        /// Property obligated <see cref="MaxFocusSpeed"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.maxfocusspeed",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaxFocusSpeed
        {
            get { return m_MaxFocusSpeed; }
        }

        /// <summary>
        /// Property obligated <see cref="LowerPresetId"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.lowerpresetid",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int LowerPresetId
        {
            get { return m_LowerPresetId; }
        }

        /// <summary>
        /// Property obligated <see cref="HigherPresetId"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.higherpresetid",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int HigherPresetId
        {
            get { return m_HigherPresetId; }
        }

        /// <summary>
        /// Property obligated <see cref="HomePositionSupported"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.homesupported",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public bool HomePositionSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Property obligated <see cref="SupportsPositionQuerying"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.supportspositionquerying",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public bool SupportsPositionQuerying
        {
            get { return false; }
        }

        /// <summary>
        /// Property obligated <see cref="InterfaceUsed"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.interfaceused",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public virtual PtzInterface InterfaceUsed
        {
            get
            {
                return PtzInterface.analog ;
            }
        }

        /// <summary>
        /// Property obligated <see cref="EFlipSupported"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.eflipsupported",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public bool EFlipSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Property obligated <see cref="ReverseSupported"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.reversesupported",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public bool ReverseSupported
        {           
            get { return false; }
        }

        /// <summary>
        /// Property obligated <see cref="AuxiliarySupported"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.auxiliarysupported",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public bool AuxiliarySupported
        {
            get { return false; }
        }

        /// <summary>
        /// Property obligated <see cref="MaximumNumberOfAuxiliary"/>
        /// </summary>
        [Property(ComponentAttributeName = "#.auxiliarycount",
                IsPublic = true, ReadAccess = IonRole.User,
                HttpServiceName = "io", ServiceName = "PtzManager",
                 IsExportable = false,
                ReadOnly = true)]
        public int MaximumNumberOfAuxiliary
        {
            get { return 0; }
        }

        /// <summary>
        /// <para>Implements a call to sets a request to home position</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer SetHomePosition()
        {
            DebugConsole("Set Home Position");
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeMotion, this.CmdDataSetHome, ref buffer);
            return buffer;
        }

        /// <summary>
        /// <para>Implements a call to move to home position</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer MoveToHomePosition()
        {
            DebugConsole("Move to Home Position");
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeMotion, this.CmdDataGotoHome, ref buffer);
            return buffer;
        }
             
        /// <summary>
        /// <para>Implements a call to move abstract command to pan and tilt</para>
        /// </summary>
        /// <param name="moveCommands">the pan and tilt commands.</param>
        /// <param name="panSpeed">the value pan speed.</param>
        /// <param name="tiltSpeed">the value tilt speed.</param>
        /// <param name="zoomCommands">the zoom commands.</param>
        /// <param name="zoomSpeed">the value zoom speed.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                         int panSpeed,
                                         int tiltSpeed,
                                         PtzZoomCommand zoomCommands,
                                         int zoomSpeed)
        {
            // Speeds arrive as a 0..100 percentage. Decimal Math.Round rounds halves to even, so
            // 50% pan gives 127 and 50% zoom gives round(3.5) = 4.
            panSpeed = (int)Math.Round((decimal)panSpeed / 100 * MaxPanSpeed);
            tiltSpeed = (int)Math.Round((decimal)tiltSpeed / 100 * MaxTiltSpeed);
            // The scaled zoom speed is only logged here. Zoom receives the percentage and scales
            // it itself.
            int scaledZoomSpeed = (int)Math.Round((decimal)zoomSpeed / 100 * MaxZoomSpeed);

            DebugConsole("Move: " + moveCommands.ToString() + ", Zoom: " + zoomCommands.ToString());
            DebugConsole("Pan speed: " + panSpeed.ToString());
            DebugConsole("Tilt speed: " + tiltSpeed.ToString());
            DebugConsole("Zoom speed: " + scaledZoomSpeed.ToString());
            
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Buffer.BlockCopy(CmdDataPanTilt, 0, buffer.Buffer, 0, CmdDataPanTilt.Length);
            // Convert.ToByte throws OverflowException for results above 255 or below 0. For pan
            // and tilt that means any percentage above 100 or below 0.
            buffer.Buffer[1] = Convert.ToByte(panSpeed);
            buffer.Buffer[2] = Convert.ToByte(tiltSpeed);

            // The combined directions are tested before the single axes, so UP|RIGHT is sent as
            // one diagonal move instead of being taken by the UP branch. Byte 3 encodes pan (01
            // right, 02 left, 03 none) and byte 4 encodes tilt (02 up, 01 down, 03 none).
            if ((moveCommands & PtzMoveCommand.UP) > 0 && (moveCommands & PtzMoveCommand.RIGHT) > 0)
            { buffer.Buffer[3] = 0x01; buffer.Buffer[4] = 0x02; }
            else if ((moveCommands & PtzMoveCommand.UP) > 0 && (moveCommands & PtzMoveCommand.LEFT) > 0)
            { buffer.Buffer[3] = 0x02; buffer.Buffer[4] = 0x02; }
            else if ((moveCommands & PtzMoveCommand.DOWN) > 0 && (moveCommands & PtzMoveCommand.RIGHT) > 0)
            { buffer.Buffer[3] = 0x01; buffer.Buffer[4] = 0x01; }
            else if ((moveCommands & PtzMoveCommand.DOWN) > 0 && (moveCommands & PtzMoveCommand.LEFT) > 0)
            { buffer.Buffer[3] = 0x02; buffer.Buffer[4] = 0x01; }

            else if ((moveCommands & PtzMoveCommand.UP) > 0)
            { buffer.Buffer[3] = 0x03; buffer.Buffer[4] = 0x02; }
            else if ((moveCommands & PtzMoveCommand.DOWN) > 0)
            { buffer.Buffer[3] = 0x03; buffer.Buffer[4] = 0x01; }
            else if ((moveCommands & PtzMoveCommand.LEFT) > 0)
            { buffer.Buffer[3] = 0x02; buffer.Buffer[4] = 0x03; }
            else if ((moveCommands & PtzMoveCommand.RIGHT) > 0)
            { buffer.Buffer[3] = 0x01; buffer.Buffer[4] = 0x03; }

            else if ((moveCommands & (PtzMoveCommand.STOP  | PtzMoveCommand.STOP_PAN | PtzMoveCommand.STOP_TILT | PtzMoveCommand.STOP_ZOOM)) > 0)
            { buffer.Buffer[3] = 0x03; buffer.Buffer[4] = 0x03; }

            // The template is five bytes long. The framed message becomes nine bytes.
            buffer.ValidSize = 5;

            IPtzCommandBuffer cmdBuffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeMotion, buffer, ref cmdBuffer);
            // The payload has been copied into cmdBuffer, so the temporary buffer can return to
            // the pool.
            m_BufferPool.Checkin(buffer);
            
            PtzCommandBufferList bufferList = m_CmdListPool.Checkout();
            bufferList.Clear();
            bufferList.Add(cmdBuffer);

            // The zoom messages follow the pan/tilt message in the same list. That list now owns
            // the zoom buffers, so the zoom list is cleared before it is checked in, which keeps
            // them out of the pool while they are still in use.
            PtzCommandBufferList zoomBuffer = this.Zoom(zoomCommands, zoomSpeed);
            bufferList.AddRange(zoomBuffer);
            zoomBuffer.Clear();
            m_CmdListPool.Checkin(zoomBuffer);

            return bufferList;
        }

        /// <summary>
        /// <para>Implements a call to move abstract command to pan, tilt, zoom, focus and iris.</para>
        /// </summary>
        /// <param name="moveCommands">the pan and tilt commands.</param>
        /// <param name="pan">the pan command value.</param>
        /// <param name="tilt">the tilt command value.</param>
        /// <param name="zoomCommands">the zoom commands.</param>
        /// <param name="zoom">the zoom command value.</param>
        /// <param name="focusCommands">the focus commands.</param>
        /// <param name="focus">the focus command value.</param>
        /// <param name="irisCommand">the iris command.</param>
        /// <param name="iris">the iris command value.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                         int pan,
                                         int tilt,
                                         PtzZoomCommand zoomCommands,
                                         int zoom,
                                         PtzFocusCommand focusCommands,
                                         int focus,
                                         PtzIrisCommand irisCommand,
                                         int iris)
        {
            // Only pan, tilt and zoom are sent. The focus and iris arguments produce no messages.
            return this.Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }

        /// <summary>
        /// <para>Implements a call to set iris command.</para>
        /// </summary>
        /// <param name="irisCommand">The iris command.</param>
        /// <param name="iris">The iris speed.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            // The flags are tested independently. OPEN|CLOSE yields two messages, open first, and
            // no flag yields an empty list.
            if ((irisCommand & PtzIrisCommand.OPEN) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataIrisOpen, ref buffer);
                serial.Add(buffer);
            }
            if ((irisCommand & PtzIrisCommand.CLOSE) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataIrisClose, ref buffer);
                serial.Add(buffer);
            }
            return serial;
        }

        /// <summary>
        /// <para>Implements a call to move zoom location</para>
        /// </summary>
        /// <param name="zoomCommand">Command to zoom the camera.</param>
        /// <param name="speed">Speed to zoom the camera.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int speed)
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            // Percentage 0..100 maps to 0..7. Small values round to 0, for example 5% gives
            // round(0.35) = 0, and still select the variable command at its base byte.
            int nSpeed = (int)Math.Round((decimal)speed / 100 * MaxZoomSpeed);

            DebugConsole("Zoom: " + zoomCommand.ToString() + " -  speed: " + speed.ToString());

            // The flags are handled in a fixed order (tele, stop, wide, wide stop), and each set
            // flag adds one message.
            if ((zoomCommand & PtzZoomCommand.ZOOM_TELE) > 0)
            {
                IPtzCommandBuffer zm = m_BufferPool.Checkout();
                Buffer.BlockCopy(CmdDataZoomTele, 0, zm.Buffer, 0, CmdDataZoomTele.Length);
                zm.ValidSize = CmdDataZoomTele.Length;

                // A speed of 0 sends the fixed-rate command. Any positive speed switches to the
                // variable command with the scaled speed added, for example 100% gives 0x20 + 7 =
                // 0x27.
                if (speed > 0)
                {
                    Buffer.BlockCopy(CmdDataZoomTeleVariable, 0, zm.Buffer, 0, CmdDataZoomTeleVariable.Length);
                    zm.ValidSize = CmdDataZoomTeleVariable.Length;
                    zm.Buffer[1] = Convert.ToByte(zm.Buffer[1] + nSpeed);
                }
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, zm, ref buffer);
                // The framed copy is already in buffer, so the payload scratch buffer returns to
                // the pool.
                m_BufferPool.Checkin(zm);
                serial.Add(buffer);
            }

            if ((zoomCommand & PtzZoomCommand.ZOOM_STOP) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, CmdDataZoomStop, ref buffer);
                serial.Add(buffer);
            }

            if ((zoomCommand & PtzZoomCommand.ZOOM_WIDE) > 0)
            {
                IPtzCommandBuffer zm = m_BufferPool.Checkout();
                Buffer.BlockCopy(CmdDataZoomWide, 0, zm.Buffer, 0, CmdDataZoomWide.Length);
                zm.ValidSize = CmdDataZoomWide.Length;

                if (speed > 0)
                {
                    Buffer.BlockCopy(CmdDataZoomWideVariable, 0, zm.Buffer, 0, CmdDataZoomWideVariable.Length);
                    zm.ValidSize = CmdDataZoomWideVariable.Length;
                    zm.Buffer[1] = Convert.ToByte(zm.Buffer[1] + nSpeed);
                }
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, zm, ref buffer);
                m_BufferPool.Checkin(zm);
                serial.Add(buffer);
            }

            if ((zoomCommand & PtzZoomCommand.ZOOM_WIDE_STOP) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, CmdDataZoomStop, ref buffer);
                serial.Add(buffer);
            }

            return serial;
        }       
             
        /// <summary>
        /// <para>Implements a call to move zoom location response</para>
        /// </summary>
        /// <param name="position">The zoom position</param>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to move focus location</para>
        /// </summary>
        /// <param name="focusCommand">Command to focus the camera.</param>
        /// <param name="speed">Speed to focus the camera.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            // Same scaling as Zoom, giving 0..7 added to 0x20 (far) or 0x30 (near) when speed is
            // positive.
            int nSpeed = (int) Math.Round((decimal)speed / 100 * MaxFocusSpeed);
            
            DebugConsole("Focus: " + focusCommand.ToString() + " -  speed: " + nSpeed.ToString());

            // The flags are handled in a fixed order (far, stop, near, near stop), one message per
            // set flag.
            if ((focusCommand & PtzFocusCommand.FOCUS_FAR) > 0)
            {
                IPtzCommandBuffer cmdFarFocus = m_BufferPool.Checkout();
                Buffer.BlockCopy(this.CmdDataFocusFar, 0, cmdFarFocus.Buffer, 0, CmdDataFocusFar.Length);
                cmdFarFocus.ValidSize = CmdDataFocusFar.Length;

                if (speed > 0)
                {
                    Buffer.BlockCopy(this.CmdDataFocusFarVariable, 0, cmdFarFocus.Buffer, 0, CmdDataFocusFarVariable.Length);
                    cmdFarFocus.ValidSize = CmdDataFocusFarVariable.Length;
                    cmdFarFocus.Buffer[1] = Convert.ToByte(cmdFarFocus.Buffer[1] + nSpeed);
                }
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, cmdFarFocus, ref buffer);
                m_BufferPool.Checkin(cmdFarFocus); 
                serial.Add(buffer);
            }
            if ((focusCommand & PtzFocusCommand.FOCUS_STOP) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataFocusStop, ref buffer);
                serial.Add(buffer);
            }
            if ((focusCommand & PtzFocusCommand.FOCUS_NEAR) > 0)
            {
                IPtzCommandBuffer cmdNearFocus = m_BufferPool.Checkout();
                Buffer.BlockCopy(this.CmdDataFocusNear, 0, cmdNearFocus.Buffer, 0, CmdDataFocusNear.Length);
                cmdNearFocus.ValidSize = CmdDataFocusNear.Length;

                if (speed > 0)
                {
                    Buffer.BlockCopy(this.CmdDataFocusNearVariable, 0, cmdNearFocus.Buffer, 0, CmdDataFocusNearVariable.Length);
                    cmdNearFocus.ValidSize = CmdDataFocusNearVariable.Length;
                    cmdNearFocus.Buffer[1] = Convert.ToByte(cmdNearFocus.Buffer[1] + nSpeed);
                }
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, cmdNearFocus, ref buffer);
                m_BufferPool.Checkin(cmdNearFocus);
                serial.Add(buffer);
            }
            if ((focusCommand & PtzFocusCommand.FOCUS_NEAR_STOP) > 0)
            {
                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataFocusStop, ref buffer);
                serial.Add(buffer);
            }
            return serial;
        }

        /// <summary>
        /// <para>Implements a call to presets range</para>
        /// </summary>
        /// <param name="lowerPresetId">lower preset id.</param>
        /// <param name="higherPresetId">higher preset id.</param>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            // Fixed range 0..99. It is not affected by the programmable preset override.
            lowerPresetId = this.m_LowerPresetId;
            higherPresetId = this.m_HigherPresetId;
        }

        /// <summary>
        /// <para>Implements a call to go to specific preset position.</para>
        /// </summary>
        /// <param name="presetId">Indicates a preset id.</param>
        /// <returns>Returns a preset id result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            DebugConsole("GotoPreset: " + presetId.ToString());
            IPtzCommandBuffer GTPbuffer = m_BufferPool.Checkout();
            IPtzCommandBuffer cmdBuffer = m_BufferPool.Checkout();

            Buffer.BlockCopy(this.CmdDataGotoPreset, 0, GTPbuffer.Buffer, 0, CmdDataGotoPreset.Length);
            // The preset id is written as one byte. Convert.ToByte throws OverflowException for
            // ids outside 0..255, while the range reported is 0..99.
            GTPbuffer.Buffer[2] = Convert.ToByte(presetId);
            GTPbuffer.ValidSize = CmdDataGotoPreset.Length;

            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, GTPbuffer, ref cmdBuffer);
            // The framed copy in cmdBuffer is returned, and the payload scratch buffer goes back
            // to the pool.
            m_BufferPool.Checkin(GTPbuffer);
            return cmdBuffer;
        }

        /// <summary>
        /// <para>Implements a call to set specific preset position.</para>
        /// </summary>
        /// <param name="presetId">Indicates a preset id.</param>
        /// <returns>Returns a preset id result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            DebugConsole("SetPreset: " + presetId.ToString());
            IPtzCommandBuffer STPbuffer = m_BufferPool.Checkout();
            IPtzCommandBuffer cmdBuffer = m_BufferPool.Checkout();

            Buffer.BlockCopy(this.CmdDataSetPreset, 0, STPbuffer.Buffer, 0, CmdDataSetPreset.Length);
            STPbuffer.Buffer[2] = Convert.ToByte(presetId);
            STPbuffer.ValidSize = CmdDataSetPreset.Length;

            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, STPbuffer, ref cmdBuffer);
            m_BufferPool.Checkin(STPbuffer);
            return cmdBuffer;
        }

        /// <summary>
        /// <para>Implements a call to clear specific preset position.</para>
        /// </summary>
        /// <param name="presetId">Indicates a preset id.</param>
        /// <returns>Returns a preset id result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            DebugConsole("ClearPreset: " + presetId.ToString());
            IPtzCommandBuffer Clearbuffer = m_BufferPool.Checkout();
            IPtzCommandBuffer cmdBuffer = m_BufferPool.Checkout();

            Buffer.BlockCopy(this.CmdDataClearPreset, 0, Clearbuffer.Buffer, 0, CmdDataClearPreset.Length);
            Clearbuffer.Buffer[2] = Convert.ToByte(presetId);
            Clearbuffer.ValidSize = CmdDataClearPreset.Length;

            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, Clearbuffer, ref cmdBuffer);
            m_BufferPool.Checkin(Clearbuffer);
            return cmdBuffer;
        }

        /// <summary>
        /// <para>Implements a call to send a key pad command from time to time, if any of these commands needs several messages.</para>
        /// </summary>
        /// <param name="keypadCommands">A list of commands to execute a keypad command.</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to send a raw command</para>
        /// </summary>
        /// <param name="command">Represents the command to send.</param>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer RawCommand(string command)
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to set the camera type.</para>
        /// </summary>
        /// <param name="cameraType">Indicates the camera type.</param>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            // Any type other than Visible selects the infrared camera. This message uses the
            // motion category, not the camera category.
            if (cameraType == PtzCameraType.Visible)
            {
                Message.GetMessage(m_PtzId,CmdTypeCommand, CmdTypeMotion, this.CmdDataCameraSelect, ref buffer);
            }
            else
            {
                Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeMotion, this.CmdDataIRSelect, ref buffer);
            }
            return buffer;
        }

        /// <summary>
        /// <para>Implements a call to get ptz status.</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to query position from the ptz driver commport.</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList QueryPosition()
        {
            // An empty pooled list is returned instead of null, so no message is sent.
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// <para>Implements a call to query position from the external sensors.</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to trigger auto focus</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to auto focus</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList AutoFocus()
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataAutoFocusOn, ref buffer);
            serial.Add(buffer);
            return serial;
        }

        /// <summary>
        /// <para>Implements a call to auto iris</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList AutoIris()
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            // Auto iris is sent as the iris reset payload.
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataIrisReset, ref buffer);
            serial.Add(buffer);
            return serial;
        }

        /// <summary>
        /// <para>Implements a call to auto focus off</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList AutoFocusOff()
        {
            PtzCommandBufferList serial = m_CmdListPool.Checkout();
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataAutoFocusOff, ref buffer);
            serial.Add(buffer);
            return serial;
        }

        /// <summary>
        /// <para>Implements a call to switch infra red mode on</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer InfraredModeOn()
        {
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataICROn, ref buffer);
            return buffer;
        }

        /// <summary>
        /// <para>Implements a call to switch infra red mode off</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer InfraredModeOff()
        {
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            Message.GetMessage(m_PtzId, CmdTypeCommand, CmdTypeCamera, this.CmdDataICROff, ref buffer);
            return buffer;
        }

        /// <summary>
        /// <para>Implements a call to auto iris off</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to process incoming data received from the ptz driver controller.</para>
        /// </summary>
        /// <param name="data">Represents a data received.</param>
        /// <param name="dataLen">Represents a lenght the data.</param>
        /// <param name="decodedMessages">Indicates a decoded messages from the data received.</param>
        public void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
        }

        /// <summary>
        /// <para>Implements a call to going a position</para>
        /// </summary>
        /// <param name="Values">List of position values</param>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// <para>Implements a call to query version.</para>
        /// </summary>
        /// <returns>Returns a list with result information as <see cref="PtzCommandBufferList"/></returns>
        public PtzCommandBufferList QueryVersion()
        {
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// <para>Implements a call to sets north command</para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to clears north </para>
        /// </summary>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary>
        /// <para>Implements a call to obtain pan limits.</para>
        /// </summary>
        /// <param name="LeftLimit">indicates left limit</param>
        /// <param name="RigthLimit">indicates right limit</param>
        /// <returns>Return true if the process is succes, otherwise false</returns>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = 0;
            RigthLimit = 0;
            return false;
        }

        /// <summary>
        /// <para>Implements a call to obtain tilt limits.</para>
        /// </summary>
        /// <param name="UpLimit">indicates up limit</param>
        /// <param name="DownLimit">indicates down limit</param>
        /// <returns>Return true if the process is succes, otherwise false</returns>
        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = 0;
            DownLimit = 0;
            return false;
        }

        /// <summary>
        /// <para>Implements a call to obtain the step angle.</para>
        /// </summary>
        /// <param name="PanStep">indicates pan step</param>
        /// <param name="TiltStep">indicates tilt step</param>
        /// <returns>Return true if the process is succes, otherwise false</returns>
        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = 0;
            TiltStep = 0;
            return false;
        }

        /// <summary>
        /// <para>Implements a call to query iris status</para>
        /// </summary>
        /// <returns>Returns iris timeout value.</returns>
        public int GetIrisTimeout()
        {
            return 0;
        }

        /// <summary>
        /// <para>Implements a call to set Auxiliary switch ON/OFF</para>
        /// </summary>
        /// <param name="id">Auxiliary to operate</param>
        /// <param name="setAuxiliary">Auxiliary set on o off</param>
        /// <param name="persist">persists the state</param>
        /// <returns>Returns a result information as <see cref="IPtzCommandBuffer"/></returns>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }

        private void DebugConsole(string message)
        {
            // Output goes to the console only when logging is enabled.
            if (m_LogLevel > 0)
            {
                    Console.WriteLine("PrivaRen : {0}", message);


            }
        }
    }
}
