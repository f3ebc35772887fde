using Ion.Framework.Core;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Storage monitoring utility, allow querying for available drivers,
    /// getting their size and to register for onStartUp/OnShutdown/OnMountChange events.
    /// </summary>
    public interface IStorageMonitor
    {
        bool Initialize();

        void Shutdown();

        void SuspendMonitoring();

        void ResumeMonitoring();

        bool PathRename(string oldPath, string newPath);

        bool IsDrivePresent(string Path);

        List<DriveDescription> GetCurrentDrives();

        /// <summary>
        /// Free space is the return value and the total comes back through the out parameter.
        /// GetDriveFreeSpace has the same shape for a drive path.
        /// </summary>
        long GetFreeSpace(string FolderPath, out long TotalStorage);

        bool GetIsReadonly(string folderPath);

        bool GetRecordingSupported(string folderPath);

        bool IsDriveOfType(string driverPath, List<BoardInfoStorageDeviceType> TypesToMatch);

        long GetDriveFreeSpace(string DrivePath, out long TotalSize);
    }
}
