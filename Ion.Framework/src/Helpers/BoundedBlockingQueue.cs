/*
 * Provides a fixed-capacity FIFO shared between threads, where Enqueue blocks while the queue is
 * full and Dequeue blocks while it is empty. One semaphore counts free slots and another counts
 * queued items, and a lock on the queue guards the list itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
	public class BoundedBlockingQueue<T>: IDisposable
	{
		private Queue<T> m_Queue;
		private Semaphore m_ItemsAvailable;
		private Semaphore m_SpaceAvailable;

		public BoundedBlockingQueue(int size)
		{
			if (size <= 0)
				throw new ArgumentOutOfRangeException ("size");

			// The item count starts at 0 and the slot count at size, so between operations the two
			// counts add up to the capacity.
			m_ItemsAvailable = new Semaphore(0, size);
			m_SpaceAvailable = new Semaphore(size, size);
			m_Queue = new Queue<T>(size);
		}

		public void Enqueue(T data)
		{
			if (data == null)
				throw new ArgumentNullException ("data");

			// Waits for a free slot before taking the lock, so a blocked producer does not hold
			// the lock that consumers need.
			m_SpaceAvailable.WaitOne();

			lock(m_Queue)
			{
				m_Queue.Enqueue(data);
			}

			// Signals only after the item is in the queue, so a consumer that wakes always finds
			// it.
			m_ItemsAvailable.Release();
		}

		public T Dequeue()
		{
			return Dequeue(Timeout.Infinite);
		}

		public T Dequeue(int timeout)
		{
			// On timeout no item is taken and default(T) is returned.
			if (!m_ItemsAvailable.WaitOne(timeout, true))
				return default(T);

			T returnValue;

			lock (m_Queue)
			{
				if ( m_Queue.Count > 0)
				{
					returnValue = m_Queue.Dequeue();
					// A slot is returned only when an item is actually removed.
					m_SpaceAvailable.Release();
				}
				else
				{
					returnValue = default(T);
				}
			}

			return returnValue;
		}

		public T Dequeue(int timeout, WaitHandle handle, ref Boolean signaled)
		{
			T returnValue = default(T);
			signaled = false;

			// WaitAny reports the lowest signaled index, so the external handle wins over a
			// waiting item, and signaled tells the caller that no item was taken.
			WaitHandle[] handles = { handle, m_ItemsAvailable };

			// Index 0 is the external handle, so it wins when both are signaled; WaitTimeout
			// returns default(T) without taking an item.
			int index = WaitHandle.WaitAny(handles, timeout, true);

			if (index == WaitHandle.WaitTimeout)
				return returnValue;

			if (index == 0)
			{
				signaled = true;
				return returnValue;
			}

			lock (m_Queue)
			{
				if ( m_Queue.Count > 0)
				{
					returnValue = m_Queue.Dequeue();
					m_SpaceAvailable.Release();
				}
			}

			return returnValue;
		}

		/// <summary>
		/// After Close, waits on these semaphores throw ObjectDisposedException.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (m_ItemsAvailable != null)
			{
				m_ItemsAvailable.Close();
				m_SpaceAvailable.Close();

				m_ItemsAvailable = null;
			}
		}

		public int Count
		{
			get
			{
				int count = 0;
				lock (m_Queue)
				{
					count = m_Queue.Count;
				}
				return count;
			}
		}
	}
}
