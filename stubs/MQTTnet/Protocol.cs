// Stand-in for MQTTnet 4.x (MQTTnet.Protocol, MQTTnet.Formatter): the protocol enums that the
// project's MQTT clients name. Values are the ones the MQTT specifications put on the wire.
namespace MQTTnet.Protocol
{
    /// <summary>
    /// Delivery guarantee of a message, as sent in the PUBLISH and SUBSCRIBE packets.
    /// </summary>
    public enum MqttQualityOfServiceLevel
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }
}

namespace MQTTnet.Formatter
{
    /// <summary>
    /// Protocol level byte of the CONNECT packet.
    /// </summary>
    public enum MqttProtocolVersion
    {
        Unknown = 0,
        V310 = 3,
        V311 = 4,
        V500 = 5
    }
}
