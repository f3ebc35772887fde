/*
 * Binds the desired and reported template types into one property, published under the name
 * "device.configurationTemplates.v1" and the section "DeviceConfigurationTemplatesV1".
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.Device
{
    public sealed class DeviceConfigurationTemplatesV1Property : BaseProperty<DeviceConfigurationTemplatesV1Desired, DeviceConfigurationTemplatesV1Reported>
    {
        public override string PropertyName { get; } = "device.configurationTemplates.v1";
        public override string PropertySectionName { get; } = "DeviceConfigurationTemplatesV1";
    }
}
