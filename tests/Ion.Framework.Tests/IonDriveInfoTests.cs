using System;
using System.IO;
using System.Linq;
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
        /// A local disk formatted with xfs or btrfs, made on a loop device with mkfs.xfs (xfsprogs)
        /// or mkfs.btrfs (btrfs-progs) and mounted (which needs root), is a fixed drive.
        /// </summary>
        [Theory]
        [InlineData("xfs")]
        [InlineData("btrfs")]
        public void XfsAndBtrfsDisksAreFixedDrives(string format)
        {
            var folder = Path.Combine(Path.GetTempPath(), format + "-" + Guid.NewGuid().ToString("N"));
            var image = folder + ".img";
            Directory.CreateDirectory(folder);
            try
            {
                using (var file = File.Create(image))
                {
                    file.SetLength(320L << 20);
                }
                LinuxHelper.ExecuteLinuxCommand("mkfs." + format + " -q " + image);
                LinuxHelper.ExecuteLinuxCommand("mount -o loop " + image + " " + folder);
                var drive = IonDriveInfo.GetDrives().Single(d => d.Name == folder);
                Assert.Equal(format, drive.DriveFormat);
                Assert.Equal(DriveType.Fixed, IonDriveInfo.GetDriveType(folder));
            }
            finally
            {
                LinuxHelper.ExecuteLinuxCommand("umount " + folder);
                Directory.Delete(folder, true);
                File.Delete(image);
            }
        }
    }
}
