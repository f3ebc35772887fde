/*
 * Turns incoming cloud-to-device MQTT messages into Message objects and passes them to
 * OnMessageReceived. It also publishes device-to-cloud events on this device's events topic.
 * MqttConnectionManager calls HandleC2DMessageAsync for topics under
 * devices/{id}/messages/devicebound/ and calls SetupSubscriptionsAsync after each connect.
 * SendEventAsync goes back through the manager's PublishAsync, so it needs a live connection.
 */
namespace Ion.Cloud.Client.AzureIotHubMqttClient.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using MQTTnet;

    /// <summary>
    /// Handles cloud-to-device and device-to-cloud messages for MQTT-based communication with Azure IoT Hub
    /// </summary>
    internal class MessageHandler
    {
        private readonly MqttConnectionManager m_ConnectionManager;
        private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger<MessageHandler>();

        /// <summary>
        /// Optional. When it is null, received messages are parsed and then dropped. When set, it
        /// runs on a thread-pool thread, once per message.
        /// </summary>
        internal Func<Message, Task> OnMessageReceived { get; set; }

        private readonly string m_DeviceId;

        internal MessageHandler(MqttConnectionManager connectionManager, string deviceId)
        {
            m_ConnectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
            m_DeviceId = deviceId ?? throw new ArgumentNullException(nameof(deviceId));
        }

        /// <summary>
        /// Runs synchronously and does not wait for the callback: NotifyMessageReceivedAsync is
        /// started and its task is discarded. Parsing failures, such as a repeated property key,
        /// are logged here and do not reach the MQTT client.
        /// </summary>
        internal void HandleC2DMessageAsync(string topic, ArraySegment<byte> payloadMemory)
        {
            try
            {
                var message = new Message
                {
                    Payload = Payload.FromBinary(payloadMemory),
                    Properties = ParseTopicProperties(topic)
                };

                NotifyMessageReceivedAsync(message);
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error handling C2D message on topic: {Topic}", topic);
            }
        }

        internal async Task SendEventAsync(Message message, CancellationToken cancellationToken = default)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (message.Payload == null)
                throw new ArgumentNullException(nameof(message), "Message Payload cannot be null");

            var messageBytes = message.Payload.Data;

            // Format topic with properties
            var topicBuilder = new StringBuilder();
            // Properties follow the trailing slash, URI-escaped and joined with '&'. For example,
            // {"a b": "1", "c": "x"} gives devices/d1/messages/events/a%20b=1&c=x. With no
            // properties, the topic ends at the slash.
            topicBuilder.Append($"devices/{m_DeviceId}/messages/events/");

            if (message.Properties?.Count > 0)
            {
                topicBuilder.Append(string.Join("&",
                    message.Properties.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}")));
            }

            // Sent with QoS 1 (at least once), so the hub may see duplicates. PublishAsync throws
            // InvalidOperationException when the client is not connected.
            var mqttMessage = new MqttApplicationMessageBuilder()
                .WithTopic(topicBuilder.ToString())
                .WithPayload(messageBytes)
                .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce)
                .Build();

            await m_ConnectionManager.PublishAsync(mqttMessage, cancellationToken);
        }

        /// <summary>
        /// The # wildcard covers every topic under devicebound/, including the property segment
        /// that ParseTopicProperties reads.
        /// </summary>
        internal async Task SetupSubscriptionsAsync()
        {
            // Subscribe to C2D messages
            await m_ConnectionManager.SubscribeAsync($"devices/{m_DeviceId}/messages/devicebound/#");
        }

        private async Task NotifyMessageReceivedAsync(Message message)
        {
            try
            {
                if (OnMessageReceived != null)
                {
                    // The lambda returns the callback's task, so Task.Run completes only when the
                    // callback has finished. Exceptions thrown after its first await are caught here.
                    await Task.Run(() => OnMessageReceived(message)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error during OnMessageReceived callback: {Error}", ex.Message);
            }
        }

        /// <summary>
        /// The pattern scans the whole topic for key=value pairs, with keys stopping at '=',
        /// '&amp;' or '/'. For example, devices/d1/messages/devicebound/%24.mid=7&amp;x=a%20b gives
        /// {"$.mid": "7", "x": "a b"}. A repeated key makes ToDictionary throw.
        /// </summary>
        private static Dictionary<string, string> ParseTopicProperties(string topic)
        {
            // Topic properties are URI-encoded key-value pairs appended to the main topic
            var matches = Regex.Matches(topic, @"([^=&/]+)=([^&]*)");
            return matches.Cast<Match>().ToDictionary(
                m => Uri.UnescapeDataString(m.Groups[1].Value),
                m => Uri.UnescapeDataString(m.Groups[2].Value)
            );
        }
    }
}
