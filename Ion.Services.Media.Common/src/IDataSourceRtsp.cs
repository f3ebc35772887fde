namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource with a source uri accessed via RTSP.
    /// </summary>
    public interface IDataSourceRtsp : IDataSource
    {
        string SourceUri { get; set; }
        string SourceConnectionStatus { get; set; }

        string Username { get; set; }
        string Password { get; set; }

        /// <summary>
        /// Holds RtspMode text, normal or tunnelling; the default is normal.
        /// </summary>
        string RtspStreamMode { get; set; }  
    }
}
