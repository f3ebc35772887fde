/*
 * Lists six RTP transport modes, numbered 0 to 5, ending with RtpNone.
 */
namespace Ion.Services.Media.Common
{
    public enum StreamingMode
    {
        RtpUdp,
        RtpTcp,
        RtpRtsp,
        RtpHttp,
        RtpRtmp,
        RtpNone
    }
}
