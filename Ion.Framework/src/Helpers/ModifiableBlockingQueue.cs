/*
 * Provides a FIFO list guarded by a lock that, unlike a plain queue, also allows inserting,
 * replacing and indexing items, along with blocking reads. A ManualResetEvent is set whenever an
 * item is offered and reset when the list is found empty, so DequeueBlock and PeekBlock wait on it
 * instead of polling. A lock flag clears the list and makes it drop new items until it is
 * unlocked.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
    public class ModifiableBlockingQueue<T> : IDisposable
    {
        private List<T> m_List;
        /// <summary>
        /// While true, Enqueue, Insert and ReplaceItem leave the list unchanged; reads still work
        /// on whatever remains.
        /// </summary>
        private bool m_LockBlockingQueue;
        private object m_LockObject = new object();

        public ModifiableBlockingQueue()
        {
            m_List = new List<T>();
        }

        public ModifiableBlockingQueue(IEnumerable<T> collection)
        {
            m_List = new List<T>();
            m_List.AddRange(collection);
        }

        public ModifiableBlockingQueue(int capacity)
        {
            m_List = new List<T>(capacity);
        }

        /// <summary>
        /// Locking also clears the list and resets the event; Clear takes the same lock again on
        /// this thread, which the reentrant lock allows.
        /// </summary>
        public void LockUnlockBlockingQueue(bool lockBlockingQueue)
        {
            lock (m_LockObject)
            {
                m_LockBlockingQueue = lockBlockingQueue;
                if (m_LockBlockingQueue)
                {
                    Clear();
                }
            }
        }

        public void Enqueue(T item)
        {
            lock (m_LockObject)
            {
                if (!m_LockBlockingQueue)
                {
                    m_List.Add(item);
                }
            }
            // The event is set even when the item was dropped; a waiting reader then wakes, finds
            // the list empty and resets the event.
            m_event.Set();
        }

        public void Insert(int index, T item)
        {
            lock (m_LockObject)
            {
                if (!m_LockBlockingQueue)
                {
                    // Indexes past the end append: with 3 items, Insert(5, x) adds x at position
                    // 3, and with 0 items any non-negative index appends. A negative index reaches
                    // List.Insert and throws ArgumentOutOfRangeException.
                    if (index > (m_List.Count - 1))
                    {
                        m_List.Add(item);
                    }
                    else
                    {
                        m_List.Insert(index, item);
                    }
                }
            }

            m_event.Set();
        }

        /// <summary>
        /// Returns default(T) when the list is empty, which cannot be told apart from a stored
        /// default value. Resetting the event when the list empties makes blocking readers wait
        /// again.
        /// </summary>
        public T Dequeue()
        {
            T returnValue = default(T);
            lock (m_LockObject)
            {
                if (m_List.Count > 0)
                {
                    returnValue = m_List[0];
                    m_List.RemoveAt(0);
                }
                if (m_List.Count == 0)
                {
                    m_event.Reset();
                }
            }

            return returnValue;
        }

        public T Peek()
        {
            T returnValue = default(T);
            lock (m_LockObject)
            {
                if (m_List.Count > 0)
                {
                    returnValue = m_List[0];
                }
                if (m_List.Count == 0)
                {
                    m_event.Reset();
                }
            }

            return returnValue;
        }

        public void Clear()
        {
            lock (m_LockObject)
            {
                m_List.Clear();
                m_event.Reset();
            }
        }

        public T this[int index]
        {
            get
            {
                {
                    lock (m_LockObject)
                    {
                        // Indexes at or past the end return default(T); a negative index throws
                        // from the list.
                        if (index >= m_List.Count)
                        {
                            return default(T);
                        }
                        return m_List[index];
                    }
                }
            }
        }

        public int Count
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_List.Count;
                }
            }
        }

        public void ReplaceItem(int index, T newItem)
        {
            lock (m_LockObject)
            {
                // A negative index is ignored, but an index at or past Count throws.
                if (!m_LockBlockingQueue && index >= 0)
                {
                    m_List[index] = newItem;
                }
            }
        }

        #region BlockingQueue
        /// <summary>
        /// Signals that the list may hold items; it is reset only under m_LockObject, when the list
        /// is seen to be empty.
        /// </summary>
        ManualResetEvent m_event = new ManualResetEvent(false);

        public object DequeueBlock()
        {
            // A timeout of -1 makes WaitOne wait without a time limit.
            return DequeueBlock(-1);
        }

        public T DequeueBlock(int timeout)
        {
            m_event.WaitOne(timeout, false);
            // The count is checked without the lock, so another reader may take the item first;
            // Dequeue then returns default(T).
            if (m_List.Count > 0)
            {
                return Dequeue();
            }

            // The reset happens under the lock and only while the list is still empty, so an
            // Enqueue that has just added an item keeps its signal.
            lock (m_LockObject)
            {
                if (m_List.Count == 0)
                {
                    m_event.Reset();
                }
            }
            return default(T);
        }

        /// <summary>
        /// Waits like DequeueBlock but leaves the item in place, so repeated calls return the same
        /// head item.
        /// </summary>
        public T PeekBlock()
        {
            return PeekBlock(-1);
        }

        public T PeekBlock(int timeout)
        {
            m_event.WaitOne(timeout, false);
            if (m_List.Count > 0)
            {
                return Peek();
            }
            lock (m_LockObject)
            {
                if (m_List.Count == 0)
                {
                    m_event.Reset();
                }
            }
            return default(T);
        }
        #endregion

        public void Dispose()
        {
            if (m_event != null)
            {
                // Closing the event releases its handle, so blocking reads that wait on it after
                // Dispose fail.
                m_event.Close();
            }
            GC.SuppressFinalize(this);
        }
    }
}
