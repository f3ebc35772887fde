/*
 * Exposes one camera sensor's imaging settings as attribute-described properties, validates most
 * writes through AttributeValidation, and keeps the values in the m_base object handed to the base
 * class. Subclasses supply the gain, exposure-time and sharpness ranges and the automatic-exposure
 * choices, picking from the paired static ranges below. The constructor registers the properties,
 * some behind board or feature checks, and computes the first tonemap curve. Changing a tonemap
 * parameter rebuilds the curve, and SetConfigToDestination adds dependent property names before
 * pushing the list. UpdateSensorValues reads back gain and exposure time, which the getters clamp
 * and report while automatic exposure is off.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    internal abstract class VideoSensorOmnivisionOv12a10Common : VideoSensorCommon
    {
        /// <summary>
        /// Number of points requested from TonemapHelper.ComputeTonemap whenever UpdateTonemapCurve
        /// rebuilds TonemapCurve.
        /// </summary>
        protected const int TONEMAP_POINTS = 64;

        #region Static

        /// <summary>
        /// Static, so one list is shared by every instance of every subclass; it starts empty and
        /// is handed to the base constructor as the supported PTZ command set.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>();

        /// <summary>
        /// Each setting has a Percept range and a RennedorMicro range; being protected static, they
        /// let a subclass return the matching pair from GainLevelRange, ExposuretimeRange and
        /// SharpnessRangeStr.
        /// </summary>
        protected static readonly Int32Range ms_PerceptSharpnessRange = new Int32Range()
        {
            Min = 0,
            Max = 36
        };

        protected static readonly Int32Range ms_RennedorMicroSharpnessRange = new Int32Range()
        {
            Min = 0,
            Max = 6
        };

        /// <summary>
        /// If returned from ExposuretimeRange, these bounds are in the nanoseconds declared on
        /// ExposureTime: 9,856 ns up to 100,000,000 ns, which is 0.1 s.
        /// </summary>
        protected static readonly Int64Range ms_PerceptExposureTimeRange = new Int64Range()
        {
            Min = 9856L,
            Max = 100000000L
        };

        protected static readonly Int64Range ms_RennedorMicroExposureTimeRange = new Int64Range()
        {
            Min = 10000L,
            Max = 33000000L
        };

        /// <summary>
        /// 23.25 * 1000 truncates to 23250, so this range is 1..23250.
        /// </summary>
        protected static readonly Int32Range ms_PerceptGainLevelRange = new Int32Range()
        {
            Min = 1,
            Max = (int)(23.25 * 1000)
        };

        /// <summary>
        /// 3.20 * 1000 is cast to int, giving 3200, so the range is 100..3200.
        /// </summary>
        protected static readonly Int32Range ms_RennedorMicroGainLevelRange = new Int32Range()
        {
            Min = 100,
            Max = (int)(3.20 * 1000)
        };
        #endregion

        #region Common

        /// <summary>
        /// The attributes below name these abstract properties as dynamic PossibleValues, so each
        /// subclass decides what the validator accepts.
        /// </summary>
        public abstract string AutomaticExposurePossibleValues { get; }
        public abstract Int32Range GainLevelRange { get; }
        public abstract Int64Range ExposuretimeRange { get; }
        public abstract string SharpnessRangeStr { get; }
        /// <summary>
        /// Read only by UpdateSensorValues, where it decides whether UpdateTemperatureValue runs;
        /// it is not assigned in this class.
        /// </summary>
        protected bool m_HasTemperature;
        protected bool m_HasAutoLowLight;
        /// <summary>
        /// Used as SlowCapRate while slow capture is on, and returned by SourceFrameRate in that
        /// state.
        /// </summary>
        protected const int SLOW_CAPTURE_RATE = 8;
        /// <summary>
        /// Last gain and exposure time read back by UpdateSensorValues; the GainLevel and
        /// ExposureTime getters use them when automatic exposure is off.
        /// </summary>
        protected int m_SensorValueGainLevel;
        protected Int64 m_SensorValueExposureTime;
        /// <summary>
        /// Set by Dispose and checked by UpdateSensorValues, so readback stops once the object is
        /// disposed.
        /// </summary>
        protected bool m_Disposed;
        /// <summary>
        /// Resolved once in the constructor from the input's BoardId; IsWhiteBalanceAvailable and
        /// IsToneMapAvailable both depend on it.
        /// </summary>
        protected BoardInfoBoardType m_BoardType;
     
        #endregion

        #region Lifecycle
        public VideoSensorOmnivisionOv12a10Common(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands)
        {
            // The board type is resolved before the registrations below, so the availability
            // checks passed to them see it whenever they are evaluated.
            m_BoardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)videoSensorBase.ReferencedVideoInput().BoardId);
            AddPropertyRegInfo("ManagedCaptureRate");
            AddPropertyRegInfo("Force25Fps");
            AddPropertyRegInfo("Sharpness");
            AddPropertyRegInfo("GainLevel");
            AddPropertyRegInfo("ExposureTime");
            AddPropertyRegInfo("AutomaticExposure");
            AddPropertyRegInfo("BoostGainLevel");
            AddPropertyRegInfo("NoiseReductionMode");
            // These registrations carry the same availability checks that SetConfigToDestination
            // uses when it builds the full property list.
            AddPropertyRegInfo("AntiBandingMode", () => IsAntiBandingModeAvailable());
            AddPropertyRegInfo("WhiteBalance", () => IsWhiteBalanceAvailable());
            AddPropertyRegInfo("AEExposureCompensation", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapMode", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapShadowContrast", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapHighlightContrast", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapBlackPoint", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapWhitePoint", () => IsToneMapAvailable());
            AddPropertyRegInfo("TonemapBrightness", () => IsToneMapAvailable());
            AddPropertyRegInfo("Fov");
            //force update tonemap curve
            UpdateTonemapCurve();

            // Re-applies the stored value through the setter below, which also informs
            // AutoLowLightManager and refreshes the input's source framerate.
            Force25Fps = m_base.Force25Fps;
        }

        public override void Dispose()
        {
            base.Dispose();
            m_Disposed = true;

            // The board type here comes from BOARD_ID_JURASSIC rather than this input's BoardId.
            // On CONNECT or TALOS boards, UpdateThreatLevel is detached from health-check events
            // and AutoLowLightManager gets a false status.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_ID_JURASSIC);
            if (boardType == BoardInfoBoardType.CONNECT || boardType == BoardInfoBoardType.TALOS)
            {
                HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;
                AutoLowLightManager.GetInstance().UpdateStatus(false);
            }
        }
        #endregion

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                // Casting 0 to the flags enum reports that no imaging move options are supported.
                return (ImagingMoveOptions)0;
            }
        }

        public override double SourceFrameRate
        {
            get
            {
                // A SlowCapRate of -1 means normal capture. For example, Force25Fps true with -1
                // gives 25, false with -1 gives 30, and any other SlowCapRate gives 8 whatever
                // Force25Fps holds.
                if (Force25Fps)
                    return (-1 == m_base.SlowCapRate ? 25 : SLOW_CAPTURE_RATE);
                return (-1 == m_base.SlowCapRate ? 30 : SLOW_CAPTURE_RATE);
            }
        }
        #region Attributes

        [PropertyAttribute(ComponentAttributeName = "#.noisereductionmode", PossibleValues = "fast,off",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual string NoiseReductionMode
        {
            get { return m_base.NoiseReductionMode; }
            set
            {
                // The value is checked against the attribute's "fast,off" before it is stored; the
                // key is built from ComponentName plus the attribute suffix.
                AttributeValidation.Validate(this, ComponentName + ".noisereductionmode", value);
                m_base.NoiseReductionMode = value;
            }
        }
        [PropertyAttribute(ComponentAttributeName = "#.antibandingmode", IsAttributeActiveProperty = "IsAntiBandingModeAvailable", PossibleValues = "off,50hz,60hz,auto",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual string AntiBandingMode
        {
            get { return m_base.AntiBandingMode; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".antibandingmode", value);
                m_base.AntiBandingMode = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedcapturerate", MeasuringUnit = "Hz", ReadOnly = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int ManagedCaptureRate
        {
            // Read-only mirror of the capture rate. SlowCapture and UpdateThreatLevel push this
            // name so a changed SlowCapRate reaches the hardware.
            get { return m_base.CaptureRateInternal; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public override ExposureMode AutomaticExposure
        {
            get { return m_base.AutomaticExposure; }
            // Stored without validation. In manual mode, SetConfigToDestination adds GainLevel and
            // ExposureTime whenever this name is pushed.
            set { m_base.AutomaticExposure = value; }
        }

        /// <summary>
        /// Gives the gainlevel attribute its dynamic PossibleValues, formatted from the subclass
        /// range with "-" as the separator.
        /// </summary>
        public string GainLevelRangeStr { get { return GainLevelRange.ToString("-"); } }
        [PropertyAttribute(ComponentAttributeName = "#.gainlevel", ReadOnly = false, PossibleValues = "GainLevelRangeStr",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public int GainLevel
        {
            get {
                // With automatic exposure off, the getter reports the value read from the sensor,
                // clamped to GainLevelRange. For example, with range 100..3200, a reading of 3500
                // returns 3200 and 50 returns 100. In any other mode it returns the stored
                // setting.
                if (m_base.AutomaticExposure == ExposureMode.off)
                {
                    GetSensorValue();
                    int sensorValue = m_SensorValueGainLevel;
                    if (sensorValue < GainLevelRange.Min)
                    {
                        sensorValue = GainLevelRange.Min;
                    }
                    else if (sensorValue > GainLevelRange.Max)
                    {
                        sensorValue = GainLevelRange.Max;
                    }
                    return sensorValue;
                }
                return m_base.GainLevel;
            }
            set
            {
                // The validation key here is built from ToString(), as in ExposureTime and
                // Sharpness; the other setters use ComponentName.
                AttributeValidation.Validate(this, this.ToString() + ".gainlevel", value);
                m_base.GainLevel = value;
            }
        }

        /// <summary>
        /// MaxValue works out to 3199 (3 * 1000 + 199), so the attribute allows 100..3199; the
        /// setter itself stores without calling AttributeValidation.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.boostgainlevel", ReadOnly = false,
            MinValue = 100,
            MaxValue = 3 * 1000 + 199,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public int BoostGainLevel
        {
            get { return m_base.BoostGainLevel; }
            set { m_base.BoostGainLevel = value; }
        }

        public string ExposuretimeRangeStr { get { return ExposuretimeRange.ToString("-"); } }
        [PropertyAttribute(ComponentAttributeName = "#.exposuretime", ReadOnly = false, MeasuringUnit = "ns", PossibleValues = "ExposuretimeRangeStr",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public Int64 ExposureTime
        {
            get {
                // Same clamp as GainLevel, using ExposuretimeRange. With 10,000..33,000,000, a
                // reading of 40,000,000 ns returns 33,000,000.
                if (m_base.AutomaticExposure == ExposureMode.off)
                {
                    GetSensorValue();
                    Int64 sensorValue = m_SensorValueExposureTime;
                    if (sensorValue < ExposuretimeRange.Min)
                    {
                        sensorValue = ExposuretimeRange.Min;
                    }
                    else if (sensorValue > ExposuretimeRange.Max)
                    {
                        sensorValue = ExposuretimeRange.Max;
                    }
                    return sensorValue;
                }

                return m_base.ExposureTime;
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".exposuretime", value);
                m_base.ExposureTime = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autolowlight", ReadOnly = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public bool AutoLowLight
        {
            get { return m_base.AutoLowLight; }
            set
            {
                // The value is stored first, then AutoLowLightManager is told of the new state.
                m_base.AutoLowLight = value;
                AutoLowLightManager.GetInstance().UpdateStatus(value);
            }
        }
        
        [PropertyAttribute(ComponentAttributeName = "#.force25fps", ReadOnly = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public override bool Force25Fps
        {
            get { return m_base.Force25Fps; }
            set
            { 
                // The refresh runs after the value is stored, so SourceFrameRate, which reads
                // m_base.Force25Fps, already reflects the new choice when the input recomputes its
                // framerate.
                AutoLowLightManager.GetInstance().Force25Fps = value;
                m_base.Force25Fps = value;
                m_base.ReferencedVideoInput().RefreshVideoSourceFramerate();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sharpness", PossibleValues = "SharpnessRangeStr",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int Sharpness
        {
            get { return m_base.Sharpness; }
            set
            {
                // The accepted range comes from the subclass's SharpnessRangeStr, for example
                // 0..36 or 0..6 with the static ranges above.
                AttributeValidation.Validate(this, this.ToString() + ".sharpness", value);
                m_base.Sharpness = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.whitebalance", PossibleValues = "WhiteBalancePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual string WhiteBalance
        {
            get { return m_base.WhiteBalance; }
            set
            {
                // Allowed values come from WhiteBalancePossibleValues. The property is registered
                // as available only when IsWhiteBalanceAvailable is true, which means on TALOS
                // boards only.
                AttributeValidation.Validate(this, ComponentName + ".whitebalance", value);
                m_base.WhiteBalance = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.aeexposurecompensation", ReadOnly = false,
            MinValue = -12,
            MaxValue = 12,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int AEExposureCompensation
        {
            get { return m_base.AEExposureCompensation; }
            set
            {
                // Validated against the attribute's -12..12 before being stored.
                AttributeValidation.Validate(this, ComponentName + ".aeexposurecompensation", value);
                m_base.AEExposureCompensation = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemapmode", ReadOnly = false, PossibleValues = "TonemapModePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual string TonemapMode
        {
            get { return m_base.TonemapMode; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemapmode", value);
                m_base.TonemapMode = value;
            }
        }

        /// <summary>
        /// Has no attribute of its own. UpdateTonemapCurve writes it, and SetConfigToDestination
        /// pushes it by the name "TonemapCurve".
        /// </summary>
        public virtual float[] TonemapCurve
        {
            get { return m_base.TonemapCurve; }
            set { m_base.TonemapCurve = value; }
        }

        public virtual string TonemapModePossibleValues
        {
            get { return "auto,manual"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemapshadowcontrast", ReadOnly = false,
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int TonemapShadowContrast
        {
            get { return m_base.TonemapShadowContrast; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemapshadowcontrast", value);
                // The curve is recomputed only when the value actually changes, and only after the
                // new value is stored, because UpdateTonemapCurve reads all five parameters back
                // through their getters. Hardware sees the change when this name is pushed and
                // SetConfigToDestination adds TonemapCurve.
                if (m_base.TonemapShadowContrast != value)
                {
                    m_base.TonemapShadowContrast = value;
                    UpdateTonemapCurve();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemaphighlightcontrast", ReadOnly = false,
           MinValue = 0,
           MaxValue = 100,
           ReadAccess = IonRole.User,
           WriteAccess = IonRole.User,
           ServiceName = "VideoInputManagerService",
           HttpServiceName = "media")]
        public virtual int TonemapHighlightContrast
        {
            get { return m_base.TonemapHighlightContrast; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemaphighlightcontrast", value);
                // Same store-then-recompute-on-change pattern as TonemapShadowContrast.
                if (m_base.TonemapHighlightContrast != value)
                {
                    m_base.TonemapHighlightContrast = value;
                    UpdateTonemapCurve();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemapblackpoint", ReadOnly = false,
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int TonemapBlackPoint
        {
            get { return m_base.TonemapBlackPoint; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemapblackpoint", value);
                // Same store-then-recompute-on-change pattern; 0..100 is enforced by validation
                // first.
                if (m_base.TonemapBlackPoint != value)
                {
                    m_base.TonemapBlackPoint = value;
                    UpdateTonemapCurve();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemapwhitepoint", ReadOnly = false,
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int TonemapWhitePoint
        {
            get { return m_base.TonemapWhitePoint; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemapwhitepoint", value);
                // Same pattern; an unchanged value passes validation and does nothing more.
                if (m_base.TonemapWhitePoint != value)
                {
                    m_base.TonemapWhitePoint = value;
                    UpdateTonemapCurve();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tonemapbrightness", ReadOnly = false,
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media")]
        public virtual int TonemapBrightness
        {
            get { return m_base.TonemapBrightness; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".tonemapbrightness", value);
                // Same pattern; the new brightness feeds the next ComputeTonemap call.
                if (m_base.TonemapBrightness != value)
                {
                    m_base.TonemapBrightness = value;
                    UpdateTonemapCurve();
                }
            }
        }

        public virtual string WhiteBalancePossibleValues
        {
            get { return "auto,shade,incandescent,neutralfluo,warmfluo,outdoorclear,outdoorcloudy,twilight"; }
        }

        public override double Fov
        {
            get
            {
                // Reports twice 93.5, that is 187.
                return 2 * 93.5;
            }
        }

        #endregion

        #region Public mehods
       
        public bool IsWhiteBalanceAvailable()
        {
            bool res = false;
            // True only on TALOS boards, the exact opposite of IsToneMapAvailable, so every board
            // gets either white balance or tonemap controls but never both.
            if (m_BoardType == BoardInfoBoardType.TALOS)
                res = true;
            return res;
        }
        
        public bool IsAntiBandingModeAvailable()
        {
            // Depends on the ANTIBANDINGMODE flag in the base class's SupportedImagingFeatures,
            // not on the board type.
            return SupportedImagingFeatures.HasFlag(ImagingFeatures.ANTIBANDINGMODE);
        }
        
        public bool IsToneMapAvailable()
        {
            bool res = true;
            if (m_BoardType == BoardInfoBoardType.TALOS)
                res = false;
            return res;
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            if (null == propNameList)
            {
                // force a writing to hardware (without reading back from hardware because we don't want to change the slow capture rate)
                // with all settings (in case the last writing failed or we reverted back from slow capturing to normal capture)
                m_base.CacheCommandClear();

                // rebuild propname list 
                propNameList = new PropertyNameList();
                // Capture rate and sensor format lead the rebuilt list, ahead of exposure and
                // image settings.
                propNameList.AddPropertyName("ManagedCaptureRate");
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("GainLevel");
                propNameList.AddPropertyName("ExposureTime");
                propNameList.AddPropertyName("BoostGainLevel");
                propNameList.AddPropertyName("Sharpness");
                // The full list carries the computed TonemapCurve rather than the five tonemap
                // parameters it is built from.
                if (IsToneMapAvailable())
                {
                    propNameList.AddPropertyName("AEExposureCompensation");
                    propNameList.AddPropertyName("TonemapMode");
                    propNameList.AddPropertyName("TonemapCurve");
                }
                if (IsWhiteBalanceAvailable())
                    propNameList.AddPropertyName("WhiteBalance");

                propNameList.AddPropertyName("NoiseReductionMode");
                if (IsAntiBandingModeAvailable())
                    propNameList.AddPropertyName("AntiBandingMode");
            }

            //need to set gain and exp time again in manual mode
            if (null != propNameList["AutomaticExposure"] &&
                AutomaticExposure == ExposureMode.manual)
            {
                // The indexer returns null for absent names, and these checks stop duplicates. For
                // example, {AutomaticExposure} in manual mode becomes {AutomaticExposure,
                // GainLevel, ExposureTime}.
                if (null == propNameList["GainLevel"])
                {
                    propNameList.AddPropertyName("GainLevel");
                }                
                if (null == propNameList["ExposureTime"])
                {
                    propNameList.AddPropertyName("ExposureTime");
                }
            }

            // Any tonemap parameter name brings the curve along. For example, {TonemapBrightness}
            // becomes {TonemapBrightness, TonemapCurve}; on TALOS nothing is added.
            if(IsToneMapAvailable() &&
            (null != propNameList["TonemapShadowContrast"] ||
             null != propNameList["TonemapHighlightContrast"] ||
             null != propNameList["TonemapBlackPoint"] ||
             null != propNameList["TonemapWhitePoint"] ||
             null != propNameList["TonemapBrightness"]))
             {
                if (null == propNameList["TonemapCurve"])
                    propNameList.AddPropertyName("TonemapCurve");
             }

            // Only after the list has been completed is it handed to m_base.
            m_base.SetConfigToDestination(propNameList);
        }

        public override void Reset()
        {
        }

        public override void SlowCapture(bool enable)
        {
            // Enabling sets SlowCapRate to 8, so SourceFrameRate reports 8; disabling restores -1.
            // Only ManagedCaptureRate is then pushed, through this class's SetConfigToDestination.
            m_base.SlowCapRate = enable ? SLOW_CAPTURE_RATE : -1;
            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("ManagedCaptureRate");
            SetConfigToDestination(propNameList);
        }

        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            // Only temperature or combined conditions are handled, and only when args["overheat"]
            // converts to false. The list holds no exposure or tonemap names, so
            // SetConfigToDestination adds nothing to it.
            if ((type == HealthConditionType.Temperature) ||
                (type == HealthConditionType.MultipleHealthConditions))
            {
                if (!Convert.ToBoolean(args["overheat"]))
                {
                    // write all in order to revert back from slow capturing to normal capturing
                    PropertyNameList propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("ManagedCaptureRate");
                    propNameList.AddPropertyName("SensorFormat");
                    SetConfigToDestination(propNameList);
                }
            }
        }

        public void UpdateTonemapCurve()
        {
            // Reads the five parameter getters and assigns through the TonemapCurve setter. The
            // constructor and each parameter setter call this after storing their value.
            TonemapCurve = TonemapHelper.ComputeTonemap(TonemapShadowContrast, TonemapHighlightContrast, TonemapBlackPoint, TonemapWhitePoint, TonemapBrightness, TONEMAP_POINTS);
        }

        #endregion

        #region Protected methods
        protected override void UpdateSensorValues()
        {
            // No readback happens in the emulator, or when the object is no longer alive or has
            // been disposed; the last stored sensor values stay in place.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            if (!IsAlive || m_Disposed)
            {
                return;
            }

            try
            {
                Dictionary<MediaProviderRpcSensorConfig, object> values = null;
                // The readback and the m_VolatileValueTs timestamp happen together under the lock;
                // the values are parsed after it is released.
                lock (this)
                {
                    GetConfigFromDestination(ref values);

                    m_VolatileValueTs = DateTime.UtcNow;
                }

                if (m_HasTemperature)
                {
                    UpdateTemperatureValue(values);
                }

                // A missing key or a null dictionary throws here and is caught below. The previous
                // m_SensorValue fields are then kept, and a failure in UpdateTemperatureValue also
                // skips these two updates.
                m_SensorValueGainLevel = Convert.ToInt32(values[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
                m_SensorValueExposureTime = Convert.ToInt64(values[MediaProviderRpcSensorConfig.EXPOSURE_TIME]);
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.DEVICE_ACCESS, TraceLevel.WARN, "UpdateSensorValues: {0}", e.ToString());
            }
        }

        protected virtual void UpdateTemperatureValue(Dictionary<MediaProviderRpcSensorConfig, object> values)
        {
            // The raw reading is treated as hundredths, so 4250 becomes 42.5. The method is
            // virtual so a subclass can convert it differently.
            m_base.Temperature = Convert.ToInt32(values[MediaProviderRpcSensorConfig.TEMPERATURE]) / 100.0;
        }
        #endregion
    }
}
