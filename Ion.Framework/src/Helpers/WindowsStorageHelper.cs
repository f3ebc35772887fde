/*
 * Reports disk throughput in bytes per second as a singleton. Initialize opens total PhysicalDisk
 * read and write counters and lists the fixed drives. It also builds read, write and queue-length
 * counters for each PhysicalDisk instance, keyed by the letters in its name. GetSample returns the
 * totals and records each fixed drive's read and write speed. GetAdvancedInfo reports, per fixed
 * drive, its space figures plus the history averages and current queue length from GetAverageDisk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Ion.Framework.Helpers
{
    public class WindowsStorageHelper : ResourcesHelper
    {
        /// <summary>
        /// Holds only fixed drives and is filled once by Initialize.
        /// </summary>
        readonly List<IonDriveInfo> m_ListOfDrives = new List<IonDriveInfo>();
        readonly Dictionary<string, PerformanceCounter> m_ReadSpeedCounters = new Dictionary<string, PerformanceCounter>();
        readonly Dictionary<string, PerformanceCounter> m_WriteSpeedCounters = new Dictionary<string, PerformanceCounter>();
        readonly Dictionary<string, PerformanceCounter> m_QueueLengthCounters = new Dictionary<string, PerformanceCounter>();
        readonly Dictionary<string, List<UInt64>> m_SamplesReadSpeed = new Dictionary<string, List<UInt64>>();
        readonly Dictionary<string, List<UInt64>> m_SamplesWriteSpeed = new Dictionary<string, List<UInt64>>();
        static WindowsStorageHelper s_Instance;

        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new WindowsStorageHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        PerformanceCounter m_TotalReadSpeedCounter;
        PerformanceCounter m_TotalWriteSpeedCounter;

        /// <summary>
        /// Any throw returns false and keeps whatever was built so far; this includes a duplicate
        /// key from two instances reducing to the same letters. GetInstance ignores the result.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                m_TotalReadSpeedCounter = new PerformanceCounter("PhysicalDisk", "Disk Read Bytes/sec", "_Total");
                m_TotalWriteSpeedCounter = new PerformanceCounter("PhysicalDisk", "Disk Write Bytes/sec", "_Total");

                var drivesInfo = EnvironmentInfo.GetSystemDrivesInfo();
                foreach (var item in drivesInfo)
                {
                    if (item.DriveType == System.IO.DriveType.Fixed)
                    {
                        m_ListOfDrives.Add(item);
                    }
                }

                PerformanceCounterCategory category = new PerformanceCounterCategory("PhysicalDisk");
                var instanceNames = category.GetInstanceNames();
                foreach (var item in instanceNames)
                {
                    // Instance names are split on spaces and digits and each token is reduced to
                    // letters. "0 C:" gives key "C", and a disk holding several volumes gives one
                    // key per letter, each using that disk's counters.
                    var splitInstanceName = item.Split(" 1234567890".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (String instanceName in splitInstanceName)
                    if (!String.IsNullOrEmpty(instanceName) && instanceName != "_Total")
                    {
                        var finalInstanceName = new string((instanceName.Where(c => char.IsLetter(c)).ToArray()));
                        m_SamplesReadSpeed.Add(finalInstanceName, new List<UInt64>());
                        m_SamplesWriteSpeed.Add(finalInstanceName, new List<UInt64>());
                        m_ReadSpeedCounters.Add(finalInstanceName, new PerformanceCounter("PhysicalDisk", "Disk Read Bytes/sec", item));
                        m_WriteSpeedCounters.Add(finalInstanceName, new PerformanceCounter("PhysicalDisk", "Disk Write Bytes/sec", item));
                        m_QueueLengthCounters.Add(finalInstanceName, new PerformanceCounter("PhysicalDisk", "Avg. Disk Queue Length", item));
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override object GetSample()
        {
            try
            {
                // The casts drop fractions. A rate counter's first NextValue returns 0, so the
                // first sample reports 0.
                UInt64 nextReadSpeedCounter = (UInt64)m_TotalReadSpeedCounter.NextValue();
                UInt64 nextWriteSpeedCounter = (UInt64)m_TotalWriteSpeedCounter.NextValue();
                UInt64 total = nextReadSpeedCounter + nextWriteSpeedCounter;

                foreach (var item in m_ListOfDrives)
                {
                    // The drive name must reduce to a key built in Initialize, e.g. "C:\" to "C";
                    // a drive without such a key is skipped.
                    var finalInstanceName = new string((item.Name.Where(c => char.IsLetter(c)).ToArray()));
                    if (!m_ReadSpeedCounters.ContainsKey(finalInstanceName))
                        continue;
                    var nextReadSpeedCounterInstance = (UInt64)m_ReadSpeedCounters[finalInstanceName].NextValue();
                    var nextWriteSpeedCounterInstance = (UInt64)m_WriteSpeedCounters[finalInstanceName].NextValue();

                    lock (m_LockObj)
                    {
                        AddSampleToList(m_SamplesReadSpeed[finalInstanceName], nextReadSpeedCounterInstance);
                        AddSampleToList(m_SamplesWriteSpeed[finalInstanceName], nextWriteSpeedCounterInstance);
                    }
                }

                // Returned as "read;write;total", e.g. "1500;500;2000".
                return String.Format(String.Format("{0};{1};{2}", nextReadSpeedCounter, nextWriteSpeedCounter, total));
            }
            catch
            {
                // Any failure gives zeros, including counters left null by a failed Initialize.
                return "0;0;0";
            }
        }

        /// <summary>
        /// Reads the total counters afresh instead of the history, which also moves the reference
        /// point for the next GetSample. Unlike GetSample, a counter failure here is not caught.
        /// Returns "0;0;0" when Initialize built no per-disk keys.
        /// </summary>
        public override object GetLatestSample()
        {
            if (m_SamplesReadSpeed.Count == 0)
            {
                return "0;0;0";
            }

            UInt64 nextReadSpeedCounter = (UInt64)m_TotalReadSpeedCounter.NextValue();
            UInt64 nextWriteSpeedCounter = (UInt64)m_TotalWriteSpeedCounter.NextValue();
            UInt64 total = nextReadSpeedCounter + nextWriteSpeedCounter;

            return String.Format(String.Format("{0};{1};{2}", nextReadSpeedCounter, nextWriteSpeedCounter, total));
        }

        public override object GetAdvancedInfo()
        {
            StringBuilder s = new StringBuilder();
            foreach (var item in m_ListOfDrives)
            {
                try
                {
                    // Each record is "name;free;size;avgRead;avgWrite;queue", and the failure
                    // record keeps that six-field shape.
                    s.AppendFormat("{0};{1};{2};", item.Name, item.TotalFreeSpace, item.TotalSize);
                    var averageDisk = GetAverageDisk(item.Name);
                    s.Append(averageDisk + "|");
                }
                catch
                {
                    s.AppendFormat("{0};0;0;0;0;0|", item.Name);
                }
            }

            if (s.Length > 0)
            {
                // Drops the trailing "|" after the last drive.
                s = s.Remove(s.Length - 1, 1);
            }
            return s.ToString();
        }

        public string GetAverageDisk(String name)
        {
            try
            {
                var finalInstanceName = new string((name.Where(c => char.IsLetter(c)).ToArray()));
                // The queue length is read live and rounded to six decimals, while the speeds are
                // history averages. An unknown key throws and gives "0;0;0".
                var averageQueueTime = m_QueueLengthCounters[finalInstanceName].NextValue();
                averageQueueTime = (float)Math.Round(averageQueueTime, 6);

                UInt64 averageReadSpeed = 0;
                UInt64 averageWriteSpeed = 0;
                lock (m_LockObj)
                {
                    averageReadSpeed = AverageOfUInt64List(m_SamplesReadSpeed[finalInstanceName]);
                    averageWriteSpeed = AverageOfUInt64List(m_SamplesWriteSpeed[finalInstanceName]);
                }

                return String.Format("{0};{1};{2}", averageReadSpeed, averageWriteSpeed, averageQueueTime);
            }
            catch
            {
                return "0;0;0";
            }
        }
    }
}
