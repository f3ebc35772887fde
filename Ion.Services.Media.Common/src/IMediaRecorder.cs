using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// All methods of an IMediaRecorder plugin raise a Critical Error if 
    /// they fail for any reason so it's important to ensure that the 
    /// Core Service methods only raise an Exception if an error that is 
    /// not "Critical" occurs.
    /// </summary>
    public interface IMediaRecorder : IService
    {
        bool Enabled { get; set; }

        /// <summary>
        /// Separate from Enabled, so a recorder can stay enabled while suspended.
        /// </summary>
        bool SuspendRecorder { get; set; }

        uint MaxTotalRate { get; }

        void ManageDownloadPermission();
        /// <summary>
        /// Wildcard strings select units and inputs, and entries fall between startTime and
        /// endTime.
        /// </summary>
        List<IArchiveEntry> GetClipListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath);

        /// <summary>
        /// Lock, Unlock and Delete each take a filter list and return a string array.
        /// </summary>
        string[] LockClip(string[] clipFilterList);

        string[] UnlockClip(string[] clipFilterList);
        
        string[] DeleteClip(string[] clipFilterList);

        string GetAssociatedMetadata(string clip);

        string GetAssociatedWearerId(string clip);

        string GetStorageServerHttpAddress();

        int GetStorageServerHttpPort();

        /// <summary>
        /// Start and stop take both the inputs string and the client address.
        /// </summary>
        void StartOnDemandRecording(string inputs, string clientAddr);
        void StopOnDemandRecording(string inputs, string clientAddr);
        /// <summary>
        /// This overload adds ignorePostRecording to the two-argument form.
        /// </summary>
        void StopOnDemandRecording(string inputs, string clientAddr, bool ignorePostRecording);
        bool IsPostRecordingActive(string input);
        bool IsDownloadingFile();
        /// <summary>
        /// The key is passed as a string, and the bool reports the outcome.
        /// </summary>
        bool SetEncryptionKey(string key);
        bool ChangingPassword { get; }
        /// <summary>
        /// Used to get the total recording time available for an input
        /// </summary>
        /// <returns>Available recording time of the input</returns>
        TimeSpan GetInputRecordingTime(string input);

        /// <summary>
        /// Used to get the amount of free space allocated in the recorder server
        /// </summary>
        /// <returns>Amount of availabled time</returns>
        TimeSpan GetRecordingTimeRemaining();

        /// <summary>
        /// Used to get the REcording Mode (fill or scroll)
        /// </summary>
        /// <returns>The grooming method of the recorder</returns>
        RecorderGroomingMethod GetGroomingMode();

        uint TotalNumberOfSessions { get; }

        bool EdgeRecordingState { get; }

    }
}
