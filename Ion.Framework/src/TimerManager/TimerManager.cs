namespace Ion.Framework.TimerManager
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;

    /// <summary>
    /// Runs the scheduled IonTimers: one managed thread waits for the earliest due timer and
    /// calls its expiration handlers. A timer is scheduled at most once; scheduling it again
    /// moves its due time.
    /// </summary>
    public class TimerManager : IDisposable
    {
        private static TimerManager s_Instance;
        private static readonly object s_InstanceLock = new object();

        private readonly object m_LockObj = new object();
        private readonly Dictionary<Guid, TimerInfo> m_Timers = new Dictionary<Guid, TimerInfo>();
        private readonly AutoResetEvent m_Changed = new AutoResetEvent(false);
        private int m_ThreadId = -1;
        private volatile bool m_Running;

        private TimerManager()
        {
            m_Running = true;
            m_ThreadId = ThreadManager.GetInstance().CreateThread("TimerManager", new ThreadStart(TimerThread), true,
                (threadId, e) => e is ThreadAbortException || !m_Running);
        }

        /// <summary>
        /// The single timer manager, started on first use.
        /// </summary>
        public static TimerManager GetInstance()
        {
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new TimerManager();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Has the timer expire dueTime milliseconds from now. Returns false for a negative time.
        /// </summary>
        public bool ScheduleTask(IonTimer timer, int dueTime)
        {
            return ScheduleTask(timer, dueTime, 0);
        }

        /// <summary>
        /// Has the timer expire dueTime milliseconds from now, then every period milliseconds
        /// (period 0: once). Returns false for a negative time.
        /// </summary>
        public bool ScheduleTask(IonTimer timer, int dueTime, int period)
        {
            if (timer == null)
                throw new ArgumentNullException("timer");
            if (dueTime < 0 || period < 0 || !m_Running)
                return false;

            lock (m_LockObj)
            {
                m_Timers[timer.Id] = new TimerInfo(timer, dueTime, period);
            }
            m_Changed.Set();
            return true;
        }

        /// <summary>
        /// Forgets the timer; returns false when it was not scheduled.
        /// </summary>
        public bool CancelTask(IonTimer timer)
        {
            if (timer == null)
                return false;

            bool removed;
            lock (m_LockObj)
            {
                removed = m_Timers.Remove(timer.Id);
            }
            m_Changed.Set();
            return removed;
        }

        private void TimerThread()
        {
            while (m_Running)
            {
                List<TimerInfo> expired = new List<TimerInfo>();
                int wait = Timeout.Infinite;
                lock (m_LockObj)
                {
                    int now = Environment.TickCount;
                    foreach (TimerInfo info in new List<TimerInfo>(m_Timers.Values))
                    {
                        // Tick counts wrap, so times are compared by difference.
                        int remaining = unchecked(info.ExpirationTime - now);
                        if (remaining <= 0)
                        {
                            expired.Add(info);
                            m_Timers.Remove(info.Timer.Id);
                            // A periodic timer is due again one period on; a handler that
                            // cancels it removes this next expiration.
                            if (info.Period > 0)
                            {
                                m_Timers[info.Timer.Id] = new TimerInfo(info.Timer, info.Period, info.Period);
                                if (wait == Timeout.Infinite || info.Period < wait)
                                    wait = info.Period;
                            }
                        }
                        else if (wait == Timeout.Infinite || remaining < wait)
                        {
                            wait = remaining;
                        }
                    }
                }

                foreach (TimerInfo info in expired)
                {
                    try
                    {
                        info.Timer.OnExpired(new TimerEventArgs(info.Timer));
                    }
                    catch (Exception ex)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, "Timer " + info.Timer.DisplayName + " handler failed", ex);
                    }
                }

                if (expired.Count == 0)
                {
                    m_Changed.WaitOne(wait);
                }
            }
        }

        public void Dispose()
        {
            m_Running = false;
            m_Changed.Set();
            ThreadManager.GetInstance().StopThread(m_ThreadId, 2000);
            lock (s_InstanceLock)
            {
                if (s_Instance == this)
                    s_Instance = null;
            }
        }
    }
}
