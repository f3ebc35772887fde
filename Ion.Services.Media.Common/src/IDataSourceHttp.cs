namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource with a source uri accessible via http.
    /// </summary>
    public interface IDataSourceHttp : IDataSource
    {
        string SourceUri { get; set; }
        string SourceConnectionStatus { get; set; }

        /// <summary>
        /// This is the same credential pair as the RTSP and ONVIF source interfaces.
        /// </summary>
        string Username { get; set; }
        string Password { get; set; }
    }
}
