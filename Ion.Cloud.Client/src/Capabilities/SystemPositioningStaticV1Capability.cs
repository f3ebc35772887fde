/*
 * Exposes one SystemPositioningStaticV1Property, created with the capability and reachable only
 * through the getter-only Property getter.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemPositioningStaticV1Capability : ICapability<SystemPositioningStaticV1Property>
    {
        public SystemPositioningStaticV1Property Property { get; } = new SystemPositioningStaticV1Property();
    }
}
