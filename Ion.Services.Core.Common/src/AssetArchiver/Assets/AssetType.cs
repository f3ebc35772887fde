namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// Kind of an archived asset. Media files and the metadata written for them are separate kinds,
    /// so a query by type returns either the media or its metadata.
    /// </summary>
    public enum AssetType
    {
        /// <summary>
        /// Asset of no known kind.
        /// </summary>
        Unknown,

        /// <summary>
        /// Recorded video file (MP4 or ASF).
        /// </summary>
        Video,

        /// <summary>
        /// Snapshot image file (JPEG or PNG).
        /// </summary>
        Image,

        /// <summary>
        /// Metadata record, e.g. the summary record of a span.
        /// </summary>
        Metadata,

        /// <summary>
        /// Metadata record of one video file.
        /// </summary>
        VideoMetadata,

        /// <summary>
        /// Metadata record of one snapshot image.
        /// </summary>
        ImageMetadata,

        /// <summary>
        /// Span-level (session) record.
        /// </summary>
        Session,

        /// <summary>
        /// Reference to the original recorded ASF file of a converted segment.
        /// </summary>
        RecordedAsf,

        /// <summary>
        /// Metadata record of a log file.
        /// </summary>
        Log,

        /// <summary>
        /// Log file.
        /// </summary>
        LogFile,

        /// <summary>
        /// Packaged export.
        /// </summary>
        PACKAGE,

        /// <summary>
        /// Altetix metadata record.
        /// </summary>
        ALTETIX
    }
}
