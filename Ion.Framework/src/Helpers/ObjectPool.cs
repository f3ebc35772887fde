/*
 * Keeps a stack of reusable objects made by an IObjectFactory. CheckOut pops one, or has the
 * factory make a new one when the stack is empty. CheckIn pushes an object back unless MaxVolume
 * objects are already held, in which case the factory releases it. Only returned objects are held,
 * so TotalObjects and AvailableObjects both count the stack. A background loop, Run, wakes every
 * StagnantPeriod milliseconds and releases up to Decrement objects while more than MaxVolume are
 * held; setting StagnantPeriod to zero, as Dispose does, ends that loop.
 */
using System;
using System.Collections;
using System.Threading;

namespace Ion.Framework.Helpers
{
	public class ObjectPool : IDisposable
	{
		#region DEFAULT VALUES
		private const int DEFAULT_MAX_OBJECTS = 100;
		#endregion //DEFAULT_VALUES

		#region MEMBER_VARIABLES
		/// <summary>
		/// Makes objects on an empty CheckOut and disposes of those the pool drops; ObjectType is
		/// also read from it.
		/// </summary>
		private IObjectFactory m_factory;

		/// <summary>
		/// Holds only checked-in objects, last in first out; its SyncRoot is the lock taken around
		/// every change to it in CheckOut, CheckIn, Run and Dispose.
		/// </summary>
		private Stack m_availableObjects = new Stack();

		private int m_increment = 1;
		private int m_decrement = 1;
		private int m_maxVolume = DEFAULT_MAX_OBJECTS;
		private string m_name;
		private int m_minVolume;
		/// <summary>
		/// Sleep length of the cleaning loop in milliseconds; while it is zero, its starting value,
		/// Run leaves its loop at once.
		/// </summary>
		private int m_stagnantPeriod;
		/// <summary>
		/// Id under which ThreadManager holds the Run thread; it is -1 until the constructor sets
		/// it.
		/// </summary>
		private int cleaningThreadId = -1;

		#endregion //MEMBER_VARIABLES

		#region CONSTRUCTORS
		public ObjectPool(string name, IObjectFactory objectFactory)
		{
			if(objectFactory == null)
			{
				throw new System.ArgumentNullException("objectFactory", "objectFactory is null");
			}

			this.m_name = name;
			this.m_factory = objectFactory;

			// The StagnantPeriod setter starts or stops this thread through the id kept here.
			cleaningThreadId = ThreadManager.GetInstance().CreateThread("ObjectPool Cleaning Thread", new ThreadStart(this.Run));
		}
		#endregion

		#region PROPERTIES
		public Type ObjectType
		{
			get
			{
				return m_factory.ObjectType;
			}
		}

		public int Increment
		{
			get
			{
				return m_increment;
			}

			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}

				lock(this)
				{
					this.m_increment = value;
				}
			}
		}
		public int Decrement
		{
			get
			{
				return m_decrement;
			}

			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}

				lock(this)
				{
					this.m_decrement = value;
				}
			}
		}
		public string Name
		{
			get
			{
				return this.m_name;
			}
		}

		public int MaxVolume
		{
			get
			{
				return this.m_maxVolume;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}

				// Lowering MaxVolume below MinVolume pulls MinVolume down with it, so the minimum
				// never exceeds the maximum: with a minimum of 10, setting the maximum to 5 leaves
				// both at 5.
				if(value < this.m_minVolume)
				{
					m_minVolume = value;
				}
				this.m_maxVolume = value;
			}
		}

		public int MinVolume
		{
			get
			{
				return this.m_minVolume;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}

				// Raising MinVolume above MaxVolume lifts MaxVolume to the same value, keeping the
				// minimum at or below the maximum.
				if(value > this.m_maxVolume)
				{
					m_maxVolume = value;
				}

				this.m_minVolume = value;
			}
		}
		public int StagnantPeriod
		{
			get
			{
				return this.m_stagnantPeriod;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}
				this.m_stagnantPeriod = value;

				// Zero asks ThreadManager to stop the cleaning thread and a positive value asks it
				// to start the thread; Run also leaves its loop once it reads zero.
				if(value == 0)
				{					
					ThreadManager.GetInstance().StopThread(cleaningThreadId, 2000);
				}
				else
				{
					ThreadManager.GetInstance().StartThread(cleaningThreadId);
				}
			}
		}
		public int TotalObjects
		{
			get
			{
				return m_availableObjects.Count;
			}
			// The setter only range-checks the value, throwing outside MinVolume to MaxVolume; the
			// count itself stays whatever the stack holds. ObjectPoolFactory relies on this check
			// for its initial capacity.
			set
			{
				if(value < this.MinVolume || value > this.MaxVolume)
				{
					throw new ArgumentOutOfRangeException("value should between MinVolume and MaxVolume");
				}
			}
		}

		public int AvailableObjects
		{
			get
			{
				return m_availableObjects.Count;
			}
			// Same kind of range check as TotalObjects; the stack is left as it is.
			set
			{
				if(value < 0 || value < this.MinVolume || value > this.MaxVolume)
				{
					throw new ArgumentOutOfRangeException("value is out of range");
				}
			}
		}
		#endregion

		#region METHODS
		public object CheckOut()
		{
			lock(m_availableObjects.SyncRoot)
			{
				// An empty stack does not block or fail: the factory makes a fresh object, which
				// CheckIn can later add to the stack.
				if(m_availableObjects.Count == 0)
				{
					return m_factory.CreateObject();
				}
				return m_availableObjects.Pop();
			}
		}

		public object CheckOut(int timeoutMillis)
		{
			// Accepts zero, positive values and -1, the infinite value of Thread.Sleep; any other
			// negative value throws.
			if(timeoutMillis < 0 && timeoutMillis != -1)
			{
				throw new ArgumentOutOfRangeException("timeoutMillis should be positive of Infinite");
			}

			object obj = null;

			try
			{
				obj = this.CheckOut();
			}
			catch(NoObjectAvailableException)
			{
			}

			// A second attempt follows a single sleep of timeoutMillis only when the first one
			// produced null, for example from a factory that returned null.
			if(obj == null)
			{
				System.Threading.Thread.Sleep(timeoutMillis);
				obj = this.CheckOut();
			}

			return obj;
		}
		public void CheckIn(object obj)
		{
			// When the pool already holds MaxVolume objects the returned object is passed to
			// ReleaseObject instead.
			lock(m_availableObjects.SyncRoot)
			{
				if(m_availableObjects.Count < this.MaxVolume)
				{
					m_availableObjects.Push(obj);
				}
				else
				{
					m_factory.ReleaseObject(obj);
				}
			}
		}

		public override string ToString()
		{
			return this.m_name;
		}

		private void Run()
		{
			while(this.StagnantPeriod > 0)
			{
				try
				{
					System.Threading.Thread.Sleep(this.StagnantPeriod);

					// CheckIn never fills the stack past MaxVolume, so this trims only after
					// MaxVolume has been lowered. For example, with 10 held, the maximum lowered
					// to 4 and Decrement 2, the loop releases 2 per period and needs three
					// periods.
					if(this.TotalObjects > m_maxVolume)
					{
						lock(m_availableObjects.SyncRoot)
						{
							// The count is checked again inside the lock because CheckOut may have
							// taken objects since the test above.
							for(int i=0; i < this.m_decrement && (this.TotalObjects > this.m_maxVolume && this.AvailableObjects > 0);i++)
							{
								this.m_factory.ReleaseObject(this.m_availableObjects.Pop());
							}
						}
					}
				}
				catch(ThreadAbortException)
				{
					// ResetAbort lets the thread end normally through the break instead of the
					// abort being raised again at the end of the catch; any other exception is
					// ignored and the loop goes on.
					System.Threading.Thread.ResetAbort();
					break;
				}
				catch(Exception)
				{
				}
			}
		}
		#endregion
		/// <summary>
		/// Objects still checked out are not held by the pool and are not released here.
		/// </summary>
		public void Dispose()
		{
			// Setting the period to zero stops the cleaning thread, and pooled objects are then
			// released.
			this.StagnantPeriod = 0;
			lock(m_availableObjects.SyncRoot)
			{
				while(m_availableObjects.Count > 0)
				{
					m_factory.ReleaseObject(m_availableObjects.Pop());
				}
			}
		}
	}
}
