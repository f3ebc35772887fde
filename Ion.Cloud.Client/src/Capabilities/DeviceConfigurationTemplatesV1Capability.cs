/*
 * Exposes one DeviceConfigurationTemplatesV1Property, created with the capability and never
 * reassigned, since Property has only a getter.
 */
using Ion.Cloud.Client.Capabilities.Properties.Device;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class DeviceConfigurationTemplatesV1Capability : ICapability<DeviceConfigurationTemplatesV1Property>
    {
        public DeviceConfigurationTemplatesV1Property Property { get; } = new DeviceConfigurationTemplatesV1Property();
    }
}
