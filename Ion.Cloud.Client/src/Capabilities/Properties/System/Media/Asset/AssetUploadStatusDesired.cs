/*
 * Desired upload status has no settings of its own; it only overrides Frequency, which defaults to
 * 900.
 */
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    public class AssetUploadStatusDesired : BaseDesiredProperty<AssetUploadStatusDesired>
    {
        [JsonInclude]
        public override int Frequency { get; internal set; } = 900;
    }
}
