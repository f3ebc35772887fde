/*
 * Joins the upload status desired and reported types under the name "asset.upload.status" and the
 * section "AssetUploadStatus".
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    public class AssetUploadStatusProperty : BaseProperty<AssetUploadStatusDesired, AssetUploadStatusReported>
    {
        public override string PropertyName { get { return "asset.upload.status"; } }
        public override string PropertySectionName { get { return "AssetUploadStatus"; } }
    }
}
