namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Streaming license management interface
    /// </summary>
    public interface IStreamingLicenseManagement
    {
        /// <summary>
        /// In StreamingManagement this fires just before InvalidDataException is thrown. Handlers
        /// run synchronously on the caller's thread while the file mutex is still held.
        /// </summary>
        event LicenseFileInvalid OnLicenseFileInvalid;

        /// <summary>
        /// Checks if the stream count has reached the License limit
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="deviceId">Device Id</param>
        /// <param name="inputId">Input Id</param>
        bool IsStreamLimitReached(string organizationId, string deviceId, string inputId);

        /// <summary>
        /// Reset the device stream count
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="deviceId">Device Id</param>
        void ResetStreamCount(string organizationId, string deviceId);

        /// <summary>
        /// Reset the input stream count
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="deviceId">Device Id</param>
        /// <param name="inputId">Input Id</param>
        void ResetStreamCount(string organizationId, string deviceId, string inputId);

        /// <summary>
        /// Updates the stream/clip capture counter
        /// </summary>
        bool StreamStarted(string organizationId, string deviceId, string inputId);

        /// <summary>
        /// Updates the stream/clip capture counter
        /// </summary>
        void StreamStopped(string organizationId, string deviceId, string inputId);

    }   
}
