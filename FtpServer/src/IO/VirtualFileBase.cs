/*
 * Immutable base for listing entries, holding the entry's name, its virtual full path and its last
 * modification time, all fixed at construction. Derived types such as VirtualFile add their own
 * data.
 */
using System;

namespace FtpServer.IO
{
    public abstract class VirtualFileBase
    {
        private string name;
        private string fullname;
        private DateTime lastModified;

        public string Name
        {
            get { return name; }
        }

        public string FullName
        {
            get { return fullname; }
        }

        public DateTime LastModified
        {
            get { return lastModified; }
        }

        protected VirtualFileBase(string name, string fullname, DateTime lastModified)
        {
            this.name = name;
            this.fullname = fullname;
            this.lastModified = lastModified;
        }
    }
}
