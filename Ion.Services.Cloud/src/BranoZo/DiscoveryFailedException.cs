using System;
using Ion.Framework;

namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// Camera profile discovery failed; DeviceInformation holds what was learned of the camera,
    /// with the reason in its DiscoveryError and the last exchange in its CallContext.
    /// </summary>
    internal class DiscoveryFailedException : Exception
    {
        public IDeviceInformation DeviceInformation { get; set; }

        public override string Message => $"Camera discovery failed: {DeviceInformation?.DiscoveryError}";
    }
}
