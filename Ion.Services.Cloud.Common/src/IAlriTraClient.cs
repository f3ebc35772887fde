namespace Ion.Services.Cloud.Common
{
    /// <summary>
    /// IAlriTraClient interface
    /// </summary>
    public interface IAlriTraClient : ICloudProvider, ICloudSyncClient
    {
        /// <summary>
        /// Gets or sets the Api key.
        /// </summary>
        string ApiKey { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        string RefreshToken { get; set; }
    }
}
