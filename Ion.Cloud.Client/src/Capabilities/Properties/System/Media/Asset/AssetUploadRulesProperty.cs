/*
 * Pairs the desired and reported upload rule types under the property name "asset.upload.rules"
 * and the section "AssetUploadRules".
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    public class AssetUploadRulesProperty : BaseProperty<AssetUploadRulesDesired, AssetUploadRulesReported>
    {
        public override string PropertyName { get { return "asset.upload.rules"; } }
        public override string PropertySectionName { get { return "AssetUploadRules"; } }
    }
}
