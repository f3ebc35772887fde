/*
 * Reports processor load as a singleton: GetInstance creates it once and runs Initialize, which
 * opens two "_Total" processor counters. Each GetSample reads a percentage, stores it in the
 * shared history under the base class lock and returns it. GetAdvancedInfo returns the average of
 * that history.
 */
using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Processor use in percent, read from the utility counter and, when it is missing or its read throws, from 100
    /// minus idle time.
    /// </summary>
    public class WindowsCpuHelper : ResourcesHelper
    {
        static WindowsCpuHelper s_Instance;

        System.Diagnostics.PerformanceCounter m_CpuIdleCounter;
        System.Diagnostics.PerformanceCounter m_CpuUtilityCounter;

        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new WindowsCpuHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        /// <summary>
        /// Both counters are built in one try. A throw on the first leaves both null, and a throw
        /// on the second leaves only the idle counter, which GetSample then uses. Failures are
        /// swallowed.
        /// </summary>
        public void Initialize()
        {
            try
            {
                m_CpuIdleCounter = new System.Diagnostics.PerformanceCounter("Processor Information", "% Idle Time", "_Total");
                m_CpuUtilityCounter = new System.Diagnostics.PerformanceCounter("Processor Information", "% Processor Utility", "_Total");
            }
            catch
            {
            }
        }

        public override object GetSample()
        {
            // Stays 0 when neither counter was created.
            float cpuUsage = 0;

            if(m_CpuUtilityCounter != null)
            {
                try
                {
                    cpuUsage = m_CpuUtilityCounter.NextValue();
                }
                catch
                {
                    // -1 marks a failed read so that the idle counter is tried next.
                    cpuUsage = -1;
                }
            }

            if(m_CpuIdleCounter != null && (cpuUsage == -1 || m_CpuUtilityCounter == null))
            {
                try
                {
                    cpuUsage = 100 - m_CpuIdleCounter.NextValue();
                }
                catch
                {
                    cpuUsage = -1;
                }
            }

            lock (m_LockObj)
            {
                // A -1 from failed reads is stored as 0. The float is rounded to the nearest whole
                // number, e.g. 27.5 becomes 28.
                AddSampleToList(m_ListOfSamples, Convert.ToUInt64(Math.Max(cpuUsage, 0f)));
            }

            // The caller gets the unrounded value, which is still -1 when every attempted read
            // failed.
            return cpuUsage;
        }

        public override object GetAdvancedInfo()
        {
            ulong averageBitrate = 0;
            lock (m_LockObj)
            {
                averageBitrate = AverageOfUInt64List(m_ListOfSamples);
            }

            return averageBitrate;
        }
    }
}
