/*
 * Pairs an IonTimer with the absolute tick at which it is due, computed once at construction from
 * the current Environment.TickCount, plus an optional repeat period.
 */
namespace Ion.Framework.TimerManager
{
    internal class TimerInfo
    {
        private IonTimer m_Timer;
        private int m_ExpirationTime;
        private int m_Period;

        internal TimerInfo(IonTimer timer, int dueTime, int period)
            : this(timer, dueTime)
        {
            m_Period = period;
        }

        internal TimerInfo(IonTimer timer, int dueTime)
        {
            m_Timer = timer;
            // Due time is in milliseconds: with TickCount at 5000 and dueTime 2000, ExpirationTime
            // becomes 7000.
            m_ExpirationTime = System.Environment.TickCount + dueTime;
        }

        internal IonTimer Timer
        {
            get
            {
                return m_Timer;
            }
        }

        /// <summary>
        /// Milliseconds between two expirations of a periodic timer; 0 for a one-shot timer.
        /// </summary>
        internal int Period
        {
            get
            {
                return m_Period;
            }
        }

        internal int ExpirationTime
        {
            get
            {
                return m_ExpirationTime;
            }
        }
    }
}
