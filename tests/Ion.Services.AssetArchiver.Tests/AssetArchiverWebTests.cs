/*
 * Starts a full agent in a separate application domain as a shared xUnit class fixture. It then
 * checks, through the agent's HTTP server, that a span indexed by a producer is answered by the
 * asset archiver's web service. The fixture builds a temporary root with bin, configuration, data
 * and production folders and writes a framework configuration listing four service providers. It
 * copies the test's own binaries into bin and bind-mounts a drive folder, then creates the domain
 * and the AgentRun loader inside it. Calls from the test domain reach AgentRun through remoting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Xunit;

namespace Ion.Services.AssetArchiver.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, in a domain based on the bin folder of a
    /// temporary root, with the system, media, web and asset archiver providers listed, the asset
    /// archiver's features enabled, a board with one video encoder, a recording drive mounted
    /// (a folder bind-mounted onto itself) and its web server on a free port.
    /// </summary>
    public sealed class ArchiverAgent : IDisposable
    {
        public string Drive { get; }
        public AgentRun Agent { get; }
        /// <summary>
        /// Chosen once per fixture. The internal HTTP and console ports are picked separately when
        /// the agent starts.
        /// </summary>
        public int HttpPort { get; } = FreePort();

        /// <summary>
        /// These credentials are created by AddUser in the constructor and later sent by the web
        /// test.
        /// </summary>
        public const string User = "viewer1";
        public const string Password = "Sunny-Day42";
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-assets-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore the working directory after the agent has run in this
        /// process.
        /// </summary>
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly AppDomain m_Domain;

        public ArchiverAgent()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            File.WriteAllText(Path.Combine(m_Root, "ionprod", "BoardInfoData.dat"), "SerialNumber=10004217\n");
            // Each entry is name:suffix, and the suffix supplies both the namespace and the
            // assembly of the provider type. For example, "SystemServicesProvider:Core" yields
            // type Ion.Services.Core.ServiceProvider in assembly Ion.Services.Core.
            string[] providers = { "SystemServicesProvider:Core", "MediaServicesProviders:Media", "WebServicesProvider:Web", "AssetArchiverServicesProviders:AssetArchiver" };
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics>" +
                "<networking apply=\"false\" /><service.providers>" + string.Concat(providers.Select(p => p.Split(':')).Select(p =>
                    "<service.provider name=\"" + p[0] + "\" type=\"Ion.Services." + p[1] + ".ServiceProvider, Ion.Services." + p[1] + "\" />")) +
                "</service.providers></configuration>");
            // The layout of the stand-in board that the agent ships with.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardInfo.IonServer.1.0.0.0.config"), Path.Combine(configuration, "BoardInfo.IonServer.1.0.0.0.config"));
            // Every file next to the test assembly is copied into bin, so the new domain, which is
            // based there, loads the same assemblies and resources.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            Drive = Path.Combine(m_Root, "drive");
            Directory.CreateDirectory(Drive);
            // Bind-mounting the folder onto itself makes it a mount point, which the agent can
            // take as a recording drive. Run fails the fixture if mount exits with a non-zero
            // code.
            Run("mount", "--bind " + Drive + " " + Drive);

            // The trailing separator marks ApplicationBase as a folder.
            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            // AgentRun derives from MarshalByRefObject, so the test holds a proxy and every call
            // runs inside the agent's domain.
            Agent = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            // Start waits for the agent and board events and returns false if either does not
            // arrive in time, which fails the fixture with this message.
            Assert.True(Agent.Start(new[] { "-http", HttpPort.ToString(), "-http.internal", FreePort().ToString(), "-console", FreePort().ToString() }), "the agent or its board did not start");
            Assert.True(Agent.AddUser(User, Password));
        }

        public void Dispose()
        {
            try
            {
                // Not m_Agent.Stop(): Mono crashes (SIGSEGV) while an agent with the asset archiver
                // stops, as in the third parties' tests; unloading the domain ends its threads, once
                // the WS-Discovery listener is stopped (its thread reopens its socket when aborted).
                Agent.StopDiscovery();
                AppDomain.Unload(m_Domain);
            }
            finally
            {
                // This block runs whether or not unloading succeeded. The unmount comes before the
                // recursive delete because a folder that is still mounted cannot be removed.
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Run("umount", Drive);
                Directory.Delete(m_Root, true);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. The listener is stopped straight
            // away and the number is returned for the agent to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Run(string program, string arguments)
        {
            // The program is started directly, not through a shell. A non-zero exit code fails the
            // test, so a failed mount or umount stops the fixture.
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class AgentRun : MarshalByRefObject, ILoader
        {
            /// <summary>
            /// These are set by the event subscriptions made in Start and awaited at its end.
            /// </summary>
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private readonly ManualResetEvent m_BoardStarted = new ManualResetEvent(false);
            private Thread m_Launch;

            /// <summary>
            /// A null lease keeps the remoting object alive for the whole life of the fixture,
            /// instead of releasing it when the default lease expires.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }

            public bool Start(string[] args)
            {
                // Both features are enabled before the agent is launched, so they are already on
                // while it starts.
                ProductManager.GetInstance().GetFeature(FeatureNameIds.ProviderAssetArchiverServices).Enable = true;
                ProductManager.GetInstance().GetFeature(FeatureNameIds.garsaVikAssetAutomaticUpload).Enable = true;
                // The subscriptions are made before the launch thread starts, so neither event can
                // fire unobserved.
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) => m_BoardStarted.Set()));
                // Launch runs on its own thread, so Start can wait on the events with a timeout.
                m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
                m_Launch.Start();
                // The board event is waited for only after the agent event has arrived, each for
                // up to 60 seconds.
                return m_Started.WaitOne(60000) && m_BoardStarted.WaitOne(60000);
            }

            public bool AddUser(string user, string password)
            {
                AccessControlService accessControl = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
                // The new user gets only the User role. The result of AddUsers is passed back to
                // the test.
                return accessControl.AddUsers(new List<IAccessControlUser> { new NewUser { Name = user, Password = password, Roles = new List<string> { "User" } } });
            }

            /// <summary>
            /// The folder of the archiver's index, none while it has no storage.
            /// </summary>
            public string ArchiverStorage()
            {
                // FirstOrDefault yields null while the service has no storage paths.
                return ((AssetArchiverService)ServiceManager.GetInstance().GetService("AssetArchiverService")).StoragePaths.FirstOrDefault();
            }

            /// <summary>
            /// Registers a producer with the archiver and indexes one span through it.
            /// </summary>
            public Guid IndexSpan()
            {
                // A new producer is created on each call and registered with the agent's archiver,
                // so it receives that service's index handle.
                TestArchive producer = new TestArchive();
                ((AssetArchiverService)ServiceManager.GetInstance().GetService("AssetArchiverService")).Register(producer);
                Guid session = Guid.NewGuid();
                // The span comes from the shared MakeSpan, so the web answer carries its two
                // assets, its display name and its start time.
                Assert.True(producer.Produce(AssetArchiverTests.MakeSpan(session, out _)));
                return session;
            }

            public void StopDiscovery()
            {
                DiscoveryHelper.GetInstance().StopListeners();
            }

            /// <summary>
            /// Required by ILoader and empty here. The fixture ends the agent by unloading its
            /// domain.
            /// </summary>
            public void Shutdown()
            {
            }
        }

        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }
    }

    public class AssetArchiverWebTests : IClassFixture<ArchiverAgent>
    {
        private readonly ArchiverAgent m_Fixture;

        public AssetArchiverWebTests(ArchiverAgent fixture)
        {
            m_Fixture = fixture;
        }

        [Fact]
        public void SpanAProducerIndexesIsAnsweredThroughTheWebServer()
        {
            // The archiver keeps its index under the active storage profile of the drive.
            Assert.Equal(Path.Combine(m_Fixture.Drive, "Asset"), m_Fixture.Agent.ArchiverStorage());
            // Indexing runs inside the agent's domain through the loader proxy. The returned
            // session is then looked for in the web answer.
            Guid session = m_Fixture.Agent.IndexSpan();

            string url = "http://127.0.0.1:" + m_Fixture.HttpPort + "/services/assetarchiver.ion?action=getspanassetsinfo";
            using (WebClient client = new WebClient())
            {
                WaitForListener();
                // Without credentials the request must fail with 401. WebClient throws a
                // WebException, and the status is read from its response.
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)Assert.Throws<WebException>(() => client.DownloadString(url)).Response).StatusCode);

                client.Credentials = new NetworkCredential(ArchiverAgent.User, ArchiverAgent.Password);
                // The window from 09:00 to 11:00 UTC holds the span that starts at 10:00. The
                // request after this one, for the following day, must list no span.
                string spans = client.DownloadString(url + "&start=2024-05-01T09:00:00Z&end=2024-05-01T11:00:00Z");
                Assert.Contains("<Span SessionGuid=\"" + session + "\" DisplayName=\"span\" AssetCount=\"2\" StartTimeUtc=\"2024-05-01T10:00:00.000Z\"", spans);
                Assert.Contains("Type=\"Video\" Format=\"Mp4\" Size=\"1000\"", spans);
                Assert.DoesNotContain("<Span ", client.DownloadString(url + "&start=2024-05-02T00:00:00Z&end=2024-05-03T00:00:00Z"));
            }
        }

        private void WaitForListener()
        {
            // Connects up to 61 times, half a second apart. On the 61st failure i is 60, the
            // filter no longer matches, and the SocketException fails the test.
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", m_Fixture.HttpPort).Close();
                    return;
                }
                catch (SocketException) when (i < 60)
                {
                    Thread.Sleep(500);
                }
            }
        }
    }
}
