/*
 * Declares, in one part of the KalatelAscii PTZ driver, the members that BasePtzControlDriver and
 * IPtzControlDriver expose: capability properties, command builders, decoding of incoming data and
 * a virtual-message event. PropertyAttribute metadata publishes each capability as a "#."-prefixed
 * component attribute of the PtzManager service over the io HTTP service, readable with
 * Administration privilege and not exportable. In this part every getter yields a fixed constant,
 * the two setters discard their value, and the command builders return null. No fields are
 * declared here, so no member's result depends on an earlier call or on call order.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Framework;
using Ion.Common;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    public partial class KalatelAscii : BasePtzControlDriver, IPtzControlDriver
    {
        #region Public

        /// <summary>
        /// The struct has no instance fields and its only member is static, so callers use it
        /// through the type name without creating a value.
        /// </summary>
        public struct Message
        {
            /// <summary>
            /// The body is empty, so none of the six characters is read and the buffer passed by
            /// ref comes back as the same reference the caller supplied, null included.
            /// </summary>
            public static void GetMessage (char pos1, char pos2, char pos3,
                                           char pos4, char pos5, char pos6,
                                           ref IPtzCommandBuffer FormatedMessage) { }
        }

        #endregion Public

        #region implemantion of the interface virtual

        /// <summary>
        /// The accessors store no delegate, so adding or removing a handler has no effect and no
        /// handler is invoked from this part.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages
        {
            // An added handler is dropped at once, so a later remove with the same delegate finds
            // nothing and throws nothing.
            add { }
            remove { }
        }

        /// <summary>
        /// Neither argument is kept, so PtzId and PtzSubId below still report 0 after this call.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId) { }
        
        /// <summary>
        /// These four overrides return null rather than an empty descriptor, so a consumer that
        /// reads a member of the result without a null check throws NullReferenceException.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures { get { return null; } }
        public override PtzMoveOptions SupportedPtzMoveOptions { get { return null; } }
        public override ImagingFeatures SupportedImagingFeatures { get { return null; } }
        public override ImagingMoveOptions SupportedImagingMoveOptions { get { return null; } }


        #endregion implemantion of the interface virtual

        #region Properties -- fixed value for protocol and id -- 
        /// <summary>
        /// Yields null whatever Initialize received.
        /// </summary>
        public PtzProtocol Protocol { get { return null; } }
        /// <summary>
        /// Always 0; the ptzId passed to Initialize is not consulted.
        /// </summary>
        public int PtzId { get { return 0; } }
        public int PtzSubId { get { return 0; } }

        #endregion Properties -- fixed value for protocol and id -- 

        #region Properties
        /// <summary>
        /// Returns null, so string operations on it need a null check.
        /// </summary>
        public string Addon { get { return null; } }

        /////////// Pan and Tilt /////////////

        #region Properties
        [PropertyAttribute(
            ComponentAttributeName = "#.maxpanspeed",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaxPanSpeed { get { return 0; } set { } }

        /// <summary>
        /// As with MaxPanSpeed above, the setter discards its value, so writing 10 and reading back
        /// gives 0.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.maxtiltspeed",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaxTiltSpeed { get { return 0; } set { } }

        /////////// Zoom /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.maxzoomspeed",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaxZoomSpeed { get { return 0; }}

        /////////// Focus /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.maxfocusspeed",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaxFocusSpeed { get { return 0; } }

        /////////// Preset /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.lowerpresetid",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int LowerPresetId { get { return 0; } }

        /// <summary>
        /// Returns 0, the same value LowerPresetId and HigherPresetId report.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.highestprogrammablepresetid",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int HighestProgrammablePresetId { get { return 0; } }

        /// <summary>
        /// Fixed at 0; PresetRange below does not change it.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.higherpresetid",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int HigherPresetId { get { return 0; } }

        /// <summary>
        /// Reports 0 presets.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.maxnumberofpresets",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaximumNumberOfPresets { get { return 0; } }

        /// <summary>
        /// Reports 0 preset tours.
        /// </summary>
        [PropertyAttribute(
           ComponentAttributeName = "#.maxnumberofpresettours",
           IsPublic = true,
           ReadAccess = Privilege.Administration,
           HttpServiceName = "io",
           ServiceName = "PtzManager",
           IsCodeDefined = true,
           IsExportable = false)]
        public int MaximumNumberOfPresetTours { get { return 0; } }

        /////////// Home Position /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.homesupported",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public bool HomePositionSupported { get { return true; } }

        ///////////  Auxiliary /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.eflipsupported",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public bool EFlipSupported { get { return true; } }

        /// <summary>
        /// Returns true, as HomePositionSupported and EFlipSupported do.
        /// </summary>
        [PropertyAttribute(
           ComponentAttributeName = "#.reversesupported",
           IsPublic = true,
           ReadAccess = Privilege.Administration,
           HttpServiceName = "io",
           ServiceName = "PtzManager",
           IsCodeDefined = true,
           IsExportable = false)]
        public bool ReverseSupported { get { return true; } }

        /// <summary>
        /// Returns true; the auxiliary count below is a separate constant of 0.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.auxiliarysupported",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public bool AuxiliarySupported { get { return true; } }

        //// Auxiliary count
        [PropertyAttribute(
            ComponentAttributeName = "#.auxiliarycount",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public int MaximumNumberOfAuxiliary { get { return 0; } }

        /////////// Position Query /////////////

        [PropertyAttribute(
            ComponentAttributeName = "#.supportspositionquerying",
            IsPublic = true,
            ReadAccess = Privilege.Administration,
            HttpServiceName = "io",
            ServiceName = "PtzManager",
            IsCodeDefined = true,
            IsExportable = false)]
        public Boolean SupportsPositionQuerying { get { return true; } }
        #endregion Properties

        #endregion Properties

        #region Commands
        // set home position
        public IPtzCommandBuffer SetHomePosition() { return null; }

        // go home position 
        public IPtzCommandBuffer MoveToHomePosition () { return null; }

        /// <summary>
        /// Returns null for any input; pan, tilt and zoom are not range-checked, so negative or
        /// oversized values raise no exception.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                         int pan,
                                         int tilt,
                                         PtzZoomCommand zoomCommands,
                                         int zoom) { return null; }

        /// <summary>
        /// This overload does not call the five-argument Move; it also returns null without reading
        /// its focus or iris arguments.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                         int pan,
                                         int tilt,
                                         PtzZoomCommand zoomCommands,
                                         int zoom,
                                         PtzFocusCommand focusCommands,
                                         int focus,
                                         PtzIrisCommand irisCommand,
                                         int iris) { return null; }

        /// <summary>
        /// Both ref arguments keep the values the caller passed in; for example, 1 and 64 come back
        /// as 1 and 64, not as the preset properties' 0.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId) { }

        /// <summary>
        /// The preset id is not checked against any range; every id, negative ones included, gives
        /// null.
        /// </summary>
        public IPtzCommandBuffer GotoPreset(int presetId) { return null; }

        /// <summary>
        /// Returns null for any presetId.
        /// </summary>
        public IPtzCommandBuffer SetPreset(int presetId) { return null; }

        /// <summary>
        /// Returns null for any presetId.
        /// </summary>
        public IPtzCommandBuffer ClearPreset(int presetId) { return null; }

        /// <summary>
        /// The list is never enumerated, so a null or empty list also gives null without an
        /// exception.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands) { return null; }

        /// <summary>
        /// Returns null for every command and iris value.
        /// </summary>
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris) { return null; }

        /// <summary>
        /// Neither the command nor the zoom speed is read.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            // Callers get a null list, not an empty PtzCommandBufferList.
            return null;
        }

        /// <summary>
        /// The position is not encoded; the result is null.
        /// </summary>
        public IPtzCommandBuffer ZoomQueryResponse(int position) { return null; }

        /// <summary>
        /// Returns null whatever the focus command and speed.
        /// </summary>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed) { return null; }

        /// <summary>
        /// The command string is not parsed, so a null or empty string returns null like any other
        /// input.
        /// </summary>
        public IPtzCommandBuffer RawCommand(string command) { return null; }

        /// <summary>
        /// The camera type is not stored; the result is null.
        /// </summary>
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType) { return null; }

        /// <summary>
        /// Returns null.
        /// </summary>
        public PtzCommandBufferList TriggerAutoFocus() { return null; }

        /// <summary>
        /// Returns null, as AutoFocusOff does.
        /// </summary>
        public PtzCommandBufferList AutoFocus() { return null; }

        /// <summary>
        /// Returns null, as AutoIrisOff does.
        /// </summary>
        public PtzCommandBufferList AutoIris() { return null; }

        /// <summary>
        /// Returns null.
        /// </summary>
        public PtzCommandBufferList AutoFocusOff() { return null; }

        /// <summary>
        /// Returns null.
        /// </summary>
        public PtzCommandBufferList AutoIrisOff() { return null; }

        /// <summary>
        /// Returns null.
        /// </summary>
        public IPtzCommandBuffer GetStatus() { return null; }

        /// <summary>
        /// Returns a null list.
        /// </summary>
        public PtzCommandBufferList QueryPosition() { return null; }

        /// <summary>
        /// Returns null.
        /// </summary>
        public IPtzCommandBuffer QuerySensorPosition() { return null; }

        #endregion Commands

        #region Process Incoming

        /// <summary>
        /// Neither data nor dataLen is read, so a dataLen larger than the array raises no error;
        /// decodedMessages is set to null, not an empty list, so a caller that iterates it without
        /// a check throws NullReferenceException.
        /// </summary>
        public void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages) { decodedMessages = null; }
        #endregion Process Incoming

         
        #region protocol specific definition
        /// <summary>
        /// The dictionary is not read, so a null dictionary or missing position elements give null
        /// without an exception.
        /// </summary>
        public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values) { return null; }

        #endregion protocol specific definition
        #region protocol specific implementation

        /// <summary>
        /// Returns a null list.
        /// </summary>
        public PtzCommandBufferList QueryVersion() { return null; }

        // set north reference
        public IPtzCommandBuffer SetNorth() { return null; }

        // clear north reference
        public IPtzCommandBuffer ClearNorth() { return null; }

        // query pan limits return value is false if not support
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit) { LeftLimit = 0; RigthLimit = 0; return true; }

        // query title limits 
        public bool GetTiltLimits(out int UpLimit, out int DownLimit) { UpLimit = 0; DownLimit = 0; return true; }

        // query step angle 
        public bool GetStepAngle(out int PanStep, out int TiltStep) { PanStep = 0; TiltStep = 0; return true; }

        // query iris time
        public int GetIrisTimeout() { return 0; }

        // auxiliary command
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist) { return null; }
        #endregion protocol

        #region specific message

        /// <summary>
        /// The action and speed are not read; the result is null.
        /// </summary>
        private IPtzCommandBuffer CameraPan(Command action, int speed) { return null; }

        /// <summary>
        /// The action and speed are not read; the result is null.
        /// </summary>
        private IPtzCommandBuffer CameraTilt(Command action, int speed) { return null; }

        /// <summary>
        /// Returns null for any action.
        /// </summary>
        private IPtzCommandBuffer CameraZoom(Command action) { return null; }

        /// <summary>
        /// Returns null for any action.
        /// </summary>
        private IPtzCommandBuffer CameraIris(Command action) { return null; }

        /// <summary>
        /// Returns null for any action.
        /// </summary>
        private IPtzCommandBuffer CameraFocus(Command action)
        {
            // Callers get null rather than a buffer.
            return null;
        }

        /// <summary>
        /// The commands argument is not read; the result is a null list.
        /// </summary>
        private PtzCommandBufferList CameraStop(Command commands)
        {
           // Callers get null, not an empty list.
           return null;
        }

        /// <summary>
        /// Neither the preset id nor the action is read; the result is null.
        /// </summary>
        private IPtzCommandBuffer Preset(int presetId, Command action) { return null; }

        #endregion specific
    }
}
