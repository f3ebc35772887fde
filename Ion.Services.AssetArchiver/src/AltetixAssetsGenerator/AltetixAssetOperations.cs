/*
 * Keeps per-session asset records in step with archived video clips and snapshots: archive
 * callbacks build a metadata-plus-source pair for each media file and write it to the asset store,
 * and a session-level metadata record is added once the session holds media. The current video and
 * snapshot session ids are shared state. The Started and Ended callbacks set and clear them, and
 * snapshot handling reads them to pick a session and to decide when session metadata may be
 * written. Reconciliation compares a completed recording session's timeline against the stored
 * assets, rebuilding missing or changed pairs and dropping stale ones. Deletion removes media from
 * its archive index before touching store records, then drops the session once no video or image
 * remains.
 */
using System.Linq;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
    internal sealed class AltetixAssetOperations
    {
        private readonly Ion.Framework.Logging.ILogger m_Logger;
        private readonly IAssetArchiveIndex m_AssetIndex;
        private readonly Ion.Framework.IArchiveIndex m_VideoArchiveIndex;
        private readonly Ion.Services.Media.SnapshotRecorder.ISnapshotIndex m_SnapshotIndex;
        private readonly Ion.Services.AssetArchiver.AltetixAssetsArchiver.AltetixAssetStore m_Store;
        private readonly Ion.Framework.Core.IServiceManager m_ServiceManager;
        private readonly Ion.Services.Core.Common.ISystemService m_SystemService;
        private readonly Ion.Services.Core.IGpsManager m_GpsManager;
        private readonly Ion.Services.Media.IVideoInputManager m_VideoInputManager;
        /// <summary>
        /// One shared helper reads clip times, the audio flag and the wearer id from ASF files for
        /// every segment built here.
        /// </summary>
        private readonly Ion.Framework.VideoArchive.AsfHelper m_AsfHelper = new Ion.Framework.VideoArchive.AsfHelper(false);
        private readonly AltetixSnapshotExif m_SnapshotExif;
        /// <summary>
        /// Guid.Empty means no session is current. The Started callbacks set these ids, and the
        /// Ended callbacks clear them only while they still hold the ended id.
        /// </summary>
        private System.Guid m_CurrentVideoSessionId;
        private System.Guid m_CurrentSnapshotSessionId;

        public AltetixAssetOperations(Ion.Framework.Logging.ILogger logger, IAssetArchiveIndex assetIndex, Ion.Framework.IArchiveIndex videoArchiveIndex, Ion.Services.Media.SnapshotRecorder.ISnapshotIndex snapshotIndex, Ion.Services.AssetArchiver.AltetixAssetsArchiver.AltetixAssetStore store, Ion.Framework.Core.IServiceManager serviceManager, Ion.Services.Core.Common.ISystemService systemService, Ion.Services.Core.IGpsManager gpsManager, Ion.Services.Media.IVideoInputManager videoInputManager)
        {
            m_Logger = logger;
            m_AssetIndex = assetIndex;
            m_VideoArchiveIndex = videoArchiveIndex;
            m_SnapshotIndex = snapshotIndex;
            m_Store = store;
            m_SnapshotExif = new AltetixSnapshotExif(logger);
            m_ServiceManager = serviceManager;
            m_SystemService = systemService;
            m_GpsManager = gpsManager;
            m_VideoInputManager = videoInputManager;
        }

        internal void VideoSessionStarted(System.Guid sessionId) => m_CurrentVideoSessionId = sessionId;

        /// <summary>
        /// Clearing only on a matching id means a late end for an older session leaves a newer
        /// current session in place.
        /// </summary>
        internal void VideoSessionEnded(System.Guid sessionId) => ClearSession(ref m_CurrentVideoSessionId, sessionId);

        internal void SnapshotSessionStarted(System.Guid sessionId) => m_CurrentSnapshotSessionId = sessionId;

        /// <summary>
        /// Session metadata is written with a null source id, so EnsureSessionMetadata takes it
        /// from an existing metadata record or from the asset with the smallest AssetGuid.
        /// </summary>
        internal void SnapshotSessionEnded(System.Guid sessionId)
        {
            ClearSession(ref m_CurrentSnapshotSessionId, sessionId);
            EnsureSessionMetadata(sessionId, null);
        }

        /// <summary>
        /// Passing no cache makes EnsureVideoPair read the stored session itself and upsert the
        /// pair at once.
        /// </summary>
        internal void ClipArchived(System.Guid sessionId, string input, string sourcePath, System.DateTime startTimeUtc, System.DateTime endTimeUtc) => EnsureVideoPair(sessionId, input, sourcePath, startTimeUtc, endTimeUtc, null);

        internal void SnapshotArchived(string input, string sourcePath, System.DateTime timestampUtc, bool isEndOfSession)
        {
            // A missing file or a path the index already knows is ignored, so a repeated callback
            // for the same snapshot adds nothing.
            if (string.IsNullOrEmpty(sourcePath) || !System.IO.File.Exists(sourcePath) || m_AssetIndex.QueryAssetFromSourcePath(sourcePath) != System.Guid.Empty)
            {
                return;
            }

            // The session comes from the id in the EXIF data, then from a span containing the
            // timestamp, then from the current video session, then from the current snapshot
            // session, and otherwise is new.
            var sessionId = ResolveSnapshotSessionId(sourcePath, timestampUtc, true);
            if (EnsureSnapshotPair(sessionId, input, sourcePath, timestampUtc) && isEndOfSession)
            {
                if (m_CurrentSnapshotSessionId == sessionId)
                {
                    m_CurrentSnapshotSessionId = System.Guid.Empty;
                }

                // This is null when the index lacks the recording-session interface or has no such
                // session.
                var videoSession = (m_VideoArchiveIndex as Ion.Framework.IArchiveIndexRecordingSession)?.GetRecordingSession(sessionId);
                // While the video session is still running, session metadata is left for the video
                // path to write later.
                if (sessionId == m_CurrentVideoSessionId)
                {
                    return;
                }

                // This is true only for a session that is found but not completed; a null session
                // falls through, and the metadata is written.
                if (videoSession?.IsCompleted == false)
                {
                    return;
                }

                EnsureSessionMetadata(sessionId, input);
            }
        }

        internal void RemoveSource(string sourcePath)
        {
            // The store reports which session the source belonged to, so that session can be
            // dropped once it holds no more media.
            if (m_Store.DeleteSourceAssets(sourcePath, out var sessionId))
            {
                DeleteSessionIfNoMedia(sessionId);
            }
        }

        /// <summary>
        /// Deletes every media file of a session and then the session itself. If a media deletion
        /// throws, the session is still removed when no video or image is left, and the exception
        /// is rethrown.
        /// </summary>
        internal void DeleteSpanAsset(System.Guid sessionId)
        {
            m_Store.EnsureAvailable();
            // The index's media entries and the store's source records may overlap. Grouping by
            // AssetGuid keeps the first of each, and index entries come first because of the
            // Concat order.
            var assets = m_AssetIndex.QueryAssets(sessionId).Where(Ion.Services.AssetArchiver.AltetixAssetsArchiver.AltetixAssetStore.IsMedia)
                .Concat(m_Store.ReadStoredSession(sessionId).Where(asset => asset.Source != null).Select(asset => asset.Source))
                .GroupBy(asset => asset.AssetGuid)
                .Select(group => group.First())
                .ToList();
            try
            {
                foreach (var asset in assets)
                {
                    DeleteMedia(asset);
                }

                m_Store.DeleteSession(sessionId);
            }
            catch
            {
                if (assets.Count > 0)
                {
                    DeleteSessionIfNoMedia(sessionId);
                }

                throw;
            }
        }

        /// <summary>
        /// An id that the index does not list for the session is a no-op. Media goes through the
        /// archive index, while a metadata record is deleted from the store, which then reconciles
        /// the session.
        /// </summary>
        internal void DeleteAsset(System.Guid assetId, System.Guid sessionId)
        {
            m_Store.EnsureAvailable();
            var asset = m_AssetIndex.QueryAssets(sessionId).FirstOrDefault(candidate => candidate.AssetGuid == assetId);
            if (asset == null)
            {
                return;
            }

            if (Ion.Services.AssetArchiver.AltetixAssetsArchiver.AltetixAssetStore.IsMedia(asset))
            {
                DeleteMedia(asset);
            }
            else
            {
                m_Store.DeleteMetadataAsset(assetId, sessionId);
                m_Store.ReconcileStoredSession(sessionId);
            }

            DeleteSessionIfNoMedia(sessionId);
        }

        internal void DeleteSessionIfNoMedia(System.Guid sessionId)
        {
            // An empty id never deletes anything. Only Video and Image assets count as media here,
            // so a session holding nothing but metadata is removed.
            if (sessionId != System.Guid.Empty && !m_AssetIndex.HasAssets(new[] { Ion.Services.AssetArchiver.Common.Assets.AssetType.Video, Ion.Services.AssetArchiver.Common.Assets.AssetType.Image }, sessionId))
            {
                m_Store.DeleteSession(sessionId);
            }
        }

        private AltetixAssetDirectory.StoredAsset CreateSegmentMetadata(System.Guid metadataId, System.Guid sourceId, string input, string sourcePath, System.DateTime startTimeUtc, System.DateTime endTimeUtc, System.Guid sessionId, string directoryPath, bool recovering)
        {
            // During recovery the GPS position, the IVE marking and the SIM status are not read,
            // so the record gets zero coordinates, an empty lens value and a null SIM status.
            var gpsPosition = recovering ? null : m_GpsManager.GpsPosition;
            var iveMarking = recovering ? null : m_VideoInputManager.GetIveMarking(input) as Ion.Services.Media.IVideoInputIveMarking;
            System.DateTime clipStart = default, clipEnd = default;
            System.TimeSpan clipDuration = default;
            bool audio = false, clipFlag = false;
            // The flag is true only when the ASF helper reports the clip as Present and says it
            // has audio. The clip times and duration from that call are not used.
            var exists = m_AsfHelper.GetAsfFileInfo(new System.IO.FileInfo(sourcePath), out clipStart, out clipEnd, out clipDuration, out audio, out clipFlag) == Ion.Framework.VideoArchive.VideoClipState.Present && audio;
            return AltetixAssetDirectory.CreateSegmentMetadata(metadataId, sourceId, input, sourcePath, startTimeUtc, endTimeUtc, sessionId, directoryPath, m_AsfHelper.GetAsfWearerId(new System.IO.FileInfo(sourcePath)), PropertyValue("system.serialnum"), PropertyValue("system.macaddress"), iveMarking?.LensRPL ?? string.Empty, gpsPosition?.Latitude ?? 0, gpsPosition?.Longitude ?? 0, recovering ? null : m_SystemService.GetSimCardStatus(), exists);
        }

        private AltetixAssetDirectory.StoredAsset CreateSnapshotMetadata(System.Guid metadataId, System.Guid sourceId, string input, string sourcePath, System.DateTime timestampUtc, System.Guid sessionId, string directoryPath, bool recovering)
        {
            var gpsPosition = recovering ? null : m_GpsManager.GpsPosition;
            var iveMarking = recovering ? null : m_VideoInputManager.GetIveMarking(input) as Ion.Services.Media.IVideoInputIveMarking;
            // A snapshot takes its wearer id from the current device property, or an empty string
            // when recovering, whereas a segment reads it from the ASF file.
            return AltetixAssetDirectory.CreateSnapshotMetadata(metadataId, sourceId, input, sourcePath, timestampUtc, sessionId, directoryPath, recovering ? string.Empty : PropertyValue("bodycamera.currentwearerid"), PropertyValue("system.serialnum"), PropertyValue("system.macaddress"), iveMarking?.LensRPL ?? string.Empty, gpsPosition?.Latitude ?? 0, gpsPosition?.Longitude ?? 0, recovering ? null : m_SystemService.GetSimCardStatus());
        }

        /// <summary>
        /// A missing property description or a null value yields an empty string, never null.
        /// </summary>
        private string PropertyValue(string propertyName) => System.Convert.ToString(m_ServiceManager.GetPropertyDescription(propertyName)?.Value) ?? string.Empty;

        internal void ReconcileCompletedVideoSession(System.Guid sessionId)
        {
            // The index may not offer recording sessions; then the session is null, and the debug
            // log below is written.
            var session = (m_VideoArchiveIndex as Ion.Framework.IArchiveIndexRecordingSession)?.GetRecordingSession(sessionId);
            if (session?.IsCompleted != true)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.Time, Ion.Framework.Logging.TraceLevel.Debug, $"{nameof(AltetixAssetOperations)}::{nameof(ReconcileCompletedVideoSession)}: session {sessionId} is not ready");
                return;
            }

            ReconcileSession(session);
        }

        /// <summary>
        /// Returns false as soon as continueRecovery asks to stop (it is checked before each step),
        /// and true for a null session. A non-null continueRecovery also puts each pair into
        /// recovery mode, so the pairs are written by the final EnsureSessionMetadata call rather
        /// than one by one.
        /// </summary>
        internal bool ReconcileSession(Ion.Framework.VideoArchive.VideoArchiveRecordingSession session, System.Collections.Generic.IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets = null, System.Func<bool> continueRecovery = null)
        {
            if (session == null)
            {
                return true;
            }

            if (continueRecovery != null && !continueRecovery())
            {
                return false;
            }

            // A caller that already read the stored session can pass it in to avoid a second store
            // read.
            storedAssets ??= m_Store.ReadStoredSession(session.SessionId);
            var snapshot = new AltetixSessionSnapshot(session, storedAssets);

            foreach (var expectedVideo in snapshot.ExpectedVideos.Values)
            {
                if (continueRecovery != null && !continueRecovery())
                {
                    return false;
                }

                // EnsureVideoPair updates snapshot.StoredAssets in place, so the stale check below
                // sees the rebuilt pairs.
                EnsureVideoPair(session.SessionId, expectedVideo.Input, expectedVideo.FullPath, expectedVideo.Start, expectedVideo.End, snapshot.StoredAssets, continueRecovery != null);
            }

            // A stale video is a stored video whose path is no longer in the timeline. ToList lets
            // the loop remove entries from the dictionary it was built from.
            foreach (var staleVideo in snapshot.StoredAssets.Values.Where(asset => asset.IsVideo && !snapshot.ExpectedVideos.ContainsKey(asset.SourcePath)).ToList())
            {
                if (continueRecovery != null && !continueRecovery())
                {
                    return false;
                }

                if (m_Store.DeleteStoredAsset(staleVideo))
                {
                    snapshot.StoredAssets.Remove(staleVideo.SourcePath);
                }
            }

            // The surviving video pairs plus every non-video asset from the original list.
            // Duplicate video records for one path were already collapsed by the snapshot.
            var sessionAssets = snapshot.StoredAssets.Values.Concat(storedAssets.Where(asset => !asset.IsVideo)).ToList();
            if (continueRecovery != null && !continueRecovery())
            {
                return false;
            }

            // Because the asset list is passed in, these files are upserted even when the session
            // metadata file already exists.
            EnsureSessionMetadata(session.SessionId, SourceWithoutUnit(session.Source), sessionAssets.SelectMany(asset => asset.Assets));
            return continueRecovery?.Invoke() ?? true;
        }

        internal void EnsureVideoPair(System.Guid sessionId, string input, string sourcePath, System.DateTime startTimeUtc, System.DateTime endTimeUtc, System.Collections.Generic.IDictionary<string, AltetixAssetDirectory.StoredAsset> storedAssets, bool recovering = false)
        {
            input = SourceWithoutUnit(input);
            if (string.IsNullOrEmpty(sourcePath) || !System.IO.File.Exists(sourcePath))
            {
                // A file that has vanished loses its cached stored record, but only if the store
                // confirms the deletion.
                if (storedAssets != null && storedAssets.TryGetValue(AltetixAssetDirectory.NormalizePath(sourcePath), out var staleAsset) && m_Store.DeleteStoredAsset(staleAsset))
                {
                    storedAssets.Remove(staleAsset.SourcePath);
                }

                return;
            }

            var sourceKey = AltetixAssetDirectory.NormalizePath(sourcePath);
            var existing = storedAssets == null
                ? m_Store.ReadStoredSession(sessionId).FirstOrDefault(asset => asset.IsVideo && asset.SourcePath == sourceKey)
                : storedAssets.TryGetValue(sourceKey, out var cachedAsset) ? cachedAsset : null;
            // A stored source with no metadata is cached and gets a new metadata record below,
            // keeping its source id.
            if (existing?.Source != null && existing.Metadata == null)
            {
                if (storedAssets != null)
                {
                    storedAssets[sourceKey] = existing;
                }
            }

            // An unchanged pair is left as is, except that outside recovery it is written again
            // when the index has no entry for the path.
            if (MatchesVideoPair(existing, sessionId, input, sourcePath, startTimeUtc, endTimeUtc))
            {
                if (!recovering && m_AssetIndex.QueryAssetFromSourcePath(sourcePath) == System.Guid.Empty)
                {
                    m_Store.UpsertSessionAssets(sessionId, new Ion.Services.AssetArchiver.Common.Assets.IAsset[] { existing.Metadata, existing.Source });
                }

                return;
            }

            var directoryPath = m_Store.CreateAssetDirectory(sourcePath, sessionId);
            if (string.IsNullOrEmpty(directoryPath))
            {
                // Without an asset directory nothing is written, and the cache keeps its old
                // entry.
                return;
            }

            // New pairs get fresh metadata and source ids (a stored source without metadata keeps
            // its source id); an existing pair keeps its ids and only gets the new input and time range.
            var asset = existing == null || existing.Metadata == null
                ? CreateSegmentMetadata(System.Guid.NewGuid(), existing?.Source?.AssetGuid ?? System.Guid.NewGuid(), input, sourcePath, startTimeUtc, endTimeUtc, sessionId, directoryPath, recovering)
                : AltetixAssetDirectory.UpdateVideoMetadata(existing, input, startTimeUtc, endTimeUtc);
            // The builders return a pair with no source when the file cannot be read, and this
            // throws instead of storing a half record.
            if (asset.Source == null)
            {
                throw new System.IO.IOException($"Source disappeared while preparing {sourcePath}.");
            }
            // In recovery the upsert is skipped, and ReconcileSession writes the collected pairs
            // together.
            if (!recovering)
            {
                m_Store.UpsertSessionAssets(sessionId, new Ion.Services.AssetArchiver.Common.Assets.IAsset[] { asset.Metadata, asset.Source });
            }
            if (storedAssets != null)
            {
                storedAssets[sourceKey] = asset;
            }
        }

        /// <summary>
        /// Returns true only after a pair has been upserted. Each call makes fresh metadata and
        /// source ids, so SnapshotArchived checks the index first.
        /// </summary>
        internal bool EnsureSnapshotPair(System.Guid sessionId, string input, string sourcePath, System.DateTime timestampUtc, bool recovering = false)
        {
            input = SourceWithoutUnit(input);
            if (string.IsNullOrEmpty(sourcePath) || !System.IO.File.Exists(sourcePath))
            {
                return false;
            }

            // The session id goes into the EXIF data only when none is there yet, so later
            // resolution returns the same session and never moves a snapshot.
            if (!m_SnapshotExif.TryGetSessionId(sourcePath, out _))
            {
                m_SnapshotExif.TrySetSessionId(sourcePath, sessionId);
            }

            var directoryPath = m_Store.CreateAssetDirectory(sourcePath, sessionId);
            if (string.IsNullOrEmpty(directoryPath))
            {
                return false;
            }

            var asset = CreateSnapshotMetadata(System.Guid.NewGuid(), System.Guid.NewGuid(), input, sourcePath, timestampUtc, sessionId, directoryPath, recovering);
            m_Store.UpsertSessionAssets(sessionId, new Ion.Services.AssetArchiver.Common.Assets.IAsset[] { asset.Metadata, asset.Source });
            return true;
        }

        internal void EnsureSessionMetadata(System.Guid sessionId, string sourceId, System.Collections.Generic.IEnumerable<Ion.Services.AssetArchiver.Common.Assets.IAssetFile> sessionAssets = null)
        {
            if (sessionId == System.Guid.Empty)
            {
                return;
            }

            // Metadata records are dropped after they have supplied a source id, so the count
            // reflects only non-metadata assets.
            var assets = (sessionAssets ?? m_AssetIndex.QueryAssets(sessionId)).ToList();
            sourceId ??= assets.FirstOrDefault(asset => asset.Type == Ion.Services.AssetArchiver.Common.Assets.AssetType.Metadata)?.SourceId;
            assets.RemoveAll(asset => asset.Type == Ion.Services.AssetArchiver.Common.Assets.AssetType.Metadata);
            if (assets.Count == 0)
            {
                return;
            }

            // The directory is requested with a name built from the session id, the same name as
            // the metadata file checked below.
            var directoryPath = m_Store.CreateAssetDirectory($"{sessionId}.metadata", sessionId);
            if (string.IsNullOrEmpty(directoryPath))
            {
                return;
            }

            // An existing metadata file is never rebuilt; only caller-supplied assets are
            // refreshed.
            if (System.IO.File.Exists(System.IO.Path.Combine(directoryPath, $"{sessionId}.metadata")))
            {
                if (sessionAssets != null)
                {
                    m_Store.UpsertSessionAssets(sessionId, sessionAssets);
                }

                return;
            }

            // The fallback picks the asset with the smallest AssetGuid, so repeated runs choose
            // the same source id.
            sourceId ??= assets.OrderBy(asset => asset.AssetGuid).First().SourceId;
            var placeholder = AltetixAssetDirectory.CreateSpanMetadata(sessionId, SourceWithoutUnit(sourceId), assets, directoryPath);
            m_Store.UpsertSessionAssets(sessionId, assets.Concat(new[] { placeholder }));
        }

        /// <summary>
        /// Every asset that is not a video is looked up in the snapshot index. Store records are
        /// removed only after the file and its archive entry are both confirmed gone; otherwise an
        /// IOException is thrown.
        /// </summary>
        private void DeleteMedia(Ion.Services.AssetArchiver.Common.Assets.IAssetFile source)
        {
            var archiveIndex = source.Type != Ion.Services.AssetArchiver.Common.Assets.AssetType.Video ? m_SnapshotIndex : m_VideoArchiveIndex;
            if (archiveIndex?.IndexReady != true)
            {
                throw new System.IO.IOException("Media archive index is unavailable.");
            }

            var archiveEntryExisted = archiveIndex.RemoveArchiveEntry(source.Path);
            // When removal reports no entry, a full query still compares normalized paths
            // case-insensitively, so an entry stored under a different path form is caught.
            if (System.IO.File.Exists(source.Path) || (!archiveEntryExisted && archiveIndex.QueryForEntries("*", "*", System.DateTime.MinValue, System.DateTime.MaxValue, true).Any(entry => string.Equals(AltetixAssetDirectory.NormalizePath(entry.FullPath), AltetixAssetDirectory.NormalizePath(source.Path), System.StringComparison.OrdinalIgnoreCase))))
            {
                throw new System.IO.IOException($"Failed to remove archived media {source.Path}.");
            }

            m_Store.DeleteSourceAssets(source.Path, out _);
        }

        internal System.Guid ResolveSnapshotSessionId(string sourcePath, System.DateTime timestampUtc, bool useCurrentSessions) =>
            m_SnapshotExif.TryGetSessionId(sourcePath, out var assetSessionId) ? assetSessionId : ResolveSnapshotSession(timestampUtc, useCurrentSessions);

        private System.Guid ResolveSnapshotSession(System.DateTime timestampUtc, bool useCurrentSessions)
        {
            // A span that already contains the timestamp wins over the live sessions, so late
            // snapshots join the span they were taken in.
            var existingSpanSession = m_AssetIndex.QuerySpanGuidsContaining(timestampUtc).FirstOrDefault();
            if (existingSpanSession != System.Guid.Empty)
            {
                return existingSpanSession;
            }

            // Without live sessions, such as when recovering, an unmatched snapshot gets a session
            // of its own.
            if (!useCurrentSessions)
            {
                return System.Guid.NewGuid();
            }

            return m_CurrentVideoSessionId != System.Guid.Empty
                ? m_CurrentVideoSessionId
                : m_CurrentSnapshotSessionId != System.Guid.Empty
                    ? m_CurrentSnapshotSessionId
                    : System.Guid.NewGuid();
        }

        /// <summary>
        /// Cuts at the first colon: "cam1:2" gives "cam1", "cam1" is returned unchanged, and null
        /// stays null.
        /// </summary>
        internal static string SourceWithoutUnit(string source)
        {
            var separator = source?.IndexOf(':') ?? -1;
            return separator >= 0 ? source.Substring(0, separator) : source;
        }

        private static void ClearSession(ref System.Guid currentSessionId, System.Guid sessionId)
        {
            if (currentSessionId == sessionId)
            {
                currentSessionId = System.Guid.Empty;
            }
        }

        private static bool MatchesVideoPair(AltetixAssetDirectory.StoredAsset asset, System.Guid sessionId, string input, string sourcePath, System.DateTime startTimeUtc, System.DateTime endTimeUtc)
        {
            // Anything other than a full source plus a record of type VideoMetadata never matches, so
            // it gets rebuilt.
            if (asset?.Source == null || asset.Metadata?.Type != Ion.Services.AssetArchiver.Common.Assets.AssetType.VideoMetadata)
            {
                return false;
            }

            var metadata = asset.Metadata;
            var normalizedSourcePath = AltetixAssetDirectory.NormalizePath(sourcePath);
            // Besides session and path (compared case-insensitively), the source and metadata
            // records must both carry the same input and the exact start and end times.
            return asset.SessionId == sessionId
                && string.Equals(asset.SourcePath, normalizedSourcePath, System.StringComparison.OrdinalIgnoreCase)
                && MatchesIndexedRange(asset.Source, input, startTimeUtc, endTimeUtc)
                && MatchesIndexedRange(metadata, input, startTimeUtc, endTimeUtc);
        }

        /// <summary>
        /// Inputs are compared ordinally after the unit is stripped, so "cam1:0" matches "cam1",
        /// while the times must be equal to the tick.
        /// </summary>
        internal static bool MatchesIndexedRange(Ion.Services.AssetArchiver.Common.Assets.IAssetFile asset, string sourceId, System.DateTime startTimeUtc, System.DateTime endTimeUtc) =>
            string.Equals(SourceWithoutUnit(asset.SourceId), SourceWithoutUnit(sourceId), System.StringComparison.Ordinal)
            && asset.StartDateUtc == startTimeUtc
            && asset.EndDateUtc == endTimeUtc;
        /// <summary>
        /// Holds the timeline clips and the stored video assets, both keyed by normalized path, so
        /// the two sides can be matched.
        /// </summary>
        private sealed class AltetixSessionSnapshot
        {
            public AltetixSessionSnapshot(Ion.Framework.VideoArchive.VideoArchiveRecordingSession session, System.Collections.Generic.IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets)
            {
                // Clips with no path are skipped; two clips with the same normalized path make
                // ToDictionary throw.
                ExpectedVideos = session.Timeline
                    .Where(range => !string.IsNullOrEmpty(range.FullPath))
                    .ToDictionary(range => AltetixAssetDirectory.NormalizePath(range.FullPath));
                // When several stored video records share a path, the first one is kept.
                StoredAssets = storedAssets.Where(asset => asset.IsVideo)
                    .GroupBy(asset => asset.SourcePath)
                    .ToDictionary(group => group.Key, group => group.First());
            }

            public System.Collections.Generic.Dictionary<string, Ion.Framework.VideoArchive.VideoTimeRange> ExpectedVideos { get; }

            public System.Collections.Generic.Dictionary<string, AltetixAssetDirectory.StoredAsset> StoredAssets { get; }
        }
    }
}
