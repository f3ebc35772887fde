/*
 * Reports GPU load by reading a percentage from /sys/kernel/gpu/gpu_busy on each sample. The
 * values are stored under m_LockObj and averaged in GetAdvancedInfo.
 */
using System;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    public class LinuxGpuHelper : ResourcesHelper
    {
        //---Attributes---
        private static LinuxGpuHelper s_Instance = null;

        private System.IO.FileInfo m_GpuFile;

        //---Functions---
        //-Constructor-
        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new LinuxGpuHelper();
                // When Initialize fails, the singleton is dropped and null is returned, so callers
                // must check the result; the next call tries again.
                if (!s_Instance.Initialize())
                {
                    s_Instance = null;
                }
            }

            return s_Instance;
        }

        public bool Initialize()
        {
            try
            {
                m_GpuFile = new System.IO.FileInfo("/sys/kernel/gpu/gpu_busy");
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
                // The whole file is read and every '%' removed before conversion, so "37%"
                // followed by a newline yields 37, because the integer parse accepts surrounding
                // white space.
                forSample = Convert.ToUInt64(System.IO.File.ReadAllText(m_GpuFile.FullName).Replace("%", ""));
                lock (m_LockObj)
                {
                    AddSampleToList(m_ListOfSamples, forSample);
                }
            }
            catch (Exception e)
            {
                // A read or parse failure returns 0 without adding a sample, so failed reads do
                // not pull the stored average down.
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
