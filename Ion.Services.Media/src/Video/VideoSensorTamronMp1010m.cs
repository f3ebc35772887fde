using Ion.Services.Core.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.VideoInput;

namespace Ion.Services.Media.Video
{
    /// <summary>
	/// Tamron from LG-Sony (DECEMBER 2012): FCB-MP1010M
    /// Extends generic Sony functionality to provide support for Tamron specific properties
    /// </summary>
    public class VideoSensorTamronMp1010m : VideoSensorCommon
	{
        /// <summary>
        /// Constructor for VideoSensorTamronMp1010m class
        /// </summary>
        /// <param name="videoSensorBase">The base Video Sensor component</param>
        public VideoSensorTamronMp1010m(VideoSensorBase videoSensorBase) : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // Placeholder version that Initialize checks for; while it stays at this value,
            // Initialize asks the device for its ROM version.
            m_base.Version = "0.0.0.0";

            AddPropertyRegInfo("Mirror");
            AddPropertyRegInfo("BootZoomLevel");
            AddPropertyRegInfo("ZoomLevel");
            AddPropertyRegInfo("BootFocusLevel");
            AddPropertyRegInfo("FocusLevel");
            AddPropertyRegInfo("BootIrisLevel");
            AddPropertyRegInfo("IrisLevel");
            AddPropertyRegInfo("ShutterSpeed");
            AddPropertyRegInfo("GainLevel");
            AddPropertyRegInfo("AutoFocus");
            AddPropertyRegInfo("WhiteBalance");
            AddPropertyRegInfo("AutomaticExposure");
            AddPropertyRegInfo("WideDynamicRange");
            AddPropertyRegInfo("UseTransparentSerialPort");
            AddPropertyRegInfo("TransparentSerialPortInstance");
            AddPropertyRegInfo("ColorGain");
            AddPropertyRegInfo("ImageStabilization");
            AddPropertyRegInfo("Defog");
            AddPropertyRegInfo("NoiseReduction");
            AddPropertyRegInfo("GainLimit");
            AddPropertyRegInfo("Temperature");
            AddPropertyRegInfo("BacklightCompensation");
            AddPropertyRegInfo("Version");

            // Created after the property registrations, and it receives this instance.
            m_VideoTemperatureSensor = new VideoTemperatureSensor(this);
        }


        /// <summary>
        /// Get the supported camera features
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            // Feature flags are a fixed bit mask for this module and do not depend on the board or
            // the sensor format.
            get { return (ImagingFeatures)3296016849; }
        }

        /// <summary>
        /// Get the move oprions that the camera supports
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            // Fixed bit mask of move options; it does not change at run time.
            get { return (ImagingMoveOptions)4095; }
        }

        /// <summary>
        /// Get the possible sensor format values that the sensor supports
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                // The board type decides which formats are offered, so the list can differ between
                // boards running the same sensor.
                BoardInfoBoardType currentBoard = BoardInfoWrapper.GetBoardType((BoardInfoBoard)m_base.ReferencedVideoInput().BoardId);

                string possibleValues = String.Format("{0},{1},{2},{3}", "720p", "720p50", "1080p30", "1080p25");

                // Only observation boards add the full-rate 1080p formats. Every other board gets
                // just the four base formats.
                if (currentBoard == BoardInfoBoardType.OBSERVATION)
                {
                    possibleValues += String.Format(",{0},{1}", "1080p", "1080p50");
                }

                return possibleValues;
            }
        }


        #region Base Sensor Properties

        /// <summary>
        /// Property Name: Mirror
        /// Property Attribute: ReadWrite
        /// Property Summary: Mirror the image veritically, horizontally or not at all
        /// Property Values: (none | vertical | horizontal | both)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mirror", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public string Mirror
        {
            get { return m_base.Mirror; }
            set
            {
                // The value is lowercased before it is checked and stored, so "Both" is kept as
                // "both". A null value throws here rather than InvalidRangeException.
                string mirror = value.ToLower();
                if (!AttributeValidation.CheckStringPossibleValue(mirror, MirrorValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.Mirror = mirror;
            }
        }

        /// <summary>
        /// Property Name: MirrorValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (none|vertical|horizontal|both)
        /// Property Accepts Expressions: No
        /// </summary>
        public string MirrorValues
        {
            get { return "none,vertical,horizontal,both"; }
        }

        /// <summary>
        /// Property Name: BootZoomLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: Set a defined level to set the zoom on camera boot
        /// Property Values: (0 - 100)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialzoomlevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int BootZoomLevel
        {
            get { return m_base.BootZoomLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".initialzoomlevel", value);
                m_base.BootZoomLevel = value;
            }
        }

        /// <summary>
        /// Property Name: ZoomLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: get or sets the zoom value when changed via event
        /// Property Values: (0 - 100)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentzoomlevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public override int ZoomLevel
        {
            // Reading a live property refreshes the device values first, so each read may cost a
            // round trip to the camera.
            get { GetSensorValue(); return m_base.ZoomLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".currentzoomlevel", value);
                m_base.ZoomLevel = value;
            }
        }

        /// <summary>
        /// Property Name: BootFocusLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: Set a defined level to set the focus on camera boot
        /// Property Values: (0 - 100)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialfocuslevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int BootFocusLevel
        {
            get { return m_base.BootFocusLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".initialfocuslevel", value);
                m_base.BootFocusLevel = value;
            }
        }

        /// <summary>
        /// Property Name: FocusLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: get or sets the focus value when changed via event
        /// Property Values: (0 - 100)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentfocuslevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int FocusLevel
        {
            get { GetSensorValue(); return m_base.FocusLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".currentfocuslevel", value);
                m_base.FocusLevel = value;
            }
        }

        /// <summary>
        /// Property Name: BootIrisLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: Set a defined level to set the iris on camera boot
        /// Property Values: (0 - 17)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialirislevel", MinValue = 0, MaxValue = 17, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int BootIrisLevel
        {
            get { return m_base.BootIrisLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".initialirislevel", value);
                m_base.BootIrisLevel = value;
            }
        }

        /// <summary>
        /// Property Name: IrisLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: get or sets the iris value when changed via event
        /// Property Values: (4 - 17)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentirislevel", MinValue = 4, MaxValue = 17, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int IrisLevel
        {
            // The live iris range is 4 to 17, while the boot iris level allows 0 to 17.
            get { GetSensorValue(); return m_base.IrisLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".currentirislevel", value);
                m_base.IrisLevel = value;
            }
        }

        /// <summary>
        /// Property Name: ShutterSpeed
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the shutter speed
        /// Property Values: (0 - 21)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.shutterspeed", PossibleValues = "ShutterSpeedPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public override string ShutterSpeed
        {
            get 
            { 
                GetSensorValue();

                // The table depends on the current SensorFormat. After a format change, the same
                // stored order number can map to a different label.
                var lut = GetShutterSpeedDic(SensorFormat);

                var shutterSpeedOrder = m_base.ShutterSpeed;

                string shutterSpeed = string.Empty;

                // Reverse lookup from order number to label. If no entry matches, the getter
                // returns an empty string. Both tables map each number to one label only, so at
                // most one entry can match.
                foreach (var entry in lut.Keys)
                {
                    if (lut[entry] == shutterSpeedOrder)
                    {
                        shutterSpeed = entry;
                    }
                }
                
                return shutterSpeed;

            }
            set 
            {
                var lut = GetShutterSpeedDic(SensorFormat);

                // Only labels from the table for the current format are accepted. For example,
                // "1/50" is accepted only while a 50 Hz table format is active.
                if (!lut.ContainsKey(value))
                {
                    throw new InvalidRangeException();
                }

                // The device is given the order number, not the label. For example, "1/250" is
                // sent as 11.
                m_base.ShutterSpeed = lut[value];
            }
        }

        /// <summary>
        /// Property Name: ShutterSpeedPossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (0 - 21)
        /// Property Accepts Expressions: No
        /// </summary>
        public override string ShutterSpeedPossibleValues
        {
            get
            {
                // Builds the comma-separated label list in dictionary enumeration order.
                StringBuilder sb = new StringBuilder();

                var lut = GetShutterSpeedDic(SensorFormat);

                foreach (var speed in lut.Keys)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(speed);
                }
                
                return sb.ToString();

            }
        }

        /// <summary>
        /// Property Name: GainLevel
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the gain level
        /// Property Values: (0 - 24)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gainlevel", PossibleValues = "GainPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int GainLevel
        {
            get { GetSensorValue(); return m_base.GainLevel; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".gainlevel", value);
                m_base.GainLevel = value;
            }
        }

        /// <summary>
        /// Property Name: GainPossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (0 - 24)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string GainPossibleValues
        {
            // A display string for the range. Actual range checking is done by
            // AttributeValidation, not by parsing this text.
            get { return "0 - 24"; }
        }

        /// <summary>
        /// Property Name: GainLimit
        /// Property Attribute: ReadWrite
        /// Property Summary: Set gain limit
        /// Property Values: (4 - 24)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gainlimit", PossibleValues = "GainLimitPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int GainLimit
        {
            get { GetSensorValue(); return m_base.GainLimit; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".gainlimit", value);
                m_base.GainLimit = value;
            }
        }

        /// <summary>
        /// Property Name: GainLimitPossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (4 - 24)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string GainLimitPossibleValues
        {
            get { return "4 - 24"; }
        }

        /// <summary>
        /// Property Name: AutoFocus
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the auto focus mode
        /// Property Values: (true | false)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autofocus",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual bool AutoFocus
        {
            get { return m_base.AutoFocus; }
            set { m_base.AutoFocus = value; }
        }

        /// <summary>
        /// Property Name: WhiteBalance
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the white balance mode
        /// Property Values: (auto | indoor | outdoor | trigger)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.whitebalance", PossibleValues = "WhiteBalancePossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual string WhiteBalance
        {
            get { return m_base.WhiteBalance; }

            set
            {
                // Checked as given, with no lowercasing, so "Auto" is rejected. WideDynamicRange
                // lowercases before checking.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), WhiteBalancePossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.WhiteBalance = value;
            }
        }

        /// <summary>
        /// Property Name: WhiteBalancePossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (auto | indoor | outdoor | trigger)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string WhiteBalancePossibleValues
        {
            get { return "auto,indoor,outdoor,trigger"; }
        }

        /// <summary>
        /// Property Name: AutomaticExposure
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the automatic exposure
        /// Property Values: (auto | iris | shutter | manual)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.automaticexposure", PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public override ExposureMode AutomaticExposure
        {
            get
            {
                return m_base.AutomaticExposure;
            }
            set
            {
                IonLogger.GetInstance().Log(TraceModule.VIDEO_SENSOR, TraceLevel.Notify,
                    "Change AutomaticExposure: {0}", value);
                m_base.AutomaticExposure = value;
            }
        }

        /// <summary>
        /// Property Name: AutomaticExposurePossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (auto | iris | shutter | manual)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string AutomaticExposurePossibleValues
        {
            get { return String.Format("{0},{1},{2},{3}", ExposureMode.auto, ExposureMode.shutter, ExposureMode.iris, ExposureMode.manual); }
        }

        /// <summary>
        /// Indicates if this Video Sensor can be set to participate in Local PTZ control
        /// </summary>
        public override bool UseForPtz
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Property Name: WideDynamicRange
        /// Property Attribute: ReadWrite
        /// Property Summary: Enable/Disable the Wide Dynamic Range function
        /// Property Values: (on | off)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.widedynamicrange", PossibleValues = "WideDynamicRangePossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual string WideDynamicRange
        {
            get { return m_base.WideDynamicRange; }

            set
            {
                // Only the check uses the lowercased value. The value is stored exactly as passed
                // in.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToLower(), WideDynamicRangePossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.WideDynamicRange = value;
            }
        }

        /// <summary>
        /// Property Name: WideDynamicRangePossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (on | off)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string WideDynamicRangePossibleValues
        {
            get { return "on,off"; }
        }

        /// <summary>
        /// Property Name: UseTransparentSerialPort
        /// Property Attribute: ReadWrite
        /// Property Summary: Enable or disable transparent serial port mode
        /// Property Values: (true | false)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService", ExportOrder=10)]
        public virtual bool UseTransparentSerialPort
        {
            get { return m_base.UseTransparentSerialPort; }
            set { m_base.UseTransparentSerialPort = value; }
        }

        /// <summary>
        /// Property Name: TransparentSerialPortInstance
        /// Property Attribute: Read
        /// Property Summary: get the transparent serial port instance
        /// Property Values: (string)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual string TransparentSerialPortInstance
        {
            get { return m_base.TransparentSerialPortInstance; }
        }

        /// <summary>
        /// Property Name: ColorGain
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the color gain level
        /// Property Values: (0 - 14)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.colorgain", MinValue = 0, MaxValue = 14,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int ColorGain
        {
            get { return m_base.ColorGain; } 
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".colorgain", value);
                m_base.ColorGain = value;
            }
        }

        /// <summary>
        /// Property Name: ImageStabilization
        /// Property Attribute: ReadWrite
        /// Property Summary: Set image stabilization mode
        /// Property Values: (true | false)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.imagestabilization",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual bool ImageStabilization
        {
            get { return m_base.ImageStabilization; }
            set { m_base.ImageStabilization = value; } 
        }

        /// <summary>
        /// Property Name: Defog
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the defog mode
        /// Property Values: (off | on)
        /// Property Accepts Expressions: No
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defog", PossibleValues = "DefogPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual string Defog
        {
            get { return m_base.Defog; }
            set
            {
                // Case-sensitive check against "off,on". The value is stored unchanged.
                if (!AttributeValidation.CheckStringPossibleValue(value, DefogPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                
                m_base.Defog = value; 
            }
        }

        /// <summary>
        /// Property Name: DefogPossibleValues
        /// Property Attribute: Read
        /// Property Summary: The possible values available
        /// Property Values: (off | on)
        /// Property Accepts Expressions: No
        /// </summary>
        public virtual string DefogPossibleValues
        {
            get { return "off,on"; }
        }

        /// <summary>
        /// Property Name: NoiseReduction
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the noise reduction level
        /// Property Values: (0 - 5)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.noisereduction", MinValue = 0, MaxValue = 5,
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual int NoiseReduction
        {
            get { return m_base.NoiseReduction; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".noisereduction", value);
                m_base.NoiseReduction = value;
            }
        }

        /// <summary>
        /// Property Name: BacklightCompensation
        /// Property Attribute: ReadWrite
        /// Property Summary: Set the backlight mode
        /// Property Values: (true | false)
        /// Property Accepts Expressions: Yes
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.backlightcompensation",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName="media", ServiceName = "VideoInputManagerService")]
        public virtual bool BacklightCompensation
        {
            get { return m_base.BacklightCompensation; } 
            set { m_base.BacklightCompensation = value; }
        }
        #endregion

        /// <summary>
        /// Initializes the component and associates with other components
        /// </summary>
        public override void Initialize()
        {
            // The ROM version is asked for only while Version still holds the placeholder set in
            // the constructor. A ROM version of 0 leaves the placeholder in place, so the device
            // is asked again on the next Initialize.
            if (m_base.Version == "0.0.0.0")
            {
                int romVersion;
                VideoSensorBase.DetectType(m_base.ReferencedVideoInput(), MediaProviderRpcSensorAutoDetectProtocol.VISCA, out romVersion);
                if (romVersion != 0)
                {
                    UpdateVersion(romVersion);
                }
            }

            // The base is initialized after the version is resolved.
            m_base.Initialize();
        }

        /// <summary>
        /// Reports the stored AutoFocus setting; the device is not queried.
        /// </summary>
        public override bool CurrentAutoFocus
        {
            get { return AutoFocus; }
        }

        /// <summary>
        /// Auto iris counts as on for every exposure mode except IRIS and MANUAL, because in those
        /// two modes the iris is set by hand.
        /// </summary>
        public override bool CurrentAutoIris
        {
            get
            {
                bool currentAutoIris = false;

                IonLogger.GetInstance().Log(TraceModule.LIBRARY_BASE, TraceLevel.Verbose,
                        "CurrentAutoIris - AutomaticExposure: {0}", AutomaticExposure);

                switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        break;

                    default:
                        currentAutoIris = true;
                        break;
                }

                return currentAutoIris;
            }
        }

        /// <summary>
        /// Requests latest control information from destination device/system
        /// </summary>
        /// <param name="valuesList">Collection of Key/Value pairs that define the control parameters and values</param>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, Object> valuesList)
        {
            try
            {
                // A null list means "read everything". A new list is created and passed back
                // through ref; the caller reads the values from it.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.FOCUS_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.IRIS_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                }

                // The base fills in the values for the keys it is given.
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Send control information to destination device/system
        /// </summary>
        /// <param name="propNameList">The list of named valued to send to control</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A change to exposure or focus mode makes the device move its live values, so they
            // are read back after sending.
            bool updateValues = false; // set to true, if getting sensor values is needed after updates
            // A null list means "send the full configuration". ShutterSpeed, IrisLevel, GainLevel
            // and FocusLevel are left out here and are added below only when the current mode
            // needs them.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("AutoFocus");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("ColorGain");
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("ImageStabilization");
                propNameList.AddPropertyName("Defog");
                propNameList.AddPropertyName("BacklightCompensation");
            }

            // Each exposure mode needs its manual values sent along with it: SHUTTER needs the
            // shutter speed, IRIS needs the iris level, and MANUAL needs all three. AUTO needs
            // none of them.
            if (propNameList["AutomaticExposure"] != null)
            {
                updateValues = true;

                switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                        if (propNameList["ShutterSpeed"] == null)
                        {
                            propNameList.AddPropertyName("ShutterSpeed");
                        }
                        break;

                    case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                        if (propNameList["IrisLevel"] == null)
                        {
                            propNameList.AddPropertyName("IrisLevel");
                        }
                        break;

                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        if (propNameList["ShutterSpeed"] == null)
                        {
                            propNameList.AddPropertyName("ShutterSpeed");
                        }
                        if (propNameList["IrisLevel"] == null)
                        {
                            propNameList.AddPropertyName("IrisLevel");
                        }
                        if (propNameList["GainLevel"] == null)
                        {
                            propNameList.AddPropertyName("GainLevel");
                        }
                        break;
                }
            }

            if (propNameList["AutoFocus"] != null)
            {
                if (!AutoFocus)
                {
                    // Manual focus needs a position, so the stored focus level is sent together
                    // with the mode change.
                    propNameList.AddPropertyName("FocusLevel");
                }
                updateValues = true;
            }

            // Properties are sent after the list has been extended, so the dependent values go in
            // the same call.
            m_base.SetConfigToDestination(propNameList);

            if (updateValues)
            {
                GetSensorValue();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified zoom control
        /// </summary>
        /// <param name="Command">The command for zoom control</param>
        public override void Zoom(PtzZoomCommand Command)
        {
            // The unspeeded form uses fixed values: 0 stops, 1 moves wide, and uint.MaxValue moves
            // tele.
            uint Speed = 0;

            switch (Command)
            {
                case PtzZoomCommand.ZOOM_STOP:
                case PtzZoomCommand.ZOOM_OUT:
                case PtzZoomCommand.ZOOM_IN:
                    Speed = 0;
                    break;

                case PtzZoomCommand.ZOOM_WIDE:
                    Speed = 1;
                    break;

                case PtzZoomCommand.ZOOM_TELE:
                    Speed = uint.MaxValue;
                    break;
            }
            
            m_base.SendCommandsToDestination(new Dictionary<string, object> { { "Zoom", Speed } });

            // Once the move stops, the final position is read back from the device.
            if (Speed == 0)
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified zoom control
        /// </summary>
        /// <param name="Command">The command for zoom control</param>
        /// <param name="Speed">The speed at which to move the zoom</param>
        public override void Zoom(PtzZoomCommand Command, int Speed)
        {
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            // ProcessZoom adds nothing for ZOOM_STOP, so a stop through this overload can send an
            // empty command set.
            ProcessZoom(Command, Speed, ref Cmds);

            m_base.SendCommandsToDestination(Cmds);

            // The values are refreshed whenever this call means "no motion", either because the
            // speed is 0 or because of a stop, in or out command.
            if((Speed == 0) ||
                (Command == PtzZoomCommand.ZOOM_STOP) ||
               (Command == PtzZoomCommand.ZOOM_IN) || 
               (Command == PtzZoomCommand.ZOOM_OUT))
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified focus control
        /// </summary>
        /// <param name="Command">The command for focus control</param>
        public override void Focus(PtzFocusCommand Command)
        {
            uint Speed = 0;
            Dictionary<string, object> Cmds = new Dictionary<string, object>();

            // Any manual focus move first turns auto focus off, both locally and in the same
            // command batch. The change is not persisted here.
            if (AutoFocus)
            {
                AutoFocus = false;
                Cmds.Add("AutoFocus", AutoFocus);
            }

            switch (Command)
            {
                case PtzFocusCommand.FOCUS_STOP:
                case PtzFocusCommand.FOCUS_IN:
                case PtzFocusCommand.FOCUS_OUT:
                    Speed = 0;
                    break;

                case PtzFocusCommand.FOCUS_NEAR:
                    Speed = 1;
                    break;

                case PtzFocusCommand.FOCUS_FAR:
                    Speed = uint.MaxValue;
                    break;
            }

            // Focus is added after AutoFocus, so the mode change comes first in the batch.
            Cmds.Add("Focus", Speed);

            m_base.SendCommandsToDestination(Cmds);

            if (Speed == 0)
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified focus controL
        /// </summary>
        /// <param name="Command">The command for focus control</param>
        /// <param name="Speed">The speed at which to move the focus</param>
        public override void Focus(PtzFocusCommand Command, int Speed)
        {
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            ProcessFocus(Command, Speed, ref Cmds);

            m_base.SendCommandsToDestination(Cmds);

            if ((Speed == 0) || (Command == PtzFocusCommand.FOCUS_STOP) || 
                (Command == PtzFocusCommand.FOCUS_IN) ||
                (Command == PtzFocusCommand.FOCUS_OUT))
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified iris control
        /// </summary>
        /// <param name="Command">The command for iris control</param>
        public override void Iris(PtzIrisCommand Command)
        {
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            ProcessIris(Command, ref Cmds);

            m_base.SendCommandsToDestination(Cmds);

            // Read back only for commands that leave the iris still. IRIS_UP and IRIS_DOWN keep
            // moving, so nothing is read until a stop.
            if ((Command == PtzIrisCommand.IRIS_STOP) || (Command == PtzIrisCommand.IRIS_IN) || (Command == PtzIrisCommand.IRIS_OUT))
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Local Ptz method
        /// If this device is controlled locally, then control the specified zoom, focus, and iris
        /// </summary>
        /// <param name="ZoomCommand">The command for zoom control</param>
        /// <param name="ZoomSpeed">The speed at which to move the zoom</param>
        /// <param name="FocusCommand">The command for focus control</param>
        /// <param name="FocusSpeed">The speed at which to move the focus</param>
        /// <param name="IrisCommand">The command for iris</param>
        public override void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
        {
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            ProcessZoom(ZoomCommand, ZoomSpeed, ref Cmds);
            ProcessFocus(FocusCommand, FocusSpeed, ref Cmds);
            ProcessIris(IrisCommand, ref Cmds);

            m_base.SendCommandsToDestination(Cmds);

            // The values are refreshed when both zoom and focus speeds are 0, or when all three
            // commands are stop, in or out commands.
            if (((ZoomSpeed == 0) && (FocusSpeed == 0)) ||
                (((ZoomCommand == PtzZoomCommand.ZOOM_STOP) || (ZoomCommand == PtzZoomCommand.ZOOM_IN) || 
                  (ZoomCommand == PtzZoomCommand.ZOOM_OUT)) &&
                 ((FocusCommand == PtzFocusCommand.FOCUS_STOP) || 
                  (FocusCommand == PtzFocusCommand.FOCUS_IN) || (FocusCommand == PtzFocusCommand.FOCUS_OUT)) &&
                 ((IrisCommand == PtzIrisCommand.IRIS_STOP) || (IrisCommand == PtzIrisCommand.IRIS_IN) || 
                  (IrisCommand == PtzIrisCommand.IRIS_OUT))))
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Trigger a focus
        /// </summary>
        public override void TriggerFocus()
        {
            m_base.SendCommandsToDestination(new Dictionary<string, object> { { "TriggerFocus", null } });
        }

        /// <summary>
        /// Trigger a white balance if the camera is set to and supports triggered white balance mode
        /// </summary>
        public override void TriggerWhiteBalance()
        {
            // Only sent in "trigger" mode, compared case-sensitively; in any other mode the call
            // does nothing.
            if (string.Compare(WhiteBalance, "trigger") == 0)
            {
                m_base.SendCommandsToDestination(new Dictionary<string, object> { { "TriggerWhiteBalance", 0 } });
            }
        }

        public override void SetAutoFocus(bool On)
        {
            // Does nothing when the mode is already set, which avoids a device write and a
            // persist.
            if (AutoFocus != On)
            {
                AutoFocus = On;
                PropertyNameList p = new PropertyNameList();
                p.AddPropertyName("AutoFocus");
                SetConfigToDestination(p);
                // Persisted only after the device has been updated.
                Persist(new PropertyNameList("AutoFocus"));
            }
        }

        public override void SetAutoIris(bool On)
        {
            IonLogger.GetInstance().Log(TraceModule.LIBRARY_BASE, TraceLevel.Notify,
                    "Try to SetAutoIris: {0}", On);

            PropertyNameList propNameList = new PropertyNameList();

            // Auto iris is switched by moving between exposure modes. Turning it on makes IRIS or
            // MANUAL become AUTO. Turning it off makes AUTO become IRIS and SHUTTER become MANUAL,
            // which keeps the shutter control as it was.
            switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
            {
                case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                    if (On) // need to change to auto
                    {
                        AutomaticExposure = ExposureMode.auto;
                        propNameList.AddPropertyName("AutomaticExposure");
                    }
                    break;

                default:
                    if (!On) // need to change to iris based
                    {
                        switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
                        {
                            case MediaProviderRpcSensorAutomaticExposureMode.AUTO:
                                AutomaticExposure = ExposureMode.iris;
                                break;

                            case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                                AutomaticExposure = ExposureMode.manual;
                                break;
                        }
                        propNameList.AddPropertyName("AutomaticExposure");
                    }
                    break;
            }
            
            if (propNameList.Count > 0)
            {
                IonLogger.GetInstance().Log(TraceModule.LIBRARY_BASE, TraceLevel.Notify,
                    "Send config to destination and AutomaticExposure: {0}", AutomaticExposure);

                // This goes straight to the base, not to this class's SetConfigToDestination, so
                // dependent values are not added and the live values are not read back.
                m_base.SetConfigToDestination(propNameList);
                Persist(new PropertyNameList("AutomaticExposure"));
            }
        }

        public override void Reset()
        {
            PropertyNameList p = new PropertyNameList();
            p.AddPropertyName("Reset");
            // The reset command is sent first, then the full configuration is sent again, because
            // a reset would otherwise leave the device out of step with the stored settings.
            SetConfigToDestination(p);
            SetConfigToDestination(null);

            // The privacy settings of every PTZ privacy entry are sent again after the reset.
            foreach (IVideoPtzPrivacy videoInput in m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
            {
                videoInput.SetConfigToDestination(null);
            }
        }

        /// <summary>
        /// Property Name: AvailableZoomModes
        /// Property Attribute: Read
        /// Property Summary: Returns what zoom modes that the VideoSensor supports
        /// Property Accepts Expressions: No
        /// </summary>
        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get
            {
                return VideoSensorAvailableZoomModes.DIGITAL_ONLY;
            }
        }

        /// <summary>
        /// Property Name: AvailableFocusModes
        /// Property Attribute: Read
        /// Property Summary: Returns what focus modes that the VideoSensor supports
        /// Property Accepts Expressions: No
        /// </summary>
        public override VideoSensorAvailableFocusModes AvailableFocusModes
        {
            get
            {
                return VideoSensorAvailableFocusModes.EITHER;
            }
        }

        /// <summary>
        /// Retrieve the latest firmware version for the output
        /// Some sensors will use the ROM version to finally determine the VISCA Protocol version
        /// Because of this, the ROM will be updated prior to constructing the concrete type
        /// </summary>
        /// <param name="romVersion">The rom version to use to determine VISCA protocol version</param>
        public override void UpdateVersion(int romVersion)
        {
            // A ROM version of 0 is ignored, so the version already held is kept.
            if (romVersion != 0)
            {
                m_base.Version = String.Format("{0}.{1}.{2}.{3}", ((romVersion >> 12) & 0x0F), ((romVersion >> 8) & 0x0F), ((romVersion >> 4) & 0x0F), (romVersion & 0x0F));
            }
        }
        #region Lookup Tables

        private Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            // The 50 Hz table is the default, so any format not listed below uses it, including
            // 720p50, 1080p25, 1080p50 and a null format.
            Dictionary<string, int> shutterSpeedTable = m_ShutterSpeedLut50;

            // The comparison ignores case. These formats use the 60 Hz table.
            if ((string.Compare(Format, "720p", true) == 0) || (string.Compare(Format, "720p30", true) == 0)
                || (string.Compare(Format, "1080p30", true) == 0) || (string.Compare(Format, "1080p", true) == 0))
            {
                shutterSpeedTable = m_ShutterSpeedLut60;
            }

            return shutterSpeedTable;
        }

		/// <summary>
		/// Both tables use the same order numbers, 0 to 21. Only the labels for numbers 2 to 7
		/// differ between them, so the same number reads as "1/60" here and as "1/50" in the 50 Hz
		/// table.
		/// </summary>
		protected readonly Dictionary<string, int> m_ShutterSpeedLut60 = new Dictionary<string, int>
        {
            { "1/10000", 21 },
            { "1/6000", 20 },
            { "1/4000", 19 },
            { "1/3000", 18 },
            { "1/2000", 17 },
            { "1/1500", 16 },
            { "1/1000", 15 },
            { "1/725", 14 },
            { "1/500", 13 },
            { "1/350", 12 },
            { "1/250", 11 },
            { "1/180", 10 },
            { "1/120", 9 },
            { "1/100", 8 },
            { "1/90", 7 },
            { "1/60", 6 },
            { "1/30", 5 },
            { "1/15", 4 },
            { "1/8", 3 },
            { "1/4", 2 },
            { "1/2", 1 },
            { "1/1", 0 },
        };
		protected readonly Dictionary<string, int> m_ShutterSpeedLut50 = new Dictionary<string, int>
        {
            { "1/10000", 21 },
            { "1/6000", 20 },
            { "1/4000", 19 },
            { "1/3000", 18 },
            { "1/2000", 17 },
            { "1/1500", 16 },
            { "1/1000", 15 },
            { "1/725", 14 },
            { "1/500", 13 },
            { "1/350", 12 },
            { "1/250", 11 },
            { "1/180", 10 },
            { "1/120", 9 },
            { "1/100", 8 },
            { "1/75", 7 },
            { "1/50", 6 },
            { "1/25", 5 },
            { "1/12", 4 },
            { "1/6", 3 },
            { "1/3", 2 },
            { "1/2", 1 },
            { "1/1", 0 },
        };
        #endregion

        #region Helper Methods
        /// <summary>
        /// Update the sensor values when on VISCA protocol
        /// </summary>
        protected override void UpdateSensorValues()
        {
            // A null list makes GetConfigFromDestination build the full key set and query the
            // device live.
            Dictionary<MediaProviderRpcSensorConfig, Object> statusList = null; // Let's make live call to device
            // The query and the timestamp are set together under one lock, so the timestamp always
            // matches a completed read.
            lock (this)
            {
                GetConfigFromDestination(ref statusList);
                m_VolatileValueTs = DateTime.Now;
            }

            // The values are copied outside the lock. A null value for any key converts to 0.
            m_base.ZoomLevel = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
            m_base.DigitalZoomLevel = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL]);
            m_base.FocusLevel = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.FOCUS_LEVEL]);
            m_base.IrisLevel = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.IRIS_LEVEL]);
            m_base.ShutterSpeed = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);
            m_base.GainLevel = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
            // The device reports temperature in hundredths of a degree. For example, 4250 becomes
            // 42.5.
            m_base.Temperature = Convert.ToInt32(statusList[MediaProviderRpcSensorConfig.TEMPERATURE]) / 100.0;
        }

        /// <summary>
        /// Process the ptz Zoom commands to properly update the ZoomSpeed variable based on the command and speed.
        /// </summary>
        /// <param name="Command">The command for zoom control</param>
        /// <param name="Speed">The speed at which to move the zoom</param>
        /// <param name="Cmds">The dictionary of Cmds to append.</param>
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            uint ZoomSpeed = 0;
            // A stop adds no entry at all. Every other command adds Zoom_W_Speed, 0 included.
            if (Command == PtzZoomCommand.ZOOM_STOP)
            {
                ZoomSpeed = 0;
            }
            else
            {
                if (Speed == 0)
                {
                    ZoomSpeed = 0;
                }
                else if (Command == PtzZoomCommand.ZOOM_STOP || Command == PtzZoomCommand.ZOOM_IN || Command == PtzZoomCommand.ZOOM_OUT)
                {
                    ZoomSpeed = 0;
                }
                else if (Command == PtzZoomCommand.ZOOM_WIDE)
                {
                    // Maps a speed to a device step: (|Speed|*8+92)/100 in integer division. Speed
                    // 1 gives 1, 50 gives 4 and 100 gives 8. The sign of Speed is ignored.
                    ZoomSpeed = (uint)((((Math.Abs(Speed) * 8 ) + 92) / 100));
                }
                else if (Command == PtzZoomCommand.ZOOM_TELE)
                {
                    // Tele uses the same magnitude, negated and cast to uint, so it wraps. For
                    // example, 8 becomes 4294967288. The sign carries the direction.
                    ZoomSpeed = (uint)(0 - (((Math.Abs(Speed) * 8 ) + 92) / 100));
                }
				Cmds.Add("Zoom_W_Speed", ZoomSpeed);
            }
        }

        /// <summary>
        /// Process the ptz Focus commands to properly update the FocusSpeed variable based on the command and speed.
        /// </summary>
        /// <param name="Command">The command for focus control</param>
        /// <param name="Speed">The speed at which to move the focus</param>
        /// <param name="Cmds">The dictionary of Cmds to append.</param>
        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            uint FocusSpeed = 0;
            if (Command == PtzFocusCommand.FOCUS_STOP)
            {
                FocusSpeed = 0;
            }
            else
            {
                if (Speed == 0)
                {
                    FocusSpeed = 0;
                }
                else
                {
                    // Auto focus is turned off only for a nonzero speed; a speed of 0 leaves the
                    // mode as it is.
                    if (AutoFocus)
                    {
                        AutoFocus = false;
                        Cmds.Add("AutoFocus", AutoFocus);
                    }

                    if (Command == PtzFocusCommand.FOCUS_STOP || Command == PtzFocusCommand.FOCUS_IN || Command == PtzFocusCommand.FOCUS_OUT)
                    {
                        FocusSpeed = 0;
                    }
                    else if (Command == PtzFocusCommand.FOCUS_NEAR)
                    {
                        // Same mapping as zoom: speed 100 gives 8. FOCUS_FAR sends the wrapped
                        // negative value.
                        FocusSpeed = (uint)((((Math.Abs(Speed) * 8) + 92) / 100));
                    }
                    else if (Command == PtzFocusCommand.FOCUS_FAR)
                    {
                        FocusSpeed = (uint)(0 - (((Math.Abs(Speed) * 8 ) + 92) / 100));
                    }
                }
				Cmds.Add("Focus_W_Speed", FocusSpeed);
            }
        }

        /// <summary>
        /// Process the ptz Iris command.
        /// </summary>
        /// <param name="Command">The command for iris control</param>
        /// <param name="Cmds">The dictionary of Cmds to append.</param>
        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> Cmds)
        {
            uint IrisSpeed = 0;
            // A stop adds nothing to the batch, not even an Iris entry.
            if (Command != PtzIrisCommand.IRIS_STOP)
            {
                // Moving the iris needs manual iris control. AUTO becomes IRIS and SHUTTER becomes
                // MANUAL; this changes the local value and adds the new mode to the batch, but it
                // is not persisted.
                switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        break;

                    default:
                        switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure)
                        {
                            case MediaProviderRpcSensorAutomaticExposureMode.AUTO:
                                AutomaticExposure = ExposureMode.iris;
                                break;

                            case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                                AutomaticExposure = ExposureMode.manual;
                                break;
                        }
                        Cmds.Add("AutomaticExposure", AutomaticExposure);
                        break;
                }

                switch (Command)
                {
                    case PtzIrisCommand.IRIS_IN:
                    case PtzIrisCommand.IRIS_OUT:
                    case PtzIrisCommand.IRIS_STOP:
                        IrisSpeed = 0;
                        break;

                    case PtzIrisCommand.IRIS_UP:
                        IrisSpeed = 1;
                        break;

                    case PtzIrisCommand.IRIS_DOWN:
                        IrisSpeed = uint.MaxValue;
                        break;
                }

                // 1 opens and uint.MaxValue closes; in and out commands send 0.
                Cmds.Add("Iris", IrisSpeed);
            }
        }
        #endregion

        /// <summary>
        /// Holds the supported movement commands for the camera (to use VISCA Protocol)
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>
        {
            PtzCommandType.ZOOM_TELE,
            PtzCommandType.ZOOM_WIDE,
            PtzCommandType.FOCUS_NEAR,
            PtzCommandType.FOCUS_FAR,
            PtzCommandType.IRIS_DOWN,
            PtzCommandType.IRIS_UP,
            PtzCommandType.ZOOM_IN,
            PtzCommandType.ZOOM_OUT,
        };
    }
}
