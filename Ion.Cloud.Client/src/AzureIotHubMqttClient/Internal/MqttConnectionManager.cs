/*
 * Owns one MQTTnet client that connects to Azure IoT Hub over secure WebSockets with an X.509
 * client certificate, and carries traffic for the message, direct-method and twin handlers.
 * Connect and disconnect are gated so only one runs at a time. Publish and subscribe calls are
 * serialized and share a cancellation source that each new connect replaces. On every connect the
 * client subscribes through the three handlers, requests the device twin, then raises
 * ConnectionStatusChanged. Incoming messages are routed to a handler by topic prefix.
 */
namespace Ion.Cloud.Client.AzureIotHubMqttClient.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Security.Authentication;
    using Microsoft.Extensions.Logging;
    using MQTTnet;
    using MQTTnet.Client;
    using MQTTnet.Exceptions;
    using MQTTnet.Protocol;
    using MQTTnet.Adapter;
    using System.Collections.Concurrent;

    /// <summary>
    /// Manages MQTT connection and message handling for Azure IoT Hub communication.
    /// </summary>
    /// <remarks>
    /// A note on the connection lifecycle management: the m_MqttOperationSemaphore field is a SemaphoreSlim
    /// that ensures only one MQTT operation (publish or subscribe) runs at a time against the MqttClient,
    /// while the m_ConnectionStateLock field gates against parallel connect and disconnect attempts.
    /// </remarks>
    internal class MqttConnectionManager : IDisposable
    {
        private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger<MqttConnectionManager>();

        internal static readonly TimeSpan s_DefaultConnectTimeout = TimeSpan.FromSeconds(15);
        internal static readonly TimeSpan s_DefaultMqttOperationTimeout = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan s_DefaultKeepAliveInterval = TimeSpan.FromSeconds(15);

        private readonly X509Certificate2 m_ClientCertificate;
        private readonly string m_DeviceId;
        private readonly string m_Hostname;
        private readonly IMqttClient m_MqttClient;
        /// <summary>
        /// Cancelled on disconnect and dispose. At the start of each connect it is cancelled,
        /// disposed and replaced, so publish or subscribe calls still queued from the previous
        /// session end with cancellation. Between a disconnect and the next connect it stays
        /// cancelled.
        /// </summary>
        private CancellationTokenSource m_OperationsCancellationTokenSource;
        /// <summary>
        /// Holds the last connect or disconnect task. It starts completed so the first ConnectAsync
        /// passes the in-progress check.
        /// </summary>
        private Task m_ActiveConnectionTask;
        private readonly SemaphoreSlim m_MqttOperationSemaphore;
        /// <summary>
        /// Rebuilt on every connect from the hostname, device id, certificate and current
        /// KeepAliveInterval.
        /// </summary>
        private MqttClientOptions m_Options;
        private bool m_Disposed;
        private readonly object m_ConnectionStateLock;

        /// <summary>
        /// Each value is read when it is used. ConnectTimeout applies per connect attempt and
        /// MqttOperationTimeout per publish or subscribe. KeepAliveInterval is read only when
        /// connect options are built, so a change takes effect on the next connect.
        /// </summary>
        internal TimeSpan ConnectTimeout { get; set; } = s_DefaultConnectTimeout;
        internal TimeSpan MqttOperationTimeout { get; set; } = s_DefaultMqttOperationTimeout;
        internal TimeSpan KeepAliveInterval { get; set; } = s_DefaultKeepAliveInterval;

        internal MqttConnectionManager(string hostname, string deviceId, X509Certificate2 clientCertificate)
        {
            m_Hostname = hostname ?? throw new ArgumentNullException(nameof(hostname));
            m_DeviceId = deviceId ?? throw new ArgumentNullException(nameof(deviceId));
            m_ClientCertificate = clientCertificate ?? throw new ArgumentNullException(nameof(clientCertificate));

            var factory = new MqttFactory();
            m_MqttClient = factory.CreateMqttClient();

            m_MqttClient.ApplicationMessageReceivedAsync += HandleMessageReceived;
            m_MqttClient.ConnectedAsync += HandleConnected;
            m_MqttClient.DisconnectedAsync += HandleDisconnected;

            m_MqttOperationSemaphore = new SemaphoreSlim(1, 1);

            m_ConnectionStateLock = new();
            m_ActiveConnectionTask = Task.CompletedTask;
            m_OperationsCancellationTokenSource = new();
        }

        internal Func<ConnectionStatus, Task> ConnectionStatusChanged { get; set; }

        internal bool IsConnected => m_MqttClient?.IsConnected ?? false;

        /// <summary>
        /// Must be assigned before ConnectAsync, because HandleConnected, HandleDisconnected and
        /// HandleMessageReceived use these handlers without null checks.
        /// </summary>
        internal MessageHandler MessageHandler { get; set; }

        internal DirectMethodHandler MethodHandler { get; set; }

        internal DeviceTwinHandler TwinHandler { get; set; }

        /// <summary>
        /// The token is linked to the manager's operations source, so a disconnect or reconnect
        /// cancels both the wait for the semaphore and the running operation. If the wait is
        /// cancelled, the semaphore was never taken, which is why Release sits in a finally that
        /// only follows a successful wait. Time spent waiting here does not count against
        /// MqttOperationTimeout, which starts inside the operation.
        /// </summary>
        private async Task ExecuteSynchronizedAsync(Func<IMqttClient, CancellationToken, Task> operation, CancellationToken cancellationToken = default)
        {
            using var combinedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, m_OperationsCancellationTokenSource.Token);
            await m_MqttOperationSemaphore.WaitAsync(combinedCts.Token);
            try
            {
                await operation(m_MqttClient, combinedCts.Token);
            }
            finally
            {
                m_MqttOperationSemaphore.Release();
            }
        }

        internal async Task ConnectAsync(CancellationToken cancellationToken = default)
        {
            Task connectTask;

            // The lock makes checking and replacing m_ActiveConnectionTask a single step, so a
            // concurrent connect or disconnect throws instead of racing. DoConnectAsync is started
            // inside the lock, so its synchronous part (swapping the cancellation source and
            // building options) also runs under it. The await happens outside the lock.
            lock (m_ConnectionStateLock)
            {
                if (!m_ActiveConnectionTask.IsCompleted)
                {
                    throw new InvalidOperationException("A connection operation is already in progress");
                }
                // Being already connected is not an error: the call returns without reconnecting
                // or raising a status change.
                if (IsConnected)
                {
                    s_Logger.LogInformation("Already connected to Azure IoT Hub");
                    return;
                }

                connectTask = DoConnectAsync(cancellationToken);
                m_ActiveConnectionTask = connectTask;
            }

            await connectTask;
        }

        private async Task DoConnectAsync(CancellationToken cancellationToken)
        {
            // Cancel all scheduled tasks (the ops execution task uses its lifetime) and reset
            m_OperationsCancellationTokenSource?.Cancel();
            m_OperationsCancellationTokenSource?.Dispose();
            m_OperationsCancellationTokenSource = new();

            s_Logger.LogInformation("Connecting to Azure IoT Hub...");

            // Construct the Azure IoT Hub username in the format:
            // [IoT Hub Hostname]/[Device ID]/?api-version=2021-04-12
            var hostname = m_Hostname;
            var username = $"{hostname}/{m_DeviceId}/?api-version=2021-04-12";


            // Configure MQTT client with WebSocket transport
            m_Options = new MqttClientOptionsBuilder()
                .WithClientId(m_DeviceId)
                .WithWebSocketServer(options => options.WithUri($"wss://{hostname}:443/$iothub/websocket"))
                .WithCredentials(username, (byte[])null) // No password needed - using X.509 cert
                .WithTlsOptions(tlsOptions =>
                {
                    // TLS 1.2 only. The client certificate authenticates the device, which is why
                    // no password is sent.
                    tlsOptions.UseTls(true)
                            .WithClientCertificates(new List<X509Certificate2> { m_ClientCertificate })
                            .WithSslProtocols(SslProtocols.Tls12);
                })
                .WithKeepAlivePeriod(KeepAliveInterval)
                .WithCleanSession(true)
                .Build();

            // Connect with timeout and check for authentication errors
            try
            {
                // MqttConnectingFailedException, thrown by MQTTnet when the connect is rejected,
                // is classed as Authentication. Anything else, including a TimeoutException after
                // ConnectTimeout or a cancellation, is classed as Network. In both cases the
                // status notification is fired without waiting and the exception is rethrown to
                // the caller.
                var connectResult = await TimeoutHelper.ExecuteWithTimeoutAsync(
                    async token => await m_MqttClient.ConnectAsync(m_Options, token),
                    ConnectTimeout,
                    cancellationToken);
            }
            catch (MqttConnectingFailedException ex)
            {
                s_Logger.LogError(ex, "Authentication error during connection to Azure IoT Hub");
                _ = NotifyConnectionStatusChangedAsync(new ConnectionStatus
                {
                    IsConnected = false,
                    Exception = ex,
                    FailureType = ConnectionFailureType.Authentication,
                });
                throw;
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Network error during connection to Azure IoT Hub");
                _ = NotifyConnectionStatusChangedAsync(new ConnectionStatus
                {
                    IsConnected = false,
                    Exception = ex,
                    FailureType = ConnectionFailureType.Network,
                });
                throw;
            }
        }

        internal async Task DisconnectAsync(CancellationToken cancellationToken = default)
        {
            await DisconnectAsync(MqttClientDisconnectOptionsReason.NormalDisconnection, cancellationToken);
        }

        internal async Task DisconnectAsync(MqttClientDisconnectOptionsReason reason, CancellationToken cancellationToken = default)
        {
            Task disconnectTask;

            lock (m_ConnectionStateLock)
            {
                // Mirrors ConnectAsync: a disconnect during a pending connect or disconnect
                // throws, and an already disconnected client returns quietly.
                if (!m_ActiveConnectionTask.IsCompleted)
                {
                    throw new InvalidOperationException("A connection operation is already in progress");
                }
                if (!IsConnected)
                {
                    s_Logger.LogInformation("Already disconnected from Azure IoT Hub");
                    return;
                }

                disconnectTask = DoDisconnectAsync(reason, cancellationToken);
                m_ActiveConnectionTask = disconnectTask;
            }

            await disconnectTask;
        }

        private async Task DoDisconnectAsync(MqttClientDisconnectOptionsReason reason, CancellationToken cancellationToken)
        {
            // Cancels queued and running publish or subscribe calls before disconnecting. The
            // source is left cancelled until DoConnectAsync replaces it.
            m_OperationsCancellationTokenSource?.Cancel();
            var options = new MqttClientDisconnectOptions
            {
                Reason = reason
            };
            await m_MqttClient.DisconnectAsync(options, cancellationToken);

            s_Logger.LogInformation("Disconnected from Azure IoT Hub with reason: {Reason}", reason);
        }

        internal async Task PublishAsync(MqttApplicationMessage message, CancellationToken cancellationToken = default)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            // Checked before queuing on the semaphore, so a disconnected client fails at once. The
            // connection can still drop while the call waits.
            if (!IsConnected)
                throw new InvalidOperationException("Client is not connected to IoT Hub");

            try
            {
                await ExecuteSynchronizedAsync(async (client, token) =>
                {
                    await TimeoutHelper.ExecuteWithTimeoutAsync(
                        async ct => await client.PublishAsync(message, ct),
                        MqttOperationTimeout,
                        token);
                }, cancellationToken);
            }
            catch (TimeoutException ex)
            {
                // Rewrapped with the topic name and not logged here. Other failures, cancellation
                // included, are logged and rethrown unchanged.
                throw new TimeoutException($"Message sending to topic {message.Topic} timed out", ex);
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error while publishing message to topic {Topic}: {Exception}", message.Topic, ex);
                throw;
            }
        }

        internal async Task SubscribeAsync(string topic, MqttQualityOfServiceLevel qos = MqttQualityOfServiceLevel.AtLeastOnce, CancellationToken cancellationToken = default)
        {
            // An empty topic is also rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(topic))
                throw new ArgumentNullException(nameof(topic));
            if (!IsConnected)
                throw new InvalidOperationException("Client is not connected to IoT Hub");

            try
            {
                await ExecuteSynchronizedAsync(async (client, token) =>
                {
                    var subscribeOptions = new MqttClientSubscribeOptionsBuilder()
                        .WithTopicFilter(f =>
                        {
                            f.WithTopic(topic);
                            f.WithQualityOfServiceLevel(qos);
                        })
                        .Build();

                    var result = await TimeoutHelper.ExecuteWithTimeoutAsync(
                        async ct => await client.SubscribeAsync(subscribeOptions, ct),
                        MqttOperationTimeout,
                        token);

                    // Only one topic filter is sent, so the first result code is the one for this
                    // topic.
                    s_Logger.LogDebug("Subscribed to topic: {Topic} with result {Result}", topic, result.Items?.FirstOrDefault()?.ResultCode);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error while subscribing to topic {Topic}: {Exception}", topic, ex);
                throw;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handlers are detached before the client is disposed, so MQTTnet callbacks cannot reach
        /// released objects. Any error is logged and m_Disposed is still set, so a second call does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_Disposed)
                return;

            if (disposing)
            {
                try
                {
                    m_OperationsCancellationTokenSource?.Cancel();

                    if (m_MqttClient != null)
                    {
                        m_MqttClient.ApplicationMessageReceivedAsync -= HandleMessageReceived;
                        m_MqttClient.ConnectedAsync -= HandleConnected;
                        m_MqttClient.DisconnectedAsync -= HandleDisconnected;
                    }

                    m_MqttClient?.Dispose();
                    m_MqttOperationSemaphore?.Dispose();
                    m_OperationsCancellationTokenSource?.Dispose();
                }
                catch (Exception ex)
                {
                    s_Logger.LogWarning(ex, "Error during MqttConnectionManager disposal");
                }
            }

            m_Disposed = true;
        }

        /// <summary>
        /// Callers discard the returned task, so the callback runs on the thread pool without
        /// holding up the MQTTnet event or the connect path. Errors that reach this method are
        /// logged, not thrown.
        /// </summary>
        private async Task NotifyConnectionStatusChangedAsync(ConnectionStatus connectionStatus)
        {
            try
            {
                if (ConnectionStatusChanged != null)
                {
                    await Task.Run(() => ConnectionStatusChanged(connectionStatus).ConfigureAwait(false));
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error during execution of ConnectionStatusChangedCallBack: {Exception}", ex);
            }
        }

        /// <summary>
        /// Order is twin, direct methods, then cloud-to-device. The first failure is logged and
        /// rethrown, and later subscriptions are not attempted.
        /// </summary>
        private async Task SetupSubscriptionsAsync()
        {
            try
            {
                await TwinHandler.SetupSubscriptionsAsync();
                await MethodHandler.SetupSubscriptionsAsync();
                await MessageHandler.SetupSubscriptionsAsync();
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error setting up subscriptions");
                throw;
            }
        }

        /// <summary>
        /// With a clean session the broker keeps no subscriptions across connections, so they are
        /// made again on each connect. The twin request follows them so replies under $iothub/twin/
        /// can be received, and Connected is reported last. If a step throws, the later steps are
        /// skipped.
        /// </summary>
        private async Task HandleConnected(MqttClientConnectedEventArgs args)
        {
            await SetupSubscriptionsAsync();
            await TwinHandler.RequestDeviceTwinAsync();
            _ = NotifyConnectionStatusChangedAsync(new ConnectionStatus { IsConnected = true });
        }

        /// <summary>
        /// A drop whose exception is an MqttCommunicationException is reported as Network. Any
        /// other cause, including a normal disconnect with no exception, is reported as Unknown.
        /// </summary>
        private Task HandleDisconnected(MqttClientDisconnectedEventArgs args)
        {
            s_Logger.LogInformation("Disconnected from Azure IoT Hub.");

            // Reset subscription state
            TwinHandler.HandleDisconnected();

            var reason = ConnectionFailureType.Unknown;
            if (args.Exception is not null && args.Exception is MqttCommunicationException)
            {
                reason = ConnectionFailureType.Network;
            }

            _ = NotifyConnectionStatusChangedAsync(new ConnectionStatus
            {
                IsConnected = false,
                Exception = args.Exception,
                FailureType = reason,
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Routes by topic prefix; for example, $iothub/methods/POST/reboot/?$rid=1 goes to
        /// MethodHandler. The cloud-to-device prefix carries this device's id, so devicebound
        /// topics for any other id fall through to the debug log. Handler calls are not awaited,
        /// and exceptions they throw while being called are logged here.
        /// </summary>
        private Task HandleMessageReceived(MqttApplicationMessageReceivedEventArgs args)
        {
            var topic = args.ApplicationMessage.Topic;
            var payloadMemory = args.ApplicationMessage.PayloadSegment;

            try
            {
                // Route message to appropriate handler based on topic
                if (topic.StartsWith("$iothub/twin/"))
                {
                    TwinHandler.HandleTwinMessageAsync(topic, payloadMemory);
                }
                else if (topic.StartsWith("$iothub/methods/POST/"))
                {
                    MethodHandler.HandleMethodMessageAsync(topic, payloadMemory);
                }
                else if (topic.StartsWith($"devices/{m_DeviceId}/messages/devicebound/"))
                {
                    MessageHandler.HandleC2DMessageAsync(topic, payloadMemory);
                }
                else
                {
                    s_Logger.LogDebug("Received message on unhandled topic: {Topic}", topic);
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error dispatching message");
            }

            return Task.CompletedTask;
        }
    }
}
