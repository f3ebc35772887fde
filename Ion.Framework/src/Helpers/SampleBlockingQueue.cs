using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Blocking queue data structure
    /// </summary>
    [Serializable]
    public class SampleBlockingQueue<T> : Queue<T>, IDisposable
    {
        /// <summary>
        /// The event is not serialized and field initializers do not run on deserialization, so the
        /// event is recreated once deserialization completes. Dispose allows for the null.
        /// </summary>
        [NonSerialized]
        private ManualResetEvent m_event = new ManualResetEvent(false);

        [NonSerialized]
        private object m_lock = new object();

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_lock = new object();
            m_event = new ManualResetEvent(base.Count > 0);
        }

        /// <summary>
        /// Blocking queue constructor
        /// </summary>
        public SampleBlockingQueue()
        {
        }

        /// <summary>
        /// Blocking queue constructor
        /// </summary>
        /// <param name="collection"></param>
        public SampleBlockingQueue(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Blocking queue constructor
        /// </summary>
        /// <param name="capacity"></param>
        public SampleBlockingQueue(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Put a new item on the queue
        /// </summary>
        /// <param name="item"></param>
        public new void Enqueue(T item)
        {
            // These members hide Queue<T>'s rather than override them. Calls made through a
            // Queue<T> reference skip the event, and blocked readers are not woken.
            lock (m_lock)
            {
                base.Enqueue(item);
                // The event is set after the item is added, so a woken reader finds it. It stays
                // signalled while any items remain.
                m_event.Set();
            }
        }


        /// <summary>
        /// Get an item off the queue
        /// </summary>
        /// <returns></returns>
        public new T Dequeue()
        {
            lock (m_lock)
            {
                T item = base.Dequeue();
                // The event is reset only once the queue is empty, so readers keep passing while items
                // are left.
                if (base.Count == 0)
                {
                    m_event.Reset();
                }

                return item;
            }
        }

        /// <summary>
        /// Clear all items from the queue
        /// </summary>
        public new void Clear()
        {
            lock (m_lock)
            {
                base.Clear();
                m_event.Reset();
            }
        }

        /// <summary>
        /// Get an item off the queue
        /// If the queue is empty, wait until an item is available
        /// </summary>
        /// <returns></returns>
        public object DequeueBlock()
        {
            // A timeout of -1 waits indefinitely.
            return DequeueBlock(-1);
        }

        /// <summary>
        /// Get an item off the queue
        /// If the queue is empty, wait until an item is available
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public T DequeueBlock(int timeout)
        {
            // WaitOne also returns on timeout, so the count decides the outcome. A timeout returns
            // default(T), which cannot be told apart from a queued default value.
            m_event.WaitOne(timeout, false);
            lock (m_lock)
            {
                if (base.Count > 0)
                {
                    return Dequeue();
                }
                else
                {
                    // This re-arms the event so the next wait blocks.
                    m_event.Reset();
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Peek for an item off the queue
        /// </summary>
        /// <returns></returns>
        public T PeekBlock()
        {
            return PeekBlock(-1);
        }

        /// <summary>
        /// Peek for an item off the queue
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public T PeekBlock(int timeout)
        {
            // As DequeueBlock: a timeout with an empty queue returns default(T).
            m_event.WaitOne(timeout, false);
            if (base.Count > 0)
            {
                return base.Peek();
            }
            return default(T);
        }

        /// <summary>
        /// Dispose of the blocking queue object
        /// </summary>
        public void Dispose()
        {
            if (m_event != null)
            {
                m_event.Close();
            }
            GC.SuppressFinalize(this);
        }
    }
}
