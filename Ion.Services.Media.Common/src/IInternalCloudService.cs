namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for internal cloud service support.
    /// </summary>
    public interface IInternalCloudService
    {
        /// <summary>
        /// Settable port used to reach the internal cloud service.
        /// </summary>
        int CloudServiceCommunicationPort { get; set; }
    }
}
