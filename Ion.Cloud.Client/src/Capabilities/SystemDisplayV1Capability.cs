/*
 * Exposes one SystemDisplayV1Property, created with the capability and reachable only through the
 * getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemDisplayV1Capability : ICapability<SystemDisplayV1Property>
    {
        public SystemDisplayV1Property Property { get; } = new SystemDisplayV1Property();
    }
}
