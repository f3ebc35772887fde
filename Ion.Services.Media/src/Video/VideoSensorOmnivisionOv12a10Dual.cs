/*
 * Adapts the common Ov12a10 sensor plugin to a two-sensor device with a second temperature
 * reading, a sensor-master property and limits that depend on the board type. The constructor
 * reads the board type from the referenced video input. On RENNEDOR_BOARD with at least two
 * "ov12a10" thermal zones, it turns on temperature support, registers both temperature properties,
 * subscribes to health-check changes and creates two temperature sensors. It then pulls sharpness
 * back into the board's range. The property getters look up the board type again on every call.
 * Temperatures reach the hardware-read dictionary as hundredths of a degree from the thermal
 * zones, and UpdateTemperatureValue turns them back into degrees.
 */
using Ion.Services.Core.Common;
using System;
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;
using Ion.Services.Media.VideoInput;
using Ion.Services.Media.Data;
using Ion.Services.Core.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Core;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// A video sensor plugin class implementation to support
    /// the Omnivision Ov12a10 video sensor.
    /// </summary>
    internal class VideoSensorOmnivisionOv12a10Dual : VideoSensorOmnivisionOv12a10Common
    {
        /// <summary>
        /// Set only by the constructor, on RENNEDOR_BOARD when two or more zones are found; it
        /// stays null otherwise. It supplies the TEMPERATURE value in GetConfigFromDestination.
        /// </summary>
        private LinuxThermalZone m_ThermalZone1;
        /// <summary>
        /// Second zone found, which supplies the SECOND_TEMPERATURE value.
        /// </summary>
        private LinuxThermalZone m_ThermalZone2;

        /// <summary>
        /// Holds VIDEO_TEMPERATURE_INVALID until UpdateTemperatureValue stores a reading.
        /// </summary>
        protected double m_Temperature2 = VIDEO_TEMPERATURE_INVALID;
        /// <summary>
        /// Created with VideoInputUniqueId + 1, so its id follows the one used for the first
        /// temperature sensor.
        /// </summary>
        protected VideoTemperatureSensor m_VideoTemperatureSensor2;

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoSensorOmnivisionOv12a10Dual(VideoSensorBase videoSensorBase) : base(videoSensorBase)
        {
            // This board type decides whether temperature is set up and which sharpness range the
            // stored value is checked against.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)videoSensorBase.ReferencedVideoInput().BoardId);

            // Temperature support is set up only on this board type.
            if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
            {
                // Temperature
                List<LinuxThermalZone> thZones = LinuxThermalZone.FindZones("ov12a10");

                // check that there are 2 thermal zones
                if (thZones != null && thZones.Count > 1)
                {

                    // m_HasTemperature decides whether GetConfigFromDestination adds a TEMPERATURE
                    // request when it starts from an empty cache. Only the first two zones are
                    // used, and any others are ignored.
                    m_HasTemperature = true;
                    m_ThermalZone1 = thZones[0];
                    m_ThermalZone2 = thZones[1];
                    // Both temperature properties are registered together, so the second reading
                    // is exposed only when the first one is.
                    AddPropertyRegInfo(PROP_TEMPERATURE);
                    AddPropertyRegInfo(PROP_TEMPERATURE2);

                    // Camera temperature threat level management
                    HealthCheckManager.GetInstance().HealthCheckConditionChanged += UpdateThreatLevel;

                    // override m_VideoTemperatureSensor with the Rennedor temperature sensor
                    m_VideoTemperatureSensor = new VideoTemperatureSensorOmnivisionOv12a10Dual(this, VideoInputUniqueId);

                    // Create and register second new video temperature sensor
                    m_VideoTemperatureSensor2 = new VideoTemperatureSensorOmnivisionOv12a10Dual(this, VideoInputUniqueId + 1);
                }
            }

            // The sensor master property is registered for every board type, including boards
            // without temperature support.
            AddPropertyRegInfo(PROP_SENSOR_MASTER);
            
            if(boardType == BoardInfoBoardType.RENNEDOR_BOARD)
            {
                // A stored sharpness below Min or above Max is replaced by Max. A value inside the
                // range, bounds included, is kept.
                if (m_base.Sharpness < ms_PerceptSharpnessRange.Min || m_base.Sharpness > ms_PerceptSharpnessRange.Max)
                {
                    m_base.Sharpness = ms_PerceptSharpnessRange.Max;
                }

                // Returning here skips the micro-board check below.
                return;
            }

            // Boards of any other type leave the stored sharpness unchanged.
            if (boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
            {
                if (m_base.Sharpness < ms_RennedorMicroSharpnessRange.Min || m_base.Sharpness > ms_RennedorMicroSharpnessRange.Max)
                {
                    m_base.Sharpness = ms_RennedorMicroSharpnessRange.Max;
                }

                return;
            }
        }

        // override Dispose
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Supported imaging features.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // These three features are reported for every board type.
                var result = ImagingFeatures.FEATURE_SENSOR_FORMAT_SELECTION | ImagingFeatures.FEATURE_AUTOMATIC_EXPOSURE | ImagingFeatures.FEATURE_SENSOR_MASTER;

                // The board type is queried on each read rather than cached, so the result follows
                // whatever GetBoardType returns at call time.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    result |= ImagingFeatures.FEATURE_WHITE_BALANCE | ImagingFeatures.FEATURE_SENSOR_MODE;
                }

                if (boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    result |= ImagingFeatures.FEATURE_ANTI_BANDING_MODE;
                }

                // Auto low light is added independently of the board type, based on the inherited
                // flag.
                if (m_HasAutoLowLight == true)
                {
                    result |= ImagingFeatures.FEATURE_IMAGING_AUTOLOWLIGHT;
                }

                return result;
            }
        }

        /// <summary>
        /// Indicates that the video sensor can be organized in the PTZ delivered by MediaManager. Returns true.
        /// </summary>
        public override bool UseForPtz
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the supported Sensor Format parameter values.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    // string.Format with no arguments returns the text unchanged.
                    return string.Format("2096x1936,1680x1544");
                }

                if(boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    return string.Format("4096x3072p30,2048x1536p30");
                }

                // This fallback lists square formats for boards that are neither Rennedor type.
                return string.Format("3072x3072,2448x2448,2048x2048,1536x1536");
            }
        }

        /// <summary>
        /// Gets the supported gain level values.
        /// </summary>
        public override Int32Range GainLevelRange
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    return ms_PerceptGainLevelRange;
                }

                if(boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    return ms_RennedorMicroGainLevelRange;
                }

                // Boards of other types get null, so callers must handle a missing range.
                return null;
            }
        }

        /// <summary>
        /// Gets the supported exposure time values. Expressed in microseconds.
        /// </summary>
        public override Int64Range ExposuretimeRange
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if(boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    return ms_PerceptExposureTimeRange;
                }

                if(boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    return ms_RennedorMicroExposureTimeRange;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a string representation of the supported range for the sharpness parameter.
        /// </summary>
        public override string SharpnessRangeStr
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    return ms_PerceptSharpnessRange.ToString("-");
                }

                if(boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    return ms_RennedorMicroSharpnessRange.ToString("-");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets Supported Automatic Exposure Possible Values.
        /// </summary>
        public override string AutomaticExposurePossibleValues
        {
            get
            {
                // Both exposure modes are offered whatever the board type.
                return string.Format("{0},{1}", ExposureMode.AUTO_ANALOGUE_DIGITAL, ExposureMode.AUTOMATIC_LOW_LIGHT);
            }
        }

        /// <summary>
        /// Gets the supported SensorMaster switching parameter values.
        /// </summary>
        public virtual string SensorMasterPossibleValues
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.NO_BOARD);

                if (boardType == BoardInfoBoardType.RENNEDOR_BOARD)
                {
                    return string.Format("{0},{1}", SensorMasterMode.BASIC_OPERATIONAL, SensorMasterMode.ADVANCED_OPERATIONAL);
                }

                if (boardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
                {
                    // The micro board adds the high-framerate mode to the two modes the Rennedor
                    // board offers.
                    return string.Format("{0},{1},{2}", SensorMasterMode.BASIC_OPERATIONAL, SensorMasterMode.ADVANCED_OPERATIONAL, SensorMasterMode.HIGH_FRAMERATE_OPERATIONAL);
                }

                // Other boards report no possible values for the sensor master.
                return null;
            }
        }

        /// <summary>
        /// The Sensor master property
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sensormaster",
                           PossibleValues = "SensorMasterPossibleValues", IsPossibleValuesDynamic = true,
                           ReadAccess = IonRole.Administrator,
                           WriteAccess = IonRole.Administrator,
                           HttpServiceName = MediaServiceInstance.CATEGORY,
                           ServiceName = VideoInputManagerService.SERVICE_NAME)]
        public virtual SensorMasterMode SensorMaster
        {
            get
            {
                // The value is stored in m_base, so this property and the base share one setting.
                return m_base.SensorMaster;
            }
            set
            {
                m_base.SensorMaster = value;
            }
        }

        // get C# property for base member: Temperature2
        [PropertyAttribute(ComponentAttributeName = "#.temperature2",
                           MeasuringUnit = VideoTemperatureSensor.VIDEO_TEMPERATURE_UNIT_OF_MEASUREMENT,
                           ReadOnly = true,
                           ReadAccess = IonRole.Administrator,
                           HttpServiceName = MediaServiceInstance.CATEGORY,
                           ServiceName = VideoInputManagerService.SERVICE_NAME)]
        public double Temperature2
        {
            get 
            {
                return m_Temperature2;
            }

            // The setter is private, and in this class only UpdateTemperatureValue writes it.
            private set
            {
                m_Temperature2 = value;
            }
        } // end of C# property Temperature2

        /// <summary>
        /// Update default configuration.
        /// </summary>
        /// <param name="sensorInfo">Current sensor information.</param>
        /// <param name="vsConfiguration">Configuration of the video sensor.</param>
        public new static void UpdateDefaultConfiguration(VideoSensorBase.SensorInfo sensorInfo, VideoSensorConfiguration vsConfiguration)
        {
            // Only the micro board gets these defaults. Other boards keep whatever vsConfiguration
            // already holds.
            if (sensorInfo.BoardType == BoardInfoBoardType.RENNEDOR_MICRO_BOARD)
            {
                // This 4096x3072p30 default is among the formats SensorFormatPossibleValues lists
                // for the micro board.
                vsConfiguration[PROP_SENSORFORMAT] = VideoSensorFormatOmnivisionOv12a10.UHD_4096x3072p30;
                vsConfiguration[PROP_SHARPNESS] = 6;
                vsConfiguration[PROP_GAINLEVEL] = 100;
            }
        }

        //To override when video input plugin needs to acquire video sensors configuration from hardware
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // The flag records the temperature request, because the key is removed before the
                // base call and filled in from the thermal zones afterwards.
                bool temperatureValuesEnqueued = false;

                // A null dictionary means nothing is cached. A new one is built and handed back to
                // the caller through ref.
                if (valuesList == null)
                {
                    // if no values are in cache let's register for temperature values too
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    // if the sensor has temperature info, add commands to read it
                    if (m_HasTemperature == true)
                    {
                        valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                    }
                }

                // if sensor has temperature and temperature values are still not in cache, then let's retrieve from hw
                if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE) == true)
                {
                    temperatureValuesEnqueued = true;
                    // The key is removed so that m_base.GetStatusFromDestination does not query
                    // temperature itself.
                    valuesList.Remove(MediaProviderRpcSensorConfig.TEMPERATURE);
                }

                // Dictionary.Add throws if the key already exists, so a caller's dictionary must
                // not already hold GAIN_LEVEL or EXPOSURE_TIME.
                valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
                valuesList.Add(MediaProviderRpcSensorConfig.EXPOSURE_TIME, null);

                // The base call fills in gain and exposure time before the temperature entries are
                // added back.
                m_base.GetStatusFromDestination(valuesList);

                if (temperatureValuesEnqueued == true)
                {
                    // Degrees are scaled by 100 and truncated, for example 41.237 becomes 4123.
                    // UpdateTemperatureValue later divides by 100.0 and gets 41.23.
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, (int)(m_ThermalZone1.Temperature * 100));
                    // The second zone's reading goes under its own key, which
                    // UpdateTemperatureValue reads into Temperature2.
                    valuesList.Add(MediaProviderRpcSensorConfig.SECOND_TEMPERATURE, (int)(m_ThermalZone2.Temperature * 100));
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace, so the
                // try/catch does not change behavior.
                throw;
            }
        }

        /// <summary>
        /// Set all configuration options on the device. This is a fall back method when not using
        /// the PropertyNameList based calls.
        /// </summary>
        public override void SetConfigToDestination(PropertyNameList propNameList = null)
        {
            // A null list means a full resend. The command cache is cleared first, then every
            // property this sensor supports is queued.
            if(null == propNameList)
            {
                m_base.CacheCommandClear();

                propNameList = new PropertyNameList();

                propNameList.AddPropertyName(PROP_MANAGEDCAPRATE);
                propNameList.AddPropertyName(PROP_SENSORFORMAT);
                propNameList.AddPropertyName(PROP_AUTOMATICEXPOSURE);
                propNameList.AddPropertyName(PROP_GAINLEVEL);
                propNameList.AddPropertyName(PROP_EXPOSURETIME);
                propNameList.AddPropertyName(PROP_BOOSTGAINLEVEL);
                // White balance, anti-banding and the tone-map group are queued only when their
                // availability checks pass. The other properties are always queued.
                if (IsWhiteBalanceAvailable() == true)
                {
                    propNameList.AddPropertyName(PROP_WHITEBALANCE);
                }

                propNameList.AddPropertyName(PROP_SHARPNESS);

                propNameList.AddPropertyName(PROP_NOISEREDUCTIONMODE);

                if (IsAntiBandingModeAvailable())
                {
                    propNameList.AddPropertyName(PROP_ANTIBANDINGMODE);
                }

                // The sensor master is always part of a full resend, matching its registration in
                // the constructor for all boards.
                propNameList.AddPropertyName(PROP_SENSOR_MASTER);

                if (IsToneMapAvailable())
                {
                    propNameList.AddPropertyName(PROP_AEEXPOSURECOMPENSATION);
                    propNameList.AddPropertyName(PROP_TONEMAPMODE);
                    propNameList.AddPropertyName(PROP_TONEMAPCURVE);
                }
            }

            // Whether the list was passed in or built here, the base applies it to the device.
            base.SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Sensor number 1 maps to Temperature and 2 maps to Temperature2. Any other number returns
        /// VIDEO_TEMPERATURE_INVALID.
        /// </summary>
        public double GetVideoSensorTemperature(int sensorNumber)
        {
            if (sensorNumber == 1)
            {
                return Temperature;
            }
            else if (sensorNumber == 2)
            {
                return Temperature2;
            }

            return VIDEO_TEMPERATURE_INVALID;
        }

        protected override void UpdateTemperatureValue(Dictionary<MediaProviderRpcSensorConfig, object> values)
        {
            // The base handles the first temperature before the second one is read here.
            base.UpdateTemperatureValue(values);
            // The values dictionary must contain SECOND_TEMPERATURE, or the indexer throws
            // KeyNotFoundException. A stored value of 4123 becomes 41.23.
            Temperature2 = Convert.ToInt32(values[MediaProviderRpcSensorConfig.SECOND_TEMPERATURE]) / 100.0;
        }

    } // end of class VideoSensorOmnivisionOv12a10Dual
}
