namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Outcome of a video input manager step.
    /// </summary>
    internal static class VideoInputManagerConstants
    {
        public const bool SUCCEED = true;
        public const bool FAIL = false;
    }

    /// <summary>
    /// Keys of the sensor property list sent to the native layer for the imaging exposure.
    /// </summary>
    public enum MediaProviderRpcSensorPropId
    {
        ION_SENSOR_EXPOSURE_TIME = 0,
        ION_SENSOR_GAIN_LEVEL = 1,
        ION_SENSOR_AUTO_EXPOSURE = 2
    }

    /// <summary>
    /// Mirror of a sensor image, in the encoder's mirror order.
    /// </summary>
    public enum MediaProviderRpcSensorMirrorMode
    {
        NONE = 0,
        VERTICAL = 1,
        HORIZONTAL = 2,
        BOTH = 3
    }

    /// <summary>
    /// Size of an input text string.
    /// </summary>
    public enum MediaProviderRpcInputTextSize
    {
        SMALL = 0,
        MEDIUM = 1,
        LARGE = 2
    }
}
