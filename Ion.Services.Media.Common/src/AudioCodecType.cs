namespace Ion.Services.Media.Common
{
    /// <summary>
    /// PCM is 0; the AAC subtype is chosen through AudioCodecAACType.
    /// </summary>
    public enum AudioCodecType
    {
        PCM,
        G711,
        AAC,

        // Values that callers name and no member above holds.
        Disabled = 3,
        LTFSoftAEC = 4,
    }
}
