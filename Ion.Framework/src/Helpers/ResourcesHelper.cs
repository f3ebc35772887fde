using System;
using System.Collections.Generic;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Base of the CPU, GPU, memory, network and storage samplers: keeps the last samples of a
    /// resource for averaging. Derived classes take a sample in GetSample and add it with
    /// AddSampleToList under m_LockObj.
    /// </summary>
    public abstract class ResourcesHelper : IStatisticResources
    {
        /// <summary>
        /// Number of samples kept per list; the oldest is dropped when a new one is added.
        /// </summary>
        protected const int c_MaxSamples = 60;

        /// <summary>
        /// Guards the sample lists.
        /// </summary>
        protected readonly object m_LockObj = new object();

        /// <summary>
        /// The samples of the resource, oldest first.
        /// </summary>
        protected List<UInt64> m_ListOfSamples = new List<UInt64>();

        public abstract object GetSample();

        /// <summary>
        /// Returns the newest sample of m_ListOfSamples, or 0 when there is none.
        /// </summary>
        public virtual object GetLatestSample()
        {
            lock (m_LockObj)
            {
                if (m_ListOfSamples.Count == 0)
                    return (UInt64)0;
                return m_ListOfSamples[m_ListOfSamples.Count - 1];
            }
        }

        /// <summary>
        /// Returns the samples of m_ListOfSamples, oldest first, separated by ';'.
        /// </summary>
        public virtual string GetFormattedSampleList()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_LockObj)
            {
                foreach (UInt64 sample in m_ListOfSamples)
                {
                    if (sb.Length > 0)
                        sb.Append(';');
                    sb.Append(sample);
                }
            }
            return sb.ToString();
        }

        public virtual void ResetSampling()
        {
            lock (m_LockObj)
            {
                m_ListOfSamples.Clear();
            }
        }

        /// <summary>
        /// Returns the average of m_ListOfSamples.
        /// </summary>
        public virtual object GetAdvancedInfo()
        {
            lock (m_LockObj)
            {
                return AverageOfUInt64List(m_ListOfSamples);
            }
        }

        /// <summary>
        /// Nothing to refresh by default.
        /// </summary>
        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Appends a sample, dropping the oldest ones beyond c_MaxSamples. Callers hold m_LockObj.
        /// </summary>
        protected void AddSampleToList(List<UInt64> list, UInt64 sample)
        {
            list.Add(sample);
            while (list.Count > c_MaxSamples)
            {
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// Integer average of the list; 0 for an empty list. Callers hold m_LockObj.
        /// </summary>
        protected UInt64 AverageOfUInt64List(List<UInt64> list)
        {
            if (list == null || list.Count == 0)
                return 0;

            decimal sum = 0;
            foreach (UInt64 value in list)
            {
                sum += value;
            }
            return (UInt64)(sum / list.Count);
        }
    }
}
