/*
 * Talks to the device provisioning service's HTTPS REST API, using the device certificate for TLS
 * client authentication. LookupDeviceRegistrationAsync POSTs to the registration resource to read
 * an existing registration. ProvisionDeviceAsync PUTs a register request and, on a 202 Accepted
 * answer, waits the Retry-After interval and polls the operation URL. Both fill a
 * RegistrationStatusResult through ParseRegistrationState and report non-success HTTP statuses
 * through ErrorCode and ErrorMessage instead of throwing, while transport errors and cancellations
 * still throw. The nested CustomHttpHandler performs one HTTP/1.1 exchange over its own TCP and
 * TLS connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Extensions;

namespace Ion.Cloud.Client
{
    internal class AzureDpsRegistrationClient
    {
        /// <summary>
        /// Parsed from the JSON "status" string without regard to case. Enum.TryParse also accepts
        /// numeric text, so "3" maps to Assigned.
        /// </summary>
        public enum ProvisioningRegistrationStatusType
        {
            Unassigned = 1,
            Assigning = 2,
            Assigned = 3,
            Failed = 4,
            Disabled = 5
        }

        public enum ProvisioningRegistrationSubstatusType
        {
            InitialAssignment = 1,
            DeviceDataMigrated = 2,
            DeviceDataReset = 3
        }

        /// <summary>
        /// Status defaults to Failed, so a response with no parsable status counts as a failure. An
        /// ErrorCode of 0 means no error was reported.
        /// </summary>
        internal class RegistrationStatusResult
        {
            public DateTime? CreatedDateTimeUtc { get; set; }

            public string? AssignedHub { get; set; }

            public string? DeviceId { get; set; }

            public DateTime? LastUpdatedDateTimeUtc { get; set; }

            public int ErrorCode { get; set; }

            public string? Etag { get; set; }

            /// <summary>
            /// Holds the raw body of the most recent response and is overwritten on each poll.
            /// </summary>
            public string JsonPayload { get; set; } = String.Empty;

            public ProvisioningRegistrationStatusType Status { get; set; } =
                ProvisioningRegistrationStatusType.Failed;

            public ProvisioningRegistrationSubstatusType Substatus { get; set; } =
                ProvisioningRegistrationSubstatusType.InitialAssignment;

            public string ErrorMessage { get; set; } = String.Empty;
        }

        internal async Task<RegistrationStatusResult> ProvisionDeviceAsync(string globalEndpoint, string idScope,
            X509Certificate2 clientCertificate, string registrationId, CancellationToken cancellationToken)
        {
            var result = new RegistrationStatusResult();
            // A new handler and HttpClient are created for each call and disposed when it returns.
            using var handler = CreateHandler(clientCertificate);
            using var httpClient = new HttpClient(handler);
            httpClient.Timeout = s_Timeout;

            // Register device
            var registerUrl =
                $"{Uri.UriSchemeHttps}://{globalEndpoint}/{idScope}/registrations/{registrationId}/register?api-version=2021-10-01";
            var payload = new JsonObject
            {
                ["registrationId"] = registrationId
            };
            HttpContent registerContent = new StringContent(
                payload.ToJsonString(), Encoding.UTF8, "application/json");

            var registerResponse = await httpClient
                .PutAsync(registerUrl, registerContent, cancellationToken);
            // The body is read before the status is checked, so it is kept even for error
            // responses.
            result.JsonPayload = await registerResponse.Content.ReadAsStringAsync();

            // A 200 answer already contains the final state, nested under "registrationState".
            if (registerResponse.StatusCode == HttpStatusCode.OK)
            {
                var jResponse = JsonNode.Parse(result.JsonPayload);
                ParseRegistrationState(jResponse?["registrationState"], result);
            }
            else if (registerResponse.StatusCode == HttpStatusCode.Accepted)
            {
                // Check operation status
                var jResponse = JsonNode.Parse(result.JsonPayload);
                // The operation id comes from the Accepted body and forms the last path segment of
                // the polling URL.
                var operationId = jResponse?["operationId"]?.GetValue<string>();
                var statusUrl =
                    $"{Uri.UriSchemeHttps}://{globalEndpoint}/{idScope}/registrations/{registrationId}/operations/{operationId}?api-version=2021-10-01";
                // The first poll waits the interval the service asked for, or 2 seconds by
                // default.
                await Task.Delay(GetRetryAfter(registerResponse), cancellationToken);
                await PollRegistrationStatus(httpClient, statusUrl, result, cancellationToken);
            }
            else
            {
                // The HTTP status becomes the numeric error code. Status stays at its Failed
                // default.
                result.ErrorCode = (int)registerResponse.StatusCode;
                result.ErrorMessage = $"Registration failed ({registerResponse.StatusCode})";
            }

            return result;
        }

        /// <summary>
        /// Mutates and returns the same result instance it was given, so ProvisionDeviceAsync loses
        /// nothing by ignoring the return value. The whole polling run, including Retry-After
        /// delays, shares one 10-second budget. With a Retry-After of 3, polls start at roughly 0,
        /// 3, 6 and 9 seconds. A timeout that fires during GetAsync or Delay throws instead of
        /// ending the loop quietly.
        /// </summary>
        private async Task<RegistrationStatusResult> PollRegistrationStatus(HttpClient httpClient, string statusUrl,
            RegistrationStatusResult result, CancellationToken cancellationToken)
        {
            using var timeoutCts = new CancellationTokenSource(s_Timeout);
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(timeoutCts.Token, cancellationToken);
            var continuePolling = true;
            while (!linkedCts.IsCancellationRequested && continuePolling)
            {
                var statusResponse = await httpClient.GetAsync(statusUrl, linkedCts.Token);
                result.JsonPayload = await statusResponse.Content.ReadAsStringAsync();

                if (statusResponse.StatusCode == HttpStatusCode.OK)
                {
                    var jResponse = JsonNode.Parse(result.JsonPayload);
                    ParseRegistrationState(jResponse?["registrationState"], result);
                    continuePolling = false;
                }
                else if (statusResponse.StatusCode == HttpStatusCode.Accepted)
                {
                    await Task.Delay(GetRetryAfter(statusResponse), linkedCts.Token);
                }
                else
                {
                    result.ErrorCode = (int)statusResponse.StatusCode;
                    result.ErrorMessage = $"Status check failed ({statusResponse.StatusCode})";
                    continuePolling = false;
                }
            }

            return result;
        }

        /// <summary>
        /// A null node leaves the result unchanged. Missing fields become null, 0 or empty. An
        /// absent or unparsable status or substatus keeps the previous value.
        /// </summary>
        private void ParseRegistrationState(JsonNode? registrationState, RegistrationStatusResult result)
        {
            if (registrationState is not null)
            {
                result.CreatedDateTimeUtc = registrationState["createdDateTimeUtc"]?.GetValue<DateTime?>();
                result.AssignedHub = registrationState["assignedHub"]?.GetValue<string>();
                result.DeviceId = registrationState["deviceId"]?.GetValue<string>();
                result.LastUpdatedDateTimeUtc = registrationState["lastUpdatedDateTimeUtc"]?.GetValue<DateTime?>();
                result.Etag = registrationState["etag"]?.GetValue<string>();
                result.ErrorCode = registrationState["errorCode"]?.GetValue<int>() ?? 0;
                result.ErrorMessage = registrationState["errorMessage"]?.GetValue<string>() ?? String.Empty;

                if (Enum.TryParse<ProvisioningRegistrationStatusType>(
                        registrationState["status"]?.GetValue<string>(),
                        ignoreCase: true,
                        out var status))
                {
                    result.Status = status;
                }

                if (Enum.TryParse<ProvisioningRegistrationSubstatusType>(
                        registrationState["substatus"]?.GetValue<string>(),
                        ignoreCase: true,
                        out var substatus))
                {
                    result.Substatus = substatus;
                }
            }
        }

        /// <summary>
        /// The Retry-After header is read as whole seconds, so "5" gives 5 seconds. A missing
        /// header, or a non-integer value such as the HTTP-date form, falls back to 2 seconds.
        /// TryParse rejects the null that FirstOrDefault can return.
        /// </summary>
        private TimeSpan GetRetryAfter(HttpResponseMessage response)
        {
            var headerVal = "";
            if (response.Headers.Contains("retry-after"))
                headerVal = response.Headers.GetValues("retry-after").FirstOrDefault();
            if (Int32.TryParse(headerVal, out var retryAfter))
                return TimeSpan.FromSeconds(retryAfter);
            return TimeSpan.FromSeconds(2); // default
        }

        /// <summary>
        /// Unlike register, this POSTs to the registration URL without the /register suffix. A 2xx
        /// body is parsed as the registration state itself at top level, not under
        /// "registrationState".
        /// </summary>
        internal async Task<RegistrationStatusResult> LookupDeviceRegistrationAsync(string globalEndpoint,
            string idScope,
            X509Certificate2 clientCertificate, string registrationId, CancellationToken cancellationToken)
        {
            var result = new RegistrationStatusResult();
            using var handler = CreateHandler(clientCertificate);
            using var httpClient = new HttpClient(handler);
            httpClient.Timeout = s_Timeout;

            var registerUrl =
                $"{Uri.UriSchemeHttps}://{globalEndpoint}/{idScope}/registrations/{registrationId}?api-version=2021-10-01";
            var payload = new JsonObject
            {
                ["registrationId"] = registrationId
            };
            HttpContent registerContent = new StringContent(
                payload.ToJsonString(), Encoding.UTF8, "application/json");

            var registerResponse = await httpClient
                .PostAsync(registerUrl, registerContent, cancellationToken);
            result.JsonPayload = await registerResponse.Content.ReadAsStringAsync();

            // A failure here leaves Status at Failed, which makes the provider fall back to
            // provisioning.
            if (!registerResponse.IsSuccessStatusCode)
            {
                result.ErrorCode = (int)registerResponse.StatusCode;
                result.ErrorMessage = $"Status check failed ({registerResponse.StatusCode})";
            }
            else
            {
                var jResponse = JsonNode.Parse(result.JsonPayload);
                ParseRegistrationState(jResponse, result);
            }

            return result;
        }

        /// <summary>
        /// This one limit serves as the HttpClient timeout, the total polling budget and
        /// CustomHttpHandler's per-request limit.
        /// </summary>
        private static readonly TimeSpan s_Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// A standard handler that offers the device certificate during the TLS handshake.
        /// </summary>
        private HttpMessageHandler CreateHandler(X509Certificate2 clientCertificate)
        {
            return new HttpClientHandler
            {
                ClientCertificates = { clientCertificate }
            };
        }

        /// <summary>
        /// Opens a fresh TCP and TLS connection for each request, writes the serialized request,
        /// reads until the server closes the connection, and parses the bytes as an HTTP response.
        /// </summary>
        private class CustomHttpHandler : HttpMessageHandler
        {
            public X509CertificateCollection ClientCertificates { get; set; } = new();

            /// <summary>
            /// Shared by every ReadResponseAsync call on this instance, each of which clears it
            /// first, so requests through one instance must run one at a time.
            /// </summary>
            private readonly MemoryStream m_ResponseMemoryStream;
            private readonly HttpContent m_ResponseContent;

            public CustomHttpHandler()
            {
                m_ResponseMemoryStream = new MemoryStream();
                m_ResponseContent = new StreamContent(m_ResponseMemoryStream);
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
                CancellationToken cancellationToken)
            {
                // Each request gets its own 10-second limit, linked with the caller's token.
                // WaitAsync stops waiting on timeout, and the using declarations then close the
                // socket.
                using var timeoutCts = new CancellationTokenSource(s_Timeout);
                using var linkedCts =
                    CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);
                using var tcpClient = new System.Net.Sockets.TcpClient();
                var linkedToken = linkedCts.Token;

                await tcpClient.ConnectAsync(request.RequestUri!.Host, request.RequestUri.Port)
                    .WaitAsync(linkedToken);

                // With leaveInnerStreamOpen set to false, disposing the SslStream also closes the
                // network stream.
                using var sslStream = new SslStream(tcpClient.GetStream(), leaveInnerStreamOpen: false);
                // Negotiates only TLS 1.2, checks the server certificate against the URI host
                // name, and skips revocation checking.
                await sslStream.AuthenticateAsClientAsync(
                    request.RequestUri.Host,
                    ClientCertificates,
                    SslProtocols.Tls12,
                    checkCertificateRevocation: false).WaitAsync(linkedToken);

                await WriteRequestAsync(request, sslStream, linkedToken);

                return await ReadResponseAsync(sslStream, linkedToken);
            }

            private async Task WriteRequestAsync(HttpRequestMessage request, Stream stream,
                CancellationToken cancellationToken)
            {
                // Forcing HTTP/1.1 and "Connection: close" makes the server close the connection
                // after answering. ReadResponseAsync relies on this, because it reads until the
                // end of the stream.
                request.Version = HttpVersion.Version11;
                request.Headers.Add("Connection", "close");
                if (request.Content is not null)
                {
                    // Buffering the content gives the serialized request an explicit
                    // Content-Length header.
                    var bytes = await request.Content.ReadAsByteArrayAsync();
                    request.Content.Headers.ContentLength = bytes.Length;
                }

                // HttpMessageContent writes the request line, headers and body in HTTP wire
                // format. The result is buffered in memory, then copied to the TLS stream in
                // 1024-byte chunks.
                using var httpContent = new HttpMessageContent(request);
                using var memoryStream = new MemoryStream();
                await httpContent.CopyToAsync(memoryStream);
                memoryStream.Position = 0;
                await memoryStream.CopyToAsync(stream, 1024, cancellationToken);
            }

            private async Task<HttpResponseMessage> ReadResponseAsync(SslStream stream,
                CancellationToken cancellationToken)
            {
                // Clears any earlier response so the parser sees only this one.
                m_ResponseMemoryStream.SetLength(0);
                await stream.CopyToAsync(m_ResponseMemoryStream, 1024, cancellationToken);
                m_ResponseMemoryStream.Position = 0;

                // The "application/http" type with msgtype=response tells
                // ReadAsHttpResponseMessageAsync to parse the buffered bytes as an HTTP response.
                m_ResponseContent.Headers.ContentType = new MediaTypeHeaderValue("application/http");
                m_ResponseContent.Headers.ContentType.Parameters.Clear();
                m_ResponseContent.Headers.ContentType.Parameters.Add(new NameValueHeaderValue("msgtype", "response"));

                return await m_ResponseContent.ReadAsHttpResponseMessageAsync();
            }

            /// <summary>
            /// Disposes the response buffer and content this instance owns.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    m_ResponseContent?.Dispose();
                    m_ResponseMemoryStream?.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
