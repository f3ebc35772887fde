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
        unknown,

        // Values that callers name and no member above holds.
        Analog = 5,
        Associative = 6,
        Capture = 7,
        ENHANCED = 8,
        Error = 9,
        HighBandwidthVideo = 10,
        Reencode = 11,
        SOURCE_PICTURE = 12,
        VIDEOSOURCE_HDMIIN_INDEX = 13,
        VIDEOSOURCE_STREAM_INDEX = 14,
        VIDEOSOURCE_SVGIN_INDEX = 15,
        VIDEOSOURCE_SVGSTREAM_INDEX = 16,
    }
}
