using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver.Common
{
    /// <summary>
    /// The device's asset catalogue: asset producers register with it, and it answers queries
    /// and deletions over all of them.
    /// </summary>
    public interface IAssetArchiverService : IService
    {
        /// <summary>
        /// Registers an asset producer and initializes it with the index handle.
        /// </summary>
        void Register(IAssetArchive assetArchive);

        void Unregister(IAssetArchive assetArchive);

        /// <summary>
        /// Assets of the given types (all types when empty) lying inside [start, end].
        /// </summary>
        List<IAssetFile> QueryAssets(AssetType[] types, DateTime start, DateTime end, bool includeOverlappingSpans = false);

        List<IAssetFile> QueryAssets(AssetType[] types, Guid sessionGuid);

        IAssetFile QueryAsset(Guid assetGuid);

        /// <summary>
        /// Spans whose assets all touch [start, end].
        /// </summary>
        List<ISpanAssets> QuerySpanAssets(DateTime start, DateTime end);

        Guid GetSpanIdFromAsset(IAssetFile asset);

        string GetAssetSourceId(Guid assetGuid);

        void DeleteSpanAsset(Guid sessionGuid);

        void DeleteAsset(Guid assetGuid, Guid sessionGuid);
    }
}
