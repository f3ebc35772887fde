/*
 * Batches work per thread. While an ApplyContext is open on a thread, AppendToContext collects
 * distinct strings for each IApplyContextMember under that thread's managed id, and Apply hands
 * each member its list and then empties the batch. The static dictionary is shared by all threads
 * and guarded by ms_ListLock. Contexts nest: only the instance that created a thread's entry
 * removes it on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ion.Framework.Helpers
{
    public class ApplyContext : IDisposable
    {
        private class ContextItem
        {
            public IApplyContextMember Item;
            public List<String> ListToApply = new List<String>();
        }

        private class ThreadContext
        {
            public Int32 ThreadId = -1;
            public Dictionary<IApplyContextMember, ContextItem> ContextItems = new Dictionary<IApplyContextMember, ContextItem>();
        }

        private static object ms_ListLock = new Object();
        private static Dictionary<Int32, ThreadContext> m_ThreadContexts = new Dictionary<Int32, ThreadContext>();
        /// <summary>
        /// Per instance: 1 when this instance found its thread already registered, so its Dispose
        /// leaves the entry for the outer instance; 0 for the instance that added the entry.
        /// </summary>
        private Int32 m_RefCount = 0;

        public ApplyContext()
        {
            Int32 threadcode = Thread.CurrentThread.ManagedThreadId;
            lock (ms_ListLock)
            {
                if (m_ThreadContexts.ContainsKey(threadcode))
                {
                    m_RefCount++;
                    return;
                }
                ThreadContext context = new ThreadContext();
                context.ThreadId = threadcode;
                m_ThreadContexts.Add(threadcode, context);
            }
        }

        public void Dispose()
        {
            lock (ms_ListLock)
            {
                if (m_RefCount > 0)
                {
                    m_RefCount--;
                }
                else
                {
                    Int32 threadcode = Thread.CurrentThread.ManagedThreadId;
                    if (m_ThreadContexts.ContainsKey(threadcode))
                    {
                        m_ThreadContexts.Remove(threadcode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and stores nothing when the calling thread has no open context; an element
        /// already listed for the same member is not added again.
        /// </summary>
        public static Boolean AppendToContext(IApplyContextMember member, String element)
        {
            Boolean processed = false;
            Int32 threadcode = Thread.CurrentThread.ManagedThreadId;
            lock (ms_ListLock)
            {
                ThreadContext context;
                if (m_ThreadContexts.TryGetValue(threadcode, out context))
                {
                    ContextItem item;
                    if (!context.ContextItems.TryGetValue(member, out item))
                    {
                        item = new ContextItem();
                        item.Item = member;
                        context.ContextItems.Add(member, item);
                    }

                    if (!item.ListToApply.Contains(element))
                    {
                        item.ListToApply.Add(element);
                    }
                    processed = true;
                }
            }
            return processed;
        }

        public void Apply()
        {
            Int32 threadcode = Thread.CurrentThread.ManagedThreadId;

            ThreadContext context;
            lock (ms_ListLock)
            {
                // The dictionary indexer throws KeyNotFoundException when Apply is called on a
                // thread with no open context.
                context = m_ThreadContexts[threadcode];
            }

            // Entries are walked outside the lock; only code running on this thread reaches this
            // thread's context.
            foreach (ContextItem item in context.ContextItems.Values)
            {
                item.Item.Apply(item.ListToApply);
                item.ListToApply.Clear();
            }
            context.ContextItems.Clear();
        }
    }
}
