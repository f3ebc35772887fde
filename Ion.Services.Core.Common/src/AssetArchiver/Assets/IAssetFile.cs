namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// An asset stored as one file.
    /// </summary>
    public interface IAssetFile : IAsset
    {
        AssetFileFormat Format { get; }
        long Size { get; }
        string Path { get; }
        string DisplayName { get; }
        /// <summary>
        /// The source that produced the asset, e.g. the video input.
        /// </summary>
        string SourceId { get; }
        AssetProperties Properties { get; }
    }
}
