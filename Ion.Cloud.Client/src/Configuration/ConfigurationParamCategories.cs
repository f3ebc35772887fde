/*
 * Category identifiers that each configuration class returns as its CategoryId; every one carries
 * a version suffix, here all .v1.
 */
namespace Ion.Cloud.Client.Configuration
{
    public sealed class ConfigurationParamCategories
    {
        public const string SystemV1 = "system.v1";
        public const string SystemMediaVideoSourcesV1 = "system.media.video.sources.v1";
        public const string SystemNetworkV1 = "system.network.v1";
        public const string SystemPositioningStaticV1 = "system.positioning.static.v1";
    }
}
