namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource with a source uri accessible via http.
    /// </summary>
    public interface IDataSourceVideoFile : IDataSource
    {
        /// <summary>
        /// Same status pair as the HTTP and RTSP sources, but without credentials.
        /// </summary>
        string SourceUri { get; set; }
        string SourceConnectionStatus { get; set; }
    }

}
