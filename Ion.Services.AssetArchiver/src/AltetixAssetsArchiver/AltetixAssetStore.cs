/*
 * Keeps an on-disk archive of per-session asset directories, laid out as
 * <root>/AltetixAssetsArchiver/<session GUID>/<source file name without extension>, in step with
 * an asset archive index. Two lock-guarded fields, the archive path and a suspended flag, gate
 * every disk operation. GetArchivePath yields null while suspended, so readers return empty
 * results and methods that change data call EnsureAvailable and throw IOException.
 * RebuildArchiveIndex scans the session directories and reconciles each one against the index,
 * deleting stray files and directories, then re-indexes what survives. The deletion methods remove
 * directories first, then unindex the assets and strip their GUIDs from the Links relations of the
 * remaining session assets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.AltetixAssetsGenerator;

namespace Ion.Services.AssetArchiver.AltetixAssetsArchiver
{
    internal sealed class AltetixAssetStore
    {
        private const string ArchiveDirectoryName = "AltetixAssetsArchiver";
        private readonly ILogger m_Logger;
        private readonly IAssetArchiveIndex m_AssetIndex;
        /// <summary>
        /// Guards m_ArchivePath and m_IsStorageSuspended together so readers see a consistent pair;
        /// disk and index work happens outside the lock.
        /// </summary>
        private readonly object m_StateLock = new object();
        private string m_ArchivePath;
        /// <summary>
        /// Starts true, so a store built without a drive path stays unavailable; ResumeStorage
        /// keeps it true while no path is set.
        /// </summary>
        private bool m_IsStorageSuspended = true;

        public AltetixAssetStore(ILogger logger, IAssetArchiveIndexHandle indexHandle, string drivePath)
        {
            m_Logger = logger;
            // All indexing goes through IAssetArchiveIndex, so any other handle type fails
            // construction with ArgumentException.
            m_AssetIndex = indexHandle as IAssetArchiveIndex
                ?? throw new ArgumentException("Altetix assets require the internal asset archive index.",
                    nameof(indexHandle));
            // With a drive path the archive directory is created and storage starts active;
            // without one the store stays suspended with no path.
            if (!string.IsNullOrEmpty(drivePath))
                SetArchivePath(Path.Combine(drivePath, ArchiveDirectoryName), false);
        }

        internal bool IsAvailable
        {
            get
            {
                lock (m_StateLock)
                    return !m_IsStorageSuspended && !string.IsNullOrEmpty(m_ArchivePath);
            }
        }

        internal IEnumerable<string> StoragePaths
        {
            get
            {
                // Reports the configured path even while suspended, unlike GetArchivePath, so the
                // storage location of a suspended store can still be listed.
                lock (m_StateLock)
                    return string.IsNullOrEmpty(m_ArchivePath)
                        ? Enumerable.Empty<string>()
                        : new[] { m_ArchivePath };
            }
        }

        /// <summary>
        /// Returns null while suspended or when sourcePath is empty; otherwise creates or reuses
        /// &lt;archive&gt;/&lt;session&gt;/&lt;source name&gt;, e.g. source C:\in\clip01.mp4 gives
        /// &lt;archive&gt;\&lt;session&gt;\clip01.
        /// </summary>
        internal string CreateAssetDirectory(string sourcePath, Guid sessionId)
        {
            string archivePath = GetArchivePath();
            if (archivePath == null || string.IsNullOrEmpty(sourcePath))
                return null;

            string directoryPath = Path.Combine(archivePath, sessionId.ToString(),
                Path.GetFileNameWithoutExtension(sourcePath));
            Directory.CreateDirectory(directoryPath);
            return directoryPath;
        }

        internal IReadOnlyList<AltetixAssetDirectory.StoredAsset> ReadStoredSession(Guid sessionId)
        {
            string archivePath = GetArchivePath();
            // A suspended store yields an empty list; otherwise the directory contents are read
            // without deleting anything, then merged with the index's media sources for the
            // session.
            return archivePath == null ? new List<AltetixAssetDirectory.StoredAsset>()
                : IncludeIndexedSources(Path.Combine(archivePath, sessionId.ToString()), sessionId,
                    ReadStoredAssets(Path.Combine(archivePath, sessionId.ToString())));
        }

        /// <summary>
        /// Checks that the session directory holds exactly the layout implied by assets: one
        /// directory per media asset, named after its file, and for every other asset a file
        /// &lt;session&gt;/&lt;dir&gt;/&lt;AssetGuid&gt;.metadata, at most one per directory.
        /// Returns false once canContinue reports false, an asset file is missing, or anything on
        /// disk is extra or absent; throws IOException when storage is unavailable.
        /// </summary>
        internal bool HasExpectedSessionFiles(Guid sessionId, IReadOnlyList<IAssetFile> assets, Func<bool> canContinue)
        {
            EnsureAvailable();
            string sessionPath = Path.Combine(GetArchivePath(), sessionId.ToString());
            var expectedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var expectedDirectories = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var expectedEntries = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (IAssetFile asset in assets)
            {
                if (!canContinue() || string.IsNullOrEmpty(asset.Path) || !File.Exists(asset.Path))
                    return false;
                // Media files are only required to exist where they are, so they add an expected
                // directory but nothing to expectedFiles.
                if (IsMedia(asset))
                {
                    expectedDirectories.Add(Path.Combine(sessionPath,
                        Path.GetFileNameWithoutExtension(asset.Path)));
                    continue;
                }

                string fullPath = Path.GetFullPath(asset.Path);
                string directoryPath = Path.GetDirectoryName(fullPath);
                // The metadata file must sit exactly one directory below the session path and be
                // named after its asset GUID; a second asset resolving to the same file or the
                // same directory fails the check.
                if (!string.Equals(Path.GetDirectoryName(directoryPath), sessionPath,
                        StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(Path.GetFileName(fullPath), $"{asset.AssetGuid}.metadata",
                        StringComparison.OrdinalIgnoreCase) ||
                    !expectedFiles.Add(fullPath) || !expectedEntries.Add(directoryPath))
                    return false;
                expectedDirectories.Add(directoryPath);
            }

            // Without a session directory the layout is valid only when no metadata files are
            // expected, so media-only lists pass.
            if (!Directory.Exists(sessionPath))
                return canContinue() && expectedFiles.Count == 0;
            foreach (string sessionEntry in Directory.EnumerateFileSystemEntries(sessionPath))
            {
                if (!canContinue())
                    return false;
                // Top-level entries must be expected directories; a loose file fails the check.
                if (!Directory.Exists(sessionEntry) || !expectedDirectories.Contains(sessionEntry))
                    return false;
                foreach (string assetEntry in Directory.EnumerateFileSystemEntries(sessionEntry))
                {
                    if (!canContinue())
                        return false;
                    // Each matched file is removed from expectedFiles, so an unexpected file fails
                    // here and any file left over at the end counts as missing; media directories
                    // may be empty.
                    if (Directory.Exists(assetEntry) || !expectedFiles.Remove(assetEntry))
                        return false;
                }
            }

            return canContinue() && expectedFiles.Count == 0;
        }

        internal void UnindexIncompleteAssets(Guid sessionId, IReadOnlyList<IAssetFile> assets)
        {
            // An empty SourceId marks the asset as incomplete; only the index is updated and no
            // files are deleted.
            foreach (IAssetFile asset in assets.Where(candidate => string.IsNullOrEmpty(candidate.SourceId)))
            {
                m_Logger.Log(TraceModule.DEFAULT, TraceLevel.INFO,
                    $"AltetixAssetStore::UnindexIncompleteAssets: unindexing incomplete asset {asset.AssetGuid} for session {sessionId}.");
                m_AssetIndex.UnindexAsset(asset.AssetGuid, sessionId);
            }
        }

        /// <summary>
        /// Lazy iterator: the archive path is read and deletions happen only as the caller
        /// enumerates. Loose files and directories whose names do not parse as a GUID are deleted,
        /// with failures logged and skipped; each GUID-named directory is yielded.
        /// </summary>
        internal IEnumerable<Guid> ScanStoredSessions()
        {
            string archivePath = GetArchivePath();
            if (archivePath == null || !Directory.Exists(archivePath))
                yield break;

            foreach (string entry in Directory.EnumerateFileSystemEntries(archivePath))
            {
                if (!Directory.Exists(entry))
                {
                    TryDeleteFile(entry);
                    continue;
                }

                if (!Guid.TryParse(Path.GetFileName(entry), out Guid sessionId))
                {
                    TryDeleteDirectory(entry);
                    continue;
                }

                yield return sessionId;
            }
        }

        /// <summary>
        /// Unlike ReadStoredSession, this deletes on-disk content that disagrees with the index; a
        /// missing directory yields only the index's existing media sources.
        /// </summary>
        internal IReadOnlyList<AltetixAssetDirectory.StoredAsset> ReconcileStoredSession(Guid sessionId)
        {
            string archivePath = GetArchivePath();
            string sessionPath = archivePath == null ? null : Path.Combine(archivePath, sessionId.ToString());
            if (sessionPath == null)
                return new List<AltetixAssetDirectory.StoredAsset>();
            if (!Directory.Exists(sessionPath))
                return IncludeIndexedSources(sessionPath, sessionId, new List<AltetixAssetDirectory.StoredAsset>());

            return ReconcileStoredSession(sessionPath, sessionId);
        }

        internal void IndexStoredAssets(Guid sessionId, IEnumerable<AltetixAssetDirectory.StoredAsset> storedAssets)
        {
            // Flattens every stored asset's Assets into a single upsert for the session.
            UpsertSessionAssets(sessionId, storedAssets.SelectMany(asset => asset.Assets));
        }

        internal void UpsertSessionAssets(Guid sessionId, IEnumerable<IAsset> assets)
        {
            EnsureAvailable();
            List<IAsset> assetList = assets.ToList();
            // A null entry aborts the whole batch with IOException before anything is indexed; an
            // empty batch is a no-op.
            if (assetList.Any(asset => asset == null))
                throw new IOException($"Incomplete asset pair for session {sessionId}.");
            if (assetList.Count == 0)
                return;

            var spanAssets = new AltetixSpanAssets(sessionId, assetList);
            // Guid.Empty sessions index the asset files one by one; other sessions go through the
            // span-level call, and a false result from either becomes an IOException.
            bool isIndexed = sessionId == Guid.Empty
                ? m_AssetIndex.IndexAssets(sessionId, spanAssets.AllAssets.OfType<IAssetFile>())
                : m_AssetIndex.IndexSpanAssets(spanAssets);
            if (!isIndexed)
                throw new IOException($"Failed to index assets for session {sessionId}.");
        }

        internal bool DeleteStoredAsset(AltetixAssetDirectory.StoredAsset asset)
        {
            // If the directory exists but cannot be deleted, the index entries are kept so disk
            // and index still match; a missing directory counts as already deleted.
            if (Directory.Exists(asset.DirectoryPath) && !TryDeleteDirectory(asset.DirectoryPath))
                return false;
            foreach (IAssetFile assetFile in asset.Assets)
                m_AssetIndex.UnindexAsset(assetFile.AssetGuid, asset.SessionId);

            return true;
        }

        internal void UnindexAsset(Guid assetId, Guid sessionId)
        {
            m_AssetIndex.UnindexAsset(assetId, sessionId);
        }

        internal void DeleteMetadataAsset(Guid assetId, Guid sessionId)
        {
            // Unindexes the asset, then removes its GUID from the Links relations of the other
            // session assets; no files are touched.
            m_AssetIndex.UnindexAsset(assetId, sessionId);
            RemoveLinks(sessionId, new[] { assetId });
        }

        /// <summary>
        /// Looks up the indexed source by path, deletes the directories of every video or image
        /// metadata asset linking to it, unindexes those assets and the source, then drops links to
        /// all of them. Returns false with sessionId Guid.Empty when the path is empty or not
        /// indexed; throws IOException when unavailable.
        /// </summary>
        internal bool DeleteSourceAssets(string sourcePath, out Guid sessionId)
        {
            sessionId = Guid.Empty;
            if (string.IsNullOrEmpty(sourcePath))
                return false;

            EnsureAvailable();
            Guid sourceAssetId = m_AssetIndex.QueryAssetFromSourcePath(sourcePath);
            IAssetFile sourceAsset = sourceAssetId == Guid.Empty ? null : m_AssetIndex.QueryAsset(sourceAssetId);
            if (sourceAsset == null)
                return false;

            // The session comes from the index entry, not from the path.
            sessionId = m_AssetIndex.GetSpanIdFromAsset(sourceAsset);
            List<IAssetFile> indexedAssets = m_AssetIndex.QueryAssets(sessionId).ToList();
            List<IAssetFile> linkedAssets = indexedAssets.Where(candidate =>
                    (candidate.Type == AssetType.VideoMetadata || candidate.Type == AssetType.ImageMetadata) &&
                    candidate.Relations.TryGetValue(AssetRelation.Links, out var sources) &&
                    sources.Contains(sourceAssetId))
                .ToList();
            // Metadata assets sharing a directory cause a single deletion; a Directory.Delete
            // exception propagates before the index is changed.
            foreach (string directoryPath in linkedAssets
                .Select(asset => Path.GetDirectoryName(asset.Path))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(Directory.Exists))
            {
                Directory.Delete(directoryPath, true);
            }

            foreach (IAssetFile asset in linkedAssets)
                m_AssetIndex.UnindexAsset(asset.AssetGuid, sessionId);
            m_AssetIndex.UnindexAsset(sourceAssetId, sessionId);
            RemoveLinks(sessionId, linkedAssets.Select(asset => asset.AssetGuid).Concat(new[] { sourceAssetId }));
            return true;
        }

        internal void DeleteSession(Guid sessionId)
        {
            // While suspended nothing is done, index included; otherwise the directory is removed
            // recursively before the span is unindexed, so a failed delete throws and leaves the
            // index untouched.
            string archivePath = GetArchivePath();
            if (archivePath == null)
                return;

            string sessionPath = Path.Combine(archivePath, sessionId.ToString());
            if (Directory.Exists(sessionPath))
                Directory.Delete(sessionPath, true);
            m_AssetIndex.UnindexSpanAssets(sessionId);
        }

        private void RemoveLinks(Guid sessionId, IEnumerable<Guid> removedIds)
        {
            // The Where predicate edits each asset's Links list in place through RemoveAll and
            // keeps only the assets it changed; ToList runs it once. Example: X links {A, B} and
            // removing {A} leaves {B}, so X is re-indexed, while Y linking only {C} is skipped.
            var removed = new HashSet<Guid>(removedIds);
            List<IAssetFile> sessionAssets = m_AssetIndex.QueryAssets(sessionId).Where(asset =>
                    asset.Relations.TryGetValue(AssetRelation.Links, out var sources) &&
                    sources.RemoveAll(removed.Contains) > 0)
                .ToList();
            // A failed re-index raises IOException.
            if (sessionAssets.Count > 0 && !m_AssetIndex.IndexAssets(sessionId, sessionAssets))
                throw new IOException($"Failed to update asset links for session {sessionId}.");
        }

        internal void RebuildArchiveIndex()
        {
            // Does nothing while unavailable. Each scanned session is reconciled and its surviving
            // assets are re-indexed; the lazy scan interleaves its own deletions with this loop,
            // and an indexing failure stops the rebuild with IOException.
            if (!IsAvailable)
                return;
            foreach (Guid sessionId in ScanStoredSessions())
                IndexStoredAssets(sessionId, ReconcileStoredSession(sessionId));
        }

        internal void EnsureAvailable()
        {
            if (!IsAvailable)
                throw new IOException("Altetix asset storage is unavailable.");
        }

        internal void StorageRebase(string newRootPath)
        {
            // Creates the directory under the new root and leaves storage suspended; ResumeStorage
            // must be called before the store is available again.
            SetArchivePath(Path.Combine(newRootPath, ArchiveDirectoryName), true);
        }

        internal void SuspendStorage()
        {
            lock (m_StateLock)
                m_IsStorageSuspended = true;
        }

        internal void ResumeStorage()
        {
            // Resumes only when a path is set; with no path, storage stays suspended.
            lock (m_StateLock)
                m_IsStorageSuspended = string.IsNullOrEmpty(m_ArchivePath);
        }

        internal static bool IsMedia(IAssetFile asset)
        {
            AssetType type = asset.Type;
            return type == AssetType.Video || type == AssetType.Image;
        }

        /// <summary>
        /// Reads each subdirectory; directories that fail to parse are logged and skipped, never
        /// deleted, and loose files are ignored.
        /// </summary>
        private IReadOnlyList<AltetixAssetDirectory.StoredAsset> ReadStoredAssets(string sessionPath)
        {
            var storedAssets = new List<AltetixAssetDirectory.StoredAsset>();
            if (!Directory.Exists(sessionPath))
                return storedAssets;

            foreach (string assetPath in Directory.GetDirectories(sessionPath))
            {
                if (AltetixAssetDirectory.TryReadStoredAsset(assetPath, out var storedAsset, out string reason))
                    storedAssets.Add(storedAsset);
                else
                {
                    m_Logger.Log(TraceModule.DEFAULT, TraceLevel.WARNING,
                        $"AltetixAssetStore::ReadStoredAssets: ignored {assetPath}: {reason}");
                }
            }

            return storedAssets;
        }

        /// <summary>
        /// Deletes loose files, unparsable directories, video or snapshot assets lacking a source,
        /// and directories whose session or name disagrees with their source; survivors are pruned
        /// to their expected files and merged with the index's media sources.
        /// </summary>
        private IReadOnlyList<AltetixAssetDirectory.StoredAsset> ReconcileStoredSession(string sessionPath, Guid sessionId)
        {
            var storedAssets = new List<AltetixAssetDirectory.StoredAsset>();
            List<IAssetFile> indexedAssets = m_AssetIndex.QueryAssets(sessionId);
            var indexedMediaFiles = new HashSet<string>(
                indexedAssets
                    .Where(IsMedia)
                    .Select(asset => Path.GetFileNameWithoutExtension(asset.Path)),
                StringComparer.OrdinalIgnoreCase);
            // The session id is added as a name, so while media is indexed a directory named after
            // the session is treated as indexed media.
            if (indexedMediaFiles.Count > 0)
                indexedMediaFiles.Add(sessionId.ToString());
            var expectedPaths = new HashSet<string>(
                indexedAssets.Select(asset => Path.GetFullPath(asset.Path)),
                StringComparer.OrdinalIgnoreCase);
            // Directory.Delete, File.Delete and CleanAssetDirectory throw on failure here, while
            // the checks below use TryDeleteDirectory and keep going.
            foreach (string assetPath in Directory.GetFileSystemEntries(sessionPath))
            {
                if (!Directory.Exists(assetPath))
                {
                    File.Delete(assetPath);
                    continue;
                }

                // Directories of indexed media are pruned before reading, keeping only files at
                // indexed asset paths, so TryReadStoredAsset sees the cleaned content.
                bool isIndexedMedia = indexedMediaFiles.Contains(Path.GetFileName(assetPath));
                if (isIndexedMedia)
                    CleanAssetDirectory(assetPath, expectedPaths);
                if (!AltetixAssetDirectory.TryReadStoredAsset(assetPath, out var storedAsset, out _))
                {
                    Directory.Delete(assetPath, true);
                    continue;
                }
                if (RequiresSourceFile(storedAsset) && storedAsset.Source == null)
                {
                    TryDeleteDirectory(assetPath);
                    continue;
                }
                // Example: directory clip01 whose stored source is D:\rec\clip01.mp4 in this
                // session is kept; a directory named clip02, or one holding another session's id,
                // is deleted.
                if (storedAsset.SessionId != sessionId ||
                    !string.Equals(Path.GetFileName(assetPath), Path.GetFileNameWithoutExtension(storedAsset.SourcePath), StringComparison.OrdinalIgnoreCase))
                {
                    TryDeleteDirectory(assetPath);
                    continue;
                }
                // Other directories keep only their metadata file.
                if (!isIndexedMedia)
                {
                    CleanAssetDirectory(assetPath, new HashSet<string>(
                        new[] { Path.GetFullPath(storedAsset.Metadata.Path) }, StringComparer.OrdinalIgnoreCase));
                }
                storedAssets.Add(storedAsset);
            }

            return IncludeIndexedSources(sessionPath, sessionId, storedAssets, indexedAssets);
        }

        private IReadOnlyList<AltetixAssetDirectory.StoredAsset> IncludeIndexedSources(
            string sessionPath,
            Guid sessionId,
            IReadOnlyList<AltetixAssetDirectory.StoredAsset> storedAssets,
            List<IAssetFile> indexedAssets = null)
        {
            List<AltetixAssetDirectory.StoredAsset> updatedAssets = storedAssets.ToList();
            // ReadStoredSession passes no list, so the index is queried here; the reconcile path
            // reuses its earlier query.
            indexedAssets = indexedAssets ?? m_AssetIndex.QueryAssets(sessionId);
            var indexedIds = new HashSet<Guid>(indexedAssets.Select(asset => asset.AssetGuid));
            // Each indexed media asset whose file still exists replaces the first stored asset
            // with the same full source path, compared case-insensitively, and keeps that asset's
            // metadata only if the index knows it. Example: indexed C:\rec\clip01.mp4 with stored
            // <session>\clip01 holding unindexed metadata M gives one entry at <session>\clip01
            // with null metadata and the indexed video as source.
            foreach (IAssetFile found in indexedAssets.Where(asset => IsMedia(asset) && File.Exists(asset.Path)))
            {
                string sourcePath = Path.GetFullPath(found.Path);
                AltetixAssetDirectory.StoredAsset storedAsset = updatedAssets.FirstOrDefault(asset =>
                    string.Equals(asset.SourcePath, sourcePath, StringComparison.OrdinalIgnoreCase));
                if (storedAsset != null)
                    updatedAssets.Remove(storedAsset);
                IAssetFile metadata = storedAsset?.Metadata;
                if (metadata != null && !indexedIds.Contains(metadata.AssetGuid))
                    metadata = null;
                IAssetFile source = found;
                // When the indexed source lacks a SourceId but the stored copy of the same asset
                // has one, a copy of the record carries the stored SourceId over.
                if (string.IsNullOrEmpty(found.SourceId) &&
                    storedAsset?.Source?.AssetGuid == found.AssetGuid &&
                    !string.IsNullOrEmpty(storedAsset.Source.SourceId))
                {
                    AssetRecord record = AssetRecord.FromIAssets(found, sessionId);
                    record.SourceId = storedAsset.Source.SourceId;
                    source = record.ToAssetInfo();
                }
                // The directory path is rebuilt from the source file name, and the source path is
                // the index's own path, not its full form.
                updatedAssets.Add(new AltetixAssetDirectory.StoredAsset(
                    Path.Combine(sessionPath, Path.GetFileNameWithoutExtension(found.Path)),
                    sessionId,
                    found.Path,
                    metadata,
                    source));
            }

            // Stored ALTETIX metadata that the index does not know is dropped, but only when the
            // session has indexed media.
            if (indexedAssets.Any(IsMedia))
            {
                updatedAssets.RemoveAll(asset => asset.Metadata is { Type: AssetType.ALTETIX } &&
                    !indexedIds.Contains(asset.Metadata.AssetGuid));
            }
            return updatedAssets;
        }

        private static bool RequiresSourceFile(AltetixAssetDirectory.StoredAsset asset)
        {
            return asset.IsVideo || asset.IsSnapshot;
        }

        /// <summary>
        /// Deletes every subdirectory and each file whose full path is not in expectedPaths;
        /// failures propagate to the caller.
        /// </summary>
        private static void CleanAssetDirectory(string assetPath, HashSet<string> expectedPaths)
        {
            foreach (string entryPath in Directory.GetFileSystemEntries(assetPath))
            {
                if (Directory.Exists(entryPath))
                    Directory.Delete(entryPath, true);
                else if (!expectedPaths.Contains(Path.GetFullPath(entryPath)))
                    File.Delete(entryPath);
            }
        }

        /// <summary>
        /// Catches and logs any exception and returns whether the directory was deleted, so callers
        /// can skip an entry that cannot be deleted.
        /// </summary>
        private bool TryDeleteDirectory(string directoryPath)
        {
            try
            {
                Directory.Delete(directoryPath, true);
                m_Logger.Log(TraceModule.DEFAULT, TraceLevel.WARNING, $"AltetixAssetStore::TryDeleteDirectory: deleted {directoryPath}");
                return true;
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.DEFAULT, TraceLevel.ERROR,
                    $"AltetixAssetStore::TryDeleteDirectory: failed to delete {directoryPath}: {exception}");
                return false;
            }
        }

        private bool TryDeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                m_Logger.Log(TraceModule.DEFAULT, TraceLevel.WARNING, $"AltetixAssetStore::TryDeleteFile: deleted {filePath}");
                return true;
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.DEFAULT, TraceLevel.ERROR,
                    $"AltetixAssetStore::TryDeleteFile: failed to delete {filePath}: {exception}");
                return false;
            }
        }

        /// <summary>
        /// Returns null while suspended, so callers treat a suspended store like one without a
        /// path.
        /// </summary>
        private string GetArchivePath()
        {
            lock (m_StateLock)
                return m_IsStorageSuspended ? null : m_ArchivePath;
        }

        /// <summary>
        /// The directory is created before the lock is taken, so if creation throws, the previous
        /// path and flag stay in place.
        /// </summary>
        private void SetArchivePath(string archivePath, bool suspended)
        {
            Directory.CreateDirectory(archivePath);
            lock (m_StateLock)
            {
                m_ArchivePath = archivePath;
                m_IsStorageSuspended = suspended;
            }
        }
    }
}
