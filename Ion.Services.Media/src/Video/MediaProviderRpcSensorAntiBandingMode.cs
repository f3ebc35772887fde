/*
 * Anti-banding modes: OFF, fixed 50 or 60 hertz, or AUTO.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorAntiBandingMode
    {
        OFF            = 0,
        MODE_50HZ      = 1,
        MODE_60HZ      = 2,
        AUTO           = 3
    };
}
