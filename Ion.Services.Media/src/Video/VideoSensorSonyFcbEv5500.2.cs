/*
 * Defines VideoSensorSonyFcbEv5500 on top of VideoSensorSonyFcbEv7100. Its capability list is
 * fully enabled and includes Defog and ImageStabilization, which the base list leaves unset. It
 * adds an ImageStabilization property that always reads true, reports no sensor format choices,
 * and turns SetConfigToDestination into a no-op. VideoSensorSonyFcbEv5300 inherits all of this
 * unchanged.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv5500 : VideoSensorSonyFcbEv7100
    {
        #region Constructor(s)

        /// <summary>
        /// Empty static constructor; it matters only because it removes beforefieldinit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv5500()
        {

       }
       #endregion Constructor(s) //
        #region Public Properties

        /// <summary>
        /// Matches the Ev7100 list and adds Defog and ImageStabilization, every flag true. Each
        /// call allocates a new instance, so callers never share one.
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
        /// Null, as in Ev7100, so no sensor format choices are advertised.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// A new virtual property, not an override. It reads true regardless of writes, which the
        /// empty setter discards.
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
        /// Empty override, so the Ev7100 implementation is never reached and propNameList is
        /// ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
           
		}
        #endregion Public Methods // 
    }
}
