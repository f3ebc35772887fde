using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

// The tests each start an agent in its own domain, one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Devices.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, with DeviceServicesProviders listed in its
    /// configuration and no licence on the machine, in a domain based on the bin folder of a
    /// temporary root (the bin folder is also the plugins folder).
    /// </summary>
    public sealed class DeviceAgent : IDisposable
    {
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ion-devices-" + Guid.NewGuid().ToString("N"));
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();
        private readonly AppDomain m_Domain;

        internal AgentRun Run { get; }

        public DeviceAgent()
        {
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Debug\" /></system.diagnostics>" +
                "<service.providers><service.provider name=\"DeviceServicesProviders\" type=\"Ion.Services.Devices.ServiceProvider, Ion.Services.Devices\" /></service.providers>" +
                "</configuration>");
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            Run = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            Assert.True(Run.Start(new string[0]), "System/OnAgentStarted was not fired");
        }

        public void Dispose()
        {
            try
            {
                Assert.True(Run.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                AppDomain.Unload(m_Domain);
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Directory.Delete(m_Root, true);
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

            /// <summary>
            /// Behind the licence check: the device manager registered as the provider registers
            /// it, then a camera added to it with the generic protocol. Gives the created device's
            /// type and whether the device list holds it.
            /// </summary>
            public string RegisterGenericCamera(string host, int port, string streamUri)
            {
                DeviceManagerService manager = new DeviceManagerService();
                ServiceManager.GetInstance().RegisterService(manager, "DeviceServicesProviders");
                string id = manager.RegisterDevice("Camera", host, port, string.Empty, string.Empty, DeviceProtocol.Generic, streamUri);
                IDevice device = manager.DeviceList.FirstOrDefault(d => d.ToString() == id);
                return device?.GetType().FullName + " " + device?.Name;
            }

            /// <summary>
            /// Behind the licence check: the device manager with a device whose start throws, added
            /// before a generic camera that nothing answers. Gives whether a start pass of the
            /// manager still tried the camera (fired its BoardStarted or BoardStartFailed) within
            /// ten seconds.
            /// </summary>
            public bool StartPassTriesCameraAfterThrowingDevice()
            {
                DeviceManagerService manager = new DeviceManagerService();
                ServiceManager.GetInstance().RegisterService(manager, "DeviceServicesProviders");
                var cfg = Ion.Framework.Service.Configuration.Retrieve<Ion.Common.Protocol.DeviceConfiguration>("-1", "Device", true);
                manager.RegisterDevice(new ThrowingDevice(900, cfg));
                IDevice camera = manager.RegisterDevice("Camera", "127.0.0.1", 1, string.Empty, string.Empty, DeviceProtocol.Generic);

                ManualResetEvent tried = new ManualResetEvent(false);
                Action<object, string, EventArgs> onStartTried = (sender, topic, e) =>
                {
                    if (Convert.ToInt32((e as EventManagerArgs)[EventArgsNames.BoardId]) == camera.Id)
                    {
                        tried.Set();
                    }
                };
                EventManager.GetInstance().Register(tried, new EventSubscriberAttribute("System/BoardStarted", onStartTried));
                EventManager.GetInstance().Register(tried, new EventSubscriberAttribute("System/BoardStartFailed", onStartTried));
                return tried.WaitOne(10000);
            }

            /// <summary>
            /// Behind the licence check: a stored device of a protocol with no plugin here, stored
            /// before a generic camera, then the main board's start, upon which the device manager
            /// creates the stored devices. Gives whether the camera was created within ten seconds.
            /// </summary>
            public bool StoredCameraAfterDeviceWithoutPluginIsCreated()
            {
                DeviceManagerService manager = new DeviceManagerService();
                ServiceManager.GetInstance().RegisterService(manager, "DeviceServicesProviders");
                using (TransactionScope scope = new TransactionScope())
                {
                    var noPlugin = Ion.Framework.Service.Configuration.CreateNewFromTemplate("150", "-1", "Device", typeof(Ion.Common.Protocol.DeviceConfiguration));
                    noPlugin["BoardId"] = 150;
                    noPlugin["Protocol"] = DeviceProtocol.PSIA.ToString();
                    var camera = Ion.Framework.Service.Configuration.CreateNewFromTemplate("151", "-1", "Device", typeof(Ion.Common.Protocol.DeviceConfiguration));
                    camera["BoardId"] = 151;
                    camera["Protocol"] = DeviceProtocol.Generic.ToString();
                    camera["Host"] = "127.0.0.1";
                    camera["Port"] = 1;
                    scope.Complete();
                }

                EventManagerArgs args = new EventManagerArgs("Test");
                args.Args.Add(EventArgsNames.BoardId, 0);
                args.Args.Add(EventArgsNames.IsNew, true);
                EventManager.GetInstance().Fire(this, "System/BoardStarted", args);
                for (int i = 0; i < 100 && !manager.DeviceList.Any(d => d.Id == 151); i++)
                {
                    Thread.Sleep(100);
                }
                return manager.DeviceList.Any(d => d.Id == 151);
            }

            /// <summary>
            /// A generic camera whose start throws.
            /// </summary>
            private sealed class ThrowingDevice : Ion.Generic.Protocol.GenericDevice
            {
                public ThrowingDevice(int id, Ion.Common.Protocol.DeviceConfiguration cfg) : base(id, cfg)
                {
                }

                protected override bool StartInternal()
                {
                    throw new InvalidOperationException("start failed");
                }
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
