using System;
using System.Collections.Generic;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver.Common.Archive
{
    /// <summary>
    /// Writes single assets into the asset archive index.
    /// </summary>
    public interface IAssetArchiveIndexWriter
    {
        /// <summary>
        /// Inserts or updates assets of a session; false when the index is suspended or the write
        /// failed.
        /// </summary>
        bool IndexAssets(Guid sessionGuid, IEnumerable<IAssetFile> assets);

        /// <summary>
        /// Removes one asset of a session from the index.
        /// </summary>
        void UnindexAsset(Guid assetGuid, Guid sessionGuid);
    }
}
