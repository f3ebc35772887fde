/*
 * Exposes one SystemNetworkWifiV1Property, created with the capability and reachable only through
 * the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemNetworkWifiV1Capability : ICapability<SystemNetworkWifiV1Property>
    {
        public SystemNetworkWifiV1Property Property { get; } = new SystemNetworkWifiV1Property();
    }
}
