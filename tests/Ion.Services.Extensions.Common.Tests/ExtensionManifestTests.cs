/*
 * Checks ExtensionManifest.FromJson. A manifest with version "1" and type "VM" becomes an
 * ExtensionInfoVirtualMachineV1 carrying its controller and virtual machine sizes. Any other
 * manifest version or extension type throws NotSupportedException. A manifest without an extension
 * object, or JSON that is not an object at all, throws JsonException.
 */
using System;
using System.Text.Json;
using Ion.Services.Extensions.Common;
using Xunit;

namespace Ion.Services.Extensions.Common.Tests
{
    public class ExtensionManifestTests
    {
        private const string VmManifest =
            "{ \"manifest\": { \"version\": \"1\", \"extensionType\": \"VM\" }," +
            "  \"extension\": { \"id\": \"ext1\", \"name\": \"Ext\", \"version\": \"2.0\", \"author\": \"A\"," +
            "                   \"controller\": \"Ctl.dll;Ctl.Controller\", \"virtualMachine\": { \"core\": 2, \"memory\": 2048 } } }";

        [Fact]
        public void AVmManifestReadsIntoTheVmExtensionType()
        {
            ExtensionManifest manifest = ExtensionManifest.FromJson(VmManifest);

            var vm = Assert.IsType<ExtensionInfoVirtualMachineV1>(manifest.Extension);
            Assert.Equal("ext1", vm.Id);
            Assert.Equal("Ctl.dll;Ctl.Controller", vm.Controller);
            Assert.Equal(2, vm.VirtualMachine.Core);
            Assert.Equal(2048, vm.VirtualMachine.Memory);
        }

        [Fact]
        public void OtherVersionsUnknownTypesAndMissingPartsAreRefused()
        {
            // "1.0" is refused even though it equals 1 as a number, so the version is compared as
            // text.
            Assert.Throws<NotSupportedException>(() => ExtensionManifest.FromJson(VmManifest.Replace("\"version\": \"1\"", "\"version\": \"1.0\"")));
            Assert.Throws<NotSupportedException>(() => ExtensionManifest.FromJson(VmManifest.Replace("\"VM\"", "\"container\"")));
            Assert.Throws<JsonException>(() => ExtensionManifest.FromJson("{ \"manifest\": { \"version\": \"1\", \"extensionType\": \"vm\" } }"));
            Assert.Throws<JsonException>(() => ExtensionManifest.FromJson("[]"));
        }
    }
}
