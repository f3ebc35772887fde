/*
 * Base for properties that records when they were last updated and sets a lock-guarded flag that
 * asks for the reported value to be sent again.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.Properties
{
    public class BaseProperty
    {
        protected bool m_ForceUpdateReported = false;
        protected DateTime LastUpdated { get; set; } = DateTime.MinValue;

        public void RequestUpdateReported()
        {
            lock (m_Lock)
            {
                m_ForceUpdateReported = true;
            }
        }
        protected object m_Lock = new object();
    }
}
