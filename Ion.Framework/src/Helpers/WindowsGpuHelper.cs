/*
 * Reports GPU load in whole percent as a singleton. Initialize builds one "Utilization Percentage"
 * counter per "GPU Engine" instance whose name ends in "_3D" or "_VideoDecode". If that setup
 * throws, it loads the unmanaged helper and uses a GpuPerf node reader instead. GetSample sums
 * each engine group, clamps each sum to 0–100 and keeps the higher one; on the fallback path it
 * takes the highest of six node values. The result goes into the shared history, which
 * GetAdvancedInfo averages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;

namespace Ion.Framework.Helpers
{
    public class WindowsGpuHelper : ResourcesHelper
    {
        static WindowsGpuHelper s_Instance;

        PerformanceCounterCategory m_GpuCategory;
        GpuPerf m_GpuUsage;
        /// <summary>
        /// Filled once by Initialize, so engine instances that appear later are not added.
        /// </summary>
        List<PerformanceCounter> m_Gpu3DCounters;
        List<PerformanceCounter> m_GpuVideoDecodeCounters;
        String[] m_GpuEngineNames;

        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new WindowsGpuHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        public void Initialize()
        {
            try
            {
                m_Gpu3DCounters = new List<PerformanceCounter>();
                m_GpuVideoDecodeCounters = new List<PerformanceCounter>();
                m_GpuCategory = new PerformanceCounterCategory("GPU Engine");
                m_GpuEngineNames = m_GpuCategory.GetInstanceNames();

                if (m_GpuEngineNames != null)
                {
                    foreach (String item in m_GpuEngineNames)
                    {
                        if (item.EndsWith("_3D"))
                        {
                            PerformanceCounter counter = new PerformanceCounter()
                            {
                                CategoryName = "GPU Engine",
                                InstanceName = item,
                                CounterName = "Utilization Percentage",
                            };

                            m_Gpu3DCounters.Add(counter);
                        }
                        else if (item.EndsWith("_VideoDecode"))
                        {
                            PerformanceCounter counter = new PerformanceCounter()
                            {
                                CategoryName = "GPU Engine",
                                InstanceName = item,
                                CounterName = "Utilization Percentage",
                            };

                            m_GpuVideoDecodeCounters.Add(counter);
                        }
                    }
                }
            }
            catch
            {
                // Runs only when the counter setup throws. The lists were created first, so they
                // exist and may be partly filled; GetSample still prefers them when both are
                // non-empty.
                VelmeRioHelper.InstallUnmanaged();
                m_GpuUsage = new GpuPerf();
            }
        }

        public override object GetSample()
        {
            UInt64 realUsage = 0;
            // The counter path needs at least one counter in each group. Otherwise the GpuPerf
            // path runs, and if no GpuPerf exists the sample is 0.
            if (m_Gpu3DCounters.Count > 0 && m_GpuVideoDecodeCounters.Count > 0)
            {
                float totalGPU3DUsage = 0;
                float totalGPUVideoDecodeUsage = 0;

                try
                {
                    foreach (PerformanceCounter item in m_Gpu3DCounters)
                    {
                        try
                        {
                            // Instance values are added up. For example, three 3D instances at 30,
                            // 50 and 40 sum to 120, which is clamped below to 100.
                            totalGPU3DUsage += item.NextValue();
                        }
                        catch
                        {
                            // An engine instance whose process has exited adds nothing.
                        }
                    }

                    foreach (PerformanceCounter item in m_GpuVideoDecodeCounters)
                    {
                        try
                        {
                            totalGPUVideoDecodeUsage += item.NextValue();
                        }
                        catch
                        {
                            // An engine instance whose process has exited adds nothing.
                        }
                    }
                }
                catch
                {
                    // Only errors outside the per-counter reads reach here. The -1 values are
                    // clamped to 0 below.
                    totalGPU3DUsage = -1;
                    totalGPUVideoDecodeUsage = -1;
                }


                totalGPU3DUsage = Math.Max(0, totalGPU3DUsage);
                totalGPU3DUsage = Math.Min(totalGPU3DUsage, 100);

                totalGPUVideoDecodeUsage = Math.Max(0, totalGPUVideoDecodeUsage);
                totalGPUVideoDecodeUsage = Math.Min(totalGPUVideoDecodeUsage, 100);

                // The higher group wins and the cast drops the fraction, e.g. 3D at 57.9 and
                // decode at 12 give 57.
                realUsage = (UInt64)Math.Max(totalGPU3DUsage, totalGPUVideoDecodeUsage);
            }
            else if (m_GpuUsage != null)
            {
                // Node indexes 0 to 5 are read.
                float[] gpuUsage = new float[6];
                try
                {
                    for (int i = 0; i < gpuUsage.Length; ++i)
                    {
                        gpuUsage[i] = m_GpuUsage.GpuNodeUsageNextValue(i);
                    }
                }
                catch
                {
                    // One failing node discards all six readings, so the sample becomes 0.
                    for (int i = 0; i < gpuUsage.Length; ++i)
                    {
                        gpuUsage[i] = -1;
                    }
                }

                for (int i = 0; i < gpuUsage.Length; ++i)
                {
                    if (gpuUsage[i] < 0)
                    {
                        gpuUsage[i] = 0;
                    }

                    if (gpuUsage[i] > 100)
                    {
                        gpuUsage[i] = 100;
                    }
                }

                realUsage = 0;
                foreach (var item in gpuUsage)
                {
                    // Math.Max compares as float here and the cast truncates, so nodes at 37.8 and
                    // 12 give 37.
                    realUsage = (UInt64)Math.Max(realUsage, item);
                }
            }

            lock (m_LockObj)
            {
                AddSampleToList(m_ListOfSamples, realUsage);
            }

            return realUsage;
        }

        public override object GetAdvancedInfo()
        {
            UInt64 averageBitrate = 0;
            lock (m_LockObj)
            {
                averageBitrate = AverageOfUInt64List(m_ListOfSamples);
            }

            return averageBitrate;
        }
    }
}
