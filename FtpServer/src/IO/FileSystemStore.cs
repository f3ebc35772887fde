/*
 * Exposes a local directory tree under one root as a virtual FTP file store and does the work with
 * System.IO. Each operation rejects a null or empty virtual path with ArgumentNullException. It
 * then turns the path into a local one through VirtualToLocal, which throws
 * UnauthorizedAccessException for anything that resolves outside the root. That call sits before
 * the try blocks, so the exception reaches the caller. Create, delete, open and rename report an
 * existing or missing target, and some access or I/O errors, as false or a null stream. List maps
 * the entries it finds back to virtual paths through LocalToVirtual.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

namespace FtpServer.IO
{
    public class FileSystemStore : VirtualFileStore
    {
        /// <summary>
        /// May be relative, in which case GetFullPath resolves it against the process's current
        /// directory; an empty value stands for that directory itself.
        /// </summary>
        private string rootDirectory;
        public string RootDirectory
        {
            get { return rootDirectory; }
        }

        /// <summary>
        /// Stored as given, with no existence check; containment is enforced on each call in
        /// VirtualToLocal.
        /// </summary>
        public FileSystemStore(string rootDirectory)
        {
            this.rootDirectory = rootDirectory;
        }

        /// <summary>
        /// Returns true only when this call created the directory; it returns false if the
        /// directory already exists or if creation is denied or fails with an I/O error.
        /// </summary>
        public override bool CreateDirectory(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            string localPath = this.VirtualToLocal(virtualPath);

            // if path already exists, do nothing
            if (Directory.Exists(localPath)) {
                return false;
            }

            try {
                // Missing parents are created too, so "/a/b" succeeds even when "/a" does not
                // exist yet.
                Directory.CreateDirectory(localPath);
                return true;
            }
            catch (UnauthorizedAccessException) {
                return false;
            }
            catch (IOException) {
                return false;
            }
        }

        /// <summary>
        /// Returns an open stream that the caller must dispose, or null for an existing file or
        /// denied access.
        /// </summary>
        public override Stream CreateFile(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            string localPath = this.VirtualToLocal(virtualPath);

            // if path already exists, do nothing
            if (File.Exists(localPath)) {
                return null;
            }

            try {
                // The existence check above matters because File.Create would truncate an existing
                // file.
                return File.Create(localPath);
            }
            catch (UnauthorizedAccessException) {
                return null;
            }
        }

        /// <summary>
        /// With recursive false, deleting a non-empty directory throws IOException, which comes
        /// back as false.
        /// </summary>
        public override bool DeleteDirectory(string virtualPath, bool recursive) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            string localPath = this.VirtualToLocal(virtualPath);

            if (!Directory.Exists(localPath)) {
                return false;
            }

            try {
                Directory.Delete(localPath, recursive);
                return true;
            }
            catch (UnauthorizedAccessException) {
                return false;
            }
            catch (IOException) {
                return false;
            }
        }

        public override bool DeleteFile(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            if (!File.Exists(this.VirtualToLocal(virtualPath))) {
                return false;
            }

            try {
                File.Delete(this.VirtualToLocal(virtualPath));
                return true;
            }
            catch (UnauthorizedAccessException) {
                return false;
            }
            catch (IOException) {
                return false;
            }
        }

        public override bool DirectoryExists(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            return Directory.Exists(this.VirtualToLocal(virtualPath));
        }

        public override bool FileExists(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            return File.Exists(this.VirtualToLocal(virtualPath));
        }

        /// <summary>
        /// Lists only the immediate children, without recursion: subdirectories become
        /// VirtualDirectory and all other entries become VirtualFile with their byte length.
        /// </summary>
        public override IList<VirtualFileBase> List(string virtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            List<VirtualFileBase> items = new List<VirtualFileBase>();
            DirectoryInfo directory = new DirectoryInfo(this.VirtualToLocal(virtualPath));

            // return files and directories contained in the directory
            foreach (FileSystemInfo fileSystemInfo in directory.GetFileSystemInfos()) {
                if (fileSystemInfo is DirectoryInfo)
                    items.Add(new VirtualDirectory(fileSystemInfo.Name, LocalToVirtual(fileSystemInfo.FullName), fileSystemInfo.LastWriteTime));
                else
                    items.Add(new VirtualFile(((FileInfo)fileSystemInfo).Length, fileSystemInfo.Name, LocalToVirtual(fileSystemInfo.FullName), fileSystemInfo.LastWriteTime));
            }

            return items;
        }

        /// <summary>
        /// Opens only existing files: a missing file gives null whatever the mode, so
        /// FileMode.Create or OpenOrCreate cannot create one here.
        /// </summary>
        public override Stream OpenFile(string virtualPath, FileMode mode, FileAccess access, FileShare share) {
            // check for argument
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath");

            string localPath = this.VirtualToLocal(virtualPath);

            // if file doesn't exist, return null
            if (!File.Exists(localPath)) {
                return null;
            }

            try {
                return File.Open(localPath, mode, access, share);
            }
            catch (UnauthorizedAccessException) {
                return null;
            }
        }

        /// <summary>
        /// Refuses when the source is missing or when a file or directory already occupies the
        /// destination; Directory.Move handles files as well as directories, so one call serves
        /// both.
        /// </summary>
        public override bool Rename(string sourceVirtualPath, string destinationVirtualPath) {
            // check for argument
            if (String.IsNullOrEmpty(sourceVirtualPath)) throw new ArgumentNullException("sourceVirtualPath");
            if (String.IsNullOrEmpty(destinationVirtualPath)) throw new ArgumentNullException("destinationVirtualPath");

            string localSourcePath = this.VirtualToLocal(sourceVirtualPath);
            string localDestinationPath = this.VirtualToLocal(destinationVirtualPath);

            if (!File.Exists(localSourcePath) && !Directory.Exists(localSourcePath))
                return false;
            if (File.Exists(localDestinationPath) || Directory.Exists(localDestinationPath))
                return false;

            try {
                Directory.Move(localSourcePath, localDestinationPath);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Strips one leading slash so Path.Combine treats the rest as relative to the root. It
        /// then compares the absolute, separator-trimmed forms case-insensitively and returns the
        /// combined path rather than the absolute one. Example: root "C:\ftp" and "/a/../../x"
        /// resolve to "C:\x", which is outside the root, so the call throws.
        /// </summary>
        private string VirtualToLocal(string virtualPath) {
            if (virtualPath.StartsWith("/")) virtualPath = virtualPath.Substring(1);
            // A path that is still rooted after stripping, such as "//x", replaces the root
            // entirely here; the check below catches it.
            string localPath = Path.Combine(rootDirectory, virtualPath);

            // the resolved path must stay inside the root directory
            string fullRoot = Path.GetFullPath(String.IsNullOrEmpty(rootDirectory) ? "." : rootDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(String.IsNullOrEmpty(localPath) ? "." : localPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // Appending the separator before StartsWith stops a sibling such as "C:\ftp2" from
            // passing as inside "C:\ftp".
            if (!fullPath.Equals(fullRoot, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.StartsWith(fullRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException();

            return localPath;
        }

        /// <summary>
        /// Expects localPath to start with the full path of rootDirectory; the remainder becomes the virtual path.
        /// Example: root "C:\ftp", "C:\ftp\a\b" gives "/a/b/".
        /// </summary>
        private string LocalToVirtual(string localPath) {
            string fullRoot = Path.GetFullPath(String.IsNullOrEmpty(rootDirectory) ? "." : rootDirectory);
            return VirtualPath.NormalizeDirectory(localPath.Substring(fullRoot.Length).Replace('\\', '/'));
        }
    }
}
