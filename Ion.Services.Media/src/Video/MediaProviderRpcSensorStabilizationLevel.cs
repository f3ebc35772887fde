/*
 * INVALID is -1, apart from the usable levels 0 and 1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorStabilizationLevel
    {
        INVALID     = -1,
        SUPER       = 0,
        SUPER_PLUS  = 1
    };


}
