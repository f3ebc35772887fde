/*
 * Four explicitly numbered states for a video clip's data, from zero to three.
 */
namespace Ion.Framework.VideoArchive
{
    public enum VideoClipState
    {
        Present = 0,
        Partial = 1,
        Missing = 2,
        Corrupt = 3
    }
}
