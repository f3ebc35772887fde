using System;
using System.IO;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Services.Devices.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, with DeviceServicesProviders listed in its
    /// configuration and no licence on the machine.
    /// </summary>
    public class LicenceTests
    {
        /// <summary>
        /// ip.camera is a licensed feature: without a licence giving its option a number of cameras,
        /// the provider registers no DeviceManagerService (and so no /services/device.ion).
        /// </summary>
        [Fact]
        public void WithoutLicenceTheProviderLeavesDeviceManagerOut()
        {
            string root = Path.Combine(Path.GetTempPath(), "ion-devices-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(root, "ionapp", "bin");
            string configuration = Path.Combine(root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(root, "iondata"));
            Directory.CreateDirectory(Path.Combine(root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\" />" +
                "<service.providers><service.provider name=\"DeviceServicesProviders\" type=\"Ion.Services.Devices.ServiceProvider, Ion.Services.Devices\" /></service.providers>" +
                "</configuration>");
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            string currentDirectory = Directory.GetCurrentDirectory();
            AppDomain domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                AgentRun run = (AgentRun)domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(run.Start(new string[0]), "System/OnAgentStarted was not fired");
                Assert.Equal("provider:yes devicemanager:no", run.DeviceServices());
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

            public bool Start(string[] args)
            {
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
                m_Launch.Start();
                return m_Started.WaitOne(60000);
            }

            /// <summary>
            /// Whether the service manager holds the device provider and the device manager.
            /// </summary>
            public string DeviceServices()
            {
                ServiceManager sm = ServiceManager.GetInstance();
                return string.Format("provider:{0} devicemanager:{1}",
                    sm.GetService("DeviceServicesProviders") is ServiceProvider ? "yes" : "no",
                    sm.GetService("DeviceManagerService") is DeviceManagerService ? "yes" : "no");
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
