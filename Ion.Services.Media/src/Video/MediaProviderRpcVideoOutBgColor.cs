/*
 * Background colors numbered by declaration order, from LIGHT_BLUE at 0 to YELLOW at 4.
 */
namespace Ion.Services.Media.Video
{
    /** @brief Different background colors.  */
    public enum MediaProviderRpcVideoOutBgColor
    {
        LIGHT_BLUE = 0,
        BLACK,
        GRAY,
        WHITE,
        YELLOW
    };
}
