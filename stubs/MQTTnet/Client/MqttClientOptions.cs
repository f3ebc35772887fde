// Stand-in for MQTTnet 4.x (namespace MQTTnet.Client): the client options and their builders, with
// the members that the project's MQTT clients call.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using MQTTnet.Formatter;
using MQTTnet.Packets;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    /// <summary>
    /// Settings of one connection: transport, TLS, identity and session.
    /// </summary>
    public sealed class MqttClientOptions
    {
        /// <summary>
        /// This stub keeps only the settings its own builders set, and keeps them as internal
        /// members. MQTTnet's MqttClientOptions exposes its settings publicly and holds more of
        /// them, such as the communication timeout and the will message.
        /// </summary>
        internal string ClientId { get; set; } = Guid.NewGuid().ToString("N");

        internal MqttProtocolVersion ProtocolVersion { get; set; } = MqttProtocolVersion.V311;

        internal string UserName { get; set; }

        internal byte[] Password { get; set; }

        internal bool CleanSession { get; set; } = true;

        internal TimeSpan KeepAlivePeriod { get; set; } = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Broker host and port for a TCP connection; null when the WebSocket URI is used.
        /// </summary>
        internal string Server { get; set; }

        internal int? Port { get; set; }

        internal AddressFamily AddressFamily { get; set; } = AddressFamily.Unspecified;

        /// <summary>
        /// ws:// or wss:// URI of the broker's WebSocket endpoint; null for TCP.
        /// </summary>
        internal string WebSocketUri { get; set; }

        internal bool UseTls { get; set; }

        internal List<X509Certificate2> ClientCertificates { get; } = new List<X509Certificate2>();

        internal SslProtocols SslProtocols { get; set; } = SslProtocols.Tls12;
    }

    /// <summary>
    /// Builds <see cref="MqttClientOptions"/>.
    /// </summary>
    public sealed class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions m_Options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithClientId(string clientId)
        {
            m_Options.ClientId = clientId ?? string.Empty;
            return this;
        }

        public MqttClientOptionsBuilder WithCredentials(string username, string password)
        {
            return WithCredentials(username, password == null ? null : System.Text.Encoding.UTF8.GetBytes(password));
        }

        public MqttClientOptionsBuilder WithCredentials(string username, byte[] password)
        {
            m_Options.UserName = username;
            m_Options.Password = password;
            return this;
        }

        public MqttClientOptionsBuilder WithTcpServer(string server, int? port = null)
        {
            return WithTcpServer(server, port, AddressFamily.Unspecified);
        }

        public MqttClientOptionsBuilder WithTcpServer(string server, int? port, AddressFamily addressFamily)
        {
            m_Options.Server = server ?? throw new ArgumentNullException(nameof(server));
            m_Options.Port = port;
            m_Options.AddressFamily = addressFamily;
            m_Options.WebSocketUri = null;
            return this;
        }

        public MqttClientOptionsBuilder WithWebSocketServer(Action<MqttClientWebSocketOptionsBuilder> configure)
        {
            var builder = new MqttClientWebSocketOptionsBuilder();
            configure?.Invoke(builder);
            // Only the URI is taken from the WebSocket builder here. MQTTnet's WebSocket options
            // builder can also set request headers, cookies and a proxy.
            m_Options.WebSocketUri = builder.Uri ?? throw new ArgumentException("The WebSocket URI is missing.", nameof(configure));
            m_Options.Server = null;
            return this;
        }

        public MqttClientOptionsBuilder WithTlsOptions(Action<MqttClientTlsOptionsBuilder> configure)
        {
            var builder = new MqttClientTlsOptionsBuilder(m_Options);
            configure?.Invoke(builder);
            return this;
        }

        public MqttClientOptionsBuilder WithProtocolVersion(MqttProtocolVersion protocolVersion)
        {
            m_Options.ProtocolVersion = protocolVersion;
            return this;
        }

        public MqttClientOptionsBuilder WithKeepAlivePeriod(TimeSpan keepAlivePeriod)
        {
            m_Options.KeepAlivePeriod = keepAlivePeriod;
            return this;
        }

        public MqttClientOptionsBuilder WithCleanSession(bool cleanSession = true)
        {
            m_Options.CleanSession = cleanSession;
            return this;
        }

        public MqttClientOptions Build()
        {
            if (m_Options.Server == null && m_Options.WebSocketUri == null)
            {
                throw new InvalidOperationException("A TCP server or a WebSocket server must be set.");
            }

            return m_Options;
        }
    }

    /// <summary>
    /// Configures TLS of a connection.
    /// </summary>
    public sealed class MqttClientTlsOptionsBuilder
    {
        private readonly MqttClientOptions m_Options;

        internal MqttClientTlsOptionsBuilder(MqttClientOptions options)
        {
            m_Options = options;
        }

        public MqttClientTlsOptionsBuilder UseTls(bool useTls = true)
        {
            m_Options.UseTls = useTls;
            return this;
        }

        public MqttClientTlsOptionsBuilder WithClientCertificates(IEnumerable<X509Certificate2> certificates)
        {
            m_Options.ClientCertificates.Clear();
            if (certificates != null)
            {
                m_Options.ClientCertificates.AddRange(certificates);
            }
            return this;
        }

        public MqttClientTlsOptionsBuilder WithSslProtocols(SslProtocols sslProtocols)
        {
            m_Options.SslProtocols = sslProtocols;
            return this;
        }
    }

    /// <summary>
    /// Configures the WebSocket endpoint of a connection.
    /// </summary>
    public sealed class MqttClientWebSocketOptionsBuilder
    {
        internal string Uri { get; private set; }

        public MqttClientWebSocketOptionsBuilder WithUri(string uri)
        {
            Uri = uri;
            return this;
        }
    }

    /// <summary>
    /// Topic filters of one SUBSCRIBE packet.
    /// </summary>
    public sealed class MqttClientSubscribeOptions
    {
        internal List<MqttTopicFilter> TopicFilters { get; } = new List<MqttTopicFilter>();
    }

    /// <summary>
    /// Builds <see cref="MqttClientSubscribeOptions"/>.
    /// </summary>
    public sealed class MqttClientSubscribeOptionsBuilder
    {
        private readonly MqttClientSubscribeOptions m_Options = new MqttClientSubscribeOptions();

        public MqttClientSubscribeOptionsBuilder WithTopicFilter(Action<MqttTopicFilterBuilder> configure)
        {
            var builder = new MqttTopicFilterBuilder();
            configure?.Invoke(builder);
            m_Options.TopicFilters.Add(builder.Build());
            return this;
        }

        public MqttClientSubscribeOptions Build()
        {
            if (m_Options.TopicFilters.Count == 0)
            {
                throw new InvalidOperationException("At least one topic filter must be set.");
            }

            return m_Options;
        }
    }

    /// <summary>
    /// Reason of a DISCONNECT; the values are the MQTT 5 reason codes.
    /// </summary>
    public enum MqttClientDisconnectOptionsReason
    {
        /// <summary>
        /// This stub defines only two reasons. MQTTnet's enum also names the other MQTT 5
        /// DISCONNECT reason codes.
        /// </summary>
        NormalDisconnection = 0,
        UnspecifiedError = 128
    }

    /// <summary>
    /// Settings of a DISCONNECT.
    /// </summary>
    public sealed class MqttClientDisconnectOptions
    {
        public MqttClientDisconnectOptionsReason Reason { get; set; } = MqttClientDisconnectOptionsReason.NormalDisconnection;
    }
}
