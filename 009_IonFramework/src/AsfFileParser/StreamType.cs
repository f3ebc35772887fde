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
    }
}
