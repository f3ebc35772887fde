using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.OpenPlatform.Solution;
using Ion.Services.Devices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IonApi.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, with the system, web, media and device providers
    /// listed in its configuration (the media services take an activated cloud device's video inputs)
    /// and its web server on a free port of this machine. Without an
    /// ip.camera licence, and on a board other than the HeroNetbookBTTouch, the device provider
    /// registers nothing: the test registers what it registers on that board.
    /// </summary>
    public sealed class AgentFixture : IDisposable
    {
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-openplatform-" + Guid.NewGuid().ToString("N"));
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly AppDomain m_Domain;
        private readonly AgentRun m_Run;

        public int HttpPort { get; } = FreePort();

        public AgentFixture()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics><networking apply=\"false\" />" +
                "<service.providers>" +
                "<service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"WebServicesProvider\" type=\"Ion.Services.Web.ServiceProvider, Ion.Services.Web\" />" +
                "<service.provider name=\"MediaServicesProviders\" type=\"Ion.Services.Media.ServiceProvider, Ion.Services.Media\" />" +
                "<service.provider name=\"DeviceServicesProviders\" type=\"Ion.Services.Devices.ServiceProvider, Ion.Services.Devices\" />" +
                "</service.providers></configuration>");
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            m_Run = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            Assert.True(m_Run.Start(new[] { "-http", HttpPort.ToString(), "-http.internal", FreePort().ToString() }), "System/OnAgentStarted was not fired");
            // The web server opens its port once started.
            for (int i = 0; i < 60 && !Listens(HttpPort); i++)
            {
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Whether the agent's device of the given cloud device has started, within 30 s.
        /// </summary>
        public bool CloudDeviceStarted(string cloudDeviceId)
        {
            return m_Run.CloudDeviceStarted(cloudDeviceId);
        }

        public string StartPlaybackSession(string cloudDeviceId, string cloudVideoSourceId)
        {
            return m_Run.StartPlaybackSession(cloudDeviceId, cloudVideoSourceId);
        }

        public void Dispose()
        {
            try
            {
                m_Run.Stop();
            }
            finally
            {
                AppDomain.Unload(m_Domain);
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Directory.Delete(m_Root, true);
            }
        }

        private static bool Listens(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// The loader of the test, living in the agent's domain.
    /// </summary>
    public class AgentRun : MarshalByRefObject, ILoader
    {
        private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
        private Thread m_Launch;

        public bool Start(string[] args)
        {
            IEventManager events = EventManager.GetInstance();
            // Once the providers have registered their services, as DeviceServicesProviders does
            // behind its ip.camera check on the HeroNetbookBTTouch board.
            events.Register(this, new EventSubscriberAttribute("System/OnServicesRegistered", (sender, topic, e) =>
            {
                ServiceManager.GetInstance().RegisterService(new DeviceManagerService(), "DeviceServicesProviders");
                ServiceManager.GetInstance().RegisterService(new OpenPlatformService(), "DeviceServicesProviders");
            }));
            events.Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
            m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
            m_Launch.Start();
            return m_Started.WaitOne(60000);
        }

        public bool CloudDeviceStarted(string cloudDeviceId)
        {
            var manager = (IDeviceManager)ServiceManager.GetInstance().GetService("DeviceManagerService");
            for (int i = 0; i < 60 && !manager.DeviceList.Any(device => device.IsStarted && (device as ICloudDevice)?.CloudDeviceId == cloudDeviceId); i++)
            {
                Thread.Sleep(500);
            }
            return manager.DeviceList.Any(device => device.IsStarted && (device as ICloudDevice)?.CloudDeviceId == cloudDeviceId);
        }

        /// <summary>
        /// Starts a playback session of a cloud device's video source an hour back, as its playback
        /// source does, and gives the session id it returns.
        /// </summary>
        public string StartPlaybackSession(string cloudDeviceId, string cloudVideoSourceId)
        {
            var manager = (IDeviceManager)ServiceManager.GetInstance().GetService("DeviceManagerService");
            var device = manager.DeviceList.OfType<ICloudDevice>().First(x => x.CloudDeviceId == cloudDeviceId);
            return device.StartPlaybackSession(cloudVideoSourceId, DateTime.UtcNow.AddHours(-1), 0);
        }

        public bool Stop()
        {
            IonAgent.Stop();
            return m_Launch.Join(60000);
        }

        public void Shutdown()
        {
        }
    }

    /// <summary>
    /// The open platform solution and the ION API client against the agent's web server on
    /// 127.0.0.1, logged in as the default administrator.
    /// </summary>
    public class OpenPlatformTests : IClassFixture<AgentFixture>
    {
        private readonly AgentFixture m_Agent;

        public OpenPlatformTests(AgentFixture agent)
        {
            m_Agent = agent;
        }

        /// <summary>
        /// The example: the solution's client of openplatform.ion lists the organizations (none
        /// without a security key) and the devices of one, and an unknown device is refused.
        /// </summary>
        [Fact]
        public void SolutionListsOrganizationsAndDevicesAndRefusesAnUnknownDevice()
        {
            using (IOpenPlatformClient client = OpenPlatformSolution.GetClientInstance(IPAddress.Loopback, (ushort)m_Agent.HttpPort, "admin", "admin"))
            {
                Assert.True(client.Connect());
                Assert.Empty(client.GetOrganizations());
                Assert.Empty(client.GetDevices("organization-1"));

                OpenPlatformException refused = Assert.Throws<OpenPlatformException>(() => client.ActivateDevice("organization-1", "device-1"));
                Assert.Equal(CallStatus.Error, refused.Status);
                Assert.Equal(500, refused.ErrorCode);
            }
        }

        /// <summary>
        /// SetParams as the decoder shell sends it (configuration.ion setparams, text format)
        /// changes a setting, which ParamList then reads back.
        /// </summary>
        [Fact]
        public void SetParamsChangesASettingThatParamListReadsBack()
        {
            var client = new IonApiClient { DevicePort = m_Agent.HttpPort, Username = "admin", Password = "admin" };
            Assert.Equal(IonApiCallStatus.Completed, client.SetParams(new[] { new KeyValuePair<string, string>("openplatform.tracelevel", "Verbose") }));

            var configuration = new IonApiConfiguration();
            Assert.Equal(IonApiCallStatus.Completed, client.ParamList("openplatform.tracelevel", configuration));
            Assert.Equal("Verbose", configuration["openplatform.tracelevel"]);
        }

        /// <summary>
        /// A value the agent refuses (a trace level it does not know) makes SetParams an error.
        /// </summary>
        [Fact]
        public void SetParamsOfARefusedValueIsAnError()
        {
            var client = new IonApiClient { DevicePort = m_Agent.HttpPort, Username = "admin", Password = "admin" };
            Assert.Equal(IonApiCallStatus.Error, client.SetParams(new[] { new KeyValuePair<string, string>("openplatform.tracelevel", "Loud") }));
        }

        /// <summary>
        /// The solution hears the log message the open platform service raises when it refuses a
        /// call. Its events connection opens in the background, so the call is repeated until heard.
        /// </summary>
        [Fact]
        public void SolutionHearsTheLogMessageOfARefusedCall()
        {
            using (IOpenPlatformClient client = OpenPlatformSolution.GetClientInstance(IPAddress.Loopback, (ushort)m_Agent.HttpPort, "admin", "admin"))
            using (var heard = new ManualResetEventSlim())
            {
                string logged = null;
                client.OnLogMessage += (level, organization, device, videoSource, message, timestamp) =>
                {
                    logged = organization + " " + device + ": " + message;
                    heard.Set();
                };
                Assert.True(client.Connect());
                for (int i = 0; i < 20 && !heard.IsSet; i++)
                {
                    Assert.Throws<OpenPlatformException>(() => client.ActivateDevice("organization-2", "device-2"));
                    heard.Wait(1000);
                }
                Assert.True(heard.IsSet, "no logmessage event");
                Assert.StartsWith("organization-2 device-2: Device activation failed", logged);
            }
        }
    }
}
