/*
 * Exposes one SystemNetworkEthernetV1Property, created with the capability and reachable only
 * through the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemNetworkEthernetV1Capability : ICapability<SystemNetworkEthernetV1Property>
    {
        public SystemNetworkEthernetV1Property Property { get; } = new SystemNetworkEthernetV1Property();
    }
}
