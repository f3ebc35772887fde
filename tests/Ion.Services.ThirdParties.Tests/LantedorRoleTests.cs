/*
 * Starts the agent in its own AppDomain and drives its Lantedor role until a clip reaches azurite.
 * The constructor builds an agent tree under a fresh temp root (ionapp/bin with this test's
 * binaries, ionapp/configuration, iondata, ionprod), bind-mounts a drive folder and launches the
 * loader inside the new domain; Dispose undoes each of these steps. The test creates a blob
 * container with a write SAS, writes a connection file with a new RSA key, and serves a document
 * store on a free port that logs every request and answers by path. It then docks the camera and
 * polls the request log for the evidence completion before checking the uploaded bytes.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Azure.Storage.Blobs;
using Azure.Storage.Sas;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Lantedor.Client.Data;
using Ion.Services.ThirdParties.Lantedor;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ion.Services.ThirdParties.Tests
{
    /// <summary>
    /// The Lantedor body camera role of the agent started as the loader starts it (system, media
    /// and third parties providers, the role's feature enabled, a board with one video encoder and
    /// a recording drive mounted): docked, it syncs its recorded clip with a document store the test
    /// plays on 127.0.0.1, and puts it to azurite (setting: ION_TEST_AZURITE_BLOB, default
    /// http://127.0.0.1:10000/devstoreaccount1).
    /// </summary>
    public sealed class LantedorRoleTests : IDisposable
    {
        private static readonly string s_BlobEndpoint = Environment.GetEnvironmentVariable("ION_TEST_AZURITE_BLOB") ?? "http://127.0.0.1:10000/devstoreaccount1";
        /// <summary>
        /// Each test instance gets its own root: "N" formats the Guid as 32 hex digits with no
        /// dashes, so two runs never share folders.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-lantedor-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// AppDomains share the process's current directory, so Dispose restores the one saved
        /// here.
        /// </summary>
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly string m_Drive;
        /// <summary>
        /// The agent is confined to this domain so that unloading it tears the agent down; its
        /// ApplicationBase is the copied bin folder.
        /// </summary>
        private readonly AppDomain m_Domain;
        /// <summary>
        /// A proxy: LantedorAgent is a MarshalByRefObject created in m_Domain, so each call on it
        /// runs in the agent's domain.
        /// </summary>
        private readonly LantedorAgent m_Agent;

        public LantedorRoleTests()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            // The board info the agent reads its serial number from.
            File.WriteAllText(Path.Combine(m_Root, "ionprod", "BoardInfoData.dat"), "SerialNumber=10004218\n");
            // Each "Provider:Suffix" pair becomes one provider element, e.g.
            // "MediaServicesProviders:Media" gives name="MediaServicesProviders" and
            // type="Ion.Services.Media.ServiceProvider, Ion.Services.Media"; logging covers every
            // module at Error level on the console, and networking is not applied.
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics>" +
                "<networking apply=\"false\" /><service.providers>" + string.Concat(new[] { "SystemServicesProvider:Core", "MediaServicesProviders:Media", "ThirdPartiesServicesProviders:ThirdParties" }
                    .Select(p => p.Split(':')).Select(p => "<service.provider name=\"" + p[0] + "\" type=\"Ion.Services." + p[1] + ".ServiceProvider, Ion.Services." + p[1] + "\" />")) +
                "</service.providers></configuration>");
            // The layout of the stand-in board that the agent ships with.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardInfo.IonServer.1.0.0.0.config"), Path.Combine(configuration, "BoardInfo.IonServer.1.0.0.0.config"));
            // The new domain loads its assemblies from bin, so every file of the test's output
            // folder is copied there; bin is new, so File.Copy without overwrite cannot collide.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            m_Drive = Path.Combine(m_Root, "drive");
            Directory.CreateDirectory(m_Drive);
            // Binding the folder onto itself makes it a mount point; Run fails the constructor if
            // mount exits non-zero, as it does without root rights.
            Run("mount", "--bind " + m_Drive + " " + m_Drive);

            // The role takes only a document store on the device's network: the device's eth0 is
            // this machine's loopback (a setting of the native stand-in), where the store listens.
            Environment.SetEnvironmentVariable("ION_STUB_NIC_eth0", "lo");
            // The trailing separator marks ApplicationBase as a folder.
            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            m_Agent = (LantedorAgent)m_Domain.CreateInstanceAndUnwrap(typeof(LantedorAgent).Assembly.FullName, typeof(LantedorAgent).FullName);
            // "-console 0": the command console on a port the system picks.
            Assert.True(m_Agent.Start(new[] { "-console", "0" }), "the agent or its board did not start");
        }

        /// <summary>
        /// Teardown runs in reverse of the constructor; the finally block still resets the
        /// environment, directory and mount when the unload throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // No IonAgent.Stop and join (see GarsavikBwcServiceTests.Dispose).
                AppDomain.Unload(m_Domain);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ION_STUB_NIC_eth0", null);
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                // Unmounted before the recursive delete so the root no longer holds a mount point.
                Run("umount", m_Drive);
                Directory.Delete(m_Root, true);
            }
        }

        [Fact]
        public void ADockedCameraUploadsItsClipAndCompletesTheEvidence()
        {
            // Container names must be lowercase: "evidence" plus 32 lowercase hex digits makes 40
            // characters, a fresh container each run.
            BlobContainerClient container = new BlobContainerClient("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;" +
                "AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=" + s_BlobEndpoint + ";",
                "evidence" + Guid.NewGuid().ToString("N"));
            container.Create();
            BlobClient blob = container.GetBlobClient("clip.mp4");
            // The SAS only allows creating and writing this one blob for ten minutes; it is what
            // the store hands the camera from renewuploadtoken.
            string sas = blob.GenerateSasUri(BlobSasPermissions.Create | BlobSasPermissions.Write, DateTimeOffset.UtcNow.AddMinutes(10)).ToString();

            // A listener on port 0 learns a free port, then stops so the HttpListener can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string documentStore = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // A fresh 2048-bit key with its private parts, written as base64url JWK fields the
            // camera signs with.
            RSAParameters key = new RSACryptoServiceProvider(2048).ExportParameters(true);
            string connectionFile = Path.Combine(m_Root, "connection.json");
            File.WriteAllText(connectionFile, JsonConvert.SerializeObject(new ConnectionFileData
            {
                DocumentStoreBaseAddresses = new[] { documentStore },
                ServicePrincipalId = "camera",
                TenantId = "t1",
                ServicePrincipalKey = new ServicePrincipalKey
                {
                    kty = "RSA", n = Base64UrlEncoder.Encode(key.Modulus), e = Base64UrlEncoder.Encode(key.Exponent), d = Base64UrlEncoder.Encode(key.D),
                    p = Base64UrlEncoder.Encode(key.P), q = Base64UrlEncoder.Encode(key.Q), dp = Base64UrlEncoder.Encode(key.DP),
                    dq = Base64UrlEncoder.Encode(key.DQ), qi = Base64UrlEncoder.Encode(key.InverseQ)
                }
            }));

            // The document store: each request is noted as "METHOD path" and answered with the
            // fields the client reads (a created device as posted, with its id).
            ConcurrentQueue<string> requests = new ConcurrentQueue<string>();
            using (HttpListener store = new HttpListener())
            {
                // HttpListener prefixes must end with a slash.
                store.Prefixes.Add(documentStore + "/");
                store.Start();
                // A background thread, so it cannot keep the process alive; GetContext throws once
                // the using block closes the listener, which ends the loop.
                new Thread(() =>
                {
                    while (store.IsListening)
                    {
                        HttpListenerContext context;
                        try
                        {
                            context = store.GetContext();
                        }
                        catch (HttpListenerException)
                        {
                            return;
                        }
                        // Only POST is told apart; every other method is logged as "GET".
                        string path = context.Request.Url.AbsolutePath, post = context.Request.HttpMethod == "POST" ? "POST " : "GET ";
                        requests.Enqueue(post + path);
                        string user = "{\"principalId\":\"u1\",\"state\":\"Active\"}";
                        // The first matching path wins, e.g. a POST to "/tenant/t1/device" echoes
                        // the posted JSON with deviceId "d1", and an unmatched path gets 404 with
                        // an empty body; the ids returned here (e1, u1) are the ones later paths
                        // must carry.
                        string answer =
                            path == "/connect/token" ? "{\"access_token\":\"token-1\",\"expires_in\":3600}" :
                            path.EndsWith("/renewuploadtoken") ? JsonConvert.SerializeObject(new { uri = sas }) :
                            path.EndsWith("/complete") || path.EndsWith("/relations") ? "{}" :
                            path.EndsWith("/resource") ? "{\"resourceId\":\"r1\",\"concurrencyId\":\"c1\"}" :
                            path.EndsWith("/evidence") ? "{\"evidenceId\":\"e1\"}" :
                            path.EndsWith("/device") ? new JObject(JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd())) { ["deviceId"] = "d1" }.ToString() :
                            (post == "POST " && path.EndsWith("/user")) || path.EndsWith("/user/u1") ? user : null;
                        context.Response.StatusCode = answer != null ? 200 : 404;
                        byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                // Runs in the agent's domain through the proxy.
                m_Agent.RecordAClipAndDock(connectionFile);

                Stopwatch watch = Stopwatch.StartNew();
                // The completion path joins tenant "t1" from the connection file with evidence id
                // "e1" from the /evidence answer; polled every 200 ms for at most 90 s.
                while (!requests.Contains("POST /tenant/t1/evidence/e1/complete"))
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(90), "the evidence was not completed; requests: " + string.Join(", ", requests));
                    Thread.Sleep(200);
                }
            }
            Assert.Contains("POST /connect/token", requests);
            // An MP4 file opens with a box whose 4-byte size is followed by the type "ftyp", hence
            // bytes 4 to 7.
            byte[] uploaded = blob.DownloadContent().Value.Content.ToArray();
            // The clip goes up converted to MP4.
            Assert.Equal("ftyp", Encoding.ASCII.GetString(uploaded, 4, 4));
            container.Delete();
        }

        /// <summary>
        /// Waits for the program and fails the test on any non-zero exit code.
        /// </summary>
        private static void Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class LantedorAgent : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private readonly ManualResetEvent m_BoardStarted = new ManualResetEvent(false);

            /// <summary>
            /// A null lease keeps the remoting proxy alive however long the test runs; otherwise
            /// the lease could expire while idle and the proxy would stop working.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }

            /// <summary>
            /// Starts the agent with the product's Lantedor role feature enabled.
            /// </summary>
            public bool Start(string[] args)
            {
                // Enabled before the launch, so the role's feature is on from the agent's start.
                ProductManager.GetInstance().GetFeature("lantedor.bwc.role").Enable = true;
                // Both handlers are registered before the launch so neither event can be missed.
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) => m_BoardStarted.Set()));
                // Launch runs on its own thread so Start can wait on the two events.
                new Thread(() => IonAgent.Launch(args, this, false)).Start();
                // Each wait lasts up to 60 s; if the agent start times out, && skips the board
                // wait and Start returns false.
                return m_Started.WaitOne(60000) && m_BoardStarted.WaitOne(60000);
            }

            /// <summary>
            /// Ends the recording that runs from the board's start, then docks the camera as its
            /// user does: the connection file uploaded, the dock online, the role enabled.
            /// </summary>
            public void RecordAClipAndDock(string connectionFile)
            {
                new GarsavikBwcServiceTests.AgentRun().DisableRecorder();
                // The order matches a user's docking: the connection file is loaded, the dock
                // reports "Online", then the role is switched on.
                LantedorIntegrationManagerService lantedor = (LantedorIntegrationManagerService)ServiceManager.GetInstance().GetService("LantedorIntegrationManagerService");
                Assert.True(lantedor.DeviceJsonConfiguration(connectionFile));
                EventManagerArgs docked = new EventManagerArgs("System");
                docked.Args["stationState"] = "Online";
                EventManager.GetInstance().Fire("System", "System/BodyCamDockingDetection", docked);
                lantedor.BwcRoleEnabled = true;
            }

            /// <summary>
            /// Part of ILoader; nothing is released here because Dispose unloads the whole domain.
            /// </summary>
            public void Shutdown()
            {
            }
        }
    }
}
