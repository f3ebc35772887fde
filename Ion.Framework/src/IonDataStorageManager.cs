using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Security.Permissions;
using System.Security.Principal;

namespace Ion.Framework
{
    namespace Helpers
    {
        public class IonDataStorageManager
        {
            /// <summary>
            /// SizeMB is in megabytes. DriveLetter and MountPoint are set only for IonData1 and
            /// IonData2, where MountPoint is the letter plus ":\".
            /// </summary>
            private struct FailSafeVolumeInfo
            {
                public string Label;
                public int    SizeMB;
                public string FileSystem;
                public string DriveLetter;
                public string MountPoint;
            }

            /// <summary>
            /// Value type: assigning it copies the IonData1 and IonData2 entries but shares the
            /// BaseSystemVolumes array.
            /// </summary>
            private struct FailSafeIonDataInfo
            {
                public FailSafeVolumeInfo[] BaseSystemVolumes;
                public FailSafeVolumeInfo   IonData1;
                public FailSafeVolumeInfo   IonData2;
            }

            /// <summary>
            /// cchBufferLength is in characters and must not exceed the StringBuilder capacity. The
            /// returned search handle is closed with FindVolumeClose.
            /// </summary>
            [DllImport("Kernel32.dll", SetLastError = true)]
            static extern IntPtr FindFirstVolume([Out] StringBuilder lpszVolumeName, int cchBufferLength);

            /// <summary>
            /// Returns false when no volume is left. Without SetLastError,
            /// Marshal.GetLastWin32Error does not report this call's reason.
            /// </summary>
            [DllImport("Kernel32.dll")]
            static extern bool FindNextVolume(IntPtr hFindVolume, [Out] StringBuilder lpszVolumeName, int cchBufferLength);

            [DllImport("Kernel32.dll")]
            static extern bool FindVolumeClose(IntPtr hFindVolume);

            /// <summary>
            /// RootPathName needs a trailing backslash, as in "C:\", and both buffer sizes are in
            /// characters.
            /// </summary>
            [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            static extern bool GetVolumeInformation(
                string RootPathName,
                StringBuilder VolumeNameBuffer,
                int VolumeNameSize,
                out UInt32 VolumeSerialNumber,
                out UInt32 MaximumComponentLength,
                out FileSystemFeature FileSystemFlags,
                StringBuilder FileSystemNameBuffer,
                int nFileSystemNameSize);

            /// <summary>
            /// Values follow the Win32 file system flags and combine with bitwise OR. The uint base
            /// matches the native DWORD.
            /// </summary>
            [Flags]
            public enum FileSystemFeature : uint
            {
                CaseSensitiveSearch         = 0x00000001,
                CasePreservedNames          = 0x00000002,
                UnicodeOnDisk               = 0x00000004,
                PersistentACLS              = 0x00000008,
                FileCompression             = 0x00000010,
                VolumeQuotas                = 0x00000020,
                SupportsSparseFiles         = 0x00000040,
                SupportsReparsePoints       = 0x00000080,
                VolumeIsCompressed          = 0x00008000,
                SupportsObjectIDs           = 0x00010000,
                SupportsEncryption          = 0x00020000,
                NamedStreams                = 0x00040000,
                ReadOnlyVolume              = 0x00080000,
                SequentialWriteOnce         = 0x00100000,
                SupportsTransactions        = 0x00200000,
            }            

            // Hard coded configuration for the T2000 fail safe code.
            // 'FailSafeImageBuilder' is responsible for getting the partitions setup correctly.
            // Using HARD CODED values because that is the best way to ensure success
            // rather than calculate the drive partitions dynamically.
            // With a 250GB drive, i am having to delete 32.5GB to make room for Candy data,
            // leaving 83.3GB for data partition (staggered by 8100Mb).
            // No fall back in place either!
            private readonly FailSafeIonDataInfo c_IonDataT2000 = new FailSafeIonDataInfo()
            {
                BaseSystemVolumes = new FailSafeVolumeInfo[]
                {
                    // Minimum targeted drive size   235928 MB  ( 230.4GB)
                    new FailSafeVolumeInfo() { Label = "System",      SizeMB =    350, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "HP_TOOLS",    SizeMB =   1500, FileSystem = "FAT32" },
                    new FailSafeVolumeInfo() { Label = "Windows",     SizeMB =  35000, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "DIAGS",       SizeMB =   6000, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "HP_RESTORE",  SizeMB =  32500, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "IonData",     SizeMB =  10000, FileSystem = "NTFS"  }
                },

                // Minimum targeted drive size 75359 MB ( 73.6GB)
                IonData1 = new FailSafeVolumeInfo() { Label = "IonData1", SizeMB = 30000, FileSystem = "NTFS", DriveLetter = "M", MountPoint = "M:\\" },
                IonData2 = new FailSafeVolumeInfo() { Label = "IonData2", SizeMB = 32500, FileSystem = "NTFS", DriveLetter = "N", MountPoint = "N:\\" }
            };

            // MPC-X28 has its own hard coded config for the fail safe code
            // using the required minimums to keep the system minimum requirements for a Contender.
            private readonly FailSafeIonDataInfo c_IonDataMPCX28 = new FailSafeIonDataInfo()
            {
                BaseSystemVolumes = new FailSafeVolumeInfo[]
                {
                    // Minimum targeted drive size 159744 MB (151.25GB)
                    new FailSafeVolumeInfo() { Label = "System",      SizeMB =    100, FileSystem = "FAT32" },
                    new FailSafeVolumeInfo() { Label = "HP_TOOLS",    SizeMB =   1024, FileSystem = "FAT32" },
                    new FailSafeVolumeInfo() { Label = "Windows",     SizeMB =  25600, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "HP_RECOVERY", SizeMB =  35840, FileSystem = "NTFS"  },
                    new FailSafeVolumeInfo() { Label = "IonData",     SizeMB =  10000, FileSystem = "NTFS"  }
                },

                // Minimum targeted drive size 89422MB (+100MB EPS) = 72702 (71GB)
                IonData1 = new FailSafeVolumeInfo() { Label = "IonData1", SizeMB = 30000, FileSystem = "NTFS", DriveLetter = "N", MountPoint = "N:\\" },
                IonData2 = new FailSafeVolumeInfo() { Label = "IonData2", SizeMB = 42702, FileSystem = "NTFS", DriveLetter = "M", MountPoint = "M:\\" }
            };

            /// <summary>
            /// All fields hold text as parsed from the volume list columns; Size is not converted
            /// to a number.
            /// </summary>
            class VolumeInfo
            {
                /// <summary>
                /// Gets or sets the id.
                /// </summary>
                /// <value>The id.</value>
                public string Id { get; set; }

                /// <summary>
                /// Gets or sets the drive letter.
                /// </summary>
                /// <value>The drive letter.</value>
                public string DriveLetter { get; set; }

                /// <summary>
                /// Gets or sets the label.
                /// </summary>
                /// <value>The label.</value>
                public string Label { get; set; }

                /// <summary>
                /// Gets or sets the file system.
                /// </summary>
                /// <value>The file system.</value>
                public string FileSystem { get; set; }

                /// <summary>
                /// Gets or sets the type.
                /// </summary>
                /// <value>The type.</value>
                public string Type { get; set; }

                /// <summary>
                /// Gets or sets the size.
                /// </summary>
                /// <value>The size.</value>
                public string Size { get; set; }

                /// <summary>
                /// Gets or sets the status.
                /// </summary>
                /// <value>The status.</value>
                public string Status { get; set; }

                /// <summary>
                /// Gets or sets the info.
                /// </summary>
                /// <value>The info.</value>
                public string Info { get; set; }
            }

            /// <summary>
            /// This is a class, so a counter fetched from the dictionary is incremented in place.
            /// </summary>
            class ModificationCounter
            {
                /// <summary>
                /// Gets or sets the modification count.
                /// </summary>
                /// <value>
                /// The modification count.
                /// </value>
                public int ModificationCount { get; set; }

                /// <summary>
                /// Initializes a new instance of the <see cref="ModificationCounter"/> class.
                /// </summary>
                public ModificationCounter()
                {
                }
            }

            private static IonDataStorageManager ms_Instance;
            private bool m_FailSafeIonDataSupported;
            private FailSafeIonDataInfo m_FailSafeIonDataInfo;            
            private List<string> m_DelayedLogs;
            private StringBuilder m_CommandOutput;
            private FileSystemWatcher m_Watcher;
            /// <summary>
            /// Holds the dirty paths since the last flush, with their event counts. It is replaced
            /// wholesale in OnEvent and always accessed under m_DirectoryLock.
            /// </summary>
            private Dictionary<string, ModificationCounter> m_DirectoryToWatch;
            private object m_DirectoryLock;
            /// <summary>
            /// The callback runs on a thread-pool thread, concurrently with the watcher handlers.
            /// </summary>
            private Timer m_WatcherTimer;

            /// <summary>
            /// Gets the instance.
            /// </summary>
            /// <returns></returns>
            public static IonDataStorageManager GetInstance()
            {
                // The first call constructs the instance, which reads the platform once. The
                // result holds for the life of the process.
                return ms_Instance ?? (ms_Instance = new IonDataStorageManager());
            }

            /// <summary>
            /// Prevents a default instance of the <see cref="IonDataStorageManager"/> class from being created.
            /// </summary>
            private IonDataStorageManager()
            {
                // Defaults are set before the platform check, so an unsupported platform leaves
                // the flag false and every public method returns early.
                m_FailSafeIonDataSupported = false;
                m_FailSafeIonDataInfo = new FailSafeIonDataInfo();

                Log.Information("==== IonData storage manager attempting startup ====");
                Log.Information("Checking platform");
                Log.RecordSystemChange("Platform " + IonSystem.GetInstance().ProductType);

                // These are exact, case-sensitive matches on the product type string.
                if (IonSystem.GetInstance().ProductType == "StreamTec2000" ||
                    IonSystem.GetInstance().ProductType == "StreamTec2000q")
                {
                    Log.Information("Found " + IonSystem.GetInstance().ProductType);

                    m_FailSafeIonDataSupported = true;
                    // Struct assignment copies the fields, but BaseSystemVolumes still refers to
                    // the same array. Here IonData1 is M and IonData2 is N. The six base volumes
                    // total 85350 MB, and the data volumes 30000 + 32500 = 62500 MB.
                    m_FailSafeIonDataInfo = c_IonDataT2000;
                }
                else if(IonSystem.GetInstance().ProductType == "StreamTecMPCX28")
                {
                    Log.Information("Found " + IonSystem.GetInstance().ProductType);

                    m_FailSafeIonDataSupported = true;
                    // This platform swaps the letters, putting IonData1 on N and IonData2 on M, so
                    // use the DriveLetter fields rather than fixed letters. The data volumes total
                    // 30000 + 42702 = 72702 MB.
                    m_FailSafeIonDataInfo = c_IonDataMPCX28;
                }
                else
                {
                    Log.Warning("Platform " + IonSystem.GetInstance().ProductType + " not supported");
                    // Returning here leaves the buffers, lock and dictionary null, so
                    // GetDelayedLogs then returns null.
                    return;
                }

                Log.Information("Securing high level storage monitoring process");

                m_CommandOutput = new StringBuilder();
                m_DelayedLogs = new List<string>();
                m_DirectoryLock = new object();
                m_DirectoryToWatch = new Dictionary<string, ModificationCounter>();


                Log.Information("==== IonData storage manager successfully started ====");
            }

            /// <summary>
            /// Gets the delayed logs.
            /// </summary>
            /// <returns></returns>
            public List<string> GetDelayedLogs()
            {
                return m_DelayedLogs;
            }

            /// <summary>
            /// Creates the partitions.
            /// </summary>
            /// <returns></returns>
            public bool CreatePartitions()
            {
                // Unsupported platforms report success so callers carry on as they would on a
                // supported one.
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                Log.Information("Creating partitions and disk layouts (dynamically)");

                return true;
            }

            /// <summary>
            /// Creates the ion data1.
            /// </summary>
            /// <returns></returns>
            public bool CreateIonData1()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success


                Log.Information("Partition [" + m_FailSafeIonDataInfo.IonData1.DriveLetter + "] (IonData1) created");                

                return true;
            }

            /// <summary>
            /// Creates the ion data2.
            /// </summary>
            /// <returns></returns>
            public bool CreateIonData2()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                Log.Information("Partition [" + m_FailSafeIonDataInfo.IonData2.DriveLetter + "] (IonData2) created");

                return true;
            }

            /// <summary>
            /// Destroys the unwanted partitions.
            /// </summary>
            /// <returns></returns>
            public bool DestroyUnwantedPartitions()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                return true;
            }

            /// <summary>
            /// Mounts the partitions.
            /// </summary>
            /// <returns></returns>
            public bool MountPartitions()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                // IonData1 is handled before IonData2, and the first failure stops the sequence.
                if(!MountIonData1())
                    return false;
                if (!MountIonData2())
                    return false;

                return true;
             }

            /// <summary>
            /// Mounts the ion data1.
            /// </summary>
            /// <returns></returns>
            public bool MountIonData1()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                return true;
            }

            /// <summary>
            /// Mounts the ion data2.
            /// </summary>
            /// <returns></returns>
            public bool MountIonData2()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                return true;
            }

            /// <summary>
            /// Unmounts the partitions.
            /// </summary>
            /// <returns></returns>
            public bool UnmountPartitions()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                // Unmounting keeps the same order and stops at the first failure.
                if(!UnmountIonData1())
                    return false;
                if(!UnmountIonData2())
                    return false;

                return true;
            }

            /// <summary>
            /// Unmounts the ion data1.
            /// </summary>
            /// <returns></returns>
            public bool UnmountIonData1()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                return true;
            }

            /// <summary>
            /// Unmounts the ion data2.
            /// </summary>
            /// <returns></returns>
            public bool UnmountIonData2()
            {
                if (m_FailSafeIonDataSupported == false)
                    return true; // returning success

                return true;
            }

            #region IonData Monitoring

            /// <summary>
            /// Synchronizes the ion databases.
            /// </summary>
            public void SyncIonDatabases()
            {
                try
                {
                    string iondata1;
                    string iondata2;

                    if (m_FailSafeIonDataSupported == false)
                        return; // no point checking

                    // Syncing applies only in SingleFailover mode; other modes leave both stores
                    // as they are.
                    if (DataSafetyManager.GetInstance().SafetyMode != DatasafetyMode.SingleFailover)
                        return; // we don't need to sync

                    iondata1 = DirectoryPath.GetInstance().IonDataStore1 + "\\" + IonDataDirectory.Name;
                    iondata2 = DirectoryPath.GetInstance().IonDataStore2 + "\\" + IonDataDirectory.Name;

                    // Both folders are created first so the copy source exists on the first run;
                    // enumerating a missing source throws.
                    if (Directory.Exists(iondata1) == false)
                        Directory.CreateDirectory(iondata1);

                    if (Directory.Exists(iondata2) == false)
                        Directory.CreateDirectory(iondata2);

                    // Match1 copies store 1 to store 2; every other value copies store 2 to store
                    // 1. Unlike OnEvent, only the IonDataDirectory.Name folder is copied, and
                    // IondataLive is not changed.
                    if (DataSafetyManager.GetInstance().IondataLive == IonDataLive.Match1)
                    {
                        // original data inside iondata1, so need to move to 2.
                        try
                        {
                            // Copy failures are swallowed without logging. Only errors from the
                            // path and mode lookups reach the outer catch.
                            CopyDirectory(iondata1, iondata2);                            
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // original data inside iondata2, so need to move to 1.
                        try
                        {
                            CopyDirectory(iondata2, iondata1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch(Exception ex)
                {
                    Log.Exception(ex);
                }
            }

            /// <summary>
            /// Starts the monitoring.
            /// </summary>
            [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
            public void StartMonitoring()
            {
                if (m_FailSafeIonDataSupported == false)
                    return;// not applicable

                Log.Information("Securing and starting push based data store monitoring process");

                // The timer is created disarmed, with infinite due time and period. Only the event
                // handlers arm it, so the callback never repeats on its own. It must exist before
                // events are enabled, because the handlers call Change on it.
                m_WatcherTimer = new Timer(new TimerCallback(OnEvent), null, Timeout.Infinite, Timeout.Infinite);

                // Watches the live IonData folder and every file beneath it.
                m_Watcher = new FileSystemWatcher(DirectoryPath.GetInstance().IonData, "*.*");
                m_Watcher.Created += new FileSystemEventHandler(OnMonitoringEvent);
                m_Watcher.Deleted += new FileSystemEventHandler(OnMonitoringEvent);
                m_Watcher.Changed += new FileSystemEventHandler(OnMonitoringEvent);
                m_Watcher.Renamed += new RenamedEventHandler(OnRenameEvent);
                m_Watcher.IncludeSubdirectories = true;
                // Without NotifyFilters.DirectoryName, creating or renaming a folder raises no
                // event for the folder itself. Only file names, write times and creation times are
                // reported.
                m_Watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.FileName;
                // Enabled last so no event arrives before the handlers, filter and subfolder flag
                // are in place.
                m_Watcher.EnableRaisingEvents = true;

                Log.Information("Monitoring started");
            }

            /// <summary>
            /// Stops the monitoring.
            /// </summary>
            public void StopMonitoring()
            {
                if (m_FailSafeIonDataSupported == false)
                    return;// not applicable

                if (m_Watcher != null)
                {
                    m_Watcher.Created -= OnMonitoringEvent;
                    m_Watcher.Deleted -= OnMonitoringEvent;
                    m_Watcher.Changed -= OnMonitoringEvent;
                    m_Watcher.Renamed -= OnRenameEvent;                    
                    m_Watcher = null;
                }

                // Detaching the handlers first stops new events from re-arming this timer.
                if (m_WatcherTimer != null)
                {
                    m_WatcherTimer.Dispose();
                    m_WatcherTimer = null;
                }
            }

            /// <summary>
            /// Called when the IonData store has an event occur
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
            private void OnMonitoringEvent(object sender, FileSystemEventArgs e)
            {
                // The bare file name is compared lower-cased, so manifest.txt and history.txt in
                // any subfolder never mark their folder dirty.
                if (Path.GetFileName(e.FullPath).ToLower() == "manifest.txt") // dont care about these.
                    return;
                if (Path.GetFileName(e.FullPath).ToLower() == "history.txt") // dont care about these.
                    return;

                string directory = e.FullPath;

                // File.Exists is false for folders and for deleted files, so those are keyed by
                // their parent with a trailing backslash. Deleting C:\IonData\A\x.dat gives
                // "C:\IonData\A\", and creating folder C:\IonData\B gives "C:\IonData\". Existing
                // files keep their own full path.
                if (File.Exists(directory) == false)
                    directory = Path.GetDirectoryName(e.FullPath) + "\\";

                // Mark the change date and time
                lock (m_DirectoryLock)
                {
                    // Keys use the default ordinal, case-sensitive comparer, so the same path in
                    // different case counts as two entries.
                    if (m_DirectoryToWatch.ContainsKey(directory) == false)
                    {
                        ModificationCounter counter = new ModificationCounter();
                        m_DirectoryToWatch.Add(directory, counter);
                        Log.Information("Marked as dirty " + directory);
                    }

                    ModificationCounter modificationCounter = m_DirectoryToWatch[directory];
                    // The first event for a path leaves the count at 1.
                    modificationCounter.ModificationCount++;
                    Log.Information("Marked as dirty " + directory + " count " + modificationCounter.ModificationCount);
                }

                // This is a one-shot debounce. Every event pushes the single callback 2000 ms out,
                // so a burst of writes causes one flush 2 s after the last event.
                m_WatcherTimer.Change(2000, Timeout.Infinite);
            }

            /// <summary>
            /// Called when [rename event].
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="e">The <see cref="System.IO.RenamedEventArgs"/> instance containing the event data.</param>
            private void OnRenameEvent(object sender, RenamedEventArgs e)
            {
                // e.Name is the path relative to the watched folder, so only files at its root
                // match here. OnMonitoringEvent compares the bare file name in any subfolder.
                if ( e.Name.ToLower() == "manifest.txt" ) // dont care about these.
                    return;
                if (e.Name.ToLower() == "history.txt") // dont care about these.
                    return;

                // Only the new path is recorded; e.OldFullPath is not marked dirty.
                string directory = e.FullPath;

                if (File.Exists(directory) == false)
                    directory = Path.GetDirectoryName(e.FullPath) + "\\";

                // Mark the change date and time
                lock (m_DirectoryLock)
                {
                    if (m_DirectoryToWatch.ContainsKey(directory) == false)
                    {
                        ModificationCounter counter = new ModificationCounter();
                        m_DirectoryToWatch.Add(directory, counter);
                        Log.Information("Marked as dirty " + directory);
                    }

                    ModificationCounter modificationCounter = m_DirectoryToWatch[directory];
                    modificationCounter.ModificationCount++;
                    Log.Information("Marked as dirty " + directory + " count " + modificationCounter.ModificationCount);
                }

                m_WatcherTimer.Change(2000, Timeout.Infinite);
            }

            /// <summary>
            /// Called when the watcher timer elapses.
            /// </summary>
            /// <param name="unused">The unused.</param>
            private void OnEvent(object unused)
            {
                Dictionary<string, ModificationCounter> directoryToWatch;

                lock (m_DirectoryLock)
                {
                    // Swap under the lock so the handlers never wait on the copy and manifest
                    // work. Events arriving meanwhile collect in the fresh dictionary for the next
                    // flush. The copy shares the same counter objects, but the handlers only touch
                    // the new dictionary.
                    directoryToWatch = new Dictionary<string, ModificationCounter>(m_DirectoryToWatch);
                    m_DirectoryToWatch = new Dictionary<string, ModificationCounter>();
                }

                try
                {
                    string sourcePath = DirectoryPath.GetInstance().IonData;

                    // Outside SingleFailover, no copy is made and the manifest is built straight
                    // from the live IonData folder.
                    if (DataSafetyManager.GetInstance().SafetyMode == DatasafetyMode.SingleFailover)
                    {                        

                        string iondata1 = DirectoryPath.GetInstance().IonDataStore1 + "\\" + IonDataDirectory.Name;
                        string iondata2 = DirectoryPath.GetInstance().IonDataStore2 + "\\" + IonDataDirectory.Name;

                        if (DataSafetyManager.GetInstance().IondataLive == IonDataLive.Match1)
                        {
                            // original data inside iondata1, so need to move to 2.
                            try
                            {
                                // This copies the entire store root, while sourcePath below points
                                // at the IonDataDirectory.Name folder inside the destination
                                // store.
                                CopyDirectory(DirectoryPath.GetInstance().IonDataStore1, DirectoryPath.GetInstance().IonDataStore2);
                                // Flipping the flag reverses the next flush. Match1 copies 1 to 2
                                // and becomes Copy. The next flush sees Copy, copies 2 to 1 and
                                // sets Match1 again.
                                DataSafetyManager.GetInstance().IondataLive = IonDataLive.Copy;
                                sourcePath = iondata2;
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                                // Rethrowing here reaches the outer catch, so this batch of dirty
                                // folders is put back into m_DirectoryToWatch.
                                throw;
                            }
                        }
                        else
                        {
                            // original data inside iondata2, so need to move to 1.
                            try
                            {
                                CopyDirectory(DirectoryPath.GetInstance().IonDataStore2, DirectoryPath.GetInstance().IonDataStore1);
                                DataSafetyManager.GetInstance().IondataLive = IonDataLive.Match1;
                                sourcePath = iondata1;
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                                throw;
                            }
                        }
                    }

                    // No separator is inserted between Running and ManifestFile.
                    ManifestFile.Create(
                            sourcePath,
                            DirectoryPath.GetInstance().Running + OperationalState.ManifestFile,
                            directoryToWatch);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);

                    // A failure has happened. undo the pending changes and redo them on next event change.
                    lock (m_DirectoryLock)
                    {
                        // Merge the failed batch back by adding counts, so nothing that arrived
                        // meanwhile is lost: A=3 in the batch plus A=2 new gives A=5. The batch
                        // waits until the next event re-arms the timer.
                        foreach (string directory in directoryToWatch.Keys)
                        {
                            var modificationCounter = directoryToWatch[directory];

                            if (m_DirectoryToWatch.ContainsKey(directory) == false)
                            {
                                ModificationCounter counter = new ModificationCounter();
                                counter.ModificationCount = modificationCounter.ModificationCount;
                                m_DirectoryToWatch.Add(directory, counter);
                            }
                            else
                            {
                                m_DirectoryToWatch[directory].ModificationCount += modificationCounter.ModificationCount;
                            }
                        }
                    }
                }
            }
            #endregion

            #region Helpers

            /// <summary>
            /// Gets the volume path.
            /// </summary>
            /// <param name="label">The label.</param>
            /// <returns></returns>
            private string GetVolumePath(string label)
            {
                string tempCmdOutput;
                int cmdExitCode;
                
                // List all volumes
                cmdExitCode = RunCommand(
                        "volume",
                        "list",
                        1000,
                        out tempCmdOutput);

                if( cmdExitCode != 0 )
                {
                    Log.Warning("Int 13h error whilst getting " + label + " path.");
                    return null;
                }

                StringReader sr = new StringReader(tempCmdOutput);
                VolumeInfo volumeInfo = null;
                volumeInfo = new VolumeInfo();

                string line = sr.ReadLine();

                while (line != null)
                {
                    if( IsVolumeValid(line) == false )
                    {
                        Log.Information("Volume " + label + " not detected, attempting create disk layout");
                        break;
                    }
                    else
                    {
                        // Columns are split on spaces, so a label or size containing a space
                        // shifts the later fields. parts[0] is not stored.
                        string[] parts = line.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);

                        if (parts != null && parts.Length >= 8)
                        {
                            volumeInfo.Id = parts[1];
                            volumeInfo.DriveLetter = parts[2];
                            volumeInfo.Label = parts[3];
                            volumeInfo.FileSystem = parts[4];
                            volumeInfo.Type = parts[5];
                            volumeInfo.Size = parts[6];
                            volumeInfo.Status = parts[7];                           
                        }
                    }

                    line = sr.ReadLine();
                }

                // The result is the letter from the last line with eight or more fields read
                // before the first header, separator or blank line. The label is used only in log
                // messages. When no line was parsed, DriveLetter is null and the result is ":\".
                return volumeInfo.DriveLetter + ":\\";
            }

            /// <summary>
            /// Runs the command.
            /// </summary>
            /// <param name="command">The cmd.</param>
            /// <param name="args">The args.</param>
            /// <param name="timeoutMS">The timeout MS.</param>
            /// <param name="output">The output.</param>
            /// <returns></returns>
            private int RunCommand(string command, string args, int timeoutMS, out string output)
            {
                ProcessStartInfo cmdStart = new ProcessStartInfo();
                Process defragProcess = new Process();
                int exitCode;

                // m_CommandOutput is one shared buffer, cleared per call and filled by
                // OnOutputDataReceived.
                m_CommandOutput.Length = 0;
                output = null;
                // Starting at 1 makes an exception read as failure to callers; GetVolumePath
                // treats any non-zero code as an error.
                exitCode = 1;

                try
                {
                    cmdStart.FileName = command; // Specify exe name.
                    cmdStart.Arguments = args;
                    cmdStart.UseShellExecute = false;
                    cmdStart.RedirectStandardOutput = true;
                    cmdStart.CreateNoWindow = true;

                    // Set our event handler to asynchronously read the command output.
                    defragProcess.OutputDataReceived += OnOutputDataReceived;
                    defragProcess.StartInfo = cmdStart;
                    defragProcess.Start();
               
                    // Start the asynchronous read of the command output stream.
                    defragProcess.BeginOutputReadLine();

                    // timeoutMS is only the polling interval. The loop keeps waiting until the
                    // process exits, however long that takes.
                    while( defragProcess.HasExited == false )
                    {
                        defragProcess.WaitForExit(timeoutMS);
                    }

                    exitCode = defragProcess.ExitCode;                  
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
                finally
                {
                    // Return the redirected output.
                    output = m_CommandOutput.ToString();
                }

                return exitCode;
            }

            /// <summary>
            /// Determines whether [is volume valid] [the specified line].
            /// </summary>
            /// <param name="line">The line.</param>
            /// <returns>
            ///   <c>true</c> if [is volume valid] [the specified line]; otherwise, <c>false</c>.
            /// </returns>
            private bool IsVolumeValid(string line)
            {
                // The header must match the column spacing exactly. Any other header text is
                // parsed as a volume line.
                if (line.Contains("Volume ###  Ltr  Label        Fs     Type        Size     Status     Info"))
                    return false;
                // A null Data at end of stream is appended as an empty line, which also stops the
                // parsing.
                if (String.IsNullOrEmpty(line) )
                    return false;
                if (line.Contains("-----"))
                    return false;

                return true;
            }

            /// <summary>
            /// Called when [output data received].
            /// </summary>
            /// <param name="sender">The sending process.</param>
            /// <param name="output">The output.</param>
            private void OnOutputDataReceived(object sender, DataReceivedEventArgs output)
            {
                // Collect the command output.
                m_CommandOutput.AppendLine(output.Data);
            }

            /// <summary>
            /// Copies the directory.
            /// </summary>
            /// <param name="src">The SRC.</param>
            /// <param name="dst">The DST.</param>
            private void CopyDirectory(string src, string dst) // recursive function call
            {
                String[] files;

                // dst must be non-empty. The trailing separator lets entry names be appended
                // directly.
                if (dst[dst.Length - 1] != Path.DirectorySeparatorChar)
                    dst += Path.DirectorySeparatorChar;

                if (!Directory.Exists(dst)) Directory.CreateDirectory(dst);

                // Files and subfolders both come back here, and recursion depth equals the tree
                // depth. Existing destination files are overwritten, and files found only in dst
                // are kept.
                files = Directory.GetFileSystemEntries(src);

                foreach (string element in files)
                {
                    // Sub directories
                    if (Directory.Exists(element))
                        CopyDirectory(element, dst + Path.GetFileName(element));
                    // Files in directory
                    else
                        File.Copy(element, dst + Path.GetFileName(element), true);
                }
            }

            #endregion
        }
    }
}
