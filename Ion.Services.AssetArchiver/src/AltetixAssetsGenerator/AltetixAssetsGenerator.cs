/*
 * Enumerates the kinds of asset work item: session events, clip and snapshot archiving, deletions
 * and storage-wide control.
 */
namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
    enum
    AltetixAssetWorkKind
    {
        /// <summary>
        /// Values are implicit, counting from zero in declaration order, so inserting a member
        /// renumbers every later one.
        /// </summary>
        VideoSessionStarted,
        VideoSessionEnded,
        SessionCompleted,

        SnapshotSessionStarted,
        SnapshotSessionEnded,

        ClipArchived,
        ClipRemoved,

        SnapshotArchived,
        SnapshotRemoved,

        DeleteSpanAsset,
        DeleteAsset,

        RebuildArchiveIndex,
        SuspendStorage,
        ResumeStorage,
        StorageRebase
    }
}
