/*
 * Tests the HTTP handler against a real HttpListener on a free loopback port. A background thread
 * serves the handler's three calls in order: a plain success, a 404 whose body is "gone", and a
 * POST whose body and content type it records for the assertions. A 200 gives the body alone, and
 * an error gives the reason phrase, " - " and the body. A dead port gives ExpectationFailed
 * instead of an exception. The second test decodes a Base64 JSON app key into the organization id
 * and device endpoint, and checks that a request without client credentials is answered
 * Unauthorized.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Ion.BranoZo.Client.Tests
{
    public class HttpHandlerTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS choose an unused port; stopping the probe releases it so
        /// the HttpListener prefix can take it.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void Requests_ReturnBodyOrReasonAndBody_AndFailuresAsExpectationFailed()
        {
            int port = FreePort();
            string baseUrl = "http://127.0.0.1:" + port + "/";
            // The server thread writes these before it closes the POST response, so they are set
            // once PostHttpRequest returns.
            string postedBody = null, postedType = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(baseUrl);
                listener.Start();
                var server = new Thread(() =>
                {
                    // Exactly three requests are served, one per handler call below; the loop then
                    // ends.
                    for (int i = 0; i < 3; i++)
                    {
                        var context = listener.GetContext();
                        string reply = "{\"data\":{\"id\":\"o1\"}}";
                        if (context.Request.Url.AbsolutePath == "/missing")
                        {
                            // The handler is expected to turn this into "Not Found - gone": the
                            // reason phrase for 404, a dash, then the body.
                            context.Response.StatusCode = 404;
                            reply = "gone";
                        }
                        else if (context.Request.HttpMethod == "POST")
                        {
                            postedType = context.Request.ContentType;
                            using (var reader = new StreamReader(context.Request.InputStream))
                            {
                                postedBody = reader.ReadToEnd();
                            }
                        }
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true };
                server.Start();

                var handler = new HttpHandler(TokenServiceCredentialType.None);
                Assert.Equal("{\"data\":{\"id\":\"o1\"}}", handler.GetHttpRequest(baseUrl + "ok", Constants.TextPlain, 5000, out HttpStatusCode status));
                Assert.Equal(HttpStatusCode.OK, status);

                Assert.Equal("Not Found - gone", handler.GetHttpRequest(baseUrl + "missing", Constants.TextPlain, 5000, out status));
                Assert.Equal(HttpStatusCode.NotFound, status);

                handler.PostHttpRequest(baseUrl + "commands", Constants.ApplicationJson, "{\"commandName\":\"x\"}", 5000, out status);
                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Equal("{\"commandName\":\"x\"}", postedBody);
                // StartsWith lets a charset parameter follow the media type in the Content-Type
                // header.
                Assert.StartsWith(Constants.ApplicationJson, postedType);
            }

            // Nothing listens any more: the transport error is reported, not thrown.
            new HttpHandler(TokenServiceCredentialType.None).GetHttpRequest(baseUrl + "ok", Constants.TextPlain, 5000, out HttpStatusCode failed);
            // The status is the out value; the returned text is not checked here.
            Assert.Equal(HttpStatusCode.ExpectationFailed, failed);
        }

        [Fact]
        public void AppKey_IsDecoded_AndWithoutClientCredentialsNoRequestIsSent()
        {
            string json = "{\"tenantId\":\"t1\",\"organizationId\":\"o1\",\"baseUrl\":\"cloud.invalid\"}";
            // The key is the UTF-8 JSON above in Base64; setting AppKey decodes it at once.
            var handler = new HttpHandler(TokenServiceCredentialType.ApiKey)
            {
                AppKey = Convert.ToBase64String(Encoding.UTF8.GetBytes(json))
            };
            Assert.Equal("o1", handler.OrganizationId);
            Assert.Equal("https://device.api.cloud.invalid/api/v1/devices?withproperties=true", handler.GetEndpoints()[1]);

            // A key that is not Base64 JSON is refused and the previous key stays.
            Assert.ThrowsAny<Exception>(() => handler.AppKey = "not a key");
            Assert.Equal("o1", handler.OrganizationId);

            // No client id or secret gives no token, so the request is answered Unauthorized
            // without being sent.
            Assert.Null(handler.GetHttpRequest("http://127.0.0.1:" + FreePort() + "/", Constants.TextPlain, 5000, out HttpStatusCode status));
            Assert.Equal(HttpStatusCode.Unauthorized, status);
        }
    }
}
