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
    }

    #endregion

    #region Serial Stream Id generation

    public enum StreamIdGeneratorTrackId
    {
        /// <remarks />
        STREAMID_TRACKID_VIDEO,

        /// <remarks />
        STREAMID_TRACKID_AUDIO,
    }
    #endregion
}
