using System;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    /// <summary>
    /// Exception and FailureType are nullable, so a successful connection can report IsConnected
    /// without either of them set.
    /// </summary>
    internal class ConnectionStatus
    {
        /// <summary>
        /// Gets or sets a value indicating whether is connected.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        public Exception? Exception { get; set; }

        /// <summary>
        /// Gets or sets the failure category.
        /// </summary>
        public ConnectionFailureType? FailureType { get; set; }
    }
}
