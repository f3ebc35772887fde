using System;
using System.Collections.Generic;
using Ion.Cloud.Client.Capabilities.Commands.System.Assets;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// One asset in the upload queue of the automatic asset uploader, with its upload state.
    /// </summary>
    internal class AssetUploadItem
    {
        public IAsset Asset { get; set; }

        /// <summary>
        /// Requested by the cloud (upload for a time range or span id): uploaded before the others.
        /// </summary>
        public bool IsPriority { get; set; }

        public AssetUploadState State { get; set; } = AssetUploadState.Pending;

        public int AttemptCount { get; set; }

        public DateTime LastAttemptUtc { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// Orders the upload queue oldest asset first. Only the asset (start time, then id) is
    /// compared, so an item keeps its place while its state changes and two assets never merge.
    /// </summary>
    internal class AssetUploadItemComparer : IComparer<AssetUploadItem>
    {
        public int Compare(AssetUploadItem x, AssetUploadItem y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }
            if (x?.Asset == null)
            {
                return y?.Asset == null ? 0 : -1;
            }
            if (y?.Asset == null)
            {
                return 1;
            }

            int result = x.Asset.StartDateUtc.CompareTo(y.Asset.StartDateUtc);
            return result != 0 ? result : x.Asset.AssetGuid.CompareTo(y.Asset.AssetGuid);
        }
    }
}
