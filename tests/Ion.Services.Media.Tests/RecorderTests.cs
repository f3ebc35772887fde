using System.IO;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The recorders of the running agent writing into the archives that the storage management
    /// makes on the mounted drive.
    /// </summary>
    [Collection("MediaServices")]
    public class RecorderTests
    {
        private readonly MediaServices m_Services;

        public RecorderTests(MediaServices services)
        {
            m_Services = services;
        }

        [Fact]
        public void ARecordingLandsInTheArchiveOfTheDrive()
        {
            string archive = null;
            MediaServices.WaitFor(() => m_Services.Agent.RecorderState(out archive) == "Recording");
            Assert.Equal(Path.Combine(m_Services.Drive, "IonVideoArchive"), archive);

            m_Services.Agent.DisableRecorder();
            MediaServices.WaitFor(() => m_Services.Agent.Clips().Length > 0);

            foreach (string clip in m_Services.Agent.Clips())
            {
                Assert.StartsWith(Path.Combine(archive, "10004217", "videoinput_1-0") + Path.DirectorySeparatorChar, clip);
                byte[] asf = File.ReadAllBytes(clip);
                // The ASF header object.
                Assert.Equal(new byte[] { 0x30, 0x26, 0xB2, 0x75 }, new[] { asf[0], asf[1], asf[2], asf[3] });
            }
        }

        [Fact]
        public void ASnapshotIsStoredInTheSnapshotArchive()
        {
            string snapshot = Assert.Single(m_Services.Agent.StoreSnapshot());

            Assert.StartsWith(Path.Combine(m_Services.Drive, "IonSnapshotArchive") + Path.DirectorySeparatorChar, snapshot);
            byte[] jpeg = File.ReadAllBytes(snapshot);
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
        }
    }
}
