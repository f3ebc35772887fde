using System;
using System.IO;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Agent.Tests
{
    public class IonAgentTests
    {
        /// <summary>
        /// EnvironmentInfo takes the install root from the AppDomain's base directory, so the
        /// agent runs in a domain based on the bin folder of a temporary root holding these
        /// assemblies and a configuration that lists no provider.
        /// </summary>
        [Fact]
        public void LaunchStartsTheAgentAndReturnsOnceStopped()
        {
            string root = Path.Combine(Path.GetTempPath(), "ion-agent-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(root, "ionapp", "bin");
            string configuration = Path.Combine(root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(root, "iondata"));
            Directory.CreateDirectory(Path.Combine(root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\" /><service.providers /></configuration>");
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            string currentDirectory = Directory.GetCurrentDirectory();
            AppDomain domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                AgentRun run = (AgentRun)domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(run.Start(), "System/OnAgentStarted was not fired");
                Assert.True(run.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.SetCurrentDirectory(currentDirectory);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class AgentRun : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private Thread m_Launch;
            private bool m_Shutdown;

            public bool Start()
            {
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                m_Launch = new Thread(() => IonAgent.Launch(new string[0], this, false));
                m_Launch.Start();
                return m_Started.WaitOne(30000);
            }

            /// <summary>
            /// True when Launch returned and the loader was shut down.
            /// </summary>
            public bool Stop()
            {
                IonAgent.Stop();
                return m_Launch.Join(30000) && m_Shutdown;
            }

            public void Shutdown()
            {
                m_Shutdown = true;
            }
        }
    }
}
