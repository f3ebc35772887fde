using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.OpenPlatform.Solution;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IonApi.Tests
{
    /// <summary>
    /// The BranoZo cloud stand-in (stubs/BranoZoCloud) with the organization it ships, on a free port
    /// of this machine, once its setup.sh has put its names on 127.0.0.1 and its CA in Mono's store.
    /// </summary>
    public sealed class BranoZoCloudFixture : IDisposable
    {
        private const string Host = "branozo.test";
        private readonly Process m_Cloud;
        private readonly int m_Port;

        public BranoZoCloudFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string certificates = Path.Combine(Path.GetTempPath(), "ion-branozo-cloud");
            using (Process setup = Process.Start(new ProcessStartInfo("bash", $"\"{Path.Combine(bin, "BranoZoCloud.setup.sh")}\" {Host} \"{certificates}\"") { UseShellExecute = false, RedirectStandardError = true }))
            {
                string error = setup.StandardError.ReadToEnd();
                setup.WaitForExit();
                Assert.True(setup.ExitCode == 0, error);
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_Cloud = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "BranoZoCloud.exe")}\" -certificate \"{Path.Combine(certificates, "server.pfx")}\" -port {m_Port}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Assert.StartsWith("BranoZo cloud stand-in", m_Cloud.StandardOutput.ReadLine());
        }

        /// <summary>
        /// The app key of the shipped organization's client, with the given secret.
        /// </summary>
        public string AppKey(string clientSecret)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(new JObject
            {
                ["tenantId"] = "standin",
                ["organizationId"] = "org-standin-1",
                ["clientId"] = "ion-agent",
                ["clientSecret"] = clientSecret,
                ["baseUrl"] = Host + ":" + m_Port
            }.ToString()));
        }

        /// <summary>
        /// Sets a device's property in the cloud, as the organization's own client does.
        /// </summary>
        public void SetProperty(string deviceId, string property, JToken value)
        {
            using (var client = new HttpClient())
            {
                var form = new StringContent("grant_type=client_credentials&client_id=ion-agent&client_secret=standin-secret-1", Encoding.UTF8, "application/x-www-form-urlencoded");
                string token = client.PostAsync($"https://keycloak.{Host}:{m_Port}/realms/standin/protocol/openid-connect/token", form).Result.Content.ReadAsStringAsync().Result;
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + JObject.Parse(token)["access_token"]);
                var content = new StringContent(value.ToString(), Encoding.UTF8, "application/json");
                Assert.True(client.PutAsync($"https://device.api.{Host}:{m_Port}/api/v1/devices/{deviceId}/properties/{property}", content).Result.IsSuccessStatusCode);
            }
        }

        public void Dispose()
        {
            m_Cloud.Kill();
            m_Cloud.WaitForExit();
        }
    }

    /// <summary>
    /// The open platform solution against an agent that registers OpenPlatformService as the
    /// HeroNetbookBTTouch board does, with a security key of the BranoZo cloud stand-in.
    /// </summary>
    public class BranoZoCloudTests : IClassFixture<AgentFixture>, IClassFixture<BranoZoCloudFixture>
    {
        private readonly AgentFixture m_Agent;
        private readonly BranoZoCloudFixture m_Cloud;

        public BranoZoCloudTests(AgentFixture agent, BranoZoCloudFixture cloud)
        {
            m_Agent = agent;
            m_Cloud = cloud;
        }

        /// <summary>
        /// A wrong client secret is refused; the right one adds the cloud's organization, whose devices
        /// are listed; an activated device is heard activated, and a change of its video sources in the
        /// cloud is heard as its video configuration updated.
        /// </summary>
        [Fact]
        public void SolutionAddsTheCloudsOrganizationListsItsDevicesAndHearsADevicePropertyChange()
        {
            using (IOpenPlatformClient client = OpenPlatformSolution.GetClientInstance(IPAddress.Loopback, (ushort)m_Agent.HttpPort, "admin", "admin"))
            {
                var activated = new ManualResetEvent(false);
                var videoConfigurationUpdated = new ManualResetEvent(false);
                client.OnDeviceActivationChanged += (organization, device, isActive) => { if (device == "dev-lobby-1" && isActive) activated.Set(); };
                client.OnDeviceVideoConfigurationUpdated += (organization, device) => { if (device == "dev-lobby-1") videoConfigurationUpdated.Set(); };
                Assert.True(client.Connect());

                Assert.Throws<OpenPlatformException>(() => client.AddSecurityKey(m_Cloud.AppKey("wrong-secret")));
                Assert.Empty(client.GetOrganizations());

                Assert.Equal("org-standin-1", client.AddSecurityKey(m_Cloud.AppKey("standin-secret-1")));
                Assert.Equal("Stand-in Organization", Assert.Single(client.GetOrganizations()).DisplayName);
                Assert.Equal(new[] { "dev-dock-2", "dev-lobby-1" }, client.GetDevices("org-standin-1").Select(x => x.DeviceInformation.CloudDeviceId).OrderBy(x => x));

                Assert.True(client.ActivateDevice("org-standin-1", "dev-lobby-1").IsActive);
                Assert.True(activated.WaitOne(10000), "The device's activation was not heard");
                // The cloud's change is made once the agent's device has started, not while its own
                // start still builds its video inputs.
                Assert.True(m_Agent.CloudDeviceStarted("dev-lobby-1"), "The agent's device of dev-lobby-1 did not start");

                // The organization's devices are synchronized every 30 s as well: the change must be
                // heard from the cloud's event well before that.
                JObject sources = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BranoZoCloud.json")))
                    .SelectToken("devices[0].properties['system.media.video.sources.v1']") as JObject;
                sources.SelectToken("videoSources[1].displayName").Replace("Front desk");
                m_Cloud.SetProperty("dev-lobby-1", "system.media.video.sources.v1", sources);
                Assert.True(videoConfigurationUpdated.WaitOne(15000), "The change of the device's video sources was not heard");
            }
        }
    }

    /// <summary>
    /// A cloud device's playback against the stand-in, which describes a stream but no media server
    /// to view it at.
    /// </summary>
    public class BranoZoCloudPlaybackTests : IClassFixture<AgentFixture>, IClassFixture<BranoZoCloudFixture>
    {
        private readonly AgentFixture m_Agent;
        private readonly BranoZoCloudFixture m_Cloud;

        public BranoZoCloudPlaybackTests(AgentFixture agent, BranoZoCloudFixture cloud)
        {
            m_Agent = agent;
            m_Cloud = cloud;
        }

        /// <summary>
        /// The cloud opens the playback session, but its stream cannot be viewed: the start fails
        /// and gives no session id to play.
        /// </summary>
        [Fact]
        public void PlaybackSessionWhoseStreamCannotBeViewedGivesNoSessionId()
        {
            using (IOpenPlatformClient client = OpenPlatformSolution.GetClientInstance(IPAddress.Loopback, (ushort)m_Agent.HttpPort, "admin", "admin"))
            {
                Assert.True(client.Connect());
                Assert.Equal("org-standin-1", client.AddSecurityKey(m_Cloud.AppKey("standin-secret-1")));
                Assert.True(client.ActivateDevice("org-standin-1", "dev-lobby-1").IsActive);
                Assert.True(m_Agent.CloudDeviceStarted("dev-lobby-1"), "The agent's device of dev-lobby-1 did not start");

                Assert.Null(m_Agent.StartPlaybackSession("dev-lobby-1", "1"));
            }
        }
    }
}
