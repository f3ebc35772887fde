/*
 * Input text color choices: LIGHT_ON_GRAY is 0, DARK_ON_GRAY is 1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcInputTextColor
    {
        LIGHT_ON_GRAY = 0,
        DARK_ON_GRAY = 1       
    }
}
