/*
 * Exposes the health property through ICapability; the SystemHealthV1Property instance is created
 * with the capability and cannot be reassigned.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemHealthV1Capability : ICapability<SystemHealthV1Property>
    {
        public SystemHealthV1Property Property { get; } = new SystemHealthV1Property();
    }
}
