using Microsoft.Extensions.Logging;
using MQTTnet;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Cloud.Client.AzureIotHubMqttClient.Internal
{
    /// <summary>
    /// Handles direct method invocation requests from Azure IoT Hub and routes them to registered handlers.
    /// Manages the MQTT topic subscriptions for direct methods and handles the lifecycle of method requests and responses.
    /// </summary>
    internal class DirectMethodHandler
    {
        private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger<DirectMethodHandler>();
        /// <summary>
        /// The method name cannot contain "/" or "?"; the request id takes the rest of the topic,
        /// for example POST/reboot/?$rid=1 gives method reboot and id 1.
        /// </summary>
        private static readonly Regex s_DirectMethodTopicRegex = new(@"^\$iothub/methods/POST/(?<methodName>[^/\?]+)/\?\$rid=(?<requestId>.+)$", RegexOptions.Compiled);

        private readonly MqttConnectionManager m_ConnectionManager;

        /// <summary>
        /// Initializes a new instance of the DirectMethodHandler class.
        /// </summary>
        /// <param name="connectionManager">The MQTT connection manager for handling communications.</param>
        /// <exception cref="ArgumentNullException">Thrown when connectionManager is null.</exception>
        internal DirectMethodHandler(MqttConnectionManager connectionManager)
        {
            m_ConnectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
        }

        /// <summary>
        /// Gets or sets the callback function invoked when a direct method is received from IoT Hub.
        /// </summary>
        /// <remarks>
        /// The callback receives a <see cref="DirectMethodRequest"/> containing the method name, payload, and a response delegate.
        /// Handlers should complete the request by calling <see cref="DirectMethodRequest.RespondAsync"/>.
        /// If no callback is set, direct method requests will be logged as warnings.
        /// </remarks>
        internal Func<DirectMethodRequest, Task> DirectMethodReceived { get; set; }

        /// <summary>
        /// Subscribes to all necessary direct method-related MQTT topics.
        /// </summary>
        internal async Task SetupSubscriptionsAsync()
        {
            await m_ConnectionManager.SubscribeAsync(
                "$iothub/methods/POST/#",
                MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                default
            );
        }

        /// <summary>
        /// Handles incoming direct method message and processes it accordingly.
        /// </summary>
        /// <param name="topic">The MQTT topic on which the method invocation was received.</param>
        /// <param name="payload">The method payload container.</param>
        internal void HandleMethodMessageAsync(string topic, ArraySegment<byte> payload)
        {
            try
            {
                // Parse the topic using regex to extract method name and request ID
                var match = s_DirectMethodTopicRegex.Match(topic);
                if (!match.Success)
                {
                    s_Logger.LogWarning("Invalid direct method topic format: {Topic}", topic);
                    return;
                }

                var methodName = match.Groups["methodName"].Value;
                var requestId = match.Groups["requestId"].Value;

                // Respond captures this request's id, so a handler can answer later without
                // keeping track of the topic.
                var request = new DirectMethodRequest
                {
                    MethodName = methodName,
                    RequestId = requestId,
                    Payload = Payload.FromBinary(payload),
                    Respond = async (responseStatus, responsePayload, cancellationToken) =>
                        await RespondToDirectMethodAsync(requestId, responseStatus, responsePayload, cancellationToken)
                            .ConfigureAwait(false),
                };

                // This call is not awaited; failures from the handler are logged inside and never
                // reach this catch block.
                NotifyDirectMethodReceivedAsync(request);
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error processing direct method invocation for topic: {Topic}", topic);
            }
        }

        /// <summary>
        /// Sends a response to a direct method invocation received from IoT Hub.
        /// </summary>
        /// <param name="requestId">The request ID from the original RPC call.</param>
        /// <param name="status">The response status code.</param>
        /// <param name="payload">The response payload.</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the async operation to complete.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        /// <exception cref="ArgumentException">Thrown when requestId is null or empty.</exception>
        internal async Task RespondToDirectMethodAsync(string requestId, int status, Payload payload, CancellationToken cancellationToken = default)
        {
            // The id is put into the response topic, and the hub matches the reply to the call by
            // it.
            if (string.IsNullOrEmpty(requestId))
            {
                throw new ArgumentException("Request ID cannot be null or empty", nameof(requestId));
            }

            // Per specification: $iothub/methods/res/{status}/?$rid={request id}
            var topic = $"$iothub/methods/res/{status}/?$rid={requestId}";

            // payload must not be null; Payload.Empty() gives a response with no body.
            var message = new MqttApplicationMessageBuilder()
            .WithTopic(topic)
            .WithPayload(payload.Data)
            .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce)
            .Build();

            await m_ConnectionManager.PublishAsync(message, cancellationToken);
        }

        private async Task NotifyDirectMethodReceivedAsync(DirectMethodRequest request)
        {
            if (DirectMethodReceived != null)
            {
                try
                {
                    // Running on the thread pool keeps a slow handler from blocking message
                    // receipt. If the handler never responds, no reply is sent.
                    await Task.Run(() => DirectMethodReceived(request)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    s_Logger.LogError(ex, "Exception occurred while invoking direct method handler.");
                }
            }
            else
            {
                s_Logger.LogWarning("No direct method handler registered");
            }
        }
    }
}
