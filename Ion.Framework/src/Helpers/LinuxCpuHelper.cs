/*
 * Produces a CPU figure for the resource statistics from /proc/stat. A lazily created single
 * instance builds a LinuxStatParserCpu over that file; each GetSample call has the parser reread
 * it, turns the two differences it reports into a whole percentage and stores that value under
 * m_LockObj. GetAdvancedInfo averages the stored samples. Initialize must run before GetSample,
 * and GetInstance makes sure it does.
 */
using Ion.Framework.Logging;
using System;
using System.IO;

namespace Ion.Framework.Helpers
{
    public class LinuxCpuHelper : ResourcesHelper
    {
        //---Attributes---
        private static LinuxCpuHelper s_Instance = null;

        private ILinuxCpuNetworkUsageHelper m_CpuNetUsageHelper;

        private FileInfo m_CpuFile;

        private LinuxStatParserCpu m_CpuParser;

        //---Functions---
        //-Constructor-
        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                // The result of Initialize is not checked, so the instance is returned even when
                // setup failed; GetSample then fails inside its try block, logs the error and
                // returns 0.
                s_Instance = new LinuxCpuHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        public bool Initialize()
        {
            try
            {
                m_CpuFile = new FileInfo("/proc/stat");
                m_CpuParser = new LinuxStatParserCpu(m_CpuFile);

                m_CpuNetUsageHelper = LinuxCpuNetworkUsageHelper.GetInstance();
                return true;
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return false;
            }
        }

        public override object GetSample()
        {
            UInt64 forSample = 0;
            try
            {
                // When the parser cannot process the file or totalDiff is 0, forSample stays 0,
                // and that 0 is still added to the sample list.
                if (m_CpuParser.ProcessStatsFromFile())
                {
                    int idledurationDiff = 0;
                    int totalDiff = 0;
                    m_CpuParser.GetUsage(ref idledurationDiff, ref totalDiff);

                    if (totalDiff != 0)
                    {
                        double cpu = ((double)idledurationDiff / totalDiff);
                        // Example: idledurationDiff 30 and totalDiff 120 give 0.25, so 25.
                        // Convert.ToUInt64 rounds the two-decimal value to a whole number, with
                        // halves going to the even number, so 24.5 gives 24.
                        forSample = Convert.ToUInt64(Math.Round(cpu * 100, 2));
                    }
                }

                lock (m_LockObj)
                {
                    AddSampleToList(m_ListOfSamples, forSample);
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
            }
            return forSample;
        }

        public override object GetAdvancedInfo()
        {
            object average = 0;
            lock (m_LockObj)
            {
                average = AverageOfUInt64List(m_ListOfSamples);
            }
            return average;
        }
    }
}
