using Xunit;

namespace Ion.Services.Devices.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// ip.camera is a licensed feature: without a licence giving its option a number of cameras,
        /// the provider registers no DeviceManagerService (and so no /services/device.ion).
        /// </summary>
        [Fact]
        public void WithoutLicenceTheProviderLeavesDeviceManagerOut()
        {
            using (DeviceAgent agent = new DeviceAgent())
            {
                Assert.Equal("provider:yes devicemanager:no", agent.Run.DeviceServices());
            }
        }
    }
}
