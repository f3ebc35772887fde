using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Azure.Storage.Sas;
using Ion.Lantedor.Client.Data;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ion.Lantedor.Client.Tests
{
    /// <summary>
    /// The client signs its assertion, gets a bearer token from the document store, and uploads a
    /// clip to the SAS address of a blob in azurite. Setting: ION_TEST_AZURITE_BLOB (default
    /// http://127.0.0.1:10000/devstoreaccount1), the blob endpoint of azurite-blob.
    /// </summary>
    public class BWCRoleClientTests
    {
        /// <summary>
        /// Overridable so the test can point at an azurite started elsewhere.
        /// </summary>
        private static readonly string s_BlobEndpoint = Environment.GetEnvironmentVariable("ION_TEST_AZURITE_BLOB") ?? "http://127.0.0.1:10000/devstoreaccount1";

        /// <summary>
        /// The development storage account that azurite serves.
        /// </summary>
        private static readonly string s_ConnectionString =
            "DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;" +
            "AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;" +
            $"BlobEndpoint={s_BlobEndpoint};";

        [Fact]
        public async Task ConnectsWithSignedAssertionAndUploadsClipToBlob()
        {
            // Probed first so a missing azurite gives a clear message rather than a failure deep
            // inside the upload.
            var blobUri = new Uri(s_BlobEndpoint);
            using (var probe = new TcpClient())
            {
                try
                {
                    await probe.ConnectAsync(blobUri.Host, blobUri.Port);
                }
                catch (SocketException ex)
                {
                    throw new InvalidOperationException($"azurite is not listening on {blobUri.Authority} ({ex.Message}): start azurite-blob --blobHost 127.0.0.1 first.");
                }
            }

            // A key pair made per run: all private parts go into the connection file, while the
            // token check below gets only the modulus and exponent.
            var rsa = new RSACryptoServiceProvider(2048);
            var key = rsa.ExportParameters(true);
            int port = FreePort();
            var documentStore = $"http://127.0.0.1:{port}";
            var connectionFile = Path.GetTempFileName();
            File.WriteAllText(connectionFile, JsonConvert.SerializeObject(new ConnectionFileData
            {
                // The first address is not on the device's network, so the second is chosen.
                DocumentStoreBaseAddresses = new[] { "http://10.20.30.40:8080", documentStore },
                ServicePrincipalId = "camera",
                TenantId = "tenant1",
                ServicePrincipalKey = new ServicePrincipalKey
                {
                    kty = "RSA",
                    n = Base64UrlEncoder.Encode(key.Modulus),
                    e = Base64UrlEncoder.Encode(key.Exponent),
                    d = Base64UrlEncoder.Encode(key.D),
                    p = Base64UrlEncoder.Encode(key.P),
                    q = Base64UrlEncoder.Encode(key.Q),
                    dp = Base64UrlEncoder.Encode(key.DP),
                    dq = Base64UrlEncoder.Encode(key.DQ),
                    qi = Base64UrlEncoder.Encode(key.InverseQ)
                }
            }));

            // Set on the listener thread and read only after await answered.
            string assertionIssuer = null;
            using (var tokenEndpoint = new HttpListener())
            {
                tokenEndpoint.Prefixes.Add(documentStore + "/");
                tokenEndpoint.Start();
                var answered = Task.Run(() =>
                {
                    var context = tokenEndpoint.GetContext();
                    // The client posts JSON holding the assertion and its client_id.
                    var request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // ValidateToken throws if the signature or issuer check fails, and the
                    // exception surfaces at await answered; the issuer must equal the posted
                    // client_id.
                    new JwtSecurityTokenHandler().ValidateToken((string)request["assertion"], new TokenValidationParameters
                    {
                        IssuerSigningKey = new RsaSecurityKey(new RSAParameters { Modulus = key.Modulus, Exponent = key.Exponent }),
                        ValidIssuer = (string)request["client_id"],
                        ValidateAudience = false
                    }, out var token);
                    assertionIssuer = token.Issuer;
                    // expires_in is in seconds: 3600 gives the hour checked below as 59 to 61
                    // minutes, allowing for the test's own run time.
                    var body = Encoding.UTF8.GetBytes("{\"access_token\":\"token-1\",\"expires_in\":3600}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                var client = new BWCRoleClient();
                client.InitializeConnectInstance(connectionFile, "127.0.0.1", "255.255.255.0");
                await answered;

                Assert.Equal(documentStore, client.BaseAddress);
                // The issuer joins ServicePrincipalId and TenantId with @.
                Assert.Equal("camera@tenant1", assertionIssuer);
                Assert.InRange((client.TokenExpiration - DateTime.UtcNow).TotalMinutes, 59, 61);

                // A unique container per run, so repeated runs do not share blobs.
                var container = new BlobContainerClient(s_ConnectionString, "evidence" + Guid.NewGuid().ToString("N"));
                container.Create();
                var blob = container.GetBlobClient("clip.mp4");
                // Signed with the account key from the connection string, allowing create and
                // write for ten minutes.
                var sasUri = blob.GenerateSasUri(BlobSasPermissions.Create | BlobSasPermissions.Write, DateTimeOffset.UtcNow.AddMinutes(10));
                var clip = Encoding.ASCII.GetBytes("clip bytes " + Guid.NewGuid());

                // The response is returned directly, and only its status is checked before the
                // download.
                var response = client.UploadVideoToResource(sasUri.ToString(), new MemoryStream(clip));

                Assert.True(response.IsSuccessStatusCode, $"Upload answered {(int)response.StatusCode} {response.ReasonPhrase}");
                Assert.Equal(clip, blob.DownloadContent().Value.Content.ToArray());
                container.Delete();
            }
            // GetTempFileName created the file, so it is removed here.
            File.Delete(connectionFile);
        }

        /// <summary>
        /// The endpoint the subnet chooses refuses the connection and the next one answers 401:
        /// the client goes on to the endpoint that gives a token.
        /// </summary>
        [Fact]
        public async Task FallsBackPastUnreachableAndRefusingTokenEndpoints()
        {
            var key = new RSACryptoServiceProvider(2048).ExportParameters(true);
            // Only refusing and good get listeners; nothing listens on down, so connecting there
            // fails.
            string down = $"http://127.0.0.1:{FreePort()}", refusing = $"http://127.0.0.1:{FreePort()}", good = $"http://127.0.0.1:{FreePort()}";
            var connectionFile = WriteConnectionFile(key, down, refusing, good);
            using (var refusingEndpoint = Listen(refusing))
            using (var goodEndpoint = Listen(good))
            {
                // Both answering tasks are waiting before the client is created, so neither
                // request is missed.
                var refused = Answer(refusingEndpoint, 401, "{\"error\":\"invalid_client\"}");
                var answered = Answer(goodEndpoint, 200, "{\"access_token\":\"token-1\",\"expires_in\":3600}");

                var client = new BWCRoleClient();
                client.InitializeConnectInstance(connectionFile, "127.0.0.1", "255.255.255.0");
                // Both tasks finishing shows that the refusing endpoint was asked as well as the
                // good one.
                await Task.WhenAll(refused, answered);

                // A 401 is not taken as final: the address settles on the endpoint that answered
                // 200.
                Assert.Equal(good, client.BaseAddress);
                Assert.InRange((client.TokenExpiration - DateTime.UtcNow).TotalMinutes, 59, 61);
            }
            File.Delete(connectionFile);
        }

        /// <summary>
        /// The blob address carries its own SAS token; the service's bearer token is not sent there.
        /// </summary>
        [Fact]
        public async Task UploadToBlobAddressSendsNoBearerToken()
        {
            var key = new RSACryptoServiceProvider(2048).ExportParameters(true);
            string documentStore = $"http://127.0.0.1:{FreePort()}", storage = $"http://127.0.0.1:{FreePort()}";
            var connectionFile = WriteConnectionFile(key, documentStore);
            using (var tokenEndpoint = Listen(documentStore))
            using (var blobHost = Listen(storage))
            {
                var answered = Answer(tokenEndpoint, 200, "{\"access_token\":\"token-1\",\"expires_in\":3600}");
                var client = new BWCRoleClient();
                client.InitializeConnectInstance(connectionFile, "127.0.0.1", "255.255.255.0");
                await answered;

                // A sentinel is needed because a request without the header sets authorization to
                // null.
                string authorization = "not received";
                // Started only after the token exchange, so this listener's one request is the
                // upload.
                var uploaded = Answer(blobHost, 201, "", request => authorization = request.Headers["Authorization"]);
                var response = client.UploadVideoToResource(storage + "/evidence/clip.mp4?sig=abc", new MemoryStream(new byte[] { 1, 2, 3 }));
                await uploaded;

                Assert.True(response.IsSuccessStatusCode);
                Assert.Null(authorization);
            }
            File.Delete(connectionFile);
        }

        [Fact]
        public void ResourceCarriesADecryptedLengthPastTwoGigabytes()
        {
            // A 3 GB recording, as the read models carry it.
            var resource = JsonConvert.DeserializeObject<Resource>("{\"decryptedLengthInBytes\":3000000000}");
            // 3,000,000,000 exceeds Int32.MaxValue (2,147,483,647); the value must survive
            // deserializing and serializing unchanged.
            Assert.Contains("\"decryptedLengthInBytes\":3000000000", JsonConvert.SerializeObject(resource));
        }

        /// <summary>
        /// Writes the same file shape as the first test, with the addresses in the order given.
        /// </summary>
        private static string WriteConnectionFile(RSAParameters key, params string[] addresses)
        {
            var connectionFile = Path.GetTempFileName();
            File.WriteAllText(connectionFile, JsonConvert.SerializeObject(new ConnectionFileData
            {
                DocumentStoreBaseAddresses = addresses,
                ServicePrincipalId = "camera",
                TenantId = "tenant1",
                ServicePrincipalKey = new ServicePrincipalKey
                {
                    kty = "RSA",
                    n = Base64UrlEncoder.Encode(key.Modulus),
                    e = Base64UrlEncoder.Encode(key.Exponent),
                    d = Base64UrlEncoder.Encode(key.D),
                    p = Base64UrlEncoder.Encode(key.P),
                    q = Base64UrlEncoder.Encode(key.Q),
                    dp = Base64UrlEncoder.Encode(key.DP),
                    dq = Base64UrlEncoder.Encode(key.DQ),
                    qi = Base64UrlEncoder.Encode(key.InverseQ)
                }
            }));
            return connectionFile;
        }

        private static HttpListener Listen(string address)
        {
            var listener = new HttpListener();
            // HttpListener prefixes must end in a slash.
            listener.Prefixes.Add(address + "/");
            listener.Start();
            return listener;
        }

        /// <summary>
        /// Answers one request with the given status and body.
        /// </summary>
        private static Task Answer(HttpListener listener, int status, string body, Action<HttpListenerRequest> seen = null)
        {
            // Handles exactly one request on a pool thread; the returned task completes once the
            // response is closed.
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                // The callback sees the request before any response is written.
                seen?.Invoke(context.Request);
                // The request body is read and discarded before answering.
                new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused port; the listener is stopped at once
        /// so an HttpListener can take that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
