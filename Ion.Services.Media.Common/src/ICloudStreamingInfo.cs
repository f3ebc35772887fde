namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Cloud streaming info for the datasource
    /// A datasource plugin should implement this interface
    /// and IDataSource to use cloud streaming feature.
    /// </summary>
    public interface ICloudStreamingInfo
    {
        /// <summary>
        /// Each limit comes as an SD and HD pair, matching the SD and HD profiles of
        /// ICloudDataSource.
        /// </summary>
        int SDBitrateLimit { get; }
        int HDBitrateLimit { get; }

        int SDFramerateLimit { get; }
        int HDFramerateLimit { get; }

        int SDRezWidthLimit { get; }
        int HDRezWidthLimit { get; }

        int SDRezHeightLimit { get; }
        int HDRezHeightLimit { get; }
    }
}
