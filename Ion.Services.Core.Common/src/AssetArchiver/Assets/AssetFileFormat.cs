namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// File format of an archived asset. The name in lower case is the usual file extension.
    /// </summary>
    public enum AssetFileFormat
    {
        Asf,
        Mp4,
        Jpg,
        Png,
        Json,
        /// <summary>
        /// XML metadata.
        /// </summary>
        Xmlw,
        /// <summary>
        /// XML span metadata.
        /// </summary>
        XmlB
    }
}
