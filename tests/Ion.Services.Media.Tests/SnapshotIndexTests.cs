/*
 * Builds a throwaway archive folder in the temp directory holding one snapshot file, then checks
 * how SnapshotIndex treats that file when a resync reports it again. xUnit creates a new instance
 * for each test, so each test gets its own folder and index, and Dispose releases both.
 */
using System;
using System.IO;
using Ion.Services.Media.SnapshotRecorder;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The snapshot index over an archive folder holding one snapshot as SnapshotRecorderService
    /// writes it (input folder, UTC day folder, name with the input and the time).
    /// </summary>
    public sealed class SnapshotIndexTests : IDisposable
    {
        /// <summary>
        /// The capture time, which the constructor also encodes in the day folder and the file
        /// name; its Date part is passed as the day.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 3, 5, 13, 15, 37, 330, DateTimeKind.Utc);

        /// <summary>
        /// A new GUID for each instance keeps the folders of separate tests and runs apart.
        /// </summary>
        private readonly string m_Archive = Path.Combine(Path.GetTempPath(), "ion-snapshots-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Snapshot;
        private readonly SnapshotIndex m_Index = new SnapshotIndex();

        public SnapshotIndexTests()
        {
            string day = Path.Combine(m_Archive, "videoinput_1-0", "2024-03-05");
            Directory.CreateDirectory(day);
            m_Snapshot = Path.Combine(day, "videoinput_1-0_2024-03-05_13.15.37.330.jpg");
            File.WriteAllBytes(m_Snapshot, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
        }

        public void Dispose()
        {
            m_Index.Dispose();
            Directory.Delete(m_Archive, true);
        }

        [Fact]
        public void ASnapshotIndexedAgainOnResyncStaysOnDisk()
        {
            // The file is first indexed as created, so the resync below reports an entry the index
            // already knows.
            Assert.True(m_Index.OnFileCreated(m_Archive, "videoinput_1:0", Start.Date, new FileInfo(m_Snapshot), Start, LockState.Unlocked, true));

            // A rescan of the archive reports the same file again.
            Assert.True(m_Index.OnFileResync(m_Snapshot));

            Assert.True(File.Exists(m_Snapshot));
            // Wildcards over the whole date range still find one entry, so the resync added no
            // duplicate.
            Assert.Single(m_Index.QueryForEntries("*", "*", DateTime.MinValue, DateTime.MaxValue, true));
        }

        [Fact]
        public void ASnapshotOutsideTheArchivesIsSkippedOnResync()
        {
            Assert.True(m_Index.OnFileCreated(m_Archive, "videoinput_1:0", Start.Date, new FileInfo(m_Snapshot), Start, LockState.Unlocked, true));
            string elsewhere = Path.Combine(Path.GetTempPath(), "ion-elsewhere-" + Guid.NewGuid().ToString("N"));
            string copy = Path.Combine(elsewhere, "videoinput_1-0", "2024-03-05", Path.GetFileName(m_Snapshot));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(m_Snapshot, copy);
            try
            {
                // The copy lies outside the indexed archive folder, so the resync returns false
                // and does not delete the file.
                Assert.False(m_Index.OnFileResync(copy));
                Assert.True(File.Exists(copy));
            }
            finally
            {
                Directory.Delete(elsewhere, true);
            }
        }
    }
}
