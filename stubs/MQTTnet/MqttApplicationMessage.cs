// Stand-in for MQTTnet 4.x (namespace MQTTnet): the application message, its builder and the
// topic filter builder, with the members that the project's MQTT clients call.
using System;
using System.Text;
using MQTTnet.Packets;
using MQTTnet.Protocol;

namespace MQTTnet
{
    /// <summary>
    /// A message published to or received from the broker.
    /// </summary>
    public sealed class MqttApplicationMessage
    {
        public string Topic { get; set; }

        /// <summary>
        /// The payload. Received messages get an array of their own, so Array holds exactly the
        /// payload bytes.
        /// </summary>
        public ArraySegment<byte> PayloadSegment { get; set; } = new ArraySegment<byte>(Array.Empty<byte>());

        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
    }

    /// <summary>
    /// Builds an <see cref="MqttApplicationMessage"/>.
    /// </summary>
    public sealed class MqttApplicationMessageBuilder
    {
        private string m_Topic;
        private ArraySegment<byte> m_Payload = new ArraySegment<byte>(Array.Empty<byte>());
        private MqttQualityOfServiceLevel m_QualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce;

        public MqttApplicationMessageBuilder WithTopic(string topic)
        {
            m_Topic = topic;
            return this;
        }

        public MqttApplicationMessageBuilder WithPayload(byte[] payload)
        {
            m_Payload = new ArraySegment<byte>(payload ?? Array.Empty<byte>());
            return this;
        }

        public MqttApplicationMessageBuilder WithPayload(ArraySegment<byte> payload)
        {
            m_Payload = payload.Array == null ? new ArraySegment<byte>(Array.Empty<byte>()) : payload;
            return this;
        }

        public MqttApplicationMessageBuilder WithPayload(string payload)
        {
            m_Payload = new ArraySegment<byte>(Encoding.UTF8.GetBytes(payload ?? string.Empty));
            return this;
        }

        public MqttApplicationMessageBuilder WithQualityOfServiceLevel(MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            m_QualityOfServiceLevel = qualityOfServiceLevel;
            return this;
        }

        public MqttApplicationMessage Build()
        {
            if (string.IsNullOrEmpty(m_Topic))
            {
                throw new InvalidOperationException("The topic of an application message cannot be empty.");
            }

            return new MqttApplicationMessage
            {
                Topic = m_Topic,
                PayloadSegment = m_Payload,
                QualityOfServiceLevel = m_QualityOfServiceLevel
            };
        }
    }

    /// <summary>
    /// Builds one topic filter of a SUBSCRIBE packet.
    /// </summary>
    public sealed class MqttTopicFilterBuilder
    {
        private string m_Topic;
        private MqttQualityOfServiceLevel m_QualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce;

        public MqttTopicFilterBuilder WithTopic(string topic)
        {
            m_Topic = topic;
            return this;
        }

        public MqttTopicFilterBuilder WithQualityOfServiceLevel(MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            m_QualityOfServiceLevel = qualityOfServiceLevel;
            return this;
        }

        public MqttTopicFilter Build()
        {
            if (string.IsNullOrEmpty(m_Topic))
            {
                throw new InvalidOperationException("The topic of a topic filter cannot be empty.");
            }

            return new MqttTopicFilter { Topic = m_Topic, QualityOfServiceLevel = m_QualityOfServiceLevel };
        }
    }
}

namespace MQTTnet.Packets
{
    /// <summary>
    /// One topic filter of a SUBSCRIBE packet.
    /// </summary>
    public sealed class MqttTopicFilter
    {
        public string Topic { get; set; }

        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
    }
}
