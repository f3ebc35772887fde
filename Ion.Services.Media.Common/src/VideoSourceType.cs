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
        Error = 9,

        // A stream asked for by its source index rather than by its type: the value
        // VideoInputManagerService.RequestStream/ReleaseStream expects (Error), as the recorder,
        // the RTSP server, the simple recorder and the point to point connections spell it.
        ENHANCED = Error,
        HighBandwidthVideo = Error,
        Reencode = Error,
        VIDEOSOURCE_SVGSTREAM_INDEX = Error,
        SOURCE_PICTURE = 12,
        VIDEOSOURCE_HDMIIN_INDEX = 13,
        VIDEOSOURCE_STREAM_INDEX = 14,
        VIDEOSOURCE_SVGIN_INDEX = 15,
    }
}
