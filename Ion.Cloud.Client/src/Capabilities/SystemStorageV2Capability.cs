/*
 * Exposes one SystemStorageV2Property, created with the capability and reachable only through the
 * getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemStorageV2Capability : ICapability<SystemStorageV2Property>
    {
        public SystemStorageV2Property Property { get; } = new SystemStorageV2Property();
    }
}
