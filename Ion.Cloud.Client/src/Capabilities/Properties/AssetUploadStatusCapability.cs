/*
 * Wraps a single AssetUploadStatusProperty, built when the capability is constructed and exposed
 * through a getter-only Property.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties
{
    public class AssetUploadStatusCapability : ICapability<System.Media.Asset.AssetUploadStatusProperty>
    {
        public System.Media.Asset.AssetUploadStatusProperty Property { get; } = new System.Media.Asset.AssetUploadStatusProperty();
    }
}
