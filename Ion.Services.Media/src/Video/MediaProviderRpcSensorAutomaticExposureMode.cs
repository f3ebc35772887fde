/*
 * Automatic exposure modes numbered by declaration order, from AUTO at 0 up to EXPOSURE at 12.
 */
namespace Ion.Services.Media.Video
{
    /** @brief Automatic exposure modes. */
    public enum MediaProviderRpcSensorAutomaticExposureMode
    {
        AUTO = 0,
        SHUTTER,
        IRIS,
        MANUAL,
        BRIGHT,
        GAIN,
        AUTO_IR1,
        AUTO_IR2,
        AUTO_PLUS,
        AUTO_PLUS_IR1,
        AUTO_PLUS_IR2,
        AUTO_PLUS_IR3,
        EXPOSURE
    }
}
