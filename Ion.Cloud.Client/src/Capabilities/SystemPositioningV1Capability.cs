/*
 * Exposes one SystemPositioningV1Property, created with the capability and reachable only through
 * the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemPositioningV1Capability : ICapability<SystemPositioningV1Property>
    {
        public SystemPositioningV1Property Property { get; } = new SystemPositioningV1Property();
    }
}
