/*
 * Runs agent work on background threads that a single manager tracks by sequential int ids, and
 * can charge each thread to a named pool that caps how many of its threads are active.
 * CreateThread and GetPoolThread register a ManagedThread record, the pool variant after reserving
 * a slot through TakePoolSlot. StartThread launches the record's thread, and every thread body
 * runs inside Run. Run installs the record's ThreadSyncInfo, routes an ending exception to the
 * stop handler, and in finally removes the record and frees its pool slot. StopThread signals the
 * thread, joins it, and aborts it after the timeout. The thread and pool dictionaries and the pool
 * counters are shared under m_Lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Creates, starts and stops the agent's named threads and keeps count of the threads taken
    /// from each thread pool. Threads are addressed by an int id; -1 means no thread.
    /// </summary>
    /// <remarks>
    /// An exception that ends a thread's body (a ThreadAbortException from StopThread included)
    /// is handed to the thread's stop handler; when there is none, or the handler returns false,
    /// the exception is logged as an error.
    /// A pool limits how many of its threads run at once: GetPoolThread returns -1 when the pool
    /// is full and cannot grow.
    /// </remarks>
    public class ThreadManager : IThreadManager
    {
        #region Constants
        private const string SYSTEM_THREAD_POOL_NAME = "System";
        /// <summary>
        /// The System pool starts at 100 threads and can grow by 10. When all 100 slots are taken,
        /// the next request raises the cap to 110.
        /// </summary>
        private const int SYSTEM_THREAD_POOL_MAX_THREADS = 100;
        private const int SYSTEM_THREAD_POOL_GROWTH = 10;
        #endregion

        #region Private types
        /// <summary>
        /// Exactly one of ThreadStart and ParameterizedThreadStart is non-null, because both
        /// creation paths reject a null delegate and pass the other one as null. Started is set by
        /// StartThread under m_Lock, and Finished is set in Run's finally.
        /// </summary>
        private class ManagedThread
        {
            public int Id;
            public string Name;
            public Thread Thread;
            public ThreadStart ThreadStart;
            public ParameterizedThreadStart ParameterizedThreadStart;
            public object[] Args;
            public ThreadManagerStopHandler StopHandler;
            public ThreadPoolInfo Pool;
            public bool Started;
            public bool Finished;
            public DateTime CreationTime = DateTime.UtcNow;
            /// <summary>
            /// Run installs this instance as the thread's MyThreadSyncInfo, so the event StopThread
            /// sets is the same one the thread's loop waits on.
            /// </summary>
            public readonly ThreadSyncInfo SyncInfo = new ThreadSyncInfo();
        }

        /// <summary>
        /// ActiveCount counts slots taken by TakePoolSlot and not yet given back by RemoveThread or
        /// by AddThread's disposed path. MaxThreadCount only ever increases, through growth.
        /// </summary>
        private class ThreadPoolInfo
        {
            public int Id;
            public string Name;
            public int MaxThreadCount;
            public bool CanGrow;
            public int GrowthIncrement;
            public int ActiveCount;
        }
        #endregion

        #region Members
        /// <summary>
        /// The synchronization of the calling thread; for a managed thread, the one StopThread
        /// signals.
        /// </summary>
        public static readonly ThreadLocal<ThreadSyncInfo> MyThreadSyncInfo = new ThreadLocal<ThreadSyncInfo>(() => new ThreadSyncInfo());

        /// <summary>
        /// Cleared by Dispose, so the next GetInstance builds a new manager with a fresh System
        /// pool.
        /// </summary>
        private static ThreadManager s_Instance;
        private static readonly object s_InstanceLock = new object();

        private readonly object m_Lock = new object();
        private readonly Dictionary<int, ManagedThread> m_Threads = new Dictionary<int, ManagedThread>();
        private readonly Dictionary<int, ThreadPoolInfo> m_Pools = new Dictionary<int, ThreadPoolInfo>();
        private int m_NextThreadId;
        private int m_NextPoolId;
        /// <summary>
        /// Becomes -1 once the System pool is destroyed, and stays -1 for this manager.
        /// </summary>
        private int m_SystemThreadPoolId = -1;
        /// <summary>
        /// Only gates the warning written when a thread has to be aborted.
        /// </summary>
        private bool m_LogActive;
        /// <summary>
        /// Once set, AddThread refuses to create new threads.
        /// </summary>
        private bool m_Disposed;
        #endregion

        private ThreadManager()
        {
            // Created first, so the System pool gets pool id 0.
            m_SystemThreadPoolId = CreateThreadPool(SYSTEM_THREAD_POOL_NAME, SYSTEM_THREAD_POOL_MAX_THREADS, true, SYSTEM_THREAD_POOL_GROWTH);
        }

        /// <summary>
        /// Returns the single thread manager, created on first use.
        /// </summary>
        public static ThreadManager GetInstance()
        {
            // The lock makes concurrent first calls share a single manager.
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new ThreadManager();
                }
                return s_Instance;
            }
        }

        #region Pools
        public int CreateThreadPool(string name, int maxThreadCount, bool canGrow, int growthIncrement)
        {
            // growthIncrement is not checked here; TakePoolSlot treats a value of 0 or less as no
            // growth.
            if (maxThreadCount <= 0)
                throw new ArgumentOutOfRangeException("maxThreadCount");

            lock (m_Lock)
            {
                // Pool ids are sequential and never reused. Names are not checked for uniqueness,
                // so GetThreadPoolId can return any pool with a given name.
                ThreadPoolInfo pool = new ThreadPoolInfo
                {
                    Id = m_NextPoolId++,
                    Name = name,
                    MaxThreadCount = maxThreadCount,
                    CanGrow = canGrow,
                    GrowthIncrement = growthIncrement
                };
                m_Pools.Add(pool.Id, pool);
                return pool.Id;
            }
        }

        /// <summary>
        /// Stops every thread of the pool, then removes it. Returns false when the pool is unknown
        /// or a thread did not end within the timeout.
        /// </summary>
        public bool DestroyThreadPool(int threadPoolId, int timeout = 5000)
        {
            // Ids are collected under the lock but stopped outside it, because StopThread takes
            // m_Lock itself and joins for up to the timeout.
            List<int> threadIds = new List<int>();
            lock (m_Lock)
            {
                if (!m_Pools.ContainsKey(threadPoolId))
                    return false;

                foreach (ManagedThread thread in m_Threads.Values)
                {
                    if (thread.Pool != null && thread.Pool.Id == threadPoolId)
                        threadIds.Add(thread.Id);
                }
            }

            bool result = true;
            foreach (int threadId in threadIds)
            {
                // The &= keeps going after a failure, so every thread in the pool gets a stop
                // attempt.
                result &= StopThread(threadId, timeout);
            }

            lock (m_Lock)
            {
                // The pool is removed even when a thread did not stop in time; the returned result
                // reports that.
                m_Pools.Remove(threadPoolId);
                if (threadPoolId == m_SystemThreadPoolId)
                    m_SystemThreadPoolId = -1;
            }
            return result;
        }

        /// <summary>
        /// A linear scan of the pools; returns -1 when no pool has the name.
        /// </summary>
        public int GetThreadPoolId(string name)
        {
            lock (m_Lock)
            {
                foreach (ThreadPoolInfo pool in m_Pools.Values)
                {
                    if (pool.Name == name)
                        return pool.Id;
                }
            }
            return -1;
        }

        public int SystemThreadPoolId
        {
            // Read without the lock.
            get { return m_SystemThreadPoolId; }
        }
        #endregion

        #region Threads
        public int CreateThread(string name, ThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null)
        {
            if (threadStart == null)
                throw new ArgumentNullException("threadStart");
            // A thread made this way takes no pool slot.
            return AddThread(null, name, threadStart, null, start, stopHandler, null);
        }

        public int CreateThread(string name, ParameterizedThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null, params object[] args)
        {
            if (threadStart == null)
                throw new ArgumentNullException("threadStart");
            return AddThread(null, name, null, threadStart, start, stopHandler, args);
        }

        public int GetPoolThread(int pool, string name, ThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null)
        {
            if (threadStart == null)
                throw new ArgumentNullException("threadStart");
            // The slot is reserved before the thread record exists. AddThread gives it back if the
            // manager is disposed, and RemoveThread gives it back when the thread is removed.
            ThreadPoolInfo poolInfo = TakePoolSlot(pool);
            if (poolInfo == null)
                return -1;
            return AddThread(poolInfo, name, threadStart, null, start, stopHandler, null);
        }

        public int GetPoolThread(int pool, string name, ParameterizedThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null, params object[] args)
        {
            if (threadStart == null)
                throw new ArgumentNullException("threadStart");
            ThreadPoolInfo poolInfo = TakePoolSlot(pool);
            if (poolInfo == null)
                return -1;
            return AddThread(poolInfo, name, null, threadStart, start, stopHandler, args);
        }

        /// <summary>
        /// Returns the managed thread id of the thread, or -1 when the id is unknown.
        /// </summary>
        public int GetPoolThreadManagedId(int id)
        {
            lock (m_Lock)
            {
                ManagedThread thread;
                // thread.Thread is always set, because AddThread assigns it before registering the
                // record.
                if (m_Threads.TryGetValue(id, out thread))
                    return thread.Thread.ManagedThreadId;
            }
            return -1;
        }

        /// <summary>
        /// Starts a thread created with start left false. Arguments given here replace those given
        /// at creation for a parameterized thread. Returns false when the id is unknown or the
        /// thread was already started.
        /// </summary>
        public bool StartThread(int threadId, params object[] args)
        {
            ManagedThread thread;
            lock (m_Lock)
            {
                // Started is set under the lock, so two concurrent StartThread calls start the
                // thread only once.
                if (!m_Threads.TryGetValue(threadId, out thread) || thread.Started)
                    return false;
                thread.Started = true;
                // Without arguments, params gives an empty array, so the arguments given at
                // creation are kept.
                if (args != null && args.Length > 0)
                    thread.Args = args;
            }

            try
            {
                thread.Thread.Start();
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, "ThreadManager: cannot start thread " + thread.Name, ex);
                // A failed start removes the record and frees its pool slot, so the id becomes
                // unknown.
                RemoveThread(thread);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Waits up to timeout milliseconds for the thread to end, then aborts it. Returns true
        /// when the thread has ended (or never ran), false when the id was never issued or the
        /// thread is still alive after the abort.
        /// </summary>
        public bool StopThread(int threadId, int timeout = 5000)
        {
            ManagedThread thread;
            lock (m_Lock)
            {
                // A thread that already ended has been forgotten; only an id never issued fails.
                if (!m_Threads.TryGetValue(threadId, out thread))
                    return threadId >= 0 && threadId < m_NextThreadId;
            }

            // A thread that was never started is simply dropped, and its pool slot is freed.
            if (!thread.Started)
            {
                RemoveThread(thread);
                return true;
            }

            // A thread that stops itself through the manager ends when its body returns.
            if (thread.Thread == Thread.CurrentThread)
                return true;

            // Wakes a thread loop that sleeps on its ThreadSyncInfo.
            thread.SyncInfo.ManualResetEvent.Set();
            // The timeout is clamped to 0 because Join treats -1 as infinite and rejects values
            // below -1. A negative timeout therefore becomes a single check.
            bool stopped = thread.Thread.Join(Math.Max(0, timeout));
            if (!stopped)
            {
                if (m_LogActive)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "ThreadManager: thread {0} ({1}) did not stop within {2} ms, aborting it", thread.Name, threadId, timeout);
                }
                try
                {
                    // The abort raises a ThreadAbortException inside the thread, and Run passes it
                    // to the stop handler.
                    thread.Thread.Abort();
                }
                catch (Exception)
                {
                    // The thread may end or be suspended while it is being aborted.
                }
                // The second wait lasts at least one second so the abort has time to unwind. A
                // timeout of 200 waits 1000 ms here, while a timeout of 5000 waits 5000 ms.
                stopped = thread.Thread.Join(Math.Max(1000, timeout));
            }

            // A thread still alive after the abort stays registered and keeps its pool slot.
            if (stopped)
                RemoveThread(thread);
            return stopped;
        }

        /// <summary>
        /// Unknown ids, including those of threads already removed, give false.
        /// </summary>
        public bool IsActive(int threadId)
        {
            lock (m_Lock)
            {
                ManagedThread thread;
                if (m_Threads.TryGetValue(threadId, out thread))
                    return thread.Started && !thread.Finished && thread.Thread.IsAlive;
            }
            return false;
        }

        /// <summary>
        /// Matches taskId against the runtime's managed thread id, not the manager's id. Returns an
        /// empty string when nothing matches.
        /// </summary>
        public string GetTaskName(uint taskId)
        {
            lock (m_Lock)
            {
                foreach (ManagedThread thread in m_Threads.Values)
                {
                    if ((uint)thread.Thread.ManagedThreadId == taskId)
                        return thread.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, adding only threads that were started
        /// and have not finished.
        /// </summary>
        public void AppendManagedTasks(List<uint> taskList)
        {
            lock (m_Lock)
            {
                foreach (ManagedThread thread in m_Threads.Values)
                {
                    if (thread.Started && !thread.Finished)
                        taskList.Add((uint)thread.Thread.ManagedThreadId);
                }
            }
        }

        public bool LogActive
        {
            get { return m_LogActive; }
            set { m_LogActive = value; }
        }

        /// <summary>
        /// Lists the pools and the managed threads, one per line, for troubleshooting dumps.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_Lock)
            {
                foreach (ThreadPoolInfo pool in m_Pools.Values)
                {
                    sb.AppendFormat("Pool {0} '{1}': {2}/{3} threads{4}", pool.Id, pool.Name, pool.ActiveCount, pool.MaxThreadCount, pool.CanGrow ? " (can grow)" : string.Empty);
                    sb.AppendLine();
                }
                foreach (ManagedThread thread in m_Threads.Values)
                {
                    string state = !thread.Started ? "Created" : (thread.Finished ? "Finished" : thread.Thread.ThreadState.ToString());
                    // CreationTime is UTC, taken when the record was built, and the format writes
                    // a literal Z.
                    sb.AppendFormat("Thread {0} '{1}' managed id {2}, pool {3}, {4}, created {5:yyyy-MM-ddTHH:mm:ssZ}",
                        thread.Id, thread.Name, thread.Thread.ManagedThreadId,
                        thread.Pool != null ? thread.Pool.Name : "-", state, thread.CreationTime);
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// For example, a full growable pool with a cap of 100 and a growth of 10 moves to a cap of
        /// 110 and 101 active threads. A full pool that cannot grow logs an error and returns null,
        /// and GetPoolThread then returns -1.
        /// </summary>
        private ThreadPoolInfo TakePoolSlot(int poolId)
        {
            lock (m_Lock)
            {
                ThreadPoolInfo pool;
                if (!m_Pools.TryGetValue(poolId, out pool))
                    return null;

                if (pool.ActiveCount >= pool.MaxThreadCount)
                {
                    if (!pool.CanGrow || pool.GrowthIncrement <= 0)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, "ThreadManager: thread pool {0} is full ({1} threads)", pool.Name, pool.MaxThreadCount);
                        return null;
                    }
                    pool.MaxThreadCount += pool.GrowthIncrement;
                }
                pool.ActiveCount++;
                return pool;
            }
        }

        private int AddThread(ThreadPoolInfo pool, string name, ThreadStart threadStart, ParameterizedThreadStart parameterizedThreadStart,
            bool start, ThreadManagerStopHandler stopHandler, object[] args)
        {
            ManagedThread thread = new ManagedThread
            {
                Name = name,
                ThreadStart = threadStart,
                ParameterizedThreadStart = parameterizedThreadStart,
                StopHandler = stopHandler,
                Args = args,
                Pool = pool
            };
            // Run reads the record, whose Id is assigned below, before StartThread can ever run
            // the thread.
            thread.Thread = new Thread(() => Run(thread));
            thread.Thread.Name = name;
            // Background threads do not keep the process alive when it exits.
            thread.Thread.IsBackground = true;

            lock (m_Lock)
            {
                // Gives back the slot taken by TakePoolSlot before throwing, so the pool count
                // stays right.
                if (m_Disposed)
                {
                    if (pool != null)
                        pool.ActiveCount--;
                    throw new ObjectDisposedException("ThreadManager");
                }
                thread.Id = m_NextThreadId++;
                m_Threads.Add(thread.Id, thread);
            }

            // When starting fails, StartThread has already removed the record, so the caller gets
            // -1 instead of a dead id.
            if (start && !StartThread(thread.Id))
                return -1;
            return thread.Id;
        }

        private void Run(ManagedThread thread)
        {
            // Binds this thread's MyThreadSyncInfo to the record's SyncInfo, which is the event
            // StopThread sets.
            MyThreadSyncInfo.Value = thread.SyncInfo;
            try
            {
                if (thread.ThreadStart != null)
                {
                    thread.ThreadStart();
                }
                else
                {
                    object arg = null;
                    // A single argument is passed as it is, two or more are passed as the whole
                    // object[], and none gives null. For example, {5} passes 5, while {5, "x"}
                    // passes the array.
                    if (thread.Args != null && thread.Args.Length == 1)
                        arg = thread.Args[0];
                    else if (thread.Args != null && thread.Args.Length > 1)
                        arg = thread.Args;
                    thread.ParameterizedThreadStart(arg);
                }
            }
            catch (Exception ex)
            {
                bool handled = false;
                if (thread.StopHandler != null)
                {
                    try
                    {
                        handled = thread.StopHandler(thread.Id, ex);
                    }
                    catch (Exception handlerEx)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, "ThreadManager: stop handler of thread " + thread.Name + " failed", handlerEx);
                    }
                }
                // An abort is never logged here, even when the handler does not handle it.
                if (!handled && !(ex is ThreadAbortException))
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, "ThreadManager: thread " + thread.Name + " ended on an exception", ex);
                }
                if (ex is ThreadAbortException)
                {
                    // ResetAbort stops the runtime from raising the abort again at the end of the
                    // catch block, so finally runs and the thread ends normally.
                    Thread.ResetAbort();
                }
            }
            finally
            {
                // Runs on every exit path, so the record is always removed and its pool slot
                // freed.
                thread.Finished = true;
                RemoveThread(thread);
            }
        }

        /// <summary>
        /// May be called twice for one thread, from StopThread and from Run's finally. Setting Pool
        /// to null after the decrement frees the slot only once, and removing a missing key does
        /// nothing.
        /// </summary>
        private void RemoveThread(ManagedThread thread)
        {
            lock (m_Lock)
            {
                m_Threads.Remove(thread.Id);
                if (thread.Pool != null)
                {
                    thread.Pool.ActiveCount--;
                    thread.Pool = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Stops every thread still known, then forgets the pools.
        /// </summary>
        public void Dispose()
        {
            List<int> threadIds;
            lock (m_Lock)
            {
                if (m_Disposed)
                    return;
                // The flag is set before stopping threads, so AddThread refuses new threads while
                // the stop is in progress.
                m_Disposed = true;
                threadIds = new List<int>(m_Threads.Keys);
            }

            foreach (int threadId in threadIds)
            {
                // Each thread gets a one-second timeout, and the results are ignored.
                StopThread(threadId, 1000);
            }

            lock (m_Lock)
            {
                // Clears the records even of threads that did not stop.
                m_Threads.Clear();
                m_Pools.Clear();
            }
            lock (s_InstanceLock)
            {
                // The singleton is cleared only if it is this instance, so a newer manager is left
                // in place.
                if (s_Instance == this)
                    s_Instance = null;
            }
        }
    }
}
