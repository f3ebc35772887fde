/*
 * Declares the storage contract. It reports and sets a per-path storage-full flag with a full
 * threshold, and keeps storage profiles both as a list and as a settable string. It checks,
 * repairs and cleans recorder storage under a base path, and takes IStorageObserver registrations.
 */
using Ion.Framework.Helpers;
using System;
using System.Collections.Generic;

namespace Ion.Framework.Core
{
    public interface IStorageManager : IDisposable
    {
        int StorageFullThreshold 
        {
            get;
        }

        bool IsStorageFull(string path);
        void SetStorageFullStatus(string path, bool isFull);

        List<StorageProfileInfo> StorageProfileList();
        string StorageProfiles { get; set; }
        List<StorageProfileInfo> GetStorageProfile(RecorderType recorderType);
        bool CheckRecorderStorage(string storageBasePath, bool repair);
        bool CleanRecorderStorage(string storageBasePath, bool skipResumeRecording = false, bool runSynchronously = false);

        List<StorageInformations> GetStorageInformations();

        void RegisterStorageObserver(IStorageObserver observer);

        void UnregisterStorageObserver(IStorageObserver observer);
    }
}
