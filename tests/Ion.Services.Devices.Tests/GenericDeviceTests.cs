using Xunit;

namespace Ion.Services.Devices.Tests
{
    public class GenericDeviceTests
    {
        /// <summary>
        /// DeviceManagerService creates a camera of the generic RTSP protocol through the plugin it
        /// finds in the plugins folder by its [Protocol(DeviceProtocol.Generic)].
        /// </summary>
        [Fact]
        public void GenericCameraIsCreatedFromThePlugin()
        {
            using (DeviceAgent agent = new DeviceAgent())
            {
                Assert.Equal("Ion.Generic.Protocol.GenericDevice Camera", agent.Run.RegisterGenericCamera("127.0.0.1", 8554, "rtsp://127.0.0.1:8554/live"));
            }
        }
    }
}
