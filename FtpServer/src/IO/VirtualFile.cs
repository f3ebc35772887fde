/*
 * Listing entry for a regular file; it adds the byte length that List takes from FileInfo.Length
 * to the shared name, path and timestamp.
 */
using System;

namespace FtpServer.IO
{
    public class VirtualFile : VirtualFileBase
    {
        private long length;

        public long Length
        {
            get { return length; }
        }

        public VirtualFile(long length, string name, string fullname, DateTime lastModified) : base(name, fullname, lastModified) {
            this.length = length;
        }
    }
}
