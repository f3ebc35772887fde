namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource with a source uri accessed via RTP.
    /// </summary>
    public interface IDataSourceRtp : IDataSource
    {
        string SourceConnectionStatus { get; set; }

        // Backward-compatible
        string StreamMulticastGroup { get; set; }
        string StreamMulticastSource { get; set; }
        /// <summary>
        /// Configuration defaults StreamMode to multicast and the group and source to 0.0.0.0.
        /// </summary>
        string StreamMode { get; set; }
        /// <summary>
        /// Configuration turns a missing or zero StreamPort into 1.
        /// </summary>
        int StreamPort { get; set; }
    }
}
