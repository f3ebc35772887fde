/*
 * Exposes one SystemMediaVideoSourcesV1Property, created with the capability and reachable only
 * through the getter-only Property getter.
 */
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public sealed class SystemMediaVideoSourcesV1Capability : ICapability<SystemMediaVideoSourcesV1Property>
    {
        public SystemMediaVideoSourcesV1Property Property { get; } = new SystemMediaVideoSourcesV1Property();
    }
}
