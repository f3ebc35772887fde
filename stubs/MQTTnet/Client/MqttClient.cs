// Stand-in for MQTTnet 4.x (namespace MQTTnet.Client): the client that MqttFactory creates. It
// connects, subscribes, publishes with QoS 0 and 1, receives messages (acknowledging QoS 1 and 2),
// keeps the connection alive with PINGREQ and reports a broken connection.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Adapter;
using MQTTnet.Exceptions;
using MQTTnet.Formatter;
using MQTTnet.Internal;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public sealed class MqttClient : IMqttClient
    {
        private readonly object m_StateLock = new object();
        private readonly SemaphoreSlim m_WriteLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Waits for PUBACK and SUBACK by packet identifier.
        /// </summary>
        private readonly ConcurrentDictionary<ushort, TaskCompletionSource<MqttPacket>> m_PendingReplies = new ConcurrentDictionary<ushort, TaskCompletionSource<MqttPacket>>();
        private IMqttChannel m_Channel;
        private MqttClientOptions m_Options;
        private CancellationTokenSource m_ConnectionCancellation;
        private int m_NextPacketId;
        private volatile bool m_IsConnected;
        private volatile bool m_PingOutstanding;
        private bool m_Disposed;

        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

        public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

        public bool IsConnected => m_IsConnected;

        /// <summary>
        /// Throws MqttConnectingFailedException when the broker refuses in its CONNACK, and
        /// MqttCommunicationException when the broker cannot be reached. The Connected handlers run
        /// before this returns; when one fails, the connection is closed and the failure rethrown.
        /// </summary>
        public async Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            if (m_Disposed)
            {
                throw new ObjectDisposedException(nameof(MqttClient));
            }
            if (m_IsConnected)
            {
                throw new InvalidOperationException("The client is already connected.");
            }

            IMqttChannel channel = null;
            MqttClientConnectResult result;
            try
            {
                channel = await MqttChannelFactory.ConnectAsync(options, cancellationToken).ConfigureAwait(false);
                using (cancellationToken.Register(() => channel.Dispose()))
                {
                    await channel.WriteAsync(MqttPacketCodec.EncodeConnect(options), cancellationToken).ConfigureAwait(false);
                    var connAck = await MqttPacketCodec.ReadPacketAsync(channel, cancellationToken).ConfigureAwait(false);
                    if (connAck == null || connAck.Type != MqttPacket.CONNACK)
                    {
                        throw new MqttCommunicationException("The broker did not answer CONNECT with CONNACK.");
                    }
                    result = MqttPacketCodec.DecodeConnAck(connAck, options.ProtocolVersion);
                }
            }
            catch (Exception ex)
            {
                channel?.Dispose();
                cancellationToken.ThrowIfCancellationRequested();
                if (ex is MqttCommunicationException)
                {
                    throw;
                }
                throw new MqttCommunicationException($"Connecting to the broker failed: {ex.Message}", ex);
            }

            if (result.ResultCode != MqttClientConnectResultCode.Success)
            {
                channel.Dispose();
                throw new MqttConnectingFailedException($"Connecting with the MQTT broker failed ({result.ResultCode}).", null, result);
            }

            var connectionCancellation = new CancellationTokenSource();
            lock (m_StateLock)
            {
                m_Options = options;
                m_Channel = channel;
                m_ConnectionCancellation = connectionCancellation;
                m_PingOutstanding = false;
                m_IsConnected = true;
            }
            _ = Task.Run(() => ReceiveLoopAsync(channel, options.ProtocolVersion, connectionCancellation));
            if (options.KeepAlivePeriod > TimeSpan.Zero)
            {
                _ = Task.Run(() => KeepAliveLoopAsync(options.KeepAlivePeriod, connectionCancellation));
            }

            try
            {
                await InvokeAsync(ConnectedAsync, new MqttClientConnectedEventArgs(result)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                await CloseAsync(connectionCancellation, ex).ConfigureAwait(false);
                throw;
            }
            return result;
        }

        public async Task DisconnectAsync(MqttClientDisconnectOptions options, CancellationToken cancellationToken = default)
        {
            var connectionCancellation = m_ConnectionCancellation;
            if (!m_IsConnected)
            {
                return;
            }

            try
            {
                var reason = options?.Reason ?? MqttClientDisconnectOptionsReason.NormalDisconnection;
                await WriteAsync(MqttPacketCodec.EncodeDisconnect(reason, m_Options.ProtocolVersion), cancellationToken).ConfigureAwait(false);
            }
            catch (MqttCommunicationException)
            {
                // the connection is closed below either way
            }
            await CloseAsync(connectionCancellation, null).ConfigureAwait(false);
        }

        public async Task<MqttClientPublishResult> PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default)
        {
            if (applicationMessage == null)
            {
                throw new ArgumentNullException(nameof(applicationMessage));
            }
            EnsureConnected();
            var version = m_Options.ProtocolVersion;

            switch (applicationMessage.QualityOfServiceLevel)
            {
                case MqttQualityOfServiceLevel.AtMostOnce:
                    await WriteAsync(MqttPacketCodec.EncodePublish(applicationMessage, 0, version), cancellationToken).ConfigureAwait(false);
                    return new MqttClientPublishResult();

                case MqttQualityOfServiceLevel.AtLeastOnce:
                    var packetId = NextPacketId();
                    var pubAck = await RequestAsync(packetId, MqttPacketCodec.EncodePublish(applicationMessage, packetId, version), cancellationToken).ConfigureAwait(false);
                    return new MqttClientPublishResult { ReasonCode = MqttPacketCodec.DecodePubAckReason(pubAck) };

                // Unlike MQTTnet, which publishes QoS 2 through the PUBREC, PUBREL and PUBCOMP
                // exchange, this stub refuses a QoS 2 message with NotSupportedException before
                // anything is sent.
                default:
                    throw new NotSupportedException("Publishing with QoS 2 is not supported.");
            }
        }

        public async Task<MqttClientSubscribeResult> SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            EnsureConnected();

            var packetId = NextPacketId();
            var subAck = await RequestAsync(packetId, MqttPacketCodec.EncodeSubscribe(options, packetId, m_Options.ProtocolVersion), cancellationToken).ConfigureAwait(false);
            return new MqttClientSubscribeResult { Items = MqttPacketCodec.DecodeSubAck(subAck, m_Options.ProtocolVersion) };
        }

        /// <summary>
        /// Closes the connection without a DISCONNECT packet.
        /// </summary>
        public void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            m_Disposed = true;
            CloseAsync(m_ConnectionCancellation, null).GetAwaiter().GetResult();
        }

        private void EnsureConnected()
        {
            if (!m_IsConnected)
            {
                throw new InvalidOperationException("The MQTT client is not connected.");
            }
        }

        private ushort NextPacketId()
        {
            while (true)
            {
                var id = (ushort)Interlocked.Increment(ref m_NextPacketId);
                if (id != 0 && !m_PendingReplies.ContainsKey(id))
                {
                    return id;
                }
            }
        }

        /// <summary>
        /// Sends a packet and waits for the reply carrying the same packet identifier.
        /// </summary>
        private async Task<MqttPacket> RequestAsync(ushort packetId, byte[] packet, CancellationToken cancellationToken)
        {
            var reply = new TaskCompletionSource<MqttPacket>(TaskCreationOptions.RunContinuationsAsynchronously);
            m_PendingReplies[packetId] = reply;
            try
            {
                await WriteAsync(packet, cancellationToken).ConfigureAwait(false);
                using (cancellationToken.Register(() => reply.TrySetCanceled()))
                {
                    return await reply.Task.ConfigureAwait(false);
                }
            }
            finally
            {
                m_PendingReplies.TryRemove(packetId, out _);
            }
        }

        private async Task WriteAsync(byte[] packet, CancellationToken cancellationToken)
        {
            await m_WriteLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                var channel = m_Channel;
                if (channel == null)
                {
                    throw new MqttCommunicationException("The connection to the broker is closed.");
                }
                await channel.WriteAsync(packet, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                throw new MqttCommunicationException($"Sending to the broker failed: {ex.Message}", ex);
            }
            finally
            {
                m_WriteLock.Release();
            }
        }

        private async Task ReceiveLoopAsync(IMqttChannel channel, MqttProtocolVersion version, CancellationTokenSource connectionCancellation)
        {
            var token = connectionCancellation.Token;
            try
            {
                while (!token.IsCancellationRequested)
                {
                    var packet = await MqttPacketCodec.ReadPacketAsync(channel, token).ConfigureAwait(false);
                    if (packet == null)
                    {
                        throw new MqttCommunicationException("The broker closed the connection.");
                    }

                    switch (packet.Type)
                    {
                        case MqttPacket.PUBLISH:
                            await HandlePublishAsync(packet, version, token).ConfigureAwait(false);
                            break;
                        case MqttPacket.PUBACK:
                        case MqttPacket.SUBACK:
                            if (m_PendingReplies.TryGetValue(packet.PacketId, out var reply))
                            {
                                reply.TrySetResult(packet);
                            }
                            break;
                        case MqttPacket.PUBREL:
                            await WriteAsync(MqttPacketCodec.EncodeAck(MqttPacket.PUBCOMP, packet.PacketId), token).ConfigureAwait(false);
                            break;
                        case MqttPacket.PINGRESP:
                            m_PingOutstanding = false;
                            break;
                        case MqttPacket.DISCONNECT:
                            throw new MqttCommunicationException("The broker sent DISCONNECT.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!token.IsCancellationRequested)
                {
                    var error = ex as MqttCommunicationException ?? new MqttCommunicationException($"Receiving from the broker failed: {ex.Message}", ex);
                    await CloseAsync(connectionCancellation, error).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// The handlers run before the acknowledgement, so a QoS 1 message is acknowledged once it
        /// was handed over.
        /// </summary>
        private async Task HandlePublishAsync(MqttPacket packet, MqttProtocolVersion version, CancellationToken token)
        {
            var message = MqttPacketCodec.DecodePublish(packet, version, out var packetId);
            try
            {
                await InvokeAsync(ApplicationMessageReceivedAsync, new MqttApplicationMessageReceivedEventArgs(message)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // a failing handler does not stop the connection
            }

            if (message.QualityOfServiceLevel == MqttQualityOfServiceLevel.AtLeastOnce)
            {
                await WriteAsync(MqttPacketCodec.EncodeAck(MqttPacket.PUBACK, packetId), token).ConfigureAwait(false);
            }
            else if (message.QualityOfServiceLevel == MqttQualityOfServiceLevel.ExactlyOnce)
            {
                await WriteAsync(MqttPacketCodec.EncodeAck(MqttPacket.PUBREC, packetId), token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends PINGREQ once a period; a PINGREQ still unanswered a period later means the
        /// connection is broken.
        /// </summary>
        private async Task KeepAliveLoopAsync(TimeSpan period, CancellationTokenSource connectionCancellation)
        {
            var token = connectionCancellation.Token;
            try
            {
                while (!token.IsCancellationRequested)
                {
                    await Task.Delay(period, token).ConfigureAwait(false);
                    if (m_PingOutstanding)
                    {
                        throw new MqttCommunicationException("The broker did not answer PINGREQ.");
                    }
                    // This stub sends PINGREQ every period even while other packets are flowing,
                    // and counts it as unanswered only when the next period ends. MQTTnet instead
                    // sends PINGREQ only after a keep-alive period in which no packet was sent.
                    m_PingOutstanding = true;
                    await WriteAsync(MqttPacketCodec.PingReq, token).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                if (!token.IsCancellationRequested)
                {
                    await CloseAsync(connectionCancellation, ex as MqttCommunicationException ?? new MqttCommunicationException(ex.Message, ex)).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Closes the connection once: pending requests fail and the Disconnected handlers run.
        /// A given cancellation source closes only the connection it belongs to.
        /// </summary>
        private async Task CloseAsync(CancellationTokenSource connectionCancellation, Exception error)
        {
            IMqttChannel channel;
            lock (m_StateLock)
            {
                if (!m_IsConnected || (connectionCancellation != null && connectionCancellation != m_ConnectionCancellation))
                {
                    return;
                }
                m_IsConnected = false;
                channel = m_Channel;
                m_Channel = null;
                connectionCancellation = m_ConnectionCancellation;
            }

            connectionCancellation.Cancel();
            channel?.Dispose();
            foreach (var reply in m_PendingReplies.Values)
            {
                reply.TrySetException(new MqttCommunicationException("The connection to the broker was closed.", error));
            }

            try
            {
                await InvokeAsync(DisconnectedAsync, new MqttClientDisconnectedEventArgs(error)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // a failing handler does not change the outcome
            }
        }

        private static async Task InvokeAsync<TArgs>(Func<TArgs, Task> handlers, TArgs args)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Func<TArgs, Task> handler in handlers.GetInvocationList())
            {
                await handler(args).ConfigureAwait(false);
            }
        }
    }
}
