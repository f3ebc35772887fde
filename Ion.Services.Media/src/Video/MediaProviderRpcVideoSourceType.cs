/*
 * Source codec types numbered 0 to 4, so the default value 0 is h264, not unknown.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcVideoSourceType
    {
        h264,
        h265,
        mjpeg,
        mpeg,
        unknown
    };
}
