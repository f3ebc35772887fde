using System;
using System.Collections.Concurrent;
using System.IO;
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

    public class ExtensionManagerServiceTests : IDisposable
    {
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "extensions-" + Guid.NewGuid().ToString("N"));
        private readonly string m_PreviousDirectory = Environment.CurrentDirectory;

        public void Dispose()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            sm.UnregisterService("ExtensionManagerService", true, true);
            sm.UnregisterService("TestVmExtensionController", true, true);
            Environment.CurrentDirectory = m_PreviousDirectory;
            Directory.Delete(m_Root, true);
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
        private void WriteExtensions(params string[] ids)
        {
            Directory.CreateDirectory(m_Root);
            Environment.CurrentDirectory = m_Root;
            string assembly = typeof(TestVmExtensionController).Assembly.Location;
            string controller = Path.GetFileName(assembly) + ";" + typeof(TestVmExtensionController).AssemblyQualifiedName;
            foreach (string id in ids)
            {
                File.Copy(assembly, Path.Combine(WriteManifest(id, controller), Path.GetFileName(assembly)));
            }
        }

        [Fact]
        public void ControllerNamedByAManifestIsLoadedAndRegistered()
        {
            WriteExtensions("ext1");

            ServiceManager sm = ServiceManager.GetInstance();
            sm.RegisterService(new ExtensionManagerService(), "ExtensionServicesProviders");

            var registered = Assert.IsType<TestVmExtensionController>(sm.GetService("TestVmExtensionController"));
            Assert.Equal("ext1", registered.Manifest.Extension.Id);
            Assert.IsType<ExtensionInfoVirtualMachineV1>(registered.Manifest.Extension);
        }

        [Fact]
        public void EachExtensionIsManaged()
        {
            WriteExtensions("ext2", "ext3");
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
    }
}
