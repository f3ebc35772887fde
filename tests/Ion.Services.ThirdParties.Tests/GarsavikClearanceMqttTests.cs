using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Ion.Clearance.GARSAVIK;
using Ion.Framework.Logging;
using Xunit;

namespace Ion.Services.ThirdParties.Tests
{
    /// <summary>
    /// The upload address fetcher against a broker played here on localhost over TLS with the test
    /// CA's server certificate, which tests/Ion.Cloud.Client.Tests/broker/start-mosquitto.sh makes
    /// (in ION_TEST_MQTT_CERTS, default /tmp/ion-test-mqtt) and has Mono trust.
    /// </summary>
    public sealed class GarsavikClearanceMqttTests
    {
        private static readonly string s_CertificateDirectory = Environment.GetEnvironmentVariable("ION_TEST_MQTT_CERTS") ?? "/tmp/ion-test-mqtt";

        [Fact]
        public void ConnectionDroppedBeforeTheAddressTimesOutAndClearsTheClient()
        {
            var fetcher = new GarsavikClearanceMqtt(new BaseLogger());
            Task broker = null;

            // The broker closes the connection once upload is on, so no address arrives.
            Assert.Throws<TimeoutException>(() => Connect(fetcher, null, out broker));

            Assert.False(fetcher.IsConnected);
            Assert.True(broker.Wait(10000));
        }

        [Fact]
        public void EmptyAddressReplyEndsTheWaitWithAnEmptyUrl()
        {
            var fetcher = new GarsavikClearanceMqtt(new BaseLogger());
            Task broker;

            Assert.True(Connect(fetcher, "", out broker));

            Assert.Equal("", fetcher.Url);
            fetcher.Disconnect();
            Assert.True(broker.Wait(10000));
        }

        private static bool Connect(GarsavikClearanceMqtt fetcher, string reply, out Task broker)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            broker = Broker(listener, reply);
            return fetcher.Connect("localhost", ((IPEndPoint)listener.LocalEndpoint).Port, "C", "K", "device", "user", "secret");
        }

        /// <summary>
        /// Accepts one MQTT 5 client, answers its CONNECT and SUBSCRIBE, reads the address request
        /// and the status on message, then sends the reply on the upload signature topic and reads
        /// until the client leaves, or closes at once when there is no reply.
        /// </summary>
        private static Task Broker(TcpListener listener, string reply)
        {
            var certificate = new X509Certificate2(Path.Combine(s_CertificateDirectory, "server.pfx"), string.Empty);
            return Task.Run(() =>
            {
                TcpClient accepted = listener.AcceptTcpClient();
                listener.Stop();
                using (TcpClient client = accepted)
                using (var tls = new SslStream(client.GetStream()))
                {
                    tls.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                    ReadPacket(tls);
                    Write(tls, 0x20, new byte[] { 0x00, 0x00, 0x00 });
                    byte[] subscribe = ReadPacket(tls);
                    Write(tls, 0x90, new byte[] { subscribe[0], subscribe[1], 0x00, 0x00 });
                    ReadPacket(tls);
                    ReadPacket(tls);
                    if (reply != null)
                    {
                        byte[] topic = Encoding.UTF8.GetBytes("UEMS2/C/01/K/command/uploadsignature");
                        var publish = new MemoryStream();
                        publish.Write(new byte[] { 0x00, (byte)topic.Length }, 0, 2);
                        publish.Write(topic, 0, topic.Length);
                        publish.WriteByte(0x00);
                        byte[] payload = Encoding.UTF8.GetBytes(reply);
                        publish.Write(payload, 0, payload.Length);
                        Write(tls, 0x30, publish.ToArray());
                        while (ReadPacket(tls) != null)
                        {
                        }
                    }
                }
            });
        }

        private static void Write(Stream stream, byte header, byte[] body)
        {
            stream.Write(new byte[] { header, (byte)body.Length }, 0, 2);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        /// <summary>
        /// The body of the next packet, or null at the end of the stream.
        /// </summary>
        private static byte[] ReadPacket(Stream stream)
        {
            if (stream.ReadByte() < 0)
            {
                return null;
            }
            int length = 0;
            for (int shift = 0, b = 0x80; (b & 0x80) != 0; shift += 7)
            {
                b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                length |= (b & 0x7F) << shift;
            }
            var body = new byte[length];
            for (int read = 0, count; read < length; read += count)
            {
                count = stream.Read(body, read, length - read);
                if (count <= 0)
                {
                    return null;
                }
            }
            return body;
        }
    }
}
