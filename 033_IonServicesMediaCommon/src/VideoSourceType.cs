namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Enumeration of all supported video input codecs.
    /// </summary>
    /// <remarks>This definition may change as other codecs are supported or obsoleted.</remarks>
    public enum VideoSourceType
    {
        /// <summary>
        /// Names drop the numeric suffixes of VideoSourceTypeLegacy; unknown here is 4.
        /// </summary>
        h264,
        h265,
        mjpeg,
        mpeg,
        unknown
    }
}
