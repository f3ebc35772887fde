using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Class DefaultSensor.
    /// </summary>
    public class DefaultSensor : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
        #region Constructor Definition
        /// <summary>
        /// Constructs a DefaultSensor instance.
        /// </summary>
        /// <param name="source">Source tag.</param>
        /// <param name="BufferListPool">Buffer list pool</param>
        /// <param name="BufferPool">Buffer pool</param>
        public DefaultSensor(string source
            , Ion.Framework.Helpers.SimpleObjectPool<PtzCommandBufferList> BufferListPool
            , Ion.Framework.Helpers.SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base("ptz.defaultsensor", source, BufferListPool, BufferPool)
        {
            // Each name listed here matches a public property below. If a property is renamed, its
            // entry must change with it, or the property is no longer registered.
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
        #endregion Constructor Definition

        #region Local Variables
        /// <summary>
        /// Lower and higher preset ids
        /// </summary>
        private int m_LowerPresetId = 0;
        /// <summary>
        /// The preset ids 0 through 7 give the eight presets reported by MaximumNumberOfPresets. If
        /// either bound changes, that count no longer matches the range.
        /// </summary>
        private int m_HigherPresetId = 7;

        /// <summary>
        /// This class never raises this event. Subscribers to this driver receive no virtual
        /// messages.
        /// </summary>
        public event System.Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

        protected uint m_PtzId = 1;
        #endregion Local Variables

        #region Public Methods
        public void Initialize(int ptzId, int ptzSubId)
        {
            // Convert.ToUInt32 throws OverflowException for a negative ptzId, so the stored id is
            // left unchanged in that case. The sub id is ignored because PtzSubId always reports
            // 0.
            this.m_PtzId = Convert.ToUInt32(ptzId);
        }

        #region Public Properties
        /// <summary>
        /// Reports protocol.
        /// </summary>
        public Ion.Framework.PtzProtocol Protocol
        {
            get { return Ion.Framework.PtzProtocol.none; }
        }
        public int PtzId
        {
            // The cast back to int reverses the conversion in Initialize. Ids set there never
            // exceed int.MaxValue, so the value reads back unchanged.
            get { return (int)m_PtzId; }
        }
        public int PtzSubId
        {
            get { return 0; }
        }
        public String Addon
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Reports Highest Programmable PresetId.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.highestprogrammablepresetid")]
        public int HighestProgrammablePresetId
        {
            get 
            {
                // A value of -1 means no override is set. Any other value, including 0, replaces
                // the default top preset id of 7.
                if (m_OverridedNumberOfProgrammablePresets != -1)
                {
                    return m_OverridedNumberOfProgrammablePresets;
                }
                return m_HigherPresetId;
            }
        }

        /// <summary>
        /// Reports Preset Quantity.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxnumberofpresets")]
        public int MaximumNumberOfPresets
        {
            // The count of 8 is fixed and does not follow m_OverridedNumberOfProgrammablePresets.
            // With an override of 20, HighestProgrammablePresetId reads 20 while this still reads
            // 8.
            get { return 8; }
        }
        /// <summary>
        /// Reports Preset Tour Quantity.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxnumberofpresettours")]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }
        /// <summary>
        /// Gets the MaxPanSpeed.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxpanspeed")]
        public int MaxPanSpeed
        {
            // Writes are accepted and discarded, so reads always return 0, even though the
            // attribute marks the property read-only.
            get { return 0; }
            set { }
        }
        /// <summary>
        /// Gets the MaxTiltSpeed.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxtiltspeed")]
        public int MaxTiltSpeed
        {
            // Same as MaxPanSpeed: the setter ignores the value and reads always return 0.
            get { return 0; }
            set{}
        }
        /// <summary>
        /// Gets the MaxZoomSpeed.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxzoomspeed")]
        public int MaxZoomSpeed
        {
            // Zoom and focus report a maximum speed of 100 while pan and tilt report 0, even
            // though Zoom and Focus emit no commands.
            get { return 100; }
        }
        /// <summary>
        /// Gets the MaxFocusSpeed.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.maxfocusspeed")]
        public int MaxFocusSpeed
        {
            get { return 100; }
        }
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.lowerpresetid")]
        public int LowerPresetId
        {
            get { return m_LowerPresetId; }
        }
        /// <summary>
        /// Reports Higher PresetId.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.higherpresetid")]
        public int HigherPresetId
        {
            get { return m_HigherPresetId; }
        }
        /// <summary>
        /// Reports Home Position is supported.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.homesupported")]
        public bool HomePositionSupported
        {
            // Home is reported as supported, yet SetHomePosition and MoveToHomePosition return
            // null. Clients that check this flag should expect no command.
            get { return true; }
        }
        /// <summary>
        /// Reports EFlip Supported.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.eflipsupported")]
        public bool EFlipSupported
        {
            get { return true; }
        }
        /// <summary>
        /// Reports Reverse Supported. 
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.reversesupported")]
        public bool ReverseSupported
        {
            get { return false; }
        }
        /// <summary>
        /// Reports Auxiliary Supported.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.auxiliarysupported")]
        public bool AuxiliarySupported
        {
            get { return false; }
        }
        /// <summary>
        /// Maximum number of Auxiliary.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.auxiliarycount")]
        public int MaximumNumberOfAuxiliary
        {
            get { return 0; }
        }

        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, ReadOnly = true, IsPublic = true, ComponentAttributeName = "#.supportspositionquerying")]
        public virtual bool SupportsPositionQuerying
        {
            get { return false; }
        }

        /// <summary>
        /// Unlike the other exported properties, this one has no ReadOnly flag in its attribute,
        /// but it has no setter.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false, ReadAccess = IonRole.User, IsPublic = true, ComponentAttributeName = "#.interfaceused")]
        public virtual PtzInterface InterfaceUsed
        {
            get { return PtzInterface.none; }
        }
        #endregion Public Properties

        #region Ptz Functions
        /// <summary>
        /// Returns the PtZ Command that will set the current position as the home position
        /// </summary>
        /// <returns>IPtzCommandBuffer</returns>
        public IPtzCommandBuffer SetHomePosition()
        {
            // Null means there is no command to send. Callers must check for null before using the
            // buffer.
            return null;
        }
        /// <summary>
        /// Returns the PtZ Command that will move the camera to the configured home position.
        /// </summary>
        /// <returns>IPtzCommandBuffer</returns>
        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }
        /// <summary>
        /// Returns the PtZ Command list that will Move the camera using Move and Zoom.
        /// </summary>
        /// <param name="moveCommands"></param>
        /// <param name="pan"></param>
        /// <param name="tilt"></param>
        /// <param name="zoomCommands"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            // The list is taken from the shared pool and nothing is added to it. Callers get a
            // pooled list, never null, unlike the single-command methods that return null.
            return this.m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Combo command that bundles all common functions
        /// </summary>
        /// <param name="moveCommands"></param>
        /// <param name="pan"></param>
        /// <param name="tilt"></param>
        /// <param name="zoomCommands"></param>
        /// <param name="zoom"></param>
        /// <param name="focusCommands"></param>
        /// <param name="focus"></param>
        /// <param name="irisCommand"></param>
        /// <param name="iris"></param>
        /// <returns></returns>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom,
                                         PtzFocusCommand focusCommands, int focus,
                                         PtzIrisCommand irisCommand, int iris)
        {
            // Focus and iris arguments are dropped on purpose. The combined call behaves exactly
            // like the pan, tilt and zoom overload.
            return Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            // Iris requests produce no commands. A pooled list is still checked out so callers see
            // the same non-null shape as Move and Zoom.
            return this.m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Returns the PtZ Command list that will zoom in/out or
        /// stop zooming.
        /// </summary>
        /// <param name="zoomCommand"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            return this.m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Calculates response to query zoom position
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }
        /// <summary>
        /// Returns the PtZ Command list that will focus in/out or
        /// stop focusing.
        /// </summary>
        /// <param name="focusCommand"></param>
        /// <param name="speed"></param>
        /// <returns></returns>
        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            return this.m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Reports the range of the presets supported by the driver
        /// through the given parameters.
        /// </summary>
        /// <param name="lowerPresetId"></param>
        /// <param name="higherPresetId"></param>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            // These are the raw field values and ignore the programmable preset override. An
            // override of 20 still reports 0 to 7 here.
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }
        /// <summary>
        /// Returns the PtZ Command that will move to the given preset.
        /// </summary>
        /// <param name="presetId">Preset id</param>
        /// <returns>IPtzCommandBuffer</returns>
        public IPtzCommandBuffer GotoPreset(Int32 presetId)
        {
            return null;
        }
        /// <summary>
        /// Returns the PtZ Command that will set the given preset.
        /// </summary>
        /// <param name="presetId">Preset id</param>
        /// <returns>IPtzCommandBuffer</returns>
        public IPtzCommandBuffer SetPreset(Int32 presetId)
        {
            return null;
        }
        /// <summary>
        /// Returns the PtZ Command that will clear the given preset.
        /// </summary>
        /// <param name="presetId">Preset id</param>
        /// <returns>IPtzCommandBuffer</returns>
        public IPtzCommandBuffer ClearPreset(Int32 presetId)
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to allow the driver to be able to import some commands From the KeyPad
        /// </summary>
        /// <param name="keypadCommands"></param>
        /// <returns></returns>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            // Keypad input yields null rather than an empty pooled list, which differs from Move,
            // Zoom and Focus.
            return null;
        }
        /// <summary>
        /// Returns a raw command.
        /// </summary>
        /// <param name="command">The command.</param>
        public IPtzCommandBuffer RawCommand(string command)
        {
            // The raw command text is not parsed or forwarded, and every input, including null,
            // returns null.
            return null;
        }
        /// <summary>
        /// Sets the camera mode.
        /// </summary>
        /// <param name="cameraType">The camera type.</param>
        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to trigger auto focus
        /// </summary>
        /// <returns></returns>
        public PtzCommandBufferList TriggerAutoFocus()
        {
            // The auto focus and auto iris methods return null lists rather than empty pooled
            // ones. Callers must handle both shapes.
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to let the sensor know to start auto focusing
        /// </summary>
        /// <returns></returns>
        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to let the sensor know to start auto iriss
        /// </summary>
        /// <returns></returns>
        public PtzCommandBufferList AutoIris()
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to let the sensor know to stop auto focusing
        /// </summary>
        /// <returns></returns>
        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to let the sensor know to stop auto iriss
        /// </summary>
        /// <returns></returns>
        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }
        /// <summary>
        /// PTZ CAlls this function in order to let the driver know to also send a query version command to the sensor
        /// to get the sensor status, sometimes ues to get the sensor status when camera type is set or when sensor is detected,
        /// </summary>
        /// <returns></returns>
        public IPtzCommandBuffer GetStatus()
        {
            // No status query is produced, so sensor detection gets no reply command from this
            // driver.
            return null;
        }
        /// <summary>
        /// Sends a command to query the current PTZ Position
        /// </summary>
        /// <returns></returns>
        public virtual PtzCommandBufferList QueryPosition()
        {
            // No query commands are added, which is consistent with SupportsPositionQuerying
            // reporting false.
            return this.m_CmdListPool.Checkout();
        }
        /// <summary>
        /// Sends a command to query the current PTZ Position
        /// </summary>
        /// <returns></returns>
        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }
        /// <summary>
        /// Processes the incoming data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataLen">Length of the data.</param>
        /// <param name="decodedMessages">The decoded messages.</param>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // No bytes are decoded. The output is always null rather than an empty list, for any
            // data and any dataLen.
            decodedMessages = null;
        }
        
        /// <summary>
        /// Goes to the specified position.
        /// </summary>
        /// <param name="Values">The values.</param>
        /// <returns></returns>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            // The requested position values are ignored, and no movement commands are added.
            return this.m_CmdListPool.Checkout();
        }

        public virtual PtzCommandBufferList QueryVersion()
        {
            // Version queries add no commands to the pooled list.
            return this.m_CmdListPool.Checkout();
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
            // Outputs are zeroed because out parameters must be assigned. The false return tells
            // callers that 0 and 0 are not real limits.
            LeftLimit = 0;
            RigthLimit = 0;
            return false;
        }

        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            // Both tilt limits are set to 0 only to satisfy the out contract. The false return
            // marks them as unavailable.
            UpLimit = 0;
            DownLimit = 0;
            return false;
        }

        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            // A step angle of 0 would be unusable as a divisor. The false return tells callers not
            // to use these values.
            PanStep = 0;
            TiltStep = 0;
            return false;
        }

        public int GetIrisTimeout()
        {
            // An iris timeout of 0 is returned for every call, and Iris emits no commands.
            return 0;
        }

        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            // Auxiliary outputs are not supported: AuxiliarySupported is false and
            // MaximumNumberOfAuxiliary is 0, so any id gets null.
            return null;
        }

        #endregion Ptz Functions
        #endregion Public Methods
    }
}
