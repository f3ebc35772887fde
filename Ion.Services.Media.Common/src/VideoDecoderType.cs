/*
 * Lists six h264 decoder slots, numbered 0 to 5.
 */
namespace Ion.Services.Media.Common
{
    public enum VideoDecoderType
    {
        h264_1,
        h264_2,
        h264_3,
        h264_4,
        h264_5,
        h264_6
    }
}
