using System;
using System.IO;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// File system chores of the recording storage.
    /// </summary>
    public static class IonIO
    {
        private const string c_LostDirectory = "lost+found";

        /// <summary>
        /// Empties the lost+found folder of the drive path, where a file system check leaves the
        /// fragments it recovered; the folder itself stays for the next check.
        /// </summary>
        public static void CleanupLostDir(string drivePath)
        {
            if (string.IsNullOrEmpty(drivePath))
                return;

            DirectoryInfo lostDir = new DirectoryInfo(Path.Combine(drivePath, c_LostDirectory));
            if (!lostDir.Exists)
                return;

            try
            {
                foreach (FileInfo file in lostDir.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo directory in lostDir.GetDirectories())
                {
                    directory.Delete(true);
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Warn, "Cannot clean {0}: {1}", lostDir.FullName, ex.Message);
            }
        }
    }
}
