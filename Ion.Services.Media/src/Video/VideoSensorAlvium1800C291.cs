/*
 * Adapts one camera model to the settings service. Each public property forwards reads and writes
 * to the shared VideoSensorBase in m_base, after attribute validation where it applies. Values the
 * device must report (temperature, version and the region-of-interest maxima) are fetched on
 * demand. UpdateSensorValue builds a one-entry request and hands it to UpdateSensorValues. That
 * method has GetConfigFromDestination fill it through m_base.GetStatusFromDestination, then copies
 * the results into m_base or the two max-offset fields. Writes go the other way, through
 * SetConfigToDestination with a list of property names. In emulator mode the device query and the
 * device push both return early, so cached values stay as they are.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.VideoInput;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Settings driver for the Alvium 1800 C-291 camera; when the base has NoSensorControl, it
    /// registers no settings and reports no imaging features.
    /// </summary>
    public class VideoSensorAlvium1800C291 : VideoSensorCommon
    {

        /// <summary>
        /// Highest allowed X offset of the region of interest, as last read from the device. It is
        /// 0 until a read succeeds, so the reported range is then "0 - 0".
        /// </summary>
        private uint m_RegionOfInterestMaxOffsetX;
        /// <summary>
        /// Y counterpart of the field above, filled from the same kind of reply in
        /// UpdateSensorValues.
        /// </summary>
        private uint m_RegionOfInterestMaxOffsetY;

        /// <summary>
        /// Maps shutter-speed labels to device indices; the getter searches the values in reverse,
        /// so each index must appear only once.
        /// </summary>
        protected readonly Dictionary<string, int> m_ShutterSpeedLut = new Dictionary<string, int>
        {
            { "1/10000", 21 }, { "1/6000", 20 }, { "1/4000", 19 }, { "1/3000", 18 }, { "1/2000", 17 },
            { "1/1500", 16 }, { "1/1000", 15 }, { "1/725", 14 }, { "1/500", 13 }, { "1/350", 12 },
            { "1/250", 11 }, { "1/180", 10 }, { "1/125", 9 }, { "1/100", 8 }, { "1/90", 7 },
            { "1/60", 6 }, { "1/30", 5 }, { "1/15", 4 }, { "1/8", 3 }, { "1/4", 2 },
            { "1/2", 1 }, { "1/1", 0 },
        };
    
        /// <summary>
        /// The camera has no lens control, so no PTZ command is supported.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>();

        /// <summary>
        /// Settings are registered only when the base allows sensor control, and only then is the
        /// temperature helper created. With NoSensorControl, m_VideoTemperatureSensor is not
        /// assigned here.
        /// </summary>
        public VideoSensorAlvium1800C291(VideoSensorBase videoSensorBase) : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            if (!m_base.NoSensorControl)
            {
                AddPropertyRegInfo("AutomaticExposure");
                AddPropertyRegInfo("ShutterSpeed");
                AddPropertyRegInfo("GainLimit");
                AddPropertyRegInfo("GainLevel");
                AddPropertyRegInfo("WhiteBalance");
                AddPropertyRegInfo("WbRGain");
                AddPropertyRegInfo("WbBGain");
                AddPropertyRegInfo("Saturation");
                AddPropertyRegInfo("Hue");
                AddPropertyRegInfo("RegionOfInterestEnable");
                AddPropertyRegInfo("RegionOfInterestOffsetX");
                AddPropertyRegInfo("RegionOfInterestOffsetY");
                AddPropertyRegInfo("Temperature");
                AddPropertyRegInfo("Version");
                m_VideoTemperatureSensor = new VideoTemperatureSensor(this);
            }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                ImagingFeatures supportedImagingFeatures;
                // Uses the same NoSensorControl check as the constructor, so a driver that
                // registered no settings also advertises no features.
                if (!m_base.NoSensorControl)
                {
                    supportedImagingFeatures = ImagingFeatures.ColorSaturation;
                    supportedImagingFeatures |= ImagingFeatures.Exposure | ImagingFeatures.Gain;
                    supportedImagingFeatures |= ImagingFeatures.WeighAndBalance | ImagingFeatures.Hue;
                    supportedImagingFeatures |= ImagingFeatures.RegionOfInterestEnable | ImagingFeatures.RegionOfInterestPosition;
                    supportedImagingFeatures |= ImagingFeatures.SensorEnable;
                    supportedImagingFeatures |= ImagingFeatures.Temperature;
                }
                else
                {
                    supportedImagingFeatures = ImagingFeatures.None;
                }
                return supportedImagingFeatures;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                // Lists six formats as one comma-joined string: three resolutions, each at 60 and
                // 30 fps. SourceFrameRate reports 30 only for a format whose text contains
                // Sensors.FrameRatePostfix30.
                return string.Format("{0},{1},{2},{3},{4},{5}",
                    Sensors.Alvium1800C291_1936x1472p60,
                    Sensors.Alvium1800C291_1936x1472p30,
                    Sensors.Alvium1800C291_1408x1056p60,
                    Sensors.Alvium1800C291_1408x1056p30,
                    Sensors.Alvium1800C291_1280x960p60,
                    Sensors.Alvium1800C291_1280x960p30);
            }
        }

        /// <summary>
        /// A null SensorFormat makes Contains throw here rather than fall back to 60.
        /// </summary>
        public override double SourceFrameRate
        {
            // Any format without the 30 fps postfix is reported as 60 fps.
            get { return SensorFormat.Contains(Sensors.FrameRatePostfix30) ? 30 : 60; }
        }

        public override string SensorFormat
        {
            get
            {
                return base.SensorFormat;
            }
            set
            {
                // The base setter runs first, so the stored format is already the new one when the
                // update below is fired.
                base.SensorFormat = value;
                // A format change also fires updates for the region offsets, since their allowed
                // maximum is read back from the sensor.
                List<string> triggeringProps = new List<string>() { "SensorFormat", "RegionOfInterestOffsetX", "RegionOfInterestOffsetY" };
                m_base.FireConfigurationUpdated(triggeringProps, true);
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".automaticexposure",
            PossibleValues = nameof(AutomaticExposurePossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public override ExposureMode AutomaticExposure
        {
            get { return m_base.AutomaticExposure; }
            set
            {
                // Validate is given the attribute name and the value before m_base is written, so
                // if it throws, the stored exposure mode keeps its previous value.
                AttributeValidation.Validate(this, ComponentName + ".automaticexposure", value);
                m_base.AutomaticExposure = value;
            }
        }

        public virtual string AutomaticExposurePossibleValues
        {
            // Only the four automatic modes are listed as possible values.
            get { return $"{ExposureMode.AutomaticNormal},{ExposureMode.AutomaticBacklight},{ExposureMode.AutomaticBrightness},{ExposureMode.AutomaticLowNoise}"; }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".shutterspeed",
            PossibleValues = nameof(ShutterSpeedPossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public override string ShutterSpeed
        {
            get
            {
                // Reverse lookup: walks the table's keys in enumeration order and takes the label
                // whose index equals the stored value. For example, a stored 15 gives "1/1000";
                // indices are unique, so at most one label matches.
                int shutterSpeed = m_base.ShutterSpeed;
                string shutterSpeedKey = string.Empty;
                // If no label matches the stored index, this returns an empty string.
                foreach (var key in m_ShutterSpeedLut.Keys)
                {
                    if (m_ShutterSpeedLut[key] == shutterSpeed)
                    {
                        shutterSpeedKey = key;
                        break;
                    }
                }
                return shutterSpeedKey;
            }
            set
            {
                string shutterSpeedKey;
                shutterSpeedKey = value;
                if (!m_ShutterSpeedLut.ContainsKey(shutterSpeedKey))
                {
                    // Only the labels in the table are accepted, and a null value throws from
                    // ContainsKey before this point.
                    throw new InvalidRangeException();
                }
                // Stores the device index, not the label. For example, "1/250" is stored as 11,
                // and the getter maps it back to the label.
                m_base.ShutterSpeed = m_ShutterSpeedLut[shutterSpeedKey];
            }
        }

        public override string ShutterSpeedPossibleValues
        {
            get
            {
                // Joins the labels in the table's key enumeration order. This is the list shown to
                // clients and used by the setter's table check.
                return string.Join(",", m_ShutterSpeedLut.Keys);
            }
        }


        [Property(ComponentAttributeName = COMPPRESUFFIX + ".gainlevel",
            PossibleValues = nameof(GainPossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int GainLevel
        {
            get { return m_base.GainLevel; }
            set
            {
                // If Validate throws, m_base.GainLevel keeps its previous value, because the write
                // comes after the check.
                AttributeValidation.Validate(this, ComponentName + ".gainlevel", value);
                m_base.GainLevel = value;
            }
        }

        public virtual string GainPossibleValues
        {
            // Range text with spaces around the dash, the same shape as the region-offset ranges
            // built further down.
            get { return "1 - 15"; }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".gainlimit",
        PossibleValues = nameof(GainLimitPossibleValues),
        IsPossibleValuesDynamic = true,
        ReadAccess = IonRole.User,
        WriteAccess = IonRole.Poweruser,
        HttpServiceName = HTTPPRESUFFIX,
        ServiceName = nameof(VideoInputManagerService))]
        public virtual int GainLimit
        {
            get { return m_base.GainLimit; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".gainlimit", value);
                // No check here ties GainLimit to GainLevel; each is validated only against its
                // own range.
                m_base.GainLimit = value;
            }
        }

        public virtual string GainLimitPossibleValues
        {
            // Same 1 to 15 range as GainLevel.
            get { return "1 - 15"; }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".whitebalance",
            PossibleValues = nameof(WhiteBalancePossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual string WhiteBalance
        {
            get { return m_base.WhiteBalance; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".whitebalance", value);
                m_base.WhiteBalance = value;
            }
        }

        public virtual string WhiteBalancePossibleValues
        {
            // The three modes as one comma-separated string, referenced by the attribute on
            // WhiteBalance.
            get { return "auto,trigger,manual"; }
        }

        /// <summary>
        /// The range comes from MinValue and MaxValue (0 to 20) rather than from a possible-values
        /// property; WbBGain and Saturation use the same limits.
        /// </summary>
        [Property(ComponentAttributeName = COMPPRESUFFIX + ".wbrgain",
            MinValue = 0,
            MaxValue = 20,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int WbRGain
        {
            get { return m_base.WbRGain; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".WbRGain", value);
                m_base.WbRGain = value;
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".wbbgain",
            MinValue = 0,
            MaxValue = 20,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int WbBGain
        {
            get { return m_base.WbBGain; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".WbBGain", value);
                m_base.WbBGain = value;
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".saturation",
            MinValue = 0,
            MaxValue = 20,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int Saturation
        {
            get { return m_base.Saturation; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".saturation", value);
                m_base.Saturation = value;
            }
        }


        /// <summary>
        /// The only signed range in this driver, -40 to 40.
        /// </summary>
        [Property(ComponentAttributeName = COMPPRESUFFIX + ".hue",
            MinValue = -40,
            MaxValue = 40,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int Hue
        {
            get { return m_base.Hue; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".hue", value);
                m_base.Hue = value;
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".roienable",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual bool RegionOfInterestEnable
        {
            get { return m_base.RegionOfInterestEnable; }
            set
            {
                // No AttributeValidation call is made here; any bool goes straight to m_base.
                m_base.RegionOfInterestEnable = value;
            }
        }

        public string RegionOfInterestOffsetXPossibleValues
        {
            get
            {
                // Reads the current maximum from the device on every query, so the range follows
                // the sensor format in use.
                UpdateSensorValue(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_X);
                // For example, a device maximum of 528 gives "0 - 528". If the read fails, the
                // previously stored maximum is used.
                return string.Format("0 - {0}", m_RegionOfInterestMaxOffsetX);
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".roioffsetx",
            PossibleValues = nameof(RegionOfInterestOffsetXPossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual uint RegionOfInterestOffsetX
        {
            get { return m_base.RegionOfInterestOffsetX; }
            set
            {
                // The attribute points validation at RegionOfInterestOffsetXPossibleValues, whose
                // getter queries the device each time it is read.
                AttributeValidation.Validate(this, ComponentName + ".roioffsetx", value);
                m_base.RegionOfInterestOffsetX = value;
            }
        }

        public string RegionOfInterestOffsetYPossibleValues
        {
            get
            {
                // Same device read as for the X range, this time for the Y maximum.
                UpdateSensorValue(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_Y);
                return string.Format("0 - {0}", m_RegionOfInterestMaxOffsetY);
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".roioffsety",
            PossibleValues = nameof(RegionOfInterestOffsetYPossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual uint RegionOfInterestOffsetY
        {
            get { return m_base.RegionOfInterestOffsetY; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".roioffsety", value);
                m_base.RegionOfInterestOffsetY = value;
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".temperature", MeasuringUnit = "°C",
            ReadOnly = true, ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX, ServiceName = nameof(VideoInputManagerService))]
        public override double Temperature
        {
            get
            {
                // Refreshes the value from the device on every read. UpdateSensorValues stores the
                // reading in m_base.Temperature, which is then returned.
                UpdateSensorValue(MediaProviderRpcSensorConfig.TEMPERATURE);
                return m_base.Temperature;
            }
        }

        public override string Version
        {
            get
            {
                // A version of "0" or empty counts as not yet read, which triggers an auto-detect
                // query to the device.
                if (string.IsNullOrEmpty(m_base.Version) || m_base.Version == "0")
                {
                    // The second argument travels as the value of the AUTO_DETECT_TYPE request
                    // entry. The low 16 bits of the reply then pass through UpdateVersion into
                    // m_base.Version.
                    UpdateSensorValue(MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE, (int)BlackflySensorType.AutoDetectImagingVersion);
                }
                return m_base.Version;
            }
        }

        public override void Reset()
        {
            // Sends the Reset command first, then pushes the full stored configuration back to the
            // device.
            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Reset");
            // A list holding only "Reset" skips the default branch of SetConfigToDestination, so
            // only that name reaches m_base.
            SetConfigToDestination(propNameList);
            // Called with no argument, it builds the full default list, with SensorFormat first.
            SetConfigToDestination();
        }

        /// <summary>
        /// Bits above the low 16 are ignored, so 0x10203 also gives "2.3".
        /// </summary>
        public override void UpdateVersion(int romVersion)
        {
            // Keeps the low 16 bits as major.minor, e.g. 0x0203 gives "2.3".
            m_base.Version = string.Format("{0}.{1}", (romVersion >> 8) & 0xFF, romVersion & 0xFF);
        }

        public override void TriggerWhiteBalance()
        {
            // A one-entry command with value 0, sent through SendCommandsToDestination. Unlike
            // SetConfigToDestination, this path has no emulator check.
            Dictionary<string, object> valuesList = new Dictionary<string, object>
            {
                { "TriggerWhiteBalance", 0 }
            };
            m_base.SendCommandsToDestination(valuesList);
        }

        /// <summary>
        /// valuesList is passed by ref, so a null request can be replaced by the default one and
        /// the caller sees the dictionary that was given to GetStatusFromDestination.
        /// </summary>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // In emulator mode valuesList is left as passed, which may be null.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return;
                }
                // With no request given, polls the temperature and both region maximum offsets.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    // Each key is requested with a null argument.
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_X, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_Y, null);
                }
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList = null)
        {
            // For emulator we only need to save the registry values
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }
            if (propNameList == null)
            {
                // SensorFormat comes first, presumably so that the later settings, such as the
                // region offsets, apply to the new format.
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("ShutterSpeed");
                propNameList.AddPropertyName("GainLevel");
                propNameList.AddPropertyName("GainLimit");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("WbRGain");
                propNameList.AddPropertyName("WbBGain");
                propNameList.AddPropertyName("Saturation");
                propNameList.AddPropertyName("Hue");
                propNameList.AddPropertyName("RegionOfInterestEnable");
                propNameList.AddPropertyName("RegionOfInterestOffsetX");
                propNameList.AddPropertyName("RegionOfInterestOffsetY");
            }
            // A caller-supplied list is passed through as given, without the ordering of the
            // default list.
            m_base.SetConfigToDestination(propNameList);

        }

        /// <summary>
        /// Wraps one request key and its argument (for example, TEMPERATURE with null) into a
        /// dictionary, so the shared parsing in UpdateSensorValues handles it.
        /// </summary>
        private void UpdateSensorValue(MediaProviderRpcSensorConfig sensorConfig, object arg = null)
        {
            Dictionary<MediaProviderRpcSensorConfig, object> values = new Dictionary<MediaProviderRpcSensorConfig, object>
            {
                { sensorConfig, arg }
            };
            UpdateSensorValues(ref values);
        }

        /// <summary>
        /// Passing null makes GetConfigFromDestination build its default request, so this polls the
        /// temperature and both maximum offsets.
        /// </summary>
        protected override void UpdateSensorValues()
        {
            Dictionary<MediaProviderRpcSensorConfig, object> values = null;
            UpdateSensorValues(ref values);
        }

        private void UpdateSensorValues(ref Dictionary<MediaProviderRpcSensorConfig, object> values)
        {
            // Returning here skips the parsing below. That parsing would otherwise run on a
            // request still null after GetConfigFromDestination returns in emulator mode.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }
            // All parsing shares one try block, so a failure on one entry skips the entries after
            // it.
            try
            {
                // Only the device query is serialised; the parsing of the results after it is not
                // locked.
                lock (this)
                {
                    GetConfigFromDestination(ref values);
                }

                // The device reports tenths of a degree, e.g. 253 gives 25.3 °C.
                if (values.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
                {
                    m_base.Temperature = (Convert.ToInt32(values[MediaProviderRpcSensorConfig.TEMPERATURE]) / 10d);
                }

                if (values.ContainsKey(MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE))
                {
                    // Only the low 16 bits carry the version.
                    UpdateVersion((int)Convert.ToUInt32(values[MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE]) & 0xffff);
                }

                if (values.ContainsKey(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_X))
                {
                    // Convert.ToUInt32 throws on a negative or non-numeric reply; the catch below
                    // then leaves the earlier maximum in place.
                    m_RegionOfInterestMaxOffsetX = Convert.ToUInt32(values[MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_X]);
                }

                if (values.ContainsKey(MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_Y))
                {
                    m_RegionOfInterestMaxOffsetY = Convert.ToUInt32(values[MediaProviderRpcSensorConfig.REGION_OF_INTEREST_MAX_OFFSET_Y]);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the cached values keep their last reading.
                IonLogger.GetInstance().Log(TraceModule.Media, TraceLevel.ERROR, "UpdateSensorValues: {0}", ex.ToString());
            }
        }
    }
}
