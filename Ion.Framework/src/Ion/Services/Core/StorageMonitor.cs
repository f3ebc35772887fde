/*
 * Tracks which storage volumes are present by polling, on a background thread every 500 ms, either
 * the Unix mount table or the logical drive list, and keeps the result in a path-keyed dictionary
 * that the query methods read under a lock. The single instance is created by the constructor and
 * filled by Initialize, which also starts the thread; Shutdown or the static Dispose tears it
 * down. Each poll compares a fresh list with the dictionary and marks drives present or not
 * present. It also unmounts stale Unix mounts, prepares newly seen card drives with a per-unit
 * marker file, and fires System/DriveListChanged events. The thread bumps a loop counter on each
 * pass, and the watchdog Validate call checks it to detect a stalled monitor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Watchdog;
using Ion.Framework.Helpers;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    public class StorageMonitor : WatchdogClient
    {
        private enum StoragePresence
        {
            Unknown,
            Present,
            NotPresent
        }

        private class StorageInfo
        {
            public StoragePresence Presence;
        }

        /// <summary>
        /// Guards only the singleton check in the constructor; the drive dictionary is locked on
        /// itself instead.
        /// </summary>
        private static object ms_LockObj = new object();
        private static StorageMonitor ms_Inst = null;
        private static IonLogger ms_Logger = null;
        /// <summary>
        /// Polling interval in milliseconds for the monitor loop; UnmountFolder waits four times
        /// this, 2000 ms, between retries.
        /// </summary>
        private static int THREAD_SLEEP_TIME = 500;
        private ThreadManagerStopHandler m_MonitorThreadStopHandler = null;
        private bool m_MonitorRunning;
        /// <summary>
        /// Progress counter, incremented at the top of each poll and after each completed unmount;
        /// Validate compares it with earlier samples.
        /// </summary>
        private int m_LoopCount = 1;
        /// <summary>
        /// Last two values of m_LoopCount seen by Validate: index 0 holds the previous call's
        /// sample, index 1 the one before that.
        /// </summary>
        private int[]  m_LastLoopCount = new int[2];
        /// <summary>
        /// -1 means no monitor thread is running; otherwise it holds the id returned by
        /// ThreadManager.CreateThread, which is used to stop the thread.
        /// </summary>
        private int m_MonitorThreadId = -1;
        /// <summary>
        /// Keyed by drive path: a mount point on Unix, a logical drive root elsewhere. Entries are
        /// added but never removed, so a drive that disappears stays here marked NotPresent and a
        /// reinsertion just flips it back. Readers lock this object, and the monitor thread locks
        /// it while changing presence or adding keys.
        /// </summary>
        private Dictionary<string, StorageInfo> m_StorageToMonitor = new Dictionary<string, StorageInfo>();

        public StorageMonitor()
        {
            // Enforces one live instance: a second construction throws until Dispose clears
            // ms_Inst.
            lock (ms_LockObj)
            {
                if (ms_Inst != null)
                {
                    throw new Exception("Only 1 instance of StorageMonitor allowed");
                }
                ms_Inst = this;
            }

            if (ms_Logger == null)
                ms_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// Returns null before the first construction and after Dispose.
        /// </summary>
        public static StorageMonitor GetInstance()
        {
            return ms_Inst;
        }

        /// <summary>
        /// Stops the monitor thread and clears the singleton so a new StorageMonitor can be
        /// constructed.
        /// </summary>
        public static void Dispose()
        {
            if (ms_Inst != null)
            {
                ms_Inst.StopMonitor();
                ms_Inst = null;
            }
        }

        /// <summary>
        /// Seeds the dictionary before the thread starts, so the first poll treats drives that are
        /// already mounted as known and fires no added events for them. Each initial drive also
        /// goes through PreprocessNewDrive. Run this only once per instance, because Add throws for
        /// a key that is already present. The method always returns true.
        /// </summary>
        public bool Initialize()
        {
            // 5 KiB scratch buffer for reading /proc/mounts; only that many bytes of the mount
            // table are ever parsed.
            byte[] buffer = new byte[5 * 1024];
            bool isInit = true;

            // get list of drives as they are now
            List<string> driveList = GetAvailableDrives(buffer);

            // copy them to dictionary of present drives to monitor
            for (int x = 0; x < driveList.Count; x++)
            {
                StorageInfo driveInfo = new StorageInfo();
                driveInfo.Presence = StoragePresence.Present;
                m_StorageToMonitor.Add(driveList[x], driveInfo);
                PreprocessNewDrive(driveList[x]);
            }

            StartMonitor();

            return isInit;
        }

        public void Shutdown()
        {
            StopMonitor();
        }

        /// <summary>
        /// Matches the path exactly against the keys. A drive that was never seen, or was seen and
        /// then removed, gives false, and so does a subfolder path of a present drive.
        /// </summary>
        public bool IsDrivePresent(string Path)
        {
            bool isPresent = false;
            StorageInfo driveInfo;

            lock (m_StorageToMonitor)
            {
                if (m_StorageToMonitor.TryGetValue(Path, out driveInfo) && driveInfo.Presence == StoragePresence.Present)
                {
                    isPresent = true;
                }
            }

            return isPresent;
        }

        /// <summary>
        /// Builds a snapshot copy under the lock, so the caller can iterate it while the monitor
        /// keeps updating the dictionary.
        /// </summary>
        public List<string> GetCurrentDrives()
        {
            List<string> output = new List<string>();

            lock (m_StorageToMonitor)
            {
                foreach (KeyValuePair<string, StorageInfo> item in m_StorageToMonitor)
                {
                    if (item.Value.Presence == StoragePresence.Present)
                    {
                        output.Add(item.Key);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Picks the longest present drive key that is a string prefix of FolderPath, so nested
        /// mounts resolve to the innermost one: with /media and /media/sd1 present, /media/sd1/rec
        /// maps to /media/sd1. The lock is released before the slow free-space query. Returns 0
        /// when no present drive matches.
        /// </summary>
        public long GetFreeSpace(string FolderPath)
        {
            long Free = 0;
            string DrivePath = string.Empty;

            lock (m_StorageToMonitor)
            {
                foreach (KeyValuePair<string, StorageInfo> itemKey in m_StorageToMonitor)
                {
                    if (itemKey.Value.Presence == StoragePresence.Present && FolderPath.StartsWith(itemKey.Key))
                    {
                        if (itemKey.Key.Length > DrivePath.Length)
                        {
                            DrivePath = itemKey.Key;
                        }
                    }
                }
            }

            if (DrivePath.Length != 0)
            {
                Free = GetDriveFreeSpace(DrivePath);
            }
            return Free;
        }

#region WatchDog client

        public override string WatchdogClientName
        {
            get
            {
                return "StorageMonitor";
            }
        }


        /// <summary>
        /// Reports a stall only while the monitor is running and m_LoopCount equals the sample
        /// stored two calls earlier. Trace with calls seeing counts 7, 9, 9, 9: the third call
        /// compares 9 with 7 and passes, and the fourth compares 9 with 9 and fails. A stall
        /// therefore has to span two whole watchdog intervals before it is flagged.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;
            if ((true == m_MonitorRunning) && (m_LoopCount == m_LastLoopCount[1]))
            {
                valid = false;
            }
            m_LastLoopCount[1] = m_LastLoopCount[0];
            m_LastLoopCount[0] = m_LoopCount;
            return valid;
        }

#endregion 

        /// <summary>
        /// Safe to call repeatedly: the stop-handler delegate is created once, and a thread is
        /// started only while m_MonitorThreadId is -1. m_MonitorRunning is set before creation so
        /// the loop condition holds from its first check.
        /// </summary>
        private void StartMonitor()
        {
            if (m_MonitorThreadStopHandler == null)
            {
                m_MonitorThreadStopHandler = new ThreadManagerStopHandler(MonitorThreadStopHandler);
            }
            if (-1 == m_MonitorThreadId)
            {
                m_MonitorRunning = true;
                m_MonitorThreadId = ThreadManager.GetInstance().CreateThread("StorageMonitor", new ThreadStart(MonitorThread), true, m_MonitorThreadStopHandler);
            }
        }

        /// <summary>
        /// Clears m_MonitorRunning before stopping the thread, so the loop exits at its next check
        /// and MonitorThreadStopHandler treats any exception raised during the stop as expected.
        /// </summary>
        private void StopMonitor()
        {
            if (m_MonitorThreadId != -1)
            {
                m_MonitorRunning = false;
                ThreadManager.GetInstance().StopThread(m_MonitorThreadId, 2000);
                m_MonitorThreadId = -1;
            }
        }

        /// <summary>
        /// Returns true for a thread abort or for any exception that arrives while stopping. Any
        /// other exception from the running monitor is logged, and false is returned to
        /// ThreadManager.
        /// </summary>
        private bool MonitorThreadStopHandler(int threadId, Exception e)
        {
            if (e is ThreadAbortException)
                return true;

            if (m_MonitorRunning == false)
                return true;

            ms_Logger.Log(TraceModule.System, "Unexpected error in the StorageMonitor thread.", e);

            return false;
        }

        /// <summary>
        /// Treats both CR and LF as line ends. A CRLF pair yields a one-byte line holding only the
        /// LF, which splits into fewer than two fields and is skipped by both parsers.
        /// </summary>
        private bool BytePredicateEol(byte data)
        {
            return data == '\n' || data == '\r';
        }

        /// <summary>
        /// Finds the mount whose mount point is the longest string prefix of Path, ignoring the
        /// root mount, and returns its device and mount point. Both outputs are empty strings when
        /// nothing matches or /proc/mounts is missing. It does not check that the device still
        /// exists, so it also reports mounts whose device node is gone. Example: for /media/sd1/x,
        /// with lines for /media and /media/sd1, it returns the device listed for /media/sd1.
        /// </summary>
        private void GetMountInfo(string Path, byte[] dataArray, ref string Device, ref string MountPoint)
        {
            string dev = string.Empty;
            string mountP = string.Empty;

            try
            {
                FileStream fileStream = new FileStream("/proc/mounts", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // Data should be in the format of
                // /dev/sdx /media/somepath smbfs rw,nosuid,nodev,noexec,sync,noatime,umask=000,dmode=777,fmode=666 0 0
                // {DEVICE} {MOUNT POINT} {FS TYPE} {MOUNT OPTIONS} {DUMP OPTIONS} {FSCK OPTIONS}

                // Read the mounts into a byte array - DON'T do this if you are reading a 2.6 kernel's /proc/[pid]/maps file as they aren't seekable. (read returns EOF)
                int readLen = fileStream.Read(dataArray, 0, dataArray.Length);
                fileStream.Close();
                fileStream = null;

                bool done = false;
                int last_found = 0;
                int startPos = 0;
                while (!done)
                {
                    // Searches only the bytes actually read, and a single Read fills at most the
                    // buffer. When no line end remains, the rest of the data is the final line and
                    // the loop ends after it; a zero-length read parses nothing.
                    int index = Array.FindIndex(dataArray, startPos, readLen - startPos, BytePredicateEol);
                    int lineSize = 0;
                    if (-1 == index)
                    {
                        lineSize = readLen - startPos;
                        done = true;
                    }
                    else
                    {
                        // The line length includes the line-end byte, and the split below leaves
                        // it attached to the last field.
                        lineSize = index - startPos + 1;
                    }

                    if (lineSize > 0)
                    {
                        // create a sub string and split it again
                        string lineString = System.Text.Encoding.ASCII.GetString(dataArray, startPos, lineSize);
                        string[] pathInfo = lineString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (pathInfo.Length >= 2)
                        {
                            // The root mount is skipped because every absolute path starts with /;
                            // last_found keeps the length of the longest match so far.
                            if ((pathInfo[1] != "/") && (Path.StartsWith(pathInfo[1])))
                            {
                                if (pathInfo[1].Length > last_found)
                                {
                                    dev = pathInfo[0];
                                    last_found = pathInfo[1].Length;
                                    mountP = pathInfo[1];
                                }
                            }
                        }
                    }
                    // Steps past the line end; once done is set, the new value is not used.
                    startPos = index + 1;
                }
            }
            catch (FileNotFoundException)
            {
            }

            Device = dev;
            MountPoint = mountP;
        }

        /// <summary>
        /// Returns false for an empty name or for a name that is not an existing file, such as a
        /// device node under /dev that has vanished.
        /// </summary>
        private bool CheckDevicePresent(string DeviceName)
        {
            bool devExists = true;

            if (DeviceName == String.Empty || !File.Exists(DeviceName))
            {
                devExists = false;
            }
            return devExists;
        }

        /// <summary>
        /// Runs busybox umount on the mount point and repeats it, waiting 2000 ms between tries,
        /// until GetMountInfo no longer returns that exact mount point. A parent mount such as
        /// /media may be returned instead, and that also ends the loop. The same Process object is
        /// restarted for each try, and the monitor thread stays blocked here for as long as the
        /// mount is listed.
        /// </summary>
        private void UnmountFolder(string MountPoint, byte[] dataArray)
        {
            string dev = string.Empty;
            string mountP = string.Empty;
            bool firstTry = true;

            Process umountProcess = new Process();
            umountProcess.StartInfo.FileName = "/bin/busybox";
            // Wraps the mount point in double quotes so a path containing spaces reaches umount as
            // one argument.
            umountProcess.StartInfo.Arguments = string.Format("umount \"{0}\"", MountPoint);

            // keep unmounting until the mount point is no longer listed
            do
            {
                if (!firstTry)
                {
                    Thread.Sleep(THREAD_SLEEP_TIME * 4);
                }
                firstTry = false;

                umountProcess.Start();
                umountProcess.WaitForExit();

                GetMountInfo(MountPoint, dataArray, ref dev, ref mountP);
                ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "UnmountFolder : {0} ?{1}? ?{2}?", MountPoint, dev, mountP);
            } while (MountPoint == mountP);
        }

        /// <summary>
        /// Each pass works out new and removed drives from a fresh list, applies them to the
        /// dictionary inside one lock, and then does the slow work outside it. An exception inside
        /// a pass is logged, and the loop goes on after the sleep.
        /// </summary>
        private void MonitorThread()
        {
            byte[] buffer = new byte[5 * 1024];

            EnvironmentInfo.GetIonDataDirectory();

            // A copy of the list we are iterating over to avoid deadlocks
            List<string> driveListAvailable;

            // drives that are currently known to the monitor
            List<string> driveListKnown = new List<string>();
            
            // new drives that were added since last monitor check
            List<string> driveListNew = new List<string>();
            
            // list of drives that are no longer present
            List<string> driveListRemoved = new List<string>();
            
            // for linux
            List<string> driveListUnmount = new List<string>();

            while (m_MonitorRunning)
            {
                // Bumped once per pass, so Validate sees progress even when no drive changes.
                m_LoopCount++;

                try
                {
                    //	get list of available drives and mount points
                    //  Copy new list to processing list to avoid deadlocks
                    driveListAvailable = GetAvailableDrives(buffer);

                    // These lists are reused across passes and emptied here, so results from the
                    // previous pass are not acted on again.
                    driveListKnown.Clear();
                    driveListNew.Clear();
                    driveListRemoved.Clear();
                    driveListUnmount.Clear();

                    // a little unnecessary copy here, but it only happens every few seconds...
                    driveListKnown.AddRange(m_StorageToMonitor.Keys);

                    //	search for new inserted drives
                    //  Only iterrate over new list to avoid deadlocks
                    for (int drivePathsIndex = 0; drivePathsIndex < driveListAvailable.Count; drivePathsIndex++)
                    {
                        StorageInfo driveInfo;
                        // A drive counts as new when it has no entry or its entry is not Present,
                        // so a drive that was removed and reinserted is reported as added again.
                        if (m_StorageToMonitor.TryGetValue(driveListAvailable[drivePathsIndex], out driveInfo))
                        {
                            // found, add only if it was not present
                            if (driveInfo.Presence != StoragePresence.Present)
                            {
                                driveListNew.Add(driveListAvailable[drivePathsIndex]);
                            }
                        }
                        else
                        {
                            // not found
                            driveListNew.Add(driveListAvailable[drivePathsIndex]);
                        }
                    }
                    

                    // remove drive(s) that don't appear in available drives
                    // For linux, this mount point no longer exist with mount command
                    for (int drives = 0; drives < driveListKnown.Count; drives++)
                    {
                        // Only drives currently marked Present can be removed, so a drive already
                        // NotPresent raises no second removed event.
                        if (m_StorageToMonitor[driveListKnown[drives]].Presence == StoragePresence.Present && 
                                    driveListAvailable.Contains(driveListKnown[drives]) == false)
                        {
                            driveListRemoved.Add(driveListKnown[drives]);
                        }
                    }
                    
                    for (int nx = 0; nx < driveListRemoved.Count; nx++)
                    {
                        if (EnvironmentInfo.IsUnixPlatform())
                        {
                            string device = string.Empty;
                            string mountPoint = string.Empty;
                            // Queues the mount point for unmounting only when /proc/mounts still
                            // lists a mount covering the removed path with both device and mount
                            // point set.
                            GetMountInfo(driveListRemoved[nx], buffer, ref device, ref mountPoint);

                            if (device != string.Empty
                                && mountPoint != string.Empty
                                && false == CheckDevicePresent(mountPoint))
                            {
                                // we check CheckDevicePresent as this may come here after unmount -l is completed.
                                    driveListUnmount.Add(mountPoint);
                            }
                        }
                    }

                    // All dictionary writes happen in this one locked block, so readers see
                    // removed and new drives updated together.
                    lock (m_StorageToMonitor)
                    {
                        for (int x = 0; x < driveListRemoved.Count; x++)
                        {
                            m_StorageToMonitor[driveListRemoved[x]].Presence = StoragePresence.NotPresent;
                        }
                                            
                        for (int x = 0; x < driveListNew.Count; x++)
                        {
                            StorageInfo driveInfo;
                            if (m_StorageToMonitor.TryGetValue(driveListNew[x], out driveInfo))
                            {
                                driveInfo.Presence = StoragePresence.Present;
                            }
                            else
                            {
                                driveInfo = new StorageInfo();
                                driveInfo.Presence = StoragePresence.Present;
                                m_StorageToMonitor.Add(driveListNew[x], driveInfo);
                            }
                        }
                    }

                    // Removed events go out before any unmount and before new drives are
                    // processed.
                    for (int x = 0; x < driveListRemoved.Count; x++)
                    {
                        ms_Logger.Log(TraceModule.System, TraceLevel.Info, "StoreMonitor drive {0} removed", driveListRemoved[x]);

                        EventManagerArgs eventManagerArgs = new EventManagerArgs("StorageMonitor");
                        eventManagerArgs.Args.Add("drive", driveListRemoved[x]);
                        eventManagerArgs.Args.Add("action", "removed");
                        EventManager.GetInstance().Fire(this, "System/DriveListChanged", eventManagerArgs);
                    }

                    // For linux, i need to unmount it before we message it as <available>
                    if (EnvironmentInfo.IsUnixPlatform())
                    {                    
                        for (int nx = 0; nx < driveListUnmount.Count; nx++)
                        {
                            // blocking on unmounting
                            UnmountFolder(driveListUnmount[nx], buffer);
                            // Each completed unmount counts as progress for Validate, in addition
                            // to the per-pass increment.
                            m_LoopCount++;
                        }
                    }

                    // New drives are prepared, which may wipe them and write a marker, before
                    // their added events are fired.
                    for (int drives = 0; drives < driveListNew.Count; drives++)
                    {
                        PreprocessNewDrive(driveListNew[drives]);
                    }
                    
                    for (int x = 0; x < driveListNew.Count; x++)
                    {
                        ms_Logger.Log(TraceModule.System, TraceLevel.Info, "StoreMonitor drive {0} added", driveListNew[x]);

                        EventManagerArgs eventManagerArgs = new EventManagerArgs("StorageMonitor");
                        eventManagerArgs.Args.Add("drive", driveListNew[x]);
                        eventManagerArgs.Args.Add("action", "added");
                        EventManager.GetInstance().Fire(this, "System/DriveListChanged", eventManagerArgs);
                    }

                }
                catch(Exception e)
                {
                    ms_Logger.Log(TraceModule.System, e);
                }

                // The sleep runs even after an exception, so a failing pass repeats every 500 ms
                // instead of looping without pause.
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }

        /// <summary>
        /// Compare Mount Points by their Inverse depth (The "deepest" path will have the lowest number).
        /// This way, you can sort your Drive Mount Points List
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareMountPointByInverseDepth(string x, string y)
        {
            // Example: /media/3839-6564 has two segments and /media has one, so the deeper path
            // sorts first. Equal depth returns 0, and List.Sort is not stable, so mounts of the
            // same depth have no fixed order.
            int rc = 0;
            string[] xSplit = x.Split(("/").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] ySplit = y.Split(("/").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (xSplit.Length > ySplit.Length)
            {
                rc = -1;
            }
            else if (xSplit.Length < ySplit.Length)
            {
                rc = 1;
            }

            return rc;
        }

        /// <summary>
        /// On Unix, returns the mount points from /proc/mounts whose device field is an existing
        /// file, ordered deepest first; a missing /proc/mounts gives an empty list. The same 5 KiB
        /// read limit as GetMountInfo applies. On other platforms, returns
        /// Environment.GetLogicalDrives.
        /// </summary>
        private List<string> GetAvailableDrives(byte[] dataArray)
        {
            List<string> allDrives = null;

            if (EnvironmentInfo.IsUnixPlatform())
            {
                List<string> mountList = new List<string>();
                
                try
                {
                    FileStream fileStream = new FileStream("/proc/mounts", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                
                    // Read the mounts into a byte array - DON'T do this if you are reading a 2.6 kernel's /proc/[pid]/maps file as they aren't seekable. (read returns EOF)
                    int readLen = fileStream.Read(dataArray, 0, dataArray.Length);
                    fileStream.Close();
                    fileStream = null;

                    bool done = false;
                    int startPos = 0;
                    while (!done)
                    {
                        // find the Enter Carriages and use it
                        int index = Array.FindIndex(dataArray, startPos, readLen - startPos, BytePredicateEol);
                        int lineSize = 0;
                        if (-1 == index)
                        {
                            lineSize = readLen - startPos;
                            done = true;
                        }
                        else
                        {
                            lineSize = index - startPos + 1;
                        }

                        if (lineSize > 0)
                        {
                            // create a sub string and split it again
                            string lineString = System.Text.Encoding.ASCII.GetString(dataArray, startPos, lineSize);
                            string[] pathInfo = lineString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (pathInfo.Length >= 2)
                            {
                                // Leaves out any mount whose first field is not an existing file
                                // path, such as a card whose device node has gone.
                                if (CheckDevicePresent(pathInfo[0]))
                                {
                                    mountList.Add(pathInfo[1]);
                                }
                            }
                        }
                        startPos = index + 1;
                    }
                }
                catch (FileNotFoundException)
                {
                    // do nothing
                }

                // We will sort the list to take into account mount point on top of mount point like this
                //
                // /media
                // /media/3839-6564
                //
                // Anyway. We will have an invarient sorting place the deepest paths first
                mountList.Sort(CompareMountPointByInverseDepth);
                allDrives = mountList;
            }
            else
            {
                allDrives = new List<string>(Environment.GetLogicalDrives());
            }
            return allDrives;
        }


        private void GetDriveInfo(string Path, ref string Device, ref string MountPoint)
        {
            string dev = string.Empty;
            string mountP = string.Empty;
            string[] allDrives = System.Environment.GetLogicalDrives();
            int drvNum;
            bool done = false;

            for (drvNum = 0; (drvNum < allDrives.Length) && (done == false); drvNum++)
            {
                if (Path.StartsWith(allDrives[drvNum]) == true)
                {
                    mountP = allDrives[drvNum];
                    done = true;
                }
            }
            Device = dev;
            MountPoint = mountP;
        }


        /// <summary>
        /// Does nothing in the emulator. It acts only when DrivePath exactly equals the path of an
        /// internal or external card reported by BoardInfoWrapper. It then checks the drive root
        /// for StoreInfo_*.dat markers. The drive is wiped, with every top-level folder and file
        /// deleted, in three cases: more than one marker, a single marker naming another unit, or
        /// this unit's marker together with an applicationdata folder. Afterwards this unit's
        /// marker is created if absent, so a card with no marker gets one without being wiped.
        /// </summary>
        private void PreprocessNewDrive(string DrivePath)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            BoardInfoMacAddress mac = new BoardInfoMacAddress();
            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARDINFO_BOARD0, 
                BoardInfoCpu.BOARDINFO_CPU0, 
                BoardInfoNetIf.BOARDINFO_NETIF_ETH0, 
                ref mac);

            // The marker name carries the MAC address of eth0, which ties a card to this unit.
            string storeIdFileName = string.Format("StoreInfo_{0}.dat", mac.ToString());
            // The 'raw' filter, which is currently used for file path searches.
            string uploadFilter = "StoreInfo_*.dat";

            bool removeTrash = false;
            bool hasMarker = false;

            uint storageCount = BoardInfoWrapper.GetStorageDeviceCount(BoardInfoWrapper.LOCAL_CPU);
            for (uint x = 0; x < storageCount; x++)
            {
                BoardInfoString sPath = new BoardInfoString();
                BoardInfoWrapper.GetStorageDevicePath(BoardInfoWrapper.LOCAL_CPU, x, ref sPath);
                BoardInfoStorageDeviceType sType = BoardInfoWrapper.GetStorageDeviceType(BoardInfoWrapper.LOCAL_CPU, x);

                if (DrivePath.CompareTo((string)sPath) == 0)
                {
                    if (sType == BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_CARD ||
                        sType == BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_CARD)
                    {
                        hasMarker = true;
                        // GetFiles with a pattern searches only the drive root, not subfolders.
                        string[] uploadFiles = Directory.GetFiles(DrivePath, uploadFilter);

                        string newMarker = Path.Combine(DrivePath, storeIdFileName);
                        // Example: a card holding markers from two different units is wiped,
                        // whichever unit wrote them.
                        if (uploadFiles.Length > 1)
                        {
                            removeTrash = true;
                        }
                        else if (uploadFiles.Length == 1 && newMarker.CompareTo(uploadFiles[0]) != 0)
                        {
                            removeTrash = true;
                            ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "StoreMonitor PreprocessNewDrive old device");
                        }
                        else if (uploadFiles.Length == 1 && Directory.Exists(Path.Combine(DrivePath, "applicationdata")))
                        {
                            /* when Add() determine which SD card has the record,
                               it searchs for ionpc-210.xml in the whole SD card,
                               this is a mistake. fortunately, during the upgrade,
                               HardwareInstaller removes the hw-path incorrect cfg file,
                               then the recorder seek the correct one. so this would
                               not happen again when E100 is in the new version. This
                               is special for upgrading from 2.2.1
                            */
                            ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "StoreMonitor PreprocessNewDrive upgrade from e100 2.2");
                            removeTrash = true;
                        }
                    }
                }
            }

            // The wipe deletes the marker files too, including this unit's, and the block below
            // recreates it.
            if (removeTrash)
            {
                string[] dirs = Directory.GetDirectories(DrivePath);
                foreach (string dir in dirs)
                {
                    Directory.Delete(dir, true);
                    ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "Delete directory: " + dir);
                }

                string[] files = Directory.GetFiles(DrivePath);
                foreach (string file in files)
                {
                    File.Delete(file);
                    ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "Delete file: " + file);
                }
            }

            if (hasMarker)
            {
                string markerPath = Path.Combine(DrivePath, storeIdFileName);
                // Add a marker file for this drive.
                if (!File.Exists(markerPath))
                {
                    FileStream markerFile = File.Create(markerPath);
                    markerFile.Close();
                    markerFile.Dispose();
                }
            }

            return;
        }

        /// <summary>
        /// Returns free space in bytes; when the query fails, it logs the failure and returns 0.
        /// </summary>
        private long GetDriveFreeSpace(string DrivePath)
        {

            long lFreeSpace = 0;


            if (EnvironmentInfo.IsUnixPlatform())
            {
                try
                {
                    BoardInfoBoardCpuInfo unused = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, BoardInfoCpu.BOARDINFO_CPU_LOCAL);
                    string result = String.Empty;
                    using (IonStopWatch.StartNew())
                    {
                        // Puts the path in single quotes for the shell and turns each embedded
                        // quote into a close, escaped quote and reopen, so /media/a'b becomes
                        // '/media/a'\''b'.
                        string quotedPath = "'" + DrivePath.Replace("'", "'\\''") + "'";
                        // df -m reports sizes in megabytes; grep keeps the line naming the path,
                        // and awk prints its fourth column, the available megabytes. Output that
                        // is not a single number makes the conversion below throw, and the method
                        // then returns 0.
                        string cmdParameters = string.Format(@"df -m {0} | grep {0} | awk -F' ' '{{print $4}}'", quotedPath);
                        result = LinuxHelper.ExecuteLinuxCommand(cmdParameters);
                    }
                    // The multiplication below runs in long, so 4096 MB becomes 4294967296 bytes
                    // without overflow.
                    lFreeSpace = Convert.ToUInt32(result);
                    // Convert MB to bytes
                    lFreeSpace = lFreeSpace * 1024 * 1024;
                }
                catch
                {
                    IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Error, "Unable to determine free space size for {0}.", DrivePath);                    
                }
            }
            else
            {
                // windows
                try
                {
                    // Ensure that the CPU struct has been initialized
                    BoardInfoBoardCpuInfo unused = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, BoardInfoCpu.BOARDINFO_CPU_LOCAL);
                    // Uses the root of the path's volume, so any folder on a drive reports that
                    // drive's total free space.
                    DirectoryInfo info = new DirectoryInfo(DrivePath);
                    DriveInfo driveInfo = new DriveInfo(info.Root.Name);
                    lFreeSpace = driveInfo.TotalFreeSpace;
                }
                catch
                {
                    DirectoryInfo mediaStoreDir = EnvironmentInfo.GetMediaStoreDirectory();
                    IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Error, "Unable to determine free space size for {0}.", mediaStoreDir.FullName);
                }
            }

            return lFreeSpace;
        }
    }
}
