/*
 * Routes the mDNS library's logging and thread handling through static events that the host
 * application subscribes to. Each call copies the event into a local first, so an unsubscribe
 * between the null check and the call cannot cause a null reference. CreateThread tries
 * CreateThreadDel, then CreateThreadDel2, then falls back to ThreadManager; StopThread uses
 * StopThreadDel when set, otherwise ThreadManager.
 */
using System;
using System.Threading;
using Ion.Framework.Helpers;

namespace Ion.IonmDns
{
    /// <summary>
    /// The hooks through which the application gives the mDNS library its logging and its
    /// threads. Without a hook, logs are dropped and threads run on the ThreadManager.
    /// </summary>
    public static class IonHelper
    {
        /// <summary>
        /// Syslog severities, Emergency the most severe.
        /// </summary>
        public enum HelpTraceLevel
        {
            /// <summary>
            /// Values run from 0 to 7 in syslog's order.
            /// </summary>
            Emergency,
            Alert,
            Critical,
            Error,
            Warning,
            Notice,
            Informational,
            Debug,
        }

        public delegate void LogFunction(HelpTraceLevel level, string format, params object[] param);

        public delegate bool ThreadStopHandlerDelegate(int threadId, Exception exception);

        public delegate int CreateThreadFunction(string name, ParameterizedThreadStart threadStart, bool start, ThreadStopHandlerDelegate stopHandler);

        public delegate int CreateThreadFunction2(string name, ThreadStart threadStart, bool start);

        public delegate bool StartThreadFunction(int id, object parameter);

        public delegate bool StopThreadFunction(int id, int timeout);

        public static event LogFunction LogDelegate;

        public static event CreateThreadFunction CreateThreadDel;

        public static event CreateThreadFunction2 CreateThreadDel2;

        public static event StartThreadFunction StartThreadDel;

        public static event StopThreadFunction StopThreadDel;

        internal static void Log(HelpTraceLevel level, string format, params object[] param)
        {
            LogFunction log = LogDelegate;
            if (log != null)
                log(level, format, param);
        }

        /// <summary>
        /// Creates and starts the thread; returns its id.
        /// </summary>
        internal static int CreateThread(string name, ThreadStart threadStart, ThreadStopHandlerDelegate stopHandler)
        {
            CreateThreadFunction create = CreateThreadDel;
            if (create != null)
            {
                // Adapts the ThreadStart to the parameterized form by ignoring the parameter; the
                // thread is created stopped and started just below.
                int id = create(name, parameter => threadStart(), false, stopHandler);
                StartThreadFunction start = StartThreadDel;
                if (start != null)
                    start(id, null);
                else
                    ThreadManager.GetInstance().StartThread(id);
                return id;
            }
            CreateThreadFunction2 create2 = CreateThreadDel2;
            if (create2 != null)
                return create2(name, threadStart, true);
            return ThreadManager.GetInstance().CreateThread(name, threadStart, true, (id, e) => stopHandler(id, e));
        }

        internal static bool StopThread(int id, int timeout)
        {
            // An id of -1 returns false without calling any stop function.
            if (id == -1)
                return false;
            StopThreadFunction stop = StopThreadDel;
            return stop != null ? stop(id, timeout) : ThreadManager.GetInstance().StopThread(id, timeout);
        }
    }
}
