namespace Ion.Framework.TimerManager
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="IonTimer.ExpirationCallback"/> event.
    /// </summary>
    public class TimerEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the same handle that raised the event, so one handler can serve several timers
        /// and tell them apart by Id.
        /// </summary>
        private IonTimer m_Timer;

        /// <summary>
        /// Initializes a new <see cref="TimerEventArgs"/> instance.
        /// </summary>
        /// <param name="timer">The <see cref="IonTimer"/> instance.</param>
        public TimerEventArgs(IonTimer timer)
        {
            m_Timer = timer;
        }

        /// <summary>
        /// Gets the <see cref="IonTimer"/> instance.
        /// </summary>
        public IonTimer Timer
        {
            get
            {
                return m_Timer;
            }
        }
    }
}
