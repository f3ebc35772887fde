/*
 * Defines VideoSensorSonyFcbEv7500 on top of VideoSensorSonyFcbEv7100. It adds Defog and
 * ImageStabilization to the capability list and clears the WhiteBalanceBGain flag. It declares an
 * ImageStabilization property that always reads true and an empty SetConfigToDestination.
 * VideoSensorSonyFcbEv7520 and Ev7520a build on it.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv7500 : VideoSensorSonyFcbEv7100
    {
        #region Constructor(s)

        /// <summary>
        /// Empty static constructor; only its presence matters, since it removes beforefieldinit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv7500()
        {
            
        }
       #endregion Constructor(s) //
        #region Public Properties
        public override ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The Ev7100 list plus Defog and ImageStabilization, except that WhiteBalanceBGain
                // is false while WhiteBalanceRGain stays true, so the R gain flag is advertised
                // without the B gain flag. A new object is returned on each call.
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
                    Brightness = true,
                    Sharpness = true,
                    ShutterMode = true,
                    ShutterSpeed = true,
                    NoiseReduction = true,
                    HighSensitivity = true,
                    AntiHalationMode = true,
                    WhiteBalanceRGain = true,
                    WhiteBalanceBGain = false,
                    WideDynamicRangeLevel = true,
                    LaserOutput = true,
                    ImageStabilization = true,
                    ImageFlip = true,
                    ImageNegative = true
                };
            }
        }
        /// <summary>
        /// Virtual, not override, so it starts a new slot that subclasses can override. It reads
        /// true and drops writes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.imagestabilization",
        ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media",
        ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool ImageStabilization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        #endregion
        #region Private Methods
        #endregion Private Methods //
        #region Public Methods
        /// <summary>
        /// Empty; propNameList is ignored and the Ev7100 override is not called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {

        }
        #endregion Public Methods // 
    }
}
