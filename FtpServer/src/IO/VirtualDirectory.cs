/*
 * Listing entry for a directory, with no data beyond the base's.
 */
using System;

namespace FtpServer.IO
{
    public class VirtualDirectory : VirtualFileBase
    {
        public VirtualDirectory(string name, string fullname, DateTime lastModified) : base(name, fullname, lastModified) { }
    }
}
