/*
 * Reported upload counts, with files as int and bytes as long, given both in total and for
 * prioritized files. Frequency defaults to 900.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset
{
    public class AssetUploadStatusReported : BaseReportedProperty<AssetUploadStatusReported>
    {
        public int TotalFilesCount { get; set; }

        public long TotalBytesCount { get; set; }

        public int TotalPrioritizedFilesCount { get; set; }

        public long TotalPrioritizedBytesCount { get; set; }

        public override int Frequency { get; set; } = 900;
    }
}
