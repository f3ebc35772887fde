/*
 * Gathers every asset for one recorded time span, either from disk through BuildFromDisk or
 * segment by segment through AddSegment. AddSegment creates an ASF reference for each segment and
 * links the video, metadata and reference assets to one another. FinalizeSpanAssets then adds the
 * span-level metadata as parent of every asset added so far. Until it runs, DisplayName is empty,
 * the Session type returns nothing, and MarkSpanAsUnreliable and the span part of Relocate do
 * nothing.
 */
using Ion.Services.AssetArchiver.Common.Assets;
using Services.AssetArchiver.Common.Assets;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator {
    /// <summary>
    /// Holds every asset produced for one continuous time span of recorded video:
    /// video segments, their metadata records, the original ASF references and,
    /// once finalized, the span-level metadata.
    /// </summary>
    internal class GarsavikSpanAssets : ISpanAssets, IAssetCollection {
        /// <summary>
        /// Stays null until FinalizeSpanAssets runs, and every member that reads it checks for null
        /// first.
        /// </summary>
        private          GarsavikSpanMetadata        m_SpanMetadata;
        /// <summary>
        /// AddSegment adds one entry to each of these three lists per call, so they always have the
        /// same length and the entries at one index belong to the same segment.
        /// </summary>
        private readonly List<GarsavikVideoSegment> m_VideoSegment    = new List<GarsavikVideoSegment>();
        private readonly List<GarsavikOriginalAsfReference> m_AsfReference = new List<GarsavikOriginalAsfReference>();
        private readonly List<GarsavikMetadata>      m_Metadata      = new List<GarsavikMetadata>();

        /// <summary>
        /// Stays Guid.Empty until SetSessionGuid runs; BuildFromDisk sets it from the layout's
        /// SessionId.
        /// </summary>
        public Guid SessionGuid { get; private set; } = Guid.Empty;

        public GarsavikSpanAssets() {
        }

        /// <summary>
        /// Only layout segments that report themselves complete under spanPath are turned into
        /// assets. For example, a layout with three segments where the second is incomplete gives
        /// two entries in each list, so six assets before finalizing.
        /// </summary>
        public static GarsavikSpanAssets BuildFromDisk(string spanPath, GarsavikSpanLayout layout) {
            var collection = new GarsavikSpanAssets();
            collection.SetSessionGuid(layout.SessionId);

            foreach (var segment in layout.Segments.Where(candidate => candidate.IsCompleteIn(spanPath))) {
                var happySegment = new GarsavikVideoSegment(segment, spanPath);
                var asfPath = Path.Combine(spanPath, segment.DirectoryName, segment.MetadataFileName);
                // Validation reads the sidecar at the segment's directory and metadata file name,
                // starting from the video segment's report. Its validity result and out report are
                // then stored in the metadata asset.
                var metaStreamValidity = GarsavikAssetsValidator.ValidateMetaSidecar(asfPath, segment.VideoFileName, happySegment.ValidationReport, out var segmentValidationReport);
                var happyThings = new GarsavikMetadata(segment, spanPath, metaStreamValidity, segmentValidationReport);
                collection.AddSegment(happySegment, happyThings, segment);
            }

            return collection;
        }

        /// <summary>
        /// Links all assets for a single recorded segment to each other and
        /// adds them to this span.
        /// </summary>
        public void AddSegment(GarsavikVideoSegment videoSegment, GarsavikMetadata metadata, GarsavikSegmentLayout layout) {
            // The reference takes its path and times from the layout's range, not from files found
            // on disk.
            var asfReference = new GarsavikOriginalAsfReference(layout.Range.FullPath, layout.StartTimeUtc, layout.EndTimeUtc);

            m_VideoSegment.Add(videoSegment);
            m_Metadata.Add(metadata);
            m_AsfReference.Add(asfReference);

            // Each asset gets the GUIDs of the other two. For a segment with assets V, M and A, V
            // links to A and M, A to V and M, and M to V and A.
            videoSegment.UpdateLinks(new List<Guid> { asfReference.AssetGuid, metadata.AssetGuid });
            asfReference.UpdateLinks(new List<Guid> { videoSegment.AssetGuid, metadata.AssetGuid });
            metadata.UpdateLinks(new List<Guid> { videoSegment.AssetGuid, asfReference.AssetGuid });
        }

        public List<GarsavikMetadata> Metadata { get { return m_Metadata; } }
        public List<GarsavikVideoSegment> VideoSegments { get { return m_VideoSegment; } }

        #region Non-Shared
        /// <summary>
        /// Builds a new list on each read, in the order videos, metadata, ASF references, then span
        /// metadata. With n segments that is 3n assets, or 3n + 1 after finalizing.
        /// </summary>
        public IReadOnlyList<IAsset> AllAssets {
            get {
                var assets = new List<IAsset>();
                assets.AddRange(m_VideoSegment);
                assets.AddRange(m_Metadata);
                assets.AddRange(m_AsfReference);

                if (m_SpanMetadata != null) {
                    assets.Add(m_SpanMetadata);
                }

                return assets;
            }
        }

        public string DisplayName { get { return m_SpanMetadata?.EventId ?? string.Empty; } }
        /// <summary>
        /// Video also returns the ASF references. Metadata returns only the per-segment records,
        /// and any other type throws.
        /// </summary>
        public List<IAsset> GetAssetsWithType(AssetType type) {
            switch (type) {
                case AssetType.Video:
                    var assets = new List<IAsset>();
                    assets.AddRange(m_VideoSegment);
                    assets.AddRange(m_AsfReference);
                    return assets;
                case AssetType.Metadata:
                    return m_Metadata.Cast<IAsset>().ToList();
                case AssetType.Session:
                    if (m_SpanMetadata != null) {
                        return new List<IAsset>() { m_SpanMetadata };
                    } else {
                        return new List<IAsset>();
                    }
                default:
                    throw new NotImplementedException($"AssetType '{type}' is not implemented in GarsavikSpanAssets.GetAssetsWithType.");
            }
        }

        #endregion
        #region Shared with ClearanceJob

        public void SetSessionGuid(Guid sessionGuid) {
            this.SessionGuid = sessionGuid;
        }

        /// <summary>
        /// Closes the span out by adding the span-level metadata asset and
        /// linking every previously-added asset to it.
        /// </summary>
        /// <remarks>
        /// The span-metadata's Parent-of list contains every other asset's GUID,
        /// and every other asset's Child-of list points back at the span-metadata.
        /// </remarks>
        /// <param name="spanMetadataAsset">The fully populated span-level metadata asset.</param>
        public void FinalizeSpanAssets(GarsavikSpanMetadata spanMetadataAsset) {
            m_SpanMetadata = spanMetadataAsset;
            List<BaseGarsavikAsset> everyOneElse = new List<BaseGarsavikAsset>();
            // The span metadata GUID is wrapped in a one-item list so it can be passed to every
            // other asset as its parent.
            List<Guid> parentList = new List<Guid>() { m_SpanMetadata.AssetGuid };

            everyOneElse.AddRange(m_VideoSegment);
            everyOneElse.AddRange(m_Metadata);
            everyOneElse.AddRange(m_AsfReference);
            // This is a snapshot of the GUIDs at this moment, so segments added after finalizing
            // are not listed as children.
            m_SpanMetadata.UpdateParentOf(everyOneElse.Select(x => x.AssetGuid).ToList());
            everyOneElse.ForEach(x => x.UpdateChildOf(parentList));
        }

        public void MarkSpanAsUnreliable() {
            m_SpanMetadata?.MarkAsUnreliable();
        }

        /// <summary>
        /// Matches assets to layout segments by SegmentNumber and moves only the first match. ASF
        /// references keep their paths, and layout segments with no matching asset are skipped.
        /// </summary>
        public void Relocate(string spanPath, GarsavikSpanLayout layout) {
            m_SpanMetadata?.Relocate(Path.Combine(spanPath, layout.SpanMetadataFileName));

            foreach (GarsavikSegmentLayout segment in layout.Segments) {
                var path = Path.Combine(spanPath, segment.DirectoryName);
                m_VideoSegment.FirstOrDefault(video => video.SegmentNumber == segment.SegmentNumber)?.Relocate(Path.Combine(path, segment.VideoFileName));
                m_Metadata.FirstOrDefault(metadata => metadata.SegmentNumber == segment.SegmentNumber)?.Relocate(Path.Combine(path, segment.MetadataFileName));
            }
        }

        /// <summary>
        /// Rebuilds the whole AllAssets list just to count it.
        /// </summary>
        public int AssetCount               => AllAssets.Count;
        public int VideoSegmentCount   => m_VideoSegment.Count;

        /// <summary>
        /// Both start and end fall back to DateTime.MinValue when there are no segments, so an
        /// empty span reports the same value for both.
        /// </summary>
        public DateTime StartTimeUtc =>
            m_VideoSegment.Count > 0
                ? m_VideoSegment.Min(v => v.StartDateUtc)
                : DateTime.MinValue;

        public DateTime EndTimeUtc =>
            m_VideoSegment.Count > 0
                ? m_VideoSegment.Max(v => v.EndDateUtc)
                : DateTime.MinValue;

        #endregion
    }
}
