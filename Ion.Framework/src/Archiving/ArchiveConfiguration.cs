/*
 * Keeps, for one recorder type, the set of archive profiles and which one of them is active. Each
 * profile is a recording folder on a drive plus the percent of that drive it may use. The
 * constructor builds the set in one of two ways: by parsing a "path+percent|" specification, the
 * same form ToString writes, or by adding every external writable drive the storage monitor
 * reports. InternalInitialize then picks the active profile. Profiles are held both in a
 * dictionary keyed by base path and in a list whose order drives the round-robin choice of the
 * next profile. One lock guards the dictionary, the list and the active profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Framework.Archiving
{
    public class ArchiveConfiguration
    {
        /// <summary>
        /// Default percentages of a drive that each recorder type is allowed to use for recording.
        /// </summary>
        private static readonly int MEDIA_DEFAULT_RECORDING_ALLOWED_PERCENT = 87;
        /// <summary>
        /// If all three recorders share one drive, the media, snapshot and metadata defaults add up
        /// to 94 percent of it; DefaultArchiveThreshold returns 0 for any other recorder type.
        /// </summary>
        private static readonly int SNAPSHOT_DEFAULT_RECORDING_ALLOWED_PERCENT = 5;
        private static readonly int METADATA_DEFAULT_RECORDING_ALLOWED_PERCENT = 2;

        /// <summary>
        /// Both events pass m_RecorderType as their only argument. OnArchiveConfigurationChanged
        /// follows profile additions and UpdateProfiles. OnActiveArchiveChanged follows every
        /// assignment to ActiveArchiveProfile, even an unchanged or rejected one.
        /// </summary>
        public event ArchiveConfigurationChanged OnArchiveConfigurationChanged;
        public event ActiveArchiveChanged OnActiveArchiveChanged;

        /// <summary>
        /// Maps each ArchiveBasePath, exactly as Path.Combine built it, to its profile. Lookups are
        /// exact, case-sensitive string matches, so a path with different casing or a trailing
        /// separator is not found.
        /// </summary>
        private readonly Dictionary<string, ArchiveProfile> m_ArchiveProfilesIndex = new Dictionary<string, ArchiveProfile>();
        /// <summary>
        /// Holds the same profiles as the index, in insertion order. FindNextValidArchiveProfile
        /// walks this order, and every add or remove updates both collections together.
        /// </summary>
        private readonly List<ArchiveProfile> m_ArchiveProfiles = new List<ArchiveProfile>();
        /// <summary>
        /// Null when no profile is active; the setter only stores a profile whose base path is
        /// currently indexed.
        /// </summary>
        private ArchiveProfile m_ActiveArchiveProfile;
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly IStorageMonitor m_StorageMonitor;
        private readonly RecorderType m_RecorderType;

        /// <summary>
        /// Several members take this lock while already holding it: InternalInitialize calls the
        /// setter, UpdateProfiles calls AddOrUpdateProfile, and GetArchiveProfile recurses. This
        /// works because a C# lock is reentrant on the same thread.
        /// </summary>
        private readonly object m_LockObject = new object();

        public ArchiveConfiguration(RecorderType recorderType, string archiveProfile, string recordingDirectoryName)
        {
            // AddOrUpdateProfile asks the storage monitor whether a root accepts recording, so the
            // monitor must be set before any profile is added.
            m_StorageMonitor = StorageMonitor.GetInstance();

            m_RecorderType = recorderType;
            // Any value other than empty or "auto" (compared case-insensitively) is parsed as a
            // specification.
            if (!string.IsNullOrEmpty(archiveProfile) && (0 != String.Compare(archiveProfile, "auto", true)))
            {
                // Splitting on both separators flattens "D:\Rec+87|E:\Rec+5|" into D:\Rec, 87,
                // E:\Rec, 5. The trailing empty entry is dropped, so the array alternates path and
                // percent and the loop steps by two.
                string[] archiveProfileSpecificationArray = archiveProfile.Split(new char[] { '|', '+' },
                    StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < archiveProfileSpecificationArray.Length; i += 2)
                {
                    // D:\Rec splits into root D:\ and leaf Rec, because AddOrUpdateProfile checks
                    // support and measures space on the root, then rebuilds the base path with
                    // Path.Combine.
                    string rootPath = Path.GetDirectoryName(archiveProfileSpecificationArray[i]);
                    string leafPath = Path.GetFileName(archiveProfileSpecificationArray[i]);
                    // A percent that is not a number makes Convert.ToInt32 throw, and the
                    // exception leaves the constructor.
                    AddOrUpdateProfile(rootPath, leafPath, Convert.ToInt32(archiveProfileSpecificationArray[i + 1]));
                }
            }
            else
            {
                // List of all drives on local machine
                IStorageMonitor drm = StorageMonitor.GetInstance();
                IEnumerable<DriveDescription> lstDriveDescriptions = drm.GetCurrentDrives();

                // Filter drives by non-internal and non-read-only
                lstDriveDescriptions = lstDriveDescriptions.Where(x => !x.IsInternal && !x.IsReadOnly);

                // Only drives that are neither internal nor read-only get a profile, each at the
                // recorder type's default percent under recordingDirectoryName. The storage
                // monitor can still reject a drive inside AddOrUpdateProfile.
                foreach (DriveDescription drive in lstDriveDescriptions)
                {
                    AddOrUpdateProfile(drive.Path, recordingDirectoryName, DefaultArchiveThreshold(m_RecorderType));
                }
            }
            
            // Runs once all profiles exist. No profile is active yet, so it selects
            // NextArchiveProfile when some drive is present and ready, and null otherwise.
            InternalInitialize();
        }

        public List<ArchiveProfile> ArchiveProfiles
        {
            get
            {
                lock (m_LockObject)
                {
                    // Returns a copy so callers can enumerate without holding the lock; the
                    // profile objects inside are shared and mutable.
                    return new List<ArchiveProfile>(m_ArchiveProfiles);
                }
            }
        }

        public ArchiveProfile ActiveArchiveProfile
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_ActiveArchiveProfile;
                }
            }

            set
            {
                lock (m_LockObject)
                {
                    // Acceptance is by base path only. A profile that is no longer indexed becomes
                    // null. A different object carrying an indexed path is stored as given, and
                    // FindNextValidArchiveProfile then does not find it in the list and starts
                    // from index 0.
                    if ((null != value) && m_ArchiveProfilesIndex.ContainsKey(value.ArchiveBasePath))
                    {
                        m_ActiveArchiveProfile = value;
                    }
                    else
                    {
                        m_ActiveArchiveProfile = null;
                    }
                }

                // Raised after this setter's lock block on every assignment, even when the value
                // did not change or was rejected.
                OnActiveArchiveChanged?.Invoke(m_RecorderType);

                m_Logger.Log(TraceModule.Recorder, TraceLevel.Info,
                    "Change the active recording profile to: {0} for the recorder type: {1}",
                    m_ActiveArchiveProfile == null ? "null": m_ActiveArchiveProfile.ArchiveBasePath, m_RecorderType);
            }
        }

        public ArchiveProfile NextArchiveProfile
        {
            get
            {
                lock (m_LockObject)
                {
                    // Only proposes a profile; the active one does not change.
                    return FindNextValidArchiveProfile;
                }
            }
        }

        public bool IsArchiveAvailable
        {
            get
            {
                lock (m_LockObject)
                {
                    try
                    {
                        // Returns true as soon as one profile's root is reported present and
                        // DriveInfo says it is ready. Any exception, such as DriveInfo rejecting a
                        // root, ends the scan with false.
                        foreach (ArchiveProfile ap in m_ArchiveProfilesIndex.Values)
                        {
                            if (StorageMonitor.GetInstance().IsDrivePresent(ap.ArchiveRootPath) && (new DriveInfo(ap.ArchiveRootPath)).IsReady)
                                return true;
                        }
                    }
                    catch { }
                }
                return false;
            }
        }

        public bool IsActiveArchiveAvailable
        {
            get
            {
                lock (m_LockObject)
                {
                    // Unlike IsArchiveAvailable, this only asks the storage monitor whether the
                    // drive is present and does not check DriveInfo.IsReady.
                    if (null != m_ActiveArchiveProfile && StorageMonitor.GetInstance().IsDrivePresent(m_ActiveArchiveProfile.ArchiveRootPath))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsSpecificArchiveAvailable(string archivePath)
        {
            lock (m_LockObject)
            {
                if (string.IsNullOrEmpty(archivePath))
                {
                    return false;
                }

                // The path may be a base path or anything beneath it; the owning profile's root
                // drive then decides the result.
                ArchiveProfile archive = GetArchiveProfile(archivePath);
                if (archive == null)
                {
                    return false;
                }
                else if (StorageMonitor.GetInstance().IsDrivePresent(archive.ArchiveRootPath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the ArchiveProfile
        /// that archivePath is a member
        /// of. Archive path must be a
        /// profile base directory or a
        /// directory or file within it.
        /// If path does not exist within
        /// any profile then this returns null.
        /// </summary>
        public ArchiveProfile GetArchiveProfile(string path)
        {
            lock (m_LockObject)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    //first check the path itself
                    if (m_ArchiveProfilesIndex.ContainsKey(path))
                    {
                        return m_ArchiveProfilesIndex[path];
                    }

                    //if we didnt find the path itself
                    //then check the parent directory
                    //if this is a root folder
                    //this will return null
                    try
                    {
                        // Walks up one directory per call, e.g. D:\Rec\cam1\a.mp4, then
                        // D:\Rec\cam1, then D:\Rec, which matches if that exact string is a key.
                        // At a root Parent is null and the walk ends with null. An invalid path
                        // makes DirectoryInfo throw, which also gives null.
                        DirectoryInfo di = new DirectoryInfo(path);
                        if (di.Parent != null)
                        {
                            return GetArchiveProfile(di.Parent.FullName);
                        }
                    }
                    catch { }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a profile for Root\Leaf or updates its threshold if it already exists.
        /// </summary>
        /// <param name="Root">Root path of the drive</param>
        /// <param name="Leaf">Recording folder name under the root</param>
        /// <param name="allowedPercent">Percentage of the drive allowed for recording</param>
        /// <param name="notify">True to raise the configuration changed event</param>
        public ArchiveProfile AddOrUpdateProfile(string Root, string Leaf, int allowedPercent, bool notify)
        {
            ArchiveProfile existingProfile = null;
            // This is the dictionary key; Root D:\ and Leaf Rec give D:\Rec.
            string rec_path = Path.Combine(Root, Leaf);
            DirectoryInfo recording_dir = new DirectoryInfo(rec_path);
            // Checked before taking the lock. A root the storage monitor rejects gets no profile
            // and the caller receives null, which UpdateProfiles treats as removal.
            if (!m_StorageMonitor.GetRecordingSupported(Root))
            {
                return null;
            }

            lock (m_LockObject)
            {
                try
                {
                    // An existing profile keeps its identity and only its threshold changes, so
                    // the active profile and copies returned by ArchiveProfiles still refer to it.
                    if (!m_ArchiveProfilesIndex.TryGetValue(rec_path, out existingProfile))
                    {
                        existingProfile = new ArchiveProfile
                        {
                            ArchiveBasePath = rec_path,
                            ArchiveRootPath = Root,
                            ArchiveThreshold = allowedPercent,
                            RecorderType = m_RecorderType
                        };

                        m_ArchiveProfilesIndex[rec_path] = existingProfile;
                        m_ArchiveProfiles.Add(existingProfile);
                    }
                    else
                    {
                        existingProfile.ArchiveThreshold = allowedPercent;
                    }

                    // Any failure other than ArgumentException, such as when creating the folder,
                    // is swallowed by the outer catch after the profile has been indexed, and that
                    // profile is still returned.
                    try
                    {
                        DriveInfo di = new DriveInfo(Root);
                        if (di.IsReady)
                        {
                            // Allowed space is the percent of the drive's total size: 87 on a
                            // 1,000,000,000,000-byte drive gives 870,000,000,000 bytes. The space
                            // is set, and the folder created, only when the drive is ready.
                            existingProfile.ArchiveAllowedSpace = Convert.ToInt64(di.TotalSize * (Convert.ToDouble(allowedPercent) / 100.0));
                            if (!recording_dir.Exists)
                            {
                                recording_dir.Create();
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                        //root is not a drive, the profile is kept without an allowed space
                    }
                }
                catch (Exception)
                {
                }
            }

            // UpdateProfiles passes false so it can raise one event for its whole batch.
            if (notify)
            {
                OnArchiveConfigurationChanged?.Invoke(m_RecorderType);
            }

            return existingProfile;
        }
        /// <summary>
        /// Adds or updates a profile and raises the configuration changed event.
        /// </summary>
        /// <param name="Root">Root path of the drive</param>
        /// <param name="Leaf">Recording folder name under the root</param>
        /// <param name="allowedPercent">Percentage of the drive allowed for recording</param>
        public ArchiveProfile AddOrUpdateProfile(string Root, string Leaf, int allowedPercent)
        {
            return AddOrUpdateProfile(Root, Leaf, allowedPercent, true);
        }

        public void UpdateProfiles(List<ArchiveProfile> archiveProfiles)
        {
            lock (m_LockObject)
            {
                // Starts with every current base path and strikes off each one the incoming list
                // keeps; the rest are removed. With D:\Rec and E:\Rec present and E:\Rec and
                // F:\Rec incoming, E is updated, F added and D removed.
                HashSet<string> removedIndex = new HashSet<string>(m_ArchiveProfilesIndex.Keys);

                foreach (ArchiveProfile ap in archiveProfiles)
                {
                    // Only the folder name is taken from ArchiveBasePath. The key is rebuilt from
                    // ArchiveRootPath plus that name, so an incoming base path not directly under
                    // its root is keyed differently from what it carried.
                    String LeafName = Path.GetFileName(ap.ArchiveBasePath);
                    ArchiveProfile updatedProfile = AddOrUpdateProfile(ap.ArchiveRootPath, LeafName, ap.ArchiveThreshold, false);
                    // Null means the root was rejected, so that path stays marked for removal.
                    if (updatedProfile != null)
                    {
                        removedIndex.Remove(updatedProfile.ArchiveBasePath);
                    }
                }

                foreach (string basePath in removedIndex)
                {
                    if (m_ArchiveProfilesIndex.ContainsKey(basePath))
                    {
                        ArchiveProfile ap = m_ArchiveProfilesIndex[basePath];
                        m_ArchiveProfilesIndex.Remove(basePath);
                        m_ArchiveProfiles.Remove(ap);

                        // Clearing the active profile here makes the code below pick a new one.
                        if (m_ActiveArchiveProfile != null && ap == m_ActiveArchiveProfile)
                        {
                            m_ActiveArchiveProfile = null;
                        }
                    }
                }

                // The field is assigned directly, not through the setter, so
                // OnActiveArchiveChanged is not raised; only the configuration event below fires.
                if (m_ActiveArchiveProfile == null)
                {
                    // With nothing active, the scan begins after index 0 and reaches index 0 last.
                    // If no drive is present it still returns the first profile, and it returns
                    // null for an empty list.
                    m_ActiveArchiveProfile = NextArchiveProfile;
                }
                else
                {
                    // The active profile is kept only while its drive is present and it is still
                    // indexed; otherwise the round-robin moves to the next present drive.
                    if (!IsActiveArchiveAvailable || !m_ArchiveProfilesIndex.ContainsKey(m_ActiveArchiveProfile.ArchiveBasePath))
                    {
                        m_ActiveArchiveProfile = NextArchiveProfile;
                    }
                }
            }
            OnArchiveConfigurationChanged?.Invoke(m_RecorderType);
        }

        public bool RebaseArchive(string oldBasePath, string newBasePath)
        {
            m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "RebaseArchive {0} -> {1}", oldBasePath, newBasePath);
            var success = true;
            
            lock (m_LockObject)
            {
                // The same object is re-keyed under newBasePath and moved to the end of the list,
                // which changes its place in the round-robin order. Threshold and allowed space
                // are kept, and no event is raised.
                if (m_ArchiveProfilesIndex.TryGetValue(oldBasePath, out ArchiveProfile existingProfile))
                {
                    m_Logger.Log(TraceModule.Recorder, TraceLevel.Info, "RebaseArchive found");
                    // remove the existing profile and reinsert it under the new root path
                    m_ArchiveProfilesIndex.Remove(oldBasePath);
                    m_ArchiveProfiles.Remove(existingProfile);

                    // assign the new root path to the profile
                    existingProfile.ArchiveBasePath = newBasePath;
                    // The new root is the new path's parent, e.g. E:\Rec gives E:\.
                    existingProfile.ArchiveRootPath = Path.GetDirectoryName(newBasePath);

                    // add it back
                    m_ArchiveProfilesIndex[newBasePath] = existingProfile;
                    m_ArchiveProfiles.Add(existingProfile);
                }

                else
                {
                    // False when oldBasePath is not an exact key; nothing changes then.
                    success = false;
                }
            }

            return success;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_LockObject)
            {
                foreach (ArchiveProfile ap in m_ArchiveProfilesIndex.Values)
                {
                    // Writes the form the constructor parses, e.g. D:\Rec+87|E:\Rec+5|, in the
                    // dictionary's enumeration order rather than the list's.
                    sb.AppendFormat("{0}+{1}|", ap.ArchiveBasePath, ap.ArchiveThreshold);
                }
            }
            return sb.ToString();
        }

        private void InternalInitialize()
        {
            lock (m_LockObject)
            {
                //try to reset active profile if not already set
                if (IsActiveArchiveAvailable)
                {
                    //reinitialize to make sure all attributes are correct as constructor might not have had the correct properties loaded into this at that point
                    ActiveArchiveProfile = ActiveArchiveProfile;
                }
                else if (IsArchiveAvailable)
                {
                    // Reached only when some drive is present and ready, although
                    // NextArchiveProfile itself checks only presence.
                    ActiveArchiveProfile = NextArchiveProfile;
                }
                else
                {
                    ActiveArchiveProfile = null;
                }
            }
        }

        private ArchiveProfile FindNextValidArchiveProfile
        {
            get
            {
                lock (m_LockObject)
                {
                    ArchiveProfile ap;
                    // Starts from the active profile, or from the first one when none is active,
                    // and scans forward with wrap-around for a profile whose root drive is
                    // present.
                    ap = m_ActiveArchiveProfile;
                    if (ap == null)
                    {
                        if (m_ArchiveProfiles.Count == 0)
                        {
                            return null;
                        }
                        ap = m_ArchiveProfiles[0];
                    }
                    // IndexOf compares references, so an active object that is not the list's
                    // instance gives -1 and the scan restarts from index 0.
                    int index = m_ArchiveProfiles.IndexOf(ap);
                    if (index == -1)
                    {
                        if (m_ArchiveProfiles.Count == 0)
                        {
                            return null;
                        }
                        index = 0;
                    }
                    // With three profiles and the active one at index 1, it tries 2, then 0, and
                    // returns the first present. If neither is present, the loop stops back at 1
                    // and returns the current profile even if its own drive is gone. With one
                    // profile, index equals next and that profile is returned only when its drive
                    // is present.
                    int next = (index + 1) % m_ArchiveProfiles.Count;
                    if (index == next)
                    {
                        if (!StorageMonitor.GetInstance().IsDrivePresent(m_ArchiveProfiles[next].ArchiveRootPath))
                        {
                            return null;
                        }
                        return ap;
                    }

                    while (index != next)
                    {
                        if (StorageMonitor.GetInstance().IsDrivePresent(m_ArchiveProfiles[next].ArchiveRootPath))
                        {
                            ap = m_ArchiveProfiles[next];
                            break;
                        }
                        next = (next + 1) % m_ArchiveProfiles.Count;
                    }
                    return ap;
                }
            }
        }

        /// <summary>
        /// Default storage threshold in percentage based on media recording type
        /// </summary>
        public static int DefaultArchiveThreshold(RecorderType rt)
        {
            // Any other recorder type gets 0, which gives its profiles no allowed space.
            if (rt == RecorderType.Media)
            {
                return (MEDIA_DEFAULT_RECORDING_ALLOWED_PERCENT);
            }
            else if (rt == RecorderType.Metadata)
            {
                return (METADATA_DEFAULT_RECORDING_ALLOWED_PERCENT);
            }
            else if (rt == RecorderType.Snapshot)
            {
                return (SNAPSHOT_DEFAULT_RECORDING_ALLOWED_PERCENT);
            }
            return 0;
        }


    }
}
