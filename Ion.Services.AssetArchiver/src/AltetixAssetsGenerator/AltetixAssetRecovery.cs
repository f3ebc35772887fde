/*
 * Brings the asset index, the session files on disk, the recording-session index and the snapshot
 * index back into agreement. Recover collects session ids from the first three sources, adds
 * Guid.Empty, and checks each session. If the indexed entries pass a chain of structural checks,
 * the session is left alone; otherwise it is rebuilt from what the store finds on disk.
 * ReconcileSnapshots then pairs any snapshot that is not yet indexed, deletes stored snapshots
 * that the snapshot index no longer holds, and refreshes session metadata. Both passes poll
 * canContinue between steps and share one set of skipped sessions, which decides whether the
 * result is Failed, Partial or Succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.AssetArchiver.AltetixAssetsArchiver;
using Ion.Services.Media.SnapshotRecorder;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
    /// <summary>
    /// Reconciles the Altetix storage directory with the disk media archive indexes.
    /// </summary>
    internal sealed class AltetixAssetRecovery
    {
        private readonly ILogger m_Logger;
        private readonly IAssetArchiveIndex m_AssetIndex;
        /// <summary>
        /// Recording sessions are read from this index only when it also implements
        /// IArchiveIndexRecordingSession; otherwise every session is handled as if it had no
        /// recording session.
        /// </summary>
        private readonly IArchiveIndex m_VideoArchiveIndex;
        /// <summary>
        /// Confirms that indexed image assets still exist as snapshots, and supplies the snapshots
        /// that ReconcileSnapshots walks.
        /// </summary>
        private readonly ISnapshotIndex m_SnapshotIndex;
        private readonly AltetixAssetStore m_Store;
        private readonly AltetixAssetOperations m_Operations;

        /// <summary>
        /// Recover returns NotStarted when canContinue is false on entry, and Failed when
        /// canContinue turns false later or snapshot discovery throws. It returns Partial when any
        /// session was skipped or any snapshot step reported an error, and Succeeded otherwise.
        /// </summary>
        internal enum RecoveryResult
        {
            Succeeded,
            Partial,
            Failed,
            NotStarted
        }

        public AltetixAssetRecovery(
            ILogger logger,
            IAssetArchiveIndex assetIndex,
            IArchiveIndex videoArchiveIndex,
            ISnapshotIndex snapshotIndex,
            AltetixAssetStore store,
            AltetixAssetOperations operations)
        {
            m_Logger = logger;
            m_AssetIndex = assetIndex;
            m_VideoArchiveIndex = videoArchiveIndex;
            m_SnapshotIndex = snapshotIndex;
            m_Store = store;
            m_Operations = operations;
        }

        /// <summary>
        /// When startup is true and the recording-session index is available, stored videos of
        /// sessions that have no recording session are treated as orphans and deleted. canContinue
        /// is polled before nearly every step, and any false answer ends the call with Failed.
        /// </summary>
        internal RecoveryResult Recover(bool startup, Func<bool> canContinue)
        {
            if (!canContinue())
            {
                return RecoveryResult.NotStarted;
            }

            // Holds sessions that threw or kept an undeletable orphan video. ReconcileSnapshots
            // receives this set, adds to it, skips every session in it, and a non-empty set makes
            // the result Partial.
            HashSet<Guid> skippedSessionIds = new HashSet<Guid>();
            IArchiveIndexRecordingSession recordingSessionIndex = m_VideoArchiveIndex as IArchiveIndexRecordingSession;
            // The union means a session known to any one source is visited, and the HashSet visits
            // it only once even if all three sources list it.
            HashSet<Guid> sessionIds = new HashSet<Guid>(m_AssetIndex.ListAllGuid());
            sessionIds.UnionWith(m_Store.ScanStoredSessions());
            if (recordingSessionIndex != null)
            {
                sessionIds.UnionWith(recordingSessionIndex.GetAllRecordingSessions()
                    .Select(session => session.SessionId));
            }
            // Guid.Empty is added unconditionally so that index entries with no session are also
            // checked; the branch below handles them separately.
            sessionIds.Add(Guid.Empty);

            foreach (Guid sessionId in sessionIds)
            {
                if (!canContinue())
                {
                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                        $"AltetixAssetRecovery::Recover: recovery cannot continue before session {sessionId}.");
                    return RecoveryResult.Failed;
                }

                try
                {
                    // The empty id never has a recording session, and neither does any id when the
                    // archive index lacks session support, so session can be null here in both
                    // cases.
                    VideoArchiveRecordingSession session = sessionId == Guid.Empty
                        ? null
                        : recordingSessionIndex?.GetRecordingSession(sessionId);

                    // removeOrphanVideos is passed only at startup with a recording index, so an
                    // unknown session that still holds indexed videos fails the consistency check
                    // and reaches the orphan deletion below.
                    if (SkipConsistentSession(
                        sessionId,
                        session,
                        "Recover",
                        startup && recordingSessionIndex != null,
                        canContinue))
                    {
                        continue;
                    }

                    if (!canContinue())
                    {
                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                            $"AltetixAssetRecovery::Recover: recovery cannot continue after checking session {sessionId} consistency.");
                        return RecoveryResult.Failed;
                    }

                    // The empty session only has stale index entries removed against what
                    // ReadStoredSession returns. It is never reconciled, re-indexed or deleted.
                    if (sessionId == Guid.Empty)
                    {
                        if (!CleanupMissingIndexEntries(sessionId, m_Store.ReadStoredSession(sessionId), canContinue))
                        {
                            m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                                "AltetixAssetRecovery::Recover: recovery cannot continue while cleaning missing index entries for the empty session.");
                            return RecoveryResult.Failed;
                        }

                        continue;
                    }

                    // From here on, the list returned by the store is taken as the session's
                    // actual content on disk.
                    IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets =
                        m_Store.ReconcileStoredSession(sessionId);

                    // Index entries with no stored counterpart are removed first, so that the
                    // reconciliation or re-indexing that follows starts from entries that match
                    // the disk.
                    if (!CleanupMissingIndexEntries(sessionId, storedAssets, canContinue))
                    {
                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                            $"AltetixAssetRecovery::Recover: recovery cannot continue while cleaning missing index entries for session {sessionId}.");
                        return RecoveryResult.Failed;
                    }

                    if (session != null)
                    {
                        if (!m_Operations.ReconcileSession(session, storedAssets, canContinue))
                        {
                            m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                                $"AltetixAssetRecovery::Recover: recovery cannot continue during session reconciliation for session {sessionId}.");
                            return RecoveryResult.Failed;
                        }
                    }
                    else
                    {
                        // keptAssets starts with every non-video asset, and each video is dropped
                        // once its deletion succeeds. For example, with three orphan videos where
                        // one deletion fails, keptAssets ends as the non-videos plus that one
                        // video, and the session is marked skipped.
                        if (startup && recordingSessionIndex != null)
                        {
                            List<AltetixAssetDirectory.StoredAsset> keptAssets = storedAssets
                                .Where(asset => !asset.IsVideo)
                                .ToList();

                            foreach (AltetixAssetDirectory.StoredAsset orphanVideo in storedAssets
                                .Where(asset => asset.IsVideo))
                            {
                                if (!canContinue())
                                {
                                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                                        $"AltetixAssetRecovery::Recover: recovery cannot continue while deleting orphan videos for session {sessionId}.");
                                    return RecoveryResult.Failed;
                                }

                                if (m_Store.DeleteStoredAsset(orphanVideo))
                                {
                                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                                        $"AltetixAssetRecovery::Recover: deleted orphan video {orphanVideo.SourcePath}, session {sessionId}.");
                                }
                                else
                                {
                                    keptAssets.Add(orphanVideo);
                                    skippedSessionIds.Add(sessionId);
                                }
                            }

                            storedAssets = keptAssets;
                        }

                        if (!canContinue())
                        {
                            m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                                $"AltetixAssetRecovery::Recover: recovery cannot continue before indexing stored assets for session {sessionId}.");
                            return RecoveryResult.Failed;
                        }

                        // Re-indexes the assets that are left, which without orphan deletion is
                        // the whole reconciled list.
                        m_Store.IndexStoredAssets(sessionId, storedAssets);

                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                            $"AltetixAssetRecovery::Recover: indexed {storedAssets.Count} stored assets, session {sessionId}.");
                    }

                    if (!canContinue())
                    {
                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                            $"AltetixAssetRecovery::Recover: recovery cannot continue before deleting empty session {sessionId}.");
                        return RecoveryResult.Failed;
                    }

                    // Runs after either branch, so a session left without media by the
                    // reconciliation or the deletions is removed.
                    m_Operations.DeleteSessionIfNoMedia(sessionId);
                }
                catch (Exception ex)
                {
                    // Cancellation seen during error handling returns Failed rather than merely
                    // skipping the session.
                    if (!canContinue())
                    {
                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                            $"AltetixAssetRecovery::Recover: recovery cannot continue while handling an error for session {sessionId}.");
                        return RecoveryResult.Failed;
                    }

                    // An exception skips only this session. The loop moves on, and the session is
                    // also excluded from snapshot reconciliation.
                    skippedSessionIds.Add(sessionId);

                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Error,
                        $"AltetixAssetRecovery::Recover: skipping session {sessionId}: {ex}");
                }
            }

            bool snapshotFailure;
            // A false return means cancellation or failed snapshot enumeration, and either one
            // yields Failed. The warning is logged only for cancellation, because
            // ReconcileSnapshots already logs the enumeration error.
            if (!ReconcileSnapshots(skippedSessionIds, canContinue, out snapshotFailure))
            {
                if (!canContinue())
                {
                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                        "AltetixAssetRecovery::Recover: recovery cannot continue during snapshot reconciliation.");
                }

                return RecoveryResult.Failed;
            }

            // For example, one skipped session with no snapshot errors gives Partial; an empty
            // skip set with snapshotFailure false gives Succeeded.
            bool isPartial = skippedSessionIds.Count > 0 || snapshotFailure;
            return isPartial ? RecoveryResult.Partial : RecoveryResult.Succeeded;
        }

        /// <summary>
        /// Returns true when the indexed entries of the session pass IsSessionConsistent. Otherwise
        /// it passes the same queried list to the store's UnindexIncompleteAssets and returns
        /// false, so the caller falls back to full disk recovery. origin is used only in the log
        /// text.
        /// </summary>
        private bool SkipConsistentSession(
            Guid sessionId,
            VideoArchiveRecordingSession session,
            string origin,
            bool removeOrphanVideos,
            Func<bool> canContinue)
        {
            List<IAssetFile> indexedAssets = m_AssetIndex.QueryAssets(sessionId);
            if (IsSessionConsistent(sessionId, session, indexedAssets, removeOrphanVideos, canContinue))
            {
                return true;
            }

            m_Store.UnindexIncompleteAssets(sessionId, indexedAssets);
            m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                $"AltetixAssetRecovery::{origin}: session {sessionId} requires reconciliation, using full disk recovery.");
            return false;
        }

        /// <summary>
        /// Checks run in order and return false at the first failure. A false canContinue also
        /// returns false, so cancellation looks like inconsistency; the callers then test
        /// canContinue themselves.
        /// </summary>
        private bool IsSessionConsistent(
            Guid sessionId,
            VideoArchiveRecordingSession session,
            List<IAssetFile> assets,
            bool removeOrphanVideos,
            Func<bool> canContinue)
        {
            if (!m_Store.HasExpectedSessionFiles(sessionId, assets, canContinue))
            {
                return false;
            }

            // A real session must hold at least one media asset and exactly one Metadata asset.
            // The empty session is exempt from this rule.
            if (sessionId != Guid.Empty)
            {
                if (!assets.Any(AltetixAssetStore.IsMedia)
                    || assets.Count(asset => asset.Type == AssetType.Metadata) != 1)
                {
                    return false;
                }
            }

            // The first pass rejects an empty guid, a repeated guid, a missing SourceId, or an end
            // before the start; an equal start and end are allowed. It also builds the guid map
            // that the link checks below use.
            Dictionary<Guid, IAssetFile> indexed = new Dictionary<Guid, IAssetFile>();
            foreach (IAssetFile asset in assets)
            {
                if (!canContinue()
                    || asset.AssetGuid == Guid.Empty
                    || indexed.ContainsKey(asset.AssetGuid)
                    || string.IsNullOrEmpty(asset.SourceId)
                    || asset.EndDateUtc < asset.StartDateUtc)
                {
                    return false;
                }

                indexed.Add(asset.AssetGuid, asset);
            }

            foreach (IAssetFile asset in assets)
            {
                if (!canContinue())
                {
                    return false;
                }

                // The session metadata file must carry the session id as its own guid, use Json
                // format, and sit in a folder named after the session id, compared
                // case-insensitively, for example .../{sessionId}/file.json.
                if (asset.Type == AssetType.Metadata)
                {
                    if (asset.AssetGuid == sessionId
                        && asset.Format == AssetFileFormat.Json
                        && string.Equals(
                            Path.GetFileName(Path.GetDirectoryName(asset.Path)),
                            sessionId.ToString(),
                            StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    return false;
                }

                // Because && binds tighter than ||, an asset fails when it is neither media nor
                // VideoMetadata nor ImageMetadata, or when its format is wrong. Media of type
                // Video must be Mp4, any other media must be Jpg, and both metadata types must be
                // Json.
                bool isVideo = AltetixAssetStore.IsMedia(asset);
                bool isVideoPair = asset.Type == AssetType.Video || asset.Type == AssetType.VideoMetadata;
                if (!isVideo
                    && asset.Type != AssetType.VideoMetadata
                    && asset.Type != AssetType.ImageMetadata
                    || asset.Format != (isVideo ? (isVideoPair ? AssetFileFormat.Mp4 : AssetFileFormat.Jpg)
                        : AssetFileFormat.Json))
                {
                    return false;
                }

                // A media asset with no Links entry is accepted as a lone file, but a metadata
                // asset without a link fails the check.
                List<Guid> relations;
                asset.Relations.TryGetValue(AssetRelation.Links, out relations);
                if (relations == null || relations.Count == 0)
                {
                    if (isVideo)
                    {
                        continue;
                    }

                    return false;
                }

                IAssetFile parent;
                List<Guid> parentRelations;
                // The link must be single and point to an indexed counterpart of the matching
                // kind, and that counterpart must link back only to this asset. For example, video
                // A must link to VideoMetadata B, and B must link only to A.
                if (relations.Count != 1
                    || !indexed.TryGetValue(relations[0], out parent)
                    || parent.Type != (isVideo
                        ? (isVideoPair ? AssetType.VideoMetadata : AssetType.ImageMetadata)
                        : (isVideoPair ? AssetType.Video : AssetType.Image))
                    || !parent.Relations.TryGetValue(AssetRelation.Links, out parentRelations)
                    || parentRelations.Count != 1
                    || parentRelations[0] != asset.AssetGuid)
                {
                    return false;
                }

                // The metadata must sit in a folder named after the media file without its
                // extension, for example .../clip1/ for clip1.mp4. Its indexed range must also
                // match the media's source and times.
                IAssetFile video = isVideo ? asset : parent;
                IAssetFile metadata = isVideo ? parent : asset;
                if (!string.Equals(
                        Path.GetFileName(Path.GetDirectoryName(metadata.Path)),
                        Path.GetFileNameWithoutExtension(video.Path),
                        StringComparison.OrdinalIgnoreCase)
                    || !AltetixAssetOperations.MatchesIndexedRange(
                        metadata,
                        video.SourceId,
                        video.StartDateUtc,
                        video.EndDateUtc))
                {
                    return false;
                }
            }

            // Every Image asset must still be present in the snapshot index.
            foreach (IAssetFile snapshot in assets.Where(asset => asset.Type == AssetType.Image))
            {
                if (!canContinue() || !m_SnapshotIndex.ContainsSnapshot(snapshot.Path))
                {
                    return false;
                }
            }

            List<IAssetFile> videoAssets = assets.Where(asset => asset.Type == AssetType.Video).ToList();
            // Without a recording session, the session counts as consistent unless orphan removal
            // is requested for a non-empty session that still has videos.
            if (session == null)
            {
                return canContinue() && (!removeOrphanVideos || sessionId == Guid.Empty || videoAssets.Count == 0);
            }

            // Only timeline ranges that have a path are keyed, by normalized path. ToDictionary
            // throws on two ranges with the same normalized path, and the caller's catch then
            // treats that as an error for the session.
            var ranges = session.Timeline
                .Where(range => !string.IsNullOrEmpty(range.FullPath))
                .ToDictionary(range => AltetixAssetDirectory.NormalizePath(range.FullPath));
            // The counts must agree, and each video must consume its own range below. For example,
            // two videos and three ranges fail here, and a leftover range fails the final check.
            if (videoAssets.Count != ranges.Count)
            {
                return false;
            }

            foreach (IAssetFile video in videoAssets)
            {
                VideoTimeRange range;
                if (!canContinue() || !ranges.TryGetValue(
                        AltetixAssetDirectory.NormalizePath(video.Path),
                        out range)
                    || !AltetixAssetOperations.MatchesIndexedRange(video, range.Input, range.Start, range.End))
                {
                    return false;
                }

                // Removing the matched range stops a second video with the same normalized path
                // from matching it again.
                ranges.Remove(AltetixAssetDirectory.NormalizePath(video.Path));
            }

            return canContinue() && ranges.Count == 0;
        }

        /// <summary>
        /// Unindexes every indexed asset of the session whose file is missing or whose guid is not
        /// among the nested Assets of storedAssets. An empty storedAssets therefore unindexes all
        /// of the session's entries. It returns false only on cancellation.
        /// </summary>
        private bool CleanupMissingIndexEntries(
            Guid sessionId,
            IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets,
            Func<bool> canContinue)
        {
            if (!canContinue())
            {
                return false;
            }

            // The guids are collected from the Assets nested in each stored entry, not from the
            // stored entries themselves.
            HashSet<Guid> storedGuids = new HashSet<Guid>(storedAssets
                .SelectMany(asset => asset.Assets)
                .Select(asset => asset.AssetGuid));
            foreach (IAssetFile indexedAsset in m_AssetIndex.QueryAssets(sessionId))
            {
                if (!canContinue())
                {
                    return false;
                }

                if (!File.Exists(indexedAsset.Path) || !storedGuids.Contains(indexedAsset.AssetGuid))
                {
                    m_Store.UnindexAsset(indexedAsset.AssetGuid, sessionId);
                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                        $"AltetixAssetRecovery::CleanupMissingIndexEntries: unindexed asset {indexedAsset.AssetGuid}, session {sessionId}.");
                }
            }

            return canContinue();
        }

        /// <summary>
        /// Phase one pairs snapshots that are not yet indexed; phase two tidies each affected
        /// session. hadErrors reports per-item problems that still let the pass finish. A false
        /// return means cancellation or failed enumeration.
        /// </summary>
        private bool ReconcileSnapshots(
            ISet<Guid> skippedSessionIds,
            Func<bool> canContinue,
            out bool hadErrors)
        {
            hadErrors = false;
            // Maps each session to the Source of the last snapshot paired into it, and supplies
            // the source id used for that session's metadata.
            Dictionary<Guid, string> snapshotSessions = new Dictionary<Guid, string>();

            if (!canContinue())
            {
                return false;
            }

            try
            {
                foreach (IArchiveEntry snapshot in m_SnapshotIndex.EnumerateSnapshots())
                {
                    if (!canContinue())
                    {
                        return false;
                    }

                    string snapshotPath = snapshot.FullPath;
                    // An entry without a path cannot be looked up or paired. It is counted as an
                    // error and passed over.
                    if (string.IsNullOrEmpty(snapshotPath))
                    {
                        hadErrors = true;
                        continue;
                    }

                    Guid snapshotSessionId = Guid.Empty;
                    try
                    {
                        // A snapshot whose path is already indexed as an asset source needs no
                        // pair.
                        if (m_AssetIndex.QueryAssetFromSourcePath(snapshotPath) != Guid.Empty)
                        {
                            continue;
                        }

                        snapshotSessionId = m_Operations.ResolveSnapshotSessionId(
                            snapshotPath,
                            snapshot.Start,
                            false);

                        if (!canContinue())
                        {
                            return false;
                        }

                        // Sessions skipped by Recover, or by an earlier failed pair, are not
                        // touched.
                        if (skippedSessionIds.Contains(snapshotSessionId))
                        {
                            continue;
                        }

                        if (!m_Operations.EnsureSnapshotPair(
                            snapshotSessionId,
                            snapshot.Source,
                            snapshotPath,
                            snapshot.Start,
                            true))
                        {
                            if (!canContinue())
                            {
                                return false;
                            }

                            // Marking the session skipped keeps its later snapshots unpaired and
                            // keeps phase two from touching it.
                            skippedSessionIds.Add(snapshotSessionId);
                            hadErrors = true;
                            m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Warning,
                                $"AltetixAssetRecovery::ReconcileSnapshots: skipping snapshot {snapshotPath}, session {snapshotSessionId}: pair could not be created.");
                            continue;
                        }

                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                            $"AltetixAssetRecovery::ReconcileSnapshots: created snapshot pair {snapshotPath}, session {snapshotSessionId}.");
                        snapshotSessions[snapshotSessionId] = snapshot.Source;
                    }
                    catch (Exception ex)
                    {
                        if (!canContinue())
                        {
                            return false;
                        }

                        // If the exception came before the session was resolved, the id is still
                        // Guid.Empty and nothing is added to the skip set.
                        if (snapshotSessionId != Guid.Empty)
                        {
                            skippedSessionIds.Add(snapshotSessionId);
                        }

                        hadErrors = true;
                        m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Error,
                            $"AltetixAssetRecovery::ReconcileSnapshots: skipping snapshot {snapshotPath}, session {snapshotSessionId}: {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers exceptions from enumerating the snapshot index itself. The whole pass
                // then returns false, which Recover turns into Failed.
                if (!canContinue())
                {
                    return false;
                }

                m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Error,
                    $"AltetixAssetRecovery::ReconcileSnapshots: skipping snapshot recovery because discovery failed: {ex}");
                return false;
            }

            if (!canContinue())
            {
                return false;
            }

            // This covers every indexed session plus the sessions that just gained snapshot pairs.
            // Sessions skipped earlier, and the empty session, are excluded.
            foreach (Guid sessionId in m_AssetIndex.ListAllGuid().Union(snapshotSessions.Keys))
            {
                if (!canContinue())
                {
                    return false;
                }

                if (sessionId == Guid.Empty || skippedSessionIds.Contains(sessionId))
                {
                    continue;
                }

                try
                {
                    VideoArchiveRecordingSession session =
                        (m_VideoArchiveIndex as IArchiveIndexRecordingSession)?.GetRecordingSession(sessionId);
                    // Sessions that just gained pairs always take the full path. Others do so only
                    // when inconsistent, and orphan-video removal is off here, so a missing
                    // recording session alone does not trigger it.
                    if (!snapshotSessions.ContainsKey(sessionId)
                        && SkipConsistentSession(sessionId, session, "ReconcileSnapshots", false, canContinue))
                    {
                        continue;
                    }

                    if (!canContinue())
                    {
                        return false;
                    }

                    string sourceId;
                    // sourceId stays null when no pair was created for this session.
                    snapshotSessions.TryGetValue(sessionId, out sourceId);
                    IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets =
                        m_Store.ReadStoredSession(sessionId);

                    // A stored snapshot whose source path is gone from the snapshot index is
                    // deleted. A failed deletion only sets hadErrors, while a successful one
                    // replaces sourceId with the deleted snapshot's source id, taken from Source
                    // before Metadata.
                    foreach (AltetixAssetDirectory.StoredAsset orphanSnapshot in storedAssets
                        .Where(asset => asset.IsSnapshot))
                    {
                        if (!canContinue())
                        {
                            return false;
                        }

                        if (!m_SnapshotIndex.ContainsSnapshot(orphanSnapshot.SourcePath))
                        {
                            if (!canContinue())
                            {
                                return false;
                            }

                            if (!m_Store.DeleteStoredAsset(orphanSnapshot))
                            {
                                hadErrors = true;
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Information,
                                    $"AltetixAssetRecovery::ReconcileSnapshots: deleted stale snapshot {orphanSnapshot.SourcePath}, session {sessionId}.");
                                sourceId = orphanSnapshot.Source?.SourceId ?? orphanSnapshot.Metadata?.SourceId;
                            }
                        }
                    }

                    if (!canContinue())
                    {
                        return false;
                    }

                    // The source id is sourceId when set; otherwise it is the SourceId of the
                    // first stored asset whose Metadata is of type Metadata, and it may end up
                    // null.
                    m_Operations.EnsureSessionMetadata(
                        sessionId,
                        sourceId ?? storedAssets.Select(asset => asset.Metadata)
                            .FirstOrDefault(asset => asset?.Type == AssetType.Metadata)?.SourceId);
                    if (!canContinue())
                    {
                        return false;
                    }

                    // Removes the session if the deletions above left it without media.
                    m_Operations.DeleteSessionIfNoMedia(sessionId);
                }
                catch (Exception ex)
                {
                    if (!canContinue())
                    {
                        return false;
                    }

                    // Unlike phase one, a failing session here is not added to the skip set; it
                    // only sets hadErrors.
                    m_Logger.Log(TraceModule.AssetArchiver, TraceLevel.Error,
                        $"AltetixAssetRecovery::ReconcileSnapshots: skipping session {sessionId}: {ex}");
                    hadErrors = true;
                }
            }

            return canContinue();
        }
    }
}
