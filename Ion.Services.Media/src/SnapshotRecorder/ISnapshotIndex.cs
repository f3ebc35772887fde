using Ion.Framework;
using System;
using System.Collections.Generic;

namespace Ion.Services.Media.SnapshotRecorder
{
    /// <summary>
    /// Index of stored snapshots: it is built or rebuilt from disk, searched, and updated on file
    /// events.
    /// </summary>
    public interface ISnapshotIndex : IArchiveIndex, IArchiveIndexSearch, IDisposable
    {
        /// <summary>
        /// IndexReady is settable, so callers can mark the index ready or not ready.
        /// </summary>
        bool IndexReady { get; set; }

        void ClearIndex();
        bool RebuildIndexFromPath(string path);

        /// <summary>
        /// Controls whether a saved copy of the index may be used.
        /// </summary>
        bool AllowPersistedIndexCache { get; set; }

        /// <summary>
        /// Returns the archive size of one input as a long.
        /// </summary>
        long GetInputArchiveSize(string inputName);

        // Find a specific snapshot by file path.
        string SnapshotFileExist(string path);

        // Search for matching files
        string QueryAvailableSnapshotByFile(string searchPattern);

        // Check if the archive contains a snapshot.
        bool ContainsSnapshot(string filePath);

        // Enumerate all snapshots currently in the index.
        IEnumerable<IArchiveEntry> EnumerateSnapshots();

        List<string> QueryAvailableSnapshotByFilePattern(string searchPattern);

        /// <summary>
        /// The wildcards select units and inputs; allowLocked decides whether locked files count.
        /// </summary>
        List<SnapshotInputDateFile> QueryNewestSnapshotForInput(string unitWildcard, string inputWildcard, bool allowLocked, bool includeFilePath);

        string[] QuerySnapshotForInputs();

        /// <summary>
        /// Writes the pending index state at once, without waiting.
        /// </summary>
        void ForceCommitIndex();

        /* Create */

        // Report the creation of an snapshot file to the index.
        bool OnFileCreated(string filePath, DateTime startTime, LockState lockState, bool isEndOfSession);
        /// <summary>
        /// Overload that takes the file split into base path, input, day and FileInfo.
        /// </summary>
        bool OnFileCreated(string basePath, string inputName, DateTime day, System.IO.FileInfo file, DateTime startTime, LockState lockState, bool isEndOfSession);

        /* Update */

        bool OnFileResync(string filePath);

        /// <summary>
        /// Both overloads update the user lock state of one file.
        /// </summary>
        bool OnFileUserLockUpdated(string filePath, LockState lockState);
        bool OnFileUserLockUpdated(string basePath, string inputName, DateTime day, System.IO.FileInfo file, LockState lockState);

        void DebugPrintIndex(bool dumpFiles);
        void DebugPrintRebuildProfiling(bool final);

        bool LogsActive { get; set; }
    }
}
