/*
 * Shutter states, with CLOSE as 0 and OPEN as 1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorShutterState
    {
        CLOSE   = 0,
        OPEN    = 1,
    };
}
