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
        Disabled,
        /// <summary>
        /// Set by the host: the cloud service is disabled, so no connection is made.
        /// </summary>
        NotStarted,
        /// <summary>
        /// Set by the host: the cloud service is enabled and its client is (re)starting.
        /// </summary>
        Started
    }
}
