/*
 * Provides a fixed-capacity FIFO whose Enqueue never blocks. When the queue is full, the oldest
 * item is dequeued and disposed to make room for the new one. Consumers wait on a semaphore that
 * counts the queued items.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Helpers
{
    public class BoundedDroppingQueue<T>: IDisposable where T: IDisposable
    {
		private Queue<T>	m_Queue;
		private Semaphore	m_ItemsAvailable;
		private int			m_QueueSize;

		public BoundedDroppingQueue(int size)
		{
			if (size <= 0)
				throw new ArgumentOutOfRangeException ("size");

			// No slot semaphore is used, because producers never wait for space.
			m_ItemsAvailable = new Semaphore(0, size);
			m_Queue = new Queue<T>(size);
			m_QueueSize = size;
		}

		/// <summary>
		/// Number of items waiting in the queue.
		/// </summary>
		public int Count
		{
			get
			{
				lock (m_Queue)
				{
					return m_Queue.Count;
				}
			}
		}

		public void Enqueue(T data)
		{
			if (data == null)
				throw new ArgumentNullException ("data");

			lock(m_Queue)
			{
				// For example, with size 2 holding A and B, Enqueue(C) disposes A and leaves B, C.
				// The zero-timeout Dequeue also takes A's count from the semaphore before the
				// Release below.
				if(m_QueueSize == m_Queue.Count)
				{
					// Queue is full, so cycle the data out

					T obj = Dequeue(0);

					// Discard this object
					obj.Dispose();
				}
				m_Queue.Enqueue(data);
			}

			m_ItemsAvailable.Release();
		}

		public T Dequeue()
		{
			return Dequeue(Timeout.Infinite);
		}

		public T Dequeue(int timeout)
		{
			// Whether this wait succeeds or times out, the queue is checked next, and an empty
			// queue yields default(T).
			m_ItemsAvailable.WaitOne(timeout, true);

			T returnValue;

			lock (m_Queue)
			{
				if ( m_Queue.Count > 0)
				{
					returnValue = m_Queue.Dequeue();
				}
				else
				{
					returnValue = default(T);
				}
			}

			return returnValue;
		}

		void IDisposable.Dispose()
		{
			if (m_ItemsAvailable != null)
			{
				m_ItemsAvailable.Close();
				
				m_ItemsAvailable = null;
			}
		}
		
    }
}
