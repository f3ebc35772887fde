/*
 * Declares the archive index contract, which joins the handle, writer and lookup interfaces with
 * storage control and with queries by time range, session, asset or source path.
 */
using System;
using System.Collections.Generic;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver
{
    internal
    interface IAssetArchiveIndex:
        IAssetArchiveIndexHandle, IAssetArchiveIndexWriter, IAssetArchiveIndexLookup
    {
        String StoragePath { get; }
        Boolean IsStorageSuspended { get; }

        void SuspendStorage();
        void ResumeStorage();
        void StorageRebase(String oldRootPath, String newRootPath);

        Guid GetSpanIdFromAsset(IAssetFile asset);

        List<IAssetFile> QueryAssets(DateTime start, DateTime end);
        List<IAssetFile> QueryAssets(AssetType[] types, DateTime start, DateTime end,
                                     Boolean includeOverlappingSpans = false);
        /// <summary>
        /// Session queries come in three forms: all assets, a yes/no presence check, and assets
        /// filtered by type.
        /// </summary>
        List<IAssetFile> QueryAssets(Guid sessionGuid);
        Boolean HasAssets(AssetType[] types, Guid sessionGuid);
        List<IAssetFile> QueryAssets(AssetType[] types, Guid sessionGuid);
        IAssetFile QueryAsset(Guid assetGuid);
        /// <summary>
        /// Returns only a Guid, so a caller that needs the file itself passes it on to QueryAsset.
        /// </summary>
        Guid QueryAssetFromSourcePath(String sourcePathName);
        List<Guid> QuerySpanGuidsContaining(DateTime timestampUtc);

        List<ISpanAssets> QuerySpanAssets(DateTime start, DateTime end);
        List<Guid> ListAllGuid();
        List<ISpanAssets> ListAllSessionsAssets();

        Boolean PostCleanStorage();
    }
}
