/*
 * Exposes one SystemResourcesV1Property, created with the capability and reachable only through
 * the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemResourcesV1Capability : ICapability<SystemResourcesV1Property>
    {
        public SystemResourcesV1Property Property { get; } = new SystemResourcesV1Property();
    }
}
