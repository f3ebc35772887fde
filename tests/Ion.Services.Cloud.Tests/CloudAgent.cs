/*
 * Hosts the agent for the cloud service tests in a separate application domain on a throwaway
 * folder tree. CloudAgent builds the tree, writes a configuration naming the system and cloud
 * service providers, copies the test binaries into bin and creates AgentRun in a new domain based
 * there. The tests reach the agent only through that cross-domain proxy. AgentRun enables product
 * features, hooks agent events, launches the agent on its own thread and exposes service values
 * for assertions. Dispose stops the agent, then unloads the domain, restores the working directory
 * and deletes the tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Services.Cloud.BranoZo;
using Ion.Services.Core.Common;
using Xunit;

// The tests share the agent, the broker and the data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Cloud.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, with the system and the cloud services providers
    /// listed in its configuration, in a domain based on the bin folder of a temporary root.
    /// </summary>
    public sealed class CloudAgent : IDisposable
    {
        /// <summary>
        /// A fresh GUID under the temp folder gives each fixture its own tree, so Dispose can
        /// delete it whole.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-cloud-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the agent starts and restored in Dispose, so later code runs in the
        /// working directory the process had before.
        /// </summary>
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly AppDomain m_Domain;

        internal AgentRun Run { get; }

        internal string ProductionDirectory => Path.Combine(m_Root, "ionprod");

        public CloudAgent()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(ProductionDirectory);
            // The factory data as shipped, which the agent completes with its serial number.
            File.WriteAllText(Path.Combine(ProductionDirectory, "BoardInfoData.dat"), string.Empty);
            // Logging goes to the console at Warn level, which AgentRun captures for LastLogLines.
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Warn\" /></system.diagnostics><networking apply=\"false\" /><service.providers>" +
                "<service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"CloudServicesProviders\" type=\"Ion.Services.Cloud.ServiceProvider, Ion.Services.Cloud\" />" +
                "</service.providers></configuration>");
            // Copies only the top-level files of the test's base directory, without subfolders, so
            // the new domain loads the same assemblies from bin.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            // AgentRun derives from MarshalByRefObject, so this returns a proxy, and every call on
            // Run executes inside the agent's domain.
            Run = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            Assert.True(Run.Start(), "System/OnAgentStarted was not fired");
        }

        /// <summary>
        /// Writes the production certificate the registration sends: a PKCS#12 named after the
        /// device's MAC address, as the factory installs it.
        /// </summary>
        internal void InstallProductionCertificate(string macAddress)
        {
            string key = Path.Combine(ProductionDirectory, "production.key");
            string crt = Path.Combine(ProductionDirectory, "production.crt");
            // Makes a self-signed RSA 2048 certificate valid 30 days, with the MAC address as its
            // common name. The key is unencrypted (-nodes), so the export below reads it without a
            // pass phrase.
            Openssl($"req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN={macAddress}\" -keyout \"{key}\" -out \"{crt}\"");
            // Packs certificate and key into production.p12 under the fixed export password in the
            // command, with SHA-1/3DES key, certificate and MAC algorithms in place of openssl's
            // defaults.
            Openssl($"pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -in \"{crt}\" -inkey \"{key}\" " +
                $"-passout pass:ion-user-certificates -out \"{Path.Combine(ProductionDirectory, "production.p12")}\"");
            File.Delete(key);
            File.Delete(crt);
        }

        private static void Openssl(string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Reading standard error to its end before WaitForExit keeps openssl from blocking
                // on a full pipe. Standard output is not redirected and goes to the test console.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, "openssl " + arguments + ": " + error);
            }
        }

        public void Dispose()
        {
            try
            {
                // The assertion sits in try, so unloading, restoring the directory and deleting
                // the tree still happen when Stop fails.
                Assert.True(Run.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                // Unloading comes before the delete, so the agent's domain is gone when its
                // folders are removed.
                AppDomain.Unload(m_Domain);
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Directory.Delete(m_Root, true);
            }
        }
    }

    /// <summary>
    /// The loader of the test, living in the agent's domain.
    /// </summary>
    public class AgentRun : MarshalByRefObject, ILoader
    {
        private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
        private readonly ManualResetEvent m_RebootTriggered = new ManualResetEvent(false);
        private readonly StringWriter m_Console = new StringWriter();
        private Thread m_Launch;
        /// <summary>
        /// Set only when the agent calls Shutdown on its loader; Stop reports success only if this
        /// happened.
        /// </summary>
        private bool m_Shutdown;

        /// <summary>
        /// A null lease means the proxy held by CloudAgent never expires, however long the tests
        /// run.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Starts the agent on a product with the cloud provider, BranoZo and asset upload features switched on.
        /// </summary>
        public bool Start()
        {
            // The agent logs to the console: kept to tell why a connection failed.
            Console.SetOut(TextWriter.Synchronized(m_Console));
            // Features are switched on and subscriptions made before the launch thread starts, so
            // the agent sees them from the beginning and the started event cannot fire unheard.
            IProductManager products = ProductManager.GetInstance();
            products.GetFeature(FeatureNameIds.ProviderCloudServices).Enable = true;
            products.GetFeature(FeatureNameIds.BranoZo).Enable = true;
            products.GetFeature(FeatureNameIds.AltetixAssetsAutomaticUpload).Enable = true;
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/RebootTriggered", (sender, topic, e) => m_RebootTriggered.Set()));
            // Launch blocks for the agent's lifetime, so it gets its own thread, which Stop joins.
            m_Launch = new Thread(() => IonAgent.Launch(new string[0], this, false));
            m_Launch.Start();
            // Returns false if the started event has not fired within 60 s; CloudAgent's
            // constructor asserts on this.
            return m_Started.WaitOne(60000);
        }

        public bool IsRegistered(string identifier) => ServiceManager.GetInstance().GetService(identifier) != null;

        private static BranoZoService BranoZo => (BranoZoService)ServiceManager.GetInstance().GetService("BranoZoService");

        private static OmniCloudService OmniCloud => (OmniCloudService)ServiceManager.GetInstance().GetService("OmniCloudService");

        /// <summary>
        /// Converts the hyphenated MAC to upper-case colon form, so 0a-1b-2c-3d-4e-5f becomes
        /// 0A:1B:2C:3D:4E:5F, the form used for the certificate name and checked in the enrolment
        /// request.
        /// </summary>
        public string MacAddress => ((ISystemService)ServiceManager.GetInstance().GetService("SystemService")).MacAddress.Replace("-", ":").ToUpper();

        public string SerialNumber => ((ISystemService)ServiceManager.GetInstance().GetService("SystemService")).SerialNum;

        public string FirmwareVersion => BoardInfoWrapper.GetFirmwareVersion().ToString();

        public string Pin => BranoZo.Pin;

        public string ConnectionStatus => BranoZo.CurrentConnectionStatus;

        public string DeviceId => BranoZo.DeviceId;

        public string LastLogLines
        {
            get
            {
                string[] lines = m_Console.ToString().Split('\n').Where(line => line.Length > 2 && line[2] == ':').ToArray();
                return string.Join("\n", lines.Skip(Math.Max(0, lines.Length - 6)));
            }
        }

        /// <summary>
        /// Points the registration at the test's provisioning endpoint, as the web page does.
        /// </summary>
        public void SetRegistrationEndpoint(string url)
        {
            BranoZo.RegistrationEndpointOverride = url;
        }

        public bool WaitForRebootTriggered(int timeoutMilliseconds) => m_RebootTriggered.WaitOne(timeoutMilliseconds);

        /// <summary>
        /// The address OmniCloud reports: that of the first network interface, 0.0.0.0 without one.
        /// </summary>
        public string Ipv4Address
        {
            get
            {
                var address = ServiceManager.GetInstance().GetPropertyDescription("system.networkinterface_1.ipaddressv4");
                return address == null ? "0.0.0.0" : Convert.ToString(address.Value);
            }
        }

        public long UptimeSeconds => (long)Math.Round(((ISystemService)ServiceManager.GetInstance().GetService("SystemService")).UptimeSpan.TotalSeconds);

        /// <summary>
        /// Configures OmniCloud as the web page does and switches it on.
        /// </summary>
        public void StartOmniCloud(string host, int port, string transactionCode, string locationIdentifier)
        {
            OmniCloudService omniCloud = OmniCloud;
            omniCloud.Host = host;
            omniCloud.Port = port;
            omniCloud.TransactionCode = transactionCode;
            omniCloud.LocationIdentifier = locationIdentifier;
            // Enabled is written last, after the host, port, codes and frequency are in place.
            omniCloud.Frequency = 120;
            omniCloud.Enabled = true;
        }

        public void StopOmniCloud()
        {
            OmniCloud.Enabled = false;
        }

        public bool Stop()
        {
            IonAgent.Stop();
            // False when the launch thread is still running after 60 s or the agent never called
            // Shutdown.
            return m_Launch.Join(60000) && m_Shutdown;
        }

        public void Shutdown()
        {
            m_Shutdown = true;
        }
    }
}
