/*
 * Keeps an in-memory index of the files on each attached storage drive, grouped per drive by media
 * type, and reports when drives change or run low on space. Drive add/remove events and new
 * recorder clip paths are only queued by the event handlers; a single background worker started by
 * Initialize drains those queues, one item of each per pass, and rebuilds or updates the index.
 * The index dictionary and every group inside it are shared between that worker and the query
 * methods, with m_IndexLock guarding most access. Initialize must queue the drives already present
 * before starting the worker, and Shutdown stops the worker before the base service shuts down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;


namespace Ion.Services.Media.SimpleMediaIndex
{
    /// <summary>
    /// Service that answers media-file queries from the index and raises OnStorageFull and
    /// OnStorageChanged from its worker thread.
    /// </summary>
    [DisplayName("Simple Media Index Service")]
    [Description("Simple Media Index service")]
    [ServiceIdentifier("SimpleMediaIndexService")]
    [ServiceCategory("A9727246-98DF-4d03-84E7-2E3C916D7D42")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.SimpleMediaIndexServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("SimpleMediaIndexService", "SimpleMediaIndex", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class SimpleMediaIndexService : Ion.Framework.Service.BaseService, ISimpleMediaIndex, IEventSubscribers
    {
        private const string DEFAULT_INDEXING_LOCATION = "/mnt/mc";
        /// <summary>
        /// Fraction of free space below which a drive counts as full, e.g. 4 GB free of 100 GB
        /// gives 0.04, which is below 0.05, so the drive is full.
        /// </summary>
        private const float EMPTYNESS_TRESHOLD = 0.05f;
        private static readonly Guid m_PrivateStore = new Guid("286340fc-c058-408a-9fec-79c536f01e3b");

        /// <summary>
        /// Assigned in Initialize and used both for the starting drive list and for free-space
        /// checks, so CheckStorageFullness needs Initialize to have run first.
        /// </summary>
        private IStorageMonitor m_StorageMonitor = null;

        /// <summary>
        /// One indexed file; Name holds the full path, which is also its key in the owning group.
        /// </summary>
        private class ArchiveFileInfo
        {
            public string Name;
            public long Size;

            public MediaType FileType;
        }

        /// <summary>
        /// Files of one media type on one drive, keyed by full path; a drive holds at most one
        /// group per media type.
        /// </summary>
        private class ArchiveFileGroupInfo : IArchiveFileGroupInfo
        {
            public MediaType m_FileType;
            public Dictionary<string, ArchiveFileInfo> m_Files = new Dictionary<string, ArchiveFileInfo>();

            /// <summary>
            /// Counts and sums sizes in a single pass over a snapshot of the keys; an empty group
            /// yields 0 and 0.
            /// </summary>
            public void GetGroupInfo(out int FileCount, out long TotalSize)
            {
                FileCount = 0;
                TotalSize = 0;
                List<string> filelist = new List<string>(m_Files.Keys);
                for (int ii = 0; ii < filelist.Count; ii++)
                {
                    FileCount++;
                    TotalSize += m_Files[filelist[ii]].Size;
                }
            }

            public MediaType FileType { get { return (m_FileType); } }
            public int FileCount { get { return (m_Files.Count); } }
            /// <summary>
            /// Recomputed on every read by summing the current file sizes; nothing is cached.
            /// </summary>
            public long TotalSize
            {
                get
                {
                    long size = 0;
                    List<string> filelist = new List<string>(m_Files.Keys);
                    for (int ii = 0; ii < filelist.Count; ii++)
                    {
                        size += m_Files[filelist[ii]].Size;
                    }
                    return (size);
                }

            }

        }

        /// <summary>
        /// One indexed drive; IsFull is rewritten by CheckStorageFullness, and groups are added on
        /// demand by GetFileGroup.
        /// </summary>
        private class ArchiveDriveInfo
        {
            public string BasePath;
            public bool IsFull;

            public Dictionary<MediaType, ArchiveFileGroupInfo> ArchiveFiles = new Dictionary<MediaType, ArchiveFileGroupInfo>();

        }

        /// <summary>
        /// A queued drive event that the worker turns into indexing or removal.
        /// </summary>
        private class StorageUpdateInfo
        {
            public enum UpdateAction
            {
                Added,
                Removed
            }

            public string DriveName;
            public UpdateAction Action;
        }

        /// <summary>
        /// Extensions are matched exactly by List.Contains, so matching is case-sensitive and
        /// includes the dot, as FileInfo.Extension returns it; ".ASF" therefore falls into the
        /// unknown group.
        /// </summary>
        private readonly Dictionary<MediaType, List<string>> MEDIA_FILE_EXTENSION_TYPE = new Dictionary<MediaType, List<string>>()
        {
            { MediaType.MEDIA_TYPE_VIDEO, new List<string>(){".asf"}},
            { MediaType.MEDIA_TYPE_AUDIO, new List<string>(){".mp3"}},
        };

        /// <summary>
        /// -1 means no worker thread is running; StartDiskWatch and StopDiskWatch test and reset
        /// it.
        /// </summary>
        private int m_DiskWatchThreadId = -1;
        /// <summary>
        /// Checked at the top of every worker pass and by the stop handler; clearing it ends the
        /// loop after the current pass.
        /// </summary>
        private bool m_DiskWatchLoop = true;
        private ThreadManagerStopHandler m_DiskWatchThreadStopHandler = null;
        private Semaphore m_DiskWatchWaitSem = new Semaphore(0, 1);

        private Queue<StorageUpdateInfo> m_StorageUpdateQueue = new Queue<StorageUpdateInfo>();
        private object m_StorageUpdateQueueLock = new object();
        /// <summary>
        /// Maximum count is 1, so Release throws SemaphoreFullException when it is already
        /// signalled, which is why every Release is wrapped in an empty catch; several enqueues
        /// collapse into one signal, and the worker skips waiting while any queue still holds
        /// items.
        /// </summary>
        private Semaphore m_StorageUpdateQueueSem = new Semaphore(0, 1);

        private Queue<string> m_NewFileQueue = new Queue<string>();
        private object m_NewFileQueueLock = new object();
        private Semaphore m_NewFileQueueSem = new Semaphore(0, 1);


        /// <summary>
        /// Keyed by drive path exactly as delivered by the storage monitor or the drive event; new
        /// clips are matched against these keys through GetFileDrive.
        /// </summary>
        private Dictionary<string, ArchiveDriveInfo> m_IndexedStorage = new Dictionary<string, ArchiveDriveInfo>();
        /// <summary>
        /// Held by the worker while it changes the index and by GetFilesForMedia and
        /// GetFileGroupsInfo while they read it.
        /// </summary>
        private object m_IndexLock = new object();

        //-----------------------------------------------------------------
        //-----------------------------------------------------------------
        public SimpleMediaIndexService()
            : base()
        {
        }

        //-----------------------------------------------------------------
        //-----------------------------------------------------------------
        #region IServiceLifecycle

        public override bool InitializeDatabase()
        {
            // Only moves the health state from unknown to healthy; any exception is swallowed and
            // the method returns true regardless.
            try
            {
                if (HealthCheckManager.GetInstance()[this.Description.Identifier] == HealthCheckState.unknown)
                {
                    HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;
                }
            }
            catch
            {
            }
            return (true);
        }

        /// <summary>
        /// Order matters: the current drives are queued as Added before the worker starts, so its
        /// first passes index them. Any failure marks the service critical and returns false.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                base.Initialize();
                m_StorageMonitor = StorageMonitor.GetInstance();

                // build initial queue
                List<string> drives = m_StorageMonitor.GetCurrentDrives().Select(x => x.Path).ToList();
                lock (m_StorageUpdateQueueLock)
                {
                    for (int ii = 0; ii < drives.Count; ii++)
                    {
                        StorageUpdateInfo info = new StorageUpdateInfo() { DriveName = drives[ii], Action = StorageUpdateInfo.UpdateAction.Added };
                        m_StorageUpdateQueue.Enqueue(info);
                    }
                }

                // Throws if the semaphore is already signalled; ignoring that is harmless because
                // one signal is enough to wake the worker.
                try
                {
                    m_StorageUpdateQueueSem.Release();
                }
                catch { }

                StartDiskWatch();
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.unknown);

                m_Logger.Log(TraceModule.TRACEMODULE_SERVICES, "Initialization error", e);
                return (false);
            }

            // Leaves a state set elsewhere, such as critical, untouched and only promotes unknown
            // to healthy.
            if (HealthCheckManager.GetInstance()[this.Description.Identifier] == HealthCheckState.unknown)
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;
            }

            return (true);
        }

        public override void Shutdown()
        {
            // The worker is stopped first so it is no longer touching the index when the base
            // service shuts down.
            StopDiskWatch();

            base.Shutdown();
        }

        public override bool Validate()
        {
            return (true);
        }

        #endregion

        //-----------------------------------------------------------------
        //-----------------------------------------------------------------
        #region ISimpleMediaIndex

        public bool IsStorageFull(string StoragePath, out bool IsFull)
        {
            // Returns false for a path that is not indexed and then leaves IsFull at true; for
            // indexed drives IsFull is the value from the last fullness check, which runs at most
            // once a minute.
            bool found = false;
            IsFull = true;
            ArchiveDriveInfo driveInfo = null;
            if (m_IndexedStorage.TryGetValue(StoragePath, out driveInfo))
            {
                found = true;
                IsFull = driveInfo.IsFull;
            }

            return (found);
        }

        public IList<string> GetIndexedStorages()
        {
            // Returns a read-only copy of the current drive keys, so later index changes do not
            // show in it.
            List<string> retStorages = new List<string>(m_IndexedStorage.Keys);
            return (retStorages.AsReadOnly());
        }

        /// <summary>
        /// Gathers the full paths of every file of the given type across all drives, in dictionary
        /// order; the list is empty when no drive has that type.
        /// </summary>
        public IList<string> GetFilesForMedia(MediaType Type)
        {
            List<string> retFiles = new List<string>();

            lock (m_IndexLock)
            {
                List<string> drives = new List<string>(m_IndexedStorage.Keys);
                for (int ii = 0; ii < drives.Count; ii++)
                {
                    // check if media type is present
                    ArchiveFileGroupInfo groupInfo = null;
                    if (m_IndexedStorage[drives[ii]].ArchiveFiles.TryGetValue(Type, out groupInfo))
                    {
                        retFiles.AddRange(groupInfo.m_Files.Keys);
                    }
                }
            }

            return (retFiles.AsReadOnly());
        }

        /// <summary>
        /// An unknown storage path yields an empty dictionary. The copied dictionaries still refer
        /// to the same ArchiveFileInfo objects, so size refreshes made later by the worker show
        /// through.
        /// </summary>
        public Dictionary<MediaType, IArchiveFileGroupInfo> GetFileGroupsInfo(string Storage)
        {
            Dictionary<MediaType, IArchiveFileGroupInfo> retGroups = new Dictionary<MediaType, IArchiveFileGroupInfo>();

            ArchiveDriveInfo foundDrive = null;
            lock (m_IndexLock)
            {
                if (m_IndexedStorage.TryGetValue(Storage, out foundDrive))
                {
                    List<MediaType> summaryFileTypes = new List<MediaType>(foundDrive.ArchiveFiles.Keys);
                    for (int ii = 0; ii < summaryFileTypes.Count; ii++)
                    {
                        // Each group is handed out as a copy of its file list taken at call time.
                        ArchiveFileGroupInfo group = foundDrive.ArchiveFiles[summaryFileTypes[ii]];
                        retGroups.Add(summaryFileTypes[ii], new ArchiveFileGroupInfo() { m_FileType = group.m_FileType, m_Files = new Dictionary<string, ArchiveFileInfo>(group.m_Files) });
                    }
                }
            }

            return (retGroups);
        }

        /// <summary>
        /// Raised on the worker thread while m_IndexLock is held, with the drive's BasePath, only
        /// when a drive goes from not full to full.
        /// </summary>
        public event SimpleMediaIndex_StorageFullDelegate OnStorageFull;
        /// <summary>
        /// Raised on the worker thread under m_IndexLock after each processed add or remove,
        /// including duplicate adds and removals of unknown paths.
        /// </summary>
        public event SimpleMediaIndex_StorageChangedDelegate OnStorageChanged;

        #endregion
        //-----------------------------------------------------------------
        //-----------------------------------------------------------------
        #region EventCallback

        [Ion.Framework.EventSubscriberAttribute("System/DriveListChanged")]
        public void OnStorageUpdate(object sender, string topicName, EventArgs e)
        {
            // Runs on the event publisher's thread and only queues the request; the worker does
            // the indexing. Exceptions, such as event args that are not EventManagerArgs, are
            // logged and dropped.
            try
            {
                EventManagerArgs eventDataArgs = e as EventManagerArgs;
                m_Logger.Log(TraceModule.TRACEMODULE_SERVICES, TraceLevel.LOGLEVEL_NORMAL, "OnStorageUpdate drive {0} {1}", eventDataArgs["drive"], eventDataArgs["action"]);

                string driveName = Convert.ToString(eventDataArgs["drive"]);
                string actionName = Convert.ToString(eventDataArgs["action"]);
                // The compare is case-sensitive, so only "added" maps to Added; "Added", an empty
                // value or anything else becomes Removed.
                StorageUpdateInfo.UpdateAction enumAction = (string.Compare("added", actionName) == 0) ? StorageUpdateInfo.UpdateAction.Added : StorageUpdateInfo.UpdateAction.Removed;

                StorageUpdateInfo updateInfo = new StorageUpdateInfo() { DriveName = driveName, Action = enumAction };
                lock (m_StorageUpdateQueueLock)
                {
                    m_StorageUpdateQueue.Enqueue(updateInfo);
                }

                try
                {
                    m_StorageUpdateQueueSem.Release();
                }
                catch { }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_SERVICES, exc);
            }

        }

        /// <summary>
        /// Queues the clip path for the worker; unlike OnStorageUpdate, it does not catch
        /// exceptions.
        /// </summary>
        [Ion.Framework.EventSubscriberAttribute("System/RecorderClipUpdated")]
        public void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            string newClip = Convert.ToString((e as EventManagerArgs)["clip"]);
            lock (m_NewFileQueueLock)
            {
                m_NewFileQueue.Enqueue(newClip);
            }

            try
            {
                m_NewFileQueueSem.Release();
            }
            catch { }
        }

        #endregion

        //-----------------------------------------------------------------
        //-----------------------------------------------------------------

        private void StartDiskWatch()
        {
            // The stop-handler delegate is created once and reused across restarts.
            if (m_DiskWatchThreadStopHandler == null)
            {
                m_DiskWatchThreadStopHandler = DiskWatchThreadStop;
            }

            // Only one worker runs at a time; calling again while it runs does nothing.
            if (-1 == m_DiskWatchThreadId)
            {
                m_DiskWatchLoop = true;
                m_DiskWatchThreadId = ThreadManager.GetInstance().CreateThread("DiskWatch", DiskWatch, true, m_DiskWatchThreadStopHandler);
            }
        }

        /// <summary>
        /// Clears the loop flag before waking and stopping the thread so the current pass is its
        /// last, waits up to 500 ms, then resets the id so StartDiskWatch can start a new worker.
        /// </summary>
        private void StopDiskWatch()
        {
            if (m_DiskWatchThreadId != -1)
            {
                m_DiskWatchLoop = false;

                try
                {
                    m_DiskWatchWaitSem.Release();
                }
                catch { }

                ThreadManager.GetInstance().StopThread(m_DiskWatchThreadId, 500);
                m_DiskWatchThreadId = -1;
            }
        }

        /// <summary>
        /// Answers true only once StopDiskWatch has cleared the loop flag.
        /// </summary>
        private bool DiskWatchThreadStop(int threadId, Exception e)
        {
            if (false == m_DiskWatchLoop)
                return (true);

            return (false);
        }

        /// <summary>
        /// Each pass handles at most one drive update, then at most one new clip, then a fullness
        /// check if more than a minute has passed since the last one.
        /// </summary>
        private void DiskWatch()
        {
            // MinValue makes the first pass run the fullness check straight away.
            DateTime lastStorageFullCheck = DateTime.MinValue;
            TimeSpan storageCheckInterval = new TimeSpan(0, 1, 0);

            while (m_DiskWatchLoop)
            {
                try
                {
                    // take event only if there is no other work to do first
                    if ((m_StorageUpdateQueue.Count == 0) && (m_NewFileQueue.Count == 0))
                    {
                        WaitHandle.WaitAny(new WaitHandle[] { m_StorageUpdateQueueSem }, 250);
                    }

                    // event on added storage first
                    StorageUpdateInfo updateInfo = null;
                    lock (m_StorageUpdateQueueLock)
                    {
                        if (m_StorageUpdateQueue.Count > 0)
                        {
                            updateInfo = m_StorageUpdateQueue.Dequeue();
                        }
                    }

                    // process the update info
                    if (updateInfo != null)
                    {
                        // IndexDrive takes m_IndexLock again; Monitor locks are reentrant on the
                        // same thread, so this nesting does not block.
                        lock (m_IndexLock)
                        {
                            if (updateInfo.Action == StorageUpdateInfo.UpdateAction.Added)
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Indexing {0}", updateInfo.DriveName);

                                // A duplicate Added is logged and ignored, so a drive is never
                                // re-scanned; refreshing it takes a Removed followed by an Added.
                                if (m_IndexedStorage.ContainsKey(updateInfo.DriveName))
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Adding path {0} while already there", updateInfo.DriveName);
                                }
                                else
                                {
                                    // If the scan fails, the drive stays out of the index, yet the
                                    // completion message below is still logged.
                                    IndexDrive(updateInfo.DriveName);
                                }

                                m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Indexing {0} Completed", updateInfo.DriveName);
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Removing {0}", updateInfo.DriveName);

                                if (!m_IndexedStorage.ContainsKey(updateInfo.DriveName))
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Removing path {0} while not there", updateInfo.DriveName);
                                }
                                else
                                {
                                    m_IndexedStorage.Remove(updateInfo.DriveName);
                                }
                            }

                            if (null != OnStorageChanged)
                            {
                                OnStorageChanged();
                            }
                        }
                    }

                    // then new file info
                    string newFileInfo = null;
                    lock (m_NewFileQueueLock)
                    {
                        if (m_NewFileQueue.Count > 0)
                        {
                            newFileInfo = m_NewFileQueue.Dequeue();
                        }
                    }

                    // process the new file info
                    if (newFileInfo != null)
                    {
                        lock (m_IndexLock)
                        {
                            // FileInfo.Length throws FileNotFoundException when the clip no longer
                            // exists; the outer catch logs it and the clip is dropped.
                            FileInfo newFile = new FileInfo(newFileInfo);

                            ArchiveDriveInfo driveInfo = null;
                            string fileDrive = GetFileDrive(newFile);
                            if (m_IndexedStorage.TryGetValue(fileDrive, out driveInfo))
                            {
                                // Created on demand, so files with unlisted extensions go into the
                                // MEDIA_TYPE_UNKOWN group.
                                ArchiveFileGroupInfo fileGroup = GetFileGroup(driveInfo, newFile.Extension, true);
                                ArchiveFileInfo fileInfo = null;
                                // A clip already indexed only has its size refreshed, since a
                                // recorder clip can grow between updates.
                                if (fileGroup.m_Files.TryGetValue(newFileInfo, out fileInfo))
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex File already present in index {0}", newFileInfo);
                                    fileInfo.Size = newFile.Length;
                                }
                                else
                                {
                                    fileInfo = new ArchiveFileInfo() { FileType = fileGroup.m_FileType, Name = newFileInfo, Size = newFile.Length };
                                    fileGroup.m_Files.Add(newFileInfo, fileInfo);
                                }
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex Trying to add file to unknown storage {0}", fileDrive);
                            }
                        }
                    }

                    // check storage fullness
                    DateTime cur = DateTime.UtcNow;
                    // With a one-minute interval, a check at 10:00:00 makes passes until just
                    // after 10:01:00 skip this block.
                    if ((cur - lastStorageFullCheck) > storageCheckInterval)
                    {
                        lock (m_IndexLock)
                        {
                            List<string> drives = new List<string>(m_IndexedStorage.Keys);
                            for (int ii = 0; ii < drives.Count; ii++)
                            {
                                ArchiveDriveInfo driveInfo = m_IndexedStorage[drives[ii]];
                                // CheckStorageFullness is evaluated first, so it runs for every
                                // drive; the event fires only on a change to full, while a change
                                // back to not full is recorded silently.
                                if (CheckStorageFullness(driveInfo) && driveInfo.IsFull)
                                {
                                    if (null != OnStorageFull)
                                    {
                                        OnStorageFull(driveInfo.BasePath);
                                    }
                                }
                            }
                        }
                        // Set after the whole sweep, so the next check is measured from this pass.
                        lastStorageFullCheck = cur;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from a pass is logged and the loop continues with the next
                    // pass.
                    m_Logger.Log(TraceModule.TRACEMODULE_WARNING, e);
                }
            }
        }

        //-----------------------------------------------------------------
        //-----------------------------------------------------------------

        private bool CheckStorageFullness(ArchiveDriveInfo DriveInfo)
        {
            // Returns true only when IsFull changed. If the monitor reports a total of 0, IsFull
            // keeps its old value and the result is false.
            bool stateChanged = false;

            bool wasFull = DriveInfo.IsFull;
            long freeSpace = 0;
            long totalSpace = 0;

            // Free space is returned and the total comes back through the out parameter.
            freeSpace = m_StorageMonitor.GetFreeSpace(DriveInfo.BasePath, out totalSpace);

            if (totalSpace != 0)
            {
                // Example: 200 GB total with 12 GB free gives 0.06, not full; with 8 GB free it
                // gives 0.04, full.
                if (((float)freeSpace / totalSpace) < EMPTYNESS_TRESHOLD)
                {
                    DriveInfo.IsFull = true;
                }
                else
                {
                    DriveInfo.IsFull = false;
                }
            }

            // XOR is true exactly when the old and new states differ.
            if (wasFull ^ DriveInfo.IsFull)
            {
                stateChanged = true;
            }

            return (stateChanged);
        }

        /// <summary>
        /// Comparison for Array.Sort: nulls sort first and names compare case-insensitively under
        /// the invariant culture. Only the file name is compared, so equal names in different
        /// folders tie.
        /// </summary>
        private int SortFilesAlpha(FileInfo x, FileInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return (0);
                }
                else
                {
                    return (-1);
                }
            }
            else
            {
                if (y == null)
                {
                    return (1);
                }
                else
                {
                    return (String.Compare(x.Name, y.Name, StringComparison.InvariantCultureIgnoreCase));
                }
            }
        }

        /// <summary>
        /// Builds a fresh drive entry and adds it to the index only after the whole scan succeeds;
        /// an exception anywhere leaves the drive out entirely and is only logged.
        /// </summary>
        private void IndexDrive(string DrivePath)
        {
            ArchiveDriveInfo driveInfo = new ArchiveDriveInfo();
            driveInfo.BasePath = DrivePath;
            driveInfo.IsFull = false;

            try
            {
                DirectoryInfo root = new DirectoryInfo(DrivePath);

                lock (m_IndexLock)
                {
                    if (root != null)
                    {
                        // A recursive scan; an error such as a missing or unreadable directory
                        // aborts the whole drive.
                        FileInfo[] fileList = root.GetFiles("*", SearchOption.AllDirectories);

                        // sort by name
                        Array.Sort(fileList, SortFilesAlpha);

                        for (int ii = 0; ii < fileList.Length; ii++)
                        {
                            FileInfo file = fileList[ii];

                            // One group per media type, chosen from each file's extension.
                            ArchiveFileGroupInfo fileGroup = GetFileGroup(driveInfo, file.Extension, true);
                            fileGroup.m_Files.Add(file.FullName, new ArchiveFileInfo() { FileType = fileGroup.m_FileType, Name = file.FullName, Size = file.Length });
                        }

                        // Dictionary.Add throws if the path is already present; the worker checks
                        // ContainsKey before calling.
                        m_IndexedStorage.Add(DrivePath, driveInfo);
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_DATA, TraceLevel.LOGLEVEL_NORMAL, "SimpleMediaIndex exception while indexing {0} : \n {1}", DrivePath, e.ToString());
            }
        }

        /// <summary>
        /// Linear scan that stops at the first match, e.g. ".mp3" gives MEDIA_TYPE_AUDIO, while
        /// ".MP3" or an empty extension gives MEDIA_TYPE_UNKOWN.
        /// </summary>
        private MediaType GetFileMediaType(string Extension)
        {
            MediaType result = MediaType.MEDIA_TYPE_UNKOWN;
            List<MediaType> mediaTypes = new List<MediaType>(MEDIA_FILE_EXTENSION_TYPE.Keys);

            for (int ii = 0; ((ii < mediaTypes.Count) && (result == MediaType.MEDIA_TYPE_UNKOWN)); ii++)
            {
                MediaType curType = mediaTypes[ii];
                if (MEDIA_FILE_EXTENSION_TYPE[curType].Contains(Extension))
                {
                    result = curType;
                }
            }

            return (result);
        }

        /// <summary>
        /// With Create false this can return null; the callers here all pass true.
        /// </summary>
        private ArchiveFileGroupInfo GetFileGroup(ArchiveDriveInfo Drive, string Extension, bool Create)
        {
            ArchiveFileGroupInfo result = null;
            MediaType mediaType = GetFileMediaType(Extension);
            if (!Drive.ArchiveFiles.TryGetValue(mediaType, out result) && Create)
            {
                result = new ArchiveFileGroupInfo() { m_FileType = mediaType };
                Drive.ArchiveFiles.Add(mediaType, result);
            }

            return (result);
        }

        /// <summary>
        /// The result must equal the key used when the drive was indexed, otherwise the worker logs
        /// the clip as belonging to unknown storage.
        /// </summary>
        private string GetFileDrive(FileInfo File)
        {
            return (IonDriveInfo.GetRootFolder(File.DirectoryName));
        }

        /// <summary>
        /// Registers the same two handlers and topics that the EventSubscriberAttribute markers
        /// above name.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var subscriber = new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated)
            };
            return subscriber.GetEnumerator();
        }
    }
}
