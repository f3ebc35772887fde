/*
 * Declares a thread and thread-pool manager that hands out integer ids. Pools are created by name
 * and size, and threads are created standalone or taken from a pool by its pool id. Every later
 * call, such as start, stop, activity check or managed-id lookup, refers to a thread by that id.
 * Threads may start at creation or later through StartThread, with args for parameterized starts,
 * and each may carry an optional stop handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
    public interface IThreadManager : IDisposable
    {
        int CreateThreadPool(string name, int maxThreadCount, bool canGrow, int growthIncrement);

        bool DestroyThreadPool(int threadPoolId, int timeout = 5000);

        int GetThreadPoolId(string name);

        int CreateThread(string name, ThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null);

        int CreateThread(string name, ParameterizedThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null, params object[] args);

        int GetPoolThread(int pool, string name, ThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null);

        int GetPoolThread(int pool, string name, ParameterizedThreadStart threadStart, bool start = false, ThreadManagerStopHandler stopHandler = null, params object[] args);

        int GetPoolThreadManagedId(int id);

        bool StartThread(int threadId, params object[] args);

        bool StopThread(int threadId, int timeout = 5000);

        bool IsActive(int threadId);

        string ToString();

        string GetTaskName(uint taskId);

        void AppendManagedTasks(List<uint> taskList);

        int SystemThreadPoolId { get; }

        bool LogActive { get; set; }
    }
}
