using System;
using System.IO;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Reads the aggregate "cpu" line of /proc/stat and gives the busy and total time spent
    /// between two reads.
    /// </summary>
    /// <remarks>
    /// The line holds user, nice, system, idle, iowait, irq, softirq and steal times in clock
    /// ticks (guest times are already counted in user and nice). Idle time is idle plus iowait.
    /// </remarks>
    public class LinuxStatParserCpu
    {
        private readonly FileInfo m_StatFile;
        private UInt64 m_LastTotal;
        private UInt64 m_LastIdle;
        private UInt64 m_Total;
        private UInt64 m_Idle;
        private bool m_HasPrevious;

        public LinuxStatParserCpu(FileInfo statFile)
        {
            if (statFile == null)
                throw new ArgumentNullException("statFile");
            m_StatFile = statFile;
        }

        /// <summary>
        /// Reads the file and keeps the previous read for GetUsage. Returns false when the file
        /// cannot be read or has no cpu line; the previous read then stays.
        /// </summary>
        public bool ProcessStatsFromFile()
        {
            string cpuLine = null;
            try
            {
                using (StreamReader reader = new StreamReader(new FileStream(m_StatFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith("cpu "))
                        {
                            cpuLine = line;
                            break;
                        }
                    }
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            UInt64 total;
            UInt64 idle;
            if (cpuLine == null || !ParseCpuLine(cpuLine, out total, out idle))
                return false;

            m_HasPrevious = m_Total != 0;
            m_LastTotal = m_Total;
            m_LastIdle = m_Idle;
            m_Total = total;
            m_Idle = idle;
            return true;
        }

        /// <summary>
        /// Gives the busy (non idle) time and the total time between the last two reads, in clock
        /// ticks; both are 0 before two reads were made.
        /// </summary>
        public void GetUsage(ref int usedDurationDiff, ref int totalDiff)
        {
            if (!m_HasPrevious || m_Total < m_LastTotal || m_Idle < m_LastIdle)
            {
                usedDurationDiff = 0;
                totalDiff = 0;
                return;
            }

            UInt64 total = m_Total - m_LastTotal;
            UInt64 idle = m_Idle - m_LastIdle;
            totalDiff = (int)Math.Min(total, int.MaxValue);
            usedDurationDiff = (int)Math.Min(total - Math.Min(idle, total), int.MaxValue);
        }

        /// <summary>
        /// Parses "cpu  user nice system idle iowait irq softirq steal ...".
        /// </summary>
        internal static bool ParseCpuLine(string line, out UInt64 total, out UInt64 idle)
        {
            total = 0;
            idle = 0;
            string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 5 || fields[0] != "cpu")
                return false;

            // Fields 1 to 8 at most: guest and guest_nice are part of user and nice already.
            int last = Math.Min(fields.Length - 1, 8);
            for (int i = 1; i <= last; i++)
            {
                UInt64 value;
                if (!UInt64.TryParse(fields[i], out value))
                    return false;
                total += value;
                if (i == 4 || i == 5)
                    idle += value;
            }
            return true;
        }
    }
}
