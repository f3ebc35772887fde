/*
 * Toggles deinterlacing, with zero for none and one for on.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcDeinterlacing
    {
        DEINTERLACING_NONE = 0,
        DEINTERLACING = 1
    }
}
