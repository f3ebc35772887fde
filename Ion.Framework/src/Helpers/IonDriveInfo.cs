using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to replace DriveInfo due to Mono limitations
    /// Offers a dynamic class that can wrap a DriveInfo class or return old values if not supported
    /// </summary>
    public class IonDriveInfo
    {
        /// <summary>
        /// Internal variables to represent the os drive kind
        /// </summary>
        private enum OSDriveType
        {
            /// <summary>
            /// Only Linux instances are built from parsed text; ToDriveType treats every other kind
            /// as Fixed.
            /// </summary>
            GenericUnix,
            Linux,
            Windows
        };
        
        /// <summary>
        /// The OSDriveType for this instance
        /// </summary>
        private OSDriveType m_OSDriveType;

        /// <summary>
        /// the type of drive this is
        /// </summary>
        private DriveType m_DriveType;

        /// <summary>
        /// The format of this drive
        /// </summary>
        private string m_DriveFormat;

        /// <summary>
        /// The path of this drive in the file system
        /// </summary>
        private string m_Path;

        /// <summary>
        /// An instance of a DriveInfo class containing the drive's information
        /// </summary>
        private DriveInfo m_DriveInfo;

        /// <summary>
        /// The available free space on this drive
        /// </summary>
        private long m_FreeSpace = Int64.MaxValue;

        /// <summary>
        /// The total size of this drive
        /// </summary>
        private long m_TotalSize = Int64.MaxValue;

        /// <summary>
        /// The total used space of the drive
        /// </summary>
        /// <remarks>Integer value between 1-100</remarks>
        private int m_Used = Int32.MaxValue;

        /// <summary>
        /// Internal constructor to populate LINUX and similar OS types of drive info
        /// </summary>
        /// <param name="driveType">The type of OS this drive is on</param>
        /// <param name="fsPath">The drive's path in the OS</param>
        /// <param name="fsInfo">The df -k handle /info for this drive</param>
        /// <param name="mountInfo">The /proc/mounts handle/info for this drive</param>
        private IonDriveInfo(OSDriveType driveType, string fsPath, string fsInfo, string mountInfo)
        {
            // fsInfo is one df -k data line (filesystem, 1K-blocks, used, available, use%, mount
            // point). mountInfo is one /proc/mounts line (device, mount point, type, ...).
            string[] dfSplit = fsInfo.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string[] mountSplit = mountInfo.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            m_OSDriveType = driveType;
            // Path and format come from /proc/mounts, the sizes from df.
            m_DriveFormat = mountSplit[2];
            m_Path = mountSplit[1];
            m_DriveType = ToDriveType(driveType, m_DriveFormat);
            
            // Unix utility df -k uses 1024 bytes for a kilobyte
            m_FreeSpace  = Convert.ToInt64(dfSplit[3]) * 1024;
            // For example, 10485760 1K-blocks gives 10737418240 bytes.
            m_TotalSize  = Convert.ToInt64(dfSplit[1]) * 1024;
            // The use% column such as "42%" loses its last character before parsing; anything else
            // there makes Convert throw.
            m_Used = Convert.ToInt32(dfSplit[4].Remove(dfSplit[4].Length - 1));
        }

        /// <summary>
        /// Internal constructor that wraps the DriveInfo class
        /// </summary>
        /// <param name="driveInfo">The DriveInfo instance to wrap</param>
        private IonDriveInfo(DriveInfo driveInfo)
        {
            // DriveInfo workaround for UsedSpace being unavailable
            m_DriveInfo = driveInfo;
            // If the drive is not ready, m_Used keeps Int32.MaxValue.
            if (driveInfo.IsReady)
            {
                // Decimal keeps the long sizes exact. Math.Round on decimal rounds halves to even,
                // so 42.5 gives 42. A ready drive with TotalSize 0 makes the division throw
                // DivideByZeroException.
                m_Used = Convert.ToInt32(Math.Round(Convert.ToDecimal(driveInfo.TotalSize - driveInfo.AvailableFreeSpace) / driveInfo.TotalSize * 100));
            }
        }
        
        /// <summary>
        /// Each property uses the wrapped DriveInfo when there is one. Otherwise it returns values
        /// parsed from df and /proc/mounts at construction, which are not refreshed.
        /// </summary>
        public long AvailableFreeSpace
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.AvailableFreeSpace : m_FreeSpace;
            }
        }

        /// <summary>
        /// Linux instances report df's available column for both free-space properties.
        /// </summary>
        public long TotalFreeSpace
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.TotalFreeSpace : m_FreeSpace;
            }
        }

        public long TotalSize
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.TotalSize : m_TotalSize;
            }
        }

        public string VolumeLabel
        {
            get
            {
                // Without a DriveInfo the label is the mount point, and setting it throws.
                return (m_DriveInfo != null) ? m_DriveInfo.VolumeLabel : m_Path;
            }
            set
            {
                if (m_DriveInfo != null)
                {
                    m_DriveInfo.VolumeLabel = value;
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }

        public string DriveFormat
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.DriveFormat : m_DriveFormat;
            }
        }
        public DriveType DriveType
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.DriveType : m_DriveType;
            }
        }

        public string Name
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.Name : m_Path;
            }
        }
        
        public DirectoryInfo RootDirectory
        {
            get
            {
                return (m_DriveInfo != null) ? m_DriveInfo.RootDirectory : new DirectoryInfo(m_Path);
            }
        }
        
        public bool IsReady
        {
            get
            {
                // Parsed Linux drives always report ready.
                return (m_DriveInfo != null) ? m_DriveInfo.IsReady : true;
            }
        }

        /// <summary>
        /// Percent in use from df or computed at construction; Int32.MaxValue when a wrapped drive
        /// was not ready then.
        /// </summary>
        public int UsedSpace
        {
            get
            {
                return m_Used;
            }
        }

        /// <summary>
        /// Override the toString method to return our path to use as registering as device name
        /// </summary>
        /// <returns>The drive name string of the form C:, etc.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Static method to return an array of IonDriveInfo instances for a system
        /// </summary>
        /// <returns>An array of IonDriveInfo instances</returns>
        public static List<IonDriveInfo> GetDrives()
        {
            // Returns null on a Unix platform other than Linux, or when any step of the Linux
            // parsing throws.
            return EnvironmentInfo.IsUnixPlatform() ? UnixGetDrives() : WindowsGetDrives();
        }

        /// <summary>
        /// Root folder of the drive holding path: the longest mount point that contains it on
        /// Unix, the path root on Windows. Unix falls back to "/".
        /// </summary>
        public static string GetRootFolder(string path)
        {
            if (!EnvironmentInfo.IsUnixPlatform())
                return Path.GetPathRoot(path);

            IonDriveInfo drive = FindDrive(path);
            return drive != null ? drive.Name : "/";
        }

        /// <summary>
        /// Type of the drive holding path; Unknown when no drive holds it.
        /// </summary>
        public static DriveType GetDriveType(string path)
        {
            if (!EnvironmentInfo.IsUnixPlatform())
                return new DriveInfo(Path.GetPathRoot(path)).DriveType;

            IonDriveInfo drive = FindDrive(path);
            return drive != null ? drive.DriveType : DriveType.Unknown;
        }

        private static IonDriveInfo FindDrive(string path)
        {
            List<IonDriveInfo> drives = GetDrives();
            if (drives == null || string.IsNullOrEmpty(path))
                return null;

            IonDriveInfo best = null;
            foreach (IonDriveInfo drive in drives)
            {
                string name = drive.Name;
                bool contains = path == name || path.StartsWith(name.EndsWith("/") ? name : name + "/");
                if (contains && (best == null || name.Length > best.Name.Length))
                    best = drive;
            }
            return best;
        }

        /// <summary>
        /// Helper function to analyze the driveType of a Unix drive
        /// </summary>
        /// <param name="driveType">The OSDriveType of this drive</param>
        /// <param name="driveFormat">The drive formatting scheme</param>
        /// <returns>The DriveInfo type of the drive</returns>
        private static DriveType ToDriveType(OSDriveType driveType, string driveFormat)
        {
            // Only Linux names are mapped, and any name not listed gives Unknown.
            if (driveType == OSDriveType.Linux)
            {
                // Linux file system strings from http://en.wikipedia.org/wiki/Linux_file_systems
                switch(driveFormat)
                {
                    case "ext2":
                    case "ext3":
                    case "ext4":
                    case "xfs":
                    case "btrfs":
                    case "sysv":
                    case "reiserfs":
                    case "ufs":
                    case "vfat":
                    case "udf":
                    case "hfs":
                    case "hpfs":
                    case "qnx4":
                        return DriveType.Fixed;
                    case "smbfs":
                    case "fuse":
                    case "nfs":
                    case "nfs4":
                    case "cifs":
                    case "ncpfs":
                    case "coda":
                    case "afs":
                        return DriveType.Network;
                    case "iso9660":
                        return DriveType.CDRom;
                    case "proc":
                    case "sysfs":
                    case "debugfs":
                    case "devpts":
                    case "tmpfs":
                    case "ramfs":
                    case "securityfs":
                        return DriveType.Ram;
                    default:
                        return DriveType.Unknown;
                }
            }
            else
            {
                return DriveType.Fixed;
            }
        }

        /// <summary>
        /// Try the open a file to prevent an exception
        /// </summary>
        /// <param name="name">Name of the file to open (if it exists)</param>
        /// <returns>StreamReader to the file or null</returns>
        private static StreamReader TryOpen(string name)
        {
            // Checking first lets a missing file give null instead of an exception; the caller
            // disposes the reader.
            return (File.Exists(name)) ? new StreamReader(name, System.Text.Encoding.ASCII) : null;
        }

        /// <summary>
        /// Main function for the Linux drive parsing routine
        /// </summary>
        /// <returns>List of IonDriveInfo instances</returns>
        private static List<IonDriveInfo> LinuxGetDrives()
        {
            List<IonDriveInfo> drives = new List<IonDriveInfo>();
            Dictionary<string, string> map = new Dictionary<string, string>();

            // Run df -k and parse output for relevant drives
            string command = string.Format("df -k");
            string output = LinuxHelper.ExecuteLinuxCommand(command);

            StringReader buffer = new StringReader(output);

            // Skip first line -- contains titles
            string line = buffer.ReadLine();

            string name;
            // A line with no whitespace holds only a long filesystem name, and df puts its figures
            // on the following line, which is then read as the value.
            while ((line = buffer.ReadLine()) != null)
            {
                // Check if the line holds more than the name
                if (-1 != line.IndexOfAny(new char[] { ' ', '\t' }))
                {
                    // It is, so cut the name
                    name = line.Substring(0, line.IndexOfAny(new char[] { ' ', '\t' }));
                }
                else
                {
                    // it is not, so concatenate the name with the next line, which holds the figures
                    name = line;

                    if ((line = buffer.ReadLine()) == null)
                    {
                        break;
                    }

                    line = name + " " + line;
                }

                // Only the first df line per name is kept; every /proc/mounts entry with that name
                // reuses it.
                if (!map.ContainsKey(name))
                {
                    map.Add(name, line);
                }
            }

            // Get mount info and filter out anything that we didnt' get
            // from the df info
            StreamReader procMount = TryOpen("/proc/mounts");
            try
            {
                while ((line = procMount.ReadLine()) != null)
                {
                    // The device is the first field, and only devices df reported become drives,
                    // in /proc/mounts order.
                    name = line.Substring(0, line.IndexOfAny(new char[] { ' ', '\t' }));
                    if (map.ContainsKey(name))
                    {
                        drives.Add(new IonDriveInfo(OSDriveType.Linux, name, map[name], line));
                    }
                }

                return drives;
            }
            finally
            {
                if (procMount != null)
                    procMount.Dispose();
            }
        }
        
        /// <summary>
        /// Main function for parsing a Unix-based drive configuration
        /// </summary>
        /// <returns>A List of IonDriveInfos or null if the OS isn't supported</returns>
        private static List<IonDriveInfo> UnixGetDrives()
        {
            List<IonDriveInfo> drives = null;
            try
            {
                StreamReader sr = null;
                // Check if Linux
                if ((sr = TryOpen("/proc/sys/kernel/ostype")) != null)
                {
                    using (sr)
                    {
                        // Read the first line
                        string os = sr.ReadLine();
                        if (os == "Linux")
                        {
                            drives = LinuxGetDrives();
                        }
                    }
                }

                if (drives != null)
                {
                    return drives;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Main function for parsing a Windows-based drive configuration
        /// </summary>
        /// <returns>A List of IonDriveInfos</returns>
        private static List<IonDriveInfo> WindowsGetDrives()
        {
            List<IonDriveInfo> drives = new List<IonDriveInfo>();
            DriveInfo[] systemDrives = DriveInfo.GetDrives();
            foreach (DriveInfo info in systemDrives)
            {
                // Drives that are not ready are included as well, and their UsedSpace stays
                // Int32.MaxValue.
                drives.Add(new IonDriveInfo(info));
            }

            return drives;
        }
    }
}
