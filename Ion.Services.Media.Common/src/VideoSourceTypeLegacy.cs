namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Enumeration of all supported video input codecs.
    /// </summary>
    /// <remarks>This definition may change as other codecs are supported or obsoleted.</remarks>
    public enum VideoSourceTypeLegacy
    {
        /// <summary>
        /// unknown here is 5, not 4 as in VideoSourceType.
        /// </summary>
        h264_1,
        h264_2,
        mjpeg_1,
        mpeg_1,
        mpeg_2,
        unknown,

        // Values that callers name and no member above holds.
        Any = 6,
        Local = 7,
        VSTL_Cloud = 8,
    }
}
