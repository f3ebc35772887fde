/*
 * Builds 7-byte camera control frames and decodes the camera's position replies. Each frame is a
 * 0xFF start byte, the device address, two command bytes, two data bytes and a checksum. The
 * public request methods scale percent speeds to device ranges and turn request flags into
 * direction bits. They then call private builders, and each builder checks a buffer out of
 * m_BufferPool and fills it through Message.GetMessage. Incoming bytes pass one at a time through
 * a 7-byte sliding window kept in m_IncommingData. TryProcessMessage validates each full window
 * and ProcessExtendedResponse turns pan, tilt and zoom replies into messages and updates
 * m_PtzPositionInfo. The first decoded position reply sets m_GotPositionMessage, which adds the
 * position-based options reported by the two SupportedMoveOptions properties.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;

using System;
using System.Text;
using System.Collections.Generic;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Turns service PTZ requests into 7-byte Dranetia-D frames and decodes the camera's pan, tilt and
    /// zoom replies. Lists and buffers it returns are checked out of the shared pools and belong to
    /// the caller.
    /// </summary>
    public class DranetiaD : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
        /// <summary>
        /// Only the first seven slots are ever filled, because ProcessIncomingData slides the
        /// window before it can grow past seven bytes.
        /// </summary>
        protected const int INCOMMING_DATA_BUFFER_SIZE = 32;
        protected byte[] m_IncommingData = new byte[INCOMMING_DATA_BUFFER_SIZE];
        /// <summary>
        /// Number of bytes currently held in the receive window, 0..7. It carries over between
        /// ProcessIncomingData calls, so a reply split across reads is still reassembled. It is
        /// reset to 0 only after a frame with a good checksum is decoded.
        /// </summary>
        protected int m_UsedIncommingData;

        /// <summary>
        /// Device address written into byte 1 of every outgoing frame and compared with byte 1 of
        /// every reply. Initialize sets it and the default is 1; GetMessage rejects values above
        /// 255 when it parses the address into a byte.
        /// </summary>
        protected uint m_PtzId = 1;
        /// <summary>
        /// Set to true by ProcessExtendedResponse when a pan, tilt or zoom reply is decoded, and
        /// nothing in this class clears it. It drives SupportsPositionQuerying and therefore the
        /// extra TurnTo, step and limit options.
        /// </summary>
        private bool m_GotPositionMessage = false;

        /// <summary>
        /// Service preset ids run 0..254; the preset methods add 1, giving Dranetia ids 1..255, which
        /// fit the byte they are sent in.
        /// </summary>
        protected int m_HigherPresetId = 254;    
        /// <summary>
        /// With m_HigherPresetId this gives MaximumNumberOfPresets = 254 - 0 + 1 = 255 and is what
        /// PresetRange hands back to callers.
        /// </summary>
        protected int m_LowerPresetId = 0;

        /// <summary>
        /// Both modes start as Auto. Any manual focus request, including a stop, switches focus to
        /// Manual, and only AutoFocus() switches it back; AutoFocusMode reports this field.
        /// </summary>
        private LensFeatureMode m_FocusMode = LensFeatureMode.Auto;
        /// <summary>
        /// Starts as Auto; Iris(), a manual iris flag in Move, and AutoIrisOff set Manual, and only
        /// AutoIris() sets Auto again. AutoIrisMode reports it.
        /// </summary>
        private LensFeatureMode m_IrisMode = LensFeatureMode.Auto;

        /// <summary>
        /// Bit values of command byte 1 (frame byte 2). The DranetiaFocus.Near and DranetiaIris
        /// enum members use the same bits, and CameraScan uses DranetiaAutoManualScan directly.
        /// </summary>
        private const byte DranetiaFocusNear = 0x01;
        private const byte DranetiaIrisOpen = 0x02;
        private const byte DranetiaIrisClose = 0x04;
        private const byte DranetiaCameraOnOff = 0x08;
        private const byte DranetiaAutoManualScan = 0x10;
        private const byte DranetiaSense = 0x80;

        /// <summary>
        /// Bit values of command byte 2 (frame byte 3). The DranetiaPan, DranetiaTilt and
        /// DranetiaZoom enums and DranetiaFocus.Far reuse these distinct bits, so CameraPanTiltZoom
        /// can add them into one byte without carries.
        /// </summary>
        private const byte DranetiaPanRight = 0x02;
        private const byte DranetiaPanLeft = 0x04;
        private const byte DranetiaTiltUp = 0x08;
        private const byte DranetiaTiltDown = 0x10;
        private const byte DranetiaZoomTele = 0x20;
        private const byte DranetiaZoomWide = 0x40;
        private const byte DranetiaFocusFar = 0x80;

        /// <summary>
        /// Bounds of the speed data bytes; CameraPan and CameraTilt cap the speed they receive at
        /// the 0x3F maximum before writing it.
        /// </summary>
        private const byte DranetiaPanSpeedMin = 0x00;
        private const byte DranetiaPanSpeedMax = 0x3F;
        private const byte DranetiaPanSpeedMaxTurbo = 0xFF;
        private const byte DranetiaTiltSpeedMin = 0x00;
        private const byte DranetiaTiltSpeedMax = 0x3F;

        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        /// <summary>
        /// Decoded reply handed to callers of ProcessIncomingData. ProcessExtendedResponse fills
        /// the public fields directly and stores the position as a boxed uint in m_Value, stamped
        /// with UTC time.
        /// </summary>
        protected class DranetiaControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            public object m_Value;

            public IPtzControlDriverMessageType MessageType
            {
                get
                {
                    return m_MessageType;
                }
            }

            public DateTime TimeStamp
            {
                get
                {
                    return m_Timestamp;
                }
            }
            public virtual object Value
            {
                get
                {
                    return m_Value;
                }
            }
        }
        
        /// <summary>
        /// Marks both Manual and Auto as supported for focus and for iris. It then names every
        /// property below that carries the Ion.Framework.Property attribute, so the base class can
        /// register them. The pools are passed through to the base, which exposes them as
        /// m_CmdListPool and m_BufferPool for every builder here.
        /// </summary>
        public DranetiaD(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
        : base("ptz.pelcod", source, BufferListPool, BufferPool)
        {
            m_SupportedFocusModes.Add( LensFeatureMode.Manual );
            m_SupportedFocusModes.Add( LensFeatureMode.Auto );

            m_SupportedIrisModes.Add( LensFeatureMode.Manual );
            m_SupportedIrisModes.Add( LensFeatureMode.Auto );

            AddPropertyRegInfo(  "HighestProgrammablePresetId");
            AddPropertyRegInfo( "MaximumNumberOfPresets");
            AddPropertyRegInfo( "MaximumNumberOfPresetTours");
            AddPropertyRegInfo( "MaxPanSpeed");
            AddPropertyRegInfo( "MaxTiltSpeed");
            AddPropertyRegInfo( "MaxZoomSpeed");
            AddPropertyRegInfo( "MaxFocusSpeed");
            AddPropertyRegInfo( "LowerPresetId");
            AddPropertyRegInfo( "HigherPresetId");
            AddPropertyRegInfo( "HomePositionSupported");
            AddPropertyRegInfo( "EFlipSupported");
            AddPropertyRegInfo( "ReverseSupported");
            AddPropertyRegInfo( "AuxiliarySupported");
            AddPropertyRegInfo( "MaximumNumberOfAuxiliary");
            AddPropertyRegInfo( "AnalogTypes");
            AddPropertyRegInfo( "SupportsInstantaneousMovement");
            AddPropertyRegInfo( "SupportsPositionQuerying");
            AddPropertyRegInfo( "InterfaceUsed");
        }


        /// <summary>
        /// Only the primary id is kept; ptzSubId is ignored and PtzSubId always reports 0.
        /// Convert.ToUInt32 throws OverflowException for a negative id.
        /// </summary>
        public virtual void Initialize(int ptzId, int ptzSubId)
        {
            m_PtzId = Convert.ToUInt32(ptzId);
        }

        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                return PtzFeatures.CanPan | PtzFeatures.CanTilt | PtzFeatures.CanZoom | PtzFeatures.CanFocus | PtzFeatures.CanIris
                    | PtzFeatures.CanPreset | PtzFeatures.CanAuxiliary;
            }
        }

        /// <summary>
        /// The four arrow moves are always offered. Turn-to, step and limit options appear only
        /// once SupportsPositionQuerying is true, that is after a position reply has been decoded.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                PtzMoveOptions options = 
                    PtzMoveOptions.PanLeft 
                    | PtzMoveOptions.PanRight
                    | PtzMoveOptions.UpArrow
                    | PtzMoveOptions.DownArrow;


                if( this.SupportsPositionQuerying )
                {
                    options |= PtzMoveOptions.TurnTo
                    | PtzMoveOptions.EnableDeviceUserDefinedStep
                    | PtzMoveOptions.SetPanStep
                    | PtzMoveOptions.SetTiltStep
                    | PtzMoveOptions.SetUpLimit
                    | PtzMoveOptions.SetDownLimit;
                }

                return options;
            }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.CanIris | ImagingFeatures.CanZoom | ImagingFeatures.CanFocus | ImagingFeatures.CanBrightness | ImagingFeatures.CanSharpness;
            }
        }
        

        /// <summary>
        /// Imaging options follow the same rule: auto modes, focus arrows, brightness and sharpness
        /// always, and the position-based options only after a position reply.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                ImagingMoveOptions options = ImagingMoveOptions.FocusAutoMode 
                | ImagingMoveOptions.IrisAutoMode
                | ImagingMoveOptions.NearArrow
                | ImagingMoveOptions.FarArrow
                | ImagingMoveOptions.Brigthness
                | ImagingMoveOptions.SharpnessHigh
                | ImagingMoveOptions.SharpnessMedium
                | ImagingMoveOptions.SharpnessLow;

                if( this.SupportsPositionQuerying )
                {
                    options |= ImagingMoveOptions.TurnTo
                    | ImagingMoveOptions.EnableDeviceUserDefinedStep
                    | ImagingMoveOptions.SetPanStep
                    | ImagingMoveOptions.SetTiltStep
                    | ImagingMoveOptions.SetUpLimit
                    | ImagingMoveOptions.SetDownLimit;
                }

                return options;
            }
        }

        public PtzProtocol Protocol
        {
            get { return PtzProtocol.dranetiad; }
        }

        public int PtzId
        {
            get { return (int)m_PtzId; }
        }

        public int PtzSubId
        {
            get { return 0; }
        }

        public string Addon
        {
            get { return ""; }
        }

        public override bool SupportsCustomCommands
        {
            get { return true; }
        }
        

        [Ion.Framework.Property(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual int HighestProgrammablePresetId
        {
            get {
            
                // m_OverridedNumberOfProgrammablePresets comes from the base class and -1 means no
                // override. An override of N presets gives a highest id of N - 1, for example 64
                // gives 63; otherwise the fixed 254 applies.
                if( this.m_OverridedNumberOfProgrammablePresets != -1 )
                    return this.m_OverridedNumberOfProgrammablePresets - 1;

                return m_HigherPresetId; 
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaximumNumberOfPresets
        {
            // 254 - 0 + 1 = 255 ids. This ignores any override that HighestProgrammablePresetId
            // applies.
            get { return (m_HigherPresetId - m_LowerPresetId + 1); }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxPanSpeed
        {
            // The setter discards its value, so the pan scale used by Move stays at 63.
            get { return 0x3F; }
            set {  }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxTiltSpeed
        {
            get { return 0x3F; }
            set { }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxZoomSpeed
        {
            // Turbo is 3, so this is 4. Move, Zoom and Focus scale 0..100% onto 1..4 and subtract
            // 1 to index DranetiaLensSpeed Low..Turbo.
            get { return (int)DranetiaLensSpeed.Turbo + 1; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaxFocusSpeed
        {
            get { return (int)DranetiaLensSpeed.Turbo + 1; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int LowerPresetId
        {
            get { return m_LowerPresetId; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int HigherPresetId
        {
            get { return m_HigherPresetId; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public bool HomePositionSupported
        {
            get { return true; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public bool EFlipSupported
        {
            get { return true; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public bool ReverseSupported
        {
            get { return false; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public bool AuxiliarySupported
        {
            get { return true; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public int MaximumNumberOfAuxiliary
        {
            // Auxiliary passes its id on without comparing it to this count; only an id of 0 is
            // turned away, in SetAuxiliary.
            get { return 8; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual bool SupportsPositionQuerying
        {
            // False until ProcessExtendedResponse has decoded a pan, tilt or zoom reply.
            get { return m_GotPositionMessage; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual PtzInterface InterfaceUsed
        {
            get { return PtzInterface.virtualinterface; }
        }

        /// <summary>
        /// Home is stored as a preset. Command2 0x03 with data2 0x22 is the frame SetPreset builds
        /// for Dranetia preset 34, which is service preset id 33 after the +1 offset, so setting that
        /// preset also moves home.
        /// </summary>
        public virtual IPtzCommandBuffer SetHomePosition()
        {
            // Sends command2 0x03 with data2 0x22 through SetZeroPanPosition.
            DebugConsole("Set Home Position");
            return SetZeroPanPosition();
        }

        /// <summary>
        /// This is the frame GotoPreset builds for Dranetia preset 34 (command2 0x07, data2 0x22),
        /// that is service id 33.
        /// </summary>
        public virtual IPtzCommandBuffer MoveToHomePosition()
        {
            DebugConsole("Move to Home Position");
            return ZeroPanPosition();
        }

        /// <summary>
        /// Scales the percent speeds, maps flag bits to direction values and returns a pooled list
        /// that the caller owns. The list holds an optional zoom speed frame followed by one
        /// combined movement frame.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            DranetiaPan panAction = DranetiaPan.None;
            DranetiaTilt tiltAction = DranetiaTilt.None;
            DranetiaZoom zoomAction = DranetiaZoom.None;

            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            //Compute speed for the movements.
            if (pan == 100)
                pan = 255;
            else
                pan = (int)Math.Ceiling((((decimal)pan / 100) * (decimal)MaxPanSpeed));

            // Example: tilt 10% gives ceil(0.10 * 63) = ceil(6.3) = 7; 100% gives 63.
            tilt = (int)Math.Ceiling((((decimal)tilt / 100) * (decimal)MaxTiltSpeed));
            // MaxZoomSpeed is 4, so 0..100% gives 0..4. The value is raised to at least 1 and
            // later lowered by 1 to index DranetiaLensSpeed Low..Turbo. Example: 30% gives ceil(1.2)
            // = 2, which is Medium; 0% gives Low.
            zoom = (int)Math.Ceiling((((decimal)zoom / 100) * (decimal)MaxZoomSpeed));
            if (zoom < (int)DranetiaLensSpeed.Low + 1)
                zoom = (int)DranetiaLensSpeed.Low + 1;

            DebugConsole("Move: " + moveCommands.ToString() + ", Zoom: " + zoomCommands);
            DebugConsole("Pan speed: " + pan); 
            DebugConsole("Tilt speed: " + tilt); 
            DebugConsole("Zoom speed: " + zoom);
            
            // Raw bit 0x01 selects Tele and 0x04 selects Wide. If both are set, Tele is chosen
            // because it is tested first.
            if ((((int)zoomCommands) & 0x01) > 0)
            {
                zoomAction = DranetiaZoom.Tele;
            }
            else if ((((int)zoomCommands) & 0x04) > 0)
            {
                zoomAction = DranetiaZoom.Wide;
            }

            // Down is tested before Up and Left before Right, so conflicting flags resolve to Down
            // and Left.
            if ((((int)moveCommands) & (int)PtzMoveCommand.BoostDown) > 0)
            {
                tiltAction = DranetiaTilt.Down;
            }
            else if ((((int)moveCommands) & (int)PtzMoveCommand.BoostUp) > 0)
            {
                tiltAction = DranetiaTilt.Up;
            }

            if ((((int)moveCommands) & (int)PtzMoveCommand.BoostLeft) > 0)
            {
                panAction = DranetiaPan.Left;
            }
            else if ((((int)moveCommands) & (int)PtzMoveCommand.BoostRight) > 0)
            {
                panAction = DranetiaPan.Right;
            }

            //Set Lense speed depending on the most move or zoom to.
            if ((((int)zoomCommands) & 0x05) > 0)
            {
                // Example: zoom 100% scales to 4, so tt = 3 is Turbo; zoom 1% scales to ceil(0.04)
                // = 1, so tt = 0 is Low.
                int tt = (zoom - 1);
                DranetiaLensSpeed speed = (DranetiaLensSpeed)tt;
                // The speed frame is added ahead of the movement frame, so it comes first in the
                // returned list.
                cmdList.Add(SetZoomLensSpeed(speed));
            }        

            // Pan speed is passed as a uint. A 50% pan arrives as ceil(31.5) = 32, and a 100% pan
            // arrives as 255, which CameraPan caps at 0x3F. With no direction flags set, both
            // command bytes are zero and only the speeds remain in the data bytes.
            cmdList.Add(CameraPanTiltZoom(panAction, (uint)pan, tiltAction, (uint)tilt, zoomAction, DranetiaFocus.None, DranetiaIris.None));

            return cmdList;
        }

        /// <summary>
        /// Same as the five-argument Move, plus focus and iris. A focus or iris direction flag also
        /// switches that lens mode to Manual, and focus gets its own speed frame. The iris percent
        /// is logged but does not affect the frame.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            //Taking the command for movement.
            DranetiaPan panAction = DranetiaPan.None;
            DranetiaTilt tiltAction = DranetiaTilt.None;
            DranetiaZoom zoomAction = DranetiaZoom.None;
            DranetiaFocus focusAction = DranetiaFocus.None;
            DranetiaIris irisAction = DranetiaIris.None;

            //Compute speed for the movements.
            if (pan == 100)
                pan = 255;
            else
                pan = (int)Math.Ceiling((((decimal)pan / 100) * (decimal)MaxPanSpeed));

            tilt = (int)Math.Ceiling((((decimal)tilt / 100) * (decimal)MaxTiltSpeed));
            zoom = (int)Math.Ceiling((((decimal)zoom / 100) * (decimal)MaxZoomSpeed));
            if (zoom < (int)DranetiaLensSpeed.Low + 1)
                zoom = (int)DranetiaLensSpeed.Low + 1;

            // Focus uses the same 1..4 scale as zoom. Example: 60% gives ceil(2.4) = 3, which
            // becomes High after the -1 below.
            focus = (int)Math.Ceiling((((decimal)focus / 100) * (decimal)MaxFocusSpeed));
            if (focus < (int)DranetiaLensSpeed.Low + 1)
                focus = (int)DranetiaLensSpeed.Low + 1;

            DebugConsole("Move: " + moveCommands.ToString() + ", Zoom: " + zoomCommands + ", Focus: " + focusCommands + ", Iris: " + irisCommand.ToString());
            DebugConsole("Pan speed: " + pan);
            DebugConsole("Tilt speed: " + tilt);
            DebugConsole("Zoom speed: " + zoom);
            DebugConsole("Focus speed: " + focus);

            if ((((int)zoomCommands) & 0x01) > 0)
            {
                zoomAction = DranetiaZoom.Tele;
            }
            else if ((((int)zoomCommands) & 0x04) > 0)
            {
                zoomAction = DranetiaZoom.Wide;
            }

            if ((((int)moveCommands) & (int)PtzMoveCommand.BoostDown) > 0)
            {
                tiltAction = DranetiaTilt.Down;
            }
            else if ((((int)moveCommands) & (int)PtzMoveCommand.BoostUp) > 0)
            {
                tiltAction = DranetiaTilt.Up;
            }

            if ((((int)moveCommands) & (int)PtzMoveCommand.BoostLeft) > 0)
            {
                panAction = DranetiaPan.Left;
            }
            else if ((((int)moveCommands) & (int)PtzMoveCommand.BoostRight) > 0)
            {
                panAction = DranetiaPan.Right;
            }

            // Far wins over Near when both flags are set, because it is tested first.
            if ((((int)focusCommands) & (int)PtzFocusCommand.BoostFar) > 0)
            {
                focusAction = DranetiaFocus.Far;
                m_FocusMode = LensFeatureMode.Manual;
            }
            else if ((((int)focusCommands) & (int)PtzFocusCommand.BoostNear) > 0)
            {
                focusAction = DranetiaFocus.Near;
                m_FocusMode = LensFeatureMode.Manual;
            }

            // Open wins over Close when both are set. Iris has no speed frame; only the direction
            // bit goes into command byte 1.
            if ((((int)irisCommand) & (int)PtzIrisCommand.BoostOpen) > 0)
            {
                irisAction = DranetiaIris.Open;
                m_IrisMode = LensFeatureMode.Manual;
            }
            else if ((((int)irisCommand) & (int)PtzIrisCommand.BoostClose) > 0)
            {
                irisAction = DranetiaIris.Close;
                m_IrisMode = LensFeatureMode.Manual;
            }

            //Set LensSpeed depending on most
            if ((((int)zoomCommands) & 0x05) > 0)
            {
                int tt = (zoom - 1);
                DranetiaLensSpeed speed = (DranetiaLensSpeed)tt;
                cmdList.Add(SetZoomLensSpeed(speed));
            }

            // Raw focus bits 0x01 or 0x04 trigger the focus speed frame. It is placed after any
            // zoom speed frame and before the movement frame.
            if ((((int)focusCommands) & 0x05) > 0)
            {
                int rr = (focus - 1);

                IPtzCommandBuffer buffer = m_BufferPool.Checkout();
                DranetiaLensSpeed speed = (DranetiaLensSpeed)rr;
                cmdList.Add(SetFocusLensSpeed(speed));
                m_FocusMode = LensFeatureMode.Manual;
            }

            IPtzCommandBuffer cmd2 = m_BufferPool.Checkout();
            // Focus Near and the iris bits go into command byte 1, and Far, pan, tilt and zoom go
            // into command byte 2, all in a single frame.
            cmdList.Add(CameraPanTiltZoom(panAction, (uint)pan, tiltAction, (uint)tilt, zoomAction, focusAction, irisAction));

            return cmdList;
        }

        /// <summary>
        /// Each set flag adds its own frame in this order: open, close, then an all-zero stop if
        /// Stop or AutoIris is set. Open and Close together therefore produce two opposing frames.
        /// The iris speed argument is only accepted and not used.
        /// </summary>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            DebugConsole("Iris: " + irisCommand.ToString());

            if ((((int)irisCommand) & (int)PtzIrisCommand.BoostOpen) > 0)
            {
                cmdList.Add(CameraIrisSwitch(DranetiaIris.Open));
            }

            if ((((int)irisCommand) & (int)PtzIrisCommand.BoostClose) > 0)
            {
                cmdList.Add(CameraIrisSwitch(DranetiaIris.Close));
            }

            if ((((int)irisCommand) & (int)PtzIrisCommand.BoostStop) > 0
                || (((int)irisCommand) & (int)PtzIrisCommand.BoostAutoIris) > 0 )
                cmdList.Add(CameraStop());

            // This runs whatever flags were passed, so even the AutoIris flag leaves the mode at
            // Manual. Only AutoIris() sets Auto.
            m_IrisMode = LensFeatureMode.Manual;

            return cmdList;
        }

        public override LensFeatureMode AutoIrisMode
        {
            get { return m_IrisMode; }
        }

        

        /// <summary>
        /// Returns an optional speed frame, then one frame per set direction flag, then a stop
        /// frame if Stop or SlowDown is set. In and Out together yield a Tele frame followed by a
        /// Wide frame.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            //Compute speed for the movements.
            zoom = (int)Math.Ceiling((((decimal)zoom / 100) * (decimal)MaxZoomSpeed));
            if (zoom < (int)DranetiaLensSpeed.Low + 1)
                zoom = (int)DranetiaLensSpeed.Low + 1;

            DebugConsole("Zoom: " + zoomCommand.ToString() + " -  speed: " + zoom);

            // The speed frame is tied to the raw bits 0x01 and 0x04, while the direction frames
            // test BoostIn and BoostOut by name.
            if ((((int)zoomCommand) & 0x05) > 0)
            {
                int tt = (zoom - 1);
                DranetiaLensSpeed speed = (DranetiaLensSpeed)tt;
                cmdList.Add(SetZoomLensSpeed(speed));
            }

            if ((((int)zoomCommand) & (int)PtzZoomCommand.BoostIn) > 0)
            {
                cmdList.Add(CameraZoom(DranetiaZoom.Tele));
            }

            if ((((int)zoomCommand) & (int)PtzZoomCommand.BoostOut) > 0)
            {
                cmdList.Add(CameraZoom(DranetiaZoom.Wide));
            }

            if ((((int)zoomCommand) & (int)PtzZoomCommand.BoostStop) > 0
                || (((int)zoomCommand) & (int)PtzZoomCommand.BoostSlowDown) > 0)
                cmdList.Add(CameraStop());

            return cmdList;
        }

        /// <summary>
        /// Builds a frame in the same layout ProcessExtendedResponse decodes as a zoom reply:
        /// command2 0x5D and the position split big-endian. Example: 1000 = 0x03E8 gives data1 0x03
        /// and data2 0xE8; bits above 16 are dropped.
        /// </summary>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x5D, (byte)(position >> 8 & 0xFF), (byte)(position & 0xFF), ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Works like Zoom, with CameraFocus frames. Focus is set to Manual on every call, even one
        /// that carries only a stop.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int focus)
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            //Compute speed for the movements.
            focus = (int)Math.Ceiling((((decimal)focus / 100) * (decimal)MaxFocusSpeed));
            if (focus < (int)DranetiaLensSpeed.Low + 1)
                focus = (int)DranetiaLensSpeed.Low + 1;

            DebugConsole("Focus: " + focusCommand.ToString() + " -  speed: " + focus);

            if ((((int)focusCommand) & 0x05) > 0)
            {
                int tt = (focus - 1);
                DranetiaLensSpeed speed = (DranetiaLensSpeed)tt;
                cmdList.Add(SetFocusLensSpeed(speed));
            }

            if ((((int)focusCommand) & (int)PtzFocusCommand.BoostFar) > 0)
            {
                cmdList.Add(CameraFocus(DranetiaFocus.Far));
            }

            if ((((int)focusCommand) & (int)PtzFocusCommand.BoostNear) > 0)
            {
                cmdList.Add(CameraFocus(DranetiaFocus.Near));
            }

            if ((((int)focusCommand) & (int)PtzFocusCommand.BoostStop) > 0
                || (((int)focusCommand) & (int)PtzFocusCommand.BoostSlowDown) > 0)
                cmdList.Add(CameraStop());

            m_FocusMode = LensFeatureMode.Manual;

            return cmdList;
        }

        public override LensFeatureMode AutoFocusMode
        {
            get { return m_FocusMode; }
        }

        /// <summary>
        /// Reports the fixed service range 0..254, before the +1 offset the preset methods apply.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        /// <summary>
        /// Example: service id 33 becomes 34 (0x22), giving command2 0x07 and data2 0x22, the same
        /// frame as MoveToHomePosition. The byte cast keeps only the low 8 bits, so the range stays
        /// 0..254.
        /// </summary>
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            //Presets in Dranetia start at 1, so the preset id is offset by one.
            presetId += 1;

            // Dranetia ids 70 and 71, that is service ids 69 and 70, are sent without a log line.
            if( presetId != 70 && presetId != 71 )
                DebugConsole("GotoPreset: " + presetId);
            
            return Preset((byte)presetId, DranetiaPresetAction.Goto);
        }

        /// <summary>
        /// Command2 0x03 with the offset id in data2. Service id 33 also overwrites the home
        /// position stored by SetHomePosition.
        /// </summary>
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            //Presets in Dranetia start at 1, so the preset id is offset by one.
            presetId += 1;
            DebugConsole("SetPreset: " + presetId);
            return Preset((byte)presetId, DranetiaPresetAction.Set);
        }

        /// <summary>
        /// Command2 0x05 with the offset id in data2, built the same way as Set and Goto.
        /// </summary>
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            //Presets in Dranetia start at 1, so the preset id is offset by one.
            presetId += 1;
            DebugConsole("ClearPreset: " + presetId);
            return Preset((byte)presetId, DranetiaPresetAction.Clear);
        }

        /// <summary>
        /// Decodes the hex string under ARG_ACTION_RAWCOMMAND and copies the bytes as-is into one
        /// pooled buffer, with no framing or checksum added. A missing key makes the Dictionary
        /// indexer throw KeyNotFoundException. waitTimeMs is left unchanged.
        /// </summary>
        public override PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
        {
            int numBytes = 0;
            
            byte[] bytes = HexEncoding.GetBytes(args[ARG_ACTION_RAWCOMMAND], out numBytes);

            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();
            // The list comes from a pool, so it is cleared before use in case it was returned with
            // entries.
            cmdList.Clear();

            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            System.Buffer.BlockCopy( bytes, 0, buffer.Buffer, 0, bytes.Length );
            buffer.ValidSize = bytes.Length;
            cmdList.Add( buffer );
            
            return cmdList;
        }

        /// <summary>
        /// Returns null instead of a list, so no frames are produced for keypad input; RawCommand,
        /// SetCameraType and TriggerAutoFocus below behave the same way.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        public IPtzCommandBuffer RawCommand( string command )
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
        /// Sends command2 0x2B with data2 = DranetiaSwitchAction.Auto (0) and records focus as
        /// Auto.
        /// </summary>
        public PtzCommandBufferList AutoFocus()
        {
            DebugConsole("Auto focus");
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            cmdList.Add(AutoFocus(DranetiaSwitchAction.Auto));

            m_FocusMode = LensFeatureMode.Auto;

            return cmdList;
        }

        public PtzCommandBufferList AutoIris()
        {
            DebugConsole("Auto Iris");
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            cmdList.Add(AutoIris(DranetiaSwitchAction.Auto));

            m_IrisMode = LensFeatureMode.Auto;

            return cmdList;
        }

        /// <summary>
        /// Same 0x2B frame with data2 = Off (2). Focus becomes Manual.
        /// </summary>
        public PtzCommandBufferList AutoFocusOff()
        {
            DebugConsole("Auto focus Off");
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout(); ;

            cmdList.Add(AutoFocus(DranetiaSwitchAction.Off));

            m_FocusMode = LensFeatureMode.Manual;

            return cmdList;
        }

        /// <summary>
        /// Command2 0x2D with data2 = Off (2). Iris becomes Manual.
        /// </summary>
        public PtzCommandBufferList AutoIrisOff()
        {
            DebugConsole("Auto Iris Off");
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            cmdList.Add(AutoIris(DranetiaSwitchAction.Off));

            m_IrisMode = LensFeatureMode.Manual;

            return cmdList;
        }

        /// <summary>
        /// Builds three query frames, pan 0x51, tilt 0x53 and zoom 0x55, each with zero data bytes.
        /// ProcessExtendedResponse decodes the reply codes 0x59, 0x5B and 0x5D. Once one of those
        /// replies is decoded, SupportsPositionQuerying turns true.
        /// </summary>
        public virtual PtzCommandBufferList QueryPosition()
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            IPtzCommandBuffer panPositionQuery = m_BufferPool.Checkout();
            IPtzCommandBuffer tiltPositionQuery = m_BufferPool.Checkout();
            IPtzCommandBuffer  zoomPositionQuery = m_BufferPool.Checkout();

            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x51, 0, 0, ref panPositionQuery);
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x53, 0, 0, ref tiltPositionQuery);
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x55, 0, 0, ref zoomPositionQuery);

            cmdList.Add( panPositionQuery );
            cmdList.Add( tiltPositionQuery );
            cmdList.Add( zoomPositionQuery );
            

            return cmdList;
        }

        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }

        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }

        /// <summary>
        /// Feeds bytes one at a time into the persistent window, trying to decode after each byte.
        /// decodedMessages stays null unless at least one reply was decoded. The list it returns is
        /// newly allocated, not taken from a pool.
        /// </summary>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
            
            List<IPtzControlDriverMessage> Messages = new List<IPtzControlDriverMessage>();
            
            //Process incomming message in here
            for (int dataPosition = 0; dataPosition < dataLen; dataPosition++)
            {
                // A full window that did not decode is slid left by one byte, so a frame starting
                // at any offset is eventually aligned. Example: with 7 held, pos = 1, bytes 1..6
                // move to 0..5, the count drops to 6 and the new byte goes to index 6.
                if (this.m_UsedIncommingData >= 7)
                {
                    int pos = this.m_UsedIncommingData - 6;
                    for (int i = 0; i < 6; i++)
                        this.m_IncommingData[i] = this.m_IncommingData[i + pos];
                    this.m_UsedIncommingData -= pos;
                }

                this.m_IncommingData[this.m_UsedIncommingData] = data[dataPosition];
                this.m_UsedIncommingData++;

                // TryProcessMessage acts only when exactly 7 bytes are held, so the first six
                // bytes of a frame pass through without effect.
                TryProcessMessage(ref Messages);
            }
            
            if (Messages.Count > 0)
                decodedMessages = Messages;
        }

        /// <summary>
        /// Adds frames in the order tilt, pan, zoom, skipping any element missing from Values. Each
        /// int is cast to uint and only its low 16 bits reach the frame, so an empty dictionary
        /// gives an empty list.
        /// </summary>
        public virtual PtzCommandBufferList GotoPosition( Dictionary<PtzPositionElement, int> Values )
        {
            PtzCommandBufferList cmdList = m_CmdListPool.Checkout();

            int position;
            if( Values.TryGetValue( PtzPositionElement.TiltPosition, out position ) )
                cmdList.Add( this.GotoTilt( (uint)position ) );
            if( Values.TryGetValue( PtzPositionElement.PanPosition, out position ) )
                cmdList.Add( this.GotoPan( (uint)position ) );
            if( Values.TryGetValue( PtzPositionElement.ZoomPosition, out position ) )
                cmdList.Add( this.GotoZoom( (uint)position ) );

            return cmdList;
        }

        public virtual PtzCommandBufferList QueryVersion()
        {
            //Returns an empty list
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Command2 0x49 with zero data bytes, built for the current address.
        /// </summary>
        public IPtzCommandBuffer SetNorth()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x49, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary>
        /// Pan and tilt limits and step angles are not available: these methods report false with
        /// zero outputs.
        /// </summary>
        public virtual bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = 0;
            RigthLimit = 0;

            return false;
        }

        public virtual bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = 0;
            DownLimit = 0;

            return false;
        }

        public virtual bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = 0;
            TiltStep = 0;

            return false;
        }

        public virtual int GetIrisTimeout()
        {
            return 0;
        }

        /// <summary>
        /// persist is ignored. The id is cast to byte, so only its low 8 bits are sent, and an id
        /// of 0 yields null from SetAuxiliary instead of a frame.
        /// </summary>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            DebugConsole("SetAuxiliary: " + id + " - Set: " + setAuxiliary);
            if (setAuxiliary)
                return SetAuxiliary((byte)id, DranetiaAuxAction.Set);
            else
                return SetAuxiliary((byte)id, DranetiaAuxAction.Clear);
        }

        #region Message Decoders

        /// <summary>
        /// Holds only the static frame builder, shared by every command method and by
        /// ZoomQueryResponse.
        /// </summary>
        public struct Message
        {
            /// <summary>
            /// Fills bytes 0..6 of the supplied buffer and sets ValidSize to 7, so the buffer must
            /// have at least seven bytes. The checksum is the sum of bytes 1..5 mod 256. Example:
            /// address 1, command2 0x07, data2 0x22 gives 1 + 7 + 34 = 42 = 0x2A.
            /// </summary>
            public static void GetMessage(uint address, byte command1, byte command2, byte data1, byte data2, ref IPtzCommandBuffer FormatedMessage)
            {
                if (address < 1 & address > 256)
                    throw new Exception("Protocol Dranetia D support 256 devices only");


                // byte.Parse throws OverflowException for an address above 255, so such an id
                // fails here when a frame is built.
                byte deviceAddress = byte.Parse(address.ToString());
                // The sum is taken in int and then reduced, so an overflow past 255 wraps.
                // Example: 0xFF + 0x02 = 257 gives 1.
                byte checkSum = (byte)((deviceAddress + command1 + command2 + data1 + data2) % 256);

                FormatedMessage.Buffer[0] = DranetiaD.STX;
                FormatedMessage.Buffer[1] = deviceAddress;                               
                FormatedMessage.Buffer[2] = command1;                               
                FormatedMessage.Buffer[3] = command2;                               
                FormatedMessage.Buffer[4] = data1;                               
                FormatedMessage.Buffer[5] = data2;                               
                FormatedMessage.Buffer[6] = checkSum;

                FormatedMessage.ValidSize = 7;
            }
        }

        #endregion

        #region Command implementation

        
        /// <summary>
        /// Start byte of every frame. TryProcessMessage checks incoming frames against the same
        /// 0xFF value.
        /// </summary>
        static readonly byte STX = 0xFF;

        #endregion

        #region Enumerations

        private enum DranetiaAction
        {
            Start = 0,
            Stop = 1
        }

        /// <summary>
        /// These values are the command2 opcodes used directly by SetAuxiliary.
        /// </summary>
        private enum DranetiaAuxAction
        {
            Set = 0x09,
            Clear = 0x0B
        }

        /// <summary>
        /// Near is a command-byte-1 bit and Far a command-byte-2 bit, which is why CameraFocus
        /// writes them to different positions.
        /// </summary>
        private enum DranetiaFocus
        {
            None = 0x00,
            Near = 0x01,
            Far = 0x80
        }

        private enum DranetiaIris
        {
            None = 0x00,
            Open = 0x02,
            Close = 0x04
        }

        /// <summary>
        /// Sent as data2 of the 0x25 (zoom) and 0x27 (focus) speed frames. The percent-to-speed
        /// code produces 0..3 by subtracting 1 from a 1..4 value.
        /// </summary>
        private enum DranetiaLensSpeed
        {
            Low = 0,
            Medium = 1,
            High = 2,
            Turbo = 3
        }

        private enum DranetiaPan
        {
            None = 0x00,
            Left = 0x04,
            Right = 0x02
        }

        private enum DranetiaPatternAction
        {
            Start = 0,
            Stop = 1,
            Run = 2
        }

        private enum DranetiaScan
        {
            Auto = 0,
            Manual = 1
        }

        private enum DranetiaSwitch
        {
            On = 1,
            Off = 2
        }

        /// <summary>
        /// Sent as data2 of the auto focus (0x2B), auto iris (0x2D) and AGC (0x2F) frames.
        /// </summary>
        private enum DranetiaSwitchAction
        {
            Auto = 0,
            On = 1,
            Off = 2
        }

        private enum DranetiaTilt
        {
            None = 0x00,
            Up = 0x08,
            Down = 0x10
        }

        private enum DranetiaZoom
        {
            None = 0x00,
            Wide = 0x40,
            Tele = 0x20
        }

        #endregion

        #region Commands

        /// <summary>
        /// Chooses command2 in GetPresetValues: Set 0x03, Clear 0x05, Goto 0x07.
        /// </summary>
        internal enum DranetiaPresetAction
        {
            Set,
            Clear,
            Goto
        }


        //These are Preset commands for the preset value
        //In this command I have to send the preset value in Byte[5]

        internal static void GetPresetValues(byte preset, DranetiaPresetAction action, ref byte cmd1, ref byte cmd2, ref byte data1, ref byte data2)
        {
            // Every preset frame has command1 0 and data1 0 and carries the preset in data2; only
            // command2 changes. An unlisted action falls back to Set's 0x03.
            cmd1 = 0x00;
            cmd2 = 0x00;
            data1 = 0x00;
            data2 = preset;

            switch (action)
            {
                case DranetiaPresetAction.Set:
                    cmd2 = 0x03;
                    break;
                case DranetiaPresetAction.Clear:
                    cmd2 = 0x05;
                    break;
                case DranetiaPresetAction.Goto:
                    cmd2 = 0x07;
                    break;
                default:
                    cmd2 = 0x03;
                    break;
            }
        }

        /// <summary>
        /// Example: Preset(5, Goto) with address 1 produces FF 01 00 07 00 05 0D. The buffer is
        /// from m_BufferPool and belongs to the caller.
        /// </summary>
        internal IPtzCommandBuffer Preset(byte preset, DranetiaPresetAction action)
        {
            byte CommandByte1 = 0x00;
            byte CommandByte2 = 0x00;
            byte DataByte1 = 0x00;       // Set to reserved zero
            byte DataByte2 = 0x00;       // DataByte2 contains the preset number

            GetPresetValues(preset, action, ref CommandByte1, ref CommandByte2, ref DataByte1, ref DataByte2);

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, CommandByte1, CommandByte2, DataByte1, DataByte2, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// This is the frame GotoPreset builds for Dranetia preset 0x21, that is service id 32.
        /// </summary>
        private IPtzCommandBuffer Flip()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x07, 0, 0x21, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer ZeroPanPosition()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x07, 0, 0x22, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer SetZeroPanPosition()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x03, 0, 0x22, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// The action value is the command2 opcode itself. Example: setting auxiliary 3 gives
        /// command2 0x09 and data2 0x03, and clearing it gives 0x0B. An id of 0 returns null, which
        /// callers may add to a list as is.
        /// </summary>
        private IPtzCommandBuffer SetAuxiliary(byte auxiliaryID, DranetiaAuxAction action)
        {
            if (auxiliaryID <= 0)
                return null;

            if (auxiliaryID > 255)
                return null;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, (byte)action, 0, auxiliaryID, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Command2 0x0F with zero data bytes.
        /// </summary>
        private IPtzCommandBuffer RemoteReset()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x0F, 0, 0, ref bufferThatCanBeUsed);
            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Start sends command2 0x11 and stop sends 0x13, with the zone number in data2.
        /// </summary>
        private IPtzCommandBuffer Zone(byte zone, DranetiaAction action)
        {
            if (zone < 1 & zone > 8)
                throw new Exception("Zone value should be between 0x01 and 0x08 include");

            byte Action;
            if( action == DranetiaAction.Start )
                Action = 0x11;
            else
                Action = 0x13;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, Action, 0, zone, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Emits one 7-byte frame per character and packs them back to back into a single pooled
        /// buffer with ValidSize = length * 7, after cutting the text to 40 characters.
        /// Convert.ToByte throws OverflowException for a character above 255.
        /// </summary>
        private IPtzCommandBuffer WriteToScreen(string text)
        {
            //Hex     DataByte1   DataByte2
            //1 - 40  000         ASCII CHAR 1
            //1 - 40  001         ASCII CHAR 2
            //1 - 40  010         ASCII CHAR 3
            //1 - 40  011         ASCII CHAR 4
            //1 - 40  100         ASCII CHAR 5
            //1 - 40  101         ASCII CHAR 6
            //1 - 40  110         ASCII CHAR 7
            if (text.Length > 40)
                text = text.Remove(40, text.Length - 40); //Max screen size is 40 char, if is above will cut the message

            // count is the byte offset into the output buffer. count / 7 is therefore the
            // character index written to data1. Example: for "AB", 'A' goes at offset 0 with data1
            // 0 and 'B' at offset 7 with data1 1, for a total of 14 bytes.
            int count = 0;
            IPtzCommandBuffer buffer = m_BufferPool.Checkout();
            foreach (char c in text)
            {
                //I will have to create a message per each character 
                byte pos = Convert.ToByte(count/7);
                byte val = Convert.ToByte(c);

                IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
                DranetiaD.Message.GetMessage(m_PtzId, 0, 0x15, pos, val, ref bufferThatCanBeUsed);

                //Copy depending in the count.
                Array.Copy(bufferThatCanBeUsed.Buffer, 0, buffer.Buffer, count, 7);
                count += 7;
                // Each per-character frame is returned to the pool as soon as its bytes are copied
                // out.
                m_BufferPool.Checkin(bufferThatCanBeUsed);
            }
            
            buffer.ValidSize = (text.Length * 7);
            return buffer;
        }

        private IPtzCommandBuffer ClearScreen()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x17, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Command2 0x19 with the alarm number in data2. Convert.ToByte throws OverflowException
        /// for an id above 255.
        /// </summary>
        private IPtzCommandBuffer AlarmAcknowledge(uint alarmID)
        {
            //Dranetia D implement 8 alarms, as alarms will be triggered this event should be acknowledged.
            if (alarmID < 1 & alarmID > 8)
                throw new Exception("Only 8 alarms allowed for Dranetia P implementation");

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x19, 0, Convert.ToByte(alarmID), ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Start sends command2 0x1B and stop sends 0x1D, with no data.
        /// </summary>
        private IPtzCommandBuffer ZoneScan(DranetiaAction action)
        {
            byte Action;
            if( action == DranetiaAction.Start )
                Action = 0x1B;
            else
                Action = 0x1D;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, Action, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Start 0x1F, Stop 0x21, Run 0x23. Any other value falls back to Run.
        /// </summary>
        private IPtzCommandBuffer Pattern(DranetiaPatternAction action)
        {
            byte Action;
            switch (action)
            {
                case DranetiaPatternAction.Start:
                    Action = 0x1F;
                    break;
                case DranetiaPatternAction.Stop:
                    Action = 0x21;
                    break;
                case DranetiaPatternAction.Run:
                    Action = 0x23;
                    break;
                default:
                    Action = 0x23;
                    break;
            }

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, Action, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Command2 0x25 with the speed index 0..3 in data2. Move and Zoom put this frame ahead of
        /// the zoom movement.
        /// </summary>
        private IPtzCommandBuffer SetZoomLensSpeed(DranetiaLensSpeed speed)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x25, 0, (byte)speed, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Command2 0x27 with the speed index 0..3 in data2, used by Move and Focus.
        /// </summary>
        private IPtzCommandBuffer SetFocusLensSpeed(DranetiaLensSpeed speed)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x27, 0, (byte)speed, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer ResetCamera()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x29, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AutoFocus(DranetiaSwitchAction action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x2B, 0, (byte)action, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AutoIris(DranetiaSwitchAction action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x2D, 0, (byte)action, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// AGC uses command2 0x2F with a DranetiaSwitchAction in data2; the two builders below use
        /// 0x31 and 0x33 with DranetiaSwitch values On 1 or Off 2.
        /// </summary>
        private IPtzCommandBuffer AGC(DranetiaSwitchAction action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x2F, 0, (byte)action, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer BackLightCompensation(DranetiaSwitch action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x31, 0, (byte)action, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AutoWhiteBalance(DranetiaSwitch action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x33, 0, (byte)action, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer EnableDevicePhaseDelayMode()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x35, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// The same speed value is written to both data bytes.
        /// </summary>
        private IPtzCommandBuffer SetShutterSpeed(byte speed)
        {
            //Speed can be adjusted between 0x00 and 0xFF
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x37, speed, speed, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustLineLockPhaseDelay()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x39, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustWhiteBalanceRB()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x3B, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustWhiteBalanceMG()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x3D, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustGain()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x3F, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustAutoIrisLevel()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x41, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer AdjustAutoIrisPeakValue()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x43, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Builds command2 0x45 for m_PtzId; the deviceAddress argument does not change the frame.
        /// </summary>
        private IPtzCommandBuffer Query(uint deviceAddress)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x45, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Sends the target big-endian in the data bytes. Example: 0x1234 gives data1 0x12 and
        /// data2 0x34; anything above 0xFFFF loses its upper bits.
        /// </summary>
        protected virtual IPtzCommandBuffer GotoPan(uint Pan)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            byte Data1 = (byte)(Pan >> 8 & 0xFF);
            byte Data2 = (byte)(Pan & 0xFF);
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x4B, Data1, Data2, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Same layout as GotoPan with command2 0x4D.
        /// </summary>
        protected virtual IPtzCommandBuffer GotoTilt(uint Tilt)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            byte Data1 = (byte)(Tilt >> 8 & 0xFF);
            byte Data2 = (byte)(Tilt & 0xFF);
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x4D, Data1, Data2, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Same layout with command2 0x4F.
        /// </summary>
        private IPtzCommandBuffer GotoZoom(uint Zoom)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            byte Data1 = (byte)(Zoom >> 8 & 0xFF);
            byte Data2 = (byte)(Zoom & 0xFF);
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0x4F, Data1, Data2, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// 0x88 is DranetiaSense | DranetiaCameraOnOff; off sends DranetiaCameraOnOff alone.
        /// </summary>
        private IPtzCommandBuffer CameraSwitch(DranetiaSwitch action)
        {
            byte One, Two;
            One = 0x08;
            Two = 0x00;
            if (action == DranetiaSwitch.On)
                One = 0x88;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, One, Two, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// The iris bit goes into command byte 1. None gives all-zero command bytes, the same frame
        /// as CameraStop.
        /// </summary>
        private IPtzCommandBuffer CameraIrisSwitch(DranetiaIris action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, (byte)action, 0, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Near is written to command byte 1 and everything else to command byte 2, so Far sets bit
        /// 0x80 there and None leaves both bytes zero.
        /// </summary>
        private IPtzCommandBuffer CameraFocus(DranetiaFocus action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();

            if (action == DranetiaFocus.Near)
                DranetiaD.Message.GetMessage(m_PtzId, (byte)action, 0, 0, 0, ref bufferThatCanBeUsed);
            else
                DranetiaD.Message.GetMessage(m_PtzId, 0, (byte)action, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer CameraZoom(DranetiaZoom action)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, (byte)action, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Tilt speed goes in data2, capped at 0x3F; the direction bit goes in command2.
        /// </summary>
        private IPtzCommandBuffer CameraTilt(DranetiaTilt action, uint speed)
        {
            //If speed specify depending of the Device
            if (speed < 0x00)
                speed = 0x00;
            if (speed > 0x3F)
                speed = 0x3F;
            
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, (byte)action, 0, (byte)speed, ref bufferThatCanBeUsed);		

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Pan speed goes in data1, capped at 0x3F; the direction bit goes in command2.
        /// </summary>
        private IPtzCommandBuffer CameraPan(DranetiaPan action, uint speed)
        {
            //If speed specify depending of the Device
            if (speed < 0x00)
                speed = 0x00;
            if (speed > 0x3F)
                speed = 0x3F;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, (byte)action, (byte)speed, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        /// <summary>
        /// Builds each part as its own frame and adds its command and data bytes into a scratch
        /// buffer, then rebuilds a fresh frame so the checksum covers the merged bytes. The
        /// additions cannot collide because every bit is distinct within its byte. Example: pan
        /// left at 32 and tilt up at 7 give command2 0x04 + 0x08 = 0x0C, data1 0x20 and data2 0x07.
        /// </summary>
        private IPtzCommandBuffer CameraPanTiltZoom(DranetiaPan panAction, uint panSpeed, DranetiaTilt tiltAction, uint tiltSpeed, DranetiaZoom zoomAction, DranetiaFocus focusAction
                                                    , DranetiaIris irisAction)
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            IPtzCommandBuffer bufferTemp = null;

            // Only bytes 2..5 are cleared because only they are accumulated; the scratch buffer's
            // other bytes are never read.
            bufferThatCanBeUsed.Buffer[2] = 0;
            bufferThatCanBeUsed.Buffer[3] = 0;
            bufferThatCanBeUsed.Buffer[4] = 0;
            bufferThatCanBeUsed.Buffer[5] = 0;
            
            bufferTemp = CameraTilt(tiltAction, tiltSpeed);
            bufferThatCanBeUsed.Buffer[3] += bufferTemp.Buffer[3];
            bufferThatCanBeUsed.Buffer[5] += bufferTemp.Buffer[5];
            // Each part frame goes back to the pool right after its bytes are read, so only the
            // scratch buffer and the final frame stay checked out.
            m_BufferPool.Checkin(bufferTemp);
            
            bufferTemp = CameraPan(panAction, panSpeed);
            bufferThatCanBeUsed.Buffer[3] += bufferTemp.Buffer[3];
            bufferThatCanBeUsed.Buffer[4] += bufferTemp.Buffer[4];
            m_BufferPool.Checkin(bufferTemp);
            
            bufferTemp = CameraZoom(zoomAction);
            bufferThatCanBeUsed.Buffer[3] += bufferTemp.Buffer[3];
            m_BufferPool.Checkin(bufferTemp);

            // Focus contributes to both command bytes because Near lives in byte 1 and Far in byte
            // 2.
            bufferTemp = CameraFocus(focusAction);
            bufferThatCanBeUsed.Buffer[2] += bufferTemp.Buffer[2];
            bufferThatCanBeUsed.Buffer[3] += bufferTemp.Buffer[3];
            m_BufferPool.Checkin(bufferTemp);

            bufferTemp = CameraIrisSwitch(irisAction);
            bufferThatCanBeUsed.Buffer[2] += bufferTemp.Buffer[2];
            m_BufferPool.Checkin(bufferTemp);

            // The final frame is built from the merged bytes; the scratch buffer returns to the
            // pool and the caller owns this one.
            IPtzCommandBuffer bufferThatCanBeUsed2 = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, bufferThatCanBeUsed.Buffer[2], bufferThatCanBeUsed.Buffer[3], bufferThatCanBeUsed.Buffer[4],
                bufferThatCanBeUsed.Buffer[5], ref bufferThatCanBeUsed2);

            m_BufferPool.Checkin(bufferThatCanBeUsed);
           
            return bufferThatCanBeUsed2;
        }

        /// <summary>
        /// All command and data bytes are zero, so the frame carries only the address and a
        /// checksum equal to the address.
        /// </summary>
        private IPtzCommandBuffer CameraStop()
        {
            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, 0, 0, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        private IPtzCommandBuffer CameraScan(DranetiaScan scan)
        {
            byte action = DranetiaAutoManualScan;

            // 0x90 is DranetiaSense | DranetiaAutoManualScan; manual sends DranetiaAutoManualScan alone.
            if (scan == DranetiaScan.Auto)
                action = 0x90;

            IPtzCommandBuffer bufferThatCanBeUsed = m_BufferPool.Checkout();
            DranetiaD.Message.GetMessage(m_PtzId, action, 0, 0, 0, ref bufferThatCanBeUsed);

            return bufferThatCanBeUsed;
        }

        #endregion

        #region Message processing

        /// <summary>
        /// Looks at command2 (frame byte 3): 0x59 is pan, 0x5B tilt and 0x5D zoom. Each matching
        /// reply becomes a message, updates m_PtzPositionInfo and sets m_GotPositionMessage. Any
        /// other code produces nothing, although the caller still consumes the frame.
        /// </summary>
        protected virtual void ProcessExtendedResponse(ref List<IPtzControlDriverMessage> Message)
        {
            if (0x59 == m_IncommingData[3])
            {
                // Big-endian 16-bit position from the data bytes. Example: data1 0x01 and data2
                // 0x2C give 300.
                uint position = (uint)(m_IncommingData[4] << 8) | m_IncommingData[5];

                Message.Add(new DranetiaControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.PanResponse,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = position,
                });

                m_PtzPositionInfo.PanPosition = (int)position;

                m_GotPositionMessage = true;
            }
            else if (0x5B == m_IncommingData[3])
            {
                uint position = (uint)(m_IncommingData[4] << 8) | m_IncommingData[5];

                Message.Add(new DranetiaControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.TiltResponse,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = position,
                });

                m_PtzPositionInfo.TiltPosition = (int)position;

                m_GotPositionMessage = true;
            }
            else if (0x5D == m_IncommingData[3])
            {
                uint position = (uint)(m_IncommingData[4] << 8) | m_IncommingData[5];

                Message.Add(new DranetiaControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.ZoomResponse,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = position,
                });

                m_PtzPositionInfo.ZoomPosition = (int)position;

                m_GotPositionMessage = true;
            }
        }

        /// <summary>
        /// Decodes only when exactly 7 bytes are held, byte 0 is 0xFF, the address matches m_PtzId
        /// and the checksum agrees. Any failure returns without clearing the window, so
        /// ProcessIncomingData slides it by one byte and keeps looking for the next frame.
        /// </summary>
        private void TryProcessMessage(ref List<IPtzControlDriverMessage> Message )
        {
            if (m_UsedIncommingData != 7)
                return;

            if (m_IncommingData[0] != 0xFF)
            {
                return;
            }

            // A reply for another address is not consumed here; the sliding window drops it one
            // byte at a time.
            if (m_IncommingData[1] != m_PtzId)
            {
                return;
            }
            
            // Confirm the checksum
            int expChecksum = 0;
            // Recomputes the checksum the way GetMessage builds it: bytes 1..5 summed and masked
            // to 8 bits. Example: 01 00 59 01 2C gives 1 + 89 + 1 + 44 = 135 = 0x87.
            for (int i = 1; i < 6; i++)
            {
                expChecksum += m_IncommingData[i];
            }
            expChecksum &= 0xFF;
            
            if (expChecksum == m_IncommingData[6])
            {
                //Process extended response command
                ProcessExtendedResponse(ref Message);
                // Clearing the window after a good frame keeps its bytes from being matched again
                // as part of a later frame.
                m_UsedIncommingData = 0;
                return;
            }
            else
            {
                // A bad checksum is only logged, and only when m_LogLevel is above 0.
                if (m_LogLevel > 0)
                    Console.WriteLine("Invalid Checksum {0:X2} != {1:X2}", expChecksum, m_IncommingData[6]);
            }   
        }
        #endregion

        /// <summary>
        /// Writes with a fixed prefix only when the base class's m_LogLevel is above 0, so normal
        /// operation prints nothing.
        /// </summary>
        private void DebugConsole(string message)
        {
            if (m_LogLevel > 0)
                Console.WriteLine("Dranetia-D : {0}", message);
        }

    }
}
