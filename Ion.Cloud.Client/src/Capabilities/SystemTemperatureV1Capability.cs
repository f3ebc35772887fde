/*
 * Exposes one SystemTemperatureV1Property, created with the capability and reachable only through
 * the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemTemperatureV1Capability : ICapability<SystemTemperatureV1Property>
    {
        public SystemTemperatureV1Property Property { get; } = new SystemTemperatureV1Property();
    }
}
