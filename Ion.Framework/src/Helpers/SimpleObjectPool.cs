using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// A pool of reusable objects made by a factory. Checkout hands out a free object, or a new
    /// one when none is free (or, when blockWhenEmpty is set and the pool holds maxItems objects,
    /// waits for one to be checked in). Checkin resets an IResettable object and keeps it for
    /// reuse, up to maxItems free objects.
    /// </summary>
    public class SimpleObjectPool<T> where T : class
    {
        #region Members
        private readonly Func<T> m_Factory;
        private readonly Stack<T> m_FreeItems = new Stack<T>();
        private readonly object m_LockObj = new object();
        private readonly bool m_BlockWhenEmpty;
        private readonly int m_MaxItems;
        private int m_CreatedItems;
        #endregion

        public SimpleObjectPool(Func<T> factory)
            : this(0, factory, false, int.MaxValue)
        {
        }

        public SimpleObjectPool(int initialItems, Func<T> factory)
            : this(initialItems, factory, false, int.MaxValue)
        {
        }

        /// <summary>
        /// Creates initialItems objects at once.
        /// </summary>
        public SimpleObjectPool(int initialItems, Func<T> factory, bool blockWhenEmpty, int maxItems)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            if (initialItems < 0)
                throw new ArgumentOutOfRangeException("initialItems");
            if (maxItems < 1)
                throw new ArgumentOutOfRangeException("maxItems");

            m_Factory = factory;
            m_BlockWhenEmpty = blockWhenEmpty;
            m_MaxItems = maxItems;
            for (int i = 0; i < Math.Min(initialItems, maxItems); i++)
            {
                m_FreeItems.Push(factory());
                m_CreatedItems++;
            }
        }

        /// <summary>
        /// Number of free objects in the pool.
        /// </summary>
        public int FreeItems
        {
            get
            {
                lock (m_LockObj)
                {
                    return m_FreeItems.Count;
                }
            }
        }

        public T Checkout()
        {
            lock (m_LockObj)
            {
                while (m_FreeItems.Count == 0 && m_BlockWhenEmpty && m_CreatedItems >= m_MaxItems)
                {
                    Monitor.Wait(m_LockObj);
                }
                if (m_FreeItems.Count > 0)
                    return m_FreeItems.Pop();
                m_CreatedItems++;
            }
            return m_Factory();
        }

        public void Checkin(T item)
        {
            if (item == null)
                return;

            IResettable resettable = item as IResettable;
            if (resettable != null)
                resettable.Reset();

            lock (m_LockObj)
            {
                if (m_FreeItems.Count < m_MaxItems && !m_FreeItems.Contains(item))
                {
                    m_FreeItems.Push(item);
                }
                else if (!m_FreeItems.Contains(item))
                {
                    m_CreatedItems--;
                }
                Monitor.Pulse(m_LockObj);
            }
        }
    }
}
