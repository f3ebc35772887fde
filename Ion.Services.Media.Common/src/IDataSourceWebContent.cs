namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource implemented by a web content provider.
    /// </summary>
    public interface IDataSourceWebContent : IDataSource
    {
        /// <summary>
        /// Only a URI here, with no connection status or credentials.
        /// </summary>
        string SourceUri { get; set; }
    }
}
