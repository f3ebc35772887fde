/*
 * Defines VideoSensorSonyFcbEv7520a on top of VideoSensorSonyFcbEv7520. It differs in a capability
 * list that disables bulb mode and in reporting no automatic exposure choices.
 * SetConfigToDestination is empty, so this model applies no settings through that path.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv7520a : VideoSensorSonyFcbEv7520
    {
        #region Constructor(s)
        /// <summary>
        /// Empty static constructor; its presence alone removes beforefieldinit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv7520a()
        {
            
        }
       #endregion Constructor(s) //
        /// <summary>
        /// Same flags as the Ev7500 list except that BulbMode is false and WhiteBalanceBGain is
        /// true again, so both the R and B gain flags are advertised. A new instance is returned on
        /// each call.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new ImagingFeatures()
                {
                    BulbMode = false,
                    DayNight = true,
                    IRCutFilter = true,
                    SkinTone = true,
                    BlueSkyMode = true,
                    LightSuppressor = true,
                    WideDynamicRange = true,
                    GainLimit = true,
                    BacklightCompensation = true,
                    Gain = true,
                    WhiteBalance = true,
                    WhiteBalanceDefault = true,
                    Focus = true,
                    ZoomSpeed = true,
                    ZoomPosition = true,
                    TempRestore = true,
                    WiperMode = true,
                    WiperSpeed = true,
                    WiperInterval = true,
                    WiperIntervalTime = true,
                    Infrared = true,
                    Defog = true,
                    Brightness = true,
                    Sharpness = true,
                    ShutterMode = true,
                    ShutterSpeed = true,
                    NoiseReduction = true,
                    HighSensitivity = true,
                    AntiHalationMode = true,
                    WhiteBalanceRGain = true,
                    WhiteBalanceBGain = true,
                    WideDynamicRangeLevel = true,
                    LaserOutput = true,
                    ImageStabilization = true,
                    ImageFlip = true,
                    ImageNegative = true
                };
            }
        }

        /// <summary>
        /// Returns null while overriding a member from higher in the chain, so no automatic
        /// exposure choices are offered.
        /// </summary>
        public override string AutomaticExposurePossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        #region Public Methods

        /// <summary>
        /// Empty override; propNameList is ignored and no base implementation runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        #endregion Public Methods // 
    }
}
