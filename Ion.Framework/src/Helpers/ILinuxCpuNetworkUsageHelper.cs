using System;
using System.Collections.Generic;
using System.Text;

namespace Ion.Framework.Helpers
{
    public interface ILinuxCpuNetworkUsageHelper : IDisposable
    {
        bool IsSingleProcess { get; set; }

        Dictionary<string, INetworkInterface> NetIfList
        {
            get;
            set;
        }

        /// <summary>
        /// Toggle monitoring.
        /// </summary>
        bool SuspendMonitoringCpuUsage { get; set; }

        /// <summary>
        /// Get the last measured CPU usage in percent
        /// </summary>
        double CurrentCpuUsage { get; }

        bool ThreadProfiling { get; set; }

        int ThreadProfilingPeriod { get; set; }

        /// <summary>
        /// Get all the CPU samples from a period.
        /// </summary>
        List<double> GetCpuSamples(int period);

        /// <summary>
        /// Start reports success as a bool. Stop returns nothing.
        /// </summary>
        bool Start();
        void Stop();
        /// <summary>
        /// The Print methods append to a StringBuilder the caller passes in, so several reports can
        /// share one buffer.
        /// </summary>
        void PrintCpuUsageSamples(StringBuilder sb);
        void PrintTxMulticastSamples(StringBuilder sb);
        void PrintRxMulticastSamples(StringBuilder sb);
    }
}
