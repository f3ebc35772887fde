namespace Ion.Services.Media.Common
{
    /// <summary>
    /// raw is 0; alaw and ulaw are the two G.711 companding laws.
    /// </summary>
    public enum AudioSourceType
    {
        raw,
        alaw,
        ulaw,
        aac,

        // Values that callers name and no member above holds.
        Disabled = 4,
    }
}
