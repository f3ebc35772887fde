/*
 * Checks the machine-wide streaming licence count through BranoZoClient. One test sets the limit
 * so that exactly one stream fits and shows that a second camera is refused until the first stops.
 * The other test edits the licence file by hand and expects it to count as no licence. Each test
 * instance records the prior count and whether the file existed, and Dispose restores both.
 */
using System;
using System.IO;
using Xunit;

namespace Ion.BranoZo.Client.Tests
{
    /// <summary>
    /// The streaming licence count lives in one machine-wide file; these tests restore it (or
    /// remove it when it was not there) when they finish.
    /// </summary>
    public class StreamingLicenseTests : IDisposable
    {
        /// <summary>
        /// The file lives under the all-users application data folder, so the tests share it with
        /// anything else on the machine.
        /// </summary>
        private static readonly string s_FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CitySafe", "streaming.bin");
        /// <summary>
        /// xUnit builds a new instance per test, so these snapshots are taken before each test
        /// runs.
        /// </summary>
        private readonly bool m_Existed = File.Exists(s_FilePath);
        private readonly int m_Previous = BranoZoClient.StreamLicense;
        /// <summary>
        /// A fresh organization id per test keeps its devices apart from any other registrations
        /// held by the streaming singleton.
        /// </summary>
        private readonly string m_Org = Guid.NewGuid().ToString();

        public void Dispose()
        {
            BranoZoClient.StreamLicense = m_Previous;
            var management = StreamingManagement.StreamingManagement.GetInstance();
            // Both devices are unregistered even if a test failed midway, so the singleton's usage
            // drops back.
            management.UnRegisterDevice(m_Org, "d1");
            management.UnRegisterDevice(m_Org, "d2");
            if (!m_Existed)
            {
                File.Delete(s_FilePath);
            }
        }

        [Fact]
        public void StreamsBeyondTheLicenseCountAreRefused()
        {
            // With the limit at current usage plus one, exactly one more stream fits: d1 takes it
            // and d2 is refused.
            BranoZoClient.StreamLicense = BranoZoClient.CurrentStreamLicenseUsage + 1;
            var licenses = BranoZoClient.StreamingLicenseManagement;

            Assert.True(licenses.StreamStarted(m_Org, "d1", "1:1"));
            Assert.True(licenses.IsStreamLimitReached(m_Org, "d2", "1:1"));
            Assert.False(licenses.StreamStarted(m_Org, "d2", "1:1"));
            // A camera that already streams may open another stream.
            Assert.False(licenses.IsStreamLimitReached(m_Org, "d1", "1:1"));

            // Stopping d1 frees its slot, so d2 can now start.
            licenses.StreamStopped(m_Org, "d1", "1:1");
            Assert.True(licenses.StreamStarted(m_Org, "d2", "1:1"));
        }

        [Fact]
        public void EditedFileCountsNoLicense()
        {
            BranoZoClient.StreamLicense = 5;
            bool invalid = false;
            LicenseFileInvalid handler = () => invalid = true;
            BranoZoClient.StreamingLicenseManagement.OnLicenseFileInvalid += handler;
            try
            {
                // The limit of 5 was just written to the file as stream="5"; changing it to 50 by
                // hand must make the file count as invalid.
                File.WriteAllText(s_FilePath, File.ReadAllText(s_FilePath).Replace("stream=\"5\"", "stream=\"50\""));

                Assert.Equal(0, BranoZoClient.StreamLicense);
                Assert.True(invalid);
            }
            finally
            {
                // The handler captures a local, so it is removed in finally to keep it off the
                // shared instance after the test.
                BranoZoClient.StreamingLicenseManagement.OnLicenseFileInvalid -= handler;
            }
        }
    }
}
