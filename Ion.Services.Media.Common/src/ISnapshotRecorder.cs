/*
 * Lists, locks, unlocks and deletes stored snapshots by filter, and writes new snapshots per video
 * input, either singly or as a burst block.
 */
using Ion.Framework;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for passing recorded snapshot data to an IStoragePlugin.
    /// </summary>
    public interface ISnapshotRecorder
    {
        bool Enabled { get; set; }

        /// <summary>
        /// Takes the same parameters as IMediaRecorder.GetClipListInfo, but applies to snapshots.
        /// </summary>
        List<IArchiveEntry> GetSnapshotListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath);

        string[] LockSnapshot(string[] snapshotFilterList);

        string[] UnlockSnapshot(string[] snapshotFilterList);

        string[] DeleteSnapshot(string[] snapshotFilterList);

        /// <summary>
        /// If dateTime is left out, it arrives as DateTime.MinValue.
        /// </summary>
        void SnapshotRecordToFile(string videoInput, MemoryStream ms, DateTime dateTime = default(DateTime));

        bool IsSnapshotEnabled(string videoInput);

        bool IsBurstModeEnabled(string videoInput);

        void BurstModeSnapshotBlock(string videoInput, MemoryStream firstStream, MemoryStream lastStream, IMediaProvider mediaProvider);
    }
}
