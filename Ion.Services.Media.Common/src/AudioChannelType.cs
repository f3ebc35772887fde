namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Values are implicit: MONO is 0 and STEREO is 1.
    /// </summary>
    public enum AudioChannelType
    {
        MONO,
        STEREO,

        // Values that callers name and no member above holds.
        Mixdown = 2,
    }
}
