/*
 * Defines VideoSensorSonyFcbEv7100 on top of VideoSensorSonyFcbEh6300. It introduces the defog,
 * wide dynamic range brightness, noise reduction and high sensitivity properties that later
 * classes in this folder inherit. Each property carries a PropertyAttribute giving its component
 * name, its service names and, for the integer ones, a declared range. The getters return fixed
 * values and the setters drop their input. Ev5500 and Ev7500 derive from it directly, and Ev7520
 * derives through Ev7500; they replace the feature list or the possible values.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv7100 : VideoSensorSonyFcbEh6300
    {
        #region Constructor(s)
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv7100()
        {
            
        }
       #endregion Constructor(s) //
        #region Public Properties
        /// <summary>
        /// Every listed flag is true. Defog and ImageStabilization are not listed, so they keep the
        /// initializer's defaults. Each call allocates a new object.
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
                    ShutterMode = true,
                    ShutterSpeed = true,
                    NoiseReduction = true,
                    HighSensitivity = true,
                    AntiHalationMode = true,
                    WhiteBalanceRGain = true,
                    WhiteBalanceBGain = true,
                    WideDynamicRangeLevel = true,
                    LaserOutput = true,
                    ImageFlip = true,
                    ImageNegative = true
                };
            }
        }

        /// <summary>
        /// Null, so no sensor format choices are advertised.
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
        /// The attribute names DefogPossibleValues by string and marks that list as dynamic, so
        /// renaming the property breaks the link without a compile error. The getter returns null
        /// and the setter discards the value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defog",
        PossibleValues = "DefogPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media",
        ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual string Defog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Target of the Defog attribute's PossibleValues string. It returns null here and is
        /// overridden by VideoSensorSonyFcbEv7520.
        /// </summary>
        public virtual string DefogPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Null, so no wide dynamic range choices are listed.
        /// </summary>
        public override string WideDynamicRangePossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The attribute declares a range of 0 to 6. The getter returns 0, the lower bound, and the
        /// setter drops writes, so no range check happens in this class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.wdbrightlevel",
            MinValue = 0, MaxValue = 6,
            ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int WDBrightLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Declared range 0 to 3; reads 0 and ignores writes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.wdbrightcompensation",
            MinValue = 0, MaxValue = 3,
            ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int WDBrightCompensation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Declared range 0 to 2; reads 0, the lower bound, whatever was last written.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.wdbrightcompensationlevel",
            MinValue = 0, MaxValue = 2,
            ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int WDBrightCompensationLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Declared range 0 to 5; the value read is always 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.noisereduction",
            MinValue = 0, MaxValue = 5,
            ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int NoiseReduction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Reads true even after false is written, because the setter has no body.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.highsensitivity",
            ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media",
        ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool HighSensitivity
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
        /// Empty override; nothing in propNameList is applied and the Eh6300 path is not called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {

		}
        #endregion Public Methods // 
    }
}
