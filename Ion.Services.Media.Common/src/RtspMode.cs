/*
 * Two RTSP modes; the RtspStreamMode setting defaults to the name of normal.
 */
namespace Ion.Services.Media.Common
{
    public enum RtspMode
    {
        normal,
        tunnelling
    }
}
