/*
 * Wide dynamic range modes OFF, ON and VE_ON, valued 0 to 2.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorWideDynamicRangeMode
    {
        OFF     = 0,
        ON      = 1,
        VE_ON   = 2
    }
}
