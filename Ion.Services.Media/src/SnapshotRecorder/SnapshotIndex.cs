/*
 * Keeps an in-memory index of snapshot JPEG files as a four-level tree: archive base path, then
 * input, then UTC day, then files keyed by start time, with the tree guarded by one lock object.
 * Base paths are added when a recording storage registers, when its configuration changes or when
 * the active snapshot archive changes; each path is loaded from per-day index.cache files,
 * reconciled against the files on disk, and rescanned file by file where no usable cache exists.
 * OnFileCreated, OnFileResync, lock updates and removals keep the tree current, and each marks the
 * touched day as not persisted. PersistIndexCache writes those days back, both from a timer and
 * after creations and lock updates, and prunes days and inputs that have become empty. File paths
 * are mapped back to tree keys by ParseArchiveFilePath, which expects base/input/day/file.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

#endregion

namespace Ion.Services.Media.SnapshotRecorder
{
    /// <summary>
    /// Class to manage snapshot archive index.
    /// </summary>
    public class SnapshotIndex : ISnapshotIndex, IArchiveIndex, IArchiveIndexSearch, IDisposable, IRecordingStorageHandler
    {
        #region Private Declarations

        /// <summary>
        /// Name of the per-day cache file that PersistIndexCache writes into each day directory and
        /// LoadIndexCache reads back when a base path is scanned.
        /// </summary>
        const string INDEXCACHE_NAME = "index.cache";
        /// <summary>
        /// These are the due time and period, in milliseconds, of m_PersistTimer. The first
        /// timer-driven persist runs 60000 ms after construction, and later ones follow every
        /// 120000 ms.
        /// </summary>
        const int INDEXCACHE_PERSIST_START = 60000;
        const int INDEXCACHE_PERSIST_INTERVAL = 120000;

        /// <summary>
        /// Holds the most recently constructed instance. Every constructor call overwrites it, so
        /// GetInstance returns the last instance built, whether or not GetInstance created it.
        /// </summary>
        static SnapshotIndex s_SnapshotIndex;

        /// <summary>
        /// Root of the index tree, keyed by base path exactly as the string was given. Each
        /// SnapshotStorage holds its inputs keyed by lowercase name, each input holds a dateline
        /// keyed by UTC day, and each day holds a SortedList of files keyed by start time.
        /// </summary>
        readonly SortedList<String, SnapshotStorage> m_StorageList = new SortedList<string, SnapshotStorage>();

        /// <summary>
        /// Set by RegisterRecordingStorage only while it is null, and cleared again by
        /// UnregisterRecordingStorage. The configuration handlers read their archive profiles
        /// through it.
        /// </summary>
        IRecordingStorage m_RecordingStorage;

        /// <summary>
        /// Used only as the target of C# lock statements, which means Monitor and not the Mutex
        /// wait and release calls. Monitor is reentrant on the same thread, so locked methods can
        /// call other locked ones, for example OnFileCreated calling PersistIndexCache, which calls
        /// SnapshotFileExist.
        /// </summary>
        readonly Mutex m_IndexLock = new Mutex();

        /// <summary>
        /// Gates EnumerateSnapshots and ContainsSnapshot, which throw InvalidOperationException
        /// while it is false. ClearIndex resets it, and only the IndexReady setter sets it to true,
        /// so an outside caller must mark the index ready after a rebuild.
        /// </summary>
        bool m_IndexReady;

        /// <summary>
        /// When false, PersistIndexCache returns at once, which also skips its pruning of empty
        /// days. LoadIndexCache then leaves a cache file that failed to load on disk instead of
        /// deleting it.
        /// </summary>
        bool m_PersistIndexCache = true;

        /// <summary>
        /// The timer callback runs on a thread-pool thread, at the same time as other callers.
        /// PersistIndexCache takes the index lock before it walks the tree.
        /// </summary>
        readonly Timer m_PersistTimer;

        readonly ILogger m_Logger;
        /// <summary>
        /// Only gates the verbose start and end messages written by PersistIndexCache.
        /// </summary>
        bool m_LogsActive;

        #endregion

        #region Public Constructor

        /// <summary>
        /// Constructor for snapshot index.
        /// </summary>
        public SnapshotIndex()
        {
            // The timer starts counting at construction, before any storage is registered. While
            // the tree is empty, a persist pass walks nothing and writes nothing.
            m_PersistTimer = new Timer(PersistIndexCache, null, INDEXCACHE_PERSIST_START, INDEXCACHE_PERSIST_INTERVAL);
            m_Logger = IonLogger.GetInstance();
            // Publishes this instance for GetInstance, replacing any instance published earlier.
            s_SnapshotIndex = this;
        }

        /// <summary>
        /// Creates an instance on first use if none has been constructed yet. Any direct
        /// construction afterwards replaces what this method returns.
        /// </summary>
        public static ISnapshotIndex GetInstance()
        {
            if (s_SnapshotIndex == null)
            {
                s_SnapshotIndex = new SnapshotIndex();
            }
            return s_SnapshotIndex;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Makes Dispose idempotent. The timer is the only resource released.
        /// </summary>
        bool m_DisposedValue = false; // To detect redundant calls

        /// <summary>
        /// With disposing false, nothing managed is touched and only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_DisposedValue)
            {
                if (disposing)
                {
                    // *** Release the timer *** 
                    m_PersistTimer.Dispose();
                }

                // *** Prevent the method of being called twice *** 
                m_DisposedValue = true;
            }
        }

        /// <summary>
        /// Releases the resources used by the snapshot index.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region IArchiveIndex implementation

        /// <summary>
        /// Register recording storage to share it across all instances.
        /// </summary>
        /// <param name="recordingStorage">Recording storage to register.</param>
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            // Registration and the rescan of every profile both run under the index lock, so other
            // callers wait until all base paths have been loaded.
            lock (m_IndexLock)
            {
                // Only the first storage is kept and subscribed to. A different storage passed
                // later is not stored, but the profiles of the storage already kept are rescanned
                // in either case.
                if (m_RecordingStorage == null)
                {
                    m_RecordingStorage = recordingStorage;
                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged += ArchiveConfiguration_OnArchiveConfigurationChanged;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;
                }

                // Updating base path
                foreach (ArchiveProfile profile in m_RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                {
                    // Because updateIndex is true, each path is rescanned by RebuildIndexFromPath
                    // even if it is already in the tree. Re-registering therefore reloads the
                    // caches and resyncs any day directories that lack one.
                    AddArchiveBasePath(profile.ArchiveBasePath, true);
                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "SnapshotIndex: Add archive path to {0}", profile.ArchiveBasePath);
                }
            }
        }

        /// <summary>
        /// Unregister recording Storage to share it across all instances.
        /// </summary>
        /// <param name="recordingStorage">Recording storage to unregister</param>
        public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (m_IndexLock)
            {
                // Only the registered storage can unregister. Any other instance passed in is
                // ignored.
                if (m_RecordingStorage == recordingStorage)
                {
                    // Empties the tree and drops IndexReady before unsubscribing. Queries that
                    // need readiness then fail until a new registration rebuilds the tree and
                    // IndexReady is set again.
                    ClearIndex();
                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged -= ArchiveConfiguration_OnArchiveConfigurationChanged;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged -= ArchiveConfiguration_OnActiveArchiveChanged;
                    m_RecordingStorage = null;
                }
            }
        }

        /// <summary>
        /// Adds only the newly active snapshot profile's path, without clearing the tree first.
        /// Changes for other recorder types are ignored.
        /// </summary>
        void ArchiveConfiguration_OnActiveArchiveChanged(Ion.Framework.RecorderType recorderType)
        {
            lock (m_IndexLock)
            {
                // The null check on ActiveArchiveProfile keeps the handler from dereferencing a
                // profile that has not been set.
                if ((recorderType == Ion.Framework.RecorderType.Snapshot) && (m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile != null))
                {
                    AddArchiveBasePath(m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, true);
                    m_Logger.Log(TraceModule.MEDIA_VIDEORECORDER, TraceLevel.TRACE_INFO, "SnapshotIndex: Add archive path to {0}", m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath);
                }
            }
        }

        /// <summary>
        /// Runs for any recorder type. The whole tree is cleared and rebuilt from all profiles, and
        /// the index lock is held for the entire rescan.
        /// </summary>
        void ArchiveConfiguration_OnArchiveConfigurationChanged(Ion.Framework.RecorderType recorderType)
        {
            lock (m_IndexLock)
            {
                ClearIndex();

                // Updating base path
                foreach (ArchiveProfile profile in m_RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                {
                    AddArchiveBasePath(profile.ArchiveBasePath, true);
                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "SnapshotIndex: Add archive path to {0}", profile.ArchiveBasePath);
                }
            }
        }

        /// <summary>
        /// Clear the index in memory.
        /// </summary>
        public void ClearIndex()
        {
            // The flag is dropped before the lock is taken, so a reader that is already waiting
            // for the lock sees the index as not ready once it gets in.
            m_IndexReady = false;
            lock (m_IndexLock)
            {
                m_StorageList.Clear();
            }
        }

        /// <summary>
        /// Returns true when the path was newly added and no rescan was asked for. With updateIndex
        /// true, the result is the rescan's result, whether the path was new or not. A null path
        /// returns false.
        /// </summary>
        bool AddArchiveBasePath(string path, bool updateIndex)
        {
            bool result = false;
            if (path != null)
            {
                lock (m_IndexLock)
                {
                    // Keys compare as whole strings, so the same folder written with and without a
                    // trailing separator becomes two separate storages.
                    if (!m_StorageList.ContainsKey(path))
                    {
                        m_StorageList.Add(path, new SnapshotStorage(path));
                        result = true;
                    }
                }

                // The rescan sits outside this method's own lock block. The callers shown here
                // already hold the index lock, so the rescan still runs under it.
                if (updateIndex)
                {
                    result = RebuildIndexFromPath(path);
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuild the index from a given archive base path.
        /// </summary>
        /// <param name="path">Path to scan to rebuild index.</param>
        /// <returns>True or False if rebuild was successful.</returns>
        public bool RebuildIndexFromPath(string path)
        {
            // Returns true only when the directory exists and the scan finishes without an
            // exception. A missing directory gives false, but the persist step below still runs.
            bool result = false;
            try
            {
                DateTime start = DateTime.Now;

                DirectoryInfo basePath = new DirectoryInfo(path);

                if (basePath.Exists)
                {
                    List<string> missingIndexList;

                    // Loads every day that has a readable cache and reconciles it with the files
                    // on disk. Day directories with no usable cache are collected into
                    // missingIndexList for a file-by-file rebuild.
                    LoadIndexCache(basePath, out missingIndexList);

                    // Days with a missing cache are rebuilt one file at a time through
                    // OnFileResync. On Unix the file list comes from running find; elsewhere it
                    // comes from DirectoryInfo.
                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        foreach (var missingIndex in missingIndexList)
                        {
                            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Rebuilding missing/corrupt index cache for: {0}", missingIndex);
                            // The location of the find executable depends on the board family that
                            // BoardInfoWrapper reports.
                            string location = "/usr/bin/find";
                            if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.SECURT3)
                            {
                                location = "/system/bin/find";
                            }
                            // Wraps the directory in single quotes for the shell and turns each
                            // embedded quote into the sequence close quote, escaped quote, reopen
                            // quote. Example: /a/it's becomes '/a/it'\''s'.
                            string quotedDirectory = "'" + missingIndex.Replace("'", "'\\''") + "'";
                            var files = LinuxHelper.ExecuteLinuxCommand(location + " " + quotedDirectory + "/*.jpg").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string file in files)
                            {
                                // Each listed path is parsed, dated from its own name and indexed.
                                // A path that parses but has a badly formed name is deleted by
                                // OnFileResync.
                                OnFileResync(file);
                            }
                        }
                    }
                    else
                    {
                        foreach (string missingIndex in missingIndexList)
                        {
                            DirectoryInfo day = new DirectoryInfo(missingIndex);
                            // GetFiles lists only the top level of the day directory. The
                            // extension check is an exact, case-sensitive match, so a file ending
                            // in .JPG is not resynced here.
                            foreach (FileInfo jpeg in day.GetFiles())
                            {
                                if (jpeg.Extension == ".jpg")
                                {
                                    OnFileResync(jpeg.FullName);
                                }
                            }
                        }
                    }
                    result = true;
                }
                // Writes back every day touched by the load and the resync, because
                // AddDatelineFromCache and OnFileCreated both mark days as not persisted.
                PersistIndexCache(null);

                DateTime end = DateTime.Now;
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Index rebuild time: {0}.", end - start);
            }
            catch (Exception ex)
            {
                // An exception from any stage, such as listing directories, running find or
                // resyncing a file, ends the scan early and returns false. Days already loaded
                // stay in the tree.
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_ERROR, "Unhandled exception while rebuilding archive index from path {0}.", path);
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, ex);
            }
            return result;
        }

        /// <summary>
        /// Gets the archives base path associated to the archive index.
        /// </summary>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public List<string> ArchiveBasePathList
        {
            get
            {
                // Builds a copy of the keys while holding the lock, so callers can iterate the
                // result without holding the lock. The copy follows the sorted key order.
                List<string> results = new List<string>();
                lock (m_IndexLock)
                {
                    foreach (string path in m_StorageList.Keys)
                    {
                        results.Add(path);
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Flag indicating if index is allow to be persisted as a cache.
        /// </summary>
        public bool AllowPersistedIndexCache
        {
            // Read by PersistIndexCache on each pass and by LoadIndexCache when a cache file fails
            // to load. A change takes effect on the next use.
            get
            {
                return m_PersistIndexCache;
            }
            set
            {
                m_PersistIndexCache = value;
            }
        }

        /// <summary>
        /// Get size of archive associated to an input.
        /// </summary>
        /// <param name="inputName">Input name to get disk usage.</param>
        /// <returns>Number of bytes used by input in archive.</returns>
        public long GetInputArchiveSize(string inputName)
        {
            // Input names compare case-insensitively, and a null or empty name returns 0. Inside
            // each storage the first matching input is summed and the inner loop stops, so an
            // input held under several base paths is summed across all of them. Example: files of
            // 100, 200 and 50 bytes give 350.
            long result = 0;
            if (string.IsNullOrEmpty(inputName))
                return 0;

            lock (m_IndexLock)
            {
                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                    {
                        if (!string.Equals(snapshotInput.InputName, inputName, StringComparison.OrdinalIgnoreCase))
                            continue;

                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            foreach (SnapshotInputDateFile file in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                result += file.FileSize;
                            }
                        }
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Check if file exist in base path (TEMPORARY)
        /// </summary>
        public string SnapshotFileExist(string path)
        {
            // Stays null unless a path segment starting with videoinput_ is found.
            string new_path = null;

            // workaround to be able to export snapshot files archive as generated by old snapshot encoder based on startbit decoding
            string[] pathChunks = path.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            // The first segment starting with videoinput_ is rewritten to its alternate spelling.
            // A segment with a dash loses the dash and everything after it, and a segment without
            // one gets -0 appended. Example: videoinput_1-0 becomes videoinput_1, and videoinput_1
            // becomes videoinput_1-0.
            for (int i = 0; i < pathChunks.Length; i++)
            {
                if (pathChunks[i].StartsWith("videoinput_"))
                {
                    var occurence = pathChunks[i].IndexOf('-');
                    if (-1 != occurence)
                    {
                        // string.Replace rewrites every occurrence of the segment's text anywhere
                        // in the path, not only the segment itself.
                        new_path = path.Replace(pathChunks[i], pathChunks[i].Remove(occurence));
                        break;
                    }
                    else
                    {
                        new_path = path.Replace(pathChunks[i], pathChunks[i] + "-0");
                        break;
                    }
                }
            }
            // end of snapshot file export workaround

            if (Path.IsPathRooted(path))
            {
                // For a rooted path the original spelling is tried first, then the alternate, and
                // either may be a file or a directory. This is what lets PersistIndexCache use the
                // method for day directories. File.Exists and Directory.Exists return false for
                // null, so a missing alternate simply falls through.
                if (File.Exists(path) || Directory.Exists(path)) return path;
                if (File.Exists(new_path) || Directory.Exists(new_path)) return new_path;
            }
            else
            {
                // A relative path is tried against each base path in turn and only as a file. The
                // relative form that matched is returned, not the combined full path.
                foreach (string archivePath in ArchiveBasePathList)
                {
                    if (File.Exists(Path.Combine(archivePath, path))) return path;
                    if (new_path != null && File.Exists(Path.Combine(archivePath, new_path))) return new_path;
                }
            }
            // Returns null when neither spelling exists, including when a rooted path exists only
            // as neither file nor directory.
            return null;
        }

        /// <summary>
        /// Query archive index for availability of snapshot by file
        /// </summary>
        /// <param name="searchPattern">File pattern to search for</param>
        /// <returns>Full path of file if found, null otherwise.</returns>
        public string QueryAvailableSnapshotByFile(string searchPattern)
        {
            // The found flag carries the innermost break out through all four nested loops.
            bool found = false;
            string path = null;

            lock (m_IndexLock)
            {
                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                    {
                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            foreach (SnapshotInputDateFile snapshotInputDateFile in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                // This is an exact, case-insensitive match on the file name alone,
                                // not a wildcard match. The first hit in tree order wins.
                                if (string.Compare(snapshotInputDateFile.File, searchPattern, true) == 0)
                                {
                                    // The full path is rebuilt as the input's storage path, then
                                    // the start date as yyyy-MM-dd, then the file name. Since
                                    // Start is UTC, the folder is the UTC day, which matches how
                                    // days are keyed.
                                    path = Path.Combine(Path.Combine(snapshotInput.StoragePath, snapshotInputDateFile.Start.ToString("yyyy-MM-dd")), snapshotInputDateFile.File);
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                            {
                                break;
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
            return path;
        }
        #endregion

        #region ISnapshotIndex implementation

        /// <summary>
        /// Enumerates all archive entries indexed in alphabetical order order by ascending order.
        /// </summary>
        /// <remarks>
        /// Note that this call can be very heavy as this will load the file registry for all date lines and files.
        /// </remarks>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public IEnumerable<IArchiveEntry> EnumerateSnapshots()
        {
            // The input and day pairs are captured first so that the lock is never held across a
            // yield return.
            KeyValuePair<String, DateTime>[] dayDays;

            lock (m_IndexLock)
            {
                if (!m_IndexReady)
                {
                    throw new InvalidOperationException("Snapshot index is unavailable.");
                }
                // Flattens the inputs of every storage into pairs of input name and day. Distinct
                // merges the same pair found under several base paths, so each day is visited once
                // and its files are gathered from every storage. Order follows storage, then
                // input, then day, keeping the first occurrence of each pair.
                dayDays = m_StorageList.Values.SelectMany(storage => storage.SnapshotInputList.Values).SelectMany(input => input.SnapshotDateline.Keys.Select(day => new KeyValuePair<String, DateTime>(input.InputName, day))).Distinct().ToArray();
            }

            // One day at the time.
            foreach (var inputAndDay in dayDays)
            {
                // Each day gets a fresh list and its own short lock, so at most one day's entries
                // are held in memory at a time.
                var results = new List<IArchiveEntry>();

                lock (m_IndexLock)
                {
                    // Check if index is ready
                    if (!m_IndexReady)
                    {
                        // Readiness is checked again for every day, because the lock is released
                        // between days. A ClearIndex during enumeration makes the next MoveNext
                        // throw.
                        throw new InvalidOperationException("Snapshot index is unavailable.");
                    }

                    // First pass, gather results.
                    foreach (var storage in m_StorageList.Values)
                    {
                        SnapshotInput input;
                        SnapshotInputDate day;
                        // A pair may have vanished since the first pass, for example after pruning
                        // or removal. In that case this storage adds nothing for it.
                        if (storage.SnapshotInputList.TryGetValue(inputAndDay.Key, out input) && input.SnapshotDateline.TryGetValue(inputAndDay.Value, out day))
                        {
                            foreach (var file in day.SnapshotDateFiles.Values)
                            {
                                // Discard still opened files (in write operation)
                                if (file.End == DateTime.MinValue) continue;

                                // The clone is taken under the lock, its DirectoryPath is set to
                                // the day's folder, and it is queued for the yield pass.
                                var result = file.Clone();
                                result.DirectoryPath = day.StoragePath;
                                results.Add(result);
                            }
                        }
                    }
                }

                // Second pass, return results.
                foreach (var result in results)
                {
                    // Results are yielded after the lock is released, so a slow consumer does not
                    // block writers.
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Check if the index contains a specific snapshot.
        /// </summary>
        /// <param name="filePath">File path of the snapshot to find.</param>
        /// <returns>True or False if found.</returns>
        public bool ContainsSnapshot(string filePath)
        {
            string basePath;
            string inputName;
            DateTime day;
            FileInfo file;

            lock (m_IndexLock)
            {
                if (!m_IndexReady)
                {
                    throw new InvalidOperationException("Snapshot index is unavailable.");
                }
                // The path is normalized with GetFullPath before parsing, so a relative path
                // resolves against the process's current directory. An empty path, or one not
                // shaped as base/input/day/file under a known base path, throws ArgumentException
                // rather than returning false.
                if (string.IsNullOrEmpty(filePath) || !ParseArchiveFilePath(Path.GetFullPath(filePath), out basePath, out inputName, out day, out file))
                {
                    throw new ArgumentException("The snapshot path cannot be resolved in the archive.", "filePath");
                }
                SnapshotStorage storage;
                SnapshotInput input;
                SnapshotInputDate date;
                // The lookup chain is base path key, then lowercase input, then parsed day, then a
                // file with the same name whose combined full path equals the requested one,
                // ignoring case. A path under the inprogress folder parses to day MinValue, so it
                // is found only if such a day exists.
                return m_StorageList.TryGetValue(basePath, out storage) && storage.SnapshotInputList.TryGetValue(inputName.ToLowerInvariant(), out input) && input.SnapshotDateline.TryGetValue(day, out date) && date.SnapshotDateFiles.Values.Any(snapshot => string.Equals(snapshot.File, file.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(Path.GetFullPath(Path.Combine(date.StoragePath, snapshot.File)), file.FullName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Query available snapshot from file pattern.
        /// </summary>
        /// <param name="searchPattern"></param>
        /// <returns>List of available file path.</returns>
        public List<string> QueryAvailableSnapshotByFilePattern(string searchPattern)
        {
            List<string> fileList = new List<string>();

            lock (m_IndexLock)
            {
                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    // This scans the disk, not the index. Each base path is searched recursively
                    // with the pattern, so the results can include files that were never indexed,
                    // and the lock is held for the whole scan.
                    fileList.AddRange(Directory.GetFiles(storage.StoragePath, searchPattern, SearchOption.AllDirectories));
                }
            }
            return fileList;
        }

        /// <summary>
        /// Gets the full path of an archive entry indexed by the archive index.
        /// </summary>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public string GetEntryFullPath(IArchiveEntry archiveEntry)
        {
            // The as cast leaves entry null for any IArchiveEntry that is not a
            // SnapshotInputDateFile.
            var entry = archiveEntry as SnapshotInputDateFile;
            lock (m_IndexLock)
            {
                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    // The first storage that holds the input and the entry's day decides the
                    // result. Later storages are not tried, even if the file check below fails.
                    if (storage.SnapshotInputList.ContainsKey(entry.Input))
                    {
                        SnapshotInput input = storage.SnapshotInputList[entry.Input];
                        if (input != null)
                        {
                            // The day key is Start.Date, which lines up with the tree's UTC day
                            // keys because indexed starts are UTC.
                            DateTime day = entry.Start.Date;
                            if (input.SnapshotDateline.ContainsKey(day) && input.SnapshotDateline[day] != null)
                            {
                                // As a side effect, the caller's entry gets its DirectoryPath
                                // overwritten.
                                entry.DirectoryPath = Path.Combine(input.StoragePath, entry.Start.ToString("yyyy-MM-dd"));
                                // An existence check on disk decides the result. A stale entry
                                // whose file is gone gives null, and a file stored under the
                                // alternate videoinput_ spelling returns that spelling.
                                return SnapshotFileExist(Path.Combine(entry.DirectoryPath, entry.File));
                            }
                        }
                    }
                }
            }
            // Returns null when no storage holds the entry's input and day.
            return null;
        }

        #region Internal query methods for EDVR

        /// <summary>
        /// Query available snapshot from given criteria.
        /// </summary>
        internal List<IArchiveEntry> QueryAvailableSnapshotInternal(string[] inputs, DateTime start, DateTime end, bool includeFilePath)
        {
            var perf = IonStopWatch.StartNew("QueryAvailableSnapshotInternal");

            // Bounds passed as MinValue or MaxValue keep their meaning as open ends. Other bounds
            // are converted to UTC to match the UTC Start keys, and a bound of kind Unspecified is
            // treated as local time by ToUniversalTime.
            if (start != DateTime.MinValue)
            {
                start = start.ToUniversalTime();
            }
            if (end != DateTime.MaxValue)
            {
                end = end.ToUniversalTime();
            }

            List<IArchiveEntry> fileList = new List<IArchiveEntry>();

            // The day bounds let whole days be skipped. Files inside a day are then checked
            // against the exact bounds.
            DateTime startDay = start.Date;
            DateTime endDay = end.Date;

            lock (m_IndexLock)
            {
                // Names are looked up exactly as given. The keys are lowercase, so a mixed-case
                // name passed without a wildcard finds nothing.
                foreach (string input in inputs)
                {
                    foreach (SnapshotStorage storage in m_StorageList.Values)
                    {
                        if (storage.SnapshotInputList.ContainsKey(input))
                        {
                            SnapshotInput snapshotInput = storage.SnapshotInputList[input];
                            foreach (DateTime day in snapshotInput.SnapshotDateline.Keys)
                            {
                                // Both ends of the day range are inclusive.
                                if (day >= startDay && day <= endDay)
                                {
                                    SnapshotInputDate snapshotInputDate = snapshotInput.SnapshotDateline[day];
                                    foreach (DateTime startDate in snapshotInputDate.SnapshotDateFiles.Keys)
                                    {
                                        SnapshotInputDateFile file = snapshotInputDate.SnapshotDateFiles[startDate];

                                        // Filter out all file not in our time criteria.
                                        if (file.Start < start || file.Start > end) continue;

                                        // Discard still opened files (in write operation)
                                        if (file.End == DateTime.MinValue) continue;

                                        var result = file.Clone();
                                        if (includeFilePath)
                                        {
                                            result.DirectoryPath = Path.Combine(snapshotInput.StoragePath, snapshotInputDate.Date.ToString("yyyy-MM-dd"));
                                        }
                                        fileList.Add(result);
                                    }
                                }
                                else if (day > end)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // With more than one storage, results from different base paths come out interleaved,
            // so they are re-sorted by input and then by start. With one storage, the list is
            // already grouped by input in argument order, then by day and start.
            if (m_StorageList.Values.Count > 1)
            {
                // The cast holds because every result is a clone of a SnapshotInputDateFile.
                return fileList.OrderBy(sidf => ((SnapshotInputDateFile) sidf).Input).ThenBy(sidf => sidf.Start).ToList();
            }
            perf.Stop(String.Format("Start: {0} - End: {1}", start.ToString("yyyy-MM-ddTHH.mm.ss.fff"), end.ToString("yyyy-MM-ddTHH.mm.ss.fff")));
            return fileList;
        }

        /// <summary>
        /// Find the oldest snapshots for a given input.
        /// </summary>
        internal List<IArchiveEntry> QueryOldestSnapshotForInputInternal(string[] inputs, bool allowLocked, bool includeFilePath)
        {
            List<IArchiveEntry> fileList = new List<IArchiveEntry>();
            lock (m_IndexLock)
            {
                foreach (string input in inputs)
                {
                    // Index keys are lowercase, so the name is lowercased before the lookup.
                    string wildcardInput = input.ToLower();
                    bool exit = false;
                    // Because exit is never reset, each storage holding the input adds at most one
                    // entry, and the day loop of a later storage stops after its first day whether
                    // or not that day added anything.
                    foreach (SnapshotStorage storage in m_StorageList.Values)
                    {
                        if (storage.SnapshotInputList.ContainsKey(wildcardInput))
                        {
                            SnapshotInput snapshotInput = storage.SnapshotInputList[wildcardInput];
                            // Days and files are visited in ascending order, so the first eligible
                            // file is the oldest one in this storage.
                            foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                            {
                                foreach (SnapshotInputDateFile snapshotInputDateFile in snapshotInputDate.SnapshotDateFiles.Values)
                                {
                                    // With allowLocked true, any lock state is accepted. Otherwise
                                    // only entries whose state equals Unlocked qualify, which
                                    // excludes both user-locked and recorder-locked files.
                                    if (snapshotInputDateFile.LockState == LockState.Unlocked || allowLocked)
                                    {
                                        var result = snapshotInputDateFile.Clone();
                                        if (includeFilePath)
                                        {
                                            result.DirectoryPath = Path.Combine(snapshotInput.StoragePath, snapshotInputDate.Date.ToString("yyyy-MM-dd"));
                                        }
                                        fileList.Add(result);
                                        exit = true;
                                        break;
                                    }
                                }
                                if (exit)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Queries for newest snapshot for an input.
        /// </summary>
        /// <param name="unitWildcard">The unit wildcard.</param>
        /// <param name="inputWildcard">The input wildcard.</param>
        /// <param name="allowLocked">if set to <c>true</c> [allow locked].</param>
        /// <param name="includeFilePath">if set to <c>true</c> [include file path].</param>
        /// <returns></returns>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public List<SnapshotInputDateFile> QueryNewestSnapshotForInput(string unitWildcard, string inputWildcard, bool allowLocked, bool includeFilePath)
        {
            // An empty or "*" wildcard widens the query to every videoinput input in the index.
            if (String.IsNullOrEmpty(inputWildcard) || inputWildcard == "*")
            {
                inputWildcard = @"videoinput_*:*";
            }
            string[] inputs = ExpandInputWildcards(inputWildcard);
            return QueryNewestSnapshotForInputInternal(inputs, allowLocked, includeFilePath);
        }

        /// <summary>
        /// Queries for newest snapshot for an input (Internal).
        /// </summary>
        internal List<SnapshotInputDateFile> QueryNewestSnapshotForInputInternal(string[] inputs, bool allowLocked, bool includeFilePath)
        {
            List<SnapshotInputDateFile> fileList = new List<SnapshotInputDateFile>();
            lock (m_IndexLock)
            {
                foreach (string input in inputs)
                {
                    // Index keys are lowercase, so the name is lowercased before the lookup.
                    string wildcardInput = input.ToLower();
                    bool exit = false;
                    SnapshotInput bestSnapshotInput = null;
                    SnapshotInputDate bestSnapshotInputDate = null;
                    SnapshotInputDateFile bestSnapshotInputDateFile = null;
                    foreach (SnapshotStorage storage in m_StorageList.Values)
                    {
                        if (storage.SnapshotInputList.ContainsKey(wildcardInput))
                        {
                            SnapshotInput snapshotInput = storage.SnapshotInputList[wildcardInput];
                            foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                            {
                                foreach (SnapshotInputDateFile snapshotInputDateFile in snapshotInputDate.SnapshotDateFiles.Values)
                                {
                                    if (snapshotInputDateFile.LockState == LockState.Unlocked || allowLocked)
                                    {
                                        // Newest means the latest End, compared strictly. On a tie
                                        // the candidate seen first is kept, meaning the earlier
                                        // storage, day and start. Unlike the oldest query, this
                                        // keeps a single winner per input across all storages.
                                        if (bestSnapshotInputDate == null || snapshotInputDateFile.End > bestSnapshotInputDateFile.End)
                                        {
                                            bestSnapshotInput = snapshotInput;
                                            bestSnapshotInputDate = snapshotInputDate;
                                            bestSnapshotInputDateFile = snapshotInputDateFile;
                                            // Here exit only records that some candidate was found
                                            // for this input.
                                            exit = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (exit)
                    {
                        // The winning entry is cloned, so setting DirectoryPath leaves the indexed
                        // entry unchanged.
                        var result = bestSnapshotInputDateFile.Clone();
                        if (includeFilePath)
                        {
                            result.DirectoryPath = Path.Combine(bestSnapshotInput.StoragePath, bestSnapshotInputDate.Date.ToString("yyyy-MM-dd"));
                        }
                        fileList.Add(result);
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Query snapshot input indexed in archive.
        /// </summary>
        public string[] QuerySnapshotForInputs()
        {
            // Lists every indexed input whose name follows the videoinput_ pattern, with
            // duplicates across base paths merged.
            return ExpandInputWildcards(@"videoinput_*:*");
        }

        /// <summary>
        /// A pattern with * is split on _ and : into tokens, so videoinput_*:* gives videoinput, *,
        /// *. Tokens 1 and 2 must each equal the input's token or be *, and token 0 is not
        /// compared. Example: videoinput_2:* matches videoinput_2:0 and videoinput_2:1 but not
        /// videoinput_12:0. A pattern without * is returned unchanged, even if that input is not
        /// indexed.
        /// </summary>
        internal string[] ExpandInputWildcards(string wildcardInput)
        {
            if (String.IsNullOrEmpty(wildcardInput))
            {
                // A null or empty wildcard throws a plain Exception.
                throw new Exception("Invalid wildcard, cannot expand.");
            }

            List<string> inputNames = new List<string>();
            if (wildcardInput.Contains("*"))
            {
                string[] wInputTokens = wildcardInput.Split(new char[] { '_', ':' });
                lock (m_IndexLock)
                {
                    foreach (SnapshotStorage storage in m_StorageList.Values)
                    {
                        foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                        {
                            string[] inputTokens = snapshotInput.InputName.Split(new char[] { '_', ':' });
                            // Token comparison is case-sensitive against the lowercase names held
                            // in the index.
                            if (wInputTokens[1] == inputTokens[1] || wInputTokens[1] == "*")
                            {
                                if (wInputTokens[2] == inputTokens[2] || wInputTokens[2] == "*")
                                {
                                    // The Contains check removes names indexed under several base
                                    // paths, keeping first-seen order.
                                    if (!inputNames.Contains(snapshotInput.InputName))
                                    {
                                        inputNames.Add(snapshotInput.InputName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                inputNames.Add(wildcardInput);
            }
            return inputNames.ToArray();
        }
        #endregion

        /// <summary>
        /// Force commit index.
        /// </summary>
        public void ForceCommitIndex()
        {
            // Persists right away instead of waiting for the timer. It still does nothing while
            // AllowPersistedIndexCache is false.
            PersistIndexCache(null);
        }

        /// <summary>
        /// Handle file created event.
        /// </summary>
        public bool OnFileCreated(string filePath, DateTime startTime, LockState lockState, bool isEndOfSession)
        {
            bool result = false;

            DateTime day = DateTime.MinValue;

            // The start is converted to UTC before its date is used as a fallback day. A file
            // under the inprogress folder, which leaves day at MinValue, is therefore filed under
            // the UTC date of its start.
            startTime = startTime.ToUniversalTime();

            string basePath;
            string inputName;
            FileInfo file;

            // Fails for a path outside any known base path or not shaped as input/day/file. In
            // that case nothing is indexed and no event is fired.
            result = ParseArchiveFilePath(filePath, out basePath, out inputName, out day, out file);
            if (result)
            {
                if (day == DateTime.MinValue)
                {
                    day = startTime.Date;
                }
                // Completing event data fixup
                result = OnFileCreated(basePath, inputName, day, new FileInfo(filePath), startTime, lockState, isEndOfSession);
            }
            return result;
        }

        /// <summary>
        /// Handle file created event.
        /// </summary>
        public bool OnFileCreated(string basePath, string inputName, DateTime day, FileInfo file, DateTime startTime, LockState lockState, bool isEndOfSession)
        {
            bool result = false;
            try
            {
                // This conversion has no effect on a UTC start. A start of kind Unspecified is
                // treated as local time.
                startTime = startTime.ToUniversalTime();

                // Preconditions: the file exists, the day is known, the start is set, and the
                // start's UTC date equals the day. A file whose timestamp falls on a different
                // date than its day is rejected and only logged.
                if ((file.Exists) && (day != DateTime.MinValue.Date) && (startTime != DateTime.MinValue) && (startTime.Date == day))
                {
                    // Input keys are kept lowercase everywhere in the tree.
                    inputName = inputName.ToLower();

                    lock (m_IndexLock)
                    {
                        SnapshotStorage snapshotStorage;
                        SnapshotInput snapshotInput;
                        SnapshotInputDate snapshotInputDate;

                        // Missing storage, input and day nodes are created on the way down. This
                        // lets the public overload index a base path that is not registered yet.
                        if (m_StorageList.ContainsKey(basePath))
                        {
                            snapshotStorage = m_StorageList[basePath];
                        }
                        else
                        {
                            snapshotStorage = new SnapshotStorage(basePath);
                            m_StorageList.Add(basePath, snapshotStorage);
                        }
                        if (snapshotStorage.SnapshotInputList.ContainsKey(inputName))
                        {
                            snapshotInput = snapshotStorage.SnapshotInputList[inputName];
                        }
                        else
                        {
                            snapshotInput = new SnapshotInput(basePath, inputName);
                            snapshotStorage.SnapshotInputList.Add(inputName, snapshotInput);
                        }
                        if (snapshotInput.SnapshotDateline.ContainsKey(day))
                        {
                            snapshotInputDate = snapshotInput.SnapshotDateline[day];
                        }
                        else
                        {
                            snapshotInputDate = new SnapshotInputDate(snapshotInput.StoragePath, day);
                            snapshotInput.SnapshotDateline.Add(day, snapshotInputDate);
                            // Creates the day directory on disk. An existing directory is not an
                            // error.
                            Directory.CreateDirectory(snapshotInputDate.StoragePath);
                        }

                        // Removed already indexed file (no need anymore)
                        foreach (var indexedFile in snapshotInputDate.SnapshotDateFiles.Values)
                        {
                            // An entry with the same file name, ignoring case, is replaced. If a
                            // same-named file exists at the day's own path but is not the file
                            // being added, that older copy is deleted first. The old entry is then
                            // removed and the loop stops, because changing the list further would
                            // break its enumeration.
                            if (string.Compare(indexedFile.File, file.Name, true) == 0)
                            {
                                var path = Path.Combine(snapshotInputDate.StoragePath, file.Name);
                                if (File.Exists(path) && !string.Equals(Path.GetFullPath(path), file.FullName, StringComparison.OrdinalIgnoreCase))
                                {
                                    try
                                    {
                                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER,
                                            TraceLevel.TRACE_INFO,
                                            "OnFileCreated - Delete snapshot file: {0}",
                                            path);
                                        IonIO.DeleteFile(path);
                                    }
                                    catch
                                    {
                                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER,
                                            TraceLevel.TRACE_VERBOSE,
                                            "Unable to delete(replace) snapshot file {0}.",
                                            file.Name);
                                    }
                                }
                                // Removal uses the old entry's Start key, since the replacement
                                // may carry a different start time.
                                snapshotInputDate.SnapshotDateFiles.Remove(indexedFile.Start);
                                break;
                            }
                        }

                        SnapshotInputDateFile snapshotFileInfo = new SnapshotInputDateFile
                        {
                            Input = inputName,
                            File = file.Name,
                            FileSize = file.Length,
                            LockState = lockState,
                            State = SnapshotState.Present,
                            Start = startTime
                        };
                        // A snapshot is an instant, so End equals Start. Because of the
                        // preconditions, End is never MinValue here, so queries do not skip the
                        // entry as still open.
                        snapshotFileInfo.End = snapshotFileInfo.Start;
                        // The folder uses the UTC date of Start, which by the preconditions is the
                        // same as day.
                        snapshotFileInfo.DirectoryPath = Path.Combine(snapshotInput.StoragePath, snapshotFileInfo.Start.ToString("yyyy-MM-dd"));

                        snapshotInputDate.Persisted = false;
                        // The indexer overwrites any other entry with exactly the same Start
                        // instead of throwing. Two files with identical timestamps therefore leave
                        // only the last one indexed.
                        snapshotInputDate.SnapshotDateFiles[snapshotFileInfo.Start] = snapshotFileInfo;
                        // The persist runs under the reentrant lock and writes every day that is
                        // not persisted, not only this one. It can also prune days and inputs that
                        // have become empty.
                        PersistIndexCache(null);

                        result = true;

                        // Fire event for snapshot update
                        var args = new EventManagerArgs("SnapshotIndex");
                        args[Ion.Framework.EventArgsNames.File] = snapshotFileInfo.File;
                        args[Ion.Framework.EventArgsNames.FullPath] = snapshotFileInfo.FullPath;
                        args[Ion.Framework.EventArgsNames.ActionArchive] = "archived";
                        args[Ion.Framework.EventArgsNames.CreationTime] = startTime.ToString(CultureInfo.InvariantCulture);
                        args[Ion.Framework.EventArgsNames.Input] = inputName;
                        // This second assignment overwrites the first CreationTime, so subscribers
                        // receive the yyyy-MM-ddTHH:mm:ss.fffZ UTC form.
                        args[Ion.Framework.EventArgsNames.CreationTime] = startTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                        args[Ion.Framework.EventArgsNames.EndOfSession] = isEndOfSession;
                        // The event is fired while the index lock is still held.
                        EventManager.GetInstance().Fire("SnapshotIndex", "System/RecorderSnapshotUpdated", args);
                    }
                }
                else
                {
                    // The failure branch separates a missing file from a day and time mismatch so
                    // that each gets its own warning.
                    if (!file.Exists)
                    {
                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "File {0} cannot be found, will not be added to the archive index.", file.Name);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "Invalid time index for {0}, cannot create.  (Day: {1}, Start: {2})", file.Name, day, startTime);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_ERROR, "Exception in SnapshotIndex.OnFileCreated()", file.Name);
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, ex);
                // Any exception, including one from the disk or from the event manager, returns
                // false. Nodes created before the failure stay in the tree.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resync newly added data path.
        /// </summary>
        public bool OnFileResync(string filePath)
        {
            bool result = false;

            DateTime day = DateTime.MinValue;

            DateTime start = DateTime.MinValue;
            LockState lockState = LockState.Unlocked;

            string basePath;
            string inputName;
            FileInfo file;

            result = ParseArchiveFilePath(filePath, out basePath, out inputName, out day, out file);
            // A path that fails to parse leaves file null, so it is skipped before
            // GetJpegFileDateTime reads it.
            if (!result)
            {
                return false;
            }
            // The start time comes from the file name, not from the folder. The name must split on
            // _ into exactly four tokens, with the date in the third token and the time in the
            // fourth.
            SnapshotState state = GetJpegFileDateTime(file, out start);

            // A valid archive path without a well-formed snapshot name is deleted from disk, not
            // just skipped.
            if ((result) && (state == SnapshotState.Present))
            {
                // A sibling file named after the snapshot plus .lock marks it user-locked. This is
                // the same marker that OnFileUserLockUpdated creates, so a lock survives a
                // rebuild.
                if (File.Exists(filePath + ".lock"))
                {
                    lockState = LockState.UserLocked;
                }

                // The day is taken from the name's own timestamp, so OnFileCreated's day check
                // always passes. A file in a folder for another date is indexed under the day of
                // its timestamp, ignoring the folder. isEndOfSession is passed as true.
                result = OnFileCreated(basePath, inputName, start.Date, file, start, lockState, true);
            }
            else
            {
                // Delete unrecoverable recorded snapshot file
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "Deleting unrecoverable recorded snapshot file: {0}", filePath);
                try
                {
                    IonIO.DeleteFile(filePath);
                }
                catch
                {
                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "Unable to delete file.  File will be deleted at next reboot.");
                }
                // Returns false even when the deletion succeeds, since nothing was indexed.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Removes by entry when one is given and by parsed path otherwise. In both cases filePath
        /// names the file deleted on disk, and deletion happens only after the index removal
        /// succeeds.
        /// </summary>
        bool InternalRemoveArchiveEntry(IArchiveEntry archiveEntry, string filePath)
        {
            bool result;

            if (archiveEntry != null)
            {
                result = InternalRemoveEntry(archiveEntry);
            }
            else
            {
                result = InternalRemoveFile(filePath);
            }

            if (result)
            {
                RemoveGroomedFile(filePath);
            }
            return result;
        }

        /// <summary>
        /// Deletes the file, fires a removed event, then tries to delete the now-empty folder.
        /// DirectoryInfo.Delete(false) throws on a non-empty folder, and that is swallowed on
        /// purpose.
        /// </summary>
        private void RemoveGroomedFile(string filePath)
        {
            // Remove defective snapshot JPEG file
            try
            {
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_DEBUG, "RemoveGroomedFile - Deleting groomed recorded snapshot file: {0}", filePath);
                IonIO.DeleteFile(filePath);

                // The FileInfo is built after the deletion only to get the file name for the
                // event.
                FileInfo fi = new FileInfo(filePath);

                var args = new EventManagerArgs("SnapshotIndex");
                args[Ion.Framework.EventArgsNames.File] = fi.Name;
                args[Ion.Framework.EventArgsNames.FullPath] = filePath;
                args[Ion.Framework.EventArgsNames.ActionArchive] = "removed";
                args[Ion.Framework.EventArgsNames.RemoveTime] = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
                EventManager.GetInstance().Fire("SnapshotIndex", "System/RecorderSnapshotUpdated", args);

                try
                {
                    // Try to remove empty directory.
                    DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(filePath));
                    di.Delete(false);
                }
                catch
                {
                }
            }
            catch
            {
                // If the delete throws, the removed event is not fired and only an error is
                // logged.
                m_Logger.Log(TraceModule.MEDIA_VIDEORECORDER, TraceLevel.TRACE_ERROR, "Unable to delete groomed file: {0}", filePath);
            }   
        }

        /// <summary>
        /// Unlike InternalRemoveEntry, this removes an entry only when it is fully unlocked. A
        /// locked entry returns false and is left in the index.
        /// </summary>
        private bool InternalRemoveFile(string filePath)
        {
            bool result = false;

            string basePath;
            string inputName;
            DateTime day;
            FileInfo file;

            ParseArchiveFilePath(filePath, out basePath, out inputName, out day, out file);
            // Index keys are lowercase, so the parsed input name is lowercased before the lookup.
            inputName = inputName.ToLower();

            lock (m_IndexLock)
            {
                if (m_StorageList.ContainsKey(basePath))
                {
                    SnapshotStorage snapshotStorage = m_StorageList[basePath];
                    if (snapshotStorage.SnapshotInputList.ContainsKey(inputName))
                    {
                        SnapshotInput snapshotInput = snapshotStorage.SnapshotInputList[inputName];
                        if (snapshotInput.SnapshotDateline.ContainsKey(day))
                        {
                            SnapshotInputDate snapshotInputDate = snapshotInput.SnapshotDateline[day];
                            int index = -1;
                            foreach (SnapshotInputDateFile snapshot in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                // The loop does not break, so the last matching unlocked file is
                                // the one chosen. Its position is found with IndexOfKey and
                                // removed after the loop, so the list is not changed while it is
                                // being enumerated.
                                if ((string.Compare(snapshot.File, file.Name, true) == 0) && (snapshot.LockState == LockState.Unlocked))
                                {
                                    index = snapshotInputDate.SnapshotDateFiles.IndexOfKey(snapshot.Start);
                                }
                            }
                            if (index >= 0)
                            {
                                snapshotInputDate.SnapshotDateFiles.RemoveAt(index);
                                // The day is only marked for writing. The next persist pass, from
                                // the timer or another change, saves it or prunes it if it is now
                                // empty.
                                snapshotInputDate.Persisted = false;
                                result = true;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches the input key, the date of Start and the exact Start key, without checking lock
        /// state, so a locked entry can be removed this way. The cast throws InvalidCastException
        /// for other IArchiveEntry types, and only the first storage holding the entry is changed.
        /// </summary>
        private bool InternalRemoveEntry(IArchiveEntry archiveEntry)
        {
            bool result = false;

            lock (m_IndexLock)
            {
                if (archiveEntry != null)
                {
                    SnapshotInputDateFile entry = (SnapshotInputDateFile)archiveEntry;
                    foreach (SnapshotStorage storage in m_StorageList.Values)
                    {
                        if (storage.SnapshotInputList.ContainsKey(entry.Input))
                        {
                            SnapshotInput input = storage.SnapshotInputList[entry.Input];
                            if (input != null)
                            {
                                DateTime day = archiveEntry.Start.Date;
                                if (input.SnapshotDateline.ContainsKey(day))
                                {
                                    SnapshotInputDate inputDate = input.SnapshotDateline[day];
                                    if (inputDate != null)
                                    {
                                        if (inputDate.SnapshotDateFiles.ContainsKey(archiveEntry.Start))
                                        {
                                            inputDate.SnapshotDateFiles.Remove(archiveEntry.Start);
                                            inputDate.Persisted = false;
                                            result = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Update lock state for a file in the archive index.
        /// </summary>
        public bool OnFileUserLockUpdated(string filePath, LockState lockState)
        {
            bool result;

            string basePath;
            string inputName;
            DateTime day;
            FileInfo file;

            // The string overload resolves the path to base, input and day, then passes a fresh
            // FileInfo for the path to the keyed overload.
            result = ParseArchiveFilePath(filePath, out basePath, out inputName, out day, out file);
            if (result)
            {
                result = OnFileUserLockUpdated(basePath, inputName, day, new FileInfo(filePath), lockState);
            }
            return result;
        }

        /// <summary>
        /// Update lock state for a file in the archive index.
        /// </summary>
        public bool OnFileUserLockUpdated(string basePath, string inputName, DateTime day, FileInfo file, LockState lockState)
        {
            // Returns false when the base path, input, day or file name cannot be found, or when
            // creating the marker file fails.
            bool result = false;
            lock (m_IndexLock)
            {
                SnapshotStorage snapshotStorage;
                SnapshotInput snapshotInput;
                SnapshotInputDate snapshotInputDate;

                if (m_StorageList.ContainsKey(basePath))
                {
                    snapshotStorage = m_StorageList[basePath];
                    if (snapshotStorage.SnapshotInputList.ContainsKey(inputName))
                    {
                        snapshotInput = snapshotStorage.SnapshotInputList[inputName];
                        if (snapshotInput.SnapshotDateline.ContainsKey(day))
                        {
                            snapshotInputDate = snapshotInput.SnapshotDateline[day];
                            DateTime start = DateTime.MinValue;
                            foreach (
                                SnapshotInputDateFile snapshotInputDateFile in
                                    snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                if (string.Compare(snapshotInputDateFile.File, file.Name, true) == 0)
                                {
                                    start = snapshotInputDateFile.Start;
                                    break;
                                }
                            }
                            // A start still at MinValue means no file of that name exists in the
                            // day, and the result stays false.
                            if (start != DateTime.MinValue)
                            {
                                SnapshotInputDateFile snapshotInputDateFile = snapshotInputDate.SnapshotDateFiles[start];
                                // Keeps only the RecorderLocked bit of the current state, then
                                // adds the UserLocked bit from the request. Other requested bits
                                // are ignored. Example: a current state of RecorderLocked plus
                                // UserLocked with a request of Unlocked leaves RecorderLocked.
                                snapshotInputDateFile.LockState &= LockState.RecorderLocked;
                                snapshotInputDateFile.LockState |= lockState & LockState.UserLocked;

                                // The marker path is the input's storage path, then the day's date
                                // as yyyy-MM-dd, then the snapshot name plus .lock.
                                FileInfo lockFile =
                                    new FileInfo(Path.Combine(Path.Combine(snapshotInput.StoragePath, snapshotInputDate.Date.ToString("yyyy-MM-dd")), snapshotInputDateFile.File + ".lock"));
                                try
                                {
                                    // The marker file mirrors the UserLocked bit on disk, so
                                    // OnFileResync can restore it when the index is rebuilt.
                                    if ((snapshotInputDateFile.LockState & LockState.UserLocked) == LockState.UserLocked)
                                    {
                                        if (!lockFile.Exists)
                                        {
                                            lockFile.Create().Close();
                                        }
                                    }
                                    else
                                    {
                                        if (lockFile.Exists)
                                        {
                                            try
                                            {
                                                // A failed marker deletion is ignored, and the
                                                // update still reports success.
                                                lockFile.Delete();
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    snapshotInputDate.Persisted = false;
                                    PersistIndexCache(null);
                                    result = true;
                                }
                                catch
                                {
                                    // A failure to create the marker returns false, but the
                                    // in-memory lock state change made above stays in place.
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a full file path onto index keys. All outputs are reset first, so a failure leaves
        /// basePath, inputName and file null and day at MinValue.
        /// </summary>
        private bool ParseArchiveFilePath(string filePath, out string basePath, out string inputName, out DateTime day, out FileInfo file)
        {
            bool result = false;
            basePath = null;
            inputName = null;
            day = DateTime.MinValue;
            file = null;

            lock (m_IndexLock)
            {
                foreach (string path in m_StorageList.Keys)
                {
                    // Only the first base path that is a string prefix of the file path and is
                    // followed there by a separator is used.
                    if (filePath.StartsWith(path) && filePath.Length > path.Length && (filePath[path.Length] == Path.DirectorySeparatorChar || filePath[path.Length] == Path.AltDirectorySeparatorChar))
                    {
                        basePath = path;
                        break;
                    }
                }
            }
            if (basePath != null)
            {
                // Strips the base path and one separator, then requires exactly three parts:
                // input, day and file. Example: base/videoinput_3/inprogress/x.jpg gives the parts
                // videoinput_3, inprogress and x.jpg.
                string[] pathTokens = filePath.Remove(0, basePath.Length + 1).Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                if (pathTokens.Length == 3)
                {
                    // Dashes in the folder name become colons, so videoinput_1-2 becomes
                    // videoinput_1:2, and a name with no colon gets :0 appended, so videoinput_3
                    // becomes videoinput_3:0. The name is not lowercased here.
                    inputName = pathTokens[0].Replace('-', ':');
                    if (inputName.IndexOf(':') == -1)
                    {
                        inputName = inputName + ":0";
                    }
                    string dayToken = pathTokens[1];
                    try
                    {
                        // Folders for other kinds of input are rejected through the catch, which
                        // makes the method return false.
                        if (!inputName.StartsWith(@"videoinput_"))
                        {
                            inputName = null;
                            throw new Exception("Invalid input directory.");
                        }
                        // The exact, case-sensitive word inprogress leaves day at MinValue.
                        // OnFileCreated then falls back to the start's UTC date.
                        if (string.Compare(dayToken, "inprogress") != 0)
                        {
                            // The day folder name is parsed as UTC midnight. A name that cannot be
                            // parsed throws into the catch, which leaves file null and returns
                            // false.
                            day = DateTime.Parse(dayToken, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                        }
                        // The file is not checked for existence here. OnFileCreated checks it
                        // later.
                        file = new FileInfo(filePath);
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Dates a snapshot from its name. The name must split on _ into exactly four tokens: the
        /// third holds year-month-day with dashes, and the fourth holds
        /// hour.minute.second.millisecond with dots. Example: a fourth token of 10.20.30.400.jpg
        /// gives 10:20:30.400, with the trailing jpg ignored. Any other token count returns
        /// Corrupt.
        /// </summary>
        private SnapshotState GetJpegFileDateTime(FileInfo file, out DateTime start)
        {
            start = DateTime.MinValue;
            SnapshotState result;

            string[] fileTokens = file.Name.Split(new char[] { '_' });
            if (fileTokens.Length == 4)
            {
                result = SnapshotState.Present;
                string[] dateStrings = fileTokens[2].Split(new char[] { '-' });
                string[] timeStrings = fileTokens[3].Split(new char[] { '.' });
                // The result is marked UTC. A part that is not a number, or out of range, throws
                // to the caller instead of returning Corrupt.
                start = new DateTime(
                    int.Parse(dateStrings[0]),
                    int.Parse(dateStrings[1]),
                    int.Parse(dateStrings[2]),
                    int.Parse(timeStrings[0]),
                    int.Parse(timeStrings[1]),
                    int.Parse(timeStrings[2]),
                    int.Parse(timeStrings[3]),
                    DateTimeKind.Utc);
            }
            else
            {
                result = SnapshotState.Corrupt;
            }
            return result;
        }

        /// <summary>
        /// Descends the tree the same way OnFileCreated does, creating missing nodes. The day's
        /// whole file list is then replaced by the cache's list, and since that is a reference
        /// assignment, the cache's SortedList object itself becomes the day's list.
        /// </summary>
        private void AddDatelineFromCache(string basePath, string inputName, DateTime day, SortedList<DateTime, SnapshotInputDateFile> dateFiles)
        {
            lock (m_IndexLock)
            {
                SnapshotStorage snapshotStorage;
                SnapshotInput snapshotInput;
                SnapshotInputDate snapshotInputDate;

                if (m_StorageList.ContainsKey(basePath))
                {
                    snapshotStorage = m_StorageList[basePath];
                }
                else
                {
                    snapshotStorage = new SnapshotStorage(basePath);
                    m_StorageList.Add(basePath, snapshotStorage);
                }
                inputName = inputName.ToLower();
                if (snapshotStorage.SnapshotInputList.ContainsKey(inputName))
                {
                    snapshotInput = snapshotStorage.SnapshotInputList[inputName];
                }
                else
                {
                    snapshotInput = new SnapshotInput(basePath, inputName);
                    snapshotStorage.SnapshotInputList.Add(inputName, snapshotInput);
                }
                if (snapshotInput.SnapshotDateline.ContainsKey(day))
                {
                    snapshotInputDate = snapshotInput.SnapshotDateline[day];
                }
                else
                {
                    snapshotInputDate = new SnapshotInputDate(snapshotInput.StoragePath, day);
                    snapshotInput.SnapshotDateline.Add(day, snapshotInputDate);
                    // Creates the day directory on disk. An existing directory is not an error.
                    Directory.CreateDirectory(snapshotInputDate.StoragePath);
                }
                snapshotInputDate.SnapshotDateFiles = dateFiles;
                // Marking the day as not persisted makes the next persist pass rewrite its cache,
                // or prune the day if it is empty.
                snapshotInputDate.Persisted = false;
            }
        }

        private void LoadIndexCache(DirectoryInfo basePath, out List<string> missingIndexList)
        {
            missingIndexList = new List<string>();
            // Only direct children of the base path are treated as inputs, and only their direct
            // children as days.
            foreach (DirectoryInfo input in basePath.GetDirectories("*", SearchOption.TopDirectoryOnly))
            {
                // Folder names are normalized the same way ParseArchiveFilePath does, dashes to
                // colons and a missing colon to :0, and are also lowercased.
                string inputName = input.Name.Replace('-', ':').ToLower();
                if (inputName.IndexOf(':') == -1)
                {
                    inputName += ":0";
                }
                // Folders for other kinds of input are skipped entirely and are not queued for a
                // rescan.
                if (inputName.StartsWith("videoinput_"))
                {
                    foreach (DirectoryInfo day in input.GetDirectories("*", SearchOption.TopDirectoryOnly))
                    {
                        string indexCachePathName = Path.Combine(day.FullName, INDEXCACHE_NAME);
                        if (File.Exists(indexCachePathName))
                        {
                            try
                            {
                                DateTime date = DateTime.Parse(day.Name, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                                SnapshotIndexCache snapshotIndexCache = new SnapshotIndexCache();
                                snapshotIndexCache.Load(indexCachePathName, date);

                                // The cached list is installed before reconciling, so that
                                // InternalRemoveFile below can find entries that point at deleted
                                // files.
                                AddDatelineFromCache(basePath.FullName, inputName, date, snapshotIndexCache.DateLine);

                                List<string> existingFilesInCache = Directory.EnumerateFiles(day.FullName,"*.jpg").ToList();
                                
                                // Check if files are always there despite the missing index cache.
                                foreach (var existingFile in snapshotIndexCache.DateLine.Values.ToList())
                                {
                                    // The values are copied with ToList above because
                                    // InternalRemoveFile removes from the same SortedList during
                                    // this loop. An entry whose FullPath string is not in the disk
                                    // listing, exactly as spelled, is treated as deleted.
                                    if (existingFilesInCache.Contains(existingFile.FullPath))
                                    {
                                        existingFilesInCache.Remove(existingFile.FullPath);
                                    }
                                    else
                                    {
                                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Index entry falsely pointing on a deleted file. Clean it ({0})", existingFile.FullPath);
                                        // InternalRemoveFile skips locked entries, so a locked
                                        // entry whose file is gone stays in the index.
                                        InternalRemoveFile(existingFile.FullPath);
                                    }
                                }

                                // Add possibly non-indexed files.
                                // It happens when there was a computer shutdown and indexcaching has not been update yet. There could be some files ends-up in storage but not in index (TPAY-3318)
                                foreach (var existingFileInCache in existingFilesInCache)
                                {
                                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Index is missing a file found on disk. Adding it ({0})", existingFileInCache);
                                    // Files left in the listing are on disk but absent from the
                                    // cache. OnFileResync indexes each one, or deletes it if its
                                    // name is badly formed.
                                    OnFileResync(existingFileInCache);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while loading or reconciling queues the whole day
                                // for a rescan. When persistence is on, the bad cache file is also
                                // deleted so that a fresh one gets written later.
                                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "Unable to load index cache ({0}): {1}", indexCachePathName, ex.Message);
                                if (m_PersistIndexCache)
                                {
                                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_WARNING, "LoadIndexCache - Unable to load index cache ({0}): {1}", indexCachePathName, ex.Message);
                                    try
                                    {
                                        IonIO.DeleteFile(indexCachePathName);
                                    }
                                    catch
                                    {
                                    }
                                }
                                missingIndexList.Add(day.FullName);
                            }
                        }
                        else
                        {
                            // A day with no cache file is queued for a full file-by-file rescan.
                            missingIndexList.Add(day.FullName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The unused object parameter gives the method the TimerCallback signature. Direct callers
        /// pass null.
        /// </summary>
        void PersistIndexCache(Object unused)
        {
            if (!m_PersistIndexCache)
                return;

            if (m_LogsActive)
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_VERBOSE, "Persisting archive index cache...");

            lock (m_IndexLock)
            {
                // One cache object is reused for every day. Its DateLine is swapped in before each
                // Save.
                SnapshotIndexCache snapshotIndexCache = new SnapshotIndexCache();

                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    List<SnapshotInput> removeSnapshotInputList = null;

                    foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                    {
                        List<DateTime> removeDatelineList = null;

                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            // Only days flagged as not persisted are written or pruned. An empty
                            // day already marked persisted stays in the tree.
                            if (!snapshotInputDate.Persisted)
                            {
                                // The day path is rooted, so the result is that path, or its
                                // alternate videoinput_ spelling if only that one exists on disk,
                                // or null.
                                string path = SnapshotFileExist(snapshotInputDate.StoragePath);

                                if (!string.IsNullOrEmpty(path))
                                {
                                    DirectoryInfo snapshotDirectory = new DirectoryInfo(path);
                                    if (snapshotDirectory.Exists)
                                    {
                                        string indexCachePathName = Path.Combine(path, INDEXCACHE_NAME);
                                        try
                                        {
                                            // A non-empty day has its cache written. An empty day
                                            // has its cache deleted and then its folder, and
                                            // Delete() without recursion fails silently while
                                            // other files remain.
                                            if (snapshotInputDate.SnapshotDateFiles.Count > 0)
                                            {
                                                snapshotIndexCache.DateLine = snapshotInputDate.SnapshotDateFiles;
                                                snapshotIndexCache.Save(indexCachePathName);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER,
                                                        TraceLevel.TRACE_INFO,
                                                        "PersistIndexCache - Delete index cache: {0}",
                                                        indexCachePathName);
                                                    IonIO.DeleteFile(indexCachePathName);
                                                    snapshotDirectory.Delete();
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            // Set only when the folder was found and the write did
                                            // not throw. Otherwise the day is tried again on the
                                            // next pass.
                                            snapshotInputDate.Persisted = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_VERBOSE, "Unable to persist index cache ({0}): {1}", snapshotDirectory.FullName, ex.Message);
                                        }
                                    }
                                }
                                // An empty, unpersisted day is dropped from the tree even when its
                                // folder was not found.
                                if (snapshotInputDate.SnapshotDateFiles.Count == 0)
                                {
                                    if (removeDatelineList == null)
                                    {
                                        removeDatelineList = new List<DateTime>();
                                    }
                                    removeDatelineList.Add(snapshotInputDate.Date);
                                }
                            }
                        }
                        // Removal waits until the loop over the dateline has finished, because a
                        // SortedList enumerator throws if the list changes during iteration.
                        if (removeDatelineList != null)
                        {
                            foreach (DateTime removeDateline in removeDatelineList)
                            {
                                snapshotInput.SnapshotDateline.Remove(removeDateline);
                            }
                        }
                        // An input with no days left is removed as well, again after its storage's
                        // loop has finished.
                        if (snapshotInput.SnapshotDateline.Count == 0)
                        {
                            if (removeSnapshotInputList == null)
                            {
                                removeSnapshotInputList = new List<SnapshotInput>();
                            }
                            removeSnapshotInputList.Add(snapshotInput);
                        }
                    }
                    if (removeSnapshotInputList != null)
                    {
                        foreach (SnapshotInput removeSnapshotInput in removeSnapshotInputList)
                        {
                            // Removed by InputName, which matches the key because both are
                            // lowercase.
                            storage.SnapshotInputList.Remove(removeSnapshotInput.InputName);
                        }
                    }
                }
            }
            if (m_LogsActive)
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_VERBOSE, "Persisting of archive index cache done.");
        }

        /// <summary>
        /// For debugging purpose.
        /// </summary>
        public void DebugPrintIndex(bool dumpFiles)
        {
            // Dumps the base paths, then per-day counts and byte totals for each input, and
            // optionally every file, to the log while holding the index lock.
            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "");
            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Snapshot Archive Index");
            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "------------------------------------------");
            lock (m_IndexLock)
            {
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Snapshot Archive Base Paths:");
                foreach (string path in m_StorageList.Keys)
                {
                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "- {0}", path);
                }
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "");
                m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Snapshot Archive Index Content:");

                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                    {
                        m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "Input: {0}  Path: {1}", snapshotInput.InputName, snapshotInput.StoragePath);
                        int locked;
                        int present;
                        int partial;
                        int corrupt;
                        int missing;
                        long size;
                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            locked = 0;
                            present = 0;
                            partial = 0;
                            corrupt = 0;
                            missing = 0;
                            size = 0;

                            foreach (SnapshotInputDateFile snapshotInputDateFile in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                size += snapshotInputDateFile.FileSize;

                                // The locked counter counts only the UserLocked bit and ignores
                                // recorder locks.
                                if ((snapshotInputDateFile.LockState & LockState.UserLocked) == LockState.UserLocked)
                                    locked++;

                                switch (snapshotInputDateFile.State)
                                {
                                    case SnapshotState.Present:
                                        present++;
                                        break;
                                    case SnapshotState.Partial:
                                        partial++;
                                        break;
                                    case SnapshotState.Corrupt:
                                        corrupt++;
                                        break;
                                    case SnapshotState.Missing:
                                        missing++;
                                        break;
                                }
                                if (dumpFiles)
                                {
                                    // The seconds column is End minus Start, which is 0 for
                                    // entries made by OnFileCreated because their End equals
                                    // Start. D3 pads the value, so 5 prints as 005.
                                    m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "    {0} - {1} ({2:D3}s) - {3}, {4}, {5} bytes", snapshotInputDateFile.File, snapshotInputDateFile.Start, ((int)(snapshotInputDateFile.End - snapshotInputDateFile.Start).TotalSeconds), snapshotInputDateFile.State, snapshotInputDateFile.LockState, snapshotInputDateFile.FileSize);
                                }
                            }
                            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "    Files: {0} present, {1} partial, {2} corrupt, {3} missing", present, partial, corrupt, missing);
                            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "    Size: {0} bytes", size);
                        }
                    }
                }
            }
            m_Logger.Log(TraceModule.MEDIA_SNAPSHOTRECORDER, TraceLevel.TRACE_INFO, "------------------------------------------");
        }

        /// <summary>
        /// For debugging purpose.
        /// </summary>
        public void DebugPrintRebuildProfiling(bool final)
        {
        }

        /// <summary>
        /// Switches the verbose start and end messages of each persist pass on or off.
        /// </summary>
        public bool LogsActive
        {
            get
            {
                return m_LogsActive;
            }
            set
            {
                m_LogsActive = value;
            }
        }

        /// <summary>
        /// The setter is the only place the index is marked ready. EnumerateSnapshots and
        /// ContainsSnapshot throw while this is false.
        /// </summary>
        public bool IndexReady
        {
            get
            {
                return m_IndexReady;
            }
            set
            {
                m_IndexReady = value;
            }
        }

        /// <summary>
        /// Get total size of the archive.
        /// </summary>
        public long GetTotalArchiveSize()
        {
            // Sums FileSize as it was recorded at indexing time, not current sizes on disk. Locked
            // and still-open entries are included.
            long result = 0;

            lock (m_IndexLock)
            {
                foreach (SnapshotStorage storage in m_StorageList.Values)
                {
                    foreach (SnapshotInput snapshotInput in storage.SnapshotInputList.Values)
                    {
                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            foreach (SnapshotInputDateFile file in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                result += file.FileSize;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get total size of archive for a given base path.
        /// </summary>
        /// <param name="basePath">Base path to be looked for.</param>
        public long GetArchiveSizeFromPath(string basePath)
        {
            long result = 0;

            lock (m_IndexLock)
            {
                // The base path must match a key string exactly. An unknown path gives 0.
                if (m_StorageList.ContainsKey(basePath))
                {
                    foreach (SnapshotInput snapshotInput in m_StorageList[basePath].SnapshotInputList.Values)
                    {
                        foreach (SnapshotInputDate snapshotInputDate in snapshotInput.SnapshotDateline.Values)
                        {
                            foreach (SnapshotInputDateFile file in snapshotInputDate.SnapshotDateFiles.Values)
                            {
                                result += file.FileSize;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Queries for oldest snapshots for an input.
        /// </summary>
        /// <param name="filter1">Not used.</param>
        /// <param name="filter2">Input wildcard.</param>
        /// <param name="allowLocked">if set to <c>true</c> [allow locked].</param>
        /// <param name="includePath">if set to <c>true</c> [include path].</param>
        /// <param name="mustIncludeAudio">if set to <c>true</c> [must include Audio].</param>
        /// <returns></returns>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includePath, bool mustIncludeAudio = false)
        {
            // filter1 and mustIncludeAudio are not read. An empty or "*" filter2 widens the query
            // to every videoinput input.
            if (String.IsNullOrEmpty(filter2) || filter2 == "*")
            {
                filter2 = @"videoinput_*:*";
            }
            string[] inputs = ExpandInputWildcards(filter2);
            return QueryOldestSnapshotForInputInternal(inputs, allowLocked, includePath);
        }

        /// <summary>
        /// Queryies the specified start days.
        /// </summary>
        /// <param name="filter1">Not used.</param>
        /// <param name="filter2">Input wildcard.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="includePath">if set to <c>true</c> [include path].</param>
        /// <returns></returns>
        /// <seealso cref="Ion.Media.ISnapshotIndex" />
        public List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includePath)
        {
            // filter1 is not read. The dates are converted to UTC inside
            // QueryAvailableSnapshotInternal unless they are MinValue or MaxValue.
            if (String.IsNullOrEmpty(filter2) || filter2 == "*")
            {
                filter2 = @"videoinput_*:*";
            }
            string[] inputs = ExpandInputWildcards(filter2);
            return QueryAvailableSnapshotInternal(inputs, startDate, endDate, includePath);
        }
        
        /// <summary>
        /// Removes the archive entry.
        /// </summary>
        /// <param name="archiveEntry">The archive entry.</param>
        /// <returns>True or False if removal is successful.</returns>
        public bool RemoveArchiveEntry(IArchiveEntry archiveEntry)
        {
            lock (m_IndexLock)
            {
                try
                {
                    // The entry's FullPath names the file deleted on disk after the entry is
                    // removed from the index.
                    InternalRemoveArchiveEntry(archiveEntry, archiveEntry.FullPath);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the archive entry.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public bool RemoveArchiveEntry(String filePath)
        {
            bool result = false;
            lock (m_IndexLock)
            {
                try
                {
                    // Removal by path only: the entry is found by parsing the path, and only a
                    // fully unlocked entry is removed, so a locked file returns false and stays on
                    // disk.
                    result = InternalRemoveArchiveEntry(null, filePath);
                }
                catch
                {
                    return false;
                }
            }
            return result;
        }

        public void Save()
        {
            // Same as ForceCommitIndex, so it does nothing while persistence is off.
            ForceCommitIndex();
        }

        public string ArchiveFileExist(string path)
        {
            return String.Empty;
        }

        /// <summary>
        /// Remove archive entries and all related files.
        /// </summary>
        /// <param name="unitWildcard">Must be '*'.</param>
        /// <param name="inputWildcard">Wildcard input to remove.</param>
        public void RemoveArchiveEntries(string unitWildcard, string inputWildcard)
        {
            lock (m_IndexLock)
            {
                // The wildcard is expanded against the current index, and a pattern without * is
                // used as given. unitWildcard is not read.
                string[] inputToRemove = ExpandInputWildcards(inputWildcard);
                foreach (var storage in m_StorageList.Values)
                {
                    // The matches are copied with ToList so that removing inputs inside the loop
                    // does not disturb the enumeration.
                    foreach (KeyValuePair<string, SnapshotInput> snapshotInput in storage.SnapshotInputList.Where(kv => inputToRemove.Contains(kv.Key)).ToList())
                    {
                        var inputDirectory = snapshotInput.Value.StoragePath;

                        storage.SnapshotInputList.Remove(snapshotInput.Key);
                        
                        if (Directory.Exists(inputDirectory))
                        {
                            // Deletes the input's whole folder recursively, including its lock
                            // markers and cache files. An exception from the delete reaches the
                            // caller, and the lock statement still releases the index lock.
                            Directory.Delete(inputDirectory, true);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
