// Stand-in for MQTTnet 4.x (namespace MQTTnet): the factory that the project's MQTT clients create
// their client with.
using MQTTnet.Client;

namespace MQTTnet
{
    /// <summary>
    /// Creates MQTT clients.
    /// </summary>
    public sealed class MqttFactory
    {
        public IMqttClient CreateMqttClient()
        {
            return new MqttClient();
        }
    }
}
