/*
 * Selects the video standard, NTSC or PAL; NTSC has value 0.
 */
namespace Ion.Services.Media.Video
{
    public enum StandardEnum
    {
        NTSC,
        PAL
    }
}
