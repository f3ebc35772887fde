/*
 * Defines the per-media-type rule shape and the reported upload rules. The reported rules mirror
 * the desired side field for field, with Frequency defaulting to 900.
 */
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    /// <summary>
    /// Each rule is only a list of allowed network entries, which is empty when the rule is
    /// created.
    /// </summary>
    public class MediaTypeRule
    {
        public List<string> AllowedNetworks { get; set; } = new List<string>();
    }

    public class AssetUploadRulesReported : BaseReportedProperty<AssetUploadRulesReported>
    {
        public override int Frequency { get; set; } = 900;

        public MediaTypeRule Metadata { get; set; } = new MediaTypeRule();

        public MediaTypeRule Thumbnail { get; set; } = new MediaTypeRule();

        public MediaTypeRule Image { get; set; } = new MediaTypeRule();

        public MediaTypeRule Video { get; set; } = new MediaTypeRule();
    }
}
