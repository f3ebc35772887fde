/*
 * Checks whether an http, https, ws or wss endpoint is reachable. It resolves the host to IPv4
 * addresses, opens a TCP connection to the first address that accepts, and for https and wss
 * completes a TLS 1.2 handshake with certificate validation. All three steps share one
 * CancellationTokenSource, so timeoutSeconds bounds the whole check rather than each step. Nothing
 * is sent beyond the handshake, and the connection is disposed when the check ends. Every failure,
 * the timeout included, comes out as a ConnectivityException whose message names the step that
 * failed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Extensions;
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client
{
    public static class ConnectivityTester
    {
        public static async Task TestConnectionAsync(
            string uriString, 
            X509CertificateCollection certs = null, 
            int timeoutSeconds = 10)
        {
            // Fails before any network work when the string isn't an absolute URI; this check and
            // the scheme check throw outside the try, so their messages stay as written.
            if (!Uri.TryCreate(uriString, UriKind.Absolute, out var uri))
            {
                throw new ConnectivityException($"Configuration Error: Invalid URI format '{uriString}'.");
            }

            // Scheme comparisons ignore case, so "WSS" counts as secure.
            bool isSecure = uri.Scheme.Equals(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase) ||
                            uri.Scheme.Equals("wss", StringComparison.OrdinalIgnoreCase);
            
            bool isInsecure = uri.Scheme.Equals(Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase) ||
                              uri.Scheme.Equals("ws", StringComparison.OrdinalIgnoreCase);

            if (!isSecure && !isInsecure)
            {
                throw new ConnectivityException($"Configuration Error: Scheme '{uri.Scheme}' is not supported. Use http, https, ws, or wss.");
            }

            try
            {
                // The timeout starts only after validation; with timeoutSeconds 10, a DNS lookup
                // taking 8 s leaves 2 s for TCP and TLS together.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));
                
                var ips = await ResolveDnsAsync(uri.Host, cts.Token);
                
                int defaultPort = isSecure ? 443 : 80;
                // Uri.Port is -1 when the scheme has no known default and no port is given; the
                // fallback then uses 443 for secure schemes and 80 otherwise.
                int port = uri.Port > 0 ? uri.Port : defaultPort;

                using var client = await ConnectTcpAsync(ips, port, cts.Token);
                
                if (isSecure)
                {
                    await PerformSslHandshakeAsync(client, uri.Host, certs, cts.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // Any cancellation is reported as a timeout, since the only token in use comes
                // from timeoutSeconds.
                throw new ConnectivityException($"Operation timed out for '{uri.Host}'.");
            }
            catch (Exception ex) when (ex is not ConnectivityException)
            {
                // The filter lets the helpers' ConnectivityExceptions pass through with their
                // step-specific messages and wraps everything else.
                throw new ConnectivityException($"Unexpected Error for '{uri.Host}': {ex.Message}");
            }
        }

        private static async Task<IPAddress[]> ResolveDnsAsync(string host, CancellationToken token)
        {
            try
            {
                // An IP literal skips DNS entirely, and an IPv6 literal is rejected here.
                if (IPAddress.TryParse(host, out var ip))
                {
                    if (ip.AddressFamily != AddressFamily.InterNetwork)
                        throw new ConnectivityException($"DNS Error: IP '{host}' is IPv6, but only IPv4 is supported.");
                    return new[] { ip };
                }

                var addressesTask = Dns.GetHostAddressesAsync(host);
                // WaitAsync stops waiting when the token fires, but the lookup itself is not given
                // the token.
                await addressesTask.WaitAsync(token);
                // The task has completed by now, so Result does not block; IPv6 addresses are
                // dropped.
                var ipv4Addresses = addressesTask.Result.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray();

                // A host that resolves only to IPv6 addresses ends up here with an empty array.
                return ipv4Addresses.Length == 0
                    ? throw new ConnectivityException($"DNS Error: No IPv4 records found for '{host}' (A Records missing).")
                    : ipv4Addresses;
            }
            catch (SocketException ex)
            {
                throw new ConnectivityException($"DNS Error: Failed to resolve '{host}'. Code: {ex.SocketErrorCode}.");
            }
            catch (Exception ex) when (ex is not ConnectivityException and not OperationCanceledException)
            {
                throw new ConnectivityException($"DNS Error for '{host}': {ex.Message}");
            }
        }

        /// <summary>
        /// Tries the addresses in order and returns the first connected client, which the caller
        /// then owns and disposes.
        /// </summary>
        private static async Task<TcpClient> ConnectTcpAsync(IPAddress[] ips, int port, CancellationToken token)
        {
            Exception lastException = null;

            foreach (var ip in ips)
            {
                // If the token fires before any attempt, the loop ends with lastException null and
                // the failure reason reads "Unknown".
                if (token.IsCancellationRequested) break;

                var client = new TcpClient { NoDelay = true };
                try
                {
                    await client.ConnectAsync(ip, port).WaitAsync(token);
                    return client;
                }
                catch (Exception ex)
                {
                    client.Dispose();
                    // Cancellation is rethrown so that it becomes a timeout rather than a TCP
                    // failure; other errors move on to the next address.
                    if (ex is OperationCanceledException) throw;
                    lastException = ex;
                }
            }

            // Only the last failure is reported; for example, if both of two addresses refuse, the
            // message shows the first address and ConnectionRefused.
            string reason = lastException is SocketException se ? se.SocketErrorCode.ToString() : lastException?.Message ?? "Unknown";
            throw new ConnectivityException($"TCP Connection Failed. Target: {ips.FirstOrDefault()}:{port}. Last Error: {reason}.");
        }

        private static async Task PerformSslHandshakeAsync(
            TcpClient client, 
            string host, 
            X509CertificateCollection certs, 
            CancellationToken token)
        {
            // Captured by the callback so the catch below can tell a certificate rejection apart
            // from other TLS errors.
            string validationErrorDetails = null;

            bool CertificateValidationCallback(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                // The certificate is accepted only when there are no policy errors at all.
                if (sslPolicyErrors == SslPolicyErrors.None) return true;

                // Joins every chain status other than NoError with "; ".
                string chainDetails = chain != null 
                    ? string.Join("; ", chain.ChainStatus.Where(s => s.Status != X509ChainStatusFlags.NoError).Select(s => s.Status.ToString()).ToArray()) 
                    : "";
                
                chainDetails = !string.IsNullOrEmpty(chainDetails) ? $" Chain: [{chainDetails}]" : "";
                validationErrorDetails = $"Policy: {sslPolicyErrors}.{chainDetails}";

                // Rejecting makes AuthenticateAsClientAsync throw AuthenticationException.
                return false; 
            }

            try
            {
                var stream = client.GetStream();
                // leaveInnerStreamOpen is true, so disposing the SslStream leaves the socket to
                // the caller's TcpClient.
                using var sslStream = new SslStream(stream, true, CertificateValidationCallback);
                
                // Allows TLS 1.2 only, offers certs as client certificates (null means none), and
                // skips the revocation check.
                await sslStream.AuthenticateAsClientAsync(host, certs, SslProtocols.Tls12, false)
                    .WaitAsync(token);
            }
            catch (AuthenticationException ex)
            {
                // Details are set only when the callback rejected the certificate; otherwise the
                // failure was in the protocol itself.
                if (!string.IsNullOrEmpty(validationErrorDetails))
                    throw new ConnectivityException($"SSL Validation Failed for '{host}'. {validationErrorDetails}");
                
                throw new ConnectivityException($"SSL Protocol Error for '{host}': {ex.Message}");
            }
            catch (Exception ex) when (ex is not OperationCanceledException and not ConnectivityException)
            {
                throw new ConnectivityException($"SSL Handshake Error for '{host}': {ex.Message}");
            }
        }
    }
}
