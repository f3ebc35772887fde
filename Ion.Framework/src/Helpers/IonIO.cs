using System;
using System.IO;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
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

        #region Write filter
        // The write filter (FBWF, or its successor UWF) keeps the system volume read-only and
        // sends the writes to an overlay in memory; the native core reports its state and sizes.
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "WFIsEnabled")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool WFIsEnabledInternal();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "WFIsUWF")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool WFIsUWFInternal();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "WFGetCriticalThreshold")]
        private static extern int WFGetCriticalThresholdInternal();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "WFGetOverlaySize")]
        private static extern int WFGetOverlaySizeInternal();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "WFGetCacheSize")]
        private static extern int WFGetCacheSizeInternal();

        [DllImport("libc", EntryPoint = "sync")]
        private static extern void LibcSync();

        /// <summary>
        /// Whether a write filter protects the system volume.
        /// </summary>
        public static bool IsFBWFEnabled
        {
            get { return WFIsEnabledInternal(); }
        }

        /// <summary>
        /// Whether the write filter is the unified one (UWF).
        /// </summary>
        public static bool IsUWF
        {
            get { return WFIsUWFInternal(); }
        }

        /// <summary>
        /// Overlay size, in MB, past which the system must restart.
        /// </summary>
        public static int WFGetCriticalThreshold
        {
            get { return WFGetCriticalThresholdInternal(); }
        }

        /// <summary>
        /// Overlay space in use, in MB.
        /// </summary>
        public static int WFGetOverlaySize
        {
            get { return WFGetOverlaySizeInternal(); }
        }

        /// <summary>
        /// Overlay size the filter reserves, in MB.
        /// </summary>
        public static int WFGetCacheSize
        {
            get { return WFGetCacheSizeInternal(); }
        }
        #endregion

        /// <summary>
        /// Writes the streams, from where each stands, into one zip archive, encrypted with the
        /// password when one is given. A file stream keeps its file name in the archive; other
        /// streams are named stream0, stream1, ...
        /// </summary>
        public static void CompressStreams(Stream[] streams, string filename, string password)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(filename)))
            {
                zip.SetLevel(9);
                if (!string.IsNullOrEmpty(password))
                    zip.Password = password;
                for (int i = 0; i < streams.Length; i++)
                {
                    FileStream file = streams[i] as FileStream;
                    string name = file != null ? Path.GetFileName(file.Name) : "stream" + i;
                    zip.PutNextEntry(new ZipEntry(ZipEntry.CleanName(name)) { DateTime = DateTime.Now });
                    streams[i].CopyTo(zip);
                    zip.CloseEntry();
                }
                zip.Finish();
            }
        }

        /// <summary>
        /// Deletes the file when it exists; a failure is logged, not thrown.
        /// </summary>
        public static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Warn, "Cannot delete {0}: {1}", path, ex.Message);
            }
        }

        /// <summary>
        /// Has the system write its cached file data to the disks (sync on Unix).
        /// </summary>
        public static void FlushToDisk()
        {
            if (!EnvironmentInfo.IsWindowsPlatform())
                LibcSync();
        }

        /// <summary>
        /// Moves the file, making the destination folder first and replacing a file already there.
        /// </summary>
        public static void MoveFileAndCreateDirectory(string source, string destination)
        {
            string directory = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            if (File.Exists(destination))
                File.Delete(destination);
            File.Move(source, destination);
        }

        /// <summary>
        /// Copies the files of the folder into the destination, replacing those there, and its
        /// subfolders too when recursive is set.
        /// </summary>
        public static void DirectoryCopy(string source, string destination, bool recursive)
        {
            DirectoryInfo dir = new DirectoryInfo(source);
            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source directory not found: " + source);
            Directory.CreateDirectory(destination);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.CopyTo(Path.Combine(destination, file.Name), true);
            }
            if (recursive)
            {
                foreach (DirectoryInfo sub in dir.GetDirectories())
                {
                    DirectoryCopy(sub.FullName, Path.Combine(destination, sub.Name), true);
                }
            }
        }
    }
}
