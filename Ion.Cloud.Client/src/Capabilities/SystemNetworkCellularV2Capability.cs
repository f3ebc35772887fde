/*
 * Exposes one SystemNetworkCellularV2Property, created with the capability and reachable only
 * through the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemNetworkCellularV2Capability : ICapability<SystemNetworkCellularV2Property>
    {
        public SystemNetworkCellularV2Property Property { get; } = new SystemNetworkCellularV2Property();
    }
}
