/*
 * Wraps a single AssetUploadRulesProperty, built when the capability is constructed and exposed
 * through a getter-only Property.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties
{
    public class AssetUploadRulesCapability : ICapability<System.Media.Asset.AssetUploadRulesProperty>
    {
        public System.Media.Asset.AssetUploadRulesProperty Property { get; } = new System.Media.Asset.AssetUploadRulesProperty();
    }
}
