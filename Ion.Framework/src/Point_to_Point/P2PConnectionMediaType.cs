namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Undefined is 0, so an unset field reads as Undefined.
    /// </summary>
    public enum P2PConnectionMediaType
    {
        /// <summary>
        /// Undefined connection media type.
        /// </summary>
        Undefined,

        /// <summary>
        /// Video connection
        /// </summary>
        Video,

        /// <summary>
        /// Audio connection
        /// </summary>
        Audio,
        // Other spellings of the members above, used by other parts (same values).
        VideoOutput = Video,
        AUDIO = Audio,
        AUDIO_OUTPUT = Audio,
        MEDIA_AUDIO_PACKET_TYPE = Audio,
        MPEG4_Video_Connection = Video,
        P2P_AUDIO_VIDEO = Video,
    }
}
