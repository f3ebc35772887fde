/*
 * Desired upload rules with one MediaTypeRule each for metadata, thumbnails, images and video.
 * JsonInclude lets the received JSON set Frequency, which otherwise defaults to 900.
 */
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    public class AssetUploadRulesDesired : BaseDesiredProperty<AssetUploadRulesDesired>
    {
        [JsonInclude]
        public override int Frequency { get; internal set; } = 900;

        public MediaTypeRule Metadata { get; set; } = new MediaTypeRule();

        public MediaTypeRule Thumbnail { get; set; } = new MediaTypeRule();

        public MediaTypeRule Image { get; set; } = new MediaTypeRule();

        public MediaTypeRule Video { get; set; } = new MediaTypeRule();

        /// <summary>
        /// Copies all four rule references from src, so this instance and src then share the same
        /// MediaTypeRule objects and lists. The base update runs last.
        /// </summary>
        internal override void Update(AssetUploadRulesDesired src)
        {
            this.Metadata = src.Metadata;
            this.Thumbnail = src.Thumbnail;
            this.Video = src.Video;
            this.Image = src.Image;
            base.Update(src);
        }
    }
}
