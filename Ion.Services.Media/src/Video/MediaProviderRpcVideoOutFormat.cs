/*
 * FORMAT_INVALID is -1. The usable output formats count up by declaration order, from FORMAT_NTSC
 * at 0 to FORMAT_1080p25 at 9.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcVideoOutFormat
    {
        FORMAT_INVALID = -1,
        FORMAT_NTSC = 0,
        FORMAT_PAL,
        FORMAT_720p50,
        FORMAT_720p60,
        FORMAT_1080i50,
        FORMAT_1080i60,
        FORMAT_1080p50,
        FORMAT_1080p60,
        FORMAT_1080p30,
        FORMAT_1080p25
    };
}
