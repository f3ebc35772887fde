namespace Ion.Services.Media.Common
{
    /// <summary>
    /// PCM is 0; the AAC subtype is chosen through AudioCodecAACType.
    /// </summary>
    public enum AudioCodecType
    {
        PCM,
        G711,
        AAC
    }
}
