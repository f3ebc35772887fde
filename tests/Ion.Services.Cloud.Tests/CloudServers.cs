using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;
using Xunit;

namespace Ion.Services.Cloud.Tests
{
    /// <summary>
    /// The cloud's side, on this machine: the registration service and the device provisioning
    /// service that the test plays, and the hub on the mosquitto that
    /// tests/Ion.Cloud.Client.Tests/broker/start-mosquitto.sh starts (its certificates in
    /// ION_TEST_MQTT_CERTS, default /tmp/ion-test-mqtt; the test CA is trusted through Mono's store).
    /// </summary>
    internal sealed class CloudServers : IDisposable
    {
        internal const string DeviceId = "cloud-test-device";
        /// <summary>
        /// The test certificate folder, read once. device.pfx and server.pfx are loaded from it in
        /// the constructor.
        /// </summary>
        internal static readonly string CertificateDirectory = Environment.GetEnvironmentVariable("ION_TEST_MQTT_CERTS") ?? "/tmp/ion-test-mqtt";
        /// <summary>
        /// Matches twin GET and reported-property PATCH topics. It captures the operation, and the
        /// request id from $rid up to the next ampersand.
        /// </summary>
        private static readonly Regex s_TwinRequest = new Regex(@"^\$iothub/twin/(?<op>GET|PATCH/properties/reported)/\?\$rid=(?<rid>[^&]+)");

        private readonly HttpListener m_Registration = new HttpListener();
        private readonly TcpListener m_Dps = new TcpListener(IPAddress.Loopback, 0);
        private readonly X509Certificate2 m_ServerCertificate;
        private readonly IMqttClient m_Hub = new MqttFactory().CreateMqttClient();

        /// <summary>
        /// Bodies of the registration requests.
        /// </summary>
        internal BlockingCollection<string> Registrations { get; } = new BlockingCollection<string>();

        /// <summary>
        /// Every message the hub received from the device, kept for all tests.
        /// </summary>
        private readonly List<MqttApplicationMessage> m_HubMessages = new List<MqttApplicationMessage>();

        internal string RegistrationEndpoint { get; }

        internal CloudServers()
        {
            // The device certificate file is sent base64-encoded as the certificateChain value of
            // the identity.
            string deviceCertificate = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(CertificateDirectory, "device.pfx")));
            m_ServerCertificate = new X509Certificate2(Path.Combine(CertificateDirectory, "server.pfx"), string.Empty);
            m_Dps.Start();
            // The port chosen by the system is read back and written into the identity as the
            // provisioning endpoint.
            int dpsPort = ((IPEndPoint)m_Dps.LocalEndpoint).Port;
            Task.Run(() => ServeDps());

            // HttpListener needs a fixed prefix, so a free port is found first and then used in
            // both the endpoint URL and the listener prefix.
            int registrationPort = FreePort();
            RegistrationEndpoint = $"http://127.0.0.1:{registrationPort}/api/v1/device-provisioning";
            m_Registration.Prefixes.Add($"http://127.0.0.1:{registrationPort}/");
            m_Registration.Start();
            string identity = "{\"deviceId\":\"" + DeviceId + "\",\"tenantId\":\"tenant\",\"organizationId\":\"organization\"," +
                "\"certificateChain\":\"" + deviceCertificate + "\",\"provisioningConnectionString\":\"HostName=localhost\"," +
                "\"provisioningIdScope\":\"scope\",\"provisioningGlobalDeviceEndpoint\":\"localhost:" + dpsPort + "\"}";
            Task.Run(() => ServeRegistration(identity));

            // The handler is attached before connecting and subscribing, so it is already in place
            // when the first messages arrive.
            m_Hub.ApplicationMessageReceivedAsync += OnHubMessageAsync;
            m_Hub.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", 1883).WithClientId("cloud-test-hub-" + Guid.NewGuid().ToString("N")).Build())
                .GetAwaiter().GetResult();
            // Twin traffic and method responses are both subscribed at QoS 1, at least once.
            m_Hub.SubscribeAsync(new MqttClientSubscribeOptionsBuilder()
                .WithTopicFilter(f => f.WithTopic("$iothub/twin/#").WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce))
                .WithTopicFilter(f => f.WithTopic("$iothub/methods/res/#").WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce))
                .Build()).GetAwaiter().GetResult();
        }

        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal Task PublishAsync(string topic, string payload)
        {
            return m_Hub.PublishAsync(new MqttApplicationMessageBuilder()
                .WithTopic(topic)
                .WithPayload(payload)
                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce)
                .Build());
        }

        /// <summary>
        /// The first hub message, received so far or within the timeout, whose topic starts with
        /// the prefix and whose text holds the given part.
        /// </summary>
        internal MqttApplicationMessage WaitFor(string topicPrefix, string part, TimeSpan timeout)
        {
            // The deadline is fixed once, so several waits for new messages share one total
            // timeout. With ten seconds and a first wait of four, the next wait gets at most six.
            DateTime end = DateTime.UtcNow + timeout;
            lock (m_HubMessages)
            {
                // The index i only grows, so no message is checked twice. When i reaches the end
                // of the list, the loop waits for the handler to add one. Monitor.Wait releases
                // the lock while waiting and returns false on timeout, which fails the assertion,
                // as does a deadline that has already passed.
                for (int i = 0; ; i++)
                {
                    while (i == m_HubMessages.Count)
                    {
                        TimeSpan left = end - DateTime.UtcNow;
                        Assert.True(left > TimeSpan.Zero && Monitor.Wait(m_HubMessages, left), $"no message on {topicPrefix} holding {part}");
                    }
                    var message = m_HubMessages[i];
                    // The topic needs an ordinal prefix match, and the payload text a plain
                    // substring match.
                    if (message.Topic.StartsWith(topicPrefix, StringComparison.Ordinal) && Text(message).Contains(part))
                    {
                        return message;
                    }
                }
            }
        }

        internal static string Text(MqttApplicationMessage message)
        {
            var payload = message.PayloadSegment;
            // A default segment has a null array, which yields the empty string instead of an
            // exception.
            return payload.Array == null ? string.Empty : Encoding.UTF8.GetString(payload.Array, payload.Offset, payload.Count);
        }

        /// <summary>
        /// Answers a twin request off the client's receive loop, which must stay free to take the
        /// answer's acknowledgement.
        /// </summary>
        private Task OnHubMessageAsync(MqttApplicationMessageReceivedEventArgs args)
        {
            var message = args.ApplicationMessage;
            var twin = s_TwinRequest.Match(message.Topic);
            // A twin GET gets a 200 answer carrying desired and reported versions 1 and is not
            // stored. A PATCH gets a 204 answer with version 2 and is also stored, so tests can
            // wait for reported properties.
            if (twin.Success && twin.Groups["op"].Value == "GET")
            {
                Task.Run(() => PublishAsync($"$iothub/twin/res/200/?$rid={twin.Groups["rid"].Value}", "{\"desired\":{\"$version\":1},\"reported\":{\"$version\":1}}"));
                return Task.CompletedTask;
            }
            if (twin.Success)
            {
                Task.Run(() => PublishAsync($"$iothub/twin/res/204/?$rid={twin.Groups["rid"].Value}&$version=2", string.Empty));
            }
            lock (m_HubMessages)
            {
                m_HubMessages.Add(message);
                // PulseAll wakes every waiting WaitFor call so each one rescans the list.
                Monitor.PulseAll(m_HubMessages);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The registration service: takes the PIN, serial number, MAC address and production
        /// certificate, and answers with the device's identity.
        /// </summary>
        private void ServeRegistration(string identity)
        {
            // Requests are served one at a time. GetContext throws once Dispose closes the
            // listener, which ends the loop.
            while (m_Registration.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Registration.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // The body is queued for tests to take. The answer is the same identity
                    // whatever was sent.
                    Registrations.Add(reader.ReadToEnd());
                }
                byte[] body = Encoding.UTF8.GetBytes(identity);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The device provisioning service over TLS: every registration of the device is assigned
        /// to the hub on localhost.
        /// </summary>
        private void ServeDps()
        {
            // Each connection is handled on its own task so the next one can be accepted.
            // AcceptTcpClient throws after Stop in Dispose, which ends the loop.
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Dps.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() =>
                {
                    using (client)
                    using (var tls = new SslStream(client.GetStream(), false, (sender, certificate, chain, errors) => true))
                    {
                        // A client certificate is requested, only TLS 1.2 is allowed and
                        // revocation is not checked. The callback above accepts whatever
                        // certificate the client presents.
                        tls.AuthenticateAsServer(m_ServerCertificate, true, SslProtocols.Tls12, false);
                        var reader = new StreamReader(tls, Encoding.ASCII);
                        int length = 0;
                        // Header lines are read up to the blank line that ends them, and
                        // Content-Length is noted. For example, "Content-Length: 42" gives 42.
                        for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            {
                                length = int.Parse(line.Substring("Content-Length:".Length).Trim());
                            }
                        }
                        // The request body is read into a buffer and discarded. Without a
                        // Content-Length header nothing is read.
                        reader.Read(new char[length], 0, length);
                        // Every request gets the same assigned answer, naming the hub on localhost
                        // and the fixed device id.
                        string body = "{\"status\":\"assigned\",\"assignedHub\":\"localhost\",\"deviceId\":\"" + DeviceId + "\"}";
                        // Content-Length counts the body's characters, which equals its bytes
                        // because the body is ASCII.
                        byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length +
                            "\r\nConnection: close\r\n\r\n" + body);
                        tls.Write(response, 0, response.Length);
                        tls.Flush();
                    }
                });
            }
        }

        public void Dispose()
        {
            // Closing both listeners ends the serving loops, and the hub client is disposed last.
            m_Registration.Close();
            m_Dps.Stop();
            m_Hub.Dispose();
        }
    }
}
