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

        /// <summary>
        /// A stored device whose protocol has no plugin does not keep the stored devices after it
        /// from being created at startup.
        /// </summary>
        [Fact]
        public void StoredDeviceWithoutPluginDoesNotStopTheCreationOfTheOthers()
        {
            using (DeviceAgent agent = new DeviceAgent())
            {
                Assert.True(agent.Run.StoredCameraAfterDeviceWithoutPluginIsCreated());
            }
        }
    }
}
