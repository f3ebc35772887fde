using System;
using System.Diagnostics;
using Ion.Framework.Core;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to set and retrieve performance counter data from all operating systems
    /// </summary>
    public class IonPerformanceCounter
    {
        /// <summary>
        /// Gets the currently available free bytes of memory
        /// </summary>
        public static long MemFree
        {
            get
            {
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
    }
}
