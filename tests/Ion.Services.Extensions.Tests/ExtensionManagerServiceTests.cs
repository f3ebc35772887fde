using System;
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
    /// It stays disabled, so the manager never starts a virtual machine for it.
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

        public override bool Enabled
        {
            get { return false; }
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

        [Fact]
        public void ControllerNamedByAManifestIsLoadedAndRegistered()
        {
            // No fixed drive holds an "extensions" folder here, so the manager falls back to
            // "D:/extensions", relative to the working folder.
            Directory.CreateDirectory(m_Root);
            Environment.CurrentDirectory = m_Root;
            string assembly = typeof(TestVmExtensionController).Assembly.Location;
            string controller = Path.GetFileName(assembly) + ";" + typeof(TestVmExtensionController).AssemblyQualifiedName;
            File.Copy(assembly, Path.Combine(WriteManifest("ext1", controller), Path.GetFileName(assembly)));

            ServiceManager sm = ServiceManager.GetInstance();
            sm.RegisterService(new ExtensionManagerService(), "ExtensionServicesProviders");

            var registered = Assert.IsType<TestVmExtensionController>(sm.GetService("TestVmExtensionController"));
            Assert.Equal("ext1", registered.Manifest.Extension.Id);
            Assert.IsType<ExtensionInfoVirtualMachineV1>(registered.Manifest.Extension);
        }
    }
}
