using System.IO;
using Ion.Services.Media.Common;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// SimpleMediaIndexService of the running agent indexing the files of the mounted recording
    /// drive as audio, video or other by their extension.
    /// </summary>
    [Collection("MediaServices")]
    public class SimpleMediaIndexTests
    {
        private readonly MediaServices m_Services;

        public SimpleMediaIndexTests(MediaServices services)
        {
            m_Services = services;
        }

        [Fact]
        public void TheDrivesFilesAreIndexedByTheirExtension()
        {
            MediaServices.WaitFor(() => m_Services.Agent.IndexedFiles(MediaType.Audio).Length > 0);

            Assert.Equal(new[] { Path.Combine(m_Services.Drive, "song.mp3") }, m_Services.Agent.IndexedFiles(MediaType.Audio));
            Assert.Equal(new[] { Path.Combine(m_Services.Drive, "notes.txt") }, m_Services.Agent.IndexedFiles(MediaType.Other));
            Assert.Empty(m_Services.Agent.IndexedFiles(MediaType.Video));
        }
    }
}
