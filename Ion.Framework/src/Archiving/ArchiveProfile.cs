/*
 * Describes one recording destination: its folder, the drive root it sits on, the percent of that
 * drive it may use and the recorder type it serves. ArchiveConfiguration fills in the public
 * fields.
 */
using System;
using System.IO;

using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Framework.Archiving
{
    public class ArchiveProfile
    {
        private long m_ArchiveAllowedSpace;

        public RecorderType RecorderType;
        public string ArchiveBasePath;
        public string ArchiveRootPath;
        public int ArchiveThreshold;
        
        public long ArchiveAllowedSpace
        {
            get
            {
                // Zero means "not yet known", so every read retries on the drive until it is
                // ready; a result that really is zero is recomputed each time.
                if (0 == m_ArchiveAllowedSpace)
                {
                    try
                    {
                        DriveInfo di = new DriveInfo(ArchiveRootPath);
                        if (di.IsReady)
                        {
                            m_ArchiveAllowedSpace = Convert.ToInt64(di.TotalSize * (Convert.ToDouble(ArchiveThreshold) / 100.0));
                        }
                    }
                    catch { }
                }
                return m_ArchiveAllowedSpace;
            }
            set { m_ArchiveAllowedSpace = value; }
        }
    }
}
