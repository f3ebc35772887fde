using System;

namespace Ion.Framework.Archiving
{
    /// <summary>
    /// Storage checks shared by the recorders (media, snapshot, metadata): whether their archive
    /// can be written, and the recorder state that follows.
    /// </summary>
    public static class RecorderHelper
    {
        /// <summary>
        /// Makes the next available profile active when the active one is gone and tells
        /// recordingDriveDetected (the status LED) whether a recording drive is there. Returns true
        /// when no archive can be written; recorderState is then StorageNotAvailable, or
        /// StorageNotConfigured when no archive is configured. Returns false and leaves
        /// recorderState as it is when the archive is ready.
        /// </summary>
        public static bool CheckStorageStatus(ref ArchiveConfiguration archiveConfiguration, ref RecorderStatus recorderState, Func<bool, bool> recordingDriveDetected)
        {
            if (archiveConfiguration != null && !archiveConfiguration.IsActiveArchiveAvailable && archiveConfiguration.IsArchiveAvailable)
            {
                archiveConfiguration.ActiveArchiveProfile = archiveConfiguration.NextArchiveProfile;
            }

            bool available = archiveConfiguration != null && archiveConfiguration.IsActiveArchiveAvailable;
            if (recordingDriveDetected != null)
                recordingDriveDetected(available);
            if (!available)
            {
                recorderState = archiveConfiguration == null ? RecorderStatus.StorageNotConfigured : RecorderStatus.StorageNotAvailable;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the recorder (enableRecorder) when it is enabled and its archive can be written,
        /// else stops it (disableRecorder) and leaves recorderState at Disabled or at the storage
        /// state CheckStorageStatus gives.
        /// </summary>
        public static void UpdateStorageStatus(bool enabled, ref ArchiveConfiguration archiveConfiguration, ref RecorderStatus recorderState, System.Action enableRecorder, System.Action disableRecorder)
        {
            if (!enabled)
            {
                disableRecorder();
                recorderState = RecorderStatus.Disabled;
                return;
            }

            RecorderStatus storageState = recorderState;
            if (CheckStorageStatus(ref archiveConfiguration, ref storageState, null))
            {
                disableRecorder();
                recorderState = storageState;
                return;
            }
            // A Disabled recorder records nothing (EdgeRecordingState): it initialises until
            // enableRecorder gives its state.
            if (recorderState == RecorderStatus.Disabled)
                recorderState = RecorderStatus.Initialising;
            enableRecorder();
        }

        /// <summary>
        /// Folder of this unit's recordings under an archive: the board serial number in lower case.
        /// </summary>
        public static string SerialNumberBasePath()
        {
            BoardInfoString boardSerial = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.USER_PARTITION, ref boardSerial);
            return boardSerial.ToString().ToLower();
        }
    }
}
