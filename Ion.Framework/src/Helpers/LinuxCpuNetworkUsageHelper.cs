/*
 * Keeps rolling histories of CPU usage and multicast packet rates. GetInstance creates one helper
 * and starts SampleThread through ThreadManager; the thread wakes every second until the stop
 * event is set. On each wake it reads CPU usage through the stat parser, unless that is suspended,
 * and reads the IpExt multicast counters, turning the change since the previous read into a
 * per-second rate. The three sample lists and the running flag are shared with callers under
 * m_LockObj. Each list is trimmed to its newest 300 entries. Dispose stops the thread and clears
 * the instance, so a later GetInstance builds a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Samples the CPU usage (/proc/stat) and the multicast packet rates (IpExt InMcastPkts and
    /// OutMcastPkts of /proc/net/netstat) once a second on a managed thread, keeping the last
    /// samples of each.
    /// </summary>
    public class LinuxCpuNetworkUsageHelper : ILinuxCpuNetworkUsageHelper
    {
        #region Constants
        private const int c_SamplePeriodMs = 1000;
        /// <summary>
        /// At the one-second period, 300 samples cover the last five minutes.
        /// </summary>
        private const int c_MaxSamples = 300;
        private const string c_StatFile = "/proc/stat";
        private const string c_NetstatFile = "/proc/net/netstat";
        #endregion

        #region Members
        private static LinuxCpuNetworkUsageHelper s_Instance;
        private static readonly object s_InstanceLock = new object();

        private readonly object m_LockObj = new object();
        private readonly LinuxStatParserCpu m_CpuParser = new LinuxStatParserCpu(new FileInfo(c_StatFile));
        private readonly List<double> m_CpuSamples = new List<double>();
        private readonly List<UInt64> m_TxMulticastSamples = new List<UInt64>();
        private readonly List<UInt64> m_RxMulticastSamples = new List<UInt64>();
        private readonly ManualResetEvent m_StopEvent = new ManualResetEvent(false);
        private Dictionary<string, INetworkInterface> m_NetIfList = new Dictionary<string, INetworkInterface>();
        /// <summary>
        /// Counter values from the previous read. Rates are differences from these and are valid
        /// only after m_HasMcastBaseline is set.
        /// </summary>
        private UInt64 m_LastInMcast;
        private UInt64 m_LastOutMcast;
        /// <summary>
        /// Stays false until the first successful read, so that read only sets the baseline and
        /// adds no sample.
        /// </summary>
        private bool m_HasMcastBaseline;
        /// <summary>
        /// Written by the sampling thread without taking the lock; readers see the latest completed
        /// value.
        /// </summary>
        private double m_CurrentCpuUsage;
        private bool m_IsSingleProcess;
        private bool m_SuspendMonitoringCpuUsage;
        private bool m_ThreadProfiling;
        private int m_ThreadProfilingPeriod = 60;
        /// <summary>
        /// -1 means no sampling thread exists.
        /// </summary>
        private int m_ThreadId = -1;
        private bool m_Running;
        #endregion

        private LinuxCpuNetworkUsageHelper()
        {
        }

        /// <summary>
        /// Returns the single helper, started on first use.
        /// </summary>
        public static ILinuxCpuNetworkUsageHelper GetInstance()
        {
            // The lock makes concurrent first calls create and start exactly one helper.
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new LinuxCpuNetworkUsageHelper();
                    s_Instance.Start();
                }
                return s_Instance;
            }
        }

        #region Properties
        public bool IsSingleProcess
        {
            get { return m_IsSingleProcess; }
            set { m_IsSingleProcess = value; }
        }

        public Dictionary<string, INetworkInterface> NetIfList
        {
            get { return m_NetIfList; }
            // A null value becomes an empty dictionary, so the getter never returns null.
            set { m_NetIfList = value ?? new Dictionary<string, INetworkInterface>(); }
        }

        public bool SuspendMonitoringCpuUsage
        {
            get { return m_SuspendMonitoringCpuUsage; }
            set { m_SuspendMonitoringCpuUsage = value; }
        }

        public double CurrentCpuUsage
        {
            get { return m_CurrentCpuUsage; }
        }

        public bool ThreadProfiling
        {
            get { return m_ThreadProfiling; }
            set { m_ThreadProfiling = value; }
        }

        public int ThreadProfilingPeriod
        {
            get { return m_ThreadProfilingPeriod; }
            set { m_ThreadProfilingPeriod = value; }
        }
        #endregion

        /// <summary>
        /// Returns the CPU samples (percent) of the last period seconds, oldest first.
        /// </summary>
        public List<double> GetCpuSamples(int period)
        {
            lock (m_LockObj)
            {
                // Clamps to the samples on hand. For example, a period of 60 with 20 samples gives
                // a count of 20 (all of them), and a negative period gives an empty list. GetRange
                // returns a copy, so callers never hold the live list.
                int count = Math.Max(0, Math.Min(period, m_CpuSamples.Count));
                return m_CpuSamples.GetRange(m_CpuSamples.Count - count, count);
            }
        }

        public bool Start()
        {
            lock (m_LockObj)
            {
                // A second Start while already running returns true without creating another
                // thread.
                if (m_Running)
                    return true;
                m_Running = true;
                // Clears an earlier Stop's signal; without this a restarted thread's wait would
                // end at once.
                m_StopEvent.Reset();
            }
            m_ThreadId = ThreadManager.GetInstance().CreateThread("CpuNetworkUsage", new ThreadStart(SampleThread), true, ThreadStopHandler);
            // False when ThreadManager reports -1, though m_Running stays true.
            return m_ThreadId != -1;
        }

        public void Stop()
        {
            lock (m_LockObj)
            {
                if (!m_Running)
                    return;
                m_Running = false;
            }
            // Setting the event first ends SampleThread's wait loop before ThreadManager is asked
            // to stop the thread.
            m_StopEvent.Set();
            ThreadManager.GetInstance().StopThread(m_ThreadId, 2000);
            m_ThreadId = -1;
        }

        public void PrintCpuUsageSamples(StringBuilder sb)
        {
            lock (m_LockObj)
            {
                sb.AppendLine("CPU usage (%): " + string.Join(";", m_CpuSamples.ConvertAll(s => s.ToString("0.##"))));
            }
        }

        public void PrintTxMulticastSamples(StringBuilder sb)
        {
            lock (m_LockObj)
            {
                sb.AppendLine("Tx multicast (packets/s): " + string.Join(";", m_TxMulticastSamples));
            }
        }

        public void PrintRxMulticastSamples(StringBuilder sb)
        {
            lock (m_LockObj)
            {
                sb.AppendLine("Rx multicast (packets/s): " + string.Join(";", m_RxMulticastSamples));
            }
        }

        public void Dispose()
        {
            Stop();
            lock (s_InstanceLock)
            {
                if (s_Instance == this)
                    s_Instance = null;
            }
        }

        #region Sampling
        private bool ThreadStopHandler(int threadId, Exception e)
        {
            // True for an abort, or for any exception raised after Stop has cleared m_Running.
            return e is ThreadAbortException || !m_Running;
        }

        private void SampleThread()
        {
            // WaitOne returns true only when the stop event is set, which ends the loop; a timeout
            // after one second runs one sampling pass.
            while (!m_StopEvent.WaitOne(c_SamplePeriodMs))
            {
                if (!m_SuspendMonitoringCpuUsage && m_CpuParser.ProcessStatsFromFile())
                {
                    int used = 0;
                    int total = 0;
                    m_CpuParser.GetUsage(ref used, ref total);
                    // A zero total would divide by zero, so that pass adds no CPU sample.
                    if (total != 0)
                    {
                        // For example, 25 used out of 200 total gives 12.5 percent.
                        m_CurrentCpuUsage = 100.0 * used / total;
                        lock (m_LockObj)
                        {
                            Add(m_CpuSamples, m_CurrentCpuUsage);
                        }
                    }
                }

                UInt64 inMcast;
                UInt64 outMcast;
                if (ReadMulticastCounters(out inMcast, out outMcast))
                {
                    // A counter that went down, for instance after a reset, yields no sample for
                    // this pass; the baseline is still moved to the new values below. For example,
                    // 1000 followed by 1150 gives 150 packets per second.
                    if (m_HasMcastBaseline && inMcast >= m_LastInMcast && outMcast >= m_LastOutMcast)
                    {
                        lock (m_LockObj)
                        {
                            Add(m_RxMulticastSamples, (inMcast - m_LastInMcast) * 1000 / c_SamplePeriodMs);
                            Add(m_TxMulticastSamples, (outMcast - m_LastOutMcast) * 1000 / c_SamplePeriodMs);
                        }
                    }
                    m_LastInMcast = inMcast;
                    m_LastOutMcast = outMcast;
                    m_HasMcastBaseline = true;
                }
            }
        }

        private static void Add<T>(List<T> list, T sample)
        {
            list.Add(sample);
            // Drops the oldest entries so the list keeps the newest 300 in arrival order.
            while (list.Count > c_MaxSamples)
            {
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// /proc/net/netstat holds pairs of lines: "IpExt: name name ..." then "IpExt: value value ...".
        /// </summary>
        private static bool ReadMulticastCounters(out UInt64 inMcast, out UInt64 outMcast)
        {
            inMcast = 0;
            outMcast = 0;
            try
            {
                string[] lines = File.ReadAllLines(c_NetstatFile);
                // Stopping one line early guarantees that each header line has a following value
                // line.
                for (int i = 0; i + 1 < lines.Length; i++)
                {
                    if (!lines[i].StartsWith("IpExt:") || !lines[i + 1].StartsWith("IpExt:"))
                        continue;

                    string[] names = lines[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] values = lines[i + 1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int inIndex = Array.IndexOf(names, "InMcastPkts");
                    int outIndex = Array.IndexOf(names, "OutMcastPkts");
                    // Only the first IpExt pair is examined: if it lacks either name or has too
                    // few values, the read fails without looking further.
                    if (inIndex < 0 || outIndex < 0 || inIndex >= values.Length || outIndex >= values.Length)
                        return false;
                    return UInt64.TryParse(values[inIndex], out inMcast) && UInt64.TryParse(values[outIndex], out outMcast);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            // Read errors also end here, so that pass adds no multicast sample and keeps the old
            // baseline.
            return false;
        }
        #endregion
    }
}
