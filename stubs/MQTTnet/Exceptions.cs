// Stand-in for MQTTnet 4.x (MQTTnet.Exceptions, MQTTnet.Adapter): the exceptions that the project's
// MQTT clients catch.
using System;
using MQTTnet.Client;

namespace MQTTnet.Exceptions
{
    /// <summary>
    /// Raised when the connection to the broker fails or breaks.
    /// </summary>
    public class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(string message)
            : base(message)
        {
        }

        public MqttCommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace MQTTnet.Adapter
{
    using MQTTnet.Exceptions;

    /// <summary>
    /// Raised by ConnectAsync when the broker refuses the connection in its CONNACK.
    /// </summary>
    public class MqttConnectingFailedException : MqttCommunicationException
    {
        public MqttConnectingFailedException(string message, Exception innerException, MqttClientConnectResult connectResult)
            : base(message, innerException)
        {
            Result = connectResult;
        }

        public MqttClientConnectResult Result { get; }

        public MqttClientConnectResultCode ResultCode => Result?.ResultCode ?? MqttClientConnectResultCode.UnspecifiedError;
    }
}
