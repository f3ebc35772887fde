/*
 * Reports memory use as the percentage that is not free, taken from IonPerformanceCounter.
 * GetAdvancedInfo pairs the total physical memory, read once at initialization, with the average
 * of the stored samples.
 */
using Ion.Framework.Logging;
using System;

namespace Ion.Framework.Helpers
{
    public class LinuxMemoryHelper : ResourcesHelper
    {
        //---Attributes---
        private static LinuxMemoryHelper s_Instance = null;

        private UInt64 m_TotalMemory = 0;

        //---Functions---
        //-Constructor-
        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new LinuxMemoryHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        public void Initialize()
        {
            try
            {
                m_TotalMemory = (UInt64)IonPerformanceCounter.TotalPhysicalMemory;
            }
            catch
            {
                // A failure while reading the total leaves it at 0, and that 0 is then reported as
                // the first field of GetAdvancedInfo.
                m_TotalMemory = 0;
            }
        }

        public override object GetSample()
        {
            try
            {
                // Example: 35 percent free gives a sample of 65.
                UInt64 forSample = (100 - (UInt64)IonPerformanceCounter.MemFreePercent);

                lock (m_LockObj)
                {
                    AddSampleToList(m_ListOfSamples, forSample);
                }

                return forSample;
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return 0;
            }
        }

        public override object GetAdvancedInfo()
        {
            object average = 0;
            lock (m_LockObj)
            {
                average = AverageOfUInt64List(m_ListOfSamples);
            }
            // The result is "total;average"; a total of 4000 and an average of 65 give "4000;65".
            return String.Format("{0};{1}", m_TotalMemory, average);
        }
    }
}
