// Stand-in for MQTTnet 4.x (namespace MQTTnet.Client): the client interface and the extension
// methods that the project's MQTT clients call.
using System;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Packets;

namespace MQTTnet.Client
{
    /// <summary>
    /// An MQTT client connection.
    /// </summary>
    public interface IMqttClient : IDisposable
    {
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

        event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

        bool IsConnected { get; }

        Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default);

        Task DisconnectAsync(MqttClientDisconnectOptions options, CancellationToken cancellationToken = default);

        Task<MqttClientPublishResult> PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default);

        /// <summary>
        /// MQTTnet's IMqttClient also has UnsubscribeAsync, PingAsync, an Options property and a
        /// ConnectingAsync event; this stub leaves them out, so code using them does not build
        /// against it.
        /// </summary>
        Task<MqttClientSubscribeResult> SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Shorter forms of the client calls.
    /// </summary>
    public static class MqttClientExtensions
    {
        public static Task DisconnectAsync(this IMqttClient client)
        {
            return client.DisconnectAsync(new MqttClientDisconnectOptions(), CancellationToken.None);
        }

        public static Task<MqttClientSubscribeResult> SubscribeAsync(this IMqttClient client, MqttTopicFilter topicFilter, CancellationToken cancellationToken = default)
        {
            if (topicFilter == null)
            {
                throw new ArgumentNullException(nameof(topicFilter));
            }

            var options = new MqttClientSubscribeOptions();
            options.TopicFilters.Add(topicFilter);
            return client.SubscribeAsync(options, cancellationToken);
        }
    }
}
