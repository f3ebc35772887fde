using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Extensions.Common;
using Xunit;

namespace Ion.Services.Extensions.Tests
{
    /// <summary>
    /// A controller as an extension ships it: built by the manager with the extension's manifest.
    /// It stays disabled, so the manager never starts a virtual machine for it; the extensions whose
    /// lifecycle asked whether it is enabled are noted.
    /// </summary>
    [ServiceIdentifier("TestVmExtensionController")]
    public sealed class TestVmExtensionController : BaseService, IVMExtensionController
    {
        public TestVmExtensionController(ExtensionManifest manifest)
            : base("testvmextension", true)
        {
            Manifest = manifest;
        }

        public ExtensionManifest Manifest { get; }

        public static readonly ConcurrentDictionary<string, bool> Asked = new ConcurrentDictionary<string, bool>();

        public override bool Enabled
        {
            get { Asked[Manifest.Extension.Id] = true; return false; }
            set { }
        }

        public override bool Validate() => true;

        public Task CleanUserDataAsync() => Task.FromResult(0);

        public Task StartAsync(IPAddress ipAddress, CancellationToken token = default) => Task.FromResult(0);

        public Task StopAsync() => Task.FromResult(0);

        public Task NotifyVmStateChange(VmState state, CancellationToken token = default) => Task.FromResult(0);
    }

    /// <summary>
    /// A controller whose virtual machine runs: it notes the states the manager reports.
    /// </summary>
    [ServiceIdentifier("RunningVmExtensionController")]
    public sealed class RunningVmExtensionController : BaseService, IVMExtensionController
    {
        public static readonly ConcurrentQueue<VmState> States = new ConcurrentQueue<VmState>();

        public RunningVmExtensionController(ExtensionManifest manifest)
            : base("runningvmextension", true)
        {
        }

        public override bool Enabled
        {
            get { return true; }
            set { }
        }

        public override bool Validate() => true;

        public Task CleanUserDataAsync() => Task.FromResult(0);

        public Task StartAsync(IPAddress ipAddress, CancellationToken token = default) => Task.FromResult(0);

        public Task StopAsync() => Task.FromResult(0);

        public Task NotifyVmStateChange(VmState state, CancellationToken token = default)
        {
            States.Enqueue(state);
            return Task.FromResult(0);
        }
    }

    public class ExtensionManagerServiceTests : IDisposable
    {
        private string m_Root = Path.Combine(Path.GetTempPath(), "extensions-" + Guid.NewGuid().ToString("N"));
        private readonly string m_PreviousDirectory = Environment.CurrentDirectory;

        public void Dispose()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            sm.UnregisterService("ExtensionManagerService", true, true);
            sm.UnregisterService("TestVmExtensionController", true, true);
            sm.UnregisterService("RunningVmExtensionController", true, true);
            Environment.CurrentDirectory = m_PreviousDirectory;
            foreach (string folder in new[] { Path.Combine(m_Root, "D:"), Path.Combine(m_Root, @"E:\VMs") }.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
            File.Delete(Path.Combine(m_Root, "HyperV.VMSwitches"));
        }

        private string WriteManifest(string id, string controller)
        {
            string directory = Path.Combine(m_Root, "D:", "extensions", id);
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, "manifest.json"),
                "{ \"manifest\": { \"version\": \"1\", \"extensionType\": \"vm\" }," +
                "  \"extension\": { \"id\": \"" + id + "\", \"name\": \"Test\", \"version\": \"1.0\", \"author\": \"tests\"," +
                "    \"controller\": \"" + controller + "\", \"virtualMachine\": { \"core\": 1, \"memory\": 512 } } }");
            return directory;
        }

        /// <summary>
        /// Writes a manifest for each id naming the test controller, in the folder the manager
        /// falls back to when no fixed drive holds an "extensions" folder: "D:/extensions",
        /// relative to the working folder.
        /// </summary>
        private void WriteExtensions(Type controllerType, params string[] ids)
        {
            Directory.CreateDirectory(m_Root);
            Environment.CurrentDirectory = m_Root;
            string assembly = controllerType.Assembly.Location;
            string controller = Path.GetFileName(assembly) + ";" + controllerType.AssemblyQualifiedName;
            foreach (string id in ids)
            {
                File.Copy(assembly, Path.Combine(WriteManifest(id, controller), Path.GetFileName(assembly)));
            }
        }

        [Fact]
        public void ControllerNamedByAManifestIsLoadedAndRegistered()
        {
            WriteExtensions(typeof(TestVmExtensionController), "ext1");

            ServiceManager sm = ServiceManager.GetInstance();
            sm.RegisterService(new ExtensionManagerService(), "ExtensionServicesProviders");

            var registered = Assert.IsType<TestVmExtensionController>(sm.GetService("TestVmExtensionController"));
            Assert.Equal("ext1", registered.Manifest.Extension.Id);
            Assert.IsType<ExtensionInfoVirtualMachineV1>(registered.Manifest.Extension);
        }

        [Fact]
        public void EachExtensionIsManaged()
        {
            WriteExtensions(typeof(TestVmExtensionController), "ext2", "ext3");
            ServiceManager.GetInstance().RegisterService(new ExtensionManagerService(), "ExtensionServicesProviders");

            // The lifecycle of each managed extension checks at once whether its controller is
            // enabled.
            for (int i = 0; i < 50 && !(TestVmExtensionController.Asked.ContainsKey("ext2") && TestVmExtensionController.Asked.ContainsKey("ext3")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(TestVmExtensionController.Asked.ContainsKey("ext2"), "ext2 is not managed");
            Assert.True(TestVmExtensionController.Asked.ContainsKey("ext3"), "ext3 is not managed");
        }

        [Fact]
        public void AVmExtensionIsDeployedAndItsMachineRunsOnTheHyperVStandIn()
        {
            // The working folder is the assemblies' folder, as the agent's, where the
            // powershell.exe stand-in lies.
            m_Root = AppDomain.CurrentDomain.BaseDirectory;
            WriteExtensions(typeof(RunningVmExtensionController), "vm1");
            byte[] disk = Guid.NewGuid().ToByteArray();
            File.WriteAllBytes(Path.Combine(m_Root, "D:", "extensions", "vm1", "vm1.vhdx"), disk);

            ServiceManager.GetInstance().RegisterService(new ExtensionManagerService(), "ExtensionServicesProviders");

            // The disk is deployed, the switches ensured and listed through the cmdlets, then the
            // machine is made and started; the manager reports its state as it polls it.
            for (int i = 0; i < 300 && !RunningVmExtensionController.States.Contains(VmState.Running); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(VmState.Running, RunningVmExtensionController.States);
            Assert.Equal(disk, File.ReadAllBytes(Path.Combine(m_Root, @"E:\VMs", "vm1", "current.vhdx")));
            Assert.Equal("1.0", File.ReadAllText(Path.Combine(m_Root, @"E:\VMs", "vm1", "version.txt")));
        }
    }
}
