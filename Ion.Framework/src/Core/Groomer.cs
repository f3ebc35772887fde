/*
 * Frees archive space for each recorder type by removing archive index entries, driven by one pool
 * thread that runs a pass every grooming period. Callers set up a per-type source (grooming
 * method, retention inputs, storage-full delegate), attach storage through
 * RegisterRecordingStorage, then call ActivateGrooming to start the thread; DeactivateGrooming
 * stops it once no type is active. Each pass checks whether the active archive's drive or quota is
 * full, looks for another profile with room, tells the recorder through its delegate, then runs
 * chronological, retention or no grooming. The sources and their StorageFull, ArchiveFull and
 * Suspended flags are shared between callers and the thread; where both locks are taken,
 * m_GroomerLock always comes before a source's LockObject.
 */
using Ion.Framework.Archiving;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Singleton that serves both as the grooming control interface and as the storage registration
    /// interface, so recorders configure it and hand it their storage through the same instance.
    /// </summary>
    public class Groomer : IGroomer, IRecordingStorageHandler
    {
        /// <summary>
        /// Per-recorder-type state, created on first use by GetGroomerSource; its flags are written
        /// by caller threads and by the grooming thread.
        /// </summary>
        internal class GroomerSource
        {
            public RecorderType RecorderType;
            public RecorderGroomingMethod GroomingMethod;
            public IRecordingStorage RecordingStorage;
            /// <summary>
            /// Set when the active drive is full or cannot record and no other profile has room;
            /// after each groomed entry it is recomputed as true only when every profile's storage
            /// reports full.
            /// </summary>
            public bool StorageFull;
            /// <summary>
            /// Set only by PerformGrooming when the active archive passes its 95% threshold and no
            /// other profile has room; cleared only by the two size-based grooming methods once a
            /// profile drops under its threshold.
            /// </summary>
            public bool ArchiveFull;
            public OnStorageFull StorageFullDelegate;
            /// <summary>
            /// Skips all grooming for this type; PerformGrooming checks it, and each grooming
            /// method checks it again under LockObject before removing anything.
            /// </summary>
            public bool Suspended;

            /// <summary>
            /// Keyed by full input name; only inputs with StrictRetentionTime set are read, by
            /// DoStrictRetentionGrooming.
            /// </summary>
            public Dictionary<string, GroomerInput> GroomerInputs = new Dictionary<string, GroomerInput>();
            public object LockObject = new object();
        }

        /// <summary>
        /// A struct, so the dictionary holds copies; changing a setting means storing a new value
        /// through ConfigureRetention.
        /// </summary>
        internal struct GroomerInput
        {
            public string FullInputName;
            public uint MinRetentionTime;
            public uint MaxRetentionTime;
            /// <summary>
            /// Returns a retention in days for one entry; the media branch of strict grooming uses
            /// it to set that entry's own cutoff.
            /// </summary>
            public ComputeRetentionTimeHandler RetentionTime;
            public bool StrictRetentionTime;
        }

        private const string c_GroomingTimerName = "Groomer";
        /// <summary>
        /// Seconds between passes; GroomingPeriod halves it on some boards.
        /// </summary>
        private const int c_GroomingPeriod = 30;
        /// <summary>
        /// Example: an ArchiveAllowedSpace of 1000 gives a threshold of 950; the same factor is
        /// used by every size check in this class.
        /// </summary>
        private const double c_GroomingArchiveFullPercent = 0.95; // End grooming when archive reach 95% of full size

        private static Groomer s_Instance = null;
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// -1 means no grooming thread is running; StartGroomer and StopGroomer use only this value
        /// to decide whether one exists.
        /// </summary>
        private int m_GroomerThreadId = -1;
        /// <summary>
        /// Initial count 0 and maximum 1: the thread's timed wait normally times out, and a Release
        /// from StopGroomer wakes it early; a second Release while one is still pending throws
        /// SemaphoreFullException.
        /// </summary>
        private readonly Semaphore m_GroomerThreadWaitSem = new Semaphore(0, 1);
        private readonly string m_GroomerName = "Groomer";

        private readonly object m_GroomerLock = new object();

        private readonly Ion.Framework.Logging.ILogger m_Logger;
        private bool m_LoggerActive;

        private readonly StorageManager m_StorageManager = StorageManager.GetInstance();

        private readonly Dictionary<RecorderType, GroomerSource> m_GroomerSources = new Dictionary<RecorderType, GroomerSource>();
        /// <summary>
        /// Tracks which types asked for grooming; the thread keeps running while any value is true.
        /// GetGroomerSource adds a false entry alongside each new source.
        /// </summary>
        private readonly Dictionary<RecorderType, bool> m_GroomerActive = new Dictionary<RecorderType, bool>();

        private ThreadManagerStopHandler m_GroomerThreadStopHandler;
        /// <summary>
        /// Read by the thread loop and by the stop handler; set true in StartGroomer and cleared
        /// only in StopGroomer.
        /// </summary>
        private bool m_GroomerLoop;

        /// <summary>
        /// Start of the current two-hour window for the groomed-size log; m_TotalGroomedSize
        /// accumulates every grooming method's total and is reset when the window is logged.
        /// </summary>
        private DateTime m_LastGroomingLog = DateTime.Now;
        private long m_TotalGroomedSize;

        /// <summary>
        /// Free-space values and their update times keyed by path prefix; InvalidatePathCache drops
        /// the pair whose key prefixes a groomed path.
        /// </summary>
        private readonly Dictionary<string, DateTime> m_StorageFreeSpaceUpdate = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, long> m_StorageFreeSpaceCache = new Dictionary<string, long>();

        private Groomer()
        {
            m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
        }

        /// <summary>
        /// The instance is created under s_LockObject, so concurrent first calls still produce a
        /// single Groomer.
        /// </summary>
        public static IGroomer GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new Groomer();
                }
            }

            return s_Instance;
        }

        /// <summary>
        /// In seconds: 30 normally, 15 on the Android board family when not running on an emulator;
        /// the thread multiplies it by 1000 for its wait.
        /// </summary>
        public int GroomingPeriod
        {
            get
            {
                if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL) == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID
                    && !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return c_GroomingPeriod/2;
                }
                return c_GroomingPeriod;
            }
        }

        /// <summary>
        /// Gates only the logs wrapped in m_LoggerActive checks; warnings, exceptions, the two-hour
        /// total and the once-per-day messages are logged regardless.
        /// </summary>
        public void ActivateLogs(bool activate)
        {
            m_LoggerActive = activate;
        }

        /// <summary>
        /// Creates the source on first request, so even a getter such as GetGroomingMethod adds a
        /// type to both dictionaries. Callers already hold m_GroomerLock; the lock here is
        /// reentrant for them.
        /// </summary>
        private GroomerSource GetGroomerSource(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                if (!m_GroomerSources.ContainsKey(recorderType))
                {
                    m_GroomerSources[recorderType] = new GroomerSource()
                    {
                        RecorderType = recorderType
                    };
                    m_GroomerActive[recorderType] = false;
                }
                return m_GroomerSources[recorderType];
            }
        }

        public RecorderGroomingMethod GetGroomingMethod(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                return GetGroomerSource(recorderType).GroomingMethod;
            }
        }

        public void SetGroomingMethod(RecorderType recorderType, RecorderGroomingMethod groomingType)
        {
            lock (m_GroomerLock)
            {
                GetGroomerSource(recorderType).GroomingMethod = groomingType;
            }
        }

        /// <summary>
        /// Adds or replaces the input keyed by fullInputName; retention values are days, applied
        /// with AddDays. For media and snapshot types, strict grooming splits fullInputName at its
        /// last ':', so such a name needs one.
        /// </summary>
        public void ConfigureRetention(RecorderType recorderType, string fullInputName, uint minRetentionTime, uint maxRetentionTime, ComputeRetentionTimeHandler retentionTimeHandler, bool strict)
        {
            lock (m_GroomerLock)
            {
                var recorderSource = GetGroomerSource(recorderType);
                var input = new GroomerInput()
                {
                    FullInputName = fullInputName,
                    MinRetentionTime = minRetentionTime,
                    MaxRetentionTime = maxRetentionTime,
                    RetentionTime = retentionTimeHandler,
                    StrictRetentionTime = strict
                };
                if (recorderSource.GroomerInputs.ContainsKey(fullInputName))
                {
                    recorderSource.GroomerInputs[fullInputName] = input;
                }
                else
                {
                    recorderSource.GroomerInputs.Add(fullInputName, input);
                }
            }
        }

        /// <summary>
        /// A grooming pass holds m_GroomerLock from start to end, so this call waits for a running
        /// pass to finish; the flag then applies from the next pass.
        /// </summary>
        public void Suspend(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                var recorderSource = GetGroomerSource(recorderType);
                lock (recorderSource.LockObject)
                {
                    recorderSource.Suspended = true;
                }
            }
        }

        /// <summary>
        /// Like Suspend, this waits for any running pass; grooming for the type restarts on the
        /// next pass.
        /// </summary>
        public void Resume(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                var recorderSource = GetGroomerSource(recorderType);
                lock (recorderSource.LockObject)
                {
                    recorderSource.Suspended = false;
                }
            }
        }

        /// <summary>
        /// Grooming is activated only when a storage-full delegate is registered; otherwise nothing
        /// starts and false is returned, so RegisterStorageFullUpdate must come first.
        /// </summary>
        public bool ActivateGrooming(RecorderType recorderType)
        {
            var result = false;

            lock (m_GroomerLock)
            {
                var recorderSource = GetGroomerSource(recorderType);
                if (null != recorderSource.StorageFullDelegate)
                {
                    m_GroomerActive[recorderType] = true;

                    StartGroomer();
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// A null delegate is ignored and the existing one kept; UnRegisterStorageFullUpdate is the
        /// way to clear it.
        /// </summary>
        public void RegisterStorageFullUpdate(RecorderType recorderType, OnStorageFull storageFullDelegate)
        {
            lock (m_GroomerLock)
            {
                var recorderSource = GetGroomerSource(recorderType);
                if (storageFullDelegate != null)
                {
                    recorderSource.StorageFullDelegate = storageFullDelegate;
                }
            }
        }

        public void UnRegisterStorageFullUpdate(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                GetGroomerSource(recorderType).StorageFullDelegate = null;
            }
        }

        /// <summary>
        /// The indexer adds the entry if the type is unknown; the thread stops only when every type
        /// in m_GroomerActive is inactive.
        /// </summary>
        public void DeactivateGrooming(RecorderType recorderType)
        {
            lock (m_GroomerLock)
            {
                m_GroomerActive[recorderType] = false;

                StopGroomer();
            }
        }

        /// <summary>
        /// Called under m_GroomerLock. The stop handler is created once and reused; a thread is
        /// requested only when none is running, so repeated activations share one thread.
        /// </summary>
        private void StartGroomer()
        {
            if (null == m_GroomerThreadStopHandler)
            {
                m_GroomerThreadStopHandler = new ThreadManagerStopHandler(GroomerThreadStop);
            }

            if (-1 == m_GroomerThreadId)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "Starting Groomer");

                m_GroomerLoop = true;
                m_GroomerThreadId = ThreadManager.GetInstance().GetPoolThread(
                    ThreadManager.GetInstance().SystemThreadPoolId,
                    m_GroomerName,
                    new ThreadStart(GroomerThread),
                    true,
                    m_GroomerThreadStopHandler);
            }
        }

        /// <summary>
        /// Does nothing while any type is still active.
        /// </summary>
        private void StopGroomer()
        {
            if (-1 != m_GroomerThreadId)
            {
                if (m_GroomerActive.Values.All(x => x == false))
                {
                    // Cleared before the wake-up so the woken thread finds the loop flag false and
                    // leaves its while loop.
                    m_GroomerLoop = false;
                    try
                    {
                        // Wakes the thread from its timed wait; if a count is already pending the
                        // exception is ignored, since the thread will wake anyway.
                        m_GroomerThreadWaitSem.Release(1);
                    }
                    catch (SemaphoreFullException)
                    {
                        // Ignore
                    }
                    // Waits up to 1000 ms for the thread, then marks that no thread exists so a
                    // later StartGroomer requests a new one.
                    ThreadManager.GetInstance().StopThread(m_GroomerThreadId, 1000);
                    m_GroomerThreadId = -1;
                }
            }
        }

        /// <summary>
        /// Handler passed to the thread manager; returns true only once StopGroomer has cleared the
        /// loop flag.
        /// </summary>
        private bool GroomerThreadStop(int threadId, Exception e)
        {
            if (!m_GroomerLoop)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs passes until m_GroomerLoop is cleared; each pass is followed by a wait that
        /// StopGroomer can cut short.
        /// </summary>
        private void GroomerThread()
        {
            while (m_GroomerLoop)
            {
                try
                {
                    var startedAt = DateTime.Now;

                    var success = PerformGrooming();

                    // Example: with a 30 s period and a pass that took 4200 ms, the wait is 30000
                    // - 4200 = 25800 ms; a pass longer than 30 s gives 1 ms, so a new pass starts
                    // almost at once.
                    var sleeptime = GroomingPeriod * 1000;

                    if (!success)
                    {
                        // A failed pass, where some source's index was not ready or the source was
                        // suspended, is retried after 5 s.
                        sleeptime = 5000;
                    }
                    else {
                        var elapsed = DateTime.Now - startedAt;
                        sleeptime = Math.Min(Math.Max(GroomingPeriod * 1000 - (int)elapsed.TotalMilliseconds, 1), GroomingPeriod * 1000);
                    }

                    //If semaphore is signaled then it's time to exit
                    m_GroomerThreadWaitSem.WaitOne(sleeptime, false);
                }
                catch (Exception e)
                {
                    // IOExceptions are not logged; every exception still pauses the loop 1 s
                    // before the next pass.
                    if (!(e is IOException))
                    {
                        m_Logger.Log(TraceModule.Recorder, e);
                    }

                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Returns false if any source reached the grooming step but was skipped for an unready
        /// index or suspension; sources without storage or an active profile are skipped without
        /// affecting the result.
        /// </summary>
        private bool PerformGrooming()
        {
            var result = true;
            lock (m_GroomerLock)
            {
                foreach (var groomerSource in m_GroomerSources.Values)
                {
                    // Check if new archive needed
                    if (null == groomerSource.RecordingStorage || null == groomerSource.RecordingStorage.ArchiveConfiguration || null == groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile)
                    {
                        // If storage not initialized or configured, skip it
                        continue;
                    }

                    var profile = groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile;
                    if (null != profile)
                    {
                        // The drive is built from the root folder of the profile's base path, and
                        // its root directory name is what StorageMonitor is asked about.
                        var drive = new DriveInfo(IonDriveInfo.GetRootFolder(profile.ArchiveBasePath));
                        // The drive counts as full either when StorageManager reports it full or
                        // when recording is not supported on it.
                        if (m_StorageManager.IsStorageFull(profile.ArchiveBasePath) || !StorageMonitor.GetInstance().GetRecordingSupported(drive.RootDirectory.FullName))
                        {
                            if (m_LoggerActive)
                            {
                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "Storage is full: {0}. Try to find another drive", profile.ArchiveBasePath);
                            }
                            // Looks through every profile in configuration order for one that is
                            // available, under its threshold and not full.
                            var profileStorageFree = GetArchiveProfileWithFreeSpace(groomerSource);
                            if (null == profileStorageFree)
                            {
                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "Storage is full: {0}. No drive is available. Stalled the recorder until space is available", profile.ArchiveBasePath);
                                // Only when no profile has room is the recorder stalled: the flag
                                // and the StorageManager status are both set.
                                groomerSource.StorageFull = true;
                                m_StorageManager.SetStorageFullStatus(profile.ArchiveBasePath, true);
                            }
                            // The delegate receives the current StorageFull value and the other
                            // profile's base path, or null when none exists; when another profile
                            // is found, StorageFull keeps its previous value.
                            groomerSource?.StorageFullDelegate?.Invoke(groomerSource.StorageFull, profileStorageFree?.ArchiveBasePath);
                        }
                        else
                        {
                            // The drive has room, so both the source flag and the StorageManager
                            // status for this path are cleared.
                            groomerSource.StorageFull = false;
                            m_StorageManager.SetStorageFullStatus(profile.ArchiveBasePath, false);
                        }
                        if (!groomerSource.StorageFull)
                        {
                            // Check if archive is full
                            var archiveSize = groomerSource.RecordingStorage.GetArchiveSizeFromPath(profile.ArchiveBasePath);
                            // The quota check compares the archive size with 95% of
                            // ArchiveAllowedSpace; an allowed space of 2000 gives 1900, and a size
                            // of 1901 counts as full.
                            var allowedSizeInMb = Convert.ToInt64(Convert.ToDouble(profile.ArchiveAllowedSpace) * c_GroomingArchiveFullPercent);

                            if (m_LoggerActive)
                            {
                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Debug, "PerformGrooming: Current archive: {0}. Archive size: {1}, Threshold size: {2}", groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, archiveSize, allowedSizeInMb);
                            }

                            if (archiveSize > allowedSizeInMb)
                            {
                                m_Logger.LogOnce(TraceModule.Recorder, TraceLevel.Info, new TimeSpan(24, 0, 0), "Archive is full: {0}. Try to find another drive", groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath);
                                var profileStorageFree = GetArchiveProfileWithFreeSpace(groomerSource);
                                if (null == profileStorageFree)
                                {
                                    m_Logger.LogOnce(TraceModule.Recorder, TraceLevel.Info, new TimeSpan(24, 0, 0), "Archive is full: {0} and no drive is available. Continue recording on the same archive and groom some files", groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath);
                                    // Recording stays on the same archive, and this flag makes the
                                    // grooming below remove entries until a size-based method
                                    // clears it.
                                    groomerSource.ArchiveFull = true;
                                }

                                // The delegate always gets false, so recording continues, plus the
                                // other profile's path or, when none exists, the active path.
                                groomerSource?.StorageFullDelegate?.Invoke(false, profileStorageFree == null ? groomerSource.RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : profileStorageFree.ArchiveBasePath);

                                // Continue and start grooming, on active folder
                            }
                        }
                        // Grooming needs an existing, ready index and an unsuspended source;
                        // otherwise the whole pass reports failure.
                        if (null != groomerSource.RecordingStorage.ArchiveIndexer && groomerSource.RecordingStorage.ArchiveIndexer.IndexReady && !groomerSource.Suspended)
                        {
                            // The two-hour window is checked inside the per-source loop, while the
                            // total covers every source.
                            if (DateTime.Now.Subtract(m_LastGroomingLog).TotalHours >= 2)
                            {
                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "Groomed size: {0} since last 2 hours", m_TotalGroomedSize);
                                m_LastGroomingLog = DateTime.Now;
                                m_TotalGroomedSize = 0;
                            }

                            try
                            {
                                // Chronological grooms only when storage or archive is full;
                                // RetentionTime always runs strict retention and adds size-based
                                // grooming when full; Manual removes nothing.
                                switch (groomerSource.GroomingMethod)
                                {
                                    case RecorderGroomingMethod.Chronological:
                                        if (groomerSource.StorageFull || groomerSource.ArchiveFull)
                                        {
                                            if (m_LoggerActive)
                                            {
                                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Debug, "Triggering DoChronologicalGrooming");
                                            }
                                            DoChronologicalGrooming(groomerSource);
                                        }
                                        break;
                                    case RecorderGroomingMethod.RetentionTime:
                                        if (m_LoggerActive)
                                        {
                                            m_Logger.Log(TraceModule.Recorder, TraceLevel.Debug, "Triggering DoStrictRetentionGrooming");
                                        }
                                        // Strict retention runs on every pass whether or not
                                        // anything is full.
                                        DoStrictRetentionGrooming(groomerSource);
                                        if (groomerSource.StorageFull || groomerSource.ArchiveFull)
                                        {
                                            if (m_LoggerActive)
                                            {
                                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Debug, "Triggering DoRetentionGrooming");
                                            }
                                            DoRetentionGrooming(groomerSource);
                                        }
                                        break;
                                    case RecorderGroomingMethod.Manual:
                                        // Nothing to do
                                        break;
                                    default:
                                        // Caught just below and logged at Info, so an unsupported
                                        // method does not make the pass report failure.
                                        throw new Exception("Unsupported grooming method.");
                                }
                            }
                            catch (Exception e)
                            {
                                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, $"Grooming exception: {e}");
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes entries oldest start first until the profile of the last removed entry drops
        /// below its 95% threshold, then refreshes StorageFull and ArchiveFull and may tell the
        /// recorder which profile to use.
        /// </summary>
        private void DoChronologicalGrooming(GroomerSource groomerSource)
        {
            long totalGroomedSize = 0;
            bool atLeastOneEntryGroomed = false;
            // Start grooming - At this point, there's at least 1 drive with free space
            lock (groomerSource.LockObject)
            {
                if (groomerSource.Suspended)
                {
                    return;
                }
                // Each profile's size is read once here and then reduced by each removed entry's
                // FileSize instead of being read again.
                var archivesSize = new Dictionary<string, long>();
                foreach (var profile in groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                {
                    archivesSize[profile.ArchiveBasePath] = groomerSource.RecordingStorage.GetArchiveSizeFromPath(profile.ArchiveBasePath);
                }

                List<IArchiveEntry> entries = null;
                var videoSource = string.Empty;
                var metadataSource = string.Empty;
                // Media and snapshot types query with wildcard patterns, metadata with "All"; any
                // other type queries with two empty strings.
                if (groomerSource.RecorderType == RecorderType.Media || groomerSource.RecorderType == RecorderType.Snapshot)
                {
                    // Get archive with video index: 
                    videoSource = "*";
                    metadataSource = "videoinput_*:*";
                }
                else if (groomerSource.RecorderType == RecorderType.Metadata)
                {
                    videoSource = "All";
                }
                entries = groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries(videoSource, metadataSource, false, true, false);
                while (entries.Count > 0)
                {
                    // Remove oldest entry
                    var groomEntry = entries.OrderBy(x => x.Start).First();
                    entries.Remove(groomEntry);
                    atLeastOneEntryGroomed = true;
                    // The index entry is removed first; the path cache is invalidated only when
                    // the removal reports success.
                    if (groomerSource.RecordingStorage.ArchiveIndexer.RemoveArchiveEntry(groomEntry))
                    {
                        InvalidatePathCache(groomEntry.FullPath);
                    }

                    var file = groomEntry.FullPath;
                    if (file != null)
                    {
                        // This method deletes no file itself; an existing file only triggers
                        // another cache invalidation.
                        if (System.IO.File.Exists(file))
                        {
                            InvalidatePathCache(file);
                        }
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "Unable to locate file {0}.  The file may already have been removed.", file);
                    }

                    var groomedProfile = groomerSource.RecordingStorage.ArchiveConfiguration.GetArchiveProfile(groomEntry.DirectoryPath);
                    // The entry's profile is found from its directory, and only that profile's
                    // running size is reduced.
                    archivesSize[groomedProfile.ArchiveBasePath] -= groomEntry.FileSize;
                    totalGroomedSize += groomEntry.FileSize;

                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Debug, "DoChronologicalGrooming: Groomed file: {0}, allowed space: {1}, current archive size: {2}",
                        groomEntry.FullPath, groomedProfile.ArchiveAllowedSpace, archivesSize[groomedProfile.ArchiveBasePath]);

                    var allowedSizeInMb = Convert.ToInt64(Convert.ToDouble(groomedProfile.ArchiveAllowedSpace) * c_GroomingArchiveFullPercent);
                    // Example: allowed space 1000 gives 950; a size of 960 less a 20-size entry is
                    // 940, below 950, so grooming stops here.
                    if (archivesSize[groomedProfile.ArchiveBasePath] < allowedSizeInMb)
                    {
                        var storageFullPrevious = groomerSource.StorageFull;
                        // True only when every profile reports its storage full; with two profiles
                        // of which one still has room, it is false.
                        var storageFull = groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles.Select(x => m_StorageManager.IsStorageFull(x.ArchiveBasePath)).ToList().Contains(false) == false;
                        groomerSource.StorageFull = storageFull;
                        groomerSource.ArchiveFull = false;
                        // The recorder is told to use the groomed profile only when storage had
                        // been full and that profile's storage now has room.
                        if (storageFullPrevious && !m_StorageManager.IsStorageFull(groomedProfile.ArchiveBasePath))
                        {
                            // Was full, and a new archive is available
                            groomerSource?.StorageFullDelegate?.Invoke(false, groomedProfile.ArchiveBasePath);
                        }
                        break;
                    }
                    // A 1 ms sleep between removals, while the source's LockObject is still held.
                    Thread.Sleep(1);

                    if (groomerSource.RecorderType == RecorderType.Media || groomerSource.RecorderType == RecorderType.Snapshot)
                    {
                        // Add other matching resource
                        var resource = groomEntry.Source.Substring(groomEntry.Source.LastIndexOf(':') + 1);
                        var input = groomEntry.Source.Substring(0, groomEntry.Source.LastIndexOf(':'));
                        entries.AddRange(groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries(resource, input, false, true, false));
                    }
                    else if (groomerSource.RecorderType == RecorderType.Metadata)
                    {
                        // Metadata entries are refilled with the same "All" query used at the
                        // start.
                        entries.AddRange(groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries("All", string.Empty, false, true, false));
                    }
                }
            }
            // Saved after the lock is released and only when an entry was removed; the early
            // return on Suspended skips both Save and the total.
            if (atLeastOneEntryGroomed)
            {
                groomerSource.RecordingStorage.ArchiveIndexer.Save();
            }
            m_TotalGroomedSize += totalGroomedSize;
        }

        /// <summary>
        /// Removes entries older than each strict input's retention, whatever the drive or archive
        /// state, and saves the index if anything was removed.
        /// </summary>
        private void DoStrictRetentionGrooming(GroomerSource groomerSource)
        {
            // Cutoffs are computed from UTC now and compared with each entry's End.
            var now = DateTime.Now.ToUniversalTime();
            long totalGroomedSize = 0;
            bool atLeastOneEntryGroomed = false;

            // Start grooming - At this point, there's at least 1 drive with free space
            lock (groomerSource.LockObject)
            {
                if (groomerSource.Suspended)
                {
                    return;
                }

                if (groomerSource.RecorderType == RecorderType.Media || groomerSource.RecorderType == RecorderType.Snapshot)
                {
                    foreach (var input in groomerSource.GroomerInputs.Values)
                    {
                        if (input.StrictRetentionTime)
                        {
                            // Media with same Source can exist in multiple store, can't use QueryWithRetentionTime
                            var resource = input.FullInputName.Substring(input.FullInputName.LastIndexOf(':') + 1);
                            var channel = input.FullInputName.Substring(0, input.FullInputName.LastIndexOf(':'));
                            // Negating the uint MinRetentionTime yields a long, so a value of 7
                            // gives a cutoff seven days before now rather than wrapping around.
                            var to = now.AddDays(-input.MinRetentionTime);
                            var entries = groomerSource.RecordingStorage.ArchiveIndexer.QueryForEntries(resource, channel, System.DateTime.MinValue, to, true);
                            foreach (var entry in entries)
                            {
                                // Update retention time for this specific entry based on expression
                                to = now.AddDays(-input.RetentionTime(entry));
                                if (entry.End < to)
                                {
                                    atLeastOneEntryGroomed = true;
                                    totalGroomedSize += entry.FileSize;
                                    // This branch removes the entry without checking whether its
                                    // file still exists.
                                    if (groomerSource.RecordingStorage.ArchiveIndexer.RemoveArchiveEntry(entry))
                                    {
                                        InvalidatePathCache(entry.FullPath);
                                    }
                                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Verbose, "DoStrictRetentionGrooming: Groomed file: {0}", entry.FullPath);
                                    Thread.Sleep(1);
                                }
                            }
                        }
                    }
                }
                else if (groomerSource.RecorderType == RecorderType.Metadata)
                {
                    // For metadata the handler is not consulted: every entry ending before the
                    // input's MinRetentionTime cutoff is removed, and the query does not depend on
                    // the input's name.
                    foreach (var input in groomerSource.GroomerInputs.Values)
                    {
                        if (input.StrictRetentionTime)
                        {
                            DateTime minRetentionTime = now.AddDays(-input.MinRetentionTime);
                            System.Collections.Generic.List<IArchiveEntry> entries = groomerSource.RecordingStorage.ArchiveIndexer.QueryForEntries("All", "", System.DateTime.MinValue, minRetentionTime, true);
                            // A null or empty result removes nothing and leaves the Save flag
                            // unchanged.
                            if (entries != null && entries.Count > 0)
                            {
                                atLeastOneEntryGroomed = true;
                                foreach (IArchiveEntry entry in entries)
                                {
                                    totalGroomedSize += entry.FileSize;
                                    if (groomerSource.RecordingStorage.ArchiveIndexer.RemoveArchiveEntry(entry))
                                    {
                                        InvalidatePathCache(entry.FullPath);
                                    }

                                    var file = entry.FullPath;
                                    if (file != null)
                                    {
                                        if (System.IO.File.Exists(file))
                                        {
                                            InvalidatePathCache(file);
                                        }
                                    }
                                    else
                                    {
                                        m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "Unable to locate file {0}.  The file may already have been removed.", file);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            if (atLeastOneEntryGroomed)
            {
                groomerSource.RecordingStorage.ArchiveIndexer.Save();
            }
            m_TotalGroomedSize += totalGroomedSize;
        }

        /// <summary>
        /// Removes entries by earliest end time, recomputing StorageFull after each one, and keeps
        /// going only while ArchiveFull stays set.
        /// </summary>
        private void DoRetentionGrooming(GroomerSource groomerSource)
        {
            long totalGroomedSize = 0;
            bool atLeastOneEntryGroomed = false;
            // Start grooming - At this point, there's at least 1 drive with free space
            lock (groomerSource.LockObject)
            {
                if (groomerSource.Suspended)
                {
                    return;
                }
                var archivesSize = new Dictionary<string, long>();
                foreach (var profile in groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                {
                    archivesSize[profile.ArchiveBasePath] = groomerSource.RecordingStorage.GetArchiveSizeFromPath(profile.ArchiveBasePath);
                }

                List<IArchiveEntry> entries = null;
                var videoSource = string.Empty;
                var metadataSource = string.Empty;
                if (groomerSource.RecorderType == RecorderType.Media || groomerSource.RecorderType == RecorderType.Snapshot)
                {
                    // Get archive with video index: 
                    videoSource = "*";
                    metadataSource = "videoinput_*:*";
                }
                else if (groomerSource.RecorderType == RecorderType.Metadata)
                {
                    videoSource = "All";
                }

                entries = groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries(videoSource, metadataSource, false, true, false);
                while (entries.Count > 0)
                {
                    // Remove oldest entry
                    var groomEntry = entries[0];
                    foreach (var entry in entries)
                    {
                        if (entry.End < groomEntry.End)
                        {
                            groomEntry = entry;
                        }
                    }
                    entries.Remove(groomEntry);
                    atLeastOneEntryGroomed = true;

                    var groomedProfile = groomerSource.RecordingStorage.ArchiveConfiguration.GetArchiveProfile(groomEntry.DirectoryPath);
                    // The running size drops before the index removal, so the logged size already
                    // excludes this entry.
                    archivesSize[groomedProfile.ArchiveBasePath] -= groomEntry.FileSize;
                    totalGroomedSize += groomEntry.FileSize;

                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Verbose, "DoRetentionGrooming: Groomed file: {0}, allowed space: {1}, current archive size: {2}",
                        groomEntry.FullPath, groomedProfile.ArchiveAllowedSpace, archivesSize[groomedProfile.ArchiveBasePath]);

                    if (groomerSource.RecordingStorage.ArchiveIndexer.RemoveArchiveEntry(groomEntry))
                    {
                        InvalidatePathCache(groomEntry.FullPath);
                    }

                    var file = groomEntry.FullPath;
                    if (file != null)
                    {
                        if (System.IO.File.Exists(file))
                        {
                            InvalidatePathCache(file);
                        }
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "Unable to locate file {0}.  The file may already have been removed.", file);
                    }

                    // Retention grooming: grooms until all drives is below the retention threshold or is full
                    var storageFullPrevious = groomerSource.StorageFull;
                    // True only when every profile reports its storage full.
                    var storageFull = groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles.Select(x => m_StorageManager.IsStorageFull(x.ArchiveBasePath)).ToList().Contains(false) == false;
                    groomerSource.StorageFull = storageFull;

                    // Check if all archive are full
                    foreach (var profile in groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                    {
                        var allowedSizeInMb = Convert.ToInt64(Convert.ToDouble(profile.ArchiveAllowedSpace) * c_GroomingArchiveFullPercent);
                        if (archivesSize[profile.ArchiveBasePath] < allowedSizeInMb)
                        {
                            if (!m_StorageManager.IsStorageFull(profile.ArchiveBasePath))
                            {
                                groomerSource.ArchiveFull = false;
                                if (storageFullPrevious && groomerSource.StorageFullDelegate != null)
                                {
                                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "DoRetentionGrooming - Archive is no more full: {0}, use this archive", profile.ArchiveBasePath);
                                    groomerSource.StorageFullDelegate.Invoke(false, profile.ArchiveBasePath);
                                }
                                break;
                            }
                        }
                    }

                    // ArchiveFull is only ever cleared here, so a call entered with ArchiveFull
                    // false (only StorageFull set) removes exactly one entry and stops.
                    if (groomerSource.ArchiveFull)
                    {
                        Thread.Sleep(1);

                        if (groomerSource.RecorderType == RecorderType.Media || groomerSource.RecorderType == RecorderType.Snapshot)
                        {
                            // Add other matching resource
                            var resource = groomEntry.Source.Substring(groomEntry.Source.LastIndexOf(':') + 1);
                            var input = groomEntry.Source.Substring(0, groomEntry.Source.LastIndexOf(':'));
                            // Same split of Source at its last ':' as in chronological grooming,
                            // with the same exception when Source has no ':'.
                            entries.AddRange(groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries(resource, input, false, true, false));
                        }
                        else if (groomerSource.RecorderType == RecorderType.Metadata)
                        {
                            entries.AddRange(groomerSource.RecordingStorage.ArchiveIndexer.QueryForOldestEntries("All", string.Empty, false, true, false));
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (atLeastOneEntryGroomed)
            {
                groomerSource.RecordingStorage.ArchiveIndexer.Save();
            }
            m_TotalGroomedSize += totalGroomedSize;
        }

        /// <summary>
        /// Returns the first profile in configuration order that is available, below 95% of its
        /// allowed space and not reported full, or null when none qualifies.
        /// </summary>
        private ArchiveProfile GetArchiveProfileWithFreeSpace(GroomerSource groomerSource)
        {
            lock (groomerSource.LockObject)
            {
                foreach (var profile in groomerSource.RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
                {
                    if (groomerSource.RecordingStorage.ArchiveConfiguration.IsSpecificArchiveAvailable(profile.ArchiveBasePath))
                    {
                        var archiveSize = groomerSource.RecordingStorage.GetArchiveSizeFromPath(profile.ArchiveBasePath);
                        var allowedSizeInMb = Convert.ToInt64(Convert.ToDouble(profile.ArchiveAllowedSpace) * c_GroomingArchiveFullPercent);
                        if (archiveSize < allowedSizeInMb && !m_StorageManager.IsStorageFull(profile.ArchiveBasePath))
                        {
                            return profile;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Copies the keys so entries can be removed during the scan; only the first key that
        /// prefixes the path is dropped from both dictionaries.
        /// </summary>
        private void InvalidatePathCache(string path)
        {
            var keys = new List<string>(m_StorageFreeSpaceUpdate.Keys);
            for (var i = 0; i < keys.Count; i++)
            {
                if (path.StartsWith(keys[i]))
                {
                    m_StorageFreeSpaceUpdate.Remove(keys[i]);
                    m_StorageFreeSpaceCache.Remove(keys[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// PerformGrooming skips a source until this has attached its storage, so no grooming
        /// happens for a type before its storage is registered.
        /// </summary>
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (m_GroomerLock)
            {
                // A type that already has a storage attached is skipped, so its events are
                // subscribed only once; a source created by an earlier configuration call still
                // receives its storage here.
                var recorderSource = GetGroomerSource(recordingStorage.RecorderType);
                if (null == recorderSource.RecordingStorage)
                {
                    recorderSource.RecordingStorage = recordingStorage;

                    recordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged += ArchiveConfiguration_OnArchiveConfigurationChanged;
                    recordingStorage.ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;
                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "Groomer: Added the {0}", recordingStorage.RecorderType);
                }
            }
        }

        /// <summary>
        /// Removes the whole source, so its grooming method, retention inputs, delegate and
        /// Suspended flag are discarded; the m_GroomerActive entry stays and still counts in
        /// StopGroomer, and a later call recreates the source with defaults and resets that entry
        /// to false.
        /// </summary>
        public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (m_GroomerLock)
            {
                if (m_GroomerSources.TryGetValue(recordingStorage.RecorderType, out GroomerSource groomerSource))
                {
                    m_GroomerSources.Remove(recordingStorage.RecorderType);
                    groomerSource.RecordingStorage = null;
                    recordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged -= ArchiveConfiguration_OnArchiveConfigurationChanged;
                    recordingStorage.ArchiveConfiguration.OnActiveArchiveChanged -= ArchiveConfiguration_OnActiveArchiveChanged;
                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "Groomer: Removed the {0}", recordingStorage.RecorderType);
                }
            }
        }

        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            // Nothing to do: groomer is already monitoring active folder on every loops
        }

        private void ArchiveConfiguration_OnArchiveConfigurationChanged(RecorderType recorderType)
        {
            // Nothing to do: groomer is still monitoring all the archives
        }
    }
}
