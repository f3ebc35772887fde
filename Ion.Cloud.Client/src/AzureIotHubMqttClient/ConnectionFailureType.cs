namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    /// <summary>
    /// Represents the reason for a connection failure.
    /// </summary>
    public enum ConnectionFailureType
    {
        /// <summary>
        /// Authentication is the default value (0) of this enum, so a ConnectionStatus that sets no
        /// FailureType reports Authentication.
        /// </summary>
        Authentication,
        Network,
        Initialization,
        Unknown
    }
}
