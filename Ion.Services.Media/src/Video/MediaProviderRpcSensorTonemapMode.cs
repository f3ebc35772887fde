/*
 * Tone mapping is either AUTO at 0 or MANUAL at 1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorTonemapMode
    {
        AUTO        = 0,
        MANUAL      = 1
    };
}
