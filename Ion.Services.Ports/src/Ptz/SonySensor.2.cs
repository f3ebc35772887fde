/*
 * Presents a PTZ control driver that derives from BasePtzControlDriver, declares
 * IPtzControlDriver, and answers each of its own members with a fixed value instead of building
 * camera commands or reading device state. Command-building methods return null buffers or buffer
 * lists, and numeric capability properties report 0. Capability flags report true, and the limit
 * queries report success with zero values. No fields are declared, so no state is shared between
 * calls and no call order is required: Initialize, the event accessors and the two property
 * setters store nothing.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using System.Runtime.CompilerServices;
using Ion.Services.Ports.Ptz;
using Ion.Services.Ports.Common;
using Ion.Services.Media;
using Ion.Services.Common.DebugLogger;
using Ion.Services.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Every member carries MethodImplOptions.NoInlining, so the JIT keeps each one as its own call
    /// rather than folding its constant result into callers.
    /// </summary>
    public class SonySensor : BasePtzControlDriver, IPtzControlDriver
    {
        // Blank interface event.
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages
        {
            // Both accessors discard the handler, so subscribing or unsubscribing has no effect
            // and subscribers are never called, since there is no backing delegate to invoke.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {

            }
        }

        /// <summary>
        /// Both identifiers are dropped, so PtzId and PtzSubId still read 0 after this call
        /// whatever values are passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(int ptzId, int ptzSubId)
        {

        }

        #region public virtual properties
        /// <summary>
        /// Protocol and Addon are null, so a caller that reads a member of either without a null
        /// check throws NullReferenceException.
        /// </summary>
        public PtzProtocol Protocol { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public int PtzId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
        public int PtzSubId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
        public string Addon { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        /// <summary>
        /// These tagged properties carry the Property attribute with ReadAccess.Authenticated and
        /// the PtzManager service name, and each returns a constant; this one reports 0 as the
        /// highest programmable preset id.
        /// </summary>
        [Property(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int HighestProgrammablePresetId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        [Property(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfPresets { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        [Property(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfPresetTours { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>
        /// The setter ignores its value, so assigning 10 and then reading back still yields 0;
        /// MaxTiltSpeed below behaves the same way.
        /// </summary>
        [Property(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxPanSpeed { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [Property(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxTiltSpeed { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [Property(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxZoomSpeed { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        [Property(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaxFocusSpeed { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>
        /// LowerPresetId and HigherPresetId both read 0, and this stays consistent with
        /// PresetRange, which reports no range of its own.
        /// </summary>
        [Property(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int LowerPresetId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        [Property(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int HigherPresetId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>
        /// The four capability flags report true even though the matching counts and commands here
        /// give 0 or null, so a caller that trusts a flag must still check the returned buffer.
        /// </summary>
        [Property(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool HomePositionSupported { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        [Property(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool EFlipSupported { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        [Property(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool ReverseSupported { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        [Property(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public bool AuxiliarySupported { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        /// <summary>
        /// Reports 0 auxiliaries while AuxiliarySupported is true, so a loop from 0 to this count
        /// runs no iterations.
        /// </summary>
        [Property(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int MaximumNumberOfAuxiliary { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>
        /// Declared virtual, so a derived driver can override the answer; the non-virtual members
        /// in this class can only be hidden, not overridden.
        /// </summary>
        [Property(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = ReadAccess.Authenticated, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public virtual bool SupportsPositionQuerying
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Says position querying is supported, yet QueryPosition and QuerySensorPosition
                // return null, so callers have to handle a null result after the flag reads true.
                return true;
            }
        }
        #endregion

        #region public interface methods

        /// <summary>
        /// Both home-position methods return a null IPtzCommandBuffer, so nothing is queued for the
        /// device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer SetHomePosition()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }

        // Move pan,tilt & zoom - added Focus and Iris
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            // All direction, speed, zoom, focus and iris arguments are ignored; the result is
            // null, not an empty PtzCommandBufferList.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            // This shorter overload is separate code, not a call into the nine-argument version,
            // and it also returns null.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            // The iris, zoom and focus methods ignore both their command and their value argument.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            // The reported position is not stored, so a later query gets nothing back from it.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            return null;
        }

        /// <summary>
        /// Because the parameters are ref, not out, the body may leave them untouched: a caller
        /// passing lower=1 and higher=64 gets 1 and 64 back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            // The goto, set and clear preset methods accept any presetId, including 0 or negative
            // values, and return null without range checks.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer SetPreset(int presetId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            // The keypad list is never enumerated, so a null list does not throw here.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer RawCommand(string command)
        {
            // The raw command string is not parsed or sent, so null or empty input is accepted the
            // same as any other string.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList AutoIris()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer GetStatus()
        {
            // Status, position and version queries all return null, so no request ever reaches the
            // device from here.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PtzCommandBufferList QueryPosition()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // The out parameter must be assigned before return, so it is set to null rather than
            // an empty list; callers iterating decodedMessages need a null check. The data and
            // dataLen arguments are not read.
            decodedMessages = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            // The Values dictionary is not read, so missing or extra PtzPositionElement keys make
            // no difference.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PtzCommandBufferList QueryVersion()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer SetNorth()
        {
            // SetNorth and ClearNorth both return null, so no north reference is stored or
            // cleared.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = 0;
            RigthLimit = 0;
            // Success is reported with both limits at 0, so a caller that clamps a pan of 90 into
            // the range LeftLimit to RigthLimit gets 0.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = 0;
            DownLimit = 0;
            // Same pattern as the pan limits: true with UpLimit and DownLimit both 0.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = 0;
            TiltStep = 0;
            // Step angles of 0 mean a caller dividing an angle by PanStep or TiltStep would throw
            // DivideByZeroException for integer division.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetIrisTimeout()
        {
            // A timeout of 0 is returned regardless of configuration.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            // The id, set flag and persist flag are all ignored, which matches
            // MaximumNumberOfAuxiliary being 0 even though AuxiliarySupported is true.
            return null;
        }
        #endregion
    }
}
