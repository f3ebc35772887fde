/*
 * Keeps an in-memory index of recorded ASF clips that are stored on disk as base path / unit /
 * input / day folder / file, and answers time, size and file queries from it. The index is nested
 * four deep: storages hold inputs, inputs hold days, and days hold clip ranges ordered by start
 * time. RebuildIndexFromPath loads each day's index.cache first and then walks the folders. During
 * that walk it resyncs every clip against its ASF header, deletes clips that cannot be placed, and
 * prunes entries whose files are gone. After that, the On... handlers keep the index current as
 * files are created, removed or locked. Start and end times come from the ASF File Properties
 * object, and a native repair is tried on files that parse as partial or corrupt. Handlers and
 * queries take lock(m_IndexLock) around the shared storage list, and a timer writes each day whose
 * Persisted flag is cleared back to its index.cache.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using System.Globalization;
using System.Collections;

namespace Ion.Framework.VideoArchive {
    public partial class VideoArchiveIndex {

        // Archive index cache
        private const string INDEXCACHE_NAME = "index.cache";
        /// <summary>
        /// Delay in milliseconds (60 s) before the first timer-driven PersistIndexCache call; later
        /// calls follow every INDEXCACHE_PERSIST_INTERVAL.
        /// </summary>
        private const int INDEXCACHE_PERSIST_START = 60000;
        private const int INDEXCACHE_PERSIST_INTERVAL = 120000; // 2 minutes, in milliseconds

        /// <summary>
        /// Creates the native repair object that the constructor keeps in m_FileRepairInst.
        /// SetLastError lets the native error code be read with Marshal.GetLastWin32Error, and
        /// SuppressUnmanagedCodeSecurity skips the runtime's permission stack walk on each call.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern System.IntPtr AsfFileRepairCreateInstance();

        /// <summary>
        /// The members take the values 0 to 3 in declaration order, and that is how the integer
        /// returned by AsfFileRepairRepair is read, so their order must not change. Only SUCCES
        /// makes GetAsfFileDuration read the file again.
        /// </summary>
        public enum AsfRepairResult {
            SUCCES,
            UNABLE_TO_OPEN_FILE,
            INVALID_HEADER,
            WRITE_FAILED,
        };

        /// <summary>
        /// Called by GetAsfFileDuration with the shared instance handle and the clip's full path;
        /// that path is read again when the call succeeds. With no CharSet given, the file name is
        /// marshalled as an ANSI string.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern AsfRepairResult AsfFileRepairRepair(System.IntPtr inst, string Filename);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AsfFileRepairDeleteInstance(System.IntPtr inst);

        /// <summary>
        /// Process-wide instance, created by the first GetInstance call.
        /// </summary>
        private static VideoArchiveIndex ms_Instance;

        /// <summary>
        /// Unit name substituted whenever a handler or query receives an empty unit name.
        /// </summary>
        private string m_DefaultUnit;
        /// <summary>
        /// Set true at the end of each RebuildIndexFromPath, even when the base path did not exist,
        /// and false by ClearIndex; it is written without taking m_IndexLock.
        /// </summary>
        private bool m_IndexReady;
        /// <summary>
        /// One storage per archive base path, keyed by the path string exactly as given. Each
        /// storage holds inputs keyed like "videoinput_1:2:unitA", each input holds days, and each
        /// day holds clip ranges keyed by start time.
        /// </summary>
        private SortedList<string, VideoArchiveStorage> m_StorageList;
        /// <summary>
        /// Runs PersistIndexCache on a thread-pool thread; keeping it in a field keeps the timer
        /// referenced for the life of the index.
        /// </summary>
        private System.Threading.Timer m_PersistTimer;

        /// <summary>
        /// Used only as the object of lock statements, so locking is monitor-based and re-entrant
        /// on one thread. GetVideoFileFullPath and PersistIndexCache call VideoFileExist, which
        /// reaches ArchiveBasePathList and locks again without blocking itself.
        /// </summary>
        private Mutex m_IndexLock;

        private IonLogger m_Logger;

        /// <summary>
        /// Native repair instance created once in the constructor and passed to every repair
        /// attempt in GetAsfFileDuration.
        /// </summary>
        private IntPtr m_FileRepairInst;

        #region structures & classes

        /// <summary>
        /// ASF object identifiers in upper-case text form, so they can serve as switch cases in
        /// IsValidAsfHeader. Each is paired with the size that method checks: an exact size for the
        /// header and header-extension objects, a minimum size for the others.
        /// </summary>
        private static class ASFObjectGuid {
            public const string HeaderObject = "75B22630-668E-11CF-A6D9-00AA0062CE6C";
            /// <summary>
            /// The header object's fixed part: a 16-byte GUID, an 8-byte size, a 4-byte object
            /// count and 2 reserved bytes. GetAsfFileDurationInternal starts reading the objects
            /// nested inside it right after these 30 bytes.
            /// </summary>
            public const UInt64 HeaderObjectSize = 30;

            public const string StreamBitratePropertiesObject = "7BF875CE-468D-11D1-8D82-006097C9A2B2";
            public const UInt64 StreamBitratePropertiesObjectSize = 26;

            public const string FilePropertiesObject = "8CABDCA1-A947-11CF-8EE4-00C00C205365";
            /// <summary>
            /// Fixed size of the File Properties object; GetAsfFileDurationInternal reads its
            /// creation date at offset 48 and its play duration at offset 64.
            /// </summary>
            public const UInt64 FilePropertiesObjectSize = 104;

            public const string HeaderExtensionObject = "5FBF03B5-A92E-11CF-8EE3-00C00C205365";
            public const UInt64 HeaderExtensionObjectSize = 46;

            public const string StreamPropertiesObject = "B7DC0791-A9B7-11CF-8EE6-00C00C205365";
            public const UInt64 StreamPropertiesObjectSize = 78;

            public const string CodecListObject = "86D15240-311D-11D0-A3A4-00A0C90348F6";
            public const UInt64 CodecListObjectSize = 44;

            public const string ContentDescriptionObject = "75B22633-668E-11CF-A6D9-00AA0062CE6C";
            public const UInt64 ContentDescriptionObjectSize = 34;

            public const string MetadataObject = "C5F8CBEA-5BAF-4877-8467-AA8C44FA4CCA";
            public const UInt64 MetadataObjectSize = 26;

            /// <summary>
            /// Upper bound for the variable-size objects checked in IsValidAsfHeader; any larger
            /// size is treated as corrupt data.
            /// </summary>
            public const UInt64 MaxHeaderSize = 256;
        }

        #endregion

        /// <summary>
        /// Internal, so code outside the assembly reaches the index through GetInstance. The
        /// persist timer starts here, so PersistIndexCache runs a minute after construction even if
        /// no base path has been added yet, and then finds an empty storage list.
        /// </summary>
        internal VideoArchiveIndex() {
            m_IndexLock = new Mutex();
            m_StorageList = new SortedList<string, VideoArchiveStorage>();
            // The first callback comes after 60 s, then one every 120 s; the state argument is
            // null and PersistIndexCache ignores it.
            m_PersistTimer = new System.Threading.Timer(new TimerCallback(PersistIndexCache),
                                                        null,
                                                        INDEXCACHE_PERSIST_START,
                                                        INDEXCACHE_PERSIST_INTERVAL);

            m_Logger = IonLogger.GetInstance();

            m_FileRepairInst = AsfFileRepairCreateInstance();
        }

        /// <summary>
        /// Creates the instance on the first call; later calls return the same object.
        /// </summary>
        public static VideoArchiveIndex GetInstance() {
            if (ms_Instance == null) {
                ms_Instance = new VideoArchiveIndex();
            }

            return ms_Instance;
        }

        /// <summary>
        /// Remote device archives registered by plugins. Access is guarded by locking the list
        /// itself, and RegisterArchiveIndexSearch keeps it free of duplicates.
        /// </summary>
        private static readonly List<IVideoArchiveIndexSearch> s_ArchiveIndexSearches = new List<IVideoArchiveIndexSearch>();

        /// <summary>
        /// Adds the archive of a remote device (a device protocol plugin) to the indexes searched for video.
        /// </summary>
        public static void RegisterArchiveIndexSearch(IVideoArchiveIndexSearch search) {
            lock (s_ArchiveIndexSearches) {
                // Contains uses the search object's equality, so registering the same instance
                // twice leaves one entry.
                if (!s_ArchiveIndexSearches.Contains(search)) {
                    s_ArchiveIndexSearches.Add(search);
                }
            }
        }

        public static void UnregisterArchiveIndexSearch(IVideoArchiveIndexSearch search) {
            lock (s_ArchiveIndexSearches) {
                // Removing a search that was never registered does nothing, because List.Remove
                // just returns false.
                s_ArchiveIndexSearches.Remove(search);
            }
        }

        /// <summary>
        /// The archive indexes that can be searched for video: the local index when it offers
        /// video search, then the registered archives of remote devices.
        /// </summary>
        public static List<IVideoArchiveIndexSearch> GetArchiveIndexSearchInstance() {
            // Builds a fresh list on each call, with the local index first. Callers can iterate it
            // without holding the registry lock, and later registrations do not change it.
            List<IVideoArchiveIndexSearch> list = new List<IVideoArchiveIndexSearch>();
            // GetInstance creates the local index here if it does not exist yet.
            IVideoArchiveIndexSearch local = GetInstance();
            if (local != null) {
                list.Add(local);
            }
            lock (s_ArchiveIndexSearches) {
                list.AddRange(s_ArchiveIndexSearches);
            }
            return list;
        }

        /// <summary>
        /// The searchable archive index of the device archive of that board; null when none is.
        /// </summary>
        public static IVideoArchiveIndexSearch GetArchiveIndexSearchInstance(int boardId) {
            // Returns the first entry that also implements IDeviceArchive with a matching BoardId.
            // The local index is in the list too, but it is returned only if it implements
            // IDeviceArchive.
            foreach (IVideoArchiveIndexSearch search in GetArchiveIndexSearchInstance()) {
                IDeviceArchive deviceArchive = search as IDeviceArchive;
                if (deviceArchive != null && deviceArchive.BoardId == boardId) {
                    return search;
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the index not ready before emptying it, so code polling IndexReady stops treating
        /// it as complete. A later RebuildIndexFromPath recreates the storages through its handlers
        /// and sets the flag again.
        /// </summary>
        public void ClearIndex() {
            m_IndexReady = false;

            lock (m_IndexLock) {
                m_StorageList.Clear();
            }
        }

        #region archive (index) update controls

        /// <summary>
        /// Registers a base path once; a null path is ignored and returns false. Without
        /// updateIndex, the result says whether the path was new. With updateIndex, the rebuild
        /// result replaces it, so adding an already known path still returns true when the rebuild
        /// succeeds.
        /// </summary>
        public bool AddArchiveBasePath(string path, bool updateIndex) {
            bool result = false;

            if (path != null) {
                lock (m_IndexLock) {
                    // Keys are compared as given, so paths that differ only by letter case or a
                    // trailing separator become separate storages.
                    if (!m_StorageList.ContainsKey(path)) {
                        m_StorageList.Add(path, new VideoArchiveStorage(path));
                        result = true;
                    }
                }

                // The rebuild runs outside this lock; the handlers it calls take m_IndexLock
                // themselves.
                if (updateIndex) {
                    result = RebuildIndexFromPath(path);
                }
            }

            return result;
        }

        /// <summary>
        /// Cached timelines are loaded first so that OnFileResync can skip clips whose cached entry
        /// still matches the file on disk. Returns true only if the base path exists. An exception
        /// that escapes is logged, and the rest of the method, including setting IndexReady, is
        /// skipped.
        /// </summary>
        public bool RebuildIndexFromPath(string path) {
            bool result = false;
            string fullInputName;
            DateTime day;

            try {
                DateTime startTime = System.DateTime.Now;

                DirectoryInfo basePath = new DirectoryInfo(path);
                if (basePath.Exists) {
                    // 1. Load index cache files
                    LoadIndexCache(basePath);

                    // 2. Convert units control directories to input:unit pairs

                    // 3. Parse table of video input directories
                    foreach (DirectoryInfo unitDir in basePath.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                        foreach (DirectoryInfo inputDir in unitDir.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                            // Folder names use '-' where the index uses ':', and a name with no
                            // suffix gets ':0'. For example, "videoinput_1-2" becomes
                            // "videoinput_1:2" and "videoinput_1" becomes "videoinput_1:0".
                            // OnFileResync then appends ":unit" to form the input key.
                            fullInputName = inputDir.Name.Replace('-', ':');
                            if (fullInputName.IndexOf(':') == -1) {
                                fullInputName += ":0";
                            }

                            if (fullInputName.StartsWith("videoinput_")) {
                                foreach (DirectoryInfo dateDir in inputDir.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                                    try {
                                        // as this directory is to be treated as a date, throw an exception if it cannot be parsed
                                        day = DateTime.Parse(dateDir.Name, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

                                        // 4. Update lock status of video clips in each of the dates video input directories
                                        FileInfo[] lockFileList = dateDir.GetFiles("*.asf.lock", SearchOption.TopDirectoryOnly);

                                        // 5. Syncronize any changes in actual video clips themselves
                                        FileInfo[] videoClipList = dateDir.GetFiles("*.asf", SearchOption.TopDirectoryOnly);
                                        // This walk reads only user locks, from sibling lock
                                        // files; OnFileResync leaves recorder-locked entries as
                                        // they are in the index.
                                        foreach (FileInfo videoClip in videoClipList) {
                                            LockState lockState = LockState.Unlocked;

                                            string lockFileName = videoClip.Name + ".lock";
                                            // Case-sensitive exact name match against the lock
                                            // files listed above: clip "a.asf" counts as
                                            // user-locked when "a.asf.lock" exists.
                                            foreach (FileInfo lockFile in lockFileList) {
                                                if (String.Compare(lockFileName, lockFile.Name) == 0) {
                                                    lockState = LockState.UserLocked;
                                                    break;
                                                }
                                            }

                                            if (videoClip.Length > 0) {
                                                // A false result, meaning no start time or a start
                                                // on a different UTC day than this folder, falls
                                                // through to deleting the clip. A clip whose header
                                                // day differs from its folder name is therefore
                                                // removed from disk here, unless the user locked it:
                                                // a locked clip is kept, as OnFileRemoved keeps it.
                                                bool resyncStatus = OnFileResync(basePath.FullName, unitDir.Name, fullInputName, day, videoClip, lockState);
                                                if (!resyncStatus && (lockState == LockState.Unlocked)) {
                                                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Unable to resync video file: {0}.  Removing video file.", videoClip.Name);

                                                    // The index entry is dropped before the files. If
                                                    // the delete fails, the file stays on disk and the
                                                    // next rebuild meets it again.
                                                    OnFileRemoved(basePath.FullName, unitDir.Name, fullInputName, day, videoClip);
                                                    try {
                                                        // The lock file goes too; if deleting the clip
                                                        // throws, the lock-file delete is skipped and both
                                                        // files remain.
                                                        File.Delete(videoClip.FullName);
                                                        File.Delete(videoClip.FullName + ".lock");
                                                    } catch {
                                                        m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Unable to remove video file: {0}.", videoClip.Name);
                                                    }
                                                }
                                            } else {
                                                // Zero-length clips are removed without reading
                                                // their header and without checking the lock state.
                                                // OnFileRemoved keeps a locked entry in the index,
                                                // and step 7 below drops it once the file is gone.
                                                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Removing empty video file: {0} (size: {1} byte).", videoClip.Name, videoClip.Length);
                                                
                                                OnFileRemoved(basePath.FullName, unitDir.Name, fullInputName, day, videoClip);
                                                try {
                                                    File.Delete(videoClip.FullName);
                                                    File.Delete(videoClip.FullName + ".lock");
                                                } catch {
                                                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Unable to remove empty video file: {0}.", videoClip.Name);
                                                }
                                            }
                                        }

                                        // 6. Remove dates with no video files
                                        if ((videoClipList.Length == 0) && (lockFileList.Length == 0)) {
                                            try {
                                                // if only the directory cannot be removed, it will resolve itself the next time the rebuild is called
                                                dateDir.Delete(false);
                                            } catch {
                                            }
                                        }
                                    } catch {
                                        // A day folder whose name does not parse as a date, or any
                                        // other failure inside it, skips only that day.
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    // 7. Remove any archives from index that no longer exist
                    foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                        foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                            foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                                List<VideoTimeRange> tempRemoveList = new List<VideoTimeRange>(date.VideoTimeline.Values);
                                foreach (VideoTimeRange vtr in tempRemoveList) {
                                    // VideoFileExist also tries the other input folder spelling,
                                    // so an entry survives if its clip exists under either
                                    // "videoinput_N" or "videoinput_N-0".
                                    string fullPath = VideoFileExist(Path.Combine(date.StoragePath, vtr.File));
                                    if (fullPath == null) {
                                        date.VideoTimeline.Remove(vtr.Start);
                                    }
                                }
                            }
                        }
                    }

                    result = true;
                }

                // Writes back every day changed by the cache load and the resync; this runs even
                // when the base path is missing.
                PersistIndexCache(null);

                DateTime stopTime = System.DateTime.Now;
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Index rebuild time: {0}.", (stopTime - startTime));
                // Cleared by ClearIndex; the groomer and the asset generators wait for it.
                m_IndexReady = true;
            } catch {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Error, "Unhandled exception while rebuilding archive index from path {0}.", path);
            }

            return result;
        }

        #endregion

        #region properties

        public string DefaultArchiveUnit {
            get { 
                return m_DefaultUnit; 
            }

            set {
                m_DefaultUnit = value;
            }
        }

        /// <summary>
        /// The public setter lets callers change readiness directly, besides ClearIndex and
        /// RebuildIndexFromPath.
        /// </summary>
        public bool IndexReady {
            get {
                return m_IndexReady;
            }

            set {
                m_IndexReady = value;
            }
        }

        /// <summary>
        /// List of archive base paths used in index
        /// </summary>
        public List<string> ArchiveBasePathList {
            // Returns a copy taken under the lock, so callers can iterate it while the index
            // changes.
            get {
                List<string> list = new List<string>();

                lock (m_IndexLock) {
                    foreach (string path in m_StorageList.Keys) {
                        list.Add(path);
                    }
                }

                return list;
            }
        }

        #endregion

        #region archive queries

        /// <summary>
        /// Sums the recorded FileSize of every indexed clip, so the total reflects the index rather
        /// than a fresh disk scan.
        /// </summary>
        public Int64 GetTotalArchiveSize() {
            Int64 size = 0;

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                            foreach (VideoTimeRange clip in date.VideoTimeline.Values) {
                                size += clip.FileSize;
                            }
                        }
                    }
                }
            }

            return size;
        }

        public Int64 GetInputArchiveSize(string unitName, string inputName) {
            Int64 size = 0;

            if (String.IsNullOrEmpty(unitName)) {
                unitName = this.DefaultArchiveUnit;
            }

            if (String.IsNullOrEmpty(inputName)) {
                return 0;
            }
            
            // Builds the index key from the caller's names: input "videoplayback_1:2" with unit
            // "unitA" gives "videoinput_1:2:unitA". The input name must already carry its ":N"
            // part for the key to match.
            string fullInputName = String.Format("{0}:{1}", inputName.Replace("videoplayback_", "videoinput_"), unitName);

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        if (input.FullInputName == fullInputName) {
                            foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                                foreach (VideoTimeRange clip in date.VideoTimeline.Values) {
                                    size += clip.FileSize;
                                }
                            }
                            // Stops at the first matching input in this storage, but other
                            // storages holding the same input still add to the total.
                            break;
                        }
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// Exact key lookup on the base path; an unknown path yields 0.
        /// </summary>
        public Int64 GetBasePathArchiveSize(string basePath) {
            Int64 size = 0;

            lock (m_IndexLock) {
                if (m_StorageList.ContainsKey(basePath)) {
                    VideoArchiveStorage storage = m_StorageList[basePath];
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                            foreach (VideoTimeRange clip in date.VideoTimeline.Values) {
                                size += clip.FileSize;
                            }
                        }
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// Checks a clip or folder path in both input-folder spellings and returns the spelling
        /// that exists. A rooted path returns the full existing path, file or folder, or null. A
        /// relative path is tried as a file under each base path, and the relative spelling is
        /// returned, not the combined path.
        /// </summary>
        public string VideoFileExist(string path) {
            string file = null;

            string[] splitPath = path.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string altPath = null;
            // Builds altPath from the first segment starting with videoinput_: "videoinput_1-0"
            // becomes "videoinput_1" because everything from the '-' is cut, and "videoinput_1"
            // becomes "videoinput_1-0". Replace swaps every occurrence of that segment text in the
            // path. altPath stays null when no segment matches.
            for (int n = 0; n < splitPath.Length; n++) {
                if (splitPath[n].StartsWith("videoinput_")) {
                    int index = splitPath[n].IndexOf('-');
                    if (index != -1) {
                        altPath = path.Replace(splitPath[n], splitPath[n].Remove(index));
                        break;
                    } else {
                        altPath = path.Replace(splitPath[n], splitPath[n] + "-0");
                        break;
                    }
                }
            }

            // For rooted paths a null altPath just fails the second check, because File.Exists and
            // Directory.Exists return false for null.
            if (Path.IsPathRooted(path)) {
                if (File.Exists(path) || Directory.Exists(path)) {
                    return path;
                }

                if (File.Exists(altPath) || Directory.Exists(altPath)) {
                    return altPath;
                }
            } else {
                // Base paths are tried in sorted key order, and the first hit wins.
                foreach (string basePath in ArchiveBasePathList) {
                    if (File.Exists(Path.Combine(basePath, path))) {
                        file = path;
                        break;
                    } else if (File.Exists(Path.Combine(basePath, altPath))) {
                        file = altPath;
                        break;
                    }
                }
            }

            return file;
        }

        /// <summary>
        /// Linear search of the whole index for an entry whose file name equals searchPattern
        /// exactly, with no wildcards. The returned path is built from the input's storage path and
        /// the day folder name, without checking the disk.
        /// </summary>
        public string QueryAvailableVideoByFile(string searchPattern) {
            bool done = false;
            string file = null;

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                            foreach (VideoTimeRange range in date.VideoTimeline.Values) {
                                if (range.File == searchPattern) {
                                    // Day folders are named yyyy-MM-dd, the same names
                                    // RebuildIndexFromPath and LoadIndexCache parse back into
                                    // days.
                                    string dayDir = Path.Combine(input.StoragePath, date.Date.ToString("yyyy-MM-dd"));
                                    file = Path.Combine(dayDir, range.File);
                                    done = true;
                                    break;
                                }
                            }
                            if (done) {
                                break;
                            }
                        }
                        if (done) {
                            break;
                        }
                    }
                    if (done) {
                        break;
                    }
                }
            }

            return file;
        }

        /// <summary>
        /// Searches the disk, not the index: each storage path is scanned recursively and full
        /// paths are returned. A storage folder that no longer exists makes Directory.GetFiles
        /// throw, and the exception reaches the caller. The scan holds m_IndexLock, so index
        /// updates wait for it.
        /// </summary>
        public List<string> QueryAvailableVideoByFilePattern(string searchPattern) {
            List<String> fileList = new List<string>(); ;

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    fileList.AddRange(Directory.GetFiles(storage.StoragePath, searchPattern, SearchOption.AllDirectories));
                }
            }

            return fileList;
        }

        /// <summary>
        /// Finds the day from vtr.Input and the date part of vtr.Start, which is where the handlers
        /// file a clip, since its start must fall on that day. As a side effect it sets
        /// vtr.DirectoryPath on the caller's object. Returns the existing path in either input
        /// spelling, or null if the file is not on disk or the day is not indexed.
        /// </summary>
        public string GetVideoFileFullPath(VideoTimeRange vtr) {
            string file = null;

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    if (storage.VideoInputList.ContainsKey(vtr.Input)) {
                        VideoArchiveInput input = storage.VideoInputList[vtr.Input];
                        if (input != null) {
                            DateTime date = vtr.Start.Date;
                            if (input.VideoDateline.ContainsKey(date)) {
                                VideoArchiveInputDate videoDate = input.VideoDateline[date];
                                if (videoDate != null) {
                                    vtr.DirectoryPath = Path.Combine(input.StoragePath, videoDate.Date.ToString("yyyy-MM-dd"));
                                    // Stops at the first storage that holds the input and the day,
                                    // even when the file is not found there.
                                    file = VideoFileExist(Path.Combine(vtr.DirectoryPath, vtr.File));
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return file;
        }

        /// <summary>
        /// Query passed bounds (inclusive) for a list of video clips which match the specified input
        /// </summary>
        public List<VideoTimeRange> QueryAvailableVideo(string unitWildcard, string inputWildcard, DateTime start, DateTime end, bool includePath) {
            if (String.IsNullOrEmpty(unitWildcard)) {
                unitWildcard = "*";
            }

            // An empty input or a bare '*' means all inputs; playback input names are rewritten to
            // their videoinput_ form before matching.
            if (String.IsNullOrEmpty(inputWildcard) || (inputWildcard == "*")) {
                inputWildcard = "videoinput_*:*";
            } else {
                inputWildcard = inputWildcard.Replace("videoplayback_", "videoinput_");
            }

            string[] inputList = ExpandInputWildcards(unitWildcard, inputWildcard);
            return QueryAvailableVideoInternal(inputList, start, end, includePath);
        }

        /// <summary>
        /// Returns clones of every clip that overlaps the bounds for the given exact input keys: a
        /// clip qualifies when its start is not after end and its end is after start. For 10:00 to
        /// 10:05, a clip from 09:58 to 10:01 is returned, while one ending exactly at 10:00 or
        /// still open (End unset) is not.
        /// </summary>
        internal List<VideoTimeRange> QueryAvailableVideoInternal(string[] inputs, DateTime start, DateTime end, bool includeFilePath) {
            IonStopWatch queryProfile = IonStopWatch.StartNew("QueryAvailableVideoInternal");

            // MinValue and MaxValue mark an open bound and are left unconverted, so they keep
            // matching everything.
            if (start != DateTime.MinValue) {
                start = start.ToUniversalTime();
            }

            if (end != DateTime.MaxValue) {
                end = end.ToUniversalTime();
            }
            List<VideoTimeRange> results = new List<VideoTimeRange>();

            // Days are compared on their date part, so every day between the two bound dates
            // inclusive is scanned; the clips inside are then checked against the exact times.
            DateTime startDate = start.Date;
            DateTime endDate = end.Date;

            lock (m_IndexLock) {
                foreach (string input in inputs) {
                    foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                        if (storage.VideoInputList.ContainsKey(input)) {
                            VideoArchiveInput videoInput = storage.VideoInputList[input];

                            // Every storage holding the input contributes, so the results come out
                            // in input, storage, day and start-time order.
                            foreach (DateTime date in videoInput.VideoDateline.Keys) {
                                if ((date >= startDate) && (date <= endDate)) {
                                    VideoArchiveInputDate videoDate = videoInput.VideoDateline[date];

                                    foreach (DateTime timeIndex in videoDate.VideoTimeline.Keys) {
                                        VideoTimeRange vtr = videoDate.VideoTimeline[timeIndex];
                                        // Timeline keys are start times in ascending order, so
                                        // once a clip starts after end, every later clip does too.
                                        if (vtr.Start > end) {
                                            break;
                                        }

                                        // (start == MinValue) & (end == MaxValue) when querying for all available video clips

                                        // skip open-ended clips and clips ending before the start
                                        if ((vtr.End == DateTime.MinValue) || (vtr.End <= start)) {
                                            continue;
                                        }
                                        
                                        // DirectoryPath is set on the clone, not on the indexed
                                        // entry.
                                        VideoTimeRange newVtr = vtr.Clone();
                                        if (includeFilePath) {
                                            newVtr.DirectoryPath = Path.Combine(videoInput.StoragePath, videoDate.Date.ToString("yyyy-MM-dd"));
                                        }

                                        results.Add(newVtr);
                                    }
                                } else if (date > end) {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            queryProfile.Stop(string.Format("Start: {0} - End: {1}",start.ToString("yyyy-MM-ddTHH.mm.ss.fff"),end.ToString("yyyy-MM-ddTHH.mm.ss.fff")));

            return results;
        }

        /// <summary>
        /// Uses the same wildcard defaults and playback-name mapping as QueryAvailableVideo.
        /// </summary>
        public List<VideoTimeRange> QueryOldestVideoForInput(string unitWildcard, string inputWildcard, bool allowLocked, bool includeFilePath) {
            if (String.IsNullOrEmpty(unitWildcard)) {
                unitWildcard = "*";
            }

            if (String.IsNullOrEmpty(inputWildcard) || (inputWildcard == "*")) {
                inputWildcard = "videoinput_*:*";
            } else { 
                inputWildcard = inputWildcard.Replace("videoplayback_", "videoinput_"); 
            }

            string[] inputList = ExpandInputWildcards(unitWildcard, inputWildcard);
            return QueryOldestVideoForInputInternal(inputList, allowLocked, includeFilePath);
        }

        /// <summary>
        /// For each input key, returns the first eligible clip of the first day in each storage
        /// that holds the input, at most one per storage. It clones the clip and optionally sets
        /// DirectoryPath. With allowLocked false, only clips whose LockState is exactly Unlocked
        /// qualify, and a day without one moves the search to the next day.
        /// </summary>
        internal List<VideoTimeRange> QueryOldestVideoForInputInternal(string[] inputs, bool allowLocked, bool includeFilePath) {
            List<VideoTimeRange> results = new List<VideoTimeRange>();

            lock (m_IndexLock) {
                foreach (string input in inputs) {
                    // Set once a clip is found and not reset between storages, so in a later
                    // storage holding the same input only its first day is examined.
                    bool foundVideoFile = false;
                    foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                        if (storage.VideoInputList.ContainsKey(input)) {
                            VideoArchiveInput videoInput = storage.VideoInputList[input];

                            foreach (VideoArchiveInputDate videoDate in videoInput.VideoDateline.Values) {
                                foreach (VideoTimeRange tr in videoDate.VideoTimeline.Values) {
                                    if ((tr.LockState == LockState.Unlocked) || allowLocked) {
                                        VideoTimeRange vtr = tr.Clone();
                                        if (includeFilePath) {
                                            vtr.DirectoryPath = Path.Combine(videoInput.StoragePath, videoDate.Date.ToString("yyyy-MM-dd"));
                                        }
                                        results.Add(vtr);

                                        foundVideoFile = true;
                                        break;
                                    }
                                }

                                if (foundVideoFile) {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return results;
        }

        #endregion

        #region wildcard search

        /// <summary>
        /// Turns a unit wildcard and an input wildcard into exact input keys from the index. The
        /// two are joined as "input:unit" and split on '_' and ':'. Fields 1 to 3 are then
        /// compared, each wildcard field matching either as '*' or exactly; field 0, the
        /// "videoinput" prefix, is not compared. Example: "videoinput_*:*" with unit "unitA" gives
        /// "videoinput", "*", "*", "unitA", which matches "videoinput_1:2:unitA". Without any '*',
        /// the joined name is returned unchecked, and empty arguments throw.
        /// </summary>
        internal string[] ExpandInputWildcards(string wildcardUnit, string wildcardInput) {
            if (String.IsNullOrEmpty(wildcardUnit) || String.IsNullOrEmpty(wildcardInput)) {
                throw new Exception("Invalid wildcard, cannot expand.");
            }

            List<string> inputList = new List<string>();

            string fullInputName = wildcardInput + ":" + wildcardUnit;
            if (fullInputName.Contains("*")) {
                string[] wildcards = fullInputName.Split(new char[] { '_', ':' });

                lock (m_IndexLock) {
                    foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                        foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                            string[] input_parts = input.FullInputName.Split(new char[] { '_', ':' });
                            if (wildcards[1] == input_parts[1] || wildcards[1] == "*") {
                                if (wildcards[2] == input_parts[2] || wildcards[2] == "*") {
                                    if (wildcards[3] == input_parts[3] || wildcards[3] == "*") {
                                        // An input present in several storages is listed once.
                                        if (inputList.Contains(input.FullInputName) == false) {
                                            inputList.Add(input.FullInputName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } else {
                inputList.Add(fullInputName);
            }

            return inputList.ToArray();
        }

        #endregion

        #region archive file and index handlers

        /// <summary>
        /// Splits a full clip path into base path, unit, input and day with ParseArchiveFilePath
        /// and forwards to the detailed overload; returns false when the path does not parse.
        /// </summary>
        public bool OnFileCreated(string filePath, DateTime startTime, LockState lockState) {
            bool success = false;

            string basePath = null;
            string unitName = null;
            string inputName = null;
            DateTime day = DateTime.MinValue;
            FileInfo file = null;

            success = ParseArchiveFilePath(filePath, out basePath, out unitName, out inputName, out day, out file);
            if (success) {
                // A fresh FileInfo is built from the path, so Exists and Length reflect the disk
                // at this moment.
                success = OnFileCreated(basePath, unitName, inputName, day, new FileInfo(filePath), startTime, lockState);
            }

            return success;
        }

        /// <summary>
        /// Archive index update handler: OnFileCreated
        /// </summary>
        public bool OnFileCreated(string basePath, string unitName, string inputName, DateTime day, FileInfo file, DateTime startTime, LockState lockState) {
            // Adds a clip that is still recording: it is stored as Partial with End at MinValue,
            // and QueryAvailableVideoInternal skips it until a later update sets an end. Returns
            // false when the file is missing, the day or start is unset, the start's UTC date
            // differs from the day, or the file name is already in that day's timeline.
            bool success = false;

            // The video file has just been created, so we know its start time and we
            // know that it has no end time (yet) and its DateTime component is the
            // date the file was created.

            // We must ensure the startTime passed in is in the same day as the creation day.
            // This is because the reason we have a date index based on the file creation time and
            // the video inside is indexed by the file contents.  Because we may sometimes want query 
            // the system for video in continuous mode when the files are small, we have to be able
            // to make sure the date index always contains the next file and there fore we add it to 
            // the current days index even though its content would be starting on the next day.
            startTime = startTime.ToUniversalTime();
            // Example: for day folder D, a start given in local time that converts to D+1 in UTC
            // fails this check and is only logged.
            if (file.Exists && (day != DateTime.MinValue.Date) && (startTime != DateTime.MinValue) && (startTime.Date == day)) {
                // Convert unit to default unit if empty and make sure input is formated correctly
                if (String.IsNullOrEmpty(unitName)) {
                    unitName = this.DefaultArchiveUnit;
                }

                string fullInput = String.Format("{0}:{1}", inputName, unitName);

                lock (m_IndexLock) {
                    // Step 1: Locate storage point from base path
                    VideoArchiveStorage storage;
                    // Missing storage, input and day entries are created on demand, so a clip
                    // under a base path never passed to AddArchiveBasePath still registers that
                    // path.
                    if (m_StorageList.ContainsKey(basePath)) {
                        storage = m_StorageList[basePath];
                    } else {
                        storage = new VideoArchiveStorage(basePath);
                        m_StorageList.Add(basePath, storage);
                    }

                    // Step 2: Locate input within archive storage
                    VideoArchiveInput videoInput;
                    if (storage.VideoInputList.ContainsKey(fullInput)) {
                        videoInput = storage.VideoInputList[fullInput];
                    } else {
                        videoInput = new VideoArchiveInput(basePath, unitName, inputName);
                        storage.VideoInputList.Add(fullInput, videoInput);
                    }

                    // Step 3: Locate date with input
                    VideoArchiveInputDate videoDate;
                    if (videoInput.VideoDateline.ContainsKey(day)) {
                        videoDate = videoInput.VideoDateline[day];
                    } else {
                        videoDate = new VideoArchiveInputDate(videoInput.StoragePath, day);
                        videoInput.VideoDateline.Add(day, videoDate);
                    }

                    // Step 3.5: Make sure its really a new entry
                    bool isNewEntry = false;
                    // isNewEntry becomes true when a range with this file name already exists. The
                    // range is added only while it stays false, so repeated create events for one
                    // file add it once.
                    foreach (VideoTimeRange range in videoDate.VideoTimeline.Values) {
                        if (range.File == file.Name) {
                            isNewEntry = true;
                            break;
                        }
                    }

                    // Step 4: Generate new video time range for input date
                    if (isNewEntry == false) {
                        VideoTimeRange newRange = new VideoTimeRange();
                        newRange.Input = String.Format("{0}:{1}", inputName, unitName);
                        newRange.File = file.Name;
                        newRange.FileSize = file.Length;
                        newRange.LockState = lockState;
                        newRange.State = VideoClipState.Partial;
                        newRange.Start = startTime;
                        newRange.End = DateTime.MinValue;

                        videoDate.Persisted = false;
                        // Keyed by start time, so another clip already stored at the same start is
                        // replaced. Persisted is cleared so the next timer pass rewrites this
                        // day's index.cache.
                        videoDate.VideoTimeline[newRange.Start] = newRange;

                        success = true;
                    }
                }
            } else {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Invalid time index for {0}, cannot create.  (Day: {1}, Start: {2})", file.Name, day, startTime);
            }

            return success;
        }

        /// <summary>
        /// Archive index update handler: OnFileResync
        /// </summary>
        public bool OnFileResync(string basePath, string unitName, string inputName, DateTime day, FileInfo file, LockState lockState) {
            bool success = false;

            // Convert unit to default unit if empty and make sure input is formated correctly
            if (String.IsNullOrEmpty(unitName)) {
                unitName = this.DefaultArchiveUnit;
            }

            // Brings the index entry for one on-disk clip in line with the file, creating storage,
            // input and day entries when missing. Recorder-locked entries are left alone, and so
            // are entries whose size, start, end, Present state and lock state all match.
            // Otherwise the header is read again only when start or end is unset. Returns true
            // when nothing needed changing or when the entry was stored.
            string fullInput = String.Format("{0}:{1}", inputName, unitName);

            lock (m_IndexLock) {
                // Step 1: Locate storage point from base path
                VideoArchiveStorage storage;
                if (m_StorageList.ContainsKey(basePath)) {
                    storage = m_StorageList[basePath];
                } else {
                    storage = new VideoArchiveStorage(basePath);
                    m_StorageList.Add(basePath, storage);
                }

                // Step 2: Locate input within archive storage
                VideoArchiveInput videoInput;
                if (storage.VideoInputList.ContainsKey(fullInput)) {
                    videoInput = storage.VideoInputList[fullInput];
                } else {
                    videoInput = new VideoArchiveInput(basePath, unitName, inputName);
                    storage.VideoInputList.Add(fullInput, videoInput);
                }

                // Step 3: Locate day from input
                VideoArchiveInputDate videoDate;
                if (videoInput.VideoDateline.ContainsKey(day)) {
                    videoDate = videoInput.VideoDateline[day];
                } else {
                    videoDate = new VideoArchiveInputDate(videoInput.StoragePath, day);
                    videoInput.VideoDateline.Add(day, videoDate);
                }

                // Step 4: Check if update is needed based on file state
                bool update = true;
                string reason = "file missing from index";
                VideoTimeRange origRange = null;
                // The entry is found by file name, and the first match decides.
                foreach (VideoTimeRange range in videoDate.VideoTimeline.Values) {
                    if (range.File == file.Name) {
                        origRange = range.Clone();

                        // If the file has been locked by the recorder, we should leave it this way.
                        if ((range.LockState & LockState.RecorderLocked) == LockState.RecorderLocked) {
                            update = false;
                            break;
                        }

                        // All five conditions must hold for the entry to count as current; the
                        // checks in the else branch only choose the reason written to the log.
                        if ((range.FileSize == file.Length) &&
                            (range.Start != DateTime.MinValue) &&
                            (range.End != DateTime.MinValue) &&
                            (range.State == VideoClipState.Present) &&
                            (range.LockState == lockState)) {
                            update = false;
                            break;
                        } else {
                            update = true;

                            if (range.FileSize != file.Length) {
                                reason = "file size has changed";
                                break;
                            }

                            if ((range.Start == DateTime.MinValue) && (range.End == DateTime.MinValue)) {
                                reason = "missing start and end times";
                                break;
                            }

                            if (range.Start == DateTime.MinValue) {
                                reason = "missing start time";
                                break;
                            }

                            if (range.End == DateTime.MinValue) {
                                reason = "missing end time";
                                break;
                            }

                            if ((range.State == VideoClipState.Present) && (range.LockState == lockState)) {
                                break;
                            }

                            reason = "file state has changed";
                            break;
                        }
                    }
                }

                if (update) {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Outdated archive index entry for {0} ({1}), resyncing index.", file.Name, reason);

                    // Step 4: Generate new video time range for input date
                    if (origRange == null) {
                        origRange = new VideoTimeRange();
                    }

                    origRange.Input = String.Format("{0}:{1}", inputName, unitName);
                    origRange.File = file.Name;
                    origRange.LockState = lockState;

                    // Start and End are passed as out arguments, which C# allows only for fields,
                    // so VideoTimeRange keeps them as fields. GetAsfFileDuration may run the
                    // native repair on the file first.
                    if ((origRange.Start == DateTime.MinValue) || (origRange.End == DateTime.MinValue)) {
                        origRange.State = GetAsfFileDuration(file, out origRange.Start, out origRange.End);
                    } else {
                        origRange.State = VideoClipState.Present;
                    }

                    // Taken after GetAsfFileDuration, which refreshes the FileInfo after a repair,
                    // so a repaired file's new length is recorded.
                    origRange.FileSize = file.Length;
                    ReadMediaInfo(origRange, file);

                    // The clip is stored only if its start lies on the folder's day. On false,
                    // RebuildIndexFromPath deletes the file unless the user locked it.
                    if ((origRange.Start != DateTime.MinValue) && (origRange.Start.Date == day)) {
                        // Clearing Persisted makes the next timer pass save this day's
                        // index.cache.
                        videoDate.Persisted = false;
                        videoDate.VideoTimeline[origRange.Start] = origRange;
                        success = true;
                    }else {
                        m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Invalid time index for {0}, cannot resync.  (Day: {1}, Start: {2})", file.Name, day, origRange.Start);
                    }
                } else {
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Path-based form of OnFileRemoved; returns false when the path does not parse.
        /// </summary>
        public bool OnFileRemoved(string filePath) {
            bool success = false;

            string basePath = null;
            string unitName = null;
            string inputName = null;
            DateTime day = DateTime.MinValue;
            FileInfo file = null;

            success = ParseArchiveFilePath(filePath, out basePath, out unitName, out inputName, out day, out file);
            if (success) {
                success = this.OnFileRemoved(basePath, unitName, inputName, day, file);
            }

            return success;
        }

        /// <summary>
        /// Archive index update handler: OnFileRemoved
        /// </summary>
        public bool OnFileRemoved(string basePath, string unitName, string inputName, DateTime day, FileInfo file) {
            // Convert unit to default unit if empty and make sure input is formated correctly
            if (String.IsNullOrEmpty(unitName)) {
                unitName = this.DefaultArchiveUnit;
            }

            // Removes an unlocked clip from the day's timeline by file name. A clip with any lock
            // bit set stays, and false is returned. A day left with no clips is then dropped from
            // the input.
            string fullInput = String.Format("{0}:{1}", inputName, unitName);

            bool success = false;
            lock (m_IndexLock) {
                // Step 1: Find base path
                if (m_StorageList.ContainsKey(basePath)) {
                    VideoArchiveStorage storage = m_StorageList[basePath];

                    // Step 2: Find input
                    if (storage.VideoInputList.ContainsKey(fullInput)) {
                        VideoArchiveInput input = storage.VideoInputList[fullInput];

                        // Step 3: Find date
                        if (input.VideoDateline.ContainsKey(day)) {
                            VideoArchiveInputDate date = input.VideoDateline[day];

                            int removeIndex = -1;
                            foreach (VideoTimeRange vtr in date.VideoTimeline.Values) {
                                if (String.Compare(vtr.File, file.Name) == 0) {
                                    if (vtr.LockState != LockState.Unlocked) {
                                        break;
                                    }

                                    // IndexOfKey turns the start key into a position so RemoveAt
                                    // can run after the loop, because removing inside the foreach
                                    // would break the enumeration.
                                    removeIndex = date.VideoTimeline.IndexOfKey(vtr.Start);
                                    break;
                                }
                            }

                            if (removeIndex >= 0) {
                                date.Persisted = false;
                                date.VideoTimeline.RemoveAt(removeIndex);
                                success = true;
                            }

                            // This check runs even when nothing was removed, so an already empty
                            // day is dropped too.
                            if (date.VideoTimeline.Count == 0) {
                                input.VideoDateline.Remove(day);
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Removes an entry by the range's input key and start time, looking in the day given by
        /// the date of vtr.Start. Unlike the name-based overload, it does not look at the lock
        /// state and does not drop emptied days. Stops at the first storage where it removes an
        /// entry.
        /// </summary>
        public bool OnFileRemoved(VideoTimeRange vtr) {
            bool success = false;

            lock (m_IndexLock) {
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    if (storage.VideoInputList.ContainsKey(vtr.Input)) {
                        VideoArchiveInput input = storage.VideoInputList[vtr.Input];
                        if (input != null) {
                            DateTime date = vtr.Start.Date;
                            if (input.VideoDateline.ContainsKey(date)) {
                                VideoArchiveInputDate videoDate = input.VideoDateline[date];
                                if ((videoDate != null) && (videoDate.VideoTimeline.ContainsKey(vtr.Start))) {
                                    videoDate.VideoTimeline.Remove(vtr.Start);
                                    success = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Path-based form; parses the path and forwards to the detailed overload.
        /// </summary>
        public bool OnFileUserLockUpdated(string filePath, LockState lockState) {
            bool success = false;

            string basePath = null;
            string unitName = null;
            string inputName = null;
            DateTime day = DateTime.MinValue;
            FileInfo file = null;

            success = ParseArchiveFilePath(filePath, out basePath, out unitName, out inputName, out day, out file);
            if (success) {
                success = OnFileUserLockUpdated(basePath, unitName, inputName, day, new FileInfo(filePath), lockState);
            }

            return success;
        }

        /// <summary>
        /// Archive index update handler: OnFileUserLockUpdated
        /// </summary>
        public bool OnFileUserLockUpdated(string basePath, string unitName, string inputName, DateTime day, FileInfo file, LockState lockState) {
            // Convert unit to default unit if empty and make sure input is formated correctly
            if (String.IsNullOrEmpty(unitName)) {
                unitName = this.DefaultArchiveUnit;
            }

            // Sets or clears the user lock of one clip found by file name and keeps its recorder
            // lock. The user lock is mirrored on disk as an empty "<clip>.asf.lock" file, which
            // RebuildIndexFromPath reads back. Returns false when the clip is not indexed or the
            // lock file cannot be created or deleted; in that second case the lock state in memory
            // has already changed.
            string fullInput = String.Format("{0}:{1}", inputName, unitName);

            bool success = false;
            lock (m_IndexLock) {
                // Step 1: Find base path
                if (m_StorageList.ContainsKey(basePath)) {
                    VideoArchiveStorage storage = m_StorageList[basePath];

                    //Step 2: Find input
                    if (storage.VideoInputList.ContainsKey(fullInput)) {
                        VideoArchiveInput input = storage.VideoInputList[fullInput];

                        // Step 3: Find day
                        if (input.VideoDateline.ContainsKey(day)) {
                            VideoArchiveInputDate date = input.VideoDateline[day];

                            DateTime foundKey = DateTime.MinValue;
                            foreach (VideoTimeRange vtr in date.VideoTimeline.Values) {
                                if (String.Compare(vtr.File, file.Name) == 0) {
                                    foundKey = vtr.Start;
                                    break;
                                }
                            }

                            // MinValue marks that no entry with this file name was found.
                            if (foundKey != DateTime.MinValue) {
                                VideoTimeRange vtr = date.VideoTimeline[foundKey];
                                // Keeps only the recorder bit of the current state, then adds the
                                // user bit from lockState; any other bits in lockState are
                                // ignored. Example: a state with both bits and a lockState without
                                // the user bit leaves only the recorder bit.
                                vtr.LockState &= LockState.RecorderLocked;
                                vtr.LockState |= (lockState & LockState.UserLocked);

                                string lockFilePath = Path.Combine(input.StoragePath, date.Date.ToString("yyyy-MM-dd"));
                                lockFilePath = Path.Combine(lockFilePath, vtr.File + ".lock");
                                FileInfo lockFile = new FileInfo(lockFilePath);

                                try {
                                    if ((vtr.LockState & LockState.UserLocked) == LockState.UserLocked) {
                                        if (lockFile.Exists == false) {
                                            // Create returns an open stream, which is closed at
                                            // once so the empty file is not held open.
                                            lockFile.Create().Close();
                                        }
                                    } else {
                                        if (lockFile.Exists) {
                                            lockFile.Delete();
                                        }
                                    }

                                    success = true;
                                } catch {
                                    success = false;
                                }
                            }
                        }
                    }
                }
            }

            return success;
        }

        public bool OnFileRecorderLockUpdated(string filePath, LockState lockState) {
            bool success = false;

            string basePath = null;
            string unitName = null;
            string inputName = null;
            DateTime day = DateTime.MinValue;
            FileInfo file = null;

            success = ParseArchiveFilePath(filePath, out basePath, out unitName, out inputName, out day, out file);
            if (success) {
                success = OnFileRecorderLockUpdated(basePath, unitName, inputName, day, new FileInfo(filePath), lockState);
            }

            return success;
        }

        /// <summary>
        /// Archive index update handler: OnFileRecorderLockUpdated
        /// </summary>
        public bool OnFileRecorderLockUpdated(string basePath, string unitName, string inputName, DateTime day, FileInfo file, LockState lockState) {
            // Convert unit to default unit if empty and make sure input is formated correctly
            if (String.IsNullOrEmpty(unitName)) {
                unitName = this.DefaultArchiveUnit;
            }

            // Sets or clears the recorder lock of one clip found by file name and keeps its user
            // lock. If the file exists, it then updates the entry's size, state and end time from
            // the header, including the repair attempt in GetAsfFileDuration, and marks the day
            // unpersisted.
            string fullInput = String.Format("{0}:{1}", inputName, unitName);

            bool success = false;
            lock (m_IndexLock) {
                // Step 1: Find base path
                if (m_StorageList.ContainsKey(basePath)) {
                    VideoArchiveStorage storage = m_StorageList[basePath];

                    //Step 2: Find input
                    if (storage.VideoInputList.ContainsKey(fullInput)) {
                        VideoArchiveInput input = storage.VideoInputList[fullInput];

                        // Step 3: Find day
                        if (input.VideoDateline.ContainsKey(day)) {
                            VideoArchiveInputDate date = input.VideoDateline[day];

                            DateTime foundKey = DateTime.MinValue;
                            foreach (VideoTimeRange vtr in date.VideoTimeline.Values) {
                                if (String.Compare(vtr.File, file.Name) == 0) {
                                    foundKey = vtr.Start;
                                    break;
                                }
                            }

                            if (foundKey != DateTime.MinValue) {
                                VideoTimeRange vtr = date.VideoTimeline[foundKey];
                                // Mirror of the user-lock update: keep the user bit and take the
                                // recorder bit from lockState.
                                vtr.LockState &= LockState.UserLocked;
                                vtr.LockState |= (lockState & LockState.RecorderLocked);

                                if (file.Exists) {
                                    vtr.FileSize = file.Length;

                                    DateTime safeStart;
                                    // The parsed start goes into a discarded local, so the entry
                                    // keeps its existing key; only End and State change.
                                    vtr.State = GetAsfFileDuration(file, out safeStart, out vtr.End);
                                }

                                date.Persisted = false;
                                success = true;
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// The base path is the first registered one, in sorted key order, that the path starts
        /// with, and the rest must be exactly unit/input/day/file. Example: base "X" and file
        /// "X/unitA/videoinput_1-2/&lt;day&gt;/c.asf" give unit "unitA", input "videoinput_1:2" and
        /// the day parsed as UTC midnight. Returns false, with the outputs at their defaults or
        /// partly set, when no base matches, the segment count differs, the input lacks the
        /// videoinput_ prefix, or the day does not parse.
        /// </summary>
        private bool ParseArchiveFilePath(string filePath, out string basePath, out string unitName, out string inputName, out DateTime day, out FileInfo file) {
            string[] parts = null;
            string dateString = null;
            bool success = false;

            basePath = null;
            unitName = null;
            inputName = null;
            day = DateTime.MinValue;
            file = null;

            // Catch base path
            lock (m_IndexLock) {
                foreach (string file_basePath in m_StorageList.Keys) {
                    if (filePath.StartsWith(file_basePath)) {
                        basePath = file_basePath;
                        break;
                    }
                }
            }

            if (basePath != null) {
                // Find unit directory
                parts = filePath.Remove(0, basePath.Length + 1).Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });

                // Any other depth is rejected, for example a file placed directly in an input
                // folder.
                if (parts.Length == 4) {
                    unitName = parts[0];

                    inputName = parts[1].Replace('-', ':');
                    if (inputName.IndexOf(':') == -1) {
                        inputName = inputName + ":0";
                    }

                    dateString = parts[2];

                    try {
                        if (!inputName.StartsWith("videoinput_")) {
                            inputName = null;

                            throw new Exception("Invalid input directory.");
                        }

                        day = DateTime.Parse(dateString, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                        file = new FileInfo(filePath);
                        success = true;
                    } catch {
                        success = false;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// When the file parses as Corrupt or Partial, the native repair runs once; on SUCCES the
        /// FileInfo is refreshed and the header is read again. That second result is returned
        /// whatever it is, and a failed repair returns the first result.
        /// </summary>
        private VideoClipState GetAsfFileDuration(FileInfo fileInfo, out DateTime start, out DateTime end) {
            VideoClipState result = GetAsfFileDurationInternal(fileInfo, out start, out end);

            if ((result == VideoClipState.Corrupt) || (result == VideoClipState.Partial)) {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Trying to repair {0} file {1}.", result, fileInfo.Name);

                AsfRepairResult repairResult = AsfFileRepairRepair(m_FileRepairInst, fileInfo.FullName);
                if (repairResult == AsfRepairResult.SUCCES) {
                    // Refresh drops the FileInfo's cached attributes, so callers that read Length
                    // afterwards see the repaired size.
                    fileInfo.Refresh();

                    // Try again
                    result = GetAsfFileDurationInternal(fileInfo, out start, out end);

                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Repaired file {0}.", fileInfo.Name);
                } else {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Could not repair file {0}: {1}.", fileInfo.Name, repairResult);
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the objects inside the ASF header until it reaches File Properties, and sets start
        /// and end in UTC. It returns Present when both are set. It returns Partial when that
        /// object is not reached or its play duration is zero; in the zero case start is set and
        /// end stays MinValue. It returns Corrupt when the file cannot be opened or read, or when
        /// an object fails IsValidAsfHeader.
        /// </summary>
        private VideoClipState GetAsfFileDurationInternal(FileInfo fileInfo, out DateTime start, out DateTime end) {
            Guid fileObjectID = new Guid(ASFObjectGuid.FilePropertiesObject);
            start = DateTime.MinValue;
            end = DateTime.MinValue;

            // Initial offset is the size of the header object
            UInt64 fileOffset = 30;
            Int64 endOffset = 0;

            VideoClipState result = VideoClipState.Missing;

            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            try {
                fileStream = File.OpenRead(fileInfo.FullName);
                // The Unicode encoding has no effect here, since only raw bytes and UInt64 values
                // are read.
                binaryReader = new BinaryReader(fileStream, System.Text.Encoding.Unicode);

                // From here on, a loop that ends without finding File Properties leaves the result
                // at Partial.
                result = VideoClipState.Partial;

                // Skip header object
                fileStream.Position = (Int64)fileOffset;

                // Each object starts with a 16-byte GUID and an 8-byte little-endian size that
                // counts those 24 bytes. The size is added to the offset to reach the next object.
                while (fileStream.Position < fileStream.Length) {
                    Guid objectID = new Guid(binaryReader.ReadBytes(16));
                    UInt64 objectSize = binaryReader.ReadUInt64();

                    // Unknown GUIDs fail this check too, so any object type outside the
                    // ASFObjectGuid list that comes before File Properties makes the file Corrupt.
                    // Every accepted size is at least 26, so each pass moves the position forward.
                    if (IsValidAsfHeader(objectID, objectSize) == false) {
                        m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Invalid ASF header detected: {0} , {1}", objectID, objectSize);
                        throw new Exception("Corrupted ASF header data.");
                    }

                    if (objectID == fileObjectID) {
                        // File properties header starts at offset 48 for the CreationDate and 64 for the PlayDuration fields
                        // CreationDate and so on are stored in 100ns ticks, we divide by 10000000 to get into seconds
                        // Begin at Jan 1st 1601 at midnight, the seconds are split into days and remaining seconds

                        // Offset 48 is CreationDate
                        fileStream.Position = (Int64)(fileOffset + 48);
                        // Example of the split below: 864,000,000,000 ticks become 86,400 seconds,
                        // which is 1 day and 0 seconds, giving the second day of 1601. Any
                        // fraction of a second is dropped.
                        UInt64 startTicks = binaryReader.ReadUInt64();
                        startTicks /= 10000000;

                        // Offset 64 is PlayTime
                        fileStream.Position = (Int64)(fileOffset + 64);
                        // Play duration is also in 100 ns units; a zero value leaves the clip
                        // Partial with no end.
                        UInt64 duration = binaryReader.ReadUInt64();

                        // Build start date
                        start = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        // The day count and the remaining seconds are cast to int for the TimeSpan
                        // constructor.
                        start = start + new TimeSpan((int)(startTicks / 86400), 0, 0, (int)(startTicks % 86400));
                        // start already has kind Utc, so this leaves the value unchanged.
                        start = start.ToUniversalTime();

                        if (duration == 0) {
                            break;
                        }

                        // Whole seconds only: 605,000,000 units give 60 s, and the half second is
                        // dropped.
                        endOffset = (Int64)duration / 10000000;

                        //  Add calculated duration to start date and we are done.  
                        end = start + new TimeSpan(0, 0, (int)endOffset);
                        result = VideoClipState.Present;
                        break;
                    }

                    fileOffset += objectSize;
                    fileStream.Position = (Int64)fileOffset;
                }
            } catch (Exception e) {
                // Any read failure, including a short read at the end of the file, ends here as
                // Corrupt, which makes GetAsfFileDuration try a repair.
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Cannot parse ASF file: {0}", fileInfo.Name);
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, e.ToString());
                result = VideoClipState.Corrupt;
            } finally {
                // Closing the reader also closes the stream, and closing the stream again does no
                // harm.
                if (binaryReader != null) {
                    binaryReader.Close();
                }

                if (fileStream != null) {
                    fileStream.Close();
                }
            }

            return result;
        }

        // Integrity check for all asf headers (we only care about extracting BeginTime and Duration)
        // Information is not guranteed, but we will return false if size or guid is obviously wrong
        private bool IsValidAsfHeader(Guid guid, UInt64 headerSize) {
            // Header and Header Extension must match their fixed sizes exactly. The other listed
            // objects must be at least their fixed size and at most MaxHeaderSize. Example: a File
            // Properties size of 104 passes and 300 does not.
            bool result = true;
            // Guid.ToString gives lower-case hex, so it is upper-cased to match the constants.
            switch (guid.ToString().ToUpper()) {
                case ASFObjectGuid.HeaderObject: result = (headerSize == ASFObjectGuid.HeaderObjectSize); break;
                case ASFObjectGuid.FilePropertiesObject: result = ((headerSize >= ASFObjectGuid.FilePropertiesObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                case ASFObjectGuid.StreamPropertiesObject: result = ((headerSize >= ASFObjectGuid.StreamPropertiesObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                case ASFObjectGuid.HeaderExtensionObject: result = (headerSize == ASFObjectGuid.HeaderExtensionObjectSize); break;
                case ASFObjectGuid.CodecListObject: result = ((headerSize >= ASFObjectGuid.CodecListObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                case ASFObjectGuid.ContentDescriptionObject: result = ((headerSize >= ASFObjectGuid.ContentDescriptionObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                case ASFObjectGuid.MetadataObject: result = ((headerSize >= ASFObjectGuid.MetadataObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                case ASFObjectGuid.StreamBitratePropertiesObject: result = ((headerSize >= ASFObjectGuid.StreamBitratePropertiesObjectSize) && (headerSize <= ASFObjectGuid.MaxHeaderSize)); break;
                default: result = false; break;
            }

            return result;
        }

        /// <summary>
        /// Installs a timeline read from index.cache as the day's whole timeline, replacing any
        /// entries already there and creating the storage, input and day if needed. The day is
        /// marked unpersisted, so the next persist pass writes it back.
        /// </summary>
        private void AddTimelineFromCache(string basePath, string unitName, string inputName, DateTime day, SortedList<System.DateTime, VideoTimeRange> timeline) {
            lock (m_IndexLock) {
                // Convert unit to default unit if empty and make sure input is formated correctly
                if (String.IsNullOrEmpty(unitName)) {
                    unitName = this.DefaultArchiveUnit;
                }

                // Step 1: Locate storage point from base path
                VideoArchiveStorage storage;
                if (m_StorageList.ContainsKey(basePath)) {
                    storage = m_StorageList[basePath];
                } else {
                    storage = new VideoArchiveStorage(basePath);
                    m_StorageList.Add(basePath, storage);
                }

                string fullInput = String.Format("{0}:{1}", inputName, unitName);

                // Step 2: Locate input within archive storage
                VideoArchiveInput videoInput;
                if (storage.VideoInputList.ContainsKey(fullInput)) {
                    videoInput = storage.VideoInputList[fullInput];
                } else {
                    videoInput = new VideoArchiveInput(basePath, unitName, inputName);
                    storage.VideoInputList.Add(fullInput, videoInput);
                }

                // Step 3: Locate day from input
                VideoArchiveInputDate videoDate;
                if (videoInput.VideoDateline.ContainsKey(day)) {
                    videoDate = videoInput.VideoDateline[day];
                } else {
                    videoDate = new VideoArchiveInputDate(videoInput.StoragePath, day);
                    videoInput.VideoDateline.Add(day, videoDate);
                }

                // The list object itself is stored, so LoadIndexCache gives its cache object a new
                // list before the next day.
                videoDate.VideoTimeline = timeline;
                videoDate.Persisted = false;
            }
        }

        #endregion

        #region Index cache management

        private void LoadIndexCache(DirectoryInfo basePath) {
            VideoArchiveIndexCache indexCache = new VideoArchiveIndexCache();

            foreach (DirectoryInfo unitDir in basePath.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                foreach (DirectoryInfo inputDir in unitDir.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                    string fullInputName = inputDir.Name.Replace('-', ':');
                    if (fullInputName.IndexOf(':') == -1) {
                        fullInputName += ":0";
                    }

                    if (fullInputName.StartsWith("videoinput_")) {
                        foreach (DirectoryInfo dayDir in inputDir.GetDirectories("*", SearchOption.TopDirectoryOnly)) {
                            string dayDirPath = Path.Combine(dayDir.FullName, INDEXCACHE_NAME);
                            if (File.Exists(dayDirPath)) {
                                try {
                                    DateTime day = DateTime.Parse(dayDir.Name, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                                    indexCache.Load(dayDirPath, day);
                                    AddTimelineFromCache(basePath.FullName, unitDir.Name, fullInputName, day, indexCache.TimeLine);
                                    // A new list, so the one just installed in the index is not
                                    // shared with later days.
                                    indexCache.TimeLine = new SortedList<DateTime,VideoTimeRange>();
                                } catch (Exception e) {
                                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Unable to load index cache ({0}): {1}", dayDirPath, e.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback, also called at the end of RebuildIndexFromPath. For each day whose
        /// Persisted flag is cleared, it writes index.cache, or, when the timeline is empty,
        /// deletes the cache and tries to remove the day folder; then it sets the flag. The whole
        /// pass, disk writes included, runs under m_IndexLock, so handlers and queries wait for it.
        /// </summary>
        private void PersistIndexCache(object unused) {
            /// NOTE: The archive index cache is no longer versioned, as the need to rebuild the cache
            /// is handled by the VideoArchive process once per startup

            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "Persisting archive index cache...");

            VideoArchiveIndexCache indexCache;

            lock (m_IndexLock) {
                // One cache object is reused. Its TimeLine points at each live timeline in turn,
                // and the held lock keeps that timeline from changing during Save.
                indexCache = new VideoArchiveIndexCache();

                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                            if (! date.Persisted) {

                                // NOTE: Protect path resolution during persistance, otherwise the file sync
                                // will delete directories if it believes the path is no longer existing
                                string inputPath = VideoFileExist(date.StoragePath);
                                // A day folder found under neither input spelling is skipped and
                                // keeps Persisted false, so every later pass tries it again.
                                if (inputPath == null) {
                                    continue;
                                }
                                DirectoryInfo dateDir = new DirectoryInfo(inputPath);
                                if (dateDir.Exists) {
                                    string destination = Path.Combine(inputPath, INDEXCACHE_NAME);
                                    try {
                                        if (date.VideoTimeline.Count > 0) {
                                            indexCache.TimeLine = date.VideoTimeline;
                                            indexCache.Save(destination);
                                        } else {
                                            // File.Delete does not throw when the cache file is
                                            // absent. The non-recursive folder delete fails while
                                            // other files remain, and that failure is ignored.
                                            File.Delete(destination);
                                            // delete now empty archive directory
                                            try {
                                                dateDir.Delete();
                                            } catch {
                                            }
                                        }

                                        // Set only after a successful save or delete; after a
                                        // failure the day is logged and tried again on the next
                                        // pass.
                                        date.Persisted = true;
                                    } catch (Exception e) {
                                        m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Unable to persist index cache ({0}): {1}", dateDir.FullName, e.Message);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "Persisting of archive index cache done.");
        }

        #endregion

        #region Developer debug code

        /// <summary>
        /// Logs every base path, then for each input and day the clip counts by state and the
        /// summed FileSize. With dumpFiles it also lists each clip with its length in whole
        /// seconds, zero-padded to three digits.
        /// </summary>
        public void DebugPrintIndex(bool dumpFiles) {
            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "");
            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Video Archive Index");
            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "------------------------------------------");

            lock (m_IndexLock) {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Video Archive Base Paths:");
                foreach (string basePath in m_StorageList.Keys) {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "- {0}", basePath);
                }
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "");

                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Video Archive Index Content:");
                foreach (VideoArchiveStorage storage in m_StorageList.Values) {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values) {
                        m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Input: {0}  Path: {1}", input.FullInputName, input.StoragePath);

                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values) {
                            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "  {0}  Path: {1}", date.Date.ToShortDateString(), date.StoragePath);

                            int presentCount = 0;
                            int partialCount = 0;
                            int corruptCount = 0;
                            int missingCount = 0;
                            Int64 totalSize = 0;

                            // present, partial, corrupt, missing
                            foreach (VideoTimeRange vtr in date.VideoTimeline.Values) {
                                totalSize += vtr.FileSize;

                                switch (vtr.State) {
                                    case VideoClipState.Present: presentCount++; break;
                                    case VideoClipState.Partial: partialCount++; break;
                                    case VideoClipState.Corrupt: corruptCount++; break;
                                    case VideoClipState.Missing: missingCount++; break;
                                }

                                if (dumpFiles) {
                                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "    {0} - {1} ({2:D3}s) - {3}, {4}, {5} bytes",
                                        vtr.File, vtr.Start, (int)(vtr.End - vtr.Start).TotalSeconds, vtr.State, vtr.LockState, vtr.FileSize);
                                }
                            }

                            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "    Files: {0} present, {1} partial, {2} corrupt, {3} missing", presentCount, partialCount, corruptCount, missingCount);
                            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "    Size: {0} bytes", totalSize);
                        }
                    }
                }
            }

            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "------------------------------------------");
        }

        public void DebugPrintRebuildProfiling(bool final) {
        }

        #endregion
    }
}
