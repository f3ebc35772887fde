/*
 * Checks, against one shared agent, that the cloud services enrol, connect, answer a reboot
 * method, apply desired properties and send an OmniCloud status line. Connected enrols and
 * connects once and caches the test servers in a static field. Whichever test needing the
 * connection runs first pays for it, and the rest reuse the link. The OmniCloud test listens on a
 * local TCP port instead.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Ion.Services.Cloud.Tests
{
    /// <summary>
    /// The cloud services as the cloud provider registers them in the agent.
    /// </summary>
    public class CloudServicesTests : IClassFixture<CloudAgent>
    {
        private static readonly TimeSpan s_Timeout = TimeSpan.FromSeconds(60);
        /// <summary>
        /// Static, because xUnit creates a new class instance for each test. It is set only after
        /// every check in Connected has passed, so after a failed attempt the next test tries
        /// again.
        /// </summary>
        private static CloudServers s_Servers;
        private readonly CloudAgent m_Agent;

        public CloudServicesTests(CloudAgent agent)
        {
            m_Agent = agent;
        }

        /// <summary>
        /// BranoZoService enrols with its PIN at the registration endpoint, is assigned to the hub
        /// by the provisioning service and connects to it. Done once for the tests that need the
        /// connection.
        /// </summary>
        private CloudServers Connected()
        {
            if (s_Servers == null)
            {
                Assert.True(m_Agent.Run.IsRegistered("BranoZoService"), "the cloud provider did not register BranoZoService");
                var servers = new CloudServers();
                // The certificate is written before the endpoint is set, so the file is in place
                // when enrolment starts.
                m_Agent.InstallProductionCertificate(m_Agent.Run.MacAddress);
                m_Agent.Run.SetRegistrationEndpoint(servers.RegistrationEndpoint);

                // Waits up to 60 s for an enrolment request, then checks that it carries the
                // agent's PIN and colon-form MAC address.
                Assert.True(servers.Registrations.TryTake(out string registration, s_Timeout), "BranoZoService did not enrol");
                Assert.Contains("\"pin\":\"" + m_Agent.Run.Pin + "\"", registration);
                Assert.Contains("\"macAddress\":\"" + m_Agent.Run.MacAddress + "\"", registration);

                Stopwatch wait = Stopwatch.StartNew();
                // Polls every 200 ms for up to 60 s. On failure, the message carries the agent's
                // last six matching log lines.
                while (m_Agent.Run.ConnectionStatus != "Connected" && wait.Elapsed < s_Timeout)
                {
                    Thread.Sleep(200);
                }
                Assert.True(m_Agent.Run.ConnectionStatus == "Connected", "BranoZoService did not connect; the agent logged:\n" + m_Agent.Run.LastLogLines);
                Assert.Equal(CloudServers.DeviceId, m_Agent.Run.DeviceId);
                s_Servers = servers;
            }
            return s_Servers;
        }

        [Fact]
        public void BranoZoEnrolsConnectsAndReportsItsCommands()
        {
            CloudServers servers = Connected();

            var capabilities = servers.WaitFor("$iothub/twin/PATCH/properties/reported/", "\"capabilities\"", s_Timeout);
            Assert.Contains("system.maintenance.reboot.v1", CloudServers.Text(capabilities));
            Assert.Contains("system.security.setAdminPassword.v1", CloudServers.Text(capabilities));

            // The system's properties, read from the board and the system service.
            string system = CloudServers.Text(servers.WaitFor("$iothub/twin/PATCH/properties/reported/", "\"SystemV1\"", s_Timeout));
            Assert.Contains("\"serialNum\":\"" + m_Agent.Run.SerialNumber + "\"", system);
            Assert.Contains("\"fwVer\":\"" + m_Agent.Run.FirmwareVersion + "\"", system);
        }

        [Fact]
        public void RebootMethodIsAnsweredAndReachesTheSystemRebootPath()
        {
            CloudServers servers = Connected();

            // The request id 7 in this topic must come back in the response topic, next to status
            // 200.
            servers.PublishAsync("$iothub/methods/POST/system.maintenance.reboot.v1/?$rid=7", "{}").GetAwaiter().GetResult();

            var answer = servers.WaitFor("$iothub/methods/res/", string.Empty, s_Timeout);
            Assert.Equal("$iothub/methods/res/200/?$rid=7", answer.Topic);
            Assert.Contains("Info.system.maintenance.reboot.v1.messages.success", CloudServers.Text(answer));
            // The service asks the system for a reboot 5 s later.
            Assert.True(m_Agent.Run.WaitForRebootTriggered(20000), "System/RebootTriggered was not fired");
        }

        [Fact]
        public void DesiredStaticPositionIsHeldAndReported()
        {
            CloudServers servers = Connected();

            servers.PublishAsync("$iothub/twin/PATCH/properties/desired/?$version=2",
                "{\"SystemPositioningStaticV1\":{\"frequency\":5,\"position\":{\"latitude\":45.5,\"longitude\":-73.6}},\"$version\":2}").GetAwaiter().GetResult();

            var reported = servers.WaitFor("$iothub/twin/PATCH/properties/reported/", "\"latitude\":45.5", s_Timeout);
            string text = CloudServers.Text(reported);
            // Mono writes a double with up to 17 digits (-73.599999999999994 for -73.6).
            Assert.Equal(-73.6, double.Parse(Regex.Match(text, "\"longitude\":([-0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture));
            Assert.Contains("\"frequency\":5", text);
        }

        [Fact]
        public void DesiredUploadRulesWithoutVideoAndImageAreAppliedAndReported()
        {
            CloudServers servers = Connected();

            // Video and image are explicitly null, and the test only needs the metadata rule's
            // allowed networks to come back in a reported patch.
            servers.PublishAsync("$iothub/twin/PATCH/properties/desired/?$version=3",
                "{\"AssetUploadRules\":{\"metadata\":{\"allowedNetworks\":[\"ethernet\"]},\"video\":null,\"image\":null},\"$version\":3}").GetAwaiter().GetResult();

            servers.WaitFor("$iothub/twin/PATCH/properties/reported/", "\"allowedNetworks\":[\"ethernet\"]", s_Timeout);
        }

        [Fact]
        public void OmniCloudSendsItsStatusLineToTheConfiguredHost()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var accepted = listener.AcceptTcpClientAsync();
                m_Agent.Run.StartOmniCloud("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "TX9", "LOC42");
                Assert.True(accepted.Wait(s_Timeout), "OmniCloud did not connect");
                using (TcpClient client = accepted.Result)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                {
                    // The ten-second receive timeout bounds ReadLine, so a silent connection fails
                    // the test instead of hanging it.
                    client.ReceiveTimeout = 10000;
                    string[] fields = reader.ReadLine().Split(',');
                    // Read after the line arrived, so the reported uptime must lie within the 60 s
                    // before this value; an agent uptime of 500 here accepts 440 to 500.
                    long uptime = m_Agent.Run.UptimeSeconds;

                    // Transaction code, location, IPv4, IMEI (no SIM), location, uptime, then the
                    // position fields (no GPS), satellites and the alert flag.
                    Assert.Equal(12, fields.Length);
                    Assert.Equal(new[] { "TX9", "LOC42", m_Agent.Run.Ipv4Address, "0000000", "LOC42" }, fields.Take(5));
                    Assert.InRange(long.Parse(fields[5]), uptime - 60, uptime);
                    Assert.Equal(new[] { "0.000", "0.000", "0.000", "0", "0", "0" }, fields.Skip(6));
                }
            }
            finally
            {
                // Runs in finally so OmniCloud is left disabled for the tests that follow,
                // whatever the assertions did.
                m_Agent.Run.StopOmniCloud();
                listener.Stop();
            }
        }
    }
}
