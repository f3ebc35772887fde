using System;
using System.IO;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Xunit;

// The tests share the singletons (service manager, event manager) and the data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// The start of the port services as the agent and the board make it: the board described
    /// by the shipped layout (two inputs, two relays, two RS-232 ports, here on pseudo-terminals),
    /// PortServicesProviders registering the services of the product's features, the agent
    /// started and the main board started.
    /// </summary>
    public sealed class PortServices : IDisposable
    {
        private static readonly string[] s_Databases = { "SerialPortConfiguration.xml", "InputPinConfiguration.xml", "OutputRelayConfiguration.xml",
            "P2PSerialConnectionConfiguration.xml", "SerialPortInterpreterConfiguration.xml", "PtzManagerConfiguration.xml",
            "PtzPresetConfiguration.xml", "PtzPresetPositionConfiguration.xml", "PtzKeyboardManagerConfiguration.xml" };

        private readonly string m_BoardConfig;

        [System.Runtime.InteropServices.DllImport("Ion.Framework.Unmanaged.dll")]
        private static extern void ServiceManagerServicesStarted();

        public PortServices()
        {
            DeleteDatabases();
            Configuration.ClearCache();

            // Short names: the board's port path holds 15 characters.
            string link = "/dev/ttyUSB" + (System.Diagnostics.Process.GetCurrentProcess().Id % 1000).ToString("D3");
            Port1 = new PtyLine(link + "a");
            Port2 = new PtyLine(link + "b");

            // The layout the agent ships with, its UARTs on this run's pseudo-terminals.
            const string layout = "BoardInfo.IonServer.1.0.0.0.config";
            DirectoryInfo configuration = EnvironmentInfo.GetConfigurationDirectory();
            configuration.Create();
            m_BoardConfig = Path.Combine(configuration.FullName, layout);
            File.WriteAllText(m_BoardConfig, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, layout))
                .Replace("\"/dev/ttyUSB0\"", "\"" + Port1.Path + "\"").Replace("\"/dev/ttyUSB1\"", "\"" + Port2.Path + "\""));
            string message;
            Assert.True(BoardInfoWrapper.Init(out message), message);

            ServiceProvider provider = new ServiceProvider();
            ServiceManager.GetInstance().RegisterService(provider, string.Empty);
            provider.RegisterServices();
            EventManager.GetInstance().Fire(ServiceManager.GetInstance(), "System/PostOnAgentStarted", null);

            // The native core announces the board once it has booted, which it does when told, as
            // the agent tells it, that the services have registered; the services, registered
            // before this subscriber, have made its ports by the time it runs.
            System.Threading.ManualResetEvent started = new System.Threading.ManualResetEvent(false);
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) => started.Set()));
            ServiceManagerServicesStarted();
            Assert.True(started.WaitOne(30000), "the native core did not announce the board");
        }

        /// <summary>
        /// The far ends of the board's serial ports serialport_1:0 and serialport_2:0.
        /// </summary>
        public PtyLine Port1 { get; private set; }

        public PtyLine Port2 { get; private set; }

        public void Dispose()
        {
            ServiceManager.GetInstance().UnregisterService("PortServicesProviders", true, true);
            Port1.Dispose();
            Port2.Dispose();
            File.Delete(m_BoardConfig);
            DeleteDatabases();
        }

        private static void DeleteDatabases()
        {
            foreach (string file in s_Databases)
            {
                File.Delete(Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, file));
            }
        }
    }

    [CollectionDefinition("PortServices")]
    public class PortServicesCollection : ICollectionFixture<PortServices>
    {
    }
}
