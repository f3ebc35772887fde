using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;
using Ion.Agent;

// The tests share the singletons (service manager, event manager) and the data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, with SystemServicesProvider listed in its
    /// configuration.
    /// </summary>
    public class AgentTests
    {
        /// <summary>
        /// A workflow script in the scripts folder is started with WorkflowService; when its
        /// event is published, its action (SystemService.DeviceName through InvokeServiceAction)
        /// runs.
        /// </summary>
        [Fact]
        public void WorkflowOfTheScriptsFolderRunsItsActionOnAPublishedEvent()
        {
            const string workflow =
                "<workflow name=\"RenameOnTrigger\" friendlyName=\"Rename on trigger\" initialState=\"wait\" supportedProduct=\"*\">" +
                "<state name=\"wait\">" +
                "<eventGroup operator=\"And\"><eventSink topicName=\"Test/WorkflowTrigger\" /></eventGroup>" +
                "<actions><action type=\"Ion.Framework.InvokeServiceAction, Ion.Framework\"><initialization>" +
                "<property name=\"Identifier\" type=\"System.String\">SystemService</property>" +
                "<property name=\"MethodName\" type=\"System.String\">set_DeviceName</property>" +
                "<property name=\"Value\" type=\"System.String\">RenamedByWorkflow</property>" +
                "</initialization></action></actions>" +
                "</state></workflow>";
            RunAgent(new[] { "-console", FreePort().ToString() },
                root => File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "iondata", "scripts")).FullName, "RenameOnTrigger.xml"), workflow),
                run => Assert.Equal("RenamedByWorkflow", run.FireAndReadDeviceName("Test/WorkflowTrigger")));
        }

        [Fact]
        public void AgentWithSystemServicesProviderRegistersItsServicesAndServesTheConsole()
        {
            // The console listens on a free port (-console) instead of 666; the test connects on 127.0.0.1.
            int port = FreePort();
            RunAgent(new[] { "-console", port.ToString() }, null, run =>
            {
                Assert.Equal("SystemService,AccessControlService", run.RegisteredCoreServices());

                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    client.ReceiveTimeout = 10000;
                    byte[] buffer = new byte[256];
                    int read = client.GetStream().Read(buffer, 0, buffer.Length);
                    Assert.True(read > 0, "the command console sent nothing");
                }
            });
        }

        /// <summary>
        /// Starts the agent in a domain based on the bin folder of a temporary root, with
        /// SystemServicesProvider listed in its configuration; prepare may add files to the root
        /// before the start.
        /// </summary>
        internal static void RunAgent(string[] args, Action<string> prepare, Action<AgentRun> check)
        {
            string root = Path.Combine(Path.GetTempPath(), "ion-core-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(root, "ionapp", "bin");
            string configuration = Path.Combine(root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(root, "iondata"));
            Directory.CreateDirectory(Path.Combine(root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Info\" /></system.diagnostics>" +
                // The network job keeps its settings but leaves the interfaces of this machine alone.
                "<networking apply=\"false\" />" +
                "<service.providers><service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" /></service.providers>" +
                "</configuration>");
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            if (prepare != null)
            {
                prepare(root);
            }

            string currentDirectory = Directory.GetCurrentDirectory();
            AppDomain domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                AgentRun run = (AgentRun)domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(run.Start(args), "System/OnAgentStarted was not fired");
                check(run);
                Assert.True(run.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.SetCurrentDirectory(currentDirectory);
                Directory.Delete(root, true);
            }
        }

        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class AgentRun : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private Thread m_Launch;
            private bool m_Shutdown;

            public bool Start(string[] args)
            {
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
                m_Launch.Start();
                return m_Started.WaitOne(60000);
            }

            /// <summary>
            /// The core services the service manager holds, in the order asked.
            /// </summary>
            public string RegisteredCoreServices()
            {
                ServiceManager sm = ServiceManager.GetInstance();
                return string.Join(",",
                    sm.GetService("SystemService") is SystemService ? "SystemService" : "-",
                    sm.GetService("AccessControlService") is AccessControlService ? "AccessControlService" : "-");
            }

            /// <summary>
            /// Publishes the topic and waits (up to 10 s) for SystemService's device name to change.
            /// </summary>
            public string FireAndReadDeviceName(string topic)
            {
                SystemService system = (SystemService)ServiceManager.GetInstance().GetService("SystemService");
                string before = system.DeviceName;
                EventManager.GetInstance().Fire(this, topic, new EventManagerArgs("AgentTests"));
                for (int i = 0; i < 100 && system.DeviceName == before; i++)
                {
                    Thread.Sleep(100);
                }
                return system.DeviceName;
            }

            /// <summary>
            /// Runs a check (a static method) in the agent's domain and hands back its answer.
            /// </summary>
            public string Run(Func<string> check)
            {
                return check();
            }

            public bool Stop()
            {
                IonAgent.Stop();
                return m_Launch.Join(60000) && m_Shutdown;
            }

            public void Shutdown()
            {
                m_Shutdown = true;
            }
        }
    }
}
