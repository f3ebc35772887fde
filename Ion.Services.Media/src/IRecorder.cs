/*
 * Declares the recorder contract: listing archived clips by unit and input wildcard over a time
 * window, locking, unlocking or deleting clips by filter strings, reporting the storage server's
 * HTTP address and port, toggling on-demand recording, and checking or repairing storage.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.VideoArchive;

namespace Ion.Services.Media
{
    public interface IRecorder
    {
        List<VideoTimeRange> GetClipListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath);

        string[] LockClip( string[] clipFilterList );

        string[] UnlockClip( string[] clipFilterList );

        string[] DeleteClip( string[] clipFilterList );

        string GetStorageServerHttpAddress();

        int GetStorageServerHttpPort();
        
        void StartOnDemandRecording(string inputs);

        void StopOnDemandRecording(string inputs);

        string CheckRecorderStorage(string storageBasePath, bool repair);
    }
}
