using System;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver.Common.Archive
{
    /// <summary>
    /// Access to the asset archive index that the asset archiver service hands to each registered
    /// archive.
    /// </summary>
    public interface IAssetArchiveIndexHandle
    {
        /// <summary>
        /// Indexes a span and its assets; false when the index is suspended or the write failed.
        /// </summary>
        bool IndexSpanAssets(ISpanAssets spanAssets);

        /// <summary>
        /// Removes a span and all its assets from the index.
        /// </summary>
        void UnindexSpanAssets(Guid sessionGuid);

        /// <summary>
        /// Tells whether the index holds the span.
        /// </summary>
        bool ContainsSpanAssets(Guid sessionGuid);
    }
}
