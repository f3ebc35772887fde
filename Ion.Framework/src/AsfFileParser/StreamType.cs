namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Media type of an ASF stream (stream properties object).
    /// </summary>
    public enum StreamType
    {
        Unknown,
        AudioMedia,
        VideoMedia,
        CommandMedia,
        JfifMedia,
        DegradableJpegMedia,
        FileTransferMedia,
        BinaryMedia,
        // Other spellings of the members above, used by other parts (same values).
        Video = VideoMedia,
        ASF_VIDEO_MEDIA = VideoMedia,
        Audio = AudioMedia,
        STREAM_TYPE_AUDIO = AudioMedia,
        STREAM_TYPE_VIDEO = VideoMedia,
    }
}
