using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class IonDriveInfoTests
    {
        /// <summary>
        /// A df that prints each filesystem name alone on its line and the figures on the next, as
        /// the device's df does for long names.
        /// </summary>
        [Fact]
        public void DrivesAreFoundWhenDfWrapsTheFilesystemName()
        {
            var plain = IonDriveInfo.GetDrives().Select(d => d.Name).ToArray();
            Assert.NotEmpty(plain);

            var folder = Path.Combine(Path.GetTempPath(), "df-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var df = Path.Combine(folder, "df");
            File.WriteAllText(df, "#!/bin/sh\n" + LinuxHelper.ExecuteLinuxCommand("command -v df").Trim() +
                " \"$@\" | awk 'NR == 1 { print; next } { name = $1; $1 = \"\"; print name; print \"                   \" $0 }'\n");
            LinuxHelper.ExecuteLinuxCommand("chmod +x " + df);
            var path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                Assert.Equal(plain, IonDriveInfo.GetDrives().Select(d => d.Name).ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// xfs and btrfs, the common local file systems beside ext4, are fixed drives.
        /// </summary>
        [Theory]
        [InlineData("xfs")]
        [InlineData("btrfs")]
        public void XfsAndBtrfsDisksAreFixedDrives(string format)
        {
            var toDriveType = typeof(IonDriveInfo).GetMethod("ToDriveType", BindingFlags.NonPublic | BindingFlags.Static);
            var linux = Enum.Parse(typeof(IonDriveInfo).GetNestedType("OSDriveType", BindingFlags.NonPublic), "Linux");
            Assert.Equal(DriveType.Fixed, toDriveType.Invoke(null, new[] { linux, format }));
        }
    }
}
