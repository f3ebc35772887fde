/*
 * Abstract storage contract that the FTP commands reach through Session.FileStore; every operation
 * takes slash-separated virtual paths rather than local ones. The file system implementation
 * signals ordinary failures by returning false or a null stream.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace FtpServer.IO
{
    public abstract class VirtualFileStore
    {
        public abstract bool CreateDirectory(string virtualPath);
        public abstract Stream CreateFile(string virtualPath);
        public abstract bool DeleteDirectory(string virtualPath, bool recursive);
        public abstract bool DeleteFile(string virtualPath);
        public abstract bool DirectoryExists(string virtualPath);
        public abstract bool FileExists(string virtualPath);
        public abstract IList<VirtualFileBase> List(string virtualPath);
        public abstract Stream OpenFile(string virtualPath, FileMode mode, FileAccess access, FileShare share);
        public abstract bool Rename(string sourceVirtualPath, string destinationVirtualPath);
    }
}
