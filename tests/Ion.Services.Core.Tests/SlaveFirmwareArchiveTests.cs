using System;
using System.IO;
using System.Reflection;
using Ion.FirmwareUpdate;
using Ion.Framework;
using Xunit;

namespace Ion.Services.Core.Tests
{
    public class SlaveFirmwareArchiveTests
    {
        /// <summary>
        /// A firmware file that the secondary board's updater does not take (the stand-in has no
        /// secondary board, so every send fails) is not reported as installed.
        /// </summary>
        [Fact]
        public void FailedSendIsNotReportedAsInstalled()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4 });
                File.WriteAllBytes(file + ".sig", new byte[] { 5, 6 });
                SlaveFirmwareArchive archive = new SlaveFirmwareArchive(IntPtr.Zero, BoardInfoBoard.BOARDINFO_BOARD1);
                MethodInfo installFile = typeof(SlaveFirmwareArchive).GetMethod("InstallFile", BindingFlags.Instance | BindingFlags.NonPublic);

                Assert.False((bool)installFile.Invoke(archive, new object[] { file, "slave.bin" }));
            }
            finally
            {
                File.Delete(file);
                File.Delete(file + ".sig");
            }
        }
    }
}
