using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Ion.Agent;
using Ion.Clearance.Common;
using Ion.Clearance.GARSAVIK;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.UnitDiscovery;
using Ion.Framework.VideoArchive;
using Mono.Security.Cryptography;
using Mono.Security.X509;
using Mono.Security.X509.Extensions;
using Mp4Protection.Validation;
using Mp4Protection.Validation.Models;
using Xunit;

namespace Ion.Services.ThirdParties.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, in a domain based on the bin folder of a
    /// temporary root, with the system, media, asset archiver, third parties and web providers
    /// listed in the shipped order, the GARSAVIK body camera (with the features it depends on) and
    /// clearance features enabled, a board with one video encoder, a recording drive mounted (a
    /// folder bind-mounted onto itself) and its web server on a free port.
    /// </summary>
    public sealed class GarsavikBwcServiceTests : IDisposable
    {
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-bwc-" + Guid.NewGuid().ToString("N"));
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly string m_Drive;
        private readonly AppDomain m_Domain;
        private readonly AgentRun m_Agent;
        private readonly int m_HttpPort = FreePort();

        public GarsavikBwcServiceTests()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            File.WriteAllText(Path.Combine(m_Root, "ionprod", "BoardInfoData.dat"), "SerialNumber=10004217\n");
            // The shipped settings, with the providers the test needs.
            string[] providers = { "SystemServicesProvider", "MediaServicesProviders", "AssetArchiverServicesProviders", "ThirdPartiesServicesProviders", "WebServicesProvider" };
            XDocument settings = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ion.Framework.config"));
            settings.Descendants("service.provider").Where(p => !providers.Contains((string)p.Attribute("name"))).Remove();
            settings.Save(Path.Combine(configuration, "Ion.Framework.config"));
            // The layout of the stand-in board that the agent ships with.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardInfo.IonServer.1.0.0.0.config"), Path.Combine(configuration, "BoardInfo.IonServer.1.0.0.0.config"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            m_Drive = Path.Combine(m_Root, "drive");
            Directory.CreateDirectory(m_Drive);
            Run("mount", "--bind " + m_Drive + " " + m_Drive);

            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            m_Agent = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            Assert.True(m_Agent.Start(new[] { "-console", FreePort().ToString(), "-http", m_HttpPort.ToString(), "-http.internal", FreePort().ToString() }), "the agent or its board did not start");
        }

        public void Dispose()
        {
            try
            {
                // No IonAgent.Stop and join: with the asset archiver provider in the agent, Mono
                // crashes (SIGSEGV) reading the launch thread's state once the agent stops;
                // unloading the domain ends its threads. WS-Discovery's receive thread reopens its
                // socket on a new thread when it is aborted, so its listeners are stopped first.
                m_Agent.StopDiscoveryListeners();
                AppDomain.Unload(m_Domain);
            }
            finally
            {
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Run("umount", m_Drive);
                Directory.Delete(m_Root, true);
            }
        }

        [Fact]
        public void ARecordedClipBecomesASignedSegment()
        {
            string p12 = Path.Combine(m_Root, "signing.p12");
            byte[] certificate = WriteAssetSigningCertificate(p12, "Signing-Pass1");
            Assert.True(m_Agent.AddAssetSigningCertificate(p12, "Signing-Pass1"));

            // The recording that runs from the board's start ends with its clip.
            m_Agent.DisableRecorder();
            // The segment is converted into the GARSAVIK workspace, then signed in place.
            ValidationReport report = null;
            Stopwatch watch = Stopwatch.StartNew();
            while (report == null)
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "no signed segment");
                Thread.Sleep(200);
                try
                {
                    string segment = Directory.GetFiles(m_Drive, "*.mp4", SearchOption.AllDirectories).FirstOrDefault(f => f.Contains("GarsavikAssetsArchiver"));
                    if (segment != null)
                    {
                        using (FileStream stream = new FileStream(segment, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            report = Mp4Validator.Validate(stream);
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidDataException)
                {
                    // A folder or file came or went during the search, or the segment is still being
                    // written or signed.
                }
            }
            Assert.True(report.IsSignatureValid);
            Assert.Equal(certificate, report.CertificateDer);
        }

        [Fact]
        public void ARecordedSessionIsCommittedAndListedByTheAssetArchiver()
        {
            // The recording that runs from the board's start ends its session.
            m_Agent.DisableRecorder();
            string spans = string.Empty;
            Stopwatch watch = Stopwatch.StartNew();
            while (!spans.Contains("<Span SessionGuid="))
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "no span listed: " + spans);
                Thread.Sleep(500);
                spans = Ask("assetarchiver.ion?action=getspanassetsinfo");
            }
            Assert.Contains("Type=\"Video\" Format=\"Mp4\"", spans);
            Assert.Contains("Type=\"Metadata\" Format=\"Xmlw\"", spans);
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(m_Drive, "GarsavikAssetsArchiver", "InProgress")));
        }

        [Fact]
        public void AWindowWithNoRecordingIsPackagedWithoutTheRecordingKeys()
        {
            DateTime start = DateTime.UtcNow.AddDays(-1);
            string[] keys = m_Agent.PackageClearanceMetadata(start, start.AddMinutes(1));

            Assert.Contains("SerialNum", keys);
            Assert.Contains("CameraIn", keys);
            Assert.DoesNotContain("RecStart", keys);
            Assert.DoesNotContain("RecordingBitRate", keys);
        }

        [Fact]
        public void AThirdPartySettingIsSetAndReadOverTheWebServer()
        {
            Assert.Contains("<attribute name=\"enabled\" readonly=\"False\">true</attribute>", Ask("thirdparties.ion?action=setparams",
                "<ion><setparams><component name='clearance'><attributes><attribute name='enabled'>true</attribute></attributes></component></setparams></ion>"));
            Assert.Contains("<attribute name=\"enabled\" readonly=\"False\">True</attribute>", Ask("thirdparties.ion?sel=paramlist&params=clearance.enabled"));
        }

        /// <summary>
        /// Asks the agent's web service as its administrator (the body is posted as XML).
        /// </summary>
        private string Ask(string request, string body = null)
        {
            // The web server listens once the board has started.
            for (int attempt = 0; attempt < 60 && !Listening(m_HttpPort); attempt++)
            {
                Thread.Sleep(500);
            }
            using (WebClient client = new WebClient { Credentials = new NetworkCredential("admin", "admin") })
            {
                string url = "http://127.0.0.1:" + m_HttpPort + "/services/" + request;
                client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                return body == null ? client.DownloadString(url) : client.UploadString(url, body);
            }
        }

        /// <summary>
        /// A self-signed certificate for asset signing (digital signature, non-repudiation, code
        /// signing) with its key as PKCS#12, as a user uploads it; returns the certificate's DER.
        /// </summary>
        private static byte[] WriteAssetSigningCertificate(string path, string password)
        {
            // A private number that starts with a zero byte is often written as no DER and the key dropped.
            RSAManaged key;
            System.Security.Cryptography.RSAParameters numbers;
            do
            {
                key = new RSAManaged(2048);
                numbers = key.ExportParameters(true);
            } while (numbers.D[0] == 0 || numbers.DP[0] == 0 || numbers.DQ[0] == 0 || numbers.InverseQ[0] == 0);
            using (key)
            {
                X509CertificateBuilder builder = new X509CertificateBuilder(3)
                {
                    SerialNumber = new byte[] { 0x41, 0x02, 0x03, 0x04 },
                    IssuerName = "CN=10004217 asset signing",
                    SubjectName = "CN=10004217 asset signing",
                    NotBefore = DateTime.UtcNow.AddDays(-1),
                    NotAfter = DateTime.UtcNow.AddYears(1),
                    SubjectPublicKey = key,
                    Hash = "SHA256"
                };
                builder.Extensions.Add(new KeyUsageExtension { KeyUsage = KeyUsages.digitalSignature | KeyUsages.nonRepudiation });
                ExtendedKeyUsageExtension codeSigning = new ExtendedKeyUsageExtension();
                codeSigning.KeyPurpose.Add("1.3.6.1.5.5.7.3.3");
                builder.Extensions.Add(codeSigning);
                byte[] certificate = builder.Sign(key);

                PKCS12 pkcs12 = new PKCS12 { Password = password };
                Hashtable attributes = new Hashtable { { "1.2.840.113549.1.9.21", new ArrayList { new byte[] { 1 } } } };
                pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(certificate), attributes);
                pkcs12.AddPkcs8ShroudedKeyBag(key, attributes);
                File.WriteAllBytes(path, pkcs12.GetBytes());
                return certificate;
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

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
        public class AgentRun : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private readonly ManualResetEvent m_BoardStarted = new ManualResetEvent(false);
            private Thread m_Launch;

            public override object InitializeLifetimeService()
            {
                return null;
            }

            /// <summary>
            /// Starts the agent with the product's GARSAVIK features enabled (a product configures
            /// its features).
            /// </summary>
            public bool Start(string[] args)
            {
                ProductManager.GetInstance().GetFeature(FeatureNameIds.ProviderAssetArchiverServices).Enable = true;
                ProductManager.GetInstance().GetFeature(FeatureNameIds.garsaVikAssetAutomaticUpload).Enable = true;
                ProductManager.GetInstance().GetFeature(FeatureNameIds.garsaVikBwc).Enable = true;
                ProductManager.GetInstance().EnableDependentFeatures(FeatureNameIds.garsaVikBwc);
                ProductManager.GetInstance().GetFeature(FeatureNameIds.garsaVikMqttClearance).Enable = true;
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) => m_BoardStarted.Set()));
                m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
                m_Launch.Start();
                return m_Started.WaitOne(60000) && m_BoardStarted.WaitOne(60000);
            }

            /// <summary>
            /// Gives the user certificate store an asset signing folder as SystemService does on a
            /// body camera, and uploads the certificate into it.
            /// </summary>
            public bool AddAssetSigningCertificate(string p12, string password)
            {
                CertManager.GetInstance().Configure(EnvironmentInfo.GetUserCertificateDirectory().FullName, "10004217",
                    new Dictionary<CertificateRole, string> { { CertificateRole.SigningCert, Constants.AssetSigningCertsDir } },
                    new CertificateSubject(null, null, null, null, null, "10004217"));
                return CertManager.GetUserCertificateManager().AddCertificate(p12, Path.GetFileName(p12), password, CertificateRole.AssetSigning);
            }

            /// <summary>
            /// Disables RecorderService as the web service does, which ends its recordings.
            /// </summary>
            public void DisableRecorder()
            {
                Ion.Services.Media.Recorder.RecorderService recorder = (Ion.Services.Media.Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                Stopwatch watch = Stopwatch.StartNew();
                while (recorder.RecorderState.ToString() != "Recording" && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(100);
                }
                recorder.Enabled = false;
            }

            /// <summary>
            /// The keys of the clearance metadata GarsavikMetadataPackager makes for the window,
            /// from the agent's services.
            /// </summary>
            public string[] PackageClearanceMetadata(DateTime start, DateTime end)
            {
                var login = new GarsavikLogin("Ann", null, "Lee", "7", start);
                var fields = Enumerable.Range(0, GarsavikUserMetadata.GARSAVIK_FIELD_SLOTS).Select(i => new GarsavikField("L" + i, "V" + i)).ToArray();
                var packager = new GarsavikMetadataPackager(new BaseLogger(),
                    (IMetadataRecorderService)ServiceManager.GetInstance().GetService("MetadataRecorderService"),
                    (Ion.Services.Core.Common.ISystemService)ServiceManager.GetInstance().GetService("SystemService"),
                    VideoArchiveIndex.GetInstance(), StorageManager.GetInstance());
                return packager.PackageMetadata(start, end, new GarsavikUserMetadata(login, fields)).Metadata.Keys.ToArray();
            }

            public void StopDiscoveryListeners()
            {
                DiscoveryHelper.GetInstance().StopListeners();
            }

            public void Shutdown()
            {
            }
        }
    }
}
