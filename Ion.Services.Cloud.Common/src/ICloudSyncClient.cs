namespace Ion.Services.Cloud.Common
{
    /// <summary>
    /// ICloudSyncClient interface. This interface is used by the CloudMediaGateway to perform internal cloud synchronization.
    /// </summary>
    public interface ICloudSyncClient
    {
        /// <summary>
        /// Perform a force resync of the cloud properties.
        /// </summary>
        void ForceResync();
    }
}
