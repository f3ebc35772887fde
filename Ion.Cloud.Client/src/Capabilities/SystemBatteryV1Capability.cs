/*
 * Exposes one SystemBatteryV1Property, created with the capability and reachable only through the
 * getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemBatteryV1Capability : ICapability<SystemBatteryV1Property>
    {
        public SystemBatteryV1Property Property { get; } = new SystemBatteryV1Property();
    }
}
