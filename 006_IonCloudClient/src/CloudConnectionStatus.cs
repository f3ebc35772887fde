namespace Ion.Cloud.Client
{
    /// <summary>
    /// Represents possible states of the cloud connection.
    /// </summary>
    public enum CloudConnectionStatus
    {
        /// <summary>
        /// Unknown is the first member and so the enum's default value.
        /// </summary>
        Unknown,
        Connecting,
        Connected,
        Disconnected,
        Retrying,
        Disabled
    }
}
