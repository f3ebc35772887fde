/*
 * Video standards: NTSC is 0 and PAL is 1 by declaration order.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcStandard
    {
        NTSC = 0,
        PAL
    };
}
