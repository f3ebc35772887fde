/*
 * Lists two AAC codec variants, LD and LC, numbered 0 and 1.
 */
namespace Ion.Services.Media.Common
{
    public enum AudioCodecAACType
    {
        LD,
        LC
    }
}
