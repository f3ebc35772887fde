/*
 * Exposes a video sensor as a registered data object whose properties mostly read from and write
 * to a VideoSensorBase instance held in m_base. VideoSensorCommon does the shared work: it
 * registers properties and relays the base object's ConfigurationUpdated callback as a
 * ConfigurationChanged event. It also rate-limits reads of volatile values to one refresh per
 * three seconds and supplies do-nothing defaults for PTZ, exposure and imaging calls.
 * VideoSensorCustom, VideoSensorDrsTenum640 and VideoSensorDrsTenum1280 override those defaults;
 * each SetConfigToDestination override substitutes its own default property list when given null.
 * The two DRS classes poll zoom, version and temperature through GetConfigFromDestination.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Services.Media.VideoInput;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Abstract root of the sensor classes; a subclass must supply GetConfigFromDestination,
    /// SetConfigToDestination, SensorFormatPossibleValues and Reset, and may override any of the
    /// virtual defaults below, most of which return fixed values or do nothing.
    /// </summary>
    public abstract class VideoSensorCommon : DataObject, IVideoSensor
    {
        /// <summary>
        /// Names of the sensor properties, as registered and as pushed to the destination.
        /// </summary>
        protected const string COMPPRESUFFIX = "#";
        protected const string HTTPPRESUFFIX = "media";
        protected const string PROP_SENSORFORMAT = "SensorFormat";
        protected const string PROP_MIRROR = "Mirror";
        protected const string PROP_AUTOICR = "AutoICR";
        protected const string PROP_ICR = "ICR";
        protected const string PROP_AUTOICRTHRLEVEL = "AutoICRThresholdLevel";
        protected const string PROP_AUTOFOCUS = "AutoFocus";
        protected const string PROP_WHITEBALANCE = "WhiteBalance";
        protected const string PROP_AUTOMATICEXPOSURE = "AutomaticExposure";
        protected const string PROP_WIDEDYNAMICRANGE = "WideDynamicRange";
        protected const string PROP_USETRANSPARENTSERIALPORT = "UseTransparentSerialPort";
        protected const string PROP_DIGITAL_ZOOM_ENABLE = "DigitalZoomEnable";
        protected const string PROP_ZOOM_LEVEL = "ZoomLevel";
        protected const string PROP_DIGITAL_ZOOM_LEVEL = "DigitalZoomLevel";
        protected const string PROP_SHARPNESS = "Sharpness";
        protected const string PROP_GAINLEVEL = "GainLevel";
        protected const string PROP_MANAGEDCAPRATE = "ManagedCaptureRate";
        protected const string PROP_EXPOSURETIME = "ExposureTime";
        protected const string PROP_BOOSTGAINLEVEL = "BoostGainLevel";
        protected const string PROP_NOISEREDUCTIONMODE = "NoiseReductionMode";
        protected const string PROP_ANTIBANDINGMODE = "AntiBandingMode";
        protected const string PROP_AEEXPOSURECOMPENSATION = "AEExposureCompensation";
        protected const string PROP_TONEMAPMODE = "TonemapMode";
        protected const string PROP_TONEMAPCURVE = "TonemapCurve";
        protected const string PROP_TEMPERATURE = "Temperature";
        protected const string PROP_TEMPERATURE2 = "Temperature2";
        protected const string PROP_SENSOR_MASTER = "SensorMaster";

        /// <summary>
        /// Temperature reported when a sensor has no reading.
        /// </summary>
        protected const double VIDEO_TEMPERATURE_INVALID = -273;

        /// <summary>
        /// Holds the stored state behind nearly every property here; getters and setters pass
        /// through to it, so this class keeps little state of its own.
        /// </summary>
        protected VideoSensorBase m_base;

        /// <summary>
        /// Never null after construction: a null argument is replaced by an empty read-only list,
        /// so SupportPtzCommand can call Contains without a null check.
        /// </summary>
        private IList<PtzCommandType> m_SupportedPtzCommandsInternal;
        protected CameraImageType m_CameraImageType;
        protected VideoTemperatureSensor m_VideoTemperatureSensor;

        /// <summary>
        /// Starts at DateTime.MinValue so the first GetSensorValue call is always older than the
        /// TTL and triggers a refresh.
        /// </summary>
        protected DateTime m_VolatileValueTs = DateTime.MinValue;
        /// <summary>
        /// Three seconds; reads of volatile values within this window after the last refresh reuse
        /// what is already stored in m_base.
        /// </summary>
        protected readonly TimeSpan VOLATILE_DATE_TTL = new TimeSpan(0, 0, 3);
        public abstract void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList);
        public abstract void SetConfigToDestination(PropertyNameList propNameList);
        public abstract string SensorFormatPossibleValues { get; }
        public abstract void Reset();
        /// <summary>
        /// The component name is the referenced video input's text plus ".sensor", and ToString
        /// returns that name, so every attribute key built from ToString below starts with it.
        /// </summary>
        public VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands) : 
            base(string.Format("{0}.sensor", videoSensorBase.ReferencedVideoInput().ToString()), videoSensorBase.ReferencedVideoInput().BoardId, videoSensorBase.DataConfiguration, false) 
        {
            m_base = videoSensorBase;

			// Falls back to an empty read-only list so a sensor built without PTZ commands reports
			// none as supported.
			if (supportedPtzCommands != null)
			{
                m_SupportedPtzCommandsInternal = supportedPtzCommands;
			}
			else
			{
                m_SupportedPtzCommandsInternal = new List<PtzCommandType>().AsReadOnly();
			}

            // Subscribing here ties this object to m_base; OnConfigurationUpdated then turns each
            // batch of changed property names into one event.
            m_base.ConfigurationUpdated += OnConfigurationUpdated;

            // SupportedImagingFeatures is virtual, so this call reaches the most derived override
            // before the derived constructor body runs; overrides must therefore not rely on
            // fields set in a derived constructor, which the ones in this file do not.
            m_base.SupportedImagingFeatures = this.SupportedImagingFeatures;

            AddPropertyRegInfo("SensorType");
            AddPropertyRegInfo("SensorDetected");

            // IsAlive and SensorFormat are registered only when sensor control is on; SensorType
            // and SensorDetected are registered either way.
            if (!m_base.NoSensorControl)
            {
                AddPropertyRegInfo("IsAlive");
                AddPropertyRegInfo("SensorFormat");

                // The internal format is registered only when the board of the referenced input is
                // of the Modular type.
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)videoSensorBase.ReferencedVideoInput().BoardId) == BoardInfoBoardType.Modular)
                {
                    AddPropertyRegInfo("SensorFormatInternal");
                }
            }
        }

        /// <summary>
        /// Builds one ConfigurationChangedInfo per changed name, using reflection to find the
        /// matching public property on the runtime type; a name with no such property yields a null
        /// PropInfo entry rather than an error.
        /// </summary>
        private void OnConfigurationUpdated(List<string> updateProperties, bool force)
        {
            List<ConfigurationChangedInfo> changedList = new List<ConfigurationChangedInfo>();
            Type type = GetType();
            for (int i = 0; i < updateProperties.Count; i++)
            {
                // The attribute name lowercases the property name after ".current"; for example
                // "ZoomLevel" becomes the component name followed by ".currentzoomlevel".
                changedList.Add(new ConfigurationChangedInfo()
                {
                    Instance = this,
                    PropInfo = type.GetProperty(updateProperties[i]),
                    AttributeName = ComponentName + ".current"+updateProperties[i].ToLower(),
                    PropertyName = updateProperties[i]
                 });

            }

            // An empty update list fires no event; force is passed along as ForceEvent so
            // listeners can decide whether to act on unchanged values.
            if (changedList.Count > 0)
            {
                EventManagerArgs eventSet = new EventManagerArgs(ToString());
                eventSet["ChangedList"] = changedList;
                eventSet["ForceEvent"] = force;
                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventSet);
            }
        }

        public override string ToString()
        {
            return ComponentName;
        }

        protected IList<PtzCommandType> SupportedPtzCommands
        {
            get
            {
                return m_SupportedPtzCommandsInternal;
            }
        }


        public virtual void RegisterProperties()
        {
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public virtual void Initialize()
        {
            m_base.Initialize();
        }

        [Property(ReadAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.fov", ReadOnly = true)]
        public virtual double Fov { get { return 0; } }

        /// <summary>
        /// Default refresh just stores -273, the same value as VIDEO_TEMPERATURE_INVALID, and
        /// leaves m_VolatileValueTs alone, so in a subclass that does not override it, every
        /// Temperature read takes this path again.
        /// </summary>
        protected virtual void UpdateSensorValues()
        {
            m_base.Temperature = -273;
        }

        /// <summary>
        /// Runs the refresh under a lock on this object only when the last refresh is older than
        /// VOLATILE_DATE_TTL; for example, reads at 0 s and 2.5 s after a refresh reuse cached
        /// values, while a read at 3.1 s refreshes again.
        /// </summary>
        protected void GetSensorValue()
        {
            lock (this)
            {
                if (DateTime.Now - m_VolatileValueTs > VOLATILE_DATE_TTL)
                {
                    UpdateSensorValues();
                }
            }
        }

        /// <summary>
        /// Derives the frame rate from the current sensor format through VideoHelper; the custom
        /// and DRS subclasses replace this with fixed values.
        /// </summary>
        public virtual double SourceFrameRate { get { return VideoHelper.GetHDSourceFrameRate(SensorFormat); } }
        public IVideoSensorBase Base { get { return m_base; } }
        public CameraImageType CameraImageType { get { return m_CameraImageType; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.sensortype")]
        public virtual Common.VideoSensorType SensorType { get { return m_base.SensorType; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.sensordetected")]
        public virtual bool SensorDetected { get { return m_base.SensorDetected; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.isalive", IsPublic=false)]
        public virtual bool IsAlive { get { return m_base.IsAlive; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.version", ReadOnly = true)]
        public virtual string Version { get { return m_base.Version; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.sensorformat", PossibleValues = "SensorFormatPossibleValues", IsPossibleValuesDynamic = true)]
        public virtual string SensorFormat 
        { 
            get{ return m_base.SensorFormat; } 
            set 
            {
                // Rejects any value not in SensorFormatPossibleValues with InvalidRangeException
                // before it reaches m_base, so the stored format stays within the list the
                // subclass reports.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), SensorFormatPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.SensorFormat = value; 
            } 
        }

        [Property(ReadAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.managedsensorformat", ReadOnly = true)]
        public virtual string SensorFormatInternal
        {
            get { return m_base.SensorFormatInternal; }
            set { m_base.SensorFormatInternal = value; }
        }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.temperature", MeasuringUnit = "°C", ReadOnly = true)]
        public virtual double Temperature
        {
            get
            {
                // Refreshes volatile values first when the cache has expired, so the value
                // returned can be up to three seconds old.
                GetSensorValue();
                return m_base.Temperature;
            }
        }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.nosensorcontrol", IsPublic=true, IsRebootRequired = true)]
        public virtual bool NoSensorControl 
        {
            get { return m_base.NoSensorControl; }
            set { m_base.NoSensorControl = value; }
        }

        public virtual bool Force25Fps 
        {
            get { return m_base.Force25Fps; }
            set { m_base.Force25Fps = value; }
        }
        
        public virtual int VideoInputUniqueId
        {
            get { return m_base.VideoInputUniqueId; }
        }

		/// <summary>
		/// True only when the command is in the list given to the constructor; with the empty
		/// fallback list every command is unsupported.
		/// </summary>
		public bool SupportPtzCommand(PtzCommandType Command)
		{
			bool retval = false;
			
			if (SupportedPtzCommands.Contains(Command))
			{
				retval = true;
			}
			
			return retval;
		}

		/// <summary>
		/// By default validity equals support; overrides can add further conditions on top.
		/// </summary>
		public virtual bool PtzCommandValid(PtzCommandType Command)
		{
            bool retval = false;

            if (SupportPtzCommand(Command)) 
			{
				retval = true;
            }

            return retval; 
		}

        public virtual bool UseForPtz
        {
            get { return false; }
        }

		/// <summary>
		/// Reads come from m_base, but writes go through GotoPosition as an absolute ZOOM move;
		/// with the base GotoPosition being empty, a write has no effect unless a subclass
		/// overrides it.
		/// </summary>
		public virtual int PreciseZoom
		{
            get { return m_base.PreciseZoom; }

			set
			{
                GotoPosition(false, new Dictionary<VideoSensorCommand, int>() { { VideoSensorCommand.ZOOM, value } });
			}
		}

        public virtual int PreciseFocus
		{
			get
			{
                return m_base.PreciseFocus;
			}
		}

		public virtual int PreciseIris
		{
			get
			{
                return m_base.PreciseIris;
			}

			set
			{
				// Sent as an absolute IRIS move; the DRS GotoPosition override forwards only ZOOM,
				// so on those sensors this write is dropped.
				GotoPosition(false, new Dictionary<VideoSensorCommand, int>() { {VideoSensorCommand.IRIS, value} });
			}
		}

		public virtual bool CurrentAutoFocus
		{
			get
			{
                return false;
			}
		}

		public virtual bool CurrentAutoIris
		{
			get
			{
                return false;                
			}
		}

        /* Exposure control **/
        public virtual ExposureMode AutomaticExposure
        {
            get
            {
                return ExposureMode.manual;
            }
            set { }
        }

        public virtual string ShutterSpeed
        {
            get  
            {
                return "1/1";
            }
            set { }
        }
        public virtual string ShutterSpeedPossibleValues
        {
            get
            {
                return "1/1";
            }
        }

        public virtual void Zoom(PtzZoomCommand Command)
		{ }

		public virtual void Zoom(PtzZoomCommand Command, int Speed)
		{ }

        public virtual void Focus(PtzFocusCommand Command)
		{ }

        public virtual void Focus(PtzFocusCommand Command, int Speed)
		{
		}

		public virtual void Iris(PtzIrisCommand Command)
		{
		}

		public virtual void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
		{
		}

        public virtual void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        { 
        }

        public virtual void TriggerFocus()
		{
		}

        public virtual void TriggerWhiteBalance()
		{
		}

        public virtual void TriggerImageCalibration(uint keepShutterOpen)
        {
        }

        public virtual void SetAutoFocus(bool On)
		{
		}

		public virtual void SetAutoIris(bool On)
		{
		}

		public virtual void GotoPreset(int Preset)
		{
		}

		public virtual void SetPreset(int Preset)
		{
		}

		public virtual void ClearPreset(int Preset)
		{
		}

		public virtual void GotoHome()
		{
		}

		public virtual void SetHome()
		{
		}

		public virtual void ClearHome()
		{
		}

		public virtual bool SupportPtzPrivacy()
		{
			return false;
		}

		public virtual void SetPrivacyZone(int Zone, Dictionary<string, object> Commands)
		{
		}

		public virtual int PrivacyZoneCount()
		{
			return 0;
		}

		public virtual void SetPanTilt(int Pan, int Tilt)
		{
			/* Not implemented for every sensor */
		}

		public virtual bool SupportText()
		{
			return false;
		}

		public virtual int TextLineCount()
		{
			return 0;
		}

		public virtual void SetSensorText(int Line, Dictionary<string, object> Commands)
		{
		}

        public virtual bool ICR
        {
            get { return false; }
            set { }
        }

        public virtual bool AutoICR
        {
            get { return false; }
            set { }
        }

        public virtual int AutoICRThresholdLevel
        {
            get { return 0; }
            set { }
        }

        public virtual VideoSensorAvailableZoomModes AvailableZoomModes { get { return VideoSensorAvailableZoomModes.NoAvailableZoomModes; } }

        public virtual VideoSensorAvailableFocusModes AvailableFocusModes { get { return VideoSensorAvailableFocusModes.NoAvailableFocusModes; } }

        public virtual bool DigitalZoomEnable
        {
            get { return false; }
            set { }
        }

        public virtual int ZoomLevel
        {
            get { return 0; }
            set { }
        }

        public virtual bool BootLastZoomLevel
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// A zero ROM version leaves the stored Version unchanged; otherwise it is written as eight
        /// uppercase hex digits, so 0x1234 becomes "00001234".
        /// </summary>
        public virtual void UpdateVersion(int romVersion)
        {
            if (romVersion != 0)
                m_base.Version = string.Format("{0:X8}", romVersion);
        }

        public virtual void SetLastZoomPosition()
        {
        }

        public virtual void SlowCapture(bool enable)
        {
        }

        /// <summary>
        /// Base sensors report no imaging features; this value is copied into m_base by the
        /// constructor, so overrides shape what m_base advertises.
        /// </summary>
        public virtual ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.None;
            }
        }

        public virtual ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return ImagingMoveOptions.None;
            }
        }
    }

    /// <summary>
    /// Sensor with no format list, no PTZ commands and a fixed frame rate of zero; its only pushed
    /// setting by default is UseTransparentSerialPort.
    /// </summary>
    public class VideoSensorCustom : VideoSensorCommon
    {
		/// <summary>
		/// Static and empty, so every custom instance shares the same list and supports no PTZ
		/// command.
		/// </summary>
		protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>();

        public VideoSensorCustom(VideoSensorBase videoSensorBase) : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            AddPropertyRegInfo("UseTransparentSerialPort");
            AddPropertyRegInfo("TransparentSerialPortInstance");
            // Undoes the IsAlive registration the base constructor makes when sensor control is
            // on; IsAlive here is redeclared below with its own attribute.
            RemovePropertyRegInfo("IsAlive");
        }

        public override double SourceFrameRate { get { return 0; } }
        public override string SensorFormatPossibleValues { get { return string.Empty; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.usetransparentserialport", ExportOrder=10)]
        public virtual bool UseTransparentSerialPort 
        {
            get { return m_base.UseTransparentSerialPort; }
            set { m_base.UseTransparentSerialPort = value; }
        }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.transparentserialportinstance")]
        public virtual string TransparentSerialPortInstance
        {
            get { return m_base.TransparentSerialPortInstance; }
        }

        /// <summary>
        /// Always reports alive; its attribute names NotAvailable as the property that governs
        /// whether the attribute is active, and that property always returns false.
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.isalive", IsAttributeActiveProperty="NotAvailable")]
        public override bool IsAlive { get { return true; } }

        public bool NotAvailable { get { return false; } }

        /// <summary>
        /// Writes straight through to m_base without the possible-values check the base setter
        /// performs.
        /// </summary>
        public override string SensorFormat
        {
            get { return m_base.SensorFormat; }
            set { m_base.SensorFormat = value; }
        }

        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }

        /// <summary>
        /// Override SetConfigToDestination
        /// </summary>
        /// <param name="propNameList">Names of the properties to send, or null for the default set</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
		{
			// A null list means the default set, which for this sensor is only
			// UseTransparentSerialPort.
			if (propNameList == null)
			{
				propNameList = new PropertyNameList();
				propNameList.AddPropertyName("UseTransparentSerialPort");
			}
			m_base.SetConfigToDestination(propNameList);
		}

        public override void Reset()
        {
            // Sends a "Reset" entry first and then the default set, so the serial-port setting is
            // pushed again after the reset; swapping the calls would send the setting before the
            // reset.
            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Reset");
            SetConfigToDestination(propNameList);
            SetConfigToDestination(null);
        }  
    }

    /// <summary>
    /// Thermal sensor with a single 60 fps format, digital zoom as its only PTZ command, and polled
    /// zoom, version and temperature values.
    /// </summary>
    public class VideoSensorDrsTenum640: VideoSensorCommon
	{
		/// <summary>
		/// Shared by all instances of this class; VideoSensorDrsTenum1280 reaches the same list
		/// through its base constructor.
		/// </summary>
		protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>()
		{
			PtzCommandType.SET_DIGITAL_ZOOM,
		};

        public VideoSensorDrsTenum640(VideoSensorBase videoSensorBase) : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // Set after the base constructor has run, so the base constructor sees the default
            // image type, not Thermal.
            m_CameraImageType = CameraImageType.Thermal;
            AddPropertyRegInfo("BootZoomLevel");
            AddPropertyRegInfo("ZoomLevel");
            AddPropertyRegInfo("ColorLut");
            AddPropertyRegInfo("Mirror");
            AddPropertyRegInfo("Version");
            AddPropertyRegInfo("Temperature");
        }

        /// <summary>
        /// Copied into m_base by the base constructor through the virtual call there, since this
        /// override returns constants only.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.DigitalZoom | ImagingFeatures.ColorLut | ImagingFeatures.ImageFlip | ImagingFeatures.TemperatureComp;
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return ImagingMoveOptions.DigitalZoom | ImagingMoveOptions.Stop;
            }
        }

        /// <summary>
        /// Same getter as the base, redeclared to change the attribute's measuring unit from
        /// degrees Celsius to " TCOMP".
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.temperature", MeasuringUnit = " TCOMP", ReadOnly=true)]
        public override double Temperature 
        { 
            get
            {
                GetSensorValue();
                return m_base.Temperature;
            }
        }
        
        public override double SourceFrameRate { get { return 60.0; } }

        public override string SensorFormatPossibleValues { get { return "640x512p60"; } }

        /// <summary>
        /// The range 0 to 100 declared in the attribute is checked by AttributeValidation under the
        /// key ToString() + ".initialzoomlevel" before the value is stored.
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.initialzoomlevel", MinValue=0, MaxValue=100)]
        public virtual int BootZoomLevel
        {
            get { return m_base.BootZoomLevel; }
            set 
            {
                AttributeValidation.Validate(this, ToString() + ".initialzoomlevel", value);
                m_base.BootZoomLevel = value;
            }
        }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.currentzoomlevel", MinValue = 0, MaxValue = 100)]
        public override int ZoomLevel
        { 
            get 
            {
                // Any failure while refreshing is swallowed, so a zoom read still returns the last
                // stored level when the destination cannot be queried.
                try
                {
                    GetSensorValue();
                }
                catch
                { }
                return m_base.ZoomLevel; 
            } 
            set 
            {
                // Validated against the same 0 to 100 range, then stored in m_base; this setter
                // does not itself send the level to the sensor.
                AttributeValidation.Validate(this, ToString() + ".currentzoomlevel", value);
                m_base.ZoomLevel = value;
            }
        }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.colorlut", PossibleValues = "ColorLutPossibleValues", IsPossibleValuesDynamic = true)]
        public string ColorLut 
        {
            get { return m_base.ColorLut; }
            set 
            {
                // Checked against ColorLutPossibleValues, which is dynamic, so a subclass override
                // such as the 1280 version-dependent list changes what is accepted.
                AttributeValidation.Validate(this, ToString() + ".colorlut", value);
                m_base.ColorLut = value;
            }
        }
        public virtual string ColorLutPossibleValues { get { return "whitehot,blackhot,inferno,softlight,arcus,fullspectrum,memoriam,ocean"; } }

        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.mirror", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true)]
        public string Mirror 
        {
            get { return m_base.Mirror; }
            set 
            {
                // Lowercased before validation and storage, so "Vertical" is accepted and stored
                // as "vertical".
                string normValue = value.ToLower();
                AttributeValidation.Validate(this, ToString() + ".mirror", normValue); 
                m_base.Mirror = normValue;
            }
        }
        public string MirrorValues { 
            get { return "none,vertical,horizontal,both"; } 
        }

        public override bool UseForPtz
        {
            get { return true; }
        }

        public override void UpdateVersion(int romVersion)
        {
            // Packs the version into three fields: bits 12 to 15, bits 8 to 11 and the low byte;
            // for example 0x1234 gives "1.2.52". Bits above 15 are ignored, and unlike the base
            // version a zero input is stored as "0.0.0".
            m_base.Version = string.Format("{0}.{1}.{2}", ((romVersion >> 12) & 0xF), ((romVersion >> 8) & 0xF), (romVersion & 0xFF));
        }

        /// <summary>
        /// Update default configuration values specific to the sensor
        /// </summary>
        /// <param name="vsConfiguration">Configuration to change</param>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // Default format matches SensorFormatPossibleValues so the base setter's check accepts
            // it.
            vsConfiguration["SensorFormat"] = "640x512p60";
            vsConfiguration["ColorLut"] = "whitehot";
            vsConfiguration["ZoomLevel"] = 0;
        }

        /// <summary>
        /// Get configuration specific to this sensor
        /// </summary>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // A null dictionary means the default poll: zoom level, temperature, and the
                // detection entry only while Version is empty or "0", so the version is requested
                // until it has been filled in.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();

                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
                    if (string.IsNullOrEmpty(m_base.Version) || m_base.Version == "0")
                    {
                        // The value 4 is passed as given to the destination with this request key.
                        valuesList.Add(MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE, 4);
                    }
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                }

                // The null-valued entries are filled by m_base.GetStatusFromDestination;
                // UpdateSensorValues reads them back afterwards. Any exception is rethrown
                // unchanged to the caller.
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
		}

		/// <summary>
		/// Override SetConfigToDestination
		/// </summary>
		/// <param name="propNameList">Names of the properties to send, or null for the default set</param>
		public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Default push set for a null list: ColorLut, ZoomLevel and Mirror.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("ColorLut");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("Mirror");
            }
            m_base.SetConfigToDestination(propNameList);
        }

        public override void Reset()
		{ }

        /// <summary>
        /// Copies only the ZOOM entry into a new dictionary and forwards it; if ZOOM is absent,
        /// nothing is sent, and other axes such as IRIS are always dropped.
        /// </summary>
        public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            Dictionary<VideoSensorCommand, int> newCommand = new Dictionary<VideoSensorCommand, int>();
            int value = 0;
            if (Values.TryGetValue(VideoSensorCommand.ZOOM, out value))
            {
                newCommand.Add(VideoSensorCommand.ZOOM, value);
                m_base.GotoPosition(relative, newCommand);
            }
        }

        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get { return VideoSensorAvailableZoomModes.DigitalZoom; }
        }

        /// <summary>
        /// Polls with a null dictionary so GetConfigFromDestination builds the default request,
        /// then copies the results into m_base.
        /// </summary>
        protected override void UpdateSensorValues()
        {
            Dictionary<MediaProviderRpcSensorConfig, object> valuesList = null;

            // The fetch and the timestamp update run under the same lock as GetSensorValue, which
            // is re-entrant, so the cache time is set only after a successful fetch; if the fetch
            // throws, the next read retries.
            lock (this)
            {
                GetConfigFromDestination(ref valuesList);
                m_VolatileValueTs = DateTime.Now;
            }
            // Convert.ToInt32 turns a null entry into 0, so an unanswered zoom request stores
            // level 0.
            m_base.ZoomLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
            if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE))
            {
                // The detection value is reduced to its low 16 bits before UpdateVersion splits it
                // into the dotted version.
                UpdateVersion(((int)Convert.ToUInt32(valuesList[MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE]) & 0xFFFF)); 
            }
            if(valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
			{
                // The temperature is truncated to an integer before being stored, even though the
                // property type is double.
                m_base.Temperature = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.TEMPERATURE]);
			}
        }

    }
	/// <summary>
	/// 1280x1024 variant at 30 fps that adds contrast enhancement, auto-calibration and shutter
	/// control; it inherits the PTZ list, zoom, mirror and polling logic of VideoSensorDrsTenum640.
	/// </summary>
	public class VideoSensorDrsTenum1280 : VideoSensorDrsTenum640
	{
		/// <summary>
		/// Runs the 640 constructor first, so this sensor registers all of its properties plus the
		/// four added here.
		/// </summary>
		public VideoSensorDrsTenum1280(VideoSensorBase videoSensorBase) :
            base(videoSensorBase)
		{
            AddPropertyRegInfo("IceEnable");
            AddPropertyRegInfo("IceStrength");
            AddPropertyRegInfo("AutoCalibrationEnable");
            AddPropertyRegInfo("ShutterState");
		}

        /// <summary>
        /// Adds two features to the inherited set; the base constructor copies the combined value
        /// into m_base.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return base.SupportedImagingFeatures | ImagingFeatures.RapidProIce | ImagingFeatures.SlowExposure;
            }
        }

		/// <summary>
		/// Format Possible values
		/// </summary>
        public override string SensorFormatPossibleValues { get { return "1280x1024p30"; } }

		/// <summary>
		/// Source frame rate
		/// </summary>
        public override double SourceFrameRate { get { return 30.0; } }

        /// <summary>
        /// ICE (contrast enhancer) Enable
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, ServiceName = "VideoInputManagerService", HttpServiceName = "media", ComponentAttributeName = "#.iceenable")]
        public bool IceEnable
		{
			get
			{
                return m_base.IceEnable;
			}
			set
			{
                m_base.IceEnable = value;
			}
		}

        /// <summary>
        /// ICE (contrast enhancer) Strength
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, ServiceName = "VideoInputManagerService", HttpServiceName = "media", ComponentAttributeName = "#.icestrength", MinValue=0, MaxValue=7)]
        public virtual int IceStrength
		{
			get
			{
                return m_base.IceStrength;
			}
			set
			{
				// The 0 to 7 range from the attribute is enforced here before the value reaches
				// m_base.
				AttributeValidation.Validate(this, ComponentName + ".icestrength", value);
                m_base.IceStrength = value;
			}
		}

        /// <summary>
        /// Shuold camera perform auto-calibration when internal temperature changes
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, ServiceName = "VideoInputManagerService", HttpServiceName = "media", ComponentAttributeName = "#.autocalibrationenable")]
        public bool AutoCalibrationEnable
		{
			get
			{
                return m_base.AutoCalibrationEnable;
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".autocalibrationenable", value);
                m_base.AutoCalibrationEnable = value;
			}
		}

        /// <summary>
        /// Current shutter state
        /// </summary>
        [Property(ReadAccess = IonRole.System, WriteAccess = IonRole.System, ServiceName = "VideoInputManagerService", HttpServiceName = "media", ComponentAttributeName = "#.shutterstate", PossibleValues="open,close")]
        public string ShutterState
		{
			get
			{
                return m_base.ShutterState;
			}
			set
			{
				// Validated against the declared possible values "open" and "close" before
				// storage.
				AttributeValidation.Validate(this, ComponentName + ".shutterstate", value);
                m_base.ShutterState = value;
			}
		}

		/// <summary>
		/// Static, so it hides rather than overrides the 640 method; the caller chooses by class.
		/// Only the format differs, matching this class's possible values.
		/// </summary>
		public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
		{
            vsConfiguration["SensorFormat"] = "1280x1024p30";
            vsConfiguration["ColorLut"] = "whitehot";
            vsConfiguration["ZoomLevel"] = 0;
		}

        public override string ColorLutPossibleValues
        {
            get 
            {
                // A single exact version string gets a reduced list of three palettes; any other
                // version, including an empty one, gets the full list of twelve.
                if (Version == "3.10.105")
                {
                    return "whitehot,blackhot,fullspectrum";
                }
                else
                    return "whitehot,blackhot,inferno,softlight,arcus,fullspectrum,memoriam,ocean,redlight,sunset,flamma,rain"; 
            }
        }

        /// <summary>
		/// This function trigger image calibration
		/// </summary>
		public override void TriggerImageCalibration(uint keepShutterOpen)
		{
            // Sends the calibration request as a named command carrying keepShutterOpen as its
            // value, rather than through the property push path.
            m_base.SendCommandsToDestination(new Dictionary<string, object>() {{"TriggerImageCalibration", keepShutterOpen}});
		}

		/// <summary>
		/// Set Configuration to specific destination
		/// </summary>
		/// <param name="propNameList">Names of the properties to send, or null for the default set</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Default push set extends the 640 set with IceEnable, IceStrength,
            // AutoCalibrationEnable and ShutterState.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("ColorLut");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("IceEnable");
                propNameList.AddPropertyName("IceStrength");
                propNameList.AddPropertyName("AutoCalibrationEnable");
                propNameList.AddPropertyName("ShutterState");
            }
            m_base.SetConfigToDestination(propNameList);
        }
    }
}
