/*
 * Plays the IoT hub's side of the tests over a plain MQTT connection to the broker on port 1883.
 * It subscribes to twin and method-response topics. Twin GET requests are answered at once with
 * Twin, and every other message goes into Received, where WaitFor looks for it. The constructor
 * loads the device certificate and swaps the process-wide ServicePointManager certificate callback
 * for one that trusts only the test CA. Dispose puts the previous callback back. Create hubs
 * through StartAsync, which checks that the broker is reachable before connecting.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;
using Xunit;

namespace Ion.Cloud.Client.Tests
{
    /// <summary>
    /// The hub's side of the tests, on the mosquitto that broker/start-mosquitto.sh starts: it
    /// answers twin requests and sends direct methods and desired patches. Settings:
    /// ION_TEST_MQTT_HOST (default 127.0.0.1) and ION_TEST_MQTT_CERTS (default /tmp/ion-test-mqtt).
    /// </summary>
    internal sealed class TestHub : IDisposable
    {
        internal static readonly string Host = Environment.GetEnvironmentVariable("ION_TEST_MQTT_HOST") ?? "127.0.0.1";
        internal static readonly string CertificateDirectory = Environment.GetEnvironmentVariable("ION_TEST_MQTT_CERTS") ?? "/tmp/ion-test-mqtt";
        /// <summary>
        /// Captures the request id, everything after "$rid=" to the end of the topic, from a twin
        /// GET.
        /// </summary>
        private static readonly Regex s_TwinGet = new Regex(@"^\$iothub/twin/GET/\?\$rid=(?<rid>.+)$");

        private readonly IMqttClient m_Client = new MqttFactory().CreateMqttClient();
        /// <summary>
        /// The callback is process-wide, so the one found at construction is kept for Dispose to
        /// put back.
        /// </summary>
        private readonly RemoteCertificateValidationCallback m_PreviousValidation;

        internal BlockingCollection<MqttApplicationMessage> Received { get; } = new BlockingCollection<MqttApplicationMessage>();

        /// <summary>
        /// The twin the hub answers GET requests with.
        /// </summary>
        internal string Twin { get; set; } = "{\"desired\":{\"$version\":1},\"reported\":{\"$version\":1}}";

        internal X509Certificate2 DeviceCertificate { get; }

        private TestHub()
        {
            var pfx = Path.Combine(CertificateDirectory, "device.pfx");
            Assert.True(File.Exists(pfx), $"{pfx} is missing: run tests/Ion.Cloud.Client.Tests/broker/start-mosquitto.sh first.");
            // The device PFX is read with an empty password and marked exportable.
            DeviceCertificate = new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable);

            // The broker's certificate comes from the test CA, which the system does not trust;
            // the WebSocket connection follows the process's certificate policy, as on .NET
            // Framework.
            var ca = new X509Certificate2(Path.Combine(CertificateDirectory, "ca.crt"));
            m_PreviousValidation = ServicePointManager.ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            {
                var testChain = new X509Chain();
                // The test CA carries no revocation data to check. An unknown root is allowed
                // because the CA is only in ExtraStore, not in the system store.
                testChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                testChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                testChain.ChainPolicy.ExtraStore.Add(ca);
                // The flags above would accept any root, so the chain passes only if it builds and
                // its top certificate is the test CA, compared by thumbprint.
                return testChain.Build(new X509Certificate2(certificate))
                    && testChain.ChainElements[testChain.ChainElements.Count - 1].Certificate.Thumbprint == ca.Thumbprint;
            };
        }

        internal static async Task<TestHub> StartAsync()
        {
            // Both ports must accept a TCP connection first, so a missing broker fails at once
            // with a hint instead of timing out later.
            foreach (var port in new[] { 1883, 443 })
            {
                using (var probe = new TcpClient())
                {
                    try
                    {
                        await probe.ConnectAsync(Host, port);
                    }
                    catch (SocketException ex)
                    {
                        throw new InvalidOperationException(
                            $"mosquitto is not listening on {Host}:{port} ({ex.Message}): run tests/Ion.Cloud.Client.Tests/broker/start-mosquitto.sh first.");
                    }
                }
            }

            var hub = new TestHub();
            // The handler is attached before connecting and subscribing so that no message arrives
            // unhandled.
            hub.m_Client.ApplicationMessageReceivedAsync += hub.OnMessageAsync;
            // A unique client id keeps hubs from sharing an id, since an MQTT broker drops the
            // older connection when two clients use the same one.
            await hub.m_Client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer(Host, 1883).WithClientId("test-hub-" + Guid.NewGuid().ToString("N")).Build());
            // The hub also gets back its own publishes under $iothub/twin/, such as twin responses
            // and desired patches, and queues them; WaitFor skips them by prefix.
            await hub.m_Client.SubscribeAsync(new MqttClientSubscribeOptionsBuilder()
                .WithTopicFilter(f => f.WithTopic("$iothub/twin/#").WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce))
                .WithTopicFilter(f => f.WithTopic("$iothub/methods/res/#").WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce))
                .Build());
            return hub;
        }

        internal Task PublishAsync(string topic, string payload)
        {
            return m_Client.PublishAsync(new MqttApplicationMessageBuilder()
                .WithTopic(topic)
                .WithPayload(payload)
                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce)
                .Build());
        }

        /// <summary>
        /// The next message whose topic starts with the prefix, within ten seconds.
        /// </summary>
        internal MqttApplicationMessage WaitFor(string topicPrefix)
        {
            // Messages whose topic does not match are taken off the queue and lost. Take throws
            // OperationCanceledException after ten seconds.
            using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
            {
                while (true)
                {
                    var message = Received.Take(timeout.Token);
                    if (message.Topic.StartsWith(topicPrefix, StringComparison.Ordinal))
                    {
                        return message;
                    }
                }
            }
        }

        internal static string Text(MqttApplicationMessage message)
        {
            // Only the segment's range of the underlying array holds this payload, so decoding
            // uses its offset and count.
            var payload = message.PayloadSegment;
            return Encoding.UTF8.GetString(payload.Array, payload.Offset, payload.Count);
        }

        private async Task OnMessageAsync(MqttApplicationMessageReceivedEventArgs args)
        {
            var message = args.ApplicationMessage;
            var twinGet = s_TwinGet.Match(message.Topic);
            if (twinGet.Success)
            {
                // The reply reuses the request's id and is not awaited inside the handler. GET
                // requests never enter Received.
                _ = PublishAsync($"$iothub/twin/res/200/?$rid={twinGet.Groups["rid"].Value}", Twin);
                return;
            }
            Received.Add(message);
            await Task.CompletedTask;
        }

        public void Dispose()
        {
            // The MQTT client is disposed before the earlier certificate callback is restored.
            m_Client.Dispose();
            ServicePointManager.ServerCertificateValidationCallback = m_PreviousValidation;
        }
    }
}
