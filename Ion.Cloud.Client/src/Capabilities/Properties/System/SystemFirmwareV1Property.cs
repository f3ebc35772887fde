/*
 * Binds the firmware desired and reported containers under system.firmware.v1, stored in twin
 * section SystemFirmwareV1.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemFirmwareV1Property : BaseProperty<SystemFirmwareV1Desired, SystemFirmwareV1Reported>
    {
        public override string PropertyName { get; } = "system.firmware.v1";
        public override string PropertySectionName { get; } = "SystemFirmwareV1";
    }
}
