/*
 * Defines VideoSensorSonyFcbEr8530 on top of VideoSensorSonyFcbEs8230. It replaces that class's
 * mostly disabled capability list with a broadly enabled one, while the iris and bright level
 * value lists stay null. Every member returns a constant or does nothing, so there is no shared
 * state and no required call order.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEr8530 : VideoSensorSonyFcbEs8230
    {
        /// <summary>
        /// Empty explicit static constructor; only its presence matters, because it removes
        /// beforefieldinit from the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEr8530()
        {

        }

        /// <summary>
        /// Builds a new ImagingFeatures on each call. Unlike the Es8230 base, this list enables
        /// wipers, zoom, focus, gain and white balance, and it lists Defog and ShutterMode. It
        /// omits ImageStabilization, Brightness, Sharpness and NoiseReduction, which keep the
        /// initializer's defaults.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new ImagingFeatures()
                {
                    BulbMode = true,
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
                    ShutterMode = true,
                    ShutterSpeed = true,
                    WhiteBalanceRGain = true,
                    WhiteBalanceBGain = true,
                    WideDynamicRangeLevel = true,
                    LaserOutput = true,
                    ImageFlip = true,
                    ImageNegative = true
                };
            }
        }
        #region Public Properties
#endregion

        /// <summary>
        /// Returns null, as the Es8230 base does, so no iris level choices are offered;
        /// BrightLevelPossibleValues below behaves the same way.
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
        /// Empty override that skips the base implementation, so no property named in propNameList
        /// reaches the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
        }
       
    }
}
