/*
 * Defines VideoSensorSonyFcbEs8230 on top of VideoSensorSonyFcbEv7520 with a narrow capability
 * set: only picture and exposure flags such as Defog, Brightness, ShutterSpeed and
 * ImageStabilization are enabled. Every possible-values property returns null.
 * SetConfigToDestination and UpdateDefaultConfiguration do nothing, and GetShutterSpeedDic yields
 * null. The subclass VideoSensorSonyFcbEr8530 replaces the feature list again, so edits to the
 * list here do not reach that class.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEs8230 : VideoSensorSonyFcbEv7520
    {
        #region Constructor(s)

        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEs8230()
        {
            
        }
       #endregion Constructor(s) //

        #region Public Properties
        /// <summary>
        /// Sets each listed flag explicitly, most to false, so those names don't depend on the
        /// initializer's defaults. Nine are true: Defog, Brightness, Sharpness, ShutterMode,
        /// ShutterSpeed, NoiseReduction, HighSensitivity, AntiHalationMode and ImageStabilization.
        /// A new object is returned on each call.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new ImagingFeatures()
                {
                    BulbMode = false,
                    BlueSkyMode = false,
                    LightSuppressor = false,
                    ShutterSeepdAngle = false,
                    IrisMode = false,
                    BrightMode = false,
                    BrightLevel = false,
                    WhiteBalanceIndoorTrigger = false,
                    WhiteBalanceOutdoorTrigger = false,
                    DayNight = false,
                    IRCutFilter = false,
                    SkinTone = false,
                    WideDynamicRange = false,
                    GainLimit = false,
                    BacklightCompensation = false,
                    Gain = false,
                    WhiteBalance = false,
                    WhiteBalanceDefault = false,
                    Focus = false,
                    ZoomSpeed = false,
                    ZoomPosition = false,
                    TempRestore = false,
                    WiperMode = false,
                    WiperSpeed = false,
                    WiperInterval = false,
                    WiperIntervalTime = false,
                    Infrared = false,
                    Defog = true,
                    Brightness = true,
                    Sharpness = true,
                    ShutterMode = true,
                    ShutterSpeed = true,
                    NoiseReduction = true,
                    HighSensitivity = true,
                    AntiHalationMode = true,
                    ShutterMaxSpeed = false,
                    WhiteBalanceRGain = false,
                    WhiteBalanceBGain = false,
                    WideDynamicRangeLevel = false,
                    LaserOutput = false,
                    ImageStabilization = true,
                    ImageFlip = false,
                    ImageNegative = false    
                };
            }
        }

        /// <summary>
        /// Returns null, so this model advertises no sensor format choices. The three overrides
        /// below do the same for wide dynamic range, gain and gain limit.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public override string WideDynamicRangePossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public override string GainPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public override string GainLimitPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        #endregion

        #region Private Methods
        #endregion Private Methods //

        #region Public Methods

        /// <summary>
        /// This is a property override even though it sits in the Public Methods region; it returns
        /// null, as does BrightLevelPossibleValues below.
        /// </summary>
        public override string IrisLevelPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        public override string BrightLevelPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Empty override; the listed properties are not pushed anywhere and the base path is not
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        #endregion Public Methods // 
        /// <summary>
        /// Static, so it cannot override anything; it returns with vsConfiguration unchanged,
        /// whatever the argument is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
        }
        /// <summary>
        /// Returns null for every Format, including null or empty, so callers get null rather than
        /// an empty dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            return null;
        }
    }
}
