using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Synchronization of a managed thread: StopThread sets its ManualResetEvent, so a thread
    /// loop that sleeps on it wakes up at once when it is asked to stop.
    /// </summary>
    public class ThreadSyncInfo
    {
        private readonly ManualResetEvent m_ManualResetEvent = new ManualResetEvent(false);

        public ManualResetEvent ManualResetEvent
        {
            get { return m_ManualResetEvent; }
        }
    }
}
