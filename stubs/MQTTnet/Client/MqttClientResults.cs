// Stand-in for MQTTnet 4.x (namespace MQTTnet.Client): the results and event arguments of the
// client, with the members that the project's MQTT clients read.
using System;
using System.Collections.Generic;

namespace MQTTnet.Client
{
    /// <summary>
    /// Result of a CONNECT; the values are the MQTT 5 reason codes, to which the MQTT 3.1.1 return
    /// codes are mapped.
    /// </summary>
    public enum MqttClientConnectResultCode
    {
        Success = 0,
        UnspecifiedError = 128,
        UnsupportedProtocolVersion = 132,
        ClientIdentifierNotValid = 133,
        BadUserNameOrPassword = 134,
        NotAuthorized = 135,
        ServerUnavailable = 136
    }

    public sealed class MqttClientConnectResult
    {
        public MqttClientConnectResultCode ResultCode { get; internal set; }
    }

    /// <summary>
    /// Outcome of a PUBLISH: QoS 0 always succeeds once written, QoS 1 succeeds when the PUBACK
    /// carries no error reason.
    /// </summary>
    public sealed class MqttClientPublishResult
    {
        public bool IsSuccess => ReasonCode < 0x80;

        internal int ReasonCode { get; set; }
    }

    /// <summary>
    /// Result of one topic filter of a SUBSCRIBE; the values are those of the SUBACK.
    /// </summary>
    public enum MqttClientSubscribeResultCode
    {
        GrantedQoS0 = 0,
        GrantedQoS1 = 1,
        GrantedQoS2 = 2,
        UnspecifiedError = 128
    }

    public sealed class MqttClientSubscribeResultItem
    {
        public MqttClientSubscribeResultCode ResultCode { get; internal set; }
    }

    public sealed class MqttClientSubscribeResult
    {
        public IReadOnlyCollection<MqttClientSubscribeResultItem> Items { get; internal set; }
    }

    public sealed class MqttClientConnectedEventArgs : EventArgs
    {
        public MqttClientConnectedEventArgs(MqttClientConnectResult connectResult)
        {
            ConnectResult = connectResult;
        }

        public MqttClientConnectResult ConnectResult { get; }
    }

    public sealed class MqttClientDisconnectedEventArgs : EventArgs
    {
        public MqttClientDisconnectedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// Null for a disconnect the client asked for, else the failure that broke the connection.
        /// </summary>
        public Exception Exception { get; }
    }

    public sealed class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(MqttApplicationMessage applicationMessage)
        {
            ApplicationMessage = applicationMessage;
        }

        public MqttApplicationMessage ApplicationMessage { get; }
    }
}
