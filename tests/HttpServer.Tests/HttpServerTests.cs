/*
 * Runs an HttpServer on a loopback port with a file module serving a temporary directory under
 * /files/ and a module that echoes posted forms, then talks raw HTTP/1.1 to it over TcpClient.
 * Each test sends several requests on one connection, so the server must keep the connection open
 * between responses. Exchange writes a request and reads until the head and the Content-Length
 * bytes of body have arrived. The digest test registers an authentication module, reads the 401
 * challenge, computes the matching response and repeats the request with it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using HttpServer.HttpModules;
using Ion.Framework.Http;
using Ion.Framework.Http.Authentication;
using Xunit;

namespace HttpServer.Tests
{
    public class HttpServerTests : IDisposable
    {
        /// <summary>
        /// A fresh directory per test class instance, removed in Dispose, keeps tests from sharing
        /// files.
        /// </summary>
        private readonly string m_Directory = Path.Combine(Path.GetTempPath(), "httpserver-tests-" + Guid.NewGuid().ToString("N"));
        private readonly HttpServer m_Server = new HttpServer();
        private readonly int m_Port;

        public HttpServerTests()
        {
            Directory.CreateDirectory(m_Directory);
            File.WriteAllText(Path.Combine(m_Directory, "hello.txt"), "hello");

            FileModule files = new FileModule("/files/", m_Directory);
            files.AddDefaultMimeTypes();
            m_Server.Add(files);
            m_Server.Add(new FormEchoModule());

            // Port 0 lets the system pick a free port; the real one is read back after Start.
            HttpListener listener = new HttpListener(IPAddress.Loopback, 0);
            m_Server.Start(listener, true);
            m_Port = listener.ListeningPort;
        }

        public void Dispose()
        {
            m_Server.Dispose();
            Directory.Delete(m_Directory, true);
        }

        [Fact]
        public void AnswersAGetAndAUrlEncodedPostOnOneConnection()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Port))
            {
                NetworkStream stream = client.GetStream();

                string get = Exchange(stream, "GET /files/hello.txt HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 200 OK", get);
                Assert.Contains("Content-Type: text/plain", get);
                Assert.EndsWith("\r\n\r\nhello", get);

                // %C3%BC is the UTF-8 encoding of ü and + is a space; count appears twice and the
                // echo expects both values as 2,3.
                string form = "name=J%C3%BCrg+Muster&count=2&count=3";
                // form is ASCII, so its character count equals the byte count sent as
                // Content-Length.
                string post = Exchange(stream, "POST /form HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Type: application/x-www-form-urlencoded\r\n" +
                    "Content-Length: " + form.Length + "\r\n\r\n" + form);
                Assert.StartsWith("HTTP/1.1 200 OK", post);
                Assert.EndsWith("\r\n\r\nname=J\u00fcrg Muster;count=2,3", post);
            }
        }

        [Fact]
        public void DigestAuthenticationAnswers401WithoutCredentialsAndAcceptsGoodOnes()
        {
            m_Server.AuthenticationModules.Add(new DigestAuthentication(
                (string clientAddress, string realm, string userName, ref string password, out object login) =>
                {
                    // Only admin gets a password, secret, which the client side uses below to
                    // build its response.
                    password = userName == "admin" ? "secret" : null;
                    login = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
                },
                request => true));

            using (TcpClient client = new TcpClient("127.0.0.1", m_Port))
            {
                NetworkStream stream = client.GetStream();
                string refused = Exchange(stream, "GET /files/hello.txt HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 401", refused);

                // The pattern fixes the header's field order and SHA-256; groups 1 to 3 hold
                // realm, nonce and opaque, which go back unchanged in the Authorization header.
                Match challenge = Regex.Match(refused, "WWW-Authenticate: Digest realm=\"([^\"]*)\", nonce=\"([^\"]*)\", opaque=\"([^\"]*)\", qop=\"auth\", algorithm=SHA-256");
                Assert.True(challenge.Success, refused);
                string realm = challenge.Groups[1].Value;
                string nonce = challenge.Groups[2].Value;
                // nc 00000001 and cnonce 0a4f113b enter the hash and must equal the values written
                // in the header below, or the digests differ.
                string response = DigestAuthenticationHelper.Encrypt(realm, "admin", "secret", "GET", "/files/hello.txt", "auth", nonce, "00000001", "0a4f113b", DigestAlgorithm.SHA256);
                string authorization = "Digest username=\"admin\", realm=\"" + realm + "\", nonce=\"" + nonce + "\", uri=\"/files/hello.txt\", algorithm=SHA-256, " +
                    "qop=auth, nc=00000001, cnonce=\"0a4f113b\", response=\"" + response + "\", opaque=\"" + challenge.Groups[3].Value + "\"";

                string accepted = Exchange(stream, "GET /files/hello.txt HTTP/1.1\r\nHost: 127.0.0.1\r\nAuthorization: " + authorization + "\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 200 OK", accepted);
                Assert.EndsWith("\r\n\r\nhello", accepted);
            }
        }

        /// <summary>
        /// Sends a request and reads the response, whose body has a Content-Length.
        /// </summary>
        private static string Exchange(NetworkStream stream, string request)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);

            MemoryStream received = new MemoryStream();
            byte[] buffer = new byte[4096];
            while (true)
            {
                string text = Encoding.UTF8.GetString(received.ToArray());
                int headEnd = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headEnd >= 0)
                {
                    // Every response must carry Content-Length; without it the empty group makes
                    // int.Parse throw.
                    Match length = Regex.Match(text.Substring(0, headEnd), "Content-Length: (\\d+)");
                    // Compares bytes, not characters: the head is re-encoded to count its bytes,
                    // since a body like the echoed form holds two-byte UTF-8 characters; its 26
                    // characters are 27 bytes.
                    if (received.Length - Encoding.UTF8.GetByteCount(text.Substring(0, headEnd + 4)) >= int.Parse(length.Groups[1].Value))
                    {
                        return text;
                    }
                }

                int read = stream.Read(buffer, 0, buffer.Length);
                // A read of 0 means the server closed the connection before the whole response
                // arrived.
                Assert.True(read > 0, "The server closed the connection: " + text);
                received.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Answers POST /form with the fields of the decoded form.
        /// </summary>
        private sealed class FormEchoModule : HttpModule
        {
            public override bool CanHandle(Uri uri)
            {
                return uri.AbsolutePath == "/form";
            }

            public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
            {
                StringBuilder fields = new StringBuilder();
                foreach (HttpInputItem item in request.Form)
                {
                    // A semicolon goes only between fields; the expected 2,3 relies on how an item
                    // turns into text.
                    fields.Append(fields.Length > 0 ? ";" : string.Empty).Append(item.Name).Append('=').Append(item);
                }
                response.ContentType = "text/plain; charset=utf-8";
                response.Send(fields.ToString());
                return true;
            }
        }
    }
}
