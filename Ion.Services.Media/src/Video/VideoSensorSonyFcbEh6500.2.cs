/*
 * Defines VideoSensorSonyFcbEh6500 as a subclass of VideoSensorSonyFcbEh6300 with its own
 * capability flags and an added ImageStabilization property. Every member returns a constant or
 * does nothing. The feature getter builds a fresh ImagingFeatures, ImageStabilization reads true
 * and drops writes, and SetConfigToDestination returns without using its list. No state is kept,
 * so the members can be called in any order.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEh6500 : VideoSensorSonyFcbEh6300
    {
        #region Constructor(s)
        /// <summary>
        /// An explicit static constructor, even an empty one, stops the type from being marked
        /// beforefieldinit, so the runtime initializes the type at first access rather than at an
        /// earlier point of its choosing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEh6500()
        {
            
        }
       #endregion Constructor(s) //

        #region Public Properties

        /// <summary>
        /// Replaces the base capability list with a new ImagingFeatures on each call, so a caller
        /// that edits the result leaves other callers' copies alone. This list sets
        /// ImageStabilization but not Defog or ShutterMode, which keep whatever the ImagingFeatures
        /// initializer leaves.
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
                        Brightness = true,
                        Sharpness = true,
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
        /// Declared virtual rather than override, so it opens a new virtual slot here. The getter
        /// always reports true and the setter discards the value, so writing false and then reading
        /// still yields true.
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
        /// The override has an empty body and never calls base, so whatever propNameList holds,
        /// including nothing, no property is sent anywhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
           
           
		}
        #endregion Public Methods // 
    }
}
