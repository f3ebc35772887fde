/*
 * Describes a PrivaRen camera's abilities to the PTZ service through attributed read-only
 * properties, and answers that service's command calls. The preset figures all follow
 * HighestProgrammablePresetId, so preset ids run from 1 to 300 and tours share the same 300 limit.
 * Speed maxima, pan and tilt limits and the step angle are reported as plain numbers.
 * QuerySensorPosition is the one call that builds a command buffer, and decoding incoming data
 * always yields an empty message list.
 */
using Ion.Framework;
using Ion.Persistence;
using Ion.Persistence.Provider;
using Ion.Services.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Capability and command driver for PrivaRen pan/tilt/zoom cameras. The values it reports are
    /// fixed in code, apart from the pan and tilt maximum speeds.
    /// </summary>
    public class PrivaRen : BasePtzControlDriver, IPtzControlDriver
    {
        /// <summary>
        /// This is not used.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;
        /// <summary>
        /// Top of the preset range. MaximumNumberOfPresets, MaximumNumberOfPresetTours and
        /// HigherPresetId all return this value, so changing 300 here moves all four figures
        /// together.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.highestprogrammablepresetid")]
        public int HighestProgrammablePresetId
        {
            get
            {
                return 300;
            }
        }
        /// <summary>
        /// Presets are numbered from LowerPresetId 1 through 300, so the count is 300 - 1 + 1 =
        /// 300. That is why returning the highest id as the count holds; raising LowerPresetId
        /// would break the match.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxnumberofpresets")]
        public int MaximumNumberOfPresets
        {
            get
            {
                return HighestProgrammablePresetId;
            }
        }
        /// <summary>
        /// Preset tours reuse the same limit, so up to 300 tours are reported, equal to the number
        /// of presets.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxnumberofpresettours")]
        public int MaximumNumberOfPresetTours
        {
            get
            {
                return HighestProgrammablePresetId;
            }
        }
        /// <summary>
        /// Settable and starting at 60, unlike the zoom and focus speeds, which are fixed.
        /// Assigning a new value changes what this instance reports from then on.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxpanspeed")]
        public int MaxPanSpeed { get; set; } = 60;
        /// <summary>
        /// Follows the same rule as MaxPanSpeed: it defaults to 60 and can be changed for each
        /// instance.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxtiltspeed")]
        public int MaxTiltSpeed { get; set; } = 60;
        /// <summary>
        /// The zoom and focus top speeds are constant 255 values with no setter, so they cannot be
        /// tuned for each camera the way pan and tilt can.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxzoomspeed")]
        public int MaxZoomSpeed { get { return 255; } }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.maxfocusspeed")]
        public int MaxFocusSpeed { get { return 255; } }
        /// <summary>
        /// Bottom of the preset range. Together with HigherPresetId it gives ids 1 through 300
        /// inclusive.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.lowerpresetid")]
        public int LowerPresetId
        {
            get
            {
                return 1;
            }
        }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.higherpresetid")]
        public int HigherPresetId
        {
            get
            {
                return HighestProgrammablePresetId;
            }
        }
        /// <summary>
        /// Home position, position querying, e-flip, reverse and auxiliary support are each
        /// reported as a constant true; no reply from the camera is consulted.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.homesupported")]
        public bool HomePositionSupported
        { get { return true; } }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.supportspositionquerying")]
        public bool SupportsPositionQuerying
        {
            get
            {
                return true;
            }
        }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.eflipsupported")]
        public bool EFlipSupported
        {
            get
            {
                return true;
            }
        }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.reversesupported")]
        public bool ReverseSupported { get { return true; } }
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.auxiliarysupported")]
        public bool AuxiliarySupported
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// A constant count of 35 auxiliaries, reported under the auxiliarycount attribute name.
        /// </summary>
        [PropertyAttribute(IsPublic = true, ReadAccess = ClientAccess.View, IsCodeDefined = true, IsExportable = false, ServiceName = "PtzManager", HttpServiceName = "io", ComponentAttributeName = "#.auxiliarycount")]
        public int MaximumNumberOfAuxiliary
        {
            get
            {
                return 35;
            }
        }
        /// <summary>
        /// Each read builds a fresh PtzFeatures that carries only its default values, so a caller
        /// changing the returned object does not affect later reads.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                PtzFeatures features = new PtzFeatures();
                return features;
            }
        }
        /// <summary>
        /// Follows the same pattern as SupportedPtzFeatures: a new default PtzMoveOptions is made
        /// on every read.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                PtzMoveOptions options = new PtzMoveOptions();
                return options;
            }
        }

        /// <summary>
        /// A new default ImagingFeatures is made on every read, so nothing set on one result
        /// carries over to the next.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                ImagingFeatures features = new ImagingFeatures();
                return features;
            }
        }
        /// <summary>
        /// A new default ImagingMoveOptions is made on every read, as with the other feature
        /// properties.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                ImagingMoveOptions options = new ImagingMoveOptions();
                return options;
            }
        }
        public void Initialize(int ptzId, int ptzSubId)
        {
        }
        public PtzProtocol Protocol
        {
            get
            {
                // Identifies this driver to the port service as the PrivaRen protocol.
                return PtzProtocol.privaren;
            }
        }
        /// <summary>
        /// Reads the m_ptzId field; PtzSubId likewise reads m_ptzSubId.
        /// </summary>
        public int PtzId
        {
            get
            {
                return m_ptzId;
            }
        }
        public int PtzSubId
        {
            get
            {
                return m_ptzSubId;
            }
        }
        /// <summary>
        /// No addon name is reported; callers get null.
        /// </summary>
        public string Addon
        {
            get
            {
                return null;
            }
        }
        public override bool SupportsCustomCommands
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// waitTimeMs is passed by ref but left as the caller set it, and no command list is
        /// returned.
        /// </summary>
        public override PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
        {
            return null;
        }
        private PtzCommandBufferList SelectCamera(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            return null;
        }
        private PtzCommandBufferList InfraredMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            return null;
        }
        /// <summary>
        /// A nested struct that groups two static GetMessage overloads, one taking raw bytes and
        /// one taking an existing buffer. Both leave FormatedMessage as the caller passed it.
        /// </summary>
        public struct Message
        {
            public static void GetMessage(uint address, byte command1, byte command2, byte[] data, ref IPtzCommandBuffer FormatedMessage)
            {
            }
            public static void GetMessage(uint address, byte command1, byte command2, IPtzCommandBuffer data, ref IPtzCommandBuffer FormatedMessage)
            {
            }
        }
        public IPtzCommandBuffer SetHomePosition()
        {
            return null;
        }
        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }
        /// <summary>
        /// Returns null for the command list. So do the other move, lens, preset, status and query
        /// methods below, apart from QuerySensorPosition.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommands, int zoomSpeed)
        {
            return null;
        }
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            return null;
        }
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            return null;
        }
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int speed)
        {
            return null;
        }
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            return null;
        }
        /// <summary>
        /// The ref arguments are left untouched, so a caller keeps whatever values it passed in.
        /// The range itself can be read from LowerPresetId and HigherPresetId.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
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
        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }
        public PtzCommandBufferList QueryPosition()
        {
            return null;
        }
        /// <summary>
        /// Queries the position of the sensor only.
        /// </summary>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            // The only method in this driver that builds a buffer. A new PrivaRenCommandBuffer
            // tagged with PtzDriverCommand.QueryPosition is made on each call, so no buffer is
            // shared between requests.
            return new PrivaRenCommandBuffer(PtzDriverCommand.QueryPosition);
        }

        /// <summary>
        /// Triggers the "one time" auto focus.
        /// </summary>
        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }
        /// <summary>
        /// Turns the auto focus function on.
        /// </summary>
        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }
        /// <summary>
        /// Turns the Auto Iris function on.
        /// </summary>
        public PtzCommandBufferList AutoIris()
        {
            return null;
        }
        /// <summary>
        /// Turns the auto focus function off.
        /// </summary>
        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }
        /// <summary>
        /// Turns the IR light on
        /// </summary>
        public IPtzCommandBuffer InfraredModeOn()
        {
            return null;
        }
        /// <summary>
        /// Turns the IR light off
        /// </summary>
        public IPtzCommandBuffer InfraredModeOff()
        {
            return null;
        }
        /// <summary>
        /// Turns the manual Iris function on
        /// </summary>
        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }
        public void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Always assigns a new empty list, so the out parameter is never null and zero
            // messages are reported whatever data and dataLen hold.
            decodedMessages = new List<IPtzControlDriverMessage>();
        }
        /// <summary>
        /// Byte markers named for the start and end of a message, held once for the whole class as
        /// static readonly values.
        /// </summary>
        private static readonly byte StartMessage = 0x80;
        private static readonly byte EndMessage = 0xFF;
        public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            return null;
        }
        public PtzCommandBufferList QueryVersion()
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
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            // Pan runs from -180 to 180, a span of 360. Returning true tells the caller that both
            // out values are set.
            LeftLimit = -180;
            RigthLimit = 180;
            return true;
        }
        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            // Here the up limit is the negative end: up is -180 and down is 180, giving the same
            // 360 span as pan.
            UpLimit = -180;
            DownLimit = 180;
            return true;
        }
        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            // With a 360 span and a step of 36, each axis divides into (180 - (-180)) / 36 = 10
            // steps. Returning true marks both values as set.
            PanStep = 36;
            TiltStep = 36;
            return true;
        }
        public int GetIrisTimeout()
        {
            // A constant 30 on every call, with no setting for each camera.
            return 30; // standard
        }
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }
        private void DebugConsole(string message)
        {
        }
    }
}
