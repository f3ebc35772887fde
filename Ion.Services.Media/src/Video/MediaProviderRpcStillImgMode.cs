/*
 * Declares three explicit integer modes; DISABLED is zero, so it is the enum's default value.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcStillImgMode
    {
        DISABLED = 0,
        CHARGING = 1,
        PRIVACY = 2
    }
}
