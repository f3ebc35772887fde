using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Ion.Framework.Core;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to set and retrieve performance counter data from all operating systems
    /// </summary>
    public class IonPerformanceCounter
    {
        /// <summary>
        /// The /proc/meminfo key of the memory available to new programs, which counts as free memory
        /// on Linux.
        /// </summary>
        public static readonly string MemFreeStr = "MemAvailable";

        /// <summary>
        /// Gets the currently available free bytes of memory
        /// </summary>
        public static long MemFree
        {
            get
            {
                if (!EnvironmentInfo.IsWindowsPlatform())
                {
                    return ReadMemInfo(MemFreeStr) * 1024;
                }

                // Windows "Memory" counter category; Convert rounds the float reading to a long.
                PerformanceCounter ramCounter = new PerformanceCounter("Memory", "Available Bytes");
                return Convert.ToInt64(ramCounter.NextValue());
            }
        }

        /// <summary>
        /// Gets the total physical memory in bytes; -1 when the status call fails.
        /// </summary>
        public static long TotalPhysicalMemory
        {
            get
            {
                if (!EnvironmentInfo.IsWindowsPlatform())
                {
                    long total = ReadMemInfo("MemTotal");
                    return total < 0 ? -1 : total * 1024;
                }

                LibWrap.MEMORYSTATUSEX memStatus = new LibWrap.MEMORYSTATUSEX();
                if (LibWrap.GlobalMemoryStatusEx(memStatus))
                {
                    return (long)memStatus.ullTotalPhys;
                }

                return -1;
            }
        }

        /// <summary>
        /// Gets the currently available percent of free memory
        /// </summary>
        public static int MemFreePercent
        {
            get
            {
                if (!EnvironmentInfo.IsWindowsPlatform())
                {
                    long total = ReadMemInfo("MemTotal");
                    long available = ReadMemInfo(MemFreeStr);
                    if (total <= 0 || available < 0)
                    {
                        return -1;
                    }

                    return (int)(available * 100 / total);
                }

                LibWrap.MEMORYSTATUSEX memStatus = new LibWrap.MEMORYSTATUSEX();
                if (LibWrap.GlobalMemoryStatusEx(memStatus))
                {
                    // dwMemoryLoad is the percent of physical memory in use, so for example a load
                    // of 63 gives 37 free.
                    return 100 - (Int32)(memStatus.dwMemoryLoad);
                }

                // -1 means the status call failed.
                return -1;
            }
        }

        /// <summary>
        /// Gets the percent of the commit limit in use (committed virtual memory).
        /// </summary>
        public static float PercentageOfVirtualMemoryCommitted
        {
            get
            {
                if (!EnvironmentInfo.IsWindowsPlatform())
                {
                    long limit = ReadMemInfo("CommitLimit");
                    long committed = ReadMemInfo("Committed_AS");
                    if (limit <= 0 || committed < 0)
                    {
                        return -1;
                    }

                    return committed * 100f / limit;
                }

                PerformanceCounter committedCounter = new PerformanceCounter("Memory", "% Committed Bytes In Use");
                return committedCounter.NextValue();
            }
        }

        /// <summary>
        /// Reads one value (in kB) of /proc/meminfo; -1 when the key or the file is missing.
        /// </summary>
        private static long ReadMemInfo(string key)
        {
            if (!File.Exists("/proc/meminfo"))
            {
                return -1;
            }

            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                // "MemTotal:        8049588 kB"
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon) == key)
                {
                    string[] parts = line.Substring(colon + 1).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    long value;
                    if (parts.Length > 0 && long.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    {
                        return value;
                    }
                }
            }

            return -1;
        }
    }
}
