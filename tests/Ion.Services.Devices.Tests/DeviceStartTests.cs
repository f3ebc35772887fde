using Xunit;

namespace Ion.Services.Devices.Tests
{
    public class DeviceStartTests
    {
        /// <summary>
        /// A device whose start throws does not keep the manager's start pass from the devices
        /// after it.
        /// </summary>
        [Fact]
        public void ThrowingDeviceDoesNotStopTheStartPass()
        {
            using (DeviceAgent agent = new DeviceAgent())
            {
                Assert.True(agent.Run.StartPassTriesCameraAfterThrowingDevice());
            }
        }
    }
}
