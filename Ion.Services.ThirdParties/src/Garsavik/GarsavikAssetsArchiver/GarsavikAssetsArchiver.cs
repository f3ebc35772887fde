/*
 * Manages the on-disk life of generator output for each recording session. A workspace directory
 * is handed out under the InProgress folder and filled with segment directories. CommitSpan then
 * cleans it, moves it whole into the archive root and registers it through the index handle. A
 * recovery pass rebuilds or deletes committed directories the index does not know, and clip
 * removals or explicit requests delete whole spans together with their index entries. Most
 * operations share one lock and return early while storage is suspended. Initialize with a drive
 * path, or StorageRebase followed by ResumeStorage, must set the paths before any workspace call
 * can succeed.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Core.Common;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator;
using Mp4Protection.Core.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsArchiver
{
    /// <summary>
    /// Durable archive for the segment and span assets of the GARSAVIK assets generator.
    /// Completed spans are stored in full under the archive root, in-progress spans
    /// are built inside the workspace directory. Committed spans that are missing
    /// from the archive index are rebuilt from the directory structure during recovery.
    /// </summary>
    sealed internal class GarsavikAssetsArchiver : IAssetArchive, IGarsavikArchiveHandle
    {
        /// <summary>
        /// The archive root is this folder under the drive or root path, and committed spans sit
        /// directly in it, one directory per session Guid.
        /// </summary>
        const string ARCHIVE_DIRECTORY_NAME = "GarsavikAssetsArchiver";
        /// <summary>
        /// Workspaces live in a subfolder of the archive root, so a commit moves a directory within
        /// the same root. This name does not parse as a Guid, which keeps it out of
        /// EnumerateCommittedSpanPaths.
        /// </summary>
        const string IN_PROGRESS_DIRECTORY_NAME = "InProgress";

        /// <summary>
        /// Serializes the disk and index work of every member that takes it, so a suspension or
        /// rebase waits for a running commit or recovery to finish.
        /// </summary>
        readonly object m_Lock = new object();
        readonly ILogger m_Logger;
        /// <summary>
        /// This comes from an as-cast, so it is null when the supplied index does not implement
        /// IArchiveIndexRecordingSession, and GetLayout then passes null on to
        /// GarsavikSpanLayout.Create.
        /// </summary>
        readonly IArchiveIndexRecordingSession m_RecordingSessionIndex;
        readonly ISystemService m_SystemService;

        /// <summary>
        /// Set only by Initialize and used without a null check by commit, recovery and span
        /// deletion.
        /// </summary>
        IAssetArchiveIndexHandle m_AssetArchiveIndexHandle;
        /// <summary>
        /// Starts true, so every guarded operation refuses work until Initialize receives a drive
        /// path or ResumeStorage is called.
        /// </summary>
        bool m_IsStorageSuspended;

        /// <summary>
        /// Both paths stay null until Initialize with a non-empty drive path or StorageRebase
        /// assigns them.
        /// </summary>
        String m_ArchivePath;
        String m_InProgressPath;

        public GarsavikAssetsArchiver(ILogger logger, IArchiveIndex archiveIndex, ISystemService systemService)
        {
            m_Logger = logger;
            m_RecordingSessionIndex = archiveIndex as IArchiveIndexRecordingSession;
            m_SystemService = systemService;

            m_ArchivePath = null;
            m_InProgressPath = null;
            m_IsStorageSuspended = true;
        }

        #region IGarsavikArchiveHandle

        public void RequestRecovery() { }

        public String GetWorkspacePath(Guid sessionId)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        String.Format("GarsavikAssetsArchiver::GetWorkspacePath: storage is currently suspended, cannot serve session {0}", sessionId));
                    return null;
                }

                // A committed span is never reopened; no workspace is created for it again.
                if(Directory.Exists(Path.Combine(m_ArchivePath, sessionId.ToString())))
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        String.Format("GarsavikAssetsArchiver::GetWorkspacePath: refusing to recreate workspace for committed span {0}", sessionId));
                    return null;
                }

                // The directory name is the session Guid in its default hyphenated form.
                // CreateDirectory does nothing when the directory exists, so repeated calls for
                // one session return the same workspace with its contents intact.
                String workspacePath = Path.Combine(m_InProgressPath, sessionId.ToString());
                Directory.CreateDirectory(workspacePath);
                return workspacePath;
            }
        }

        public String GetSegmentDirectory(Guid sessionId, String directoryName)
        {
            lock(m_Lock)
            {
                // GetWorkspacePath takes m_Lock again on the same thread, which C# allows because
                // the monitor is reentrant. It also performs the suspension and committed-span
                // checks, so a null here covers both cases.
                String workspacePath = GetWorkspacePath(sessionId);
                if(String.IsNullOrEmpty(workspacePath))
                    return null;

                // directoryName is combined as given. A later CleanWorkspace keeps the directory
                // only if it matches a segment DirectoryName of the layout, compared
                // case-insensitively.
                String segmentPath = Path.Combine(workspacePath, directoryName);
                Directory.CreateDirectory(segmentPath);
                return segmentPath;
            }
        }

        public void DeleteSegmentDirectory(Guid sessionId, String directoryName)
        {
            lock(m_Lock)
            {
                // Unlike GetWorkspacePath, a suspended call returns without logging, and
                // DeleteDirectory also ignores a directory that does not exist.
                if(m_IsStorageSuspended)
                    return;

                DeleteDirectory(Path.Combine(m_InProgressPath, sessionId.ToString(), directoryName));
            }
        }

        public void DiscardWorkspace(Guid sessionId)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                    return;

                // Removes the whole workspace with all its segment directories. Only the
                // InProgress path is used, so a committed span of the same session is untouched.
                DeleteDirectory(Path.Combine(m_InProgressPath, sessionId.ToString()));
            }
        }

        public List<Guid> GetPendingWorkspaces()
        {
            lock(m_Lock)
            {
                // Listing workspaces also tidies the InProgress folder: loose files and
                // directories whose names are not Guids are deleted. The returned list therefore
                // holds the remaining Guid-named directories.
                if(m_IsStorageSuspended || String.IsNullOrEmpty(m_InProgressPath) || !Directory.Exists(m_InProgressPath))
                    return new List<Guid>();

                List<Guid> sessionIds = new List<Guid>();

                foreach(String filePath in Directory.GetFiles(m_InProgressPath))
                {
                    File.Delete(filePath);
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        "GarsavikAssetsArchiver::GetPendingWorkspaces: deleted unrecognized file " + filePath);
                }

                foreach(String directoryPath in Directory.GetDirectories(m_InProgressPath))
                {
                    Guid sessionId;
                    // Guid.TryParse alone decides which directories count as workspaces; a
                    // directory whose name parses is returned without inspecting its contents.
                    if(!Guid.TryParse(Path.GetFileName(directoryPath), out sessionId))
                    {
                        DeleteDirectory(directoryPath);
                        m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                            "GarsavikAssetsArchiver::GetPendingWorkspaces: deleted unrecognized directory " + directoryPath);
                        continue;
                    }

                    sessionIds.Add(sessionId);
                }

                return sessionIds;
            }
        }

        public void RecoverCommittedSpans()
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        "GarsavikAssetsArchiver::RecoverCommittedSpans: storage is currently suspended, leaving committed spans unchanged");
                    return;
                }

                // Directory.GetDirectories returns a finished array, so spans that
                // RecoverCommittedSpan deletes during this loop do not disturb the enumeration.
                foreach(String spanPath in EnumerateCommittedSpanPaths())
                {
                    // Parse cannot fail here because EnumerateCommittedSpanPaths only yields names
                    // that TryParse accepted.
                    Guid sessionId = Guid.Parse(Path.GetFileName(spanPath));

                    try
                    {
                        // Spans the index already reports are left as they are; only the missing
                        // ones are rebuilt or deleted.
                        if(m_AssetArchiveIndexHandle.ContainsSpanAssets(sessionId))
                            continue;

                        RecoverCommittedSpan(spanPath, sessionId);
                    }
                    catch(Exception ex)
                    {
                        // A failure is logged for this span only, and the loop continues with the
                        // next one.
                        m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.ERROR,
                            String.Format("GarsavikAssetsArchiver::RecoverCommittedSpans: failed to recover span {0}, leaving it untouched: {1}", sessionId, ex));
                    }
                }
            }
        }

        public bool CommitSpan(GarsavikSpanLayout layout, GarsavikSpanAssets spanAssets)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        String.Format("GarsavikAssetsArchiver::CommitSpan: storage is currently suspended, cannot commit span {0}", layout.SessionId));
                    return false;
                }

                // Both paths are named by the session Guid, so the archive directory gets the name
                // the workspace had. Directory.Move throws if that name already exists in the
                // archive root.
                String inProgressSpanPath = Path.Combine(m_InProgressPath, layout.SessionId.ToString());
                String archiveSpanPath = Path.Combine(m_ArchivePath, layout.SessionId.ToString());

                try
                {
                    // Cleaning comes first so that only the committed shape ever appears under the
                    // archive root. If cleaning or the move throws, the workspace stays in
                    // InProgress, possibly already cleaned, and false is returned.
                    CleanWorkspace(inProgressSpanPath, layout);
                    Directory.Move(inProgressSpanPath, archiveSpanPath);
                }
                catch(Exception ex)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.ERROR,
                        String.Format("GarsavikAssetsArchiver::CommitSpan: failed to move the workspace of session {0} into the archive: {1}", layout.SessionId, ex));
                    return false;
                }

                // Runs only after the directory exists at archiveSpanPath. An exception from
                // Relocate is not caught here and leaves the span moved but unindexed, which
                // RecoverCommittedSpans treats like any span missing from the index.
                spanAssets.Relocate(archiveSpanPath, layout);

                // On failure the directory is already in the archive. GetWorkspacePath then
                // refuses this session, and RecoverCommittedSpans can rebuild its entries from
                // disk.
                if(!m_AssetArchiveIndexHandle.IndexSpanAssets(spanAssets))
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.ERROR,
                        String.Format("GarsavikAssetsArchiver::CommitSpan: span {0} could not be indexed and remains available for recovery after archive storage initialization", layout.SessionId));
                    return false;
                }

                m_Logger.Log(TraceModule.THIRD_PARTIES, TraceLevel.SUCCESS,
                    String.Format("GarsavikAssetsArchiver::CommitSpan: committed span {0} with {1} video segment(s)", layout.SessionId, spanAssets.VideoSegmentCount));
                return true;
            }
        }

        public void ClipRemoved(String clipFullPath)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        "GarsavikAssetsArchiver::ClipRemoved: storage is currently suspended, cannot process clip removal for " + clipFullPath);
                    return;
                }

                // The first span holding a directory named after the removed clip is deleted.
                String clipName = Path.GetFileNameWithoutExtension(clipFullPath);

                // The match uses the file name without its extension: removing clip_07.mp4 looks
                // for a subdirectory named clip_07 directly inside each span. GetDirectories gives
                // no guaranteed order when several spans match.
                foreach(String spanPath in EnumerateCommittedSpanPaths())
                {
                    if(!Directory.Exists(Path.Combine(spanPath, clipName)))
                        continue;

                    Guid sessionId = Guid.Parse(Path.GetFileName(spanPath));
                    // DeleteSpan removes the index entries before the directory. If no span
                    // matches, the method ends without logging.
                    DeleteSpan(sessionId);
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.NOTICE,
                        String.Format("GarsavikAssetsArchiver::ClipRemoved: deleted span {0} because its source clip {1} was removed", sessionId, clipFullPath));
                    return;
                }
            }
        }

        public void DeleteSpanAsset(Guid sessionGuid)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        String.Format("GarsavikAssetsArchiver::DeleteSpanAsset: storage is currently suspended, cannot delete span asset for session guid {0}", sessionGuid));
                    return;
                }

                // Deletes the committed directory and its index entries; a workspace of the same
                // session in InProgress is not touched.
                DeleteSpan(sessionGuid);
            }
        }

        public void DeleteAsset(Guid assetGuid, Guid sessionGuid)
        {
            lock(m_Lock)
            {
                if(m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                        String.Format("GarsavikAssetsArchiver::DeleteAsset: storage is currently suspended, cannot delete asset {0} for session guid {1}", assetGuid, sessionGuid));
                }
            }
        }

        #endregion

        #region IAssetArchive

        /// <summary>
        /// Reports only the archive root, which also contains the InProgress folder. The single
        /// entry is null until a path has been set, and the getter reads the field without the
        /// lock.
        /// </summary>
        public IEnumerable<String> StoragePaths
        {
            get
            {
                // Both segments and spans are archived under the same archive root.
                return new List<String> { m_ArchivePath };
            }
        }

        public void SuspendStorage()
        {
            lock(m_Lock)
            {
                // Because the flag is set under m_Lock, it changes only between operations and
                // never while a locked member is working.
                m_IsStorageSuspended = true;
            }
        }

        public void ResumeStorage()
        {
            lock(m_Lock)
            {
                // Only clears the flag; it does not check that the paths or the index handle were
                // set.
                m_IsStorageSuspended = false;
            }
        }

        public void StorageRebase(String oldRootPath, String newRootPath)
        {
            lock(m_Lock)
            {
                // The new InProgress folder, and with it the new archive root, is created before
                // anything is moved, and it remains even if the moves below fail.
                String newArchivePath = Path.Combine(newRootPath, ARCHIVE_DIRECTORY_NAME);
                String newInProgressPath = Path.Combine(newArchivePath, IN_PROGRESS_DIRECTORY_NAME);
                Directory.CreateDirectory(newInProgressPath);

                // An empty old root means there is nothing to carry over.
                String oldInProgressPath = String.IsNullOrEmpty(oldRootPath)
                    ? null
                    : Path.Combine(oldRootPath, ARCHIVE_DIRECTORY_NAME, IN_PROGRESS_DIRECTORY_NAME);

                // Paths are compared as full paths with the trailing separator trimmed and case
                // ignored. For example, roots D:\Root and d:\root\ count as the same folder, so no
                // workspace is moved onto itself.
                if(!String.IsNullOrEmpty(oldInProgressPath) && Directory.Exists(oldInProgressPath)
                    && !String.Equals(Path.GetFullPath(oldInProgressPath).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(newInProgressPath).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    List<KeyValuePair<String, String>> movedWorkspaces = new List<KeyValuePair<String, String>>();
                    try
                    {
                        // Only workspace directories are carried over; loose files in the old
                        // InProgress folder and committed spans under the old archive root stay
                        // where they are.
                        foreach(String directoryPath in Directory.GetDirectories(oldInProgressPath))
                        {
                            String destinationPath = Path.Combine(newInProgressPath, Path.GetFileName(directoryPath));
                            // A same-named directory at the destination is deleted first.
                            // Directory.Move fails on an existing destination, and MoveDirectory
                            // falls back to copying only when the destination is absent.
                            DeleteDirectory(destinationPath);
                            MoveDirectory(directoryPath, destinationPath);
                            movedWorkspaces.Add(new KeyValuePair<String, String>(directoryPath, destinationPath));
                            m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.NOTICE,
                                "GarsavikAssetsArchiver::StorageRebase: moved workspace " + directoryPath + " to " + destinationPath);
                        }
                    }
                    catch
                    {
                        // Every workspace that already reached the new folder is moved back to its
                        // old path before the exception is rethrown, and the path fields below are
                        // left unchanged.
                        foreach(KeyValuePair<String, String> movedWorkspace in movedWorkspaces)
                            MoveDirectory(movedWorkspace.Value, movedWorkspace.Key);
                        throw;
                    }
                }

                // Assigned only after every workspace move has succeeded; the suspension flag
                // keeps its current value.
                m_ArchivePath = newArchivePath;
                m_InProgressPath = newInProgressPath;
            }
        }

        public void RebuildArchiveIndex()
        {
            // Does no index work itself; committed spans are reindexed through
            // RecoverCommittedSpans.
            m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.NOTICE,
                "GarsavikAssetsArchiver::RebuildArchiveIndex: recovery is started by GarsavikSpanAssetsGenerator after archive storage initialization");
        }

        #endregion

        #region Private

        public void Initialize(IAssetArchiveIndexHandle indexHandle, String drivePath)
        {
            lock(m_Lock)
            {
                // The handle is checked before anything else, so a null handle leaves all state
                // unchanged.
                if(indexHandle == null)
                    throw new ArgumentNullException("indexHandle");

                m_AssetArchiveIndexHandle = indexHandle;

                if(String.IsNullOrEmpty(drivePath))
                {
                    // Without a drive path, storage is suspended and the paths keep their previous
                    // values, while the handle above is still stored.
                    m_IsStorageSuspended = true;
                    return;
                }

                m_ArchivePath = Path.Combine(drivePath, ARCHIVE_DIRECTORY_NAME);
                m_InProgressPath = Path.Combine(m_ArchivePath, IN_PROGRESS_DIRECTORY_NAME);
                // CreateDirectory also creates the archive root as the parent of InProgress.
                // Storage is resumed only after both exist.
                Directory.CreateDirectory(m_InProgressPath);
                m_IsStorageSuspended = false;
            }
        }

        void DeleteSpan(Guid sessionGuid)
        {
            // Callers hold m_Lock. Index entries go first, so if the directory delete then throws,
            // the span remains on disk unindexed and a later RecoverCommittedSpans picks it up.
            m_AssetArchiveIndexHandle.UnindexSpanAssets(sessionGuid);
            DeleteDirectory(Path.Combine(m_ArchivePath, sessionGuid.ToString()));
        }

        /// <summary>
        /// Rebuilds the index of a committed span from its directory contents.
        /// A span which can no longer be described in full - no layout, a missing
        /// span metadata file or a missing or incomplete segment - is deleted.
        /// Otherwise the span signature is validated and its result recorded.
        /// </summary>
        void RecoverCommittedSpan(String spanPath, Guid sessionId)
        {
            GarsavikSpanLayout layout = GetLayout(sessionId);

            // The conditions are checked in order and stop at the first hit, so files are
            // inspected only when a layout exists. One missing segment file, or one segment not
            // complete in spanPath, is enough to delete the whole span rather than index part of
            // it.
            bool isUnrecoverable = layout == null
                || !File.Exists(Path.Combine(spanPath, layout.SpanMetadataFileName))
                || layout.Segments.Any(segment => !File.Exists(segment.Range.FullPath) || !segment.IsCompleteIn(spanPath));

            if(isUnrecoverable)
            {
                DeleteSpan(sessionId);
                m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                    String.Format("GarsavikAssetsArchiver::RecoverCommittedSpan: deleted span {0} because it can no longer be described in full", sessionId));
                return;
            }

            GarsavikSpanAssets spanAssets = GarsavikSpanAssets.BuildFromDisk(spanPath, layout);

            // Hashes come from the metadata entries of the rebuilt assets. Null hashes are
            // dropped, so the count can fall below the layout's segment count.
            SignedFileHash[] segmentHashes = spanAssets.Metadata
                .Select(metadata => metadata.SignedMetaContentHash)
                .Where(hash => hash != null)
                .ToArray();

            // The certificate is taken from the first video segment whose validation report yields
            // DER bytes. It is null when none does and is passed to the validator as is.
            byte[] certificate = spanAssets.VideoSegments
                .Select(segment => GarsavikAssetsValidator.GetCertificateDer(segment.ValidationReport))
                .FirstOrDefault(certificateCandidate => certificateCandidate != null);

            // A span can only vouch for its segments if every segment is described.
            bool spanSignatureValid = segmentHashes.Length == layout.Segments.Count
                && GarsavikAssetsValidator.ValidateGeneralSidecar(Path.Combine(spanPath, layout.SpanMetadataFileName), certificate, segmentHashes);

            // Example: in a layout of three segments where one metadata entry lacks a hash, there
            // are two hashes and 2 != 3. The sidecar is then not validated, and the span is
            // finalized and indexed with an invalid signature instead of being deleted.
            spanAssets.FinalizeSpanAssets(new GarsavikSpanMetadata(layout, spanPath, spanAssets.StartTimeUtc, spanAssets.EndTimeUtc, spanSignatureValid));
            // Every segment was already required to be complete, so cleaning here only removes
            // files and directories that do not belong to the layout.
            CleanWorkspace(spanPath, layout);

            // Clearing the session first means indexing starts from no entries for it, whatever
            // the index still held.
            m_AssetArchiveIndexHandle.UnindexSpanAssets(sessionId);

            // A failed index call leaves the cleaned span on disk; it is not deleted.
            if(!m_AssetArchiveIndexHandle.IndexSpanAssets(spanAssets))
            {
                m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.ERROR,
                    String.Format("GarsavikAssetsArchiver::RecoverCommittedSpan: span {0} could not be indexed and will be retried during a later recovery", sessionId));
                return;
            }

            m_Logger.Log(TraceModule.VIDEO_MANAGER, TraceLevel.WARNING,
                String.Format("GarsavikAssetsArchiver::RecoverCommittedSpan: rebuilt the index entries of span {0} after signature validation", sessionId));
        }

        GarsavikSpanLayout GetLayout(Guid sessionId)
        {
            // When m_RecordingSessionIndex is null, null reaches Create in place of a recording
            // session, together with the SerialNum of the system service.
            return GarsavikSpanLayout.Create(m_RecordingSessionIndex?.GetRecordingSession(sessionId), m_SystemService.SerialNum);
        }

        IEnumerable<String> EnumerateCommittedSpanPaths()
        {
            // The Guid filter skips the InProgress folder and any other directory not named by a
            // Guid. The array is read once, so callers may delete spans while iterating the
            // result.
            return Directory.GetDirectories(m_ArchivePath).Where(spanPath => Guid.TryParse(Path.GetFileName(spanPath), out _));
        }

        /// <summary>
        /// Brings a span directory to the committed shape: only the span metadata file,
        /// the directories of complete segments of the layout and, inside them, the
        /// segment video and metadata files are kept.
        /// </summary>
        static void CleanWorkspace(String workspacePath, GarsavikSpanLayout layout)
        {
            // Name matching is case-insensitive throughout. Top-level files other than the span
            // metadata file are deleted.
            foreach(String filePath in Directory.GetFiles(workspacePath))
            {
                if(!String.Equals(Path.GetFileName(filePath), layout.SpanMetadataFileName, StringComparison.OrdinalIgnoreCase))
                    File.Delete(filePath);
            }

            // A directory whose name matches no segment DirectoryName, or a matching one that is
            // not complete in workspacePath, is deleted with its contents.
            foreach(String segmentPath in Directory.GetDirectories(workspacePath))
            {
                GarsavikSegmentLayout segment = layout.Segments.FirstOrDefault(candidate =>
                    String.Equals(candidate.DirectoryName, Path.GetFileName(segmentPath), StringComparison.OrdinalIgnoreCase));

                if(segment == null || !segment.IsCompleteIn(workspacePath))
                {
                    DeleteDirectory(segmentPath);
                    continue;
                }

                // Inside a kept segment only files are filtered; any subdirectories of a segment
                // are left in place.
                foreach(String filePath in Directory.GetFiles(segmentPath))
                {
                    String fileName = Path.GetFileName(filePath);

                    if(!String.Equals(fileName, segment.VideoFileName, StringComparison.OrdinalIgnoreCase)
                        && !String.Equals(fileName, segment.MetadataFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(filePath);
                    }
                }
            }
        }

        static void MoveDirectory(String sourcePath, String destinationPath)
        {
            try
            {
                Directory.Move(sourcePath, destinationPath);
                return;
            }
            catch(IOException) when(Directory.Exists(sourcePath) && !Directory.Exists(destinationPath))
            {
                // Directory.Move cannot move to another volume, and on Linux every path has the
                // same root, so the workspace is copied and its source deleted instead.
            }

            // Copying runs only when the rename threw an IOException while the source still
            // existed and the destination did not; any other failure propagates from
            // Directory.Move.
            try
            {
                CopyDirectory(sourcePath, destinationPath);
            }
            catch
            {
                // A partial copy is removed so the destination is free again and the source
                // remains the only copy.
                DeleteDirectory(destinationPath);
                throw;
            }

            // Runs only after the full copy succeeded. If this delete throws, the workspace exists
            // at both paths.
            Directory.Delete(sourcePath, true);
        }

        static void CopyDirectory(String sourcePath, String destinationPath)
        {
            // File.Copy is called without overwrite, so a file already present at the destination
            // makes the copy throw. Subdirectories are copied recursively.
            Directory.CreateDirectory(destinationPath);
            foreach(String filePath in Directory.GetFiles(sourcePath))
                File.Copy(filePath, Path.Combine(destinationPath, Path.GetFileName(filePath)));
            foreach(String subDirectoryPath in Directory.GetDirectories(sourcePath))
                CopyDirectory(subDirectoryPath, Path.Combine(destinationPath, Path.GetFileName(subDirectoryPath)));
        }

        static void DeleteDirectory(String directoryPath)
        {
            // A missing directory is not an error, and deletion is recursive.
            if(Directory.Exists(directoryPath))
                Directory.Delete(directoryPath, true);
        }

        #endregion
    }
}
