namespace Ion.Services.Cloud.Common
{
    /// <summary>
    /// Cloud Manager.
    /// </summary>
    public interface ICloudManager
    {
        /// <summary>
        /// Test connection.
        /// </summary>
        /// <returns>True if connection succeeded, otherwise false.</returns>
        bool TestConnection();

        /// <summary>
        /// Start streaming.
        /// </summary>
        void StartStreaming();

        /// <summary>
        /// Stop streaming.
        /// </summary>
        void StopStreaming();
    }
}
