/*
 * Times nested sections of work per thread and prints each timing to the console. StartNew finds
 * or creates the single watch held for the calling thread in a static dictionary keyed by managed
 * thread id, then pushes a start time and label. Stop pops the innermost pair, prints its total
 * and drops the thread's entry once no level is open. Mark and Elapsed measure from one last-event
 * time shared by all open levels, and the number of open levels sets the asterisks that show
 * nesting depth.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Chronomètre par thread pour ajouter de la traçabilité et des info développeurs
    /// </summary>
    public class IonStopWatch : IDisposable
    {
        /// <summary>
        /// One value for every nesting level, so a nested StartNew also restarts the interval the
        /// outer level's next Elapsed reports.
        /// </summary>
        private DateTime m_lastDateTime;
        /// <summary>
        /// Start times and labels are pushed and popped in pairs.
        /// </summary>
        private Stack<DateTime> m_StackDate = new Stack<DateTime>();
        private Stack<string> m_StackText = new Stack<string>();

        private static Dictionary<int, IonStopWatch> ms_StopWatches = new Dictionary<int, IonStopWatch>();
        private static object ms_StopWatchLock = new object();

        private IonStopWatch()
        {
        }

        /// <summary>
        /// Démarre un étalonnage
        /// </summary>
        /// <returns>IonStopWatch</returns>
        public static IonStopWatch StartNew()
        {
            return StartNew("");
        }

        public static IonStopWatch StartNew(string text)
        {
            int id = Thread.CurrentThread.ManagedThreadId;
            IonStopWatch watch = null;

            // The lock guards only the dictionary; the stacks of the returned watch are used
            // without it.
            lock (ms_StopWatchLock)
            {
                if (ms_StopWatches.ContainsKey(id))
                    watch = ms_StopWatches[id];
                else
                {
                    watch = new IonStopWatch();
                    ms_StopWatches[id] = watch;
                }
            }
            DateTime start = DateTime.Now;
            watch.m_lastDateTime = start;

            // For example, StartNew("a") then StartNew("b") on one thread return the same watch
            // with two open levels, and Elapsed then prints two asterisks.
            watch.m_StackDate.Push(start);
            watch.m_StackText.Push(text);
            return watch;
        }

        /// <summary>
        /// Marque un evenement pour réaliser un part d'étalonnage
        /// </summary>
        public void Mark()
        {
            this.m_lastDateTime = DateTime.Now;
        }

        /// <summary>
        /// Marque un evenement pour réaliser un part d'étalonnage
        /// </summary>
        public void Mark(string text)
        {
            this.m_lastDateTime = DateTime.Now;
            Console.WriteLine(string.Format("[{0}][{1}]{2} - Mark StopWatch - {3}",
                this.m_lastDateTime.ToString("HH:mm:ss.fff"),
                                Thread.CurrentThread.ManagedThreadId,
                                "".PadLeft(m_StackDate.Count, '*'),
                                text));
        }

        /// <summary>
        /// Retourne le temps écoulé depuis le dernier Mark ou Elapsed ou depuis le Start
        /// </summary>
        /// <param name="text">Message</param>
        public long Elapsed(string text)
        {
            // Any exception while timing or printing is swallowed and 0 is returned.
            try
            {
                DateTime now = DateTime.Now;
                TimeSpan ts = now.Subtract(this.m_lastDateTime);
                this.m_lastDateTime = now;
                Console.WriteLine(string.Format("[{0}][{1}]{2} - Time elapsed (ms): {3} - {4}",
        now.ToString("HH:mm:ss.fff"),
Thread.CurrentThread.ManagedThreadId,
                        "".PadLeft(m_StackDate.Count, '*'),
                        ts.TotalMilliseconds,
                        text));
                // Returns ticks (100 ns units), while the console line shows milliseconds.
                return ts.Ticks;
            }
            catch
            {
                Console.WriteLine("Crash dans StopWatch:Elapsed");
            }
            return 0;
        }

        /// <summary>
        /// Retourne la durée total de l'étalonnage en ticks
        /// </summary>
        public long Stop()
        {
            return Stop("");
        }

        /// <summary>
        /// Retourne la durée total de l'étalonnage en ticks
        /// </summary>
        public long Stop(string Comment)
        {
            try
            {
                // On an empty stack Pop throws InvalidOperationException, which the catch below
                // turns into a console line and a 0 result.
                DateTime start = m_StackDate.Pop();
                string txt = m_StackText.Pop();

                DateTime now = DateTime.Now;
                TimeSpan ts = now.Subtract(start);
                // Depth is read after the pop, so in the example above closing "b" prints one
                // asterisk and closing "a" prints none.
                Console.WriteLine(string.Format("[{0}][{1}]{2} - Total time elapsed (ms): {3} - {4} - {5}",
                DateTime.Now.ToString("HH:mm:ss.fff"),
Thread.CurrentThread.ManagedThreadId,
                        "".PadLeft(m_StackDate.Count, '*'),
                        ts.TotalMilliseconds,
                        txt,
                        Comment));

                // The entry is removed only when the last level closes, so the next StartNew on
                // this thread creates a fresh watch.
                if (m_StackDate.Count == 0)
                {
                    int id = Thread.CurrentThread.ManagedThreadId;
                    lock (ms_StopWatchLock)
                    {
                        if (ms_StopWatches.ContainsKey(id))
                            ms_StopWatches.Remove(id);
                    }
                }
                return ts.Ticks;
            }
            catch
            {
                Console.WriteLine("Crash dans StopWatch:Stop");
            }
            return 0;
        }

        /// <summary>
        /// Annule le suivi d'un watcher
        /// </summary>
        public void Cancel()
        {
            try
            {
                // Discards the innermost level without printing; even when this empties the stack
                // the dictionary entry stays, so the next StartNew reuses this watch.
                if (m_StackDate.Count > 0)
                {
                    m_StackDate.Pop();
                    m_StackText.Pop();
                }
            }
            catch
            {
                Console.WriteLine("Crash dans StopWatch:Cancel");
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only an open level is stopped, so a using block closes the innermost level, and
            // disposing after Stop prints nothing more.
            if (m_StackDate.Count > 0)
                Stop("");
        }

        #endregion
    }
}
