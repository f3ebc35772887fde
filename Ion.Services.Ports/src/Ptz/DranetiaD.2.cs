/*
 * Presents one camera pan-tilt-zoom driver type to the framework through IPtzControlDriver and
 * BasePtzControlDriver, with its capability values exposed as framework properties. The only
 * computed logic is GetPresetValues, which fills protocol command bytes by reference from a preset
 * action. Every other member hands back a fixed value: 0, true or null. Every command-building
 * method returns a null buffer or list, whatever its arguments. No instance fields are written, so
 * instances share no state beyond the static STX value set once by the static constructor, and the
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Ports;
using Ion.Framework;
using Ion.Services.Ports.Common;
using System.Diagnostics;
using System.IO.Ports;

namespace Ion.Services.Ports.Ptz
{
    public partial class DranetiaD : Ion.Services.Ports.Ptz.BasePtzControlDriver, IPtzControlDriver
    {
        /// <summary>
        /// Add and remove discard the handler, so subscribing or unsubscribing is accepted without
        /// error, but no handler is kept and none is ever invoked through this event.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member of DranetiaD is
        /// used, so every instance sees STX as 255 (0xFF). Because it is assigned in a static
        /// constructor, STX is a static member.
        /// </summary>
        static DranetiaD()
        {
            STX = 255;
        }

        /// <summary>
        /// Builds no state. Together with the empty Initialize, this means PtzId and PtzSubId read
        /// 0 for every instance.
        /// </summary>
        public DranetiaD()
        {
        }

        /// <summary>
        /// Virtual so a derived driver can override it. Here the two ids are not stored, so later
        /// reads of PtzId and PtzSubId still give 0.
        /// </summary>
        public virtual void Initialize(int ptzId, int ptzSubId)
        {
        }

        /// <summary>
        /// Returns null, as do the three capability getters below it, so a caller must check for
        /// null before reading any member of the result.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get { return null; }
        }

        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get { return null; }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get { return null; }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get { return null; }
        }

        /// <summary>
        /// Null for every instance, so callers cannot read protocol details from this driver
        /// without a null check.
        /// </summary>
        public PtzProtocol Protocol
        {
            get { return null; }
        }

        public int PtzId
        {
            get { return 0; }
        }

        public int PtzSubId
        {
            get { return 0; }
        }

        public string Addon
        {
            get { return null; }
        }

        #region Public Parameters

        #region Read Only
        /// <summary>
        /// Overrides the base value with a constant true.
        /// </summary>
        public override bool SupportsCustomCommands
        {
            get { return true; }
        }

        /// <summary>
        /// The Property attribute publishes this getter under the key shown. Every property below
        /// carries the same ReadAccess, HttpServiceName, ServiceName, IsCodeDefined and
        /// IsExportable settings and differs only in its key.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public virtual int HighestProgrammablePresetId
        {
            get { return 0; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfPresets
        {
            get { return 0; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }
        #endregion Read Only

        #region Read Write
        /// <summary>
        /// The setter discards the value, so after setting MaxPanSpeed to 40 a read still returns
        /// 0.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxPanSpeed
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// As with MaxPanSpeed, a written value is dropped and the getter keeps returning 0.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxTiltSpeed
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Unlike the pan and tilt speeds above, this property has no setter, so it is read-only
        /// despite its region.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxZoomSpeed
        {
            get { return 0; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxFocusSpeed
        {
            get { return 0; }
        }

        /// <summary>
        /// Reads 0, as does HigherPresetId. PresetRange does not update either one.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int LowerPresetId
        {
            get { return 0; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int HigherPresetId
        {
            get { return 0; }
        }

        /// <summary>
        /// Reports true as a constant. EFlipSupported, ReverseSupported and AuxiliarySupported
        /// below follow the same pattern.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool HomePositionSupported
        {
            get { return true; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool EFlipSupported
        {
            get { return true; }
        }
 
        [Ion.Framework.Property(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool ReverseSupported
        { 
            get { return true; } 
         }

        [Ion.Framework.Property(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool AuxiliarySupported
        { 
            get { return true; } 
        }


        /// <summary>
        /// Reads 0 regardless of AuxiliarySupported.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfAuxiliary
        { 
            get { return 0; } 
        }

        /// <summary>
        /// Virtual, so a derived driver may change the answer. Here the getter yields true.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = PropertySecurityType.Set, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public virtual bool SupportsPositionQuerying
        {
            get
            {
                return true;
            }
        }

        #endregion Read Write
        #endregion Public Parameters

        #region Public Ptz Commands

        #region Home
        /// <summary>
        /// Virtual. It returns a null buffer, so a caller has no bytes to send for this command
        /// unless a subclass supplies them.
        /// </summary>
        public virtual IPtzCommandBuffer SetHomePosition()
        {
            IPtzCommandBuffer buffer = null;
            return buffer;
        }

        public virtual IPtzCommandBuffer MoveToHomePosition()
        {
            IPtzCommandBuffer buffer = null;
            return buffer;
        }
        #endregion Home

        #region MoveZoom
        /// <summary>
        /// None of the arguments are read, so any combination of move and zoom commands yields
        /// null.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            return null;
        }
       
       #endregion //MoveZoom

        #region Move Zoom Iris Focus
        /// <summary>
        /// Adds focus and iris controls to the overload above. As with that overload, none of the
        /// arguments are read and the result is null.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom,
                                        PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            return null;
        }
        #endregion //Move Zoom Iris Focus

        #region Iris Commands
        /// <summary>
        /// Method to control the manual iris functionality
        /// </summary>
        /// <param name="irisCommand">Control type</param>
        /// <param name="iris">Value to use. Only valid for Absolute control.</param>
        /// <remark>If "iris" is outside of its limit, iris will push to its limit value.
        /// </remark>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            // Neither irisCommand nor iris is read, so the limit clamping described in the remarks
            // does not happen in this body.
            return null;
        }

        /// <summary>
        /// Null, so callers must check the auto-iris mode for null before using it. The same
        /// applies to AutoFocusMode.
        /// </summary>
        public override LensFeatureMode AutoIrisMode
        {
            get { return null; }
        }

        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            return null;
        }

        /// <summary>
        /// The position argument is ignored.
        /// </summary>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int focus)
        {
            return null;
        }

        public override LensFeatureMode AutoFocusMode
        {
            get { return null; }
        }        
        #endregion Iris Commands

        #region PresetTour

        /// <summary>
        /// The empty body leaves both ref arguments holding whatever values the caller passed in.
        /// For example, if lowerPresetId is 1 and higherPresetId is 64 before the call, they are
        /// still 1 and 64 after it.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        { }

        /// <summary>
        /// Does not go through Preset or GetPresetValues. The presetId is ignored and null is
        /// returned, as in SetPreset and ClearPreset.
        /// </summary>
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
        
        #endregion

        #region CustomCommand
        /// <summary>
        /// Method to send custom familiar commands to the PTZ.
        /// </summary>
        /// <param name="args">Pair containing cmd1 and cmd2.</param>
        public override PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
        {
            // Neither args nor waitTimeMs is touched, so the ref wait time returns to the caller
            // unchanged.
            return null;
        }

        /// <summary>
        /// Method to send keypad commands.
        /// </summary>
        /// <param name="keypadCommands">keypad commands.</param>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            // The command string is not parsed or checked, so even a null string produces null
            // without an exception.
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
        /// Overloads the private AutoFocus(DranetiaSwitchAction) by parameter list. Both return
        /// null, as does AutoIris with its own private overload.
        /// </summary>
        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }

        public PtzCommandBufferList AutoIris()
        {
            return null;
        }

        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }

        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Method to query the current Pan, Tilt and Zoom position of the Ptz
        /// </summary>
        public virtual  PtzCommandBufferList QueryPosition()
        {
            // Virtual, so a subclass can supply the position query. Here the result is null.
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

        /// <summary>
        /// The out parameter must be assigned before returning, and it is set to null rather than
        /// an empty list. Callers that loop over decodedMessages must check for null. Neither data
        /// nor dataLen is read.
        /// </summary>
        public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
        }

        #region Misc

        /// <summary>
        /// Method to query goto any given position.
        /// </summary>
        /// <param name="Values">Presets value for repective element.</param>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            // Values is not read, so even a null dictionary returns null without throwing.
            return null;
        }

        /// <summary>
        /// Method to query the current firmware version of the Ptz.
        /// </summary>
        public virtual PtzCommandBufferList QueryVersion()
        {
            return null;
        }

        /// <summary>
        /// Method to set the Pan position to zero which is considered as the North position.
        /// </summary>
        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        /// <summary>
        /// Method to clear previously set North for given Ptz. It will set the Zero Pan position to its default position.
        /// </summary>
        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary>
        /// Method to query the Pan limits of the Ptz.
        /// </summary>
        /// <param name="LeftLimit">Left limit value</param>
        /// <param name="RigthLimit">Right limit value.</param>
        public virtual bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            // The chained assignment sets both limits to 0 and the method reports true. A caller
            // that trusts the flag therefore receives a pan range of 0 to 0.
            LeftLimit = RigthLimit = 0;
            return true;
        }

        /// <summary>
        /// Method to query the Tilt limits of the Ptz.
        /// </summary>
        /// <param name="UpLimit">Upper limit value.</param>
        /// <param name="DownLimit">Lower limit value</param>
        public virtual bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            // Same pattern as GetPanLimits: both tilt limits become 0 and true is returned.
            UpLimit = DownLimit = 0;
            return true;
        }

        /// <summary>
        /// Method to get the step angle that the camera should travel for every input command
        /// of the PanTiltController.
        /// </summary>
        public virtual bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            // Both steps are 0 with a true result, so a caller stepping by these values would not
            // move.
            PanStep = TiltStep = 0;
            return true;
        }
        
       public virtual int GetIrisTimeout()
        {
            // Returns a timeout of 0 milliseconds' worth of whatever unit the caller uses,
            // whatever the lens state.
            return 0;
        }

        #endregion //Misc

        #endregion Public Ptz Commands

        #region Private Ptz Commands

        #region Misc

        #region Auxiliary / Preset

        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            // The id, setAuxiliary and persist arguments are ignored.
            return null;
        }

        /// <summary>
        /// Fills protocol bytes through ref parameters, so the caller must initialize all four
        /// variables first, and any byte not assigned here keeps the caller's value. Preset ids
        /// arrive as a byte, so values above 255 have to be narrowed before the call.
        /// </summary>
        internal static void GetPresetValues(byte preset, DranetiaPresetAction action, ref byte cmd1, ref Byte cmd2, ref Byte data1, ref byte data2)
        {
            // An action value that matches no case leaves cmd1 and cmd2 untouched, but data2 is
            // still set below.
            switch (action)
            {
                // Set and Clear change only cmd2, so cmd1 keeps the value the caller chose.
                case DranetiaPresetAction.Set:
                    cmd2 = (byte)DranetiaConstants.DranetiaCommand2.SetPreset;
                    break;
                case DranetiaPresetAction.Clear:
                    cmd2 = (byte)DranetiaConstants.DranetiaCommand2.Clear;
                    break;
                // GoTo is the only case that rewrites cmd1 as well as cmd2. For preset 5 with
                // GoTo, cmd1 becomes moveSWToLocation, cmd2 becomes GoTo, data2 becomes 5, and
                // data1 is left as passed.
                case DranetiaPresetAction.GoTo:
                    cmd1 = (byte)DranetiaConstants.DranetiaCommand1.moveSWToLocation;
                    cmd2 = (byte)DranetiaConstants.DranetiaCommand2.GoTo;
                    break;
            }
            // Runs for every action, including unmatched ones. data1 is never written by this
            // method.
            data2 = preset;

        }

        /// <summary>
        /// Does not call GetPresetValues. Both preset and action are ignored and null is returned.
        /// </summary>
        internal IPtzCommandBuffer Preset(byte preset, DranetiaPresetAction action)
        {
            return null;
        }
        
        private IPtzCommandBuffer Flip()
        {
            return null;
        }

        #endregion //Auxliary / Preset

        /// <summary>
        /// Like every private command builder from here on, this returns null. Callers inside the
        /// class therefore get no buffer from any of them.
        /// </summary>
        private IPtzCommandBuffer ZeroPanPosition()
        {
            return null;
        }

        private IPtzCommandBuffer SetZeroPanPosition()
        {
            return null;
        }

        private IPtzCommandBuffer SetAuxiliary(byte auxiliaryID, DranetiaAuxAction action)
        {
            return null;
        }

        private IPtzCommandBuffer RemoteReset()
        {
            return null;
        }

        private IPtzCommandBuffer Zone(byte zone, DranetiaAction action)
        {
            return null;
        }

        /// <summary>
        /// The text is not encoded or length-checked, so any string, including null, gives null.
        /// </summary>
        private IPtzCommandBuffer WriteToScreen(string text)
        {
            return null;
        }

        private IPtzCommandBuffer ClearScreen()
        {
            return null;
        }

        
        /// <summary>
        /// Accepts the full uint alarm id range, but the value is not read.
        /// </summary>
        private IPtzCommandBuffer AlarmAcknowledge(uint alarmID)
        {
            return null;
        }

        private IPtzCommandBuffer ZoneScan(DranetiaAction action)
        {
            return null;
        }
        
        #region Pattern

        private IPtzCommandBuffer Pattern(DranetiaPatternAction action)
        {
            return null;
        }

        #endregion //Pattern

        private IPtzCommandBuffer SetZoomLensSpeed(DranetiaLensSpeed speed)
        {
            return null;
        }

        private IPtzCommandBuffer SetFocusLensSpeed(DranetiaLensSpeed speed)
        {
            return null;
        }

        private IPtzCommandBuffer ResetCamera()
        {
            return null;
        }

        private IPtzCommandBuffer AutoFocus(DranetiaSwitchAction action)
        {
            return null;
        }

        private IPtzCommandBuffer AutoIris(DranetiaSwitchAction action)
        {
            return null;
        }

        private IPtzCommandBuffer AGC(DranetiaSwitchAction action)
        {
            return null;
        }

        private IPtzCommandBuffer BackLightCompensation(DranetiaSwitch action)
        {
            return null;
        }

        private IPtzCommandBuffer AutoWhiteBalance(DranetiaSwitch action)
        {
            return null;
        }

        private IPtzCommandBuffer EnableDevicePhaseDelayMode()
        {
            return null;
        }

        private IPtzCommandBuffer SetShutterSpeed(byte speed)
        {
            return null;
        }

        private IPtzCommandBuffer AdjustLineLockPhaseDelay()
        {
            return null;
        }

        private IPtzCommandBuffer AdjustWhiteBalanceRB()
        {
            return null;
        }

        private IPtzCommandBuffer AdjustWhiteBalanceMG()
        {
            return null;
        }

        private IPtzCommandBuffer AdjustGain()
        {
            return null;
        }

        private IPtzCommandBuffer AdjustAutoIrisLevel()
        {
            return null;
        }

        private IPtzCommandBuffer AdjustAutoIrisPeakValue()
        {
            return null;
        }

        /// <summary>
        /// The deviceAddress is ignored.
        /// </summary>
        private IPtzCommandBuffer Query(uint deviceAddress)
        {
            return null;
        }

        /// <summary>
        /// Protected and virtual, as is GotoTilt, so a derived driver can override single-axis
        /// positioning. GotoZoom below is private and cannot be overridden.
        /// </summary>
        protected virtual IPtzCommandBuffer GotoPan(uint Pan)
        {
            return null;
        }

        protected virtual IPtzCommandBuffer GotoTilt(uint Tilt)
        {
            return null;
        }

        #endregion //Misc

        private IPtzCommandBuffer GotoZoom(uint Zoom)
        {
            return null;
        }

        private IPtzCommandBuffer CameraSwitch(DranetiaSwitch action)
        {
            return null;
        }

        private IPtzCommandBuffer CameraIrisSwitch(DranetiaIris action)
        {
            return null;
        }

        private IPtzCommandBuffer CameraFocus(DranetiaFocus action)
        {
            return null;
        }

        private IPtzCommandBuffer CameraZoom(DranetiaZoom action)
        {
            return null;
        }

        /// <summary>
        /// Neither the direction nor the speed is read. CameraPan behaves the same way.
        /// </summary>
        private IPtzCommandBuffer CameraTilt(DranetiaTilt action, uint speed)
        {
            return null;
        }

        private IPtzCommandBuffer CameraPan(DranetiaPan action, uint speed)
        {
            return null;
        }

        /// <summary>
        /// Continues panning, tilting or zooming (if the stop command has
        /// not been issued or programmed limits encountered).
        /// Models front pan and of are preprogrammed in the controller
        /// </summary>
        /// <param name="panAction">Left, right or stop</param>
        /// <param name="panSpeed">range 0x01 ~ 0x3F (slowest ~ highest)</param>
        /// <param name="tiltAction">Up, down or stop</param>
        /// <param name="tiltSpeed">range 0x01 ~ 0x3F (slowest ~ highest)</param>
        /// <param name="zoomAction">Zoom in, zoom out or stop</param>
        /// <param name="focusAction">Focus far, focus near, or stop</param>
        /// <param name="irisAction">Iris open, Iris close, or stop</param>
        private IPtzCommandBuffer CameraPanTiltZoom(DranetiaPan panAction, uint panSpeed,
                                                    DranetiaTilt tiltAction, uint tiltSpeed,
                                                    DranetiaZoom zoomAction, DranetiaFocus focusAction, DranetiaIris irisAction)
        {
            // None of the seven arguments is read, so the 0x01 to 0x3F speed range in the summary
            // is not applied here, and every combination returns null.
            return null;
        }

        private IPtzCommandBuffer CameraStop()
        {
            return null;
        }

        private IPtzCommandBuffer CameraScan(DranetiaScan scan)
        {
            return null;
        }

        #endregion //Private Ptz Commands

        #region DranetiaControlerMessage
        /// <summary>
        /// Nested and protected, so only this class and its subclasses can create it. Each property
        /// returns a default: a null message type, DateTime.MinValue as the time stamp, and a null
        /// value.
        /// </summary>
        protected class DranetiaControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType MessageType
            {
                get { return null; }
            }

            public DateTime TimeStamp
            {
                // default(DateTime) equals DateTime.MinValue, so these messages sort as the oldest
                // possible when ordered by time stamp.
                get { return default(DateTime); }
            }

            public virtual object Value
            {
                // Virtual, so a derived message type can supply a payload. Here it is null.
                get { return null; }
            }
        }

        #endregion  //DranetiaControlerMessage

        #region Response Messages
        /// <summary>
        /// Protected and virtual, so a subclass can extend response handling. The list is passed by
        /// ref, but this body neither replaces it nor changes its contents.
        /// </summary>
        protected virtual void ProcessExtendedResponse(ref List<IPtzControlDriverMessage> Message)
        {
        }

        /// <summary>
        /// Leaves the ref list exactly as it was passed.
        /// </summary>
        private void TryProcessMessage(ref List<IPtzControlDriverMessage> Message)
        {
        }

        #endregion //Response Messages

        #region Message
        /// <summary>
        /// Holds no instance data and only a static builder, so it is used as a namespace-like
        /// holder rather than as a value.
        /// </summary>
        public struct Message
        {
            #region Methods
            /// <summary>
            /// The body assigns nothing, so FormatedMessage comes back holding whatever the caller
            /// passed in, including null. The address and the four command bytes are not read.
            /// </summary>
            public static void GetMessage(uint address, byte command1, Byte command2, Byte data1, byte data2, ref IPtzCommandBuffer FormatedMessage)
            {
            }
            #endregion Methods
        }
        #endregion //Message

        #region Debug

        /// <summary>
        /// The message is dropped and nothing is written anywhere.
        /// </summary>
        private void DebugConsole(String message)
        {

        }

        #endregion //Debug
    }
}
