/*
 * Exposes one SystemFirmwareV1Property, created with the capability and reachable only through the
 * getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemFirmwareV1Capability : ICapability<SystemFirmwareV1Property>
    {
        public SystemFirmwareV1Property Property { get; } = new SystemFirmwareV1Property();
    }
}
