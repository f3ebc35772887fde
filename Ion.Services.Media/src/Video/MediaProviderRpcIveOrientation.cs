/*
 * Orientation options numbered by declaration order: TABLE 0, CEILING 1, WALL 2.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcIveOrientation
    {
        TABLE = 0,
        CEILING,
        WALL
    }
}
