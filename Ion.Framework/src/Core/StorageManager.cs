/*
 * Manages recording storage as a lazily created singleton that is also an event subscriber.
 * Recorders register an IRecordingStorage per RecorderType, and observers register for suspend,
 * resume and rebase notices. Profile reads join each recorder's archive configuration with the
 * drives reported by the storage monitor, while profile writes are checked and then pushed back as
 * per-recorder ArchiveProfile lists. Drive checks (ChkDsk or fsck) run when the board starts and
 * when a drive is added, and they report through "System/CheckStorage" events. A clean suspends
 * the affected observers and the monitor, wipes or reformats the storage with retries, rebases
 * paths, and announces the outcome on "System/CleanStorage".
 */
namespace Ion.Framework.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Text.RegularExpressions;

    using Ion.Framework.Helpers;
    using Ion.Framework.Archiving;
    using Ion.Framework.Logging;

    /// <summary>
    /// StorageManager manages all stortage related functionaties
    /// </summary>
    public class StorageManager : IStorageManager, IDisposable, IEventSubscribers, IRecordingStorageHandler
    {
        /// <summary>
        /// Used both as the source name for every event this class fires and as the
        /// EventManagerArgs source.
        /// </summary>
        private const string STORAGE_MANAGER_STR = "StorageManager";

        #region Singleton
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static StorageManager s_Singleton = null;

        /// <summary>
        /// Lock object to synchronize before creating the singleton object.
        /// </summary>
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// Reads the monitor and the local board family and type once. Every platform branch below
        /// tests these cached values rather than querying again.
        /// </summary>
        private StorageManager()
        {
            m_StorageMonitor = StorageMonitor.GetInstance();
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
        }

        /// <summary>
        /// Gets the singleton instance of the StorageManager.  This method
        /// performs lazy initialization.
        /// </summary>
        /// <returns>StorageManager singleton</returns>
        public static StorageManager GetInstance()
        {
            // The same lock also guards the recorder map, the observer list and profile building,
            // so creating the instance waits for any of those to finish.
            lock (s_LockObject)
            {
                if (s_Singleton == null)
                {
                    s_Singleton = new StorageManager();
                    // Registration happens only when the instance is first created, so the two
                    // event handlers from GetEventSubscribers are subscribed once per process.
                    EventManager.GetInstance().Register(s_Singleton);
                }
            }
            
            return s_Singleton;
        }
        #endregion Singleton

        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly IStorageMonitor m_StorageMonitor;
        private readonly BoardInfoBoardFamily m_BoardFamily;
        private readonly BoardInfoBoardType m_BoardType;
        /// <summary>
        /// IsStorageFull reports a drive as full once its used space exceeds this share of the
        /// total size.
        /// </summary>
        private const int STORAGEFULL_THRESHOLD_PERCENT = 95;
        /// <summary>
        /// Limit on the sum of enabled archive thresholds that may be reserved on one writable
        /// drive, enforced by ValidateSelectedDriveProfiles.
        /// </summary>
        private const int STORAGEMAX_THRESHOLD_PERCENT = 90;
        
        #region Members
        /// <summary>
        /// Serializes drive checks, so that the boot-up scan and a drive-added check never run
        /// CheckDriveForErrors at the same time.
        /// </summary>
        private readonly object m_CheckLockObject = new object();
        /// <summary>
        /// Makes the test-and-set of m_CleanInProgress in CleanRecorderStorage atomic, so only one
        /// clean can start.
        /// </summary>
        private readonly object m_CleanLock = new object();
        /// <summary>
        /// Set while a clean is queued or running and cleared when CleanRecorderStorageEntry
        /// finishes. While it is set, StorageProfileList returns an empty list.
        /// </summary>
        private bool m_CleanInProgress;
        /// <summary>
        /// Holds one storage per RecorderType. A later registration of the same type replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<RecorderType, IRecordingStorage> m_RecordingStorage = new Dictionary<RecorderType, IRecordingStorage>();
        /// <summary>
        /// Observers are selected by whether their StoragePaths contain a given base path, and are
        /// then suspended, resumed or rebased.
        /// </summary>
        private readonly List<IStorageObserver> m_StorageObservers = new List<IStorageObserver>();
        #endregion Members

        #region IStorageManager
        /// <summary>
        /// Gets the minimum required free space.
        /// Value is in terms of percentage of the total disk space.
        /// </summary>
        public int StorageFullThreshold { get { return STORAGEFULL_THRESHOLD_PERCENT; } }

        /// <summary>
        /// Adheres to <see cref="IStorageManager"/>
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool IsStorageFull(string path)
        {
            // Normalizes the path to its drive root, so a path such as a folder inside a drive is
            // judged by that drive.
            string root = IonDriveInfo.GetRootFolder(path);
            DriveInfo driveInfo = new DriveInfo(root);
            // A root the monitor does not support for recording counts as full, so recording is
            // refused there whatever its free space.
            if (!StorageMonitor.GetInstance().GetRecordingSupported(root))
            {
                return true;
            }

            if (driveInfo.IsReady)
            {
                // Example: a 1000 GB drive gives maxUseSize 950 GB, so it is full once more than
                // 950 GB are used. A drive that is not ready is reported as not full.
                long maxUseSize = Convert.ToInt64(Convert.ToDouble(driveInfo.TotalSize) * STORAGEFULL_THRESHOLD_PERCENT / 100);
                if ((driveInfo.TotalSize - driveInfo.TotalFreeSpace) > maxUseSize)
                {
                    return true;
                }
            }            
            return false;
        }

        /// <summary>
        /// If at any instance StorageManager is interrupted with SetStorageFullStatus it disables
        /// the recording of video or audio by not wanting more space available.
        /// </summary>
        public void SetStorageFullStatus(string path, bool isFull)
        {
            // Matching is case-insensitive against the root. Only the IsFull flag of the matching
            // DriveDescription objects returned by the monitor is changed, and an unknown root
            // changes nothing.
            string root = IonDriveInfo.GetRootFolder(path);
            StorageMonitor.GetInstance().GetCurrentDrives().ForEach(x =>
            {
                if (String.Compare(x.Path, root, true) == 0)
                {
                    x.IsFull = isFull;
                }
            });
        }

        /// <summary>
        /// Gets storage profiles from all current drives
        /// </summary>
        /// <returns>List of StorageProfileInfo for all current drives</returns>
        public List<StorageProfileInfo> StorageProfileList()
        {
            List<StorageProfileInfo> retVal = new List<StorageProfileInfo>();
            
            // Profiles are not built while a clean is in progress, because drives may be unmounted
            // or reformatting at that time. Callers then get an empty list.
            if (!m_CleanInProgress)
            {
                // GetStorageProfile takes the same lock again. C# locks are re-entrant on the same
                // thread, so this nesting does not block.
                lock (s_LockObject)
                {
                    foreach (IRecordingStorage recorder in m_RecordingStorage.Values)
                    {
                        retVal.AddRange(GetStorageProfile(recorder.RecorderType));
                    }
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Gets or sets storage profiles of all current drives
        /// </summary>
        public string StorageProfiles 
        { 
            get
            {
                try
                {
                    // Concatenates each profile's ToString with no separator. The setter reverses
                    // this by splitting on '|', CR and LF.
                    return string.Join("", StorageProfileList());
                }                
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.Recorder, ex);
                }
                return null;
            }
            set
            {
                // Empty entries are dropped, so separators at the ends or doubled separators are
                // harmless. A null value throws here before anything is applied.
                string[] profileStringList = value.Split(new[] { '|', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

                List<StorageProfileInfo> selectedProfileList = new List<StorageProfileInfo>();
                foreach (string profileString in profileStringList)
                {
                    selectedProfileList.Add(StorageProfileInfo.FromString(profileString));
                }

                // Rejects the whole input when any present writable drive would have more than
                // STORAGEMAX_THRESHOLD_PERCENT reserved in total.
                if (!ValidateSelectedDriveProfiles(selectedProfileList))
                {
                    throw new IonException(string.Format("Storage Profiles - Total reserved space above {0}% for a drive.", STORAGEMAX_THRESHOLD_PERCENT));
                }
                
                // The drive list is taken once, so every profile in this call is checked against
                // the same snapshot.
                List<DriveDescription> availableDrives = m_StorageMonitor.GetCurrentDrives();
                // Collects new profiles per recorder type. Configurations are only replaced after
                // every entry has passed, so a failing entry leaves all recorders unchanged.
                Dictionary<RecorderType, List<ArchiveProfile>> validProfiles = new Dictionary<RecorderType, List<ArchiveProfile>>();
                foreach (StorageProfileInfo selectedProfile in selectedProfileList)
                {
                    try
                    {
                        RecorderType recorderType = selectedProfile.RecorderType;
                        bool enable = selectedProfile.RecorderTypeEnable;
                        // A list is created for each registered recorder type that appears in the
                        // input, even when all its entries are disabled. That recorder then
                        // receives an empty list and loses all its archive profiles.
                        if (!validProfiles.ContainsKey(recorderType) && m_RecordingStorage.ContainsKey(recorderType))
                        {
                            validProfiles[recorderType] = new List<ArchiveProfile>();
                        }
                        if (m_RecordingStorage.ContainsKey(recorderType))
                        {
                            IRecordingStorage recorder = m_RecordingStorage[recorderType];
                            string path = selectedProfile.DrivePath;
                            bool supportIonArchive = selectedProfile.RecordingSupported;
                            int percent = selectedProfile.Threshold;
                            // Only entries that are recording-supported, enabled and have a
                            // nonzero threshold produce a profile. Any other entry simply leaves
                            // its drive out of the recorder's new configuration.
                            if (supportIonArchive && enable && percent != 0)
                            {
                                bool archived = false;
                                // This drive lookup uses case-sensitive ==, unlike the
                                // case-insensitive comparisons in IsStorageFull and
                                // SetStorageFullStatus.
                                DriveDescription availableDrive = availableDrives.FirstOrDefault(d => d.Path == path);
                                if (availableDrive != null)
                                {
                                    // A present drive that does not support recording, or whose
                                    // root directory does not exist, fails the whole apply through
                                    // the catch below.
                                    if (!availableDrive.RecordingSupported)
                                    {
                                        throw new InvalidOperationException();
                                    }
                                    if (new DirectoryInfo(path).Exists)
                                    {
                                        archived = true;
                                        validProfiles[recorderType].Add(new ArchiveProfile()
                                        {
                                            ArchiveBasePath = Path.Combine(path, recorder.ArchiveDirectoryName),
                                            ArchiveRootPath = path,
                                            ArchiveThreshold = percent,
                                            RecorderType = recorderType
                                        });
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException();
                                    }
                                }
                                // A drive that is not currently mounted keeps its profile only if
                                // the recorder already has one for that base path. An absent drive
                                // cannot be newly enabled.
                                if (!archived
                                    && recorder.ArchiveConfiguration.GetArchiveProfile(Path.Combine(path, recorder.ArchiveDirectoryName)) != null)
                                {
                                    validProfiles[recorderType].Add(new ArchiveProfile()
                                    {
                                        ArchiveBasePath = Path.Combine(path, recorder.ArchiveDirectoryName),
                                        ArchiveRootPath = path,
                                        ArchiveThreshold = percent,
                                        RecorderType = recorderType
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Logs a generic message and rethrows the original exception, so the
                        // caller still sees the specific failure.
                        m_Logger.Log(TraceModule.Recorder, TraceLevel.Error, "Error while applying the storage profiles, one or more profiles may be incompatible with current storage.");
                        throw;
                    }
                    
                }
                
                // Only recorder types named in the input are updated. Types absent from the input
                // keep their current configuration.
                foreach (RecorderType recorderType in validProfiles.Keys)
                {
                    List<ArchiveProfile> validProfile = validProfiles[recorderType];
                    m_RecordingStorage[recorderType].UpdateArchiveConfiguration(validProfile);
                }                
            }
        }
        
        /// <summary>
        /// Gets storage profiles for given recorder type.
        /// </summary>
        /// <param name="recorderType">recorder type</param>
        /// <returns>List of StorageProfileInfo</returns>
        public List<StorageProfileInfo> GetStorageProfile(RecorderType recorderType)
        {
            // An unregistered recorder type yields an empty list rather than an exception.
            if (!m_RecordingStorage.ContainsKey(recorderType))
            {
                return new List<StorageProfileInfo>();
            }
            IRecordingStorage recorder = m_RecordingStorage[recorderType];
            try
            {
                // Holds the shared lock while the archive configuration is read, so a concurrent
                // profile write or recorder unregistration cannot interleave.
                lock (s_LockObject)//sync
                {
                    List<StorageProfileInfo> retVal = new List<StorageProfileInfo>();
                    // Starts with every configured base path. Each mounted drive removes its own
                    // path, so whatever remains after the drive loop belongs to configured drives
                    // that are not currently present.
                    List<string> tmpArchiveBasePathList = new List<string>();
                    var archiveConfig = recorder.ArchiveConfiguration;
                    // Copies only the base paths, because later lookups go through
                    // GetArchiveProfile on the configuration itself.
                    archiveConfig.ArchiveProfiles.ForEach(x => tmpArchiveBasePathList.Add(x.ArchiveBasePath));
                    foreach (DriveDescription drive in m_StorageMonitor.GetCurrentDrives())
                    {
                        try
                        {
                            long freeSpace, totalSize;
                            // A drive whose size query throws is logged and left out, and the
                            // remaining drives are still listed.
                            freeSpace = m_StorageMonitor.GetDriveFreeSpace(drive.Path, out totalSize);
                            bool isFull = drive.IsFull;
                            bool recordingSupported = drive.RecordingSupported;
                            string archiveBasePath = Path.Combine(drive.Path, recorder.ArchiveDirectoryName);
                            ArchiveProfile archiveProfile = archiveConfig.GetArchiveProfile(archiveBasePath);
                            StorageProfileInfo item = new StorageProfileInfo()
                            {
                                DrivePath = drive.Path,
                                VolumeName = string.IsNullOrEmpty(drive.VolumeLabel) ? drive.Path : drive.VolumeLabel,
                                DriveType = drive.Type,
                                TotalSize = totalSize,
                                FreeSize = freeSpace,
                                RecordingSupported = recordingSupported,
                                IsFull = isFull
                            };
                            if (recordingSupported)
                            {
                                // A drive with no profile shows the recorder's default threshold,
                                // so a client sees the value it would get if it enabled that
                                // drive.
                                item.Threshold = archiveProfile != null ? archiveProfile.ArchiveThreshold : recorder.DefaultArchiveThreshold;
                                item.ArchiveSize = recorder.GetArchiveSizeFromPath(archiveBasePath);
                                item.RecorderType = recorder.RecorderType;
                                item.RecorderTypeEnable = tmpArchiveBasePathList.Contains(archiveBasePath); //rather than archiveProfile != null because disabled profile is removed from ArchiveProfiles
                                item.IsActive = archiveProfile == archiveConfig.ActiveArchiveProfile;      //only valid if archiveProfile exists     
                                tmpArchiveBasePathList.Remove(archiveBasePath);
                            }
                            else
                            {
                                // Unsupported drives of Unknown or Ram type are still added, but
                                // with default field values, and their base path stays in the
                                // leftover list.
                                if (drive.Type != DriveType.Unknown && drive.Type != DriveType.Ram)
                                {
                                    item.Threshold = 0;
                                    item.ArchiveSize = 0;
                                    item.RecorderType = recorder.RecorderType;
                                    item.RecorderTypeEnable = false;
                                    item.IsActive = false;
                                    tmpArchiveBasePathList.Remove(archiveBasePath);
                                }
                            }
                            retVal.Add(item);
                        }
                        catch 
                        { 
                            // Logged at Info level because unreadable drives are expected, for
                            // example media that is being removed.
                            m_Logger.Log(TraceModule.Framework, TraceLevel.Info, "Unable to get details about drive {0}.", drive.Path);
                        }
                    }

                    #region handle profiles that currently not mounting
                    // Example: the configuration has D:\X and E:\X but only D: is mounted, so E:
                    // is reported here with -1 sizes, RecordingSupported true and IsActive false.
                    foreach (string archiveBasePath in tmpArchiveBasePathList)
                    {
                        var archiveProfile = archiveConfig.GetArchiveProfile(archiveBasePath);
                        StorageProfileInfo item = new StorageProfileInfo()
                        {
                            DrivePath = archiveProfile.ArchiveRootPath,
                            VolumeName = String.Empty,
                            DriveType = DriveType.Unknown,
                            TotalSize = -1,
                            FreeSize = -1,
                            RecordingSupported = true,
                            Threshold = archiveProfile != null ? archiveProfile.ArchiveThreshold : recorder.DefaultArchiveThreshold,
                            ArchiveSize = -1,
                            RecorderType = recorder.RecorderType,
                            RecorderTypeEnable = archiveProfile != null,
                            IsActive = false
                        };
                        retVal.Add(item);
                    }
                    #endregion handle profiles that currently not mounting

                    #region handle unformatted drives and partitions
                    // On Unix, whole disks that cannot be used yet are appended so a client can
                    // offer to clean them. Their Threshold of -1 marks them as not configurable.
                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        (StorageMonitor.GetLinuxDevices() ?? new List<StorageMonitor.LinuxDevice>())
                        .Where(device => device.Type.HasFlag(StorageMonitor.LinuxDeviceType.DISK))
                        .ToList().ForEach(device =>
                        {
                            // A disk with no partitions and no file system is listed as
                            // "Unformatted".
                            if ((device.Partitions.Count == 0)&&string.IsNullOrEmpty(device.FsType))
                            {
                                retVal.Add(new StorageProfileInfo()
                                {
                                    DrivePath = device.Device,
                                    VolumeName = "Unformatted",
                                    DriveType = DriveType.Fixed,
                                    TotalSize = -1,
                                    FreeSize = -1,
                                    RecordingSupported = true,
                                    Threshold = -1,
                                    ArchiveSize = -1,
                                    RecorderType = recorder.RecorderType,
                                    RecorderTypeEnable = false, 
                                    IsActive = false
                                });
                            }
                            // A disk whose partitions are all unmounted, or which has no
                            // partitions and no mount point, is listed as "Unsupported". A bare
                            // unmounted disk with no file system matches both tests and gets two
                            // rows.
                            if ((device.Partitions.Count != 0 && device.Partitions.All(d => string.IsNullOrEmpty(d.MountPoint)))
                                 || (device.Partitions.Count == 0 && string.IsNullOrEmpty(device.MountPoint)))
                            {
                                retVal.Add(new StorageProfileInfo()
                                {
                                    DrivePath = device.Device,
                                    VolumeName = "Unsupported",
                                    DriveType = DriveType.Fixed,
                                    TotalSize = -1,
                                    FreeSize = -1,
                                    RecordingSupported = true,
                                    Threshold = -1,
                                    ArchiveSize = -1,
                                    RecorderType = recorder.RecorderType,
                                    RecorderTypeEnable = false, 
                                    IsActive = false
                                });
                            }
                        });
                    }
                    #endregion handle unformatted drives and partitions

                    return retVal;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Recorder, ex);
            }
            // Any failure outside the per-drive try returns an empty list, so callers never
            // receive a partly built list.
            return new List<StorageProfileInfo>();
        }

        public bool CheckRecorderStorage(string storageBasePath, bool repair)
        {
            // The affected observers are captured once, so exactly the same set is resumed in the
            // finally block even if registrations change meanwhile.
            var notifiers = m_StorageObservers.Where(_observer => _observer.StoragePaths.Contains(storageBasePath)).ToList();
            notifiers.ForEach(notifier => notifier.SuspendStorage());
            uint errorCode;
            try
            {
                m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "Preparing to {0} recorder storage {1}.", repair ? "repair" : "check", storageBasePath);
                // If the check throws, the exception still propagates, but only after the
                // observers have been resumed.
                errorCode = CheckDriveForErrors(storageBasePath, repair);
                IonIO.CleanupLostDir(storageBasePath);
            }
            finally
            {
                notifiers.ForEach(notifier => notifier.ResumeStorage());
            }
            // Example: ChkDsk returns 1 after fixing errors, which counts as success, while 2, 3
            // or uint.MaxValue (drive not found) count as failure.
            return errorCode <= 1;//when repair a error will be fixed but errorCode is 1
        }
        
        public bool CleanRecorderStorage(string storageBasePath, bool skipResumeRecording = false, bool runSynchronously = false)
        {
            bool returnValue = true;
            Helpers.IThreadManager threadManager = Helpers.ThreadManager.GetInstance();
            // Only one clean may run at a time. A second request is logged and refused with false.
            lock (m_CleanLock)
            {
                if (m_CleanInProgress)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Error, "Trying to clean {0} while a clean operation is already in progress", storageBasePath);
                    return false;
                }
                m_CleanInProgress = true;
            }
            // Synchronous mode runs the whole clean on the caller's thread, including the retries
            // and their sleeps.
            if(runSynchronously)
            {
                CleanRecorderStorageEntry(new List<object> { storageBasePath, skipResumeRecording });                
            }
            else
            {
                // In asynchronous mode the true return only means the clean was queued. Its
                // outcome arrives later as the "success" flag of the "System/CleanStorage" event.
                threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CleanRecorderStorage",
                    new System.Threading.ParameterizedThreadStart(CleanRecorderStorageEntry), true, null,
                    new List<object> { storageBasePath, skipResumeRecording });
            }            
            return returnValue;
        }

        /// <summary>
        /// Pool-thread entry point. It unpacks the [path, skipResumeRecording] list built by
        /// CleanRecorderStorage and always clears m_CleanInProgress, even on failure.
        /// </summary>
        private void CleanRecorderStorageEntry(object obj)
        {
            try
            {
                // The argument order must match the List<object> built by CleanRecorderStorage:
                // index 0 is the path and index 1 is the resume flag.
                IList<object> arg = obj as IList<object>;
                string storageBasePath = Convert.ToString(arg[0]);
                bool skipResumeRecording = Convert.ToBoolean(arg[1]);
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "Cleaning {0}", storageBasePath);
                CleanRecorderStorageInternal(storageBasePath, skipResumeRecording);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "CleanRecorderStorageEntry exception {0}.", ex.ToString());
            }
            finally
            {
                // Clearing the flag here, rather than in CleanRecorderStorage, keeps it set for
                // the whole duration of a queued clean.
                m_CleanInProgress = false;
            }
        }

        /// <summary>
        /// Order matters: recorders are suspended before the monitor, so nothing writes to the
        /// storage while it is wiped. The monitor is resumed before recorders, so rebased paths are
        /// known when recording restarts.
        /// </summary>
        private void CleanRecorderStorageInternal(string storageBasePath, bool skipResumeRecording)
        {   
            try
            {
                // SuspendAffectedRecorders swallows its own errors, so an observer failing to
                // suspend does not stop the clean.
                SuspendAffectedRecorders(storageBasePath);
                m_StorageMonitor.SuspendMonitoring();
                CleanStorageWithRetry(storageBasePath);
                // Success is announced only after every retry layer has returned. Any exception
                // instead fires the event with success false.
                FireStorageCleanedEvent(storageBasePath, true);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "CleanRecorderStorage Exception {0}", ex);
                FireStorageCleanedEvent(storageBasePath, false);
            }
            finally
            {
                // A failure to resume monitoring is only logged, so recorders are still resumed
                // afterwards.
                try { 
                    m_StorageMonitor.ResumeMonitoring(); 
                }
                catch (Exception reEx) 
                { 
                    m_Logger.Log(TraceModule.System, TraceLevel.Error, "Error resuming monitoring: {0}", reEx); 
                }

                // Callers that will restart recording themselves can skip the resume. Otherwise
                // observers matching the original path are resumed.
                if (!skipResumeRecording)
                {
                    ResumeRecorders(storageBasePath);
                }
            }
        }

        /// <summary>
        /// Retries any exception, including unsupported file systems. With the defaults there are
        /// six attempts and sleeps of 1, 2, 4, 8 and 16 seconds (31 s in total) before the
        /// AggregateException.
        /// </summary>
        private void CleanStorageWithRetry(string storageBasePath, int delay = 1000, int maxAttempt = 5)
        {
                try
                {
                    CleanStorage(storageBasePath);
                    return;
                }
                catch(Exception ex)
                {
                    // When maxAttempt reaches 0 there is no further retry. The wrapped exception
                    // is thrown from inside the catch, so it passes through every outer level's
                    // catch untouched.
                    if (maxAttempt == 0)
                        throw new AggregateException("Failed to clean storage after all attempts", ex);

                    System.Threading.Thread.Sleep(delay);
                    // Recursion doubles the delay and decrements the remaining count on each
                    // failure.
                    CleanStorageWithRetry(storageBasePath, delay * 2, maxAttempt - 1);
                }
        }

        /// <summary>
        /// Chooses the clean strategy by platform and then by board family. On an emulator nothing
        /// is touched, yet the caller still reports success.
        /// </summary>
        private void CleanStorage(string storageBasePath)
        {
            m_Logger.Log(TraceModule.Recorder, TraceLevel.Warn, "Preparing to clean up recorder storage {0}.", storageBasePath);
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                // Windows is tested before the board family, so Windows boards always take the
                // folder-delete path.
                if (EnvironmentInfo.IsWindowsPlatform())
                {
                    CleanStorageOnWindows(storageBasePath);
                    return;
                }
                
                // These two families are reformatted as ext4 and remounted. Every other
                // non-Windows board goes to CleanStorageOnOtherLinux.
                if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID
                 || m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
                {
                    CleanStorageOnAndroidOrRennedorIM(storageBasePath);
                    return;
                }
                
                CleanStorageOnOtherLinux(storageBasePath);
            }

        }

        private void SuspendAffectedRecorders(string storageBasePath)
        {
            try
            {
                m_StorageObservers
                .Where(observer => observer.StoragePaths.Contains(storageBasePath))
                .ToList()
                .ForEach(observer => observer.SuspendStorage());
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "Error suspending recorder: {0}", ex);
            }
        }

        private void ResumeRecorders(string storageBasePath)
        {
            try
            {
                m_StorageObservers
                .Where(observer => observer.StoragePaths.Contains(storageBasePath))
                .ToList()
                .ForEach(observer => observer.ResumeStorage());
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "Error resuming recorder: {0}", ex);
            }
        }

        /// <summary>
        /// Cleans without formatting, by deleting the fixed IonVideoArchive folder at the drive
        /// root. Other content on the drive is kept.
        /// </summary>
        private void CleanStorageOnWindows(string storageBasePath)
        {
            // Example: "D:\Archive" gives root "D:\" and target "D:\IonVideoArchive". A missing
            // folder is not an error.
            string pathRoot = Path.GetPathRoot(storageBasePath);
            pathRoot = Path.Combine(pathRoot, "IonVideoArchive");
            if (Directory.Exists(pathRoot))
            {
                Directory.Delete(pathRoot, recursive: true);
            }     

            m_Logger.Log(TraceModule.System, TraceLevel.Info, "CleanRecorderStorage {0} completed successfully", storageBasePath);
        }

        /// <summary>
        /// Reformats the device as ext4, checks it, remounts it, and then rebases the monitor and
        /// observers from the old path to the new mount point.
        /// </summary>
        private void CleanStorageOnAndroidOrRennedorIM(string storageBasePath)
        {
            string device;
            string driveFormat = string.Empty;
            // A /dev path is used as the device directly, since an unformatted disk has no mount
            // point. Any other path is treated as a mount point and unmounted first.
            if (storageBasePath.StartsWith("/dev"))
            {
                device = storageBasePath;
                EnsureSafeDevicePath(device);
            }
            else
            {
                // driveFormat is filled by the helper but not used on this path.
                device = LinuxHelper.GetDeviceFromMountPoint(storageBasePath, ref driveFormat);
                if (!string.IsNullOrEmpty(device))
                {
                    EnsureSafeDevicePath(device);
                    ExecuteLinuxCommand("umount " + device);
                }
                else
                {
                   throw new InvalidOperationException("Could not get device for mount point " + storageBasePath);
                }
            }
            // Every command below throws on a nonzero exit code. A failure therefore aborts the
            // attempt, and CleanStorageWithRetry may start it again from the beginning.
            ExecuteLinuxCommand("mkfs.ext4 " + device);
            
            // The first e2fsck failure is tolerated and the check is repeated once. A second
            // failure propagates.
            try
            {
                ExecuteLinuxCommand("e2fsck -p -f " + device);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Warn, "First e2fsck attempt failed: {0}", ex.Message);
                ExecuteLinuxCommand("e2fsck -p -f " + device);
            }
            // Example: "/dev/sdb" contains no 'p', so the partition table is re-read.
            // "/dev/mmcblk1p1" contains one and skips this step.
            if (!device.Contains("p"))
            {
                ExecuteLinuxCommand("blockdev --rereadpt " + device);
            }

            string newMountPoint = null;
            // Example: /dev/sdb1 on the Android family mounts at /mnt/media_rw/sdb1, while
            // RENNEDOR_IM always uses /mnt/sdcard. Any other family gets no mount point and throws.
            string lastDevPart = device.Split('/').LastOrDefault();
            if (lastDevPart != null)
            {
                if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID)
                {
                    newMountPoint = "/mnt/media_rw/" + lastDevPart;
                }
                else if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
                {
                    newMountPoint = "/mnt/sdcard";
                }
            }
            if (string.IsNullOrEmpty(newMountPoint))
            {
                throw new InvalidOperationException("Could not determine mount point for device " + device);
            }
            ExecuteLinuxCommand("mkdir -p " + newMountPoint);
            ExecuteLinuxCommand("mount " + device + " " + newMountPoint);
            string actualMountPoint = null;
            // Polls up to 20 times at 500 ms, about 10 seconds, for the device to appear as
            // mounted before the clean is treated as failed.
            for (int i = 0; actualMountPoint == null && i < 20; i++)
            {
                System.Threading.Thread.Sleep(500);
                actualMountPoint = LinuxHelper.GetMountPointFromDevice(device);
            }
            if (actualMountPoint == null)
            {
                throw new InvalidOperationException($"Device {device} not mounted after format");
            }

            m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "CleanRecorderStorage Rebasing storages");
            // A failed rename in the monitor is only logged. The observers are still rebased and
            // the clean still counts as successful.
            if (!m_StorageMonitor.PathRename(storageBasePath, actualMountPoint))
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "CleanRecorderStorage Unable to rename path in monitor");
            }
            // Observers are selected by the old path and told the new one, so later writes go to
            // the remounted location.
            m_StorageObservers
            .Where(_observer => _observer.StoragePaths.Contains(storageBasePath))
            .ToList()
            .ForEach(_observer => _observer.StorageRebase(storageBasePath, actualMountPoint));

            m_Logger.Log(TraceModule.System, TraceLevel.Info, "CleanRecorderStorage {0} completed successfully", storageBasePath);
        }

        /// <summary>
        /// Device strings are concatenated into shell commands, so only "/dev/" followed by
        /// letters, digits and _ . / : + - is accepted. A space or ';' makes it throw.
        /// </summary>
        private static void EnsureSafeDevicePath(string device)
        {
            if (!Regex.IsMatch(device, @"^/dev/[A-Za-z0-9_./:+-]+$"))
            {
                throw new InvalidOperationException("Invalid device path " + device);
            }
        }

        /// <summary>
        /// Used by the remaining Linux boards. It only reformats a vfat drive as FAT32 in place,
        /// without unmounting, remounting or rebasing.
        /// </summary>
        private void CleanStorageOnOtherLinux(string storageBasePath)
        {
            string driveFormat = string.Empty;
            string device = LinuxHelper.GetDeviceFromMountPoint(storageBasePath, ref driveFormat);
            if (string.IsNullOrWhiteSpace(device))
            {
                throw new InvalidOperationException("Could not get drive device for " + storageBasePath);
            }

            // Any other file system throws NotSupportedException. That exception is retried like
            // any other failure before the clean fails.
            if (string.Compare(driveFormat, "vfat") == 0)
            {
                ExecuteLinuxCommand("mkfs.vfat -F32 " + device);
            }
            else
            {
                throw new NotSupportedException("Unsupported file system " + driveFormat);
            }

            m_Logger.Log(TraceModule.System, TraceLevel.Info, "CleanRecorderStorage {0} completed successfully", storageBasePath);
        }

        /// <summary>
        /// Runs a command through the Linux helper. Standard output is discarded, and a nonzero
        /// exit throws with the command, the code and standard error.
        /// </summary>
        private static void ExecuteLinuxCommand(string command)
        {

            string stdOut = string.Empty;
            string stdErr = string.Empty;
            int rtn = LinuxHelper.ExecuteLinuxCommandEx(command, ref stdOut, ref stdErr);
            if (rtn != 0)
            {
                throw new InvalidOperationException(string.Format("Command failed: {0} with error: ({1}) {2}", command, rtn, stdErr));
            }
        }

        /// <summary>
        /// Listeners receive the cleaned path as "drive" and the outcome as "success" on
        /// "System/CleanStorage".
        /// </summary>
        private static void FireStorageCleanedEvent(string storageBasePath, bool success)
        {
            EventManagerArgs args = new EventManagerArgs(STORAGE_MANAGER_STR);
            args["drive"] = storageBasePath;
            args["success"] = success;
            EventManager.GetInstance().Fire(STORAGE_MANAGER_STR, "System/CleanStorage", args);
        }

        /// <summary>
        /// Gets Storage Informations for all storage devices
        /// </summary>
        /// <returns>List of StorageInformations</returns>
        public List<StorageInformations> GetStorageInformations()
        {
            // Only Android and Rennedor IM boards that are not emulators report an entry. Every
            // other board gets an empty list.
            List<StorageInformations> retVal = new List<StorageInformations>();
            if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID
            || m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
            {
                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    try
                    {
                        // Reads the first line of the sysfs name, serial and firmware files for
                        // mmcblk1. A missing file or a parse error is logged and yields an empty
                        // list.
                        string model = File.ReadAllLines("/sys/block/mmcblk1/device/name").FirstOrDefault();
                        string serial = File.ReadAllLines("/sys/block/mmcblk1/device/serial").FirstOrDefault();
                        string fw = File.ReadAllLines("/sys/block/mmcblk1/device/fwrev").FirstOrDefault();
                        retVal.Add(new StorageInformations()
                        {
                            StorageType = StorageType.SD,
                            ModelNumber = model,
                            SerialNumber = serial.Replace("0x", ""),
                            FwVersion = Convert.ToUInt32(fw, 16).ToString()
                        });
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.System, ex);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Formats the Windows disk behind the drive letter of storageBasePath and reports 0 on
        /// success or UInt32.MaxValue otherwise through result.
        /// </summary>
        private void FormatStorageDrive(ref uint result, string storageBasePath)
        {
            // Example: "D:\Archive" gives the root "D:\", which is cut to "D:", and then the
            // letter "D".
            DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(storageBasePath).Substring(0, 2));
            string diskLetter = driveInfo.Name.Substring(0, 1);
            bool success;

            try
            {
                // A disk number that cannot be found, or any exception while formatting, counts as
                // failure rather than propagating.
                string diskNumber = GetDiskNumberFromDriveLetter(diskLetter);
                if (!string.IsNullOrEmpty(diskNumber))
                {
                    success = TryWindowsFormat(diskNumber, diskLetter);
                }
                else
                {
                    success = false;
                }
            }
            catch
            {
                success = false;
            }

            if (success)
            {
                result = 0;
                return;
            }
            
            m_Logger.Log(TraceModule.System, TraceLevel.Warn, "Formatting storage drive Error {0}", driveInfo.Name.Substring(0, 1));
            result = UInt32.MaxValue;
        }
        
        /// <summary>
        /// Walks the WMI associations from logical disk to partition to physical drive, and returns
        /// the number of the first physical drive found, or null.
        /// </summary>
        private static string GetDiskNumberFromDriveLetter(string driveLetter)
        {
            try
            {
                using (var partitionSearcher = new ManagementObjectSearcher(
                    @"ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + driveLetter + @":'} WHERE AssocClass=Win32_LogicalDiskToPartition"))
                {
                    foreach (ManagementBaseObject partition in partitionSearcher.Get())
                    {
                        string partitionId = ((ManagementObject)partition)["DeviceID"].ToString();

                        using (var diskDriveSearcher = new ManagementObjectSearcher(
                            @"ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partitionId + @"'} WHERE AssocClass=Win32_DiskDriveToDiskPartition"))
                        {
                            foreach (ManagementBaseObject diskDrive in diskDriveSearcher.Get())
                            {
                                // Example: the DeviceID "\\.\PHYSICALDRIVE1" becomes "1". Only the
                                // first partition's first drive is considered.
                                return
                                    ((ManagementObject) diskDrive)["DeviceID"].ToString()
                                        .Replace(@"\\.\PHYSICALDRIVE", "");
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }
        

        /// <summary>
        /// Runs diskpart up to three times, stopping as soon as the drive root exists and passes
        /// the read and write permission checks.
        /// </summary>
        public static bool TryWindowsFormat(string diskNumber, string diskLetter)
        {
            int maxAttempts = 3;
            bool success = false;

            for (int attempt = 0; attempt < maxAttempts; attempt++)
            {
                RunDiskpartFormat(diskNumber, diskLetter);
                System.Threading.Thread.Sleep(500);

                // The 500 ms pause before this test gives the new volume time to appear under its
                // letter.
                if (IsDirectoryReadableWritable(diskLetter + ":\\"))
                {
                    success = true;
                    break;
                }
            }

            return success;
        }
        
        /// <summary>
        /// Returns false for a missing directory or a denied permission demand. Any other exception
        /// propagates to the caller.
        /// </summary>
        public static bool IsDirectoryReadableWritable(string path)
        {
            try
            {
                // Check if the directory exists
                if (!Directory.Exists(path))
                {
                    return false;
                }

                // Check read and write permissions
                var readPermission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Read, path);
                readPermission.Demand();

                var writePermission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Write, path);
                writePermission.Demand();

                // If both demands pass, return true
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        
        /// <summary>
        /// Rewrites the whole physical disk: diskpart's clean removes every partition, and a single
        /// GPT primary partition is then quick-formatted as NTFS with the given letter.
        /// </summary>
        public static void RunDiskpartFormat(string diskNumber, string diskLetter)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo("diskpart.exe")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };

            // The script is sent through standard input as separate lines. The final exit lets
            // diskpart end once the commands have been processed.
            string formatCommand = $@"
            select disk {diskNumber}
            clean
            convert gpt
            create partition primary
            format fs=ntfs label=Data quick
            assign letter={diskLetter}
            exit";

            using (var process = new System.Diagnostics.Process())
            {
                process.StartInfo = startInfo;
                process.Start();

                // Disposing the writer closes standard input, so diskpart sees end of input after
                // the script.
                using (StreamWriter sw = process.StandardInput)
                {
                    if (sw.BaseStream.CanWrite)
                    {
                        sw.WriteLine(formatCommand);
                    }
                }

                // Both output streams are read to the end and discarded. Success is judged by the
                // caller through the drive's accessibility, not by diskpart's output.
                using (StreamReader sr = process.StandardOutput)
                {
                    string output = sr.ReadToEnd();
                }

                using (StreamReader sr = process.StandardError)
                {
                    string error = sr.ReadToEnd();
                }

                // Waits for diskpart to exit, so the caller's readiness check only starts after
                // formatting has finished.
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Adheres to <see cref="IStorageManager"/>
        /// </summary>
        /// <param name="observer"></param>
        public void RegisterStorageObserver(IStorageObserver observer)
        {
            // Uses the shared lock, so observer changes cannot overlap profile building or
            // recorder registration.
            lock (s_LockObject)
            {
                m_StorageObservers.Add(observer);
            }
        }

        /// <summary>
        /// Adheres to <see cref="IStorageManager"/>
        /// </summary>
        /// <param name="observer"></param>
        public void UnregisterStorageObserver(IStorageObserver observer)
        {
            lock (s_LockObject)
            {
                m_StorageObservers.Remove(observer);
            }
        }

        /// <summary>
        /// Fires on CPU Reboot
        /// Checks for bad drive and take appropriate action
        /// </summary>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(Object sender, string topicName, EventArgs e)
        {
            // Casting and converting the args happen before the try, so a malformed event throws
            // to the publisher instead of being logged here.
            EventManagerArgs args = (EventManagerArgs)e;
            int boardId = Convert.ToInt32(args[EventArgsNames.BoardId]);
            bool isNew = Convert.ToBoolean(args[EventArgsNames.IsNew]);

            try
            {
                // Checks run only for a newly started board with id 0, and never on PCVG or OPS
                // boards. The work is queued so the event thread is not blocked by a long disk
                // check.
                if (isNew && boardId == 0 
                    && m_BoardType != BoardInfoBoardType.BOARDINFO_BOARDID_PCVG 
                    && m_BoardType != BoardInfoBoardType.BOARDINFO_BOARDID_OPS)
                {
                    var threadManager = Helpers.ThreadManager.GetInstance();
                    threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "CheckDrivesOnBootup",
                    CheckDrivesOnBootup, true, null);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Recorder,
                    TraceLevel.Warn,
                    string.Format("StorageManager: Exception in OnCpuStart: {0}", ex));
            }
        }

        /// <summary>
        /// Checks and repairs every recording-capable path once at startup, fires one
        /// "System/CheckStorage" per path, and finally fires "System/CheckStorageAtBootup" whatever
        /// the results.
        /// </summary>
        private void CheckDrivesOnBootup()
        {
            EventManagerArgs eventArgs = new EventManagerArgs(STORAGE_MANAGER_STR);
            // Emulators skip all checks but still fire the completion event, because listeners
            // wait for it.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                EventManager.GetInstance().Fire(STORAGE_MANAGER_STR, "System/CheckStorageAtBootup", eventArgs);
                return;
            }

            // If a clean is in progress this list is empty, so no drive is checked and only the
            // completion event is fired.
            List<StorageProfileInfo> storageProfileInfos = StorageProfileList();
            // Includes offline configured profiles and, on Unix, unformatted or unmounted devices,
            // since those rows also set RecordingSupported. Distinct prevents one path being
            // checked once per recorder type.
            var profileList = storageProfileInfos.Where(x => x.RecordingSupported).Select(x => x.DrivePath).Distinct();

            // Shares the lock with DataStoreUpdated, so a drive added during boot is not checked
            // twice at the same moment.
            lock (m_CheckLockObject)
            {
                foreach (string profile in profileList)
                {
                    uint errorCode = CheckDriveForErrors(profile, true);
                    // Codes 0 and 1 are accepted as they are. A higher code, such as an error or a
                    // drive not found, gets exactly one more repair attempt.
                    if (errorCode > 1)
                    {// for the whole drive issues we attempt 2nd try
                        errorCode = CheckDriveForErrors(profile, true);// for the whole drive issues we attempt 2nd try
                    }
                    if (errorCode != 0)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Recorder,
                              TraceLevel.Warn,
                              "CheckDrivesOnBootup for {0} returned {1}",
                              profile,
                              errorCode);
                    }
                    // The event is fired for every path, with its final code, so listeners learn
                    // the state of each drive.
                    EventManagerArgs args = new EventManagerArgs(STORAGE_MANAGER_STR);
                    args["drive"] = profile;
                    args["code"] = errorCode;
                    EventManager.GetInstance().Fire(STORAGE_MANAGER_STR, "System/CheckStorage", args);
                }
                // Runs over every profile row, not only the recording-capable ones.
                storageProfileInfos.ForEach(x => IonIO.CleanupLostDir(x.DrivePath));
            }
            EventManager.GetInstance().Fire(STORAGE_MANAGER_STR, "System/CheckStorageAtBootup", eventArgs);
        }

        /// <summary>
        /// Gets fired on DataStore file Update.
        /// Does not need to check for OS drive as we donot want to Record the OS
        /// </summary>
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(Object sender, string topicName, EventArgs e)
        {
            // The event args are handed to a pool thread, because a drive-added event may trigger
            // a full disk check.
            var threadManager = Helpers.ThreadManager.GetInstance();
            threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "OnStorageUpdate",
                DataStoreUpdated, true, null, e);
        }

        /// <summary>
        /// Handles "System/DriveListChanged". An added drive is checked first, then observers are
        /// told the data store changed, and on Android-family boards each recorder's archive
        /// configuration is rebuilt.
        /// </summary>
        private void DataStoreUpdated(object arg)
        {
            try
            {
                EventManagerArgs args = arg as EventManagerArgs;
                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "OnStorageUpdate drive {0} {1}", args["drive"], args["action"]);
                // Example: "E:\" becomes "E:", which is the form CheckDriveForErrors compares
                // against WMI names. The untrimmed value is still sent in the event.
                string root = Convert.ToString(args["drive"]).TrimEnd('\\');
                // Only "added" actions are checked, compared case-insensitively. Any other action
                // goes straight to the observer update.
                if (String.Compare(Convert.ToString(args["action"]), "added", true) == 0)
                {
                    lock (m_CheckLockObject)
                    {
                        uint errorCode = CheckDriveForErrors(root, true);
                        if (errorCode > 1)
                        {// for the whole drive issues we attempt 2nd try
                            errorCode = CheckDriveForErrors(root, true);// for the whole drive issues we attempt 2nd try
                        }

                        //send the event regardless of success/failure, procmgr/recmgr need to know that the storage is ready
                        EventManagerArgs eventArgs = new EventManagerArgs(STORAGE_MANAGER_STR);
                        // The event carries the drive string exactly as received, not the trimmed
                        // root.
                        eventArgs["drive"] = args["drive"];
                        eventArgs["code"] = errorCode;
                        EventManager.GetInstance().Fire(STORAGE_MANAGER_STR, "System/CheckStorage", eventArgs);

                        // Unlike CheckRecorderStorage, a code of 1 (repaired) also stops here, so
                        // observers and archive configurations are only updated after a clean
                        // check.
                        if (errorCode > 0)
                        {
                            return;//do not update acrhiveConfig if storage can not be repaired/mounted
                        }
                    }
                }

                m_Logger.Log(TraceModule.System, TraceLevel.Info, "Drive {0} sucessfully : {1}", args["action"], args["drive"]);
                // Observers are notified for removals as well as successful additions.
                m_StorageObservers.ForEach(observer => observer.DataStoreUpdated());

                foreach (IRecordingStorage recorder in m_RecordingStorage.Values)
                {
                    if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID
                     || m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
                    {
                        //Some How UpdateArchiveConfiguration stops external storage (USB) for recording even if they are mounted.
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            // Keeps only rows that are recording-supported, active and belong to
                            // this recorder. The new configuration therefore holds just the active
                            // profile, with its current threshold.
                            var archiveProfile = StorageProfileList()
                                .Where(sp => sp.RecordingSupported && sp.IsActive && recorder.RecorderType == sp.RecorderType)
                                .Select(sp => new ArchiveProfile()
                                {
                                    ArchiveBasePath = Path.Combine(sp.DrivePath, recorder.ArchiveDirectoryName),
                                    ArchiveRootPath = sp.DrivePath,
                                    ArchiveThreshold = sp.Threshold,
                                    RecorderType = sp.RecorderType
                                });
                            // ToList runs the query here, while the recorder is being updated, so
                            // the profiles reflect drive state at this moment.
                            recorder.UpdateArchiveConfiguration(archiveProfile.ToList());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Recorder, ex);
            }
        }

        /// <summary>
        /// CheckDriveForErrors that must be called when Board starts.
        /// If drive is not accessible after checks, the drive should be considered faulty and recommended to be replaced
        /// </summary>
        /// <param name="drive">Such as C:</param>
        /// <returns> uint.MaxValue if can't check
        /// Return Values of ChkDsk
        /// Value Meaning
        /// ----- ------------------
        /// 0 Chkdsk completed successfully.
        /// 1 Chkdsk has fixed file system errors.
        /// 2 File system errors were detected but not fixed.Unable to create log file
        /// 3 An error occurred in Chkdsk.
        /// </returns>
        internal uint CheckDriveForErrors(string drive, bool repair)
        {
            // uint.MaxValue stays as the result when no check can be made, such as an unknown
            // Windows drive name or an unresolved Linux device.
            uint returnValue = uint.MaxValue;
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                // These Windows board types are never checked and always report 0.
                if (m_BoardType == BoardInfoBoardType.BOARDINFO_BOARDID_PVG || 
                    m_BoardType == BoardInfoBoardType.BOARDINFO_BOARDID_PCVG ||
                    m_BoardType == BoardInfoBoardType.BOARDINFO_BOARDID_OPS)
                {
                    returnValue = 0;
                }
                else
                {
                    ManagementClass mgmtClass = new ManagementClass("Win32_LogicalDisk");
                    ManagementObjectCollection allDrives = mgmtClass.GetInstances();
                    // WMI names have no trailing backslash, so "D:\" must become "D:" to match.
                    // The comparison is case-insensitive.
                    drive = drive.TrimEnd('\\');
                    foreach (ManagementObject disk in allDrives)
                    {
                        if (String.Compare(Convert.ToString(disk["Name"]), drive, true) == 0)
                        {
                            // The first argument decides between fixing errors and only reporting
                            // them. The result is ChkDsk's code, as listed in the summary above.
                            returnValue = Convert.ToUInt32(disk.InvokeMethod("ChkDsk", new object[] {
                                                                       repair,
                                                                       true,     //run extended surface scan
                                                                       true,     //true if Chkdsk should dismount the volume before starting the check.
                                                                       true,     //true if Chkdsk should scan and repair the bad sectors on the volume.
                                                                       false,    //not implimented by microsoft
                                                                       false     //true if Chkdsk should perform a slower but more thorough check of spot fixes.
                            }));
                            break;
                        }
                    }
                }
            }
            else
            {
                // Android boards are never checked and always report 0. Other Linux boards map
                // their mount point to a device and run fsck.
                if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID)
                {
                    returnValue = 0;
                }
                else
                {
                    string fs = string.Empty;
                    // fs receives the file system type used by the -t option. An unresolved device
                    // is logged and leaves uint.MaxValue.
                    string device = Helpers.LinuxHelper.GetDeviceFromMountPoint(drive, ref fs);
                    if (!string.IsNullOrWhiteSpace(device))
                    {
                        string cmdFsck;
                        switch (m_BoardFamily)
                        {
                            case BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR4K:
                                // Without repair, -n makes fsck.fat only report problems. With
                                // repair, -a fixes them automatically.
                                cmdFsck = "/usr/sbin/fsck.fat " + (repair ? "-a" : "-n") + " " + device;
                                break;
                            // The device is unmounted before fsck and remounted at /mnt/sdcard,
                            // the same mount point CleanStorageOnAndroidOrRennedorIM uses for this
                            // family.
                            case BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM:
                                cmdFsck = "/bin/umount " + device + "; "
                                        + "/sbin/fsck -t " + fs + " " + (repair ? "-a" : "") + " " + device + "; rc=$?; "
                                        + "/bin/mount " + device + " /mnt/sdcard || exit $?; exit $rc";
                                break;
                            default:
                                // Without repair no option is passed, so fsck runs its default
                                // check with the -t type.
                                cmdFsck = "/sbin/fsck -t " + fs + " " + (repair ? "-a" : "") + " " + device;
                                break;
                        }
                        
                        string outStr = string.Empty;
                        string errStr = string.Empty;
                        // Here the result is the shell exit code, not a ChkDsk code. fsck commonly
                        // uses 1 for "errors corrected", which callers accept as they accept
                        // ChkDsk's 1.
                        returnValue = (uint)Helpers.LinuxHelper.ExecuteLinuxCommandEx(cmdFsck, ref outStr, ref errStr);
                        Logging.TraceLevel logLevel = Logging.TraceLevel.Info;
                        if(returnValue!=0)
                        {
                            logLevel = Logging.TraceLevel.Warn;
                        }
                        m_Logger.Log(TraceModule.System, logLevel, "CheckDriveForErr {0} return {1}", drive, returnValue);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Error, "CheckDriveForErrors Could not get drive device {0}", drive);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sums the enabled thresholds per drive path. Only drives that are present and writable
        /// are limited, and a sum above STORAGEMAX_THRESHOLD_PERCENT rejects all the input.
        /// </summary>
        private bool ValidateSelectedDriveProfiles(List<StorageProfileInfo> profileList)
        {
            // Drive paths are dictionary keys, so entries for several recorder types on one drive
            // are added together.
            Dictionary<string, List<int>> driveThresholdMap = new Dictionary<string, List<int>>();
            foreach (StorageProfileInfo profile in profileList)
            {
                try
                {
                    if (!driveThresholdMap.ContainsKey(profile.DrivePath))
                    {
                        driveThresholdMap[profile.DrivePath] = new List<int>();
                    }
                    List<int> percentList = driveThresholdMap[profile.DrivePath];
                    // Disabled entries still create their drive's key, but contribute nothing to
                    // the sum.
                    if (profile.RecorderTypeEnable)
                    {
                        percentList.Add(profile.Threshold);
                    }
                }
                catch
                {
                    return false;
                }
            }
            List<DriveDescription> availableDrives = m_StorageMonitor.GetCurrentDrives();

            foreach (KeyValuePair<string, List<int>> driveThreshold in driveThresholdMap)
            {
                string drive = driveThreshold.Key;
                int totalPercent = 0;
                // Matching here is case-sensitive, so a path differing only in case is treated as
                // an absent drive and is not limited.
                DriveDescription availableDrive = availableDrives.FirstOrDefault(x => String.Compare(drive, x.Path) == 0);
                if (availableDrive != null && !availableDrive.IsReadOnly) // Percentage reserved space will be limited by the cleanup only on Read/Write drives.
                {
                    // Example: thresholds 50 and 45 on one drive sum to 95 and fail, while 50 and
                    // 40 sum to exactly 90 and pass.
                    driveThreshold.Value.ForEach(percent => totalPercent += percent);
                    if (totalPercent > STORAGEMAX_THRESHOLD_PERCENT)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adheres to <see cref="IEventSubscribers"/>
        /// </summary>
        /// <returns></returns>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Maps the two topics to their handlers for the EventManager registration made in
            // GetInstance.
            List<EventSubscriberAttribute> list = new List<EventSubscriberAttribute>();

            list.Add(new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate));
            list.Add(new EventSubscriberAttribute("System/BoardStarted", OnCpuStart));

            return list.GetEnumerator();
        }

        #endregion IStorageManager

        #region IRecordingStorageHandler
        /// <summary>
        /// Register a recording storage with the storage manager.
        /// This must be called before storage manager can be used.
        /// </summary>
        /// <param name="recordingStorage"><see cref="IRecordingStorage"/></param>
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (s_LockObject)
            {
                // Keyed by RecorderType, so registering a second storage of the same type replaces
                // the first.
                m_RecordingStorage[recordingStorage.RecorderType] = recordingStorage;
            }
        }

        /// <summary>
        /// Unregister the recording storage from the storage manager.
        /// After this call, StorageManager will not access this recording storage.
        /// </summary>
        /// <param name="recordingStorage"><see cref="IRecordingStorage"/></param>
        public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (s_LockObject)
            {
                // Removes by type, so whichever storage is currently registered for that type is
                // dropped, even if it is a different instance.
                m_RecordingStorage.Remove(recordingStorage.RecorderType);
            }
        }

        public void Dispose()
        {
        }
        #endregion
    }
}
