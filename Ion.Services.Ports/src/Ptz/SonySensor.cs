/*
 * Reports fixed PTZ capability values and builds no device commands. The constructor registers the
 * published property names with the base driver, and the PropertyAttribute on each property marks
 * it read-only for the User role. Methods that return a command list hand back an empty list
 * checked out from the inherited m_CmdListPool; most methods that return a single buffer, and the
 * auto-focus and auto-iris family, return null. The only state is the PTZ id, which Initialize
 * sets and PtzId reads, and the fixed preset range, which the preset properties and PresetRange
 * read. Until Initialize runs, PtzId reports the default of 1.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Capability-only driver: it reports fixed limits and flags, while movement methods return
    /// empty pooled lists and single-command methods return null.
    /// </summary>
    public class SonySensor : BasePtzControlDriver, IPtzControlDriver, Ion.Services.Media.Common.IImagingFeatures
    {
        /// <summary>
        /// Never raised here; ProcessIncomingData decodes nothing, so subscribers receive no
        /// messages.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        #region Private members

        /// <summary>
        /// Holds the default of 1 until Initialize replaces it. It is stored unsigned, and PtzId
        /// casts it back to int.
        /// </summary>
        protected uint m_PtzId = 1;
        /// <summary>
        /// The lower and higher preset ids bound a range of 0 through 7. Nothing in this class
        /// assigns them after construction, so LowerPresetId, HigherPresetId and PresetRange always
        /// report these values.
        /// </summary>
        private int m_LowerPresetId = 0;
        private int m_HigherPresetId = 7;

        #endregion

        #region Constructors & public initialization
        /// <summary>
        /// Passes the fixed component name and both pools to the base class. The command-list
        /// methods below check out from m_CmdListPool, which the base class supplies.
        /// </summary>
        public SonySensor(String source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base("ptz.sonysensor", source, BufferListPool, BufferPool)
        {
            // Each registered name matches a public property below; a property left out here is
            // not published.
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
        /// For example, Initialize(3, 9) makes PtzId report 3, while PtzSubId still reports 0.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId)
        {
            // Convert.ToUInt32 throws OverflowException on a negative id instead of wrapping it.
            m_PtzId = Convert.ToUInt32(ptzId);
        }
        #endregion

        #region Public properties

        public PtzProtocol Protocol
        {
            // The protocol is fixed and does not depend on the id or the source passed to the
            // constructor.
            get { return PtzProtocol.sony; }
        }

        public int PtzId
        {
            // The cast cannot go negative, because Initialize only stores values that
            // Convert.ToUInt32 accepted from a non-negative int. For example, Initialize(5, 0)
            // gives 5.
            get { return (int)m_PtzId; }
        }

        public int PtzSubId
        {
            // Always 0; the ptzSubId passed to Initialize is ignored.
            get { return 0; }
        }

        public string Addon
        {
            // Returns an empty string rather than null, so callers can use the value without a
            // null check.
            get { return string.Empty; }
        }
        #endregion

        #region IPtzControlDriver Members

        /// <summary>
        /// Like the other capability properties, it is published read-only under a "#."-prefixed
        /// attribute name for the User role, and it is not exportable.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HighestProgrammablePresetId
        {
            get
            {
                // -1 means no override. With an override of 8, the highest id is 8 - 1 = 7,
                // because ids start at 0.
                if (m_OverridedNumberOfProgrammablePresets != -1)
                {
                    // An override of 0 would give -1 here, which is below LowerPresetId.
                    return m_OverridedNumberOfProgrammablePresets - 1;
                }

                // With no override, this reports the fixed upper preset id of 7.
                return m_HigherPresetId;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresets
        {
            // Eight presets, ids 0 through 7, agreeing with the default lower and higher preset
            // ids.
            get { return 8; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfPresetTours
        {
            // Preset tours are not offered, so a count of zero is reported.
            get { return 0; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxPanSpeed
        {
            // Pan speed is reported as 0, while zoom and focus are reported as 100.
            get { return 0; }
            // Writes are discarded, so the getter keeps returning 0.
            set { }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get { return 0; }
            // As with MaxPanSpeed, assignments are ignored.
            set { }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxZoomSpeed
        {
            // A zoom speed of 100 is advertised, but Zoom below returns an empty list.
            get { return 100; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaxFocusSpeed
        {
            // A focus speed of 100 is advertised, but Focus below returns an empty list.
            get { return 100; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int LowerPresetId
        {
            // Returns the same field that PresetRange copies into its lowerPresetId argument.
            get { return m_LowerPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int HigherPresetId
        {
            // Unlike HighestProgrammablePresetId, this ignores any override of the number of
            // programmable presets.
            get { return m_HigherPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool HomePositionSupported
        {
            // This is a capability flag only; SetHomePosition and MoveToHomePosition below return
            // null.
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool EFlipSupported
        {
            // Electronic flip is reported as supported, but no method here builds a flip command.
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool ReverseSupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public bool AuxiliarySupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public int MaximumNumberOfAuxiliary
        {
            get { return 0; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadOnly = true)]
        public virtual bool SupportsPositionQuerying
        {
            // Virtual so a derived driver can report querying; it pairs with the virtual
            // QueryPosition and ProcessIncomingData.
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
        public virtual PtzInterface InterfaceUsed
        {
            // Virtual so a derived driver can report another transport; this class reports a
            // serial port.
            get { return PtzInterface.serialport; }
        }

        public IPtzCommandBuffer SetHomePosition()
        {
            // Returns null for every call, and no buffer is taken from the buffer pool.
            return null;
        }

        public IPtzCommandBuffer MoveToHomePosition()
        {
            // Returns null, just like SetHomePosition.
            return null;
        }

        /// <summary>
        /// Returns an empty list from the pool, so callers get a valid list to send and release,
        /// with nothing in it.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                 int pan,
                                 int tilt,
                                 PtzZoomCommand zoomCommands,
                                 int zoom)
        {
            // Each call checks out a separate list, even though no command is ever added to it.
            return m_CmdListPool.Checkout();
        }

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
            // Focus and iris arguments are dropped; only the pan, tilt and zoom overload is used.
            return Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }

        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            // The iris command and value are not read; the caller gets an empty pooled list.
            return m_CmdListPool.Checkout();
        }

        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            // The zoom command and speed are not read; the caller gets an empty pooled list.
            return m_CmdListPool.Checkout();
        }

        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            // Returns null for any position value.
            return null;
        }

        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            // The focus command and speed are not read; the caller gets an empty pooled list.
            return m_CmdListPool.Checkout();
        }

        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            // Whatever values the caller passed in are overwritten, so afterwards the pair is
            // always 0 and 7. Any override of the programmable preset count is not applied here.
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            // Returns null for any presetId, and the id is not checked against the 0 to 7 range.
            return null;
        }

        public IPtzCommandBuffer SetPreset(int presetId)
        {
            // Returns null without checking presetId against the range.
            return null;
        }

        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            // Returns null without checking presetId against the range.
            return null;
        }

        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            // Returns null rather than an empty list, unlike Move and Zoom; callers must handle
            // both.
            return null;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            // The command string is not parsed or copied into a buffer.
            return null;
        }

        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            // Returns null for any camera type.
            return null;
        }


        public PtzCommandBufferList TriggerAutoFocus()
        {
            // These auto-focus and auto-iris methods return null instead of an empty pooled list,
            // so callers must check for null before using the result.
            return null;
        }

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

        public IPtzCommandBuffer GetStatus()
        {
            // No status request is built, so null is returned.
            return null;
        }

        public virtual PtzCommandBufferList QueryPosition()
        {
            // Empty pooled list: nothing is sent, so no position reply is expected, matching
            // SupportsPositionQuerying being false.
            return m_CmdListPool.Checkout();

        }

        public IPtzCommandBuffer QuerySensorPosition()
        {
            // Returns null, unlike QueryPosition, which returns an empty list.
            return null;
        }

        public virtual void ProcessIncomingData(Byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // Null, not an empty list: callers must check for null before iterating.
            decodedMessages = null;
        }

        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            // The Values dictionary is not read, so an empty or null dictionary gives the same
            // empty list.
            return m_CmdListPool.Checkout();
        }

        public virtual PtzCommandBufferList QueryVersion()
        {
            // No version request is built, so the empty pooled list means there is nothing to
            // send.
            return m_CmdListPool.Checkout();
        }

        public IPtzCommandBuffer SetNorth()
        {
            // Returns null; no north reference is set.
            return null;
        }

        public IPtzCommandBuffer ClearNorth()
        {
            // Returns null, like SetNorth.
            return null;
        }

        /// <summary>
        /// False marks the limits as unavailable; the zero outputs only satisfy the out parameters.
        /// </summary>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            // Both outputs must be assigned before returning because they are out parameters.
            LeftLimit = 0;
            RigthLimit = 0;

            return false;
        }

        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            // Like GetPanLimits, a false result means tilt limits are unavailable, and the zero
            // outputs carry no meaning.
            UpLimit = 0;
            DownLimit = 0;

            return false;
        }

        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            // Step angles are unavailable, so both outputs stay 0 and the method returns false.
            PanStep = 0;
            TiltStep = 0;

            return false;
        }

        public int GetIrisTimeout()
        {
            // Returns a fixed iris timeout of zero.
            return 0;
        }
        #endregion

        #region Auxiliary Device Commands

        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            // Returns null for any id and flag combination, consistent with AuxiliarySupported
            // being false and MaximumNumberOfAuxiliary being 0.
            return null;
        }

        #endregion
    }
}
