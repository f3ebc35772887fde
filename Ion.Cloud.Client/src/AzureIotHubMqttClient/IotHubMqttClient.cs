using System;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.AzureIotHubMqttClient.Internal;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    /// <summary>
    /// This type is a facade: it owns the connection manager and routes all configuration and
    /// callbacks to the twin, method and message handlers.
    /// </summary>
    internal class IotHubMqttClient : IDisposable
    {
        /// <summary>
        /// This is the only member this class disposes; the handlers are created around it and are
        /// not disposed here.
        /// </summary>
        private readonly MqttConnectionManager m_ConnectionManager;

        private readonly DeviceTwinHandler m_TwinHandler;

        private readonly DirectMethodHandler m_MethodHandler;

        private readonly MessageHandler m_MessageHandler;

        private bool m_Disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="IotHubMqttClient"/> class.
        /// </summary>
        /// <param name="hostname">Azure IoT Hub hostname</param>
        /// <param name="deviceId">Device identifier</param>
        /// <param name="clientCertificate">X509 certificate for device authentication</param>
        /// <exception cref="ArgumentNullException">Thrown when any required parameter is null or empty</exception>
        public IotHubMqttClient(string hostname, string deviceId, X509Certificate2 clientCertificate)
        {
            // An empty string is rejected too, but it is still reported as ArgumentNullException.
            if (string.IsNullOrEmpty(hostname))
            {
                throw new ArgumentNullException(nameof(hostname));
            }

            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            if (clientCertificate == null)
            {
                throw new ArgumentNullException(nameof(clientCertificate));
            }

            // The connection manager must exist before the handlers, because each handler takes it
            // in its constructor.
            m_ConnectionManager = new MqttConnectionManager(hostname, deviceId, clientCertificate);
            
            // Create handlers with connection manager
            m_TwinHandler = new DeviceTwinHandler(m_ConnectionManager);
            m_MethodHandler = new DirectMethodHandler(m_ConnectionManager);
            // Only the message handler also receives the device id.
            m_MessageHandler = new MessageHandler(m_ConnectionManager, deviceId);
            
            // Set the handlers in the connection manager
            m_ConnectionManager.TwinHandler = m_TwinHandler;
            // These back-references close the loop after construction so the manager can dispatch
            // incoming traffic to the handlers; leaving one unset would leave that traffic type
            // without a receiver.
            m_ConnectionManager.MethodHandler = m_MethodHandler;
            m_ConnectionManager.MessageHandler = m_MessageHandler;
        }

        /// <summary>
        /// Gets or sets the timeout for MQTT operations
        /// </summary>
        public TimeSpan MqttOperationTimeout
        {
            get
            {
                return m_ConnectionManager.MqttOperationTimeout;
            }
            set
            {
                // The value is stored on the connection manager, so it has to be set before
                // ConnectAsync for it to affect the connection.
                m_ConnectionManager.MqttOperationTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the connection timeout for MQTT connection
        /// </summary>
        public TimeSpan MqttConnectTimeout
        {
            get
            {
                return m_ConnectionManager.ConnectTimeout;
            }
            set
            {
                // This timeout applies to the connect attempt, so a change only matters for the
                // next ConnectAsync.
                m_ConnectionManager.ConnectTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the keep alive interval for the MQTT connection
        /// </summary>
        public TimeSpan MqttKeepAliveInterval
        {
            get
            {
                return m_ConnectionManager.KeepAliveInterval;
            }
            set
            {
                // The keep-alive is handed over when the connection is made; setting it later does
                // not change a session that is already open.
                m_ConnectionManager.KeepAliveInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the timeout for twin operations
        /// </summary>
        public TimeSpan TwinOperationTimeout
        {
            get
            {
                return m_TwinHandler.TwinResponseOperationTimeout;
            }
            set
            {
                // This timeout lives on the twin handler, separate from MqttOperationTimeout, and
                // limits only the wait for twin responses.
                m_TwinHandler.TwinResponseOperationTimeout = value;
            }
        }
        
        /// <summary>
        /// Gets the desired properties
        /// </summary>
        public JsonObject Desired => m_TwinHandler.Desired;

        /// <summary>
        /// Gets the reported properties
        /// </summary>
        public JsonObject Reported => m_TwinHandler.Reported;

        /// <summary>
        /// Gets a value indicating whether the client is currently connected
        /// </summary>
        public bool IsConnected => m_ConnectionManager.IsConnected;

        /// <summary>
        /// Gets or sets the handler for desired property updates
        /// </summary>
        public Func<JsonObject, Task>? OnDesiredPropertiesChanged
        {
            get => m_TwinHandler.OnDesiredPropertiesChanged;
            // Assigning here replaces any previous handler instead of adding to it; null clears
            // it.
            set => m_TwinHandler.OnDesiredPropertiesChanged = value;
        }

        /// <summary>
        /// Gets or sets the handler for connection status changes
        /// </summary>
        public Func<ConnectionStatus, Task>? OnConnectionStatusChanged
        {
            get => m_ConnectionManager.ConnectionStatusChanged;
            // Like the other callbacks, this is one delegate held by a manager, so setting it
            // overwrites the earlier value.
            set => m_ConnectionManager.ConnectionStatusChanged = value;
        }

        /// <summary>
        /// Gets or sets the handler for direct method calls
        /// </summary>
        public Func<DirectMethodRequest, Task>? OnDirectMethodReceived
        {
            get => m_MethodHandler.DirectMethodReceived;
            set => m_MethodHandler.DirectMethodReceived = value;
        }

        /// <summary>
        /// Gets or sets the handler for cloud-to-device messages
        /// </summary>
        public Func<Message, Task>? OnMessageReceived
        {
            get => m_MessageHandler.OnMessageReceived;
            set => m_MessageHandler.OnMessageReceived = value;
        }

        /// <summary>
        /// Connects to the Azure IoT Hub using the configured certificate
        /// </summary>
        /// <param name="cancellationToken">Optional cancellation token</param>
        public async Task ConnectAsync(CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) avoids resuming on a captured context, which matters when
            // callers block on this task.
            await m_ConnectionManager.ConnectAsync(cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the reported properties in the device twin
        /// </summary>
        /// <param name="properties">Reported properties to update</param>
        /// <param name="cancellationToken">Optional cancellation token</param>
        public async Task UpdateReportedPropertiesAsync(JsonObject properties, CancellationToken cancellationToken = default)
        {
            await m_TwinHandler.UpdateReportedPropertiesAsync(properties, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a device-to-cloud message to Azure IoT Hub
        /// </summary>
        /// <param name="message">Message to send</param>
        /// <param name="cancellationToken">Optional cancellation token</param>
        public async Task SendEventAsync(Message message, CancellationToken cancellationToken = default)
        {
            await m_MessageHandler.SendEventAsync(message, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Disconnects from the Azure IoT Hub
        /// </summary>
        /// <param name="cancellationToken">Optional cancellation token</param>
        public async Task DisconnectAsync(CancellationToken cancellationToken = default)
        {
            // Disconnecting leaves the object usable for another ConnectAsync; only Dispose
            // releases the manager.
            await m_ConnectionManager.DisconnectAsync(cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Disposes of all associated resources
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            // The class has no finalizer, so this call is harmless rather than required.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        /// <param name="disposing">Whether this is being called from Dispose()</param>
        protected virtual void Dispose(bool disposing)
        {
            // A repeat call returns early, so calling Dispose twice releases nothing twice.
            if (m_Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only the connection manager is disposed; the handlers hold no disposal path of
                // their own in this class.
                m_ConnectionManager?.Dispose();
            }

            m_Disposed = true;
        }
    }
}
