/*
 * Wraps a native GPU usage counter. The constructor creates one native instance, the two query
 * methods read the next usage value from it, and Dispose or the finalizer deletes it and clears
 * the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
    public class GpuPerf : IDisposable
    {
        /// <summary>
        /// Native counter handle; IntPtr.Zero after Dispose.
        /// </summary>
        private IntPtr m_GpuPerfCounter = IntPtr.Zero;

        public GpuPerf()
        {
            m_GpuPerfCounter = GpuPerfCounterCreateInstance();
        }

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern IntPtr GpuPerfCounterCreateInstance();

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void GpuPerfCounterDeleteInstance(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern double GpuPerfCounterGpuUsageNextValue(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern double GpuPerfCounterGpuNodeUsageNextValue(IntPtr device, Int32 nodeId);

        ~GpuPerf()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The zero check lets Dispose run again, for example from the finalizer, without
            // deleting twice.
            if (m_GpuPerfCounter != IntPtr.Zero)
            {
                GpuPerfCounterDeleteInstance(m_GpuPerfCounter);
                m_GpuPerfCounter = IntPtr.Zero;
            }
        }

        public float GpuUsageNextValue()
        {
            // The native double is narrowed to float.
            return (float)GpuPerfCounterGpuUsageNextValue(m_GpuPerfCounter);
        }

        public float GpuNodeUsageNextValue(Int32 nodeId)
        {
            return (float)GpuPerfCounterGpuNodeUsageNextValue(m_GpuPerfCounter, nodeId);
        }

    }
}
