/*
 * Reports memory use in percent as a singleton. Initialize reads total physical memory once. Each
 * GetSample stores 100 minus the free percentage in the shared history. GetAdvancedInfo returns
 * the total together with the history average.
 */
using System;

namespace Ion.Framework.Helpers
{
    public class WindowsMemoryHelper : ResourcesHelper
    {
        static WindowsMemoryHelper s_Instance;
        UInt64 m_TotalMemory;

        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new WindowsMemoryHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        public void Initialize()
        {
            try
            {
                m_TotalMemory = Convert.ToUInt64(IonPerformanceCounter.TotalPhysicalMemory);
            }
            catch
            {
                // A failed read makes GetAdvancedInfo report a total of 0.
                m_TotalMemory = 0;
            }
        }

        public override object GetSample()
        {
            UInt64 currentMemoryUsed = 0;

            try
            {
                // The free percentage is cast to ulong before subtracting. If the read throws, 0
                // is recorded and returned.
                currentMemoryUsed = 100 - (ulong)IonPerformanceCounter.MemFreePercent;
            }
            catch
            {

            }

            lock (m_LockObj)
            {
                AddSampleToList(m_ListOfSamples, currentMemoryUsed);
            }

            return currentMemoryUsed;
        }

        public override object GetAdvancedInfo()
        {
            UInt64 averageBitrate = 0;
            lock (m_LockObj)
            {
                averageBitrate = AverageOfUInt64List(m_ListOfSamples);
            }

            // Returned as "total;average".
            return String.Format("{0};{1}", m_TotalMemory, averageBitrate);
        }
    }
}
