/*
 * An agent is started in a separate AppDomain on a temporary folder tree whose unit is stored as
 * remotely disabled, and the recovery tool's steps are run against it over HTTP on the loopback
 * address. AgentRun is the proxy into that domain: it launches the agent on its own thread, waits
 * for its start event, adds the administrator the tool logs in as, reads the agent's logs and
 * stops it. The test drives CheckUnitState, InitiateRecovery and PerformRecovery through one
 * shared RecoveryStepContext, fetching the challenge itself with Challenge when InitiateRecovery
 * refuses it. The temporary tree, the domain and the current directory are restored or removed in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using RenderUselessRecover;
using Xunit;

namespace Ion.Services.RenderUseless.Tests
{
    public class RecoveryTests
    {
        private const string UserName = "recoveradmin";
        private const string Password = "Sunny-Day42";

        /// <summary>
        /// The recovery tool's steps against the agent started on 127.0.0.1 with a unit whose
        /// remote disable was triggered: the unit answers, its challenge is unsigned without the
        /// maker's key and the tool refuses it, and the password the tool encrypts over the key
        /// exchange with that challenge is read by the unit and refused as wrong.
        /// </summary>
        [Fact]
        public void TriggeredUnitAnswersTheToolAndRefusesAWrongRecoveryPassword()
        {
            // A fresh folder per run, so runs never see each other's files.
            string root = Path.Combine(Path.GetTempPath(), "ion-ru-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(root, "ionapp", "bin");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(Path.Combine(root, "ionapp", "configuration"));
            Directory.CreateDirectory(Path.Combine(root, "iondata"));
            // Only the system and web providers are listed, with logging at Error to the console.
            File.WriteAllText(Path.Combine(root, "ionapp", "configuration", "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics>" +
                "<networking apply=\"false\" /><service.providers>" +
                "<service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"WebServicesProvider\" type=\"Ion.Services.Web.ServiceProvider, Ion.Services.Web\" />" +
                "</service.providers></configuration>");
            // A unit whose owner armed and triggered the disable; nobody here knows its password.
            var random = new Random();
            // A random salt and hash that match no password the test knows, so any recovery
            // password is refused.
            byte[] salt = new byte[16], hash = new byte[32];
            random.NextBytes(salt);
            random.NextBytes(hash);
            Directory.CreateDirectory(Path.Combine(root, "ionprod"));
            new XElement("renderuseless", new XAttribute("state", "Triggered"), new XAttribute("salt", Convert.ToBase64String(salt)),
                new XAttribute("hash", Convert.ToBase64String(hash))).Save(Path.Combine(root, "ionprod", "renderuseless.xml"));
            // The agent's domain loads from bin, so it gets a copy of every file in the test's own
            // base directory.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            int port = FreePort();
            // Saved here and restored in finally, in case the agent changes the current directory.
            string currentDirectory = Directory.GetCurrentDirectory();
            // A separate domain keeps the agent's singletons (EventManager, ServiceManager,
            // logger) apart from the test's and lets Unload discard them.
            AppDomain domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                // Because AgentRun derives from MarshalByRefObject this is a proxy, and its calls
                // run inside the agent's domain.
                var agent = (AgentRun)domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(agent.Start(new[] { "-http", port.ToString(), "-http.internal", FreePort().ToString() }), "System/OnAgentStarted was not fired");
                Assert.True(agent.AddAdministrator(UserName, Password), "the user was not added");

                // As on .NET Framework, the tool's PreAuthenticate sends nothing before the
                // device's challenge (Mono would send Basic first and not answer the Digest one).
                AuthenticationManager.Unregister("Basic");
                // Each step takes this by ref and may fill in fields such as PublicKey for the
                // next step.
                var context = new RecoveryStepContext
                {
                    Username = UserName,
                    Password = Password,
                    DeviceIp = IPAddress.Loopback,
                    Port = (ushort)port,
                    RecoveryPassword = "Not-The-Owners1"
                };
                // The agent's start event can come before the web server accepts connections.
                Assert.True(WaitForListener(port), "the web server does not listen on its port");
                Assert.True(new CheckUnitState().RunStep(ref context), "the unit does not report the triggered state");

                // Refused (INV_SIG; Mono's RSA throws on the empty signature, so no message here).
                Assert.False(new InitiateRecovery().RunStep(ref context));
                // The refused challenge is not kept.
                Assert.Null(context.PublicKey);

                // The same request as InitiateRecovery's: the challenge is the unit's key exchange value.
                context.PublicKey = Challenge(context);
                var perform = new PerformRecovery();
                Assert.False(perform.RunStep(ref context));
                Assert.Equal(ErrorCodes.ERROR_CALL_FAILED, perform.Message);
                // The unit decrypted it: a wrong key exchange ends as "Invalid recovery data".
                Assert.Contains("Invalid recovery password", agent.Logs());
                // A refused password leaves the unit in the triggered state.
                Assert.True(new CheckUnitState().RunStep(ref context), "the unit left the triggered state");
                Assert.True(agent.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                // Unloading first ends the agent's domain before the folder it ran from is
                // deleted.
                AppDomain.Unload(domain);
                Directory.SetCurrentDirectory(currentDirectory);
                Directory.Delete(root, true);
            }
        }

        private static string Challenge(RecoveryStepContext context)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://{context.DeviceIp}:{context.Port}/services/system.ion?sel=renderuseless&cmd=initiaterecover");
            request.PreAuthenticate = true;
            // PreAuthenticate with Digest credentials only, since the Basic module was
            // unregistered above.
            request.Credentials = new NetworkCredential(context.Username, context.Password).GetCredential(request.RequestUri, "Digest");
            using (WebResponse response = request.GetResponse())
            using (Stream body = response.GetResponseStream())
            {
                // Single throws unless the reply holds exactly one initiaterecover element.
                XElement initiate = XDocument.Load(body).Descendants("initiaterecover").Single();
                Assert.Equal("success", (string)initiate.Element("result"));
                Assert.Equal(string.Empty, (string)initiate.Element("signature"));
                return (string)initiate.Element("challenge");
            }
        }

        private static bool WaitForListener(int port)
        {
            // Up to 60 attempts 500 ms apart, about 30 seconds; the sleep in the increment runs
            // only after a failed attempt.
            for (int i = 0; i < 60; i++, Thread.Sleep(500))
            {
                try
                {
                    // A refused connection throws SocketException; a successful one is closed at
                    // once.
                    using (new TcpClient("127.0.0.1", port))
                        return true;
                }
                catch (SocketException)
                {
                }
            }
            return false;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port, which is read back and released for the
            // agent to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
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
        /// <summary>
        /// Runs IonAgent.Launch, which returns only when the agent stops; Stop joins it.
        /// </summary>
        private Thread m_Launch;

        /// <summary>
        /// The smallest IAccessControlUser that AddUsers takes.
        /// </summary>
        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }

        public bool Start(string[] args)
        {
            // Subscribed before the launch thread starts, so the start event cannot be missed.
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
            m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
            m_Launch.Start();
            // False if the agent has not started within 60 seconds.
            return m_Started.WaitOne(60000);
        }

        public bool Stop()
        {
            IonAgent.Stop();
            // False if Launch has not returned within 60 seconds of Stop.
            return m_Launch.Join(60000);
        }

        public void Shutdown()
        {
        }

        public bool AddAdministrator(string name, string password)
        {
            var accessControl = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
            // Runs in the agent's domain against the agent's own access control service, giving
            // the user the Administrator role.
            return accessControl.AddUsers(new List<IAccessControlUser> { new NewUser { Name = name, Password = password, Roles = new List<string> { "Administrator" } } });
        }

        public string Logs()
        {
            // The in-memory logs come back as one string across the domain boundary, for the test
            // to search.
            return IonLogger.GetInstance().ExportLogs(TraceDestination.Volatile, null);
        }
    }
}
