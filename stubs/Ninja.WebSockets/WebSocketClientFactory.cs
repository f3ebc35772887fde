// Stand-in for Ninja.WebSockets (no registry serves it): WebSocketClientFactory with the members
// that Ion.Cloud.Client's RtcBaseDolbySession calls and overrides. The opening handshake (RFC 6455)
// runs over the stream that GetStream returns; the framework's client WebSocket then works over
// that stream.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ninja.WebSockets
{
    /// <summary>
    /// Opens client WebSockets; derived classes choose how the TCP or TLS stream is made.
    /// </summary>
    public class WebSocketClientFactory
    {
        private const string HANDSHAKE_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private const int BUFFER_SIZE = 16 * 1024;

        /// <summary>
        /// Connects to a ws:// or wss:// URI and returns the open WebSocket.
        /// </summary>
        public async Task<WebSocket> ConnectAsync(Uri uri, CancellationToken token = default)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            bool isSecure = uri.Scheme == "wss" || uri.Scheme == "https";
            int port = uri.Port > 0 ? uri.Port : (isSecure ? 443 : 80);
            var stream = await GetStream(Guid.NewGuid(), isSecure, true, uri.Host, port, token).ConfigureAwait(false);
            try
            {
                await HandshakeAsync(stream, uri, token).ConfigureAwait(false);
            }
            catch
            {
                stream.Dispose();
                throw;
            }

            return WebSocket.CreateClientWebSocket(stream, null, BUFFER_SIZE, BUFFER_SIZE, WebSocket.DefaultKeepAliveInterval, false,
                WebSocket.CreateClientBuffer(BUFFER_SIZE, BUFFER_SIZE));
        }

        /// <summary>
        /// Opens the connection the handshake runs on: TCP, wrapped in TLS when isSecure.
        /// </summary>
        protected virtual async Task<Stream> GetStream(Guid loggingGuid, bool isSecure, bool noDelay, string host, int port, CancellationToken cancellationToken)
        {
            var tcpClient = new TcpClient { NoDelay = noDelay };
            await tcpClient.ConnectAsync(host, port).ConfigureAwait(false);
            Stream stream = tcpClient.GetStream();
            if (isSecure)
            {
                var sslStream = new SslStream(stream, false);
                await sslStream.AuthenticateAsClientAsync(host).ConfigureAwait(false);
                stream = sslStream;
            }
            return stream;
        }

        private static async Task HandshakeAsync(Stream stream, Uri uri, CancellationToken token)
        {
            var keyBytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(keyBytes);
            }
            var key = Convert.ToBase64String(keyBytes);
            var request = Encoding.ASCII.GetBytes(
                $"GET {uri.PathAndQuery} HTTP/1.1\r\n" +
                $"Host: {uri.Host}:{uri.Port}\r\n" +
                "Upgrade: websocket\r\n" +
                "Connection: Upgrade\r\n" +
                $"Sec-WebSocket-Key: {key}\r\n" +
                "Sec-WebSocket-Version: 13\r\n\r\n");
            await stream.WriteAsync(request, 0, request.Length, token).ConfigureAwait(false);

            // The response is read a byte at a time so that no frame after it is consumed.
            var response = new StringBuilder();
            var one = new byte[1];
            while (!response.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                if (response.Length > 16384 || await stream.ReadAsync(one, 0, 1, token).ConfigureAwait(false) == 0)
                {
                    throw new WebSocketException("The WebSocket handshake response ended early.");
                }
                response.Append((char)one[0]);
            }

            var lines = response.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var status = lines[0].Split(' ');
            if (status.Length < 2 || status[1] != "101")
            {
                throw new WebSocketException($"The server refused the WebSocket upgrade: {lines[0]}");
            }

            string expected;
            using (var sha1 = SHA1.Create())
            {
                expected = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + HANDSHAKE_GUID)));
            }
            foreach (var line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Accept", StringComparison.OrdinalIgnoreCase)
                    && line.Substring(colon + 1).Trim() == expected)
                {
                    return;
                }
            }
            throw new WebSocketException("The WebSocket handshake response carries no matching Sec-WebSocket-Accept.");
        }
    }
}
