// Stand-in for MQTTnet 4.x: the transports of the client, TCP with optional TLS, and WebSocket
// (RFC 6455, sub-protocol "mqtt") over TCP with optional TLS.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;

namespace MQTTnet.Internal
{
    /// <summary>
    /// A byte stream to the broker: each write carries one whole packet.
    /// </summary>
    internal interface IMqttChannel : IDisposable
    {
        Task WriteAsync(byte[] buffer, CancellationToken cancellationToken);

        Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken);
    }

    internal static class MqttChannelFactory
    {
        /// <summary>
        /// Opens the transport the options name. Cancelling the token closes the socket of an
        /// attempt still under way.
        /// </summary>
        internal static async Task<IMqttChannel> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken)
        {
            bool webSocket = options.WebSocketUri != null;
            Uri uri = webSocket ? new Uri(options.WebSocketUri) : null;
            bool useTls = options.UseTls || (webSocket && uri.Scheme == "wss");
            string host = webSocket ? uri.Host : options.Server;
            int port = webSocket ? uri.Port : options.Port ?? (useTls ? 8883 : 1883);

            var tcpClient = options.AddressFamily == AddressFamily.Unspecified ? new TcpClient() : new TcpClient(options.AddressFamily);
            Stream stream = null;
            try
            {
                using (cancellationToken.Register(() => tcpClient.Close()))
                {
                    await tcpClient.ConnectAsync(host, port).ConfigureAwait(false);
                    tcpClient.NoDelay = true;
                    stream = tcpClient.GetStream();

                    if (useTls)
                    {
                        var sslStream = new SslStream(stream, false, (sender, certificate, chain, errors) =>
                            ValidateServerCertificate(webSocket, sender, certificate, chain, errors));
                        stream = sslStream;
                        var clientCertificates = new X509CertificateCollection();
                        foreach (var certificate in options.ClientCertificates)
                        {
                            clientCertificates.Add(certificate);
                        }
                        await sslStream.AuthenticateAsClientAsync(host, clientCertificates, options.SslProtocols, false).ConfigureAwait(false);
                    }

                    if (webSocket)
                    {
                        var channel = new WebSocketChannel(tcpClient, stream);
                        await channel.HandshakeAsync(uri).ConfigureAwait(false);
                        return channel;
                    }
                    return new StreamChannel(tcpClient, stream);
                }
            }
            catch
            {
                stream?.Dispose();
                tcpClient.Close();
                throw;
            }
        }

        /// <summary>
        /// A WebSocket connection is an HTTPS request on .NET Framework, so it follows the
        /// process's ServicePointManager callback where one is set; otherwise, and for plain TCP,
        /// only a certificate that the system trusts and that names the host is accepted.
        /// </summary>
        private static bool ValidateServerCertificate(bool webSocket, object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // MQTTnet's TLS options let a connection set its own certificate validation handler,
            // or allow chain and name errors. This stub has no such settings, so only the
            // process-wide callback (for WebSocket) and the plain error check below decide.
            var callback = ServicePointManager.ServerCertificateValidationCallback;
            if (webSocket && callback != null)
            {
                return callback(sender, certificate, chain, errors);
            }
            return errors == SslPolicyErrors.None;
        }
    }

    internal class StreamChannel : IMqttChannel
    {
        private readonly TcpClient m_TcpClient;

        internal StreamChannel(TcpClient tcpClient, Stream stream)
        {
            m_TcpClient = tcpClient;
            Stream = stream;
        }

        protected Stream Stream { get; }

        public virtual Task WriteAsync(byte[] buffer, CancellationToken cancellationToken)
        {
            return Stream.WriteAsync(buffer, 0, buffer.Length, cancellationToken);
        }

        public virtual Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            return Stream.ReadAsync(buffer, offset, count, cancellationToken);
        }

        public void Dispose()
        {
            try
            {
                Stream.Dispose();
            }
            catch (Exception)
            {
                // the socket is closed below either way
            }
            m_TcpClient.Close();
        }
    }

    /// <summary>
    /// Client side of RFC 6455: every packet goes out as one masked binary frame; frames read are
    /// unwrapped into a plain byte stream, pings are answered and a close frame ends the stream.
    /// </summary>
    internal sealed class WebSocketChannel : StreamChannel
    {
        private const string HANDSHAKE_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private readonly SemaphoreSlim m_FrameWriteLock = new SemaphoreSlim(1, 1);
        private readonly RandomNumberGenerator m_Random = RandomNumberGenerator.Create();
        private long m_FrameRemaining;
        private byte[] m_FrameMask;
        private long m_FramePosition;
        private bool m_Closed;

        internal WebSocketChannel(TcpClient tcpClient, Stream stream)
            : base(tcpClient, stream)
        {
        }

        internal async Task HandshakeAsync(Uri uri)
        {
            var keyBytes = new byte[16];
            m_Random.GetBytes(keyBytes);
            var key = Convert.ToBase64String(keyBytes);
            var request = $"GET {uri.PathAndQuery} HTTP/1.1\r\n" +
                          $"Host: {uri.Authority}\r\n" +
                          "Upgrade: websocket\r\n" +
                          "Connection: Upgrade\r\n" +
                          $"Sec-WebSocket-Key: {key}\r\n" +
                          "Sec-WebSocket-Version: 13\r\n" +
                          "Sec-WebSocket-Protocol: mqtt\r\n\r\n";
            var requestBytes = Encoding.ASCII.GetBytes(request);
            await Stream.WriteAsync(requestBytes, 0, requestBytes.Length).ConfigureAwait(false);

            var response = new StringBuilder();
            var one = new byte[1];
            while (!response.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                if (await Stream.ReadAsync(one, 0, 1).ConfigureAwait(false) == 0 || response.Length > 16384)
                {
                    throw new IOException("The WebSocket handshake response ended early.");
                }
                response.Append((char)one[0]);
            }

            var lines = response.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var status = lines[0].Split(' ');
            // Only the status code and Sec-WebSocket-Accept are checked here. .NET's
            // ClientWebSocket, which MQTTnet uses for WebSocket, also requires the Upgrade and
            // Connection headers in the response.
            if (status.Length < 2 || status[1] != "101")
            {
                throw new IOException($"The server refused the WebSocket upgrade: {lines[0]}");
            }

            string expected;
            using (var sha1 = SHA1.Create())
            {
                expected = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + HANDSHAKE_GUID)));
            }
            bool accepted = false;
            foreach (var line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Accept", StringComparison.OrdinalIgnoreCase))
                {
                    accepted = line.Substring(colon + 1).Trim() == expected;
                }
            }
            if (!accepted)
            {
                throw new IOException("The WebSocket handshake response carries a wrong Sec-WebSocket-Accept.");
            }
        }

        public override Task WriteAsync(byte[] buffer, CancellationToken cancellationToken)
        {
            return WriteFrameAsync(0x2, buffer, cancellationToken);
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            while (m_FrameRemaining == 0)
            {
                if (m_Closed || !await ReadFrameHeaderAsync(cancellationToken).ConfigureAwait(false))
                {
                    return 0;
                }
            }

            int read = await Stream.ReadAsync(buffer, offset, (int)Math.Min(count, m_FrameRemaining), cancellationToken).ConfigureAwait(false);
            if (read == 0)
            {
                return 0;
            }
            // RFC 6455 has a client close the connection when a server sends a masked frame, and
            // .NET's ClientWebSocket rejects such a frame. This stub instead unmasks the payload
            // and passes it on.
            if (m_FrameMask != null)
            {
                for (int i = 0; i < read; i++)
                {
                    buffer[offset + i] ^= m_FrameMask[(m_FramePosition + i) % 4];
                }
            }
            m_FramePosition += read;
            m_FrameRemaining -= read;
            return read;
        }

        /// <summary>
        /// Reads frame headers until a data frame with a payload starts; control frames are
        /// handled on the way. False when the stream or the WebSocket closed.
        /// </summary>
        private async Task<bool> ReadFrameHeaderAsync(CancellationToken cancellationToken)
        {
            var header = await ReadBytesAsync(2, cancellationToken).ConfigureAwait(false);
            if (header == null)
            {
                return false;
            }

            int opcode = header[0] & 0x0F;
            bool masked = (header[1] & 0x80) != 0;
            long length = header[1] & 0x7F;
            if (length == 126 || length == 127)
            {
                var extended = await ReadBytesAsync(length == 126 ? 2 : 8, cancellationToken).ConfigureAwait(false);
                if (extended == null)
                {
                    return false;
                }
                length = 0;
                foreach (var b in extended)
                {
                    length = (length << 8) | b;
                }
            }
            byte[] mask = masked ? await ReadBytesAsync(4, cancellationToken).ConfigureAwait(false) : null;

            if (opcode >= 0x8)
            {
                var payload = await ReadBytesAsync((int)length, cancellationToken).ConfigureAwait(false) ?? Array.Empty<byte>();
                if (mask != null)
                {
                    for (int i = 0; i < payload.Length; i++)
                    {
                        payload[i] ^= mask[i % 4];
                    }
                }
                if (opcode == 0x8)
                {
                    m_Closed = true;
                    return false;
                }
                if (opcode == 0x9)
                {
                    await WriteFrameAsync(0xA, payload, cancellationToken).ConfigureAwait(false);
                }
                return true;
            }

            m_FrameRemaining = length;
            m_FrameMask = mask;
            m_FramePosition = 0;
            return true;
        }

        private async Task<byte[]> ReadBytesAsync(int count, CancellationToken cancellationToken)
        {
            var buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = await Stream.ReadAsync(buffer, offset, count - offset, cancellationToken).ConfigureAwait(false);
                if (read == 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }

        private async Task WriteFrameAsync(int opcode, byte[] payload, CancellationToken cancellationToken)
        {
            var frame = new MemoryStream(payload.Length + 14);
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)(0x80 | payload.Length));
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(0x80 | 126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(0x80 | 127);
                for (int shift = 56; shift >= 0; shift -= 8)
                {
                    frame.WriteByte((byte)((long)payload.Length >> shift));
                }
            }

            var mask = new byte[4];
            m_Random.GetBytes(mask);
            frame.Write(mask, 0, 4);
            for (int i = 0; i < payload.Length; i++)
            {
                frame.WriteByte((byte)(payload[i] ^ mask[i % 4]));
            }

            var bytes = frame.ToArray();
            await m_FrameWriteLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await Stream.WriteAsync(bytes, 0, bytes.Length, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                m_FrameWriteLock.Release();
            }
        }
    }
}
