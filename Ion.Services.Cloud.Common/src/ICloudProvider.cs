namespace Ion.Services.Cloud.Common
{
    using System;
    using Ion.Framework;

    /// <summary>
    /// Provide a delegate for the cloud connection changed.
    /// </summary>
    /// <param name="provider">Indicates the cloud provider for the caller.</param>
    /// <param name="connectionStatus">Indicates the connection status.</param>
    public delegate void CloudConnectionChangedHandler(ICloudProvider provider, ConnectionStatus connectionStatus);

    /// <summary>
    /// Cloud Providers enumeration.
    /// </summary>
    public enum CloudProvider
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Vantrix Cloud isntance.
        /// </summary>
        Vantrix,

        /// <summary>
        /// AlriTra Networks Cloud instance.
        /// </summary>
        AlriTra,

        /// <summary>
        /// Altetix based cloud instance.
        /// </summary>
        Altetix,
    }

    /// <summary>
    /// ICloudProvider
    /// </summary>
    public interface ICloudProvider
    {
        /// <summary>
        /// Indicates the connection changed.
        /// </summary>
        event CloudConnectionChangedHandler OnConnectionChanged;

        /// <summary>
        /// The cloud provider service's name.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        CloudProvider Provider { get; }

        /// <summary>
        /// Gets or sets the cloud connection id.
        /// </summary>
        string ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the cloud connection endpoint.
        /// </summary>
        string Endpoint { get; set; }

        /// <summary>
        /// Gets or sets the cloud connection port.
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Gets or sets the cloud connection username
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the cloud connection password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets whether connection is secured.
        /// </summary>
        bool IsConnectionSecured { get; set; }

        /// <summary>
        /// Create a cloud connection with the provider. This will basically authenticate the user and return the connection results.
        /// </summary>
        /// <returns>True if connection successful.</returns>
        bool Connect();

        /// <summary>
        /// Perform cloud disconnect.
        /// </summary>
        /// <returns>True if disconnect is successful.</returns>
        bool Disconnect();
    }
}
