/*
 * Sensor noise reduction is either OFF at 0 or FAST at 1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorNoiseReductionMode
    {
        OFF                 = 0,
        FAST                = 1,
    };
}
