using System;
using System.Collections.Generic;

namespace Ion.Services.AssetArchiver.Common.Archive
{
    /// <summary>
    /// An asset producer registered with the asset archiver service. It stores its assets under
    /// the active storage and indexes them through the handle given to <see cref="Initialize"/>.
    /// </summary>
    public interface IAssetArchive
    {
        /// <summary>
        /// Folders the archive stores its assets in.
        /// </summary>
        IEnumerable<string> StoragePaths { get; }

        /// <summary>
        /// Called once at registration with the index handle and the active storage drive path
        /// (null when no storage is active).
        /// </summary>
        void Initialize(IAssetArchiveIndexHandle indexHandle, string drivePath);

        /// <summary>
        /// A recorded clip was removed from the video archive.
        /// </summary>
        void ClipRemoved(string clipFullPath);

        void DeleteSpanAsset(Guid sessionGuid);

        void DeleteAsset(Guid assetGuid, Guid sessionGuid);

        /// <summary>
        /// Asks the archive to check its storage against the index again.
        /// </summary>
        void RequestRecovery();

        void SuspendStorage();

        void ResumeStorage();

        void StorageRebase(string oldRootPath, string newRootPath);
    }
}
