/*
 * Exposes the PTZ settings of one video input as registered component attributes. Most values are
 * read and written through the wrapped VideoPtzBase, and motion and position calls are forwarded
 * to that base's referenced video input. The maximum speed getters cap stored values at device
 * limits from a PtzAttibuteInfo, which RefreshPtzAttributeInfo gets from the PtzManager service
 * and caches per control protocol. Changing the protocol or the override-speed flag writes those
 * limits back into the stored maxima. Eight tour strings of the form presetId:dwell;... are parsed
 * into m_Tours at construction and on each validated write, and GetTour reads them back. The lists
 * of allowed protocols and serial ports depend on the main board type, OEM id and product id.
 */
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ion.Services.Media.Video
{
    internal class VideoPtz : Ion.Framework.Service.DataObject, IVideoPtz, ICommonVideoPtz, ITemporaryText
    {
        /// <summary>
        /// Wrapped configuration object; nearly every attribute getter and setter goes through it,
        /// so values written here end up there rather than in fields of this class.
        /// </summary>
        private VideoPtzBase m_base;
        /// <summary>
        /// Source of the ports listed by SerialPortValues; when it is null, the dynamically built
        /// lists contain only "none".
        /// </summary>
        private ISerialPortManager m_SpMgr;

        /// <summary>
        /// Looked up by service name in the constructor. HighestProgrammablePresetId and
        /// RefreshPtzAttributeInfo look it up again whenever it is still null.
        /// </summary>
        private IPtzManager m_PtzManager = null;
        /// <summary>
        /// Protocol for which m_AttInfo was last loaded; RefreshPtzAttributeInfo compares it with
        /// the current ControlProtocol to decide whether the cache still applies.
        /// </summary>
        private PtzProtocol m_RefreshPtzProtocol;
        /// <summary>
        /// Device limits for the current protocol: speeds, preset id range and preset count. It is
        /// null while the protocol is none or nothing has been loaded. Readers then fall back to
        /// fixed defaults, and the speed readers also ignore a limit of zero.
        /// </summary>
        private PtzAttibuteInfo m_AttInfo = null;
        private readonly IProductManager m_ProdMgr = ProductManager.GetInstance();
        /// <summary>
        /// Set once in the constructor; only ControlProtocolValues reads it, on SD4K8L boards,
        /// where in-camera dewarping adds virtualptz to the offered protocols.
        /// </summary>
        private readonly VideoInputModeEnum m_InputMode;
        /// <summary>
        /// Tour number 1 to 8 mapped to its ordered (presetId, dwell) pairs. Only non-empty tours
        /// have an entry, so GetTour gives null for a tour without presets.
        /// </summary>
        readonly Dictionary<int, List<KeyValuePair<int, int>>> m_Tours = new Dictionary<int, List<KeyValuePair<int, int>>>();

        /// <summary>
        /// The base object is named from the video input id plus ".ptz", while FullName uses a
        /// "videoinput_" prefix; the two names are built independently. Attribute names are
        /// registered one by one, and RegisterComponentAttributes is called only after every
        /// AddPropertyRegInfo call.
        /// </summary>
        public VideoPtz(VideoPtzBase videoPtzBase, ISerialPortManager SerialPortManager, VideoInputModeEnum inputMode)
            : base(string.Format("{0}.ptz", videoPtzBase.VideoInputId), videoPtzBase.ReferencedVideoInput().BoardId, videoPtzBase.DataConfiguration, false)
        {
            m_base = videoPtzBase;
            m_SpMgr = SerialPortManager;
            m_InputMode = inputMode;

            // Seeds m_Tours from the stored strings before anything else, so GetTour works right
            // after construction. These strings go to ParsePresetTour without ValidatePresetTour,
            // so they must already be in presetId:dwell form.
            UpdateTour(1, ParsePresetTour(m_base.Tour1));
            UpdateTour(2, ParsePresetTour(m_base.Tour2));
            UpdateTour(3, ParsePresetTour(m_base.Tour3));
            UpdateTour(4, ParsePresetTour(m_base.Tour4));
            UpdateTour(5, ParsePresetTour(m_base.Tour5));
            UpdateTour(6, ParsePresetTour(m_base.Tour6));
            UpdateTour(7, ParsePresetTour(m_base.Tour7));
            UpdateTour(8, ParsePresetTour(m_base.Tour8));

            // The as-cast yields null if the service is absent or of another type; later readers
            // repeat the lookup in that case.
            m_PtzManager = ServiceManager.GetInstance().GetService("PtzManager") as IPtzManager;

            // Register the Attributes
            AddPropertyRegInfo("Enabled");

            AddPropertyRegInfo("MaxPanSpeed");
            AddPropertyRegInfo("MaxTiltSpeed");
            AddPropertyRegInfo("OverrideDefaultSpeed");
            AddPropertyRegInfo("AutoPatrolSpeed");
            AddPropertyRegInfo("MaxZoomSpeed");
            AddPropertyRegInfo("MaxFocusSpeed");

            AddPropertyRegInfo("ControlProtocol");
            AddPropertyRegInfo("InternalControlProtocol");

            AddPropertyRegInfo("SerialPortId");

            AddPropertyRegInfo("PtzId");
            AddPropertyRegInfo("PtzSubId");

            AddPropertyRegInfo("DefaultPreset");

            // BuiltIn and BypassPresetCreation are registered with a predicate that reports
            // whether the attribute applies to this hardware, matching the
            // IsAttributeActiveProperty named on each property.
            AddPropertyRegInfo("BuiltIn", new Func<bool>(IsBuiltInActive));

            AddPropertyRegInfo("Tour1");
            AddPropertyRegInfo("Tour2");
            AddPropertyRegInfo("Tour3");
            AddPropertyRegInfo("Tour4");
            AddPropertyRegInfo("Tour5");
            AddPropertyRegInfo("Tour6");
            AddPropertyRegInfo("Tour7");
            AddPropertyRegInfo("Tour8");

            AddPropertyRegInfo("BypassPresetCreation",  new Func<bool>(IsBypassPresetCreationActive));
            AddPropertyRegInfo("HighestProgrammablePresetId");

            AddPropertyRegInfo("OverridedMaximumNumberOfProgrammablePresets");
            AddPropertyRegInfo("OverrideMaximumNumberOfProgrammablePresets");

            AddPropertyRegInfo("EnableProportionalSpeed");
            AddPropertyRegInfo("ProportionalSpeedRatio");

            AddPropertyRegInfo("MinPanSpeed");
            AddPropertyRegInfo("MinTiltSpeed");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public IVideoPtzBase Base { get { return m_base; } }

        public int VideoInputUniqueId { get { return m_base.VideoInputUniqueId; } }

        public string InstanceName { get { return "ptz"; } }

        /// <summary>
        /// Rebuilt on every read from the referenced input; it is the prefix for the
        /// AttributeValidation paths of the speed and tour-related setters, and ToString returns
        /// it.
        /// </summary>
        public string FullName { get { return string.Format("videoinput_{0}.ptz", m_base.ReferencedVideoInput().VideoInputId); } }

        /// <summary>
        /// Attribute: Enable PTZ
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// Attribute: Maximum Pan Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", PossibleValues = "PanSpeedValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxPanSpeed
        {
            // Returns the stored maximum unless a device limit is known and lower. Example: a
            // stored 150 with a device limit of 100 reads as 100. With a limit of 0 or no
            // attribute info it reads as 150. The read never rewrites the stored value.
            get 
            {
                RefreshPtzAttributeInfo();
                if ((m_AttInfo != null) && (m_base.MaxPanSpeed > m_AttInfo.MaxPanSpeed) && (m_AttInfo.MaxPanSpeed != 0))
                    return m_AttInfo.MaxPanSpeed; 
                return m_base.MaxPanSpeed; 
            }
            set
            {
                // Validation is called before the assignment, so m_base only sees values that got
                // past it.
                AttributeValidation.Validate(this, this.FullName + ".maxpanspeed", value);
                m_base.MaxPanSpeed = value;
            }
        }

        /// <summary>
        /// Attribute Possible Values: PanSpeedValues
        /// </summary>
        public string PanSpeedValues
        {
            get 
            {
                // Default range when no device limit is known. With a pan limit of 63 the result
                // is "1 - 63"; the tilt, zoom and focus range strings follow the same pattern.
                string val = "1 - 120";
                RefreshPtzAttributeInfo();
                if ((m_AttInfo != null) && (m_AttInfo.MaxPanSpeed != 0))
                    val = string.Format("1 - {0}", m_AttInfo.MaxPanSpeed);
                return val; 
            }
        }

        /// <summary>
        /// Attribute Possible Values: TiltSpeedValues
        /// </summary>
        public string TiltSpeedValues
        {
            get 
            {
                // Same rule as PanSpeedValues, using the tilt limit.
                string val = "1 - 120";
                RefreshPtzAttributeInfo();
                if ((m_AttInfo != null) && (m_AttInfo.MaxTiltSpeed != 0))
                    val = string.Format("1 - {0}", m_AttInfo.MaxTiltSpeed);
                return val; 
            }
        }

        /// <summary>
        /// Attribute: Maximum Tilt Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", PossibleValues = "TiltSpeedValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxTiltSpeed
        {
            get 
            {
                RefreshPtzAttributeInfo();
                // Same cap rule as MaxPanSpeed, using the tilt limit.
                if ((m_AttInfo != null) && (m_base.MaxTiltSpeed > m_AttInfo.MaxTiltSpeed) && (m_AttInfo.MaxTiltSpeed != 0))
                    return m_AttInfo.MaxTiltSpeed; 
                return m_base.MaxTiltSpeed; 
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".maxtiltspeed", value);
                m_base.MaxTiltSpeed = value; 
            }
        }

        /// <summary>
        /// Attribute: Override Default Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.overridespeed",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool OverrideDefaultSpeed
        {
            get { return m_base.OverrideDefaultSpeed; }
            set
            {
                // Before the flag is stored, each stored maximum is reset to the device limit for
                // every non-zero limit, whether the flag is being turned on or off. These writes
                // go through the validating setters.
                RefreshPtzAttributeInfo();
                if (m_AttInfo != null)
                {
                    if (m_AttInfo.MaxPanSpeed != 0)
                        this.MaxPanSpeed = m_AttInfo.MaxPanSpeed;
                    if (m_AttInfo.MaxTiltSpeed != 0)
                        this.MaxTiltSpeed = m_AttInfo.MaxTiltSpeed;
                    if (m_AttInfo.MaxZoomSpeed != 0)
                        this.MaxZoomSpeed = m_AttInfo.MaxZoomSpeed;
                    if (m_AttInfo.MaxFocusSpeed != 0)
                        this.MaxFocusSpeed = m_AttInfo.MaxFocusSpeed;
                }
                // Stored only after the maxima have been reset.
                m_base.OverrideDefaultSpeed = value;
            }
        }

        /// <summary>
        /// Attribute: Auto Patrol Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autopatrolspeed", MinValue = 0, MaxValue = 100,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int AutoPatrolSpeed
        {
            get { return m_base.AutoPatrolSpeed; }
            set
            {
                AttributeValidation.Validate(this, FullName + ".autopatrolspeed", value);
                m_base.AutoPatrolSpeed = value;
            }
        }

        /// <summary>
        /// Attribute: Maximum Zoom Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", PossibleValues = "MaxZoomSpeedValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxZoomSpeed
        {
            get
            {
                RefreshPtzAttributeInfo();
                // Same cap rule as MaxPanSpeed, using the zoom limit.
                if ((m_AttInfo != null) && (m_base.MaxZoomSpeed > m_AttInfo.MaxZoomSpeed) && (m_AttInfo.MaxZoomSpeed != 0))
                    return m_AttInfo.MaxZoomSpeed; 
                return m_base.MaxZoomSpeed; 
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".maxzoomspeed", value);
                m_base.MaxZoomSpeed = value; 
            }
        }

        /// <summary>
        /// Attribute Possible Values: MaxZoomSpeedValues
        /// </summary>
        public string MaxZoomSpeedValues
        {
            get
            {
                // Zoom falls back to a narrower default range than pan, tilt and focus when no
                // limit is known.
                string val = "1 - 3";
                RefreshPtzAttributeInfo();
                if ((m_AttInfo != null) && (m_AttInfo.MaxZoomSpeed != 0))
                    val = string.Format("1 - {0}", m_AttInfo.MaxZoomSpeed);
                return val; 
            }
        }

        /// <summary>
        /// Attribute: Maximum Focus Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", PossibleValues = "MaxFocusSpeedValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxFocusSpeed
        {
            get
            {
                RefreshPtzAttributeInfo();
                // Same cap rule as MaxPanSpeed, using the focus limit.
                if ((m_AttInfo != null) && (m_base.MaxFocusSpeed > m_AttInfo.MaxFocusSpeed) && (m_AttInfo.MaxFocusSpeed != 0))
                    return m_AttInfo.MaxFocusSpeed; 
                return m_base.MaxFocusSpeed; 
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".maxfocusspeed", value);
                m_base.MaxFocusSpeed = value; 
            }
        }

        /// <summary>
        /// Attribute Possible Values: MaxFocusSpeedValues
        /// </summary>
        public string MaxFocusSpeedValues
        {
            get 
            {
                string val = "1 - 120";
                RefreshPtzAttributeInfo();
                if ((m_AttInfo != null) && (m_AttInfo.MaxFocusSpeed != 0))
                    val = string.Format("1 - {0}", m_AttInfo.MaxFocusSpeed);
                return val; 
            }
        }

        /// <summary>
        /// Attribute: PTZ Control Protocol
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.controlprotocol", PossibleValues = "ControlProtocolValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public PtzProtocol ControlProtocol
        {
            get { return m_base.ControlProtocol; }
            set
            {
                // Only a real change has any effect; setting the current protocol again leaves the
                // maxima and the preset override untouched.
                if (m_base.ControlProtocol != value)
                {
                    // Stored first so that RefreshPtzAttributeInfo sees the new protocol and
                    // reloads m_AttInfo for it; in the opposite order the old protocol's limits
                    // would be applied.
                    m_base.ControlProtocol = value;
                    RefreshPtzAttributeInfo();
                    // Unless default speeds are overridden, the stored maxima follow every
                    // non-zero limit of the new protocol, each through its validating setter.
                    if ((!OverrideDefaultSpeed) && (m_AttInfo != null))
                    {
                        if (m_AttInfo.MaxPanSpeed != 0)
                            this.MaxPanSpeed = m_AttInfo.MaxPanSpeed;
                        if (m_AttInfo.MaxTiltSpeed != 0)
                            this.MaxTiltSpeed = m_AttInfo.MaxTiltSpeed;
                        if (m_AttInfo.MaxZoomSpeed != 0)
                            this.MaxZoomSpeed = m_AttInfo.MaxZoomSpeed;
                        if (m_AttInfo.MaxFocusSpeed != 0)
                            this.MaxFocusSpeed = m_AttInfo.MaxFocusSpeed;
                    }

                    // When the preset count is overridden, the override is reset to the new
                    // protocol's total preset count, so a count tied to the old protocol does not
                    // carry over.
                    if ((OverrideMaximumNumberOfProgrammablePresets) && (m_AttInfo != null))
                        OverridedMaximumNumberOfProgrammablePresets = m_AttInfo.MaximumNumberOfPresets;
                }
            }
        }

        /// <summary>
        /// Attribute Possible Values: ControlProtocolValues
        /// </summary>
        public string ControlProtocolValues
        {
            get
            {
                string val;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
                BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();
                BoardInfoProductId pid = BoardInfoWrapper.GetProductId();

                // Checks run in order and the first match wins, so the SD424b board-and-OEM cases
                // must stay ahead of the broader OEM-only case below. The result is a
                // comma-separated list of protocol names; for example, an SD4K8L board in
                // dewarping mode yields "none,virtualptz,pelcod".
                if (boardType == BoardInfoBoardType.SD424b && oemId == BoardInfoOemId.KalatelVideoBox)
                {
                    if (pid== BoardInfoProductId.SD24_16A8 || (pid == BoardInfoProductId.SD24_12A4))
                        val = "none";
                    else
                        val = "pelcod";

                }
                else if (boardType == BoardInfoBoardType.SD424b && oemId == BoardInfoOemId.KalatelVideoBoxEr)
                {
                    val = "ptl11";
                }
                else if (boardType == BoardInfoBoardType.SD2411b && oemId == BoardInfoOemId.KalatelVideoBox)
                {
                    val = "pelcod";
                }
                else if (boardType == BoardInfoBoardType.SD2022b && pid == BoardInfoProductId.SD24_16A8)
                {
                    // PTCR1000 only
                    val = "ptcr1000";
                }
                else if (oemId == BoardInfoOemId.KalatelVideoBox || oemId == BoardInfoOemId.KalatelVideoBoxEr)
                {
                    val = "none,kalatelascii,pelcod,privaren,ptl11";
                }
                else if (boardType == BoardInfoBoardType.SD824b && pid == BoardInfoProductId.SD24_16414A)
                {
                    // For this board and product, only board input 0 can offer the single listed
                    // protocol, and only when the product manager reports the canbus feature;
                    // every other input gets "none".
                    if (m_base.ReferencedVideoInput().BoardInput == 0)
                    {

                        if (m_ProdMgr.IsFeatureSupported("canbus") == true)
                            val = "zenvoniacan";
                        else
                            val = "none";
                    }
                    else
                    {
                        val = "none";
                    }
                }
                else if (boardType == BoardInfoBoardType.SD4K8L)
                {
                    if (m_InputMode == VideoInputModeEnum.InCameraDewarping)
                        val = "none,virtualptz,pelcod";
                    else
                        val = "none,pelcod";
                }
                else if(boardType == BoardInfoBoardType.SD411H && m_base.ReferencedVideoInput().BoardInput == 2)
                    val = "none,kalatelascii,pelcod,privaren,ophir,czm007";
                else
                {
                    // Fallback for every board not matched above.
                    val = "none,kalatelascii,pelcod,privaren";
                }

                return val;
            }
        }

        /// <summary>
        /// Attribute: Internal PTZ Control Protocol
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.internalcontrolprotocol", PossibleValues = "ControlProtocolValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false)]
        public PtzProtocol InternalControlProtocol
        {
            get
            {
                // When the configured protocol is None, the effective one is derived from the
                // sensor. PTZ sensor types map to DranetiaD, a sensor marked UseForPtz maps to
                // Virtual, and no sensor at all also maps to Virtual. Any other sensor keeps None.
                PtzProtocol proto = this.ControlProtocol;
                if (ControlProtocol == PtzProtocol.none)
                {
                    IVideoSensor videoSensor = this.m_base.ReferencedVideoInput().Base.GetVideoSensor();
                    if (videoSensor != null)
                    { 
                        if ((videoSensor.SensorType == VideoSensorType.PanTiltZoom)
                            || (videoSensor.SensorType == VideoSensorType.PanTiltZoomNight)
                            || (videoSensor.SensorType == VideoSensorType.PanTiltZoomThermal)
                            || (videoSensor.SensorType == VideoSensorType.PanTiltZoomThermalExtended)
                            || (videoSensor.SensorType == VideoSensorType.PanTiltZoomThermalNight))
                            proto = PtzProtocol.dranetiad;
                        else if (videoSensor.UseForPtz)
                            proto = PtzProtocol.virtualptz;
                    }
                    else
                    {
                        proto = PtzProtocol.virtualptz;
                    }
                }
                return proto;
            }
        }

        public string VideoInputId
        {
            get { return m_base.VideoInputId; }
        }

        /// <summary>
        /// Attribute: SerialPortId
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.serialportid", PossibleValues = "SerialPortValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string SerialPortId
        {
            get { return m_base.SerialPortId; }
            set
            {
                // Stored without calling AttributeValidation, unlike the speed setters; the
                // offered values come from SerialPortValues.
                m_base.SerialPortId = value;
            }
        }

        /// <summary>
        /// Attribute Possible Values: SerialPortValues
        /// </summary>
        public string SerialPortValues
        {
            get
            {
                string val;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
                BoardInfoProductId pid = BoardInfoWrapper.GetProductId();

                // These product ids on an SD424b board, and the two board and product pairs that
                // follow, get one fixed port entry regardless of what the serial port manager
                // lists.
                if ((boardType == BoardInfoBoardType.SD424b)
                    && ((pid == BoardInfoProductId.SD24_12422A) || (pid == BoardInfoProductId.SD24_1P5408A) || (pid == BoardInfoProductId.SD24_IP16402) || (pid == BoardInfoProductId.SD24_16416A)
                    || (pid == BoardInfoProductId.SD24_16414A) || (pid == BoardInfoProductId.SD24_32A8)))
                    {
                        val = "serialport_1:0";
                }
                else if (boardType == BoardInfoBoardType.SD4K4L && pid == BoardInfoProductId.SD24_16A8)
                {
                    val = "serialport_1:0";
                }
                else if (boardType == BoardInfoBoardType.SD2022b && pid == BoardInfoProductId.SD24_16A8)
                {
                    val = "serialport_1:0";
                }
                else if (boardType == BoardInfoBoardType.SD424b)
                {
                    // The remaining SD424b products get either no port at all or a dynamic list
                    // built the same way as in the final branch.
                    if (pid == BoardInfoProductId.SD24_16A8 || pid == BoardInfoProductId.SD24_12A4)
                    {
                        val = "none";
                    }
                    else
                    {
                        // Ports on board 0 or on this object's board are appended after "none" in
                        // the manager's order. Example: with ports on boards 0, 1 and 2 and
                        // BoardId 2, the result is "none" followed by the board 0 and board 2
                        // ports.
                        StringBuilder ports = new StringBuilder("none");
                        if (m_SpMgr != null)
                        {
                            IList<ISerialPort> serialPorts = m_SpMgr.ListSerialPorts();
                            for (int i = 0; i < serialPorts.Count; i++)
                            {
                                if ((serialPorts[i].BoardId == 0) || (serialPorts[i].BoardId == this.BoardId))
                                    ports.AppendFormat(",{0}", serialPorts[i].ToString());
                            }
                        }
                        return ports.ToString();
                    }
                }
                else
                {
                    StringBuilder ports = new StringBuilder("none");
                    if (m_SpMgr != null)
                    {
                        IList<ISerialPort> serialPorts = m_SpMgr.ListSerialPorts();
                        for (int i = 0; i < serialPorts.Count; i++)
                        {
                            if ((serialPorts[i].BoardId == 0) || (serialPorts[i].BoardId == this.BoardId))
                                ports.AppendFormat(",{0}", serialPorts[i].ToString());
                        }
                    }
                    return ports.ToString();
                }

                // Reached only by the branches that assigned a fixed string, because the dynamic
                // lists return early.
                return val;
            }
        }

        /// <summary>
        /// Attribute: Ptz Id
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ptzid", MinValue = 0, MaxValue = 32,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int PtzId
        {
            get { return m_base.PtzId; }
            set
            {
                // Stored without calling AttributeValidation here.
                m_base.PtzId = value;
            }
        }

        /// <summary>
        /// Attribute: Ptz Sub-Id
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ptzsubid", MinValue = 0, MaxValue = 32,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int PtzSubId
        {
            get { return m_base.PtzSubId; }
            set
            {
                m_base.PtzSubId = value;
            }
        }

        /// <summary>
        /// Attribute: Default Preset
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defaultpreset",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize=32)]
        public string DefaultPreset
        {
            get { return m_base.DefaultPreset; }
            set
            {
                m_base.DefaultPreset = value;
            }
        }

        /// <summary>
        /// Constant false; this class reports no e-flip support and, below, no reverse support.
        /// </summary>
        public bool EFlipSupported
        {
            get { return false; }
        }

        public bool ReverseSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Attribute: Built In
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.builtin", ReadAccess = IonRole.System, WriteAccess = IonRole.System,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsBuiltInActive")]
        public bool BuiltIn
        {
            get { return m_base.BuiltIn; }
            set { m_base.BuiltIn = value; }
        }

        /// <summary>
        /// Makes BuiltIn active only when the main board is an SD424b.
        /// </summary>
        private bool IsBuiltInActive()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);

            if (boardType == BoardInfoBoardType.SD424b) return true;
            return false;
        }


        /// <summary>
        /// Attribute: Tour1
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour1",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour1
        {
            get { return m_base.Tour1; }
            set
            {
                // SetTourValue validates and parses the string, updates m_Tours, and returns the
                // same string to store. If it throws, neither m_Tours nor the stored tour changes.
                // The other seven tour setters take the same path with their own tour number.
                m_base.Tour1 = SetTourValue(1, value);
            }
        }

        /// <summary>
        /// Attribute: Tour2
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour2",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour2
        {
            get { return m_base.Tour2; }
            set
            {
                m_base.Tour2 = SetTourValue(2, value);
            }
        }

        /// <summary>
        /// Attribute: Tour3
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour3",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour3
        {
            get { return m_base.Tour3; }
            set
            {
                m_base.Tour3 = SetTourValue(3, value);
            }
        }

        /// <summary>
        /// Attribute: Tour4
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour4",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour4
        {
            get { return m_base.Tour4; }
            set
            {
                m_base.Tour4 = SetTourValue(4, value);
            }
        }

        /// <summary>
        /// Attribute: Tour5
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour5",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour5
        {
            get { return m_base.Tour5; }
            set
            {
                m_base.Tour5 = SetTourValue(5, value);
            }
        }

        /// <summary>
        /// Attribute: Tour6
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour6",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour6
        {
            get { return m_base.Tour6; }
            set
            {
                m_base.Tour6 = SetTourValue(6, value);
            }
        }

        /// <summary>
        /// Attribute: Tour7
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour7",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour7
        {
            get { return m_base.Tour7; }
            set
            {
                m_base.Tour7 = SetTourValue(7, value);
            }
        }

        /// <summary>
        /// Attribute: Tour8
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tour8",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 1024)]
        public string Tour8
        {
            get { return m_base.Tour8; }
            set
            {
                m_base.Tour8 = SetTourValue(8, value);
            }
        }

        /// <summary>
        /// Attribute: BypassPresetCreation
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bypasspresetcreation",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsBypassPresetCreationActive")]
        public bool BypassPresetCreation
        {
            get { return m_base.BypassPresetCreation; }
            set
            {
                m_base.BypassPresetCreation = value;
            }
        }

        /// <summary>
        /// Makes BypassPresetCreation active only on an SD2022b main board with product SD24_16A8.
        /// </summary>
        private bool IsBypassPresetCreationActive()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            BoardInfoProductId pid = BoardInfoWrapper.GetProductId();

            if (boardType == BoardInfoBoardType.SD2022b && pid == BoardInfoProductId.SD24_16A8)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Attribute: OverrideMaximumNumberOfProgrammablePresets
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.overridemaxnumberofprogpresets", IsPublic=true,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool OverrideMaximumNumberOfProgrammablePresets
        {
            get
            {
                // Kept in the framework's configuration dictionary rather than in m_base;
                // Convert.ToBoolean turns a null entry into false.
                return Convert.ToBoolean(this.m_Configuration["OverrideMaximumNumberOfProgrammablePresets"]);
            }
            set
            {
                this.m_Configuration["OverrideMaximumNumberOfProgrammablePresets"] = value;
            }
        }

        /// <summary>
        /// Attribute: HighestProgrammablePresetId
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, 
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int HighestProgrammablePresetId
        {
            get
            {
                // With the override on, the overridden count is returned as the highest id.
                // Otherwise the PtzManager is asked, keyed by the referenced video input's string
                // form, after a fresh service lookup if the reference is still null.
                if (OverrideMaximumNumberOfProgrammablePresets)
                    return OverridedMaximumNumberOfProgrammablePresets;

                if (m_PtzManager == null)
                    m_PtzManager = ServiceManager.GetInstance().GetService("PtzManager") as IPtzManager;
                return m_PtzManager.HighestProgrammablePresetId(this.Base.ReferencedVideoInput().ToString());
            }
        } 

        /// <summary>
        /// Attribute: OverridedMaximumNumberOfProgrammablePresets
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.overridedmaxnumberofprogpresets", IsPublic = true,
            ReadAccess = IonRole.User, PossibleValues = "MaximumNumberOfProgrammablePresetsValueRange", IsPossibleValuesDynamic=true, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int OverridedMaximumNumberOfProgrammablePresets
        {
            get
            {
                // With no protocol the result is 1. Otherwise a positive stored override wins, and
                // a stored 0 falls back to device info; Convert.ToInt32 of a null entry also gives
                // 0.
                if (ControlProtocol != PtzProtocol.none)
                {
                    int overriddenMaximum = Convert.ToInt32(this.m_Configuration["OverridedMaximumNumberOfProgrammablePresets"]);
                    if (overriddenMaximum > 0)
                        return overriddenMaximum;
                    RefreshPtzAttributeInfo();
                    if (m_AttInfo != null)
                    {
                        // When preset ids start at 0, the count is one more than the highest id.
                        // Example: lower id 0 and highest 254 give 255, while lower id 1 and
                        // highest 255 also give 255.
                        if (m_AttInfo.PresetLowerId != 0)
                            return m_AttInfo.HighestProgrammablePresetId;
                        else
                            return m_AttInfo.HighestProgrammablePresetId + 1;
                    }
                }
                // Also reached when a protocol is set but no attribute info could be loaded.
                return 1;
            }
            set
            {
                // Validated under ToString(), which returns FullName, so the path has the same
                // form as those used by the other setters.
                AttributeValidation.Validate(this, this.ToString() + ".overridedmaxnumberofprogpresets", value);
                this.m_Configuration["OverridedMaximumNumberOfProgrammablePresets"] = value;

            }
        }

        private string MaximumNumberOfProgrammablePresetsValueRange
        {
            get
            {
                string val = "1 - 255";
                RefreshPtzAttributeInfo();
                if (m_AttInfo != null)
                    val = string.Format("1 - {0}", (m_AttInfo.PresetLowerId == 0)?(m_AttInfo.PresetHigherId + 1):(m_AttInfo.PresetHigherId));
                return val;                
            }
        }

        /// <summary>
        /// Attribute:  Enable Proportional Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enableproportionalspeed", 
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool EnableProportionalSpeed
        {
            get { return m_base.EnableProportionalSpeed; }
            set { m_base.EnableProportionalSpeed = value; }
        }

        /// <summary>
        /// Attribute:  Proportional Speed Ratio
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.proportionalspeedratio", MinValue=0, MaxValue=100,
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MeasuringUnit = "%")]
        public int ProportionalSpeedRatio
        {
            get { return m_base.ProportionalSpeedRatio; }
            set { m_base.ProportionalSpeedRatio = value; }
        }

        /// <summary>
        /// Attribute: Minimum Pan Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.minpanspeed", MinValue=0, MaxValue=100, MeasuringUnit = "%",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinPanSpeed
        {
            get { return m_base.MinPanSpeed; }
            set
            {
                // Validation is called before the value is stored, as in the other speed setters.
                AttributeValidation.Validate(this, this.FullName + ".minpanspeed", value);
                m_base.MinPanSpeed = value;
            }
        }

        /// <summary>
        /// Attribute: Minimum Tilt Speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mintiltspeed", MinValue=0, MaxValue=100, MeasuringUnit = "%",
            ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinTiltSpeed
        {
            get { return m_base.MinTiltSpeed; }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".mintiltspeed", value);
                m_base.MinTiltSpeed = value;
            }
        }

        /// <summary>
        /// This and the PTZ methods below resolve the referenced video input on every call and
        /// forward to it, so this class keeps no position, zoom or north state of its own.
        /// </summary>
        public ICommonVideoSensor GetVideoSensor()
        {
            return m_base.ReferencedVideoInput().Base.GetVideoSensor();
        }

        public bool HighSpeedPositionQuery()
        {
            return this.Base.ReferencedVideoInput().HighSpeedPositionQuery();
        }

        public void SetPtzPosition(int Pan, int Tilt)
        {
            this.Base.ReferencedVideoInput().SetPtzPosition(Pan, Tilt);
        }

        public void SetPtzZoom(int Zoom)
        {
            this.Base.ReferencedVideoInput().SetPtzZoom(Zoom);
        }

        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            this.Base.ReferencedVideoInput().GetPtzPosition(out Pan, out Tilt);
        }

        public void GetPtzZoom(out int Zoom)
        {
            this.Base.ReferencedVideoInput().GetPtzZoom(out Zoom);
        }

        public void SetNorth(int Pan)
        {
            this.Base.ReferencedVideoInput().SetPtzNorth(Pan);
        }

        public int GetNorth()
        {
            return this.Base.ReferencedVideoInput().GetPtzNorth();
        }

        /// <summary>
        /// Returns the list held in m_Tours itself, or null for a tour without presets or a number
        /// outside 1 to 8.
        /// </summary>
        public List<KeyValuePair<int, int>> GetTour(int i)
        {
            List<KeyValuePair<int, int>> val;
            if (!this.m_Tours.TryGetValue(i, out val))
                val = null;
            return val;
        }


        public override string ToString()
        {
            return this.FullName;
        }

        public bool PositionRequired
        {
            get { return m_base.ReferencedVideoInput().PositionRequired; }
        }

        public void MoveStart()
        {
            this.m_base.ReferencedVideoInput().MoveStart();
        }

        public void MoveStop()
        {
            this.m_base.ReferencedVideoInput().MoveStop();
        }

        /// <summary>
        /// Lazy refresh used by every reader of m_AttInfo; it only reloads when the cache does not
        /// match the current protocol.
        /// </summary>
        private void RefreshPtzAttributeInfo()
        {
            RefreshPtzAttributeInfo(false);
        }

        private void RefreshPtzAttributeInfo(bool forceRefresh)
        {
            bool refresh = forceRefresh;
            // Reloads when the protocol changed since the last load or nothing is cached. With
            // protocol none, m_AttInfo stays null, so each call enters the refresh branch but
            // takes the none path without asking the PtzManager.
            if (m_RefreshPtzProtocol != this.ControlProtocol)
            {
                refresh = true;
            }
            else if (m_AttInfo == null)
                refresh = true;

            if (refresh)
            {
                if (m_PtzManager == null)
                    m_PtzManager = ServiceManager.GetInstance().GetService("PtzManager") as IPtzManager;
                PtzProtocol proto = (this.ControlProtocol);

                if (proto != PtzProtocol.none)
                {
                    // The manager's answer is cached under the current protocol; if it is null,
                    // the null check above triggers another request on the next call.
                    m_AttInfo = m_PtzManager.GetPtzAttributeInfo(proto);
                    m_RefreshPtzProtocol = this.ControlProtocol;
                }
                else
                {
                    m_AttInfo = null;
                    m_RefreshPtzProtocol = proto;
                }
            }            
        }

        private bool ValidatePresetTour(string TourStr)
        {
            bool ret = true;

            // Splits on ';' and drops empty pieces, so "3:10;5:20;" counts as two pairs. An empty
            // string has no pairs, which is valid and clears the tour.
            string[] pairs = TourStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // A tour holds at most 32 pairs.
            if (pairs.Length > 32)
                ret = false;
            else
            {
                // The loop stops at the first failing pair because ret is part of its condition.
                for (int i = 0; (i < pairs.Length) && ret; i++)
                {
                    // Empty pieces are dropped here too, so "3::10" reads as the values 3 and 10,
                    // while "3:10:5" has three parts and fails.
                    string[] val = pairs[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (val.Length != 2)
                        ret = false;
                    else
                    {
                        int presetId;
                        ret &= int.TryParse(val[0], out presetId);

                        int dwell;
                        ret &= int.TryParse(val[1], out dwell);

                        if (ret)
                        {
                            // Preset ids run from 0 to the device's total preset count inclusive,
                            // taken from whatever m_AttInfo was last loaded, or 0 to 31 when
                            // nothing is cached. Dwell must be 1 to 60. Example: "40:10" fails
                            // without attribute info, and "5:0" fails on dwell.
                            if (presetId < 0 || presetId > ((m_AttInfo != null) ? (m_AttInfo.MaximumNumberOfPresets) : 31))
                                ret = false;

                            if ((dwell <= 0) || (dwell > 60))
                                ret = false;
                        }
                    }
                }
            }
            return ret;
        }

        private List<KeyValuePair<int, int>> ParsePresetTour(string TourStr)
        {
            List<KeyValuePair<int, int>> parsedTourList = new List<KeyValuePair<int, int>>();

            // Expects pairs already in presetId:dwell form; int.Parse throws on a non-numeric
            // part, and a pair with one value has no val[1]. Example: "3:10;5:20" gives
            // [(3,10),(5,20)] in that order.
            string[] pairs = TourStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in pairs)
            {
                string[] val = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                int presetId = int.Parse(val[0]);
                int dwell = int.Parse(val[1]);
                parsedTourList.Add(new KeyValuePair<int, int>(presetId, dwell));
            }

            return parsedTourList;
        }

        private void UpdateTour(int TourId, List<KeyValuePair<int, int>> Presets)
        {
            // An empty list removes the entry rather than storing it, so GetTour then gives null.
            if (Presets.Count > 0)
            {
                this.m_Tours[TourId] = Presets;
            }
            else
            {
                if (this.m_Tours.ContainsKey(TourId))
                    this.m_Tours.Remove(TourId);
            }
        }

        /// <summary>
        /// Validation comes before any state change and throws InvalidRangeException on failure. On
        /// success m_Tours is updated first, and the unchanged string is returned for the caller to
        /// store in m_base.
        /// </summary>
        private string SetTourValue(int TourId, string value)
        {
            if (!ValidatePresetTour(value))
                throw new InvalidRangeException();
            this.UpdateTour(TourId, ParsePresetTour(value));
            return value;
        }
    }
}
