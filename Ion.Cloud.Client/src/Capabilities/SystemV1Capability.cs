/*
 * Exposes one SystemV1Property, created with the capability and never reassigned.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemV1Capability : ICapability<SystemV1Property>
    {
        public SystemV1Property Property { get; } = new SystemV1Property();
    }
}
