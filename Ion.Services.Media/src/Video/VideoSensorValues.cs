namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Sensor output formats, as the sensors publish and accept them.
    /// </summary>
    public static class SensorFormats
    {
        public const string Format1080p = "1080p";
        public const string Format1080p25 = "1080p25";
        public const string Format1080p30 = "1080p30";
        public const string Format1080p50 = "1080p50";
        public const string Format720p = "720p";
        public const string Format720p25 = "720p25";
        public const string Format720p30 = "720p30";
        public const string Format720p50 = "720p50";
    }

    /// <summary>
    /// Values of a sensor's mirror setting (lower case, as VideoSensorBase stores them).
    /// </summary>
    public static class VideoSensorMirrorValues
    {
        public const string MirrorNone = "none";
        public const string MirrorVertical = "vertical";
        public const string MirrorHorizontal = "horizontal";
        public const string MirrorBoth = "both";
    }

    /// <summary>
    /// Values of a sensor's white balance setting.
    /// </summary>
    public static class VideoSensorWhiteBalanceValues
    {
        public const string Auto = "auto";
        public const string Atw = "atw";
        public const string Manual = "manual";
        public const string Trigger = "trigger";
    }

    /// <summary>
    /// Values of a sensor's defog level.
    /// </summary>
    public static class VideoSensorDefogLevelLutValues
    {
        public const string Off = "off";
        public const string Auto = "auto";
        public const string Low = "low";
        public const string Mid = "mid";
        public const string High = "high";
    }

    /// <summary>
    /// Values of a sensor's lens type.
    /// </summary>
    public static class VideoSensorLensTypeValues
    {
        public const string Manual = "manual";
        public const string AutoDc = "autodc";
    }

    /// <summary>
    /// Values of a sensor's day/night mode.
    /// </summary>
    public static class VideoSensorDayNightModeValues
    {
        public const string Day = "day";
        public const string Night = "night";
    }
}

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Sensor formats of the OmniVision OV12A10 (see VideoSensorOmnivisionOv12a10.SensorFormatPossibleValues).
    /// </summary>
    public static class VideoSensorFormatOmnivisionOv12a10
    {
        public const string UHD_4096x3072p30 = "4096x3072p30";
    }

    /// <summary>
    /// Display texts of the sensor formats.
    /// </summary>
    public static class PlainText
    {
        public const string ms_Resolution720P = "720p";
        public const string ms_Resolution720P50 = "720p50";
    }
}

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Sensor formats of the Allied Vision Alvium 1800 C-291 ("width x height p rate").
    /// </summary>
    public static class Sensors
    {
        public const string FrameRatePostfix30 = "p30";
        public const string Alvium1800C291_1936x1472p60 = "1936x1472p60";
        public const string Alvium1800C291_1936x1472p30 = "1936x1472p30";
        public const string Alvium1800C291_1408x1056p60 = "1408x1056p60";
        public const string Alvium1800C291_1408x1056p30 = "1408x1056p30";
        public const string Alvium1800C291_1280x960p60 = "1280x960p60";
        public const string Alvium1800C291_1280x960p30 = "1280x960p30";
    }

    /// <summary>
    /// Value of the AUTO_DETECT_TYPE sensor command that asks the camera for its imaging version.
    /// </summary>
    public enum BlackflySensorType
    {
        AutoDetectImagingVersion = 0
    }
}

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Command names that VideoSensorBase.SendCommandsToDestination understands.
    /// </summary>
    internal static class OnvifPtzCommands
    {
        public const string TriggerWhiteBalance = "TriggerWhiteBalance";
    }
}
