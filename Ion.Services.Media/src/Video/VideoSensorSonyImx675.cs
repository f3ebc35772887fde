/*
 * Wraps an imx675 sensor for the media service. It registers its user-facing imaging properties,
 * and it reports gain and exposure either from the values stored in m_base or, in automatic
 * exposure, from the live values read back from the sensor. UpdateSensorValues polls gain,
 * exposure time and, when a thermal zone exists, temperature through GetConfigFromDestination
 * under a lock, and caches them for the property getters. Low-light changes, slow-capture toggles
 * and health events each push ManagedCaptureRate (and sometimes SensorFormat) back through
 * SetConfigToDestination. The board family, read once at construction, picks the SC600T or default
 * sharpness and exposure ranges, and Dispose removes the event handlers added in the constructor.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.VideoInput;
using System;
using System.Collections.Generic;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Derived MediaService video source wrapper for an imx675 sensor interface.
    /// </summary>
    /// <param name="videoSensorBase">Object to construct this sensor interface instance.</param>
    internal class VideoSensorSonyImx675 : VideoSensorCommon
    {
        /// <summary>
        /// No PTZ Commands are supported by this imx675 sensor.
        /// </summary>
        protected static readonly List<Framework.PtzCommandType> m_SupportedPtzCommands = new List<Framework.PtzCommandType>();
                
        #region SC600T
        /// <summary>
        /// Sharpness limits: 0 to 36 on the SC600T board family, otherwise 0 to 100; SharpnessRange
        /// chooses between them.
        /// </summary>
        protected static readonly Framework.Helpers.Int32Range ms_Android_SC600T_SharpnessRange = new Framework.Helpers.Int32Range { Min = 0, Max = 36 };
        protected static readonly Framework.Helpers.Int32Range ms_Default_SharpnessRange = new Framework.Helpers.Int32Range { Min = 0, Max = 100 };

        /// <summary>
        /// Exposure time limits in nanoseconds, matching the "ns" unit of ExposureTime;
        /// ExposuretimeRange chooses between them by board family.
        /// </summary>
        protected static readonly Framework.Helpers.Int64Range ms_Android_SC600T_ExposureTimeRange = new Framework.Helpers.Int64Range { Min = 14815, Max = 33183360 };
        protected static readonly Framework.Helpers.Int64Range ms_Default_ExposureTimeRange = new Framework.Helpers.Int64Range { Min = 10000, Max = 33000000 };

        /// <summary>
        /// Read once in the constructor; every later range lookup compares against this stored
        /// value rather than querying the board again.
        /// </summary>
        private readonly Framework.BoardInfoBoardFamily m_BoardFamily;
        #endregion

        /// <summary>
        /// Set by Dispose after base.Dispose, so that later UpdateSensorValues calls return early
        /// instead of querying a torn-down source.
        /// </summary>
        private bool m_Disposed = false;

        /// <summary>
        /// Null when no "imx675" thermal zone is found; that null check gates the Temperature
        /// property, the UpdateThreatLevel subscription and the temperature entry built in
        /// GetConfigFromDestination.
        /// </summary>
        private readonly Framework.Helpers.LinuxThermalZone m_SensorThermalZone;
        /// <summary>
        /// Raw gain from the last successful UpdateSensorValues poll; it is clamped to
        /// GainLevelRange only when read through GainLevel in automatic exposure.
        /// </summary>
        private int m_SensorValueGainLevel;
        /// <summary>
        /// Raw exposure time in nanoseconds from the last successful poll; it is clamped to
        /// ExposuretimeRange when read through ExposureTime in automatic exposure.
        /// </summary>
        private long m_SensorValueExposureTime;
        /// <summary>
        /// Frames per second set by SlowCapture(true); SourceFrameRate then reports 8 instead of
        /// 30.
        /// </summary>
        private const int SLOW_CAPTURE_RATE = 8;

        /// <summary>
        /// Object to construct this sensor interface instance.
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorSonyImx675(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands)
        {
            m_BoardFamily = Framework.BoardInfoWrapper.GetBoardFamily();
            
            // Registers the sensor-specific properties with the base class; Temperature is added
            // later, and only when a thermal zone is found.
            AddPropertyRegInfo("ManagedCaptureRate");
            AddPropertyRegInfo("Sharpness");
            AddPropertyRegInfo("GainLevel");
            AddPropertyRegInfo("ExposureTime");

            AddPropertyRegInfo("AutomaticExposure");
            AddPropertyRegInfo("BoostGainLevel");
            AddPropertyRegInfo("NoiseReductionMode");
            // AntiBandingMode is registered with IsAntiBandingModeAvailable as its activity check,
            // which follows the flags returned by SupportedImagingFeatures.
            AddPropertyRegInfo("AntiBandingMode", IsAntiBandingModeAvailable);

            // UpdateAutoLowLight is attached here, and UpdateStatus is called with true; Dispose
            // detaches the handler and calls UpdateStatus with false, so the two must stay paired.
            AutoLowLightManager.GetInstance().AutoLowLightChanged += UpdateAutoLowLight;
            AutoLowLightManager.GetInstance().UpdateStatus(true);

            // Set up temperature monitoring
            m_SensorThermalZone = LinuxThermalZone.FindZone("imx675");

            // Set up temperature monitoring and threat angle changes
            if (m_SensorThermalZone != null)
            {
                // The temperature sensor object and the UpdateThreatLevel subscription exist only
                // when a zone was found.
                m_VideoTemperatureSensor = new VideoTemperatureSensor(this);

                AddPropertyRegInfo("Temperature");
                HealthCheckManager.GetInstance().HealthCheckConditionChanged += UpdateThreatLevel;
            }
            else
            {
                // Without a zone the sensor still works; temperature is simply never reported or
                // requested.
                IonLogger.GetInstance().Log(TraceModule.MEDIAPR, TraceLevel.TRACE_WARN, "VideoSensorSonyImx675: No thermal zone found.");
            }
        }

        /// <summary>
        /// Unsubscribes from the health and low-light events so that the singletons stop calling
        /// into this instance after disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Raised after the base disposal, so an UpdateSensorValues call racing with Dispose
            // may still pass the check once.
            m_Disposed = true;
            HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;

            AutoLowLightManager.GetInstance().AutoLowLightChanged -= UpdateAutoLowLight;
            AutoLowLightManager.GetInstance().UpdateStatus(false);
        }

        #region IONAPI Exposed Properties

        public override Framework.ImagingFeatures SupportedImagingFeatures
        {
            // Gain level and exposure compensation are advertised; AntiBandingMode is not among
            // these flags, so IsAntiBandingModeAvailable returns false unless a subclass reports
            // it.
            get { return Framework.ImagingFeatures.GainLevel | Framework.ImagingFeatures.ExposureCompensation; }
        }

        public override Framework.ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return Framework.ImagingMoveOptions.None;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                // Sensor formats offered, given as width by height.
                return "2592x1944,2592x1458,1296x972";
            }
        }

        /// <summary>
        /// Gets the capture rate of the sensor as frame per sec: the slow capture rate when it is set, otherwise 30.
        /// </summary>
        public override double SourceFrameRate
        {
            get
            {
                // A SlowCapRate of -1 means no slow capture; for example, after SlowCapture(true)
                // it is 8 and this returns 8, and after SlowCapture(false) it returns 30.
                return m_base.SlowCapRate != -1 ? m_base.SlowCapRate : 30;
            }
        }

        /// <summary>
        /// Gets or sets the noise reduction mode under managed capture rate mode.
        /// </summary>
        [Framework.Property(
            ComponentAttributeName = "#.noisereductionmode",
            PossibleValues = "fast,off",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string NoiseReductionMode
        {
            get { return m_base.NoiseReductionMode; }
            set
            {
                // Checks the value against this property's declared possible values before storing
                // it, so invalid strings never reach m_base.
                Framework.Helpers.AttributeValidation.Validate(this, ComponentName + ".noisereductionmode", value);
                m_base.NoiseReductionMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the anti-banding mode under managed capture rate mode.
        /// </summary>
        [Framework.Property(
            ComponentAttributeName = "#.antibandingmode",
            IsAttributeActiveProperty = "IsAntiBandingModeAvailable",
            PossibleValues = "off,50hz,60hz,auto",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string AntiBandingMode
        {
            get { return m_base.AntiBandingMode; }
            set
            {
                // Validated against "off,50hz,60hz,auto" through the same attribute mechanism as
                // NoiseReductionMode.
                Framework.Helpers.AttributeValidation.Validate(this, ComponentName + ".antibandingmode", value);
                m_base.AntiBandingMode = value;
            }
        }

        /// <summary>
        /// Read-only through the API, yet part of the default set list and resent on low-light,
        /// slow-capture and health changes, so the destination follows the rate m_base manages.
        /// </summary>
        [Framework.Property(
            ComponentAttributeName = "#.managedcapturerate",
            MeasuringUnit = "Hz",
            ReadOnly = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public int ManagedCaptureRate
        {
            get { return m_base.ManagedCaptureRate; }
        }

        /// <summary>
        /// Possible values are produced at run time by AutomaticExposurePossibleValues, giving
        /// "auto,manual".
        /// </summary>
        [Framework.Property(
            ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public override ExposureMode AutomaticExposure
        {
            get { return m_base.AutomaticExposure; }
            set { m_base.AutomaticExposure = value; }
        }

        public static string AutomaticExposurePossibleValues
        {
            get { return String.Format("{0},{1}", ExposureMode.auto, ExposureMode.manual); }
        }

        /// <summary>
        /// A fixed range of 1 to 23250, built fresh on every read; both the getter clamp and the
        /// published possible values come from it.
        /// </summary>
        private Framework.Helpers.Int32Range GainLevelRange
        {
            // For now use a fixed value.

            get { return new Framework.Helpers.Int32Range { Min = 1, Max = 23250 }; }
        }

        private string GainLevelRangeStr
        {
            get { return GainLevelRange.ToString("-"); }
        }

        [Framework.Property(
            ComponentAttributeName = "#.gainlevel",
            ReadOnly = false,
            PossibleValues = "GainLevelRangeStr",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public int GainLevel
        {
            get
            {
                // In automatic exposure the sensor decides the gain, so the live value is reported
                // instead of the stored setting.
                if (m_base.AutomaticExposure == ExposureMode.auto)
                {
                    GetSensorValue();
                    int value = m_SensorValueGainLevel;

                    // For example, a polled value of 0 is reported as 1, and 30000 is reported as
                    // 23250.
                    if (value < GainLevelRange.Min)
                        value = GainLevelRange.Min;
                    else if (value > GainLevelRange.Max)
                        value = GainLevelRange.Max;

                    return value;
                }
                else
                    return m_base.GainLevel;
            }
            set
            {
                // Validation uses ToString() plus ".gainlevel" as the attribute key, unlike the
                // ComponentName prefix used by the string properties.
                Framework.Helpers.AttributeValidation.Validate(this, ToString() + ".gainlevel", value);
                m_base.GainLevel = value;
            }
        }

        /// <summary>
        /// The 100 to 3199 limits are declared only in the attribute; the setter passes the value
        /// straight to m_base without calling Validate.
        /// </summary>
        [Framework.Property(
            ComponentAttributeName = "#.boostgainlevel",
            ReadOnly = false,
            MinValue = 100,
            MaxValue = 3199,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public int BoostGainLevel
        {
            get { return m_base.BoostGainLevel; }
            set { m_base.BoostGainLevel = value; }
        }

        #region SC600T
        /// <summary>
        /// Chooses the exposure bounds used both for clamping in the ExposureTime getter and for
        /// the published possible values.
        /// </summary>
        private Framework.Helpers.Int64Range ExposuretimeRange
        {
            get
            {
                if(Framework.BoardInfoBoardFamily.SC600T == m_BoardFamily)
                    return ms_Android_SC600T_ExposureTimeRange;

                return ms_Default_ExposureTimeRange;
            }
        }

        private string ExposuretimeRangeStr
        {
            get { return ExposuretimeRange.ToString("-"); }
        }
        #endregion

        [Framework.Property(
            ComponentAttributeName = "#.exposuretime",
            ReadOnly = false,
            PossibleValues = "ExposuretimeRangeStr",
            IsPossibleValuesDynamic = true,
            MeasuringUnit = "ns",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public long ExposureTime
        {
            get
            {
                if (m_base.AutomaticExposure == ExposureMode.auto)
                {
                    // For example, on a non-SC600T board a polled exposure of 5000 ns is reported
                    // as 10000, the default minimum.
                    GetSensorValue();
                    long value = m_SensorValueExposureTime;

                    if (value < ExposuretimeRange.Min)
                        value = ExposuretimeRange.Min;
                    else if (value > ExposuretimeRange.Max)
                        value = ExposuretimeRange.Max;

                    return value;
                }
                else
                    return m_base.ExposureTime;
            }
            set
            {
                Framework.Helpers.AttributeValidation.Validate(this, ToString() + ".exposuretime", value);
                m_base.ExposureTime = value;
            }
        }

        /// <summary>
        /// Gets the capture rate is managed by sensor driver.
        /// </summary>
        public override bool Force25Fps
        {
            // Always false, so this source is never forced to 25 frames per second.
            get
            {
                // ForceFrameRate is only implicitly applied to platform analog input.
                // Should always return false, regardless of AD11 (connected Analog input port) or AD63 (connected Digital input port)
                return false;
            }
        }

        #region SC600T
        /// <summary>
        /// Chooses the sharpness bounds published as the possible values used by Validate in the
        /// Sharpness setter.
        /// </summary>
        private Framework.Helpers.Int32Range SharpnessRange
        {
            get
            {
                if (Framework.BoardInfoBoardFamily.SC600T == m_BoardFamily)
                    return ms_Android_SC600T_SharpnessRange;
                
                return ms_Default_SharpnessRange;
            }
        }

        private string SharpnessRangeStr
        {
            get { return SharpnessRange.ToString("-"); }
        }
        #endregion

        [Framework.Property(
            ComponentAttributeName = "#.sharpness",
            PossibleValues = "SharpnessRangeStr",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public virtual int Sharpness
        {
            get { return m_base.Sharpness; }
            set
            {
                Framework.Helpers.AttributeValidation.Validate(this, ToString() + ".sharpness", value);
                m_base.Sharpness = value;
            }
        }
        #endregion

        private bool IsAntiBandingModeAvailable()
        {
            // Availability is derived from SupportedImagingFeatures rather than stored, so both
            // the registration check and the default set list follow it.
            return SupportedImagingFeatures.HasFlag(Framework.ImagingFeatures.AntiBandingMode);
        }

        /// <summary>
        /// Nothing in the default configuration is adjusted for this sensor.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorBase.SensorInfo sensorInfo, VideoSensorConfiguration vsConfiguration)
        {
        }

        /// <summary>
        /// Get configuration values of video sensor from media provider destination layer (i.e.: uboot partition).
        /// </summary>
        /// <param name="valuesList">List of property values. If empty, get all config values</param>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            // A null list becomes a new dictionary, so UpdateSensorValues can pass null and
            // receive a populated result.
            if (valuesList == null)
                valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();

            // Temperature is never requested from m_base; it is removed here and refilled from the
            // thermal zone after the query, and it is dropped when no zone exists.
            if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
            {
                valuesList.Remove(MediaProviderRpcSensorConfig.TEMPERATURE);
            }

            // Gain and exposure are always requested; Dictionary.Add throws if the caller's list
            // already holds either key, so callers must not pre-fill them.
            valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
            valuesList.Add(MediaProviderRpcSensorConfig.EXPOSURE_TIME, null);

            m_base.GetStatusFromDestination(valuesList);

            // The zone reading is multiplied by 1000 and truncated to an int, for example 45.5
            // becomes 45500; UpdateSensorValues divides by 1000 to recover it.
            if (m_SensorThermalZone != null)
                valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, (int)(m_SensorThermalZone.Temperature * 1000.0));
        }

        /// <summary>
        /// Set configuration values to video sensor source in media provider destination layer (i.e.: uboot). Set values that are not null or empty
        /// </summary>
        /// <param name="propNameList">PropertyNameList holding the properties to be updated. Default values if not specified.</param>
        public override void SetConfigToDestination(Framework.PropertyNameList propNameList)
        {
            // A null list means a full resend: m_base's command cache is cleared first, and then
            // the default property set is built.
            if (propNameList == null)
            {
                m_base.CacheCommandClear();

                // By default, update a set of properties
                propNameList = new Framework.PropertyNameList();

                propNameList.AddPropertyName("ManagedCaptureRate");
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("GainLevel");
                propNameList.AddPropertyName("ExposureTime");
                propNameList.AddPropertyName("BoostGainLevel");
                propNameList.AddPropertyName("Sharpness");
                propNameList.AddPropertyName("NoiseReductionMode");

                if (IsAntiBandingModeAvailable())
                    propNameList.AddPropertyName("AntiBandingMode");
            }

            // This tests the current AutomaticExposure value, so it applies whenever
            // AutomaticExposure is in the list while the mode is already manual.
            if(propNameList["AutomaticExposure"] != null && AutomaticExposure == ExposureMode.manual)
            {
                // If AE is being set to manual, we must ensure gainlevel and exposuretime are passed
                // as well, otherwise the sensor might stay in automatic mode. If they were already in
                // the list, they will be overwritten with the same value.
                if (propNameList["GainLevel"] == null)
                    propNameList.AddPropertyName("GainLevel");

                if (propNameList["ExposureTime"] == null)
                    propNameList.AddPropertyName("ExposureTime");
            }
            
            // The final list, including any added gain and exposure names, is passed to m_base.
            m_base.SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Services Reset API for the video sensor - NOT IMPLEMENTED.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Changes the analog input channel based check rate.
        /// </summary>
        /// <param name="enable">True to use slow check rate (8 fps) for ultra low light video source. False to use full check rate.</param>
        public override void SlowCapture(bool enable)
        {
            // Only ManagedCaptureRate is pushed; for example, SlowCapture(true) stores 8, and the
            // resend lets the destination pick up the new rate.
            m_base.SlowCapRate = enable ? SLOW_CAPTURE_RATE : -1;
            Framework.PropertyNameList propNames = new Framework.PropertyNameList();
            propNames.AddPropertyName("ManagedCaptureRate");
            SetConfigToDestination(propNames);
        }

        /// <summary>
        /// Handles changes of the Health or Temperature condition only; other condition types are
        /// ignored.
        /// </summary>
        public void UpdateThreatLevel(Framework.HealthConditionType type, Framework.HealthCondition oldHealthCondition, Framework.HealthCondition newHealthCondition, Framework.EventManagerArgs args)
        {
            if (type == Ion.Framework.HealthConditionType.Health || type == Ion.Framework.HealthConditionType.Temperature)
            {
                // When the event does not report overheating, the capture rate and sensor format
                // are resent; a null "overheat" value converts to false and also triggers the
                // resend.
                if (!Convert.ToBoolean(args["overheat"]))
                {
                    Framework.PropertyNameList propNames = new Framework.PropertyNameList();
                    propNames.AddPropertyName("ManagedCaptureRate");
                    propNames.AddPropertyName("SensorFormat");
                    SetConfigToDestination(propNames);
                }
            }
        }

        public void UpdateAutoLowLight(bool ambientLightChanged)
        {
            // The rate is resent only when the ambient light actually changed.
            if (ambientLightChanged)
            {
                Framework.PropertyNameList propNames = new Framework.PropertyNameList();
                propNames.AddPropertyName("ManagedCaptureRate");
                SetConfigToDestination(propNames);
            }
        }

        /// <summary>
        /// Update the local sensor page with latest sensor values
        /// </summary>
        protected override void UpdateSensorValues()
        {
            // Polling is skipped entirely in the emulator, so the cached gain and exposure stay at
            // their defaults of 0.
            if (Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (!IsAlive || m_Disposed)
                return;

            try
            {
                // Passing null makes GetConfigFromDestination build a new dictionary holding gain,
                // exposure and, when a zone exists, temperature.
                Dictionary<MediaProviderRpcSensorConfig, object> results = null;

                // Do the query within a lock. This is to prevent Set requests from
                // being inserted between a return and Update request.
                lock (this)
                {
                    GetConfigFromDestination(ref results);
                    // The timestamp is taken inside the lock, so it matches the moment of this
                    // query.
                    m_VolatileValueTs = DateTime.UtcNow;
                }

                // Update the temperature
                if (m_SensorThermalZone != null)
                    m_base.Temperature = Convert.ToDouble(results[MediaProviderRpcSensorConfig.TEMPERATURE]) / 1000.0;

                // Convert.ToInt32 of a null entry yields 0, so a gain the destination left unset
                // is cached as 0 and read back as 1 after clamping.
                m_SensorValueGainLevel = Convert.ToInt32(results[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
                m_SensorValueExposureTime = Convert.ToInt64(results[MediaProviderRpcSensorConfig.EXPOSURE_TIME]);
            }
            catch (Exception e)
            {
                // Any failure is logged rather than rethrown; fields assigned before the failure
                // keep their new values, and the rest keep those of the previous poll.
                Framework.Logging.IonLogger.GetInstance().Log(TraceModule.MEDIAPR, TraceLevel.TRACE_STDERROR, "UpdateSensorValues: {0}", e.ToString());
            }
        }
    }
}
