namespace Ion.Framework.TimerManager
{
    using System;

    /// <summary>
    /// A handle to a scheduled timer.
    /// </summary>
    /// <remarks>
    /// The <see cref="IonTimer"/> class encapsulates a handle to a timer created by <see cref="TimerManager"/> class.
    /// </remarks>
    public class IonTimer 
    {
        private Guid m_Id;
        private string m_DisplayName;

        /// <summary>
        /// Initializes a new <see cref="IonTimer"/> instance.
        /// </summary>
        /// <param name="displayName">Display name of the timer.</param>
        public IonTimer(string displayName)
        {
            // Each handle gets a fresh Guid, so two timers with the same display name are still
            // distinct.
            m_Id = Guid.NewGuid(); 
            // A null name becomes an empty string, so DisplayName never returns null.
            m_DisplayName = displayName != null ? displayName : String.Empty;
        }

        /// <summary>
        /// Enables other objects to receive notification when this timer expires.
        /// </summary>
        public event ExpiredTimerHandler ExpirationCallback;

        /// <summary>
        /// Gets the unique identifier for this timer.
        /// </summary>
        /// <value>
        /// The unique identifier for this timer instance.
        /// </value>
        /// <remarks>
        /// Guids are used as unique identifiers.
        /// </remarks>
        public Guid Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Gets the set name for this timer (as set in the constructor).
        /// </summary>
        /// <value>
        /// The display name of this timer.
        /// </value>
        /// <remarks>
        /// Can be any string.
        /// </remarks>
        public string DisplayName
        {
            get { return m_DisplayName; }
        }
        
        /// <summary>
        /// Schedules this timer instance to expire at a designated number of seconds in the future.
        /// </summary>
        /// <param name="dueTime">Timer due time in seconds.</param>
        /// <returns>
        /// <c>true</c> if the task has successfully been scheduled (will expire at the desired time.)
        /// <para>
        /// Returns <c>false</c> if an error occurs scheduling the task.
        /// </para>
        /// </returns>
        /// <remarks>
        /// Tasks are processed by the managed <see cref="TimerManager"/> instance.
        /// </remarks>
        public bool ScheduleTaskInSeconds(int dueTime)
        {
            // Throws rather than returning false when the manager is gone; false is kept for
            // failures reported by the manager itself.
            TimerManager timerManager = TimerManager.GetInstance();

            if (timerManager == null)
            {
                throw new Exception("TimerManager disposed. Cannot Schedule a new task");
            }

            // Seconds become milliseconds here, e.g. 90 becomes 90000; values above about 2147483
            // seconds overflow int.
            return timerManager.ScheduleTask(this, dueTime * 1000);
        }

        /// <summary>
        /// Schedules this timer to expire dueTime seconds from now, then every period seconds
        /// until it is cancelled.
        /// </summary>
        public bool ScheduleTaskInSeconds(int dueTime, int period)
        {
            TimerManager timerManager = TimerManager.GetInstance();

            if (timerManager == null)
            {
                throw new Exception("TimerManager disposed. Cannot Schedule a new task");
            }

            return timerManager.ScheduleTask(this, dueTime * 1000, period * 1000);
        }

        /// <summary>
        /// Cancels the scheduled expiration; returns false when the timer was not scheduled.
        /// </summary>
        public bool CancelTimer()
        {
            TimerManager timerManager = TimerManager.GetInstance();
            return timerManager != null && timerManager.CancelTask(this);
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        internal void OnExpired(TimerEventArgs args)
        {
            if (ExpirationCallback != null)
            {
                ExpirationCallback(this, args);
            }
        }
    }
}
