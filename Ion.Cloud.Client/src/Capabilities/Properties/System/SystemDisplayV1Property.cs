/*
 * Binds the display desired and reported containers under system.display.v1, stored in twin
 * section SystemDisplayV1.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemDisplayV1Property : BaseProperty<SystemDisplayV1Desired, SystemDisplayV1Reported>
    {
        public override string PropertyName { get; } = "system.display.v1";
        public override string PropertySectionName { get; } = "SystemDisplayV1";
    }
}
