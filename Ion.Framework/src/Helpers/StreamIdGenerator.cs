namespace Ion.Framework.Helpers
{
    /// <summary>
    /// With no explicit values, members number from 0 in order, so VIDEO_INPUT is 0 and
    /// VIDEO_PLAYBACK is 6. Reordering or inserting a member shifts every later number.
    /// </summary>
    public enum StreamIdGeneratorStreamType
    {
        /// <remarks />
        STREAMID_TYPE_VIDEO_INPUT,

        /// <remarks />
        STREAMID_TYPE_VIDEO_OUTPUT,

        /// <remarks />
        STREAMID_TYPE_AUDIO_INPUT,

        /// <remarks />
        STREAMID_TYPE_AUDIO_OUTPUT,

        /// <remarks />
        STREAMID_TYPE_SERIAL,

        /// <remarks />
        STREAMID_TYPE_EXTERNAL_VIDEO_INPUT,

        /// <remarks />
        STREAMID_TYPE_VIDEO_PLAYBACK,
        // Members other parts name.
        AggregatorIp = 7,
    }

    #region Video Stream Id generation

    /// <summary>
    /// Values come from order: H264 is 0, MJPEG is 1 and H265 is 2.
    /// </summary>
    public enum StreamIdGeneratorVideoCompression
    {
        /// <remarks />
        STREAMID_COMPRESSION_VIDEO_H264,

        /// <remarks />
        STREAMID_COMPRESSION_VIDEO_MJPEG,

        /// <remarks />
        STREAMID_COMPRESSION_VIDEO_H265,
        // Members other parts name.
        STREAMID_COMPRESSION_VIDEO_UNDEFINED = 3,
        STREAMID_COMPRESSION_VIDEO_RAW = 4,
        // Other spellings of the members above, used by other parts (same values).
        H264 = STREAMID_COMPRESSION_VIDEO_H264,
        Undefined = STREAMID_COMPRESSION_VIDEO_UNDEFINED,
        YUV = STREAMID_COMPRESSION_VIDEO_RAW,
        MJpeg = STREAMID_COMPRESSION_VIDEO_MJPEG,
        COMPRESSION_JPEGS = STREAMID_COMPRESSION_VIDEO_MJPEG,
        H265 = STREAMID_COMPRESSION_VIDEO_H265,
        Jpeg = STREAMID_COMPRESSION_VIDEO_MJPEG,
        RGB = STREAMID_COMPRESSION_VIDEO_RAW,
    }

    #endregion

    #region Audio Stream Id generation

    /// <summary>
    /// AUDIO_NONE is 0, which is the enum's default value.
    /// </summary>
    public enum StreamIdGeneratorAudioCompression
    {
        /// <remarks />
        STREAMID_COMPRESSION_AUDIO_NONE,

        /// <remarks />
        STREAMID_COMPRESSION_AUDIO_GSM,
    }

    #endregion

    #region Metadata Stream Id generation

    public enum StreamIdGeneratorVideoDataType
    {
        /// <remarks />
        STREAMID_DATATYPE_VIDEO,

        /// <remarks />
        STREAMID_DATATYPE_VIDEO_MOTION_VECTORS,

        /// <remarks />
        STREAMID_DATATYPE_OBJECTS,
        // Other spellings of the members above, used by other parts (same values).
        Encoder = STREAMID_DATATYPE_VIDEO,
        Live = STREAMID_DATATYPE_VIDEO,
        RAW_OUTPUT_VIDEO_DATA = STREAMID_DATATYPE_VIDEO,
        RECTANGULAR = STREAMID_DATATYPE_OBJECTS,
    }

    #endregion

    #region Serial Stream Id generation

    public enum StreamIdGeneratorTrackId
    {
        /// <remarks />
        STREAMID_TRACKID_VIDEO,

        /// <remarks />
        STREAMID_TRACKID_AUDIO,
        // Other spellings of the members above, used by other parts (same values).
        Audio = STREAMID_TRACKID_AUDIO,
        Video = STREAMID_TRACKID_VIDEO,
        Primary = STREAMID_TRACKID_VIDEO,
        Secondary = STREAMID_TRACKID_AUDIO,
    }
    #endregion
}
