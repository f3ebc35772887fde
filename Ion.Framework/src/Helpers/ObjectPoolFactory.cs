/*
 * Creates object pools and keeps the named ones in a shared synchronized table, so each name maps
 * to one pool. Each new pool has its TotalObjects set to InitialCapacity, and that setter only
 * range-checks the value against the pool's defaults (MinVolume 0, MaxVolume 100). A capacity
 * above 100 therefore makes creation throw.
 */
using System;
using System.Collections;

namespace Ion.Framework.Helpers
{
	public class ObjectPoolFactory
	{
		#region MEMBER_VARIABLES
			
		private static IDictionary m_namedPools = Hashtable.Synchronized(new Hashtable());
		private static int m_initialCapacity = 0;

		#endregion //MEMBER_VARIABLES

		public static int InitialCapacity
		{
			get
			{
				return m_initialCapacity;
			}

			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value should be non-negative");
				}

				m_initialCapacity = value;
			}
		}

		public static ObjectPool CreatePool(IObjectFactory objectFactory)
		{
			return new ObjectPool(null, objectFactory){TotalObjects = m_initialCapacity};
		}
	
		public static ObjectPool CreatePool(Type objectType, object[] constructorParameters)
		{
			return ObjectPoolFactory.CreatePool(new DefaultObjectFactory(objectType, constructorParameters));
		}

		public static ObjectPool CreateNamedPool(String poolName, Type objectType, object[] constructorParameters)
		{
			return ObjectPoolFactory.CreateNamedPool(poolName, new DefaultObjectFactory(objectType, constructorParameters));
		}

		public static ObjectPool CreateNamedPool(String poolName, IObjectFactory objectFactory)
		{
			ObjectPool pool = null;
			if(poolName == null)
			{
				throw new ArgumentNullException("poolName", "poolName is null");
			}
			if(objectFactory == null)
			{
				throw new ArgumentNullException("objectFactory", "objectFactory is null");
			}

			// For a name already in the table, the stored pool is returned when its object type
			// matches the factory's, and the factory passed in is then not used; a different type
			// throws.
			if(m_namedPools.Contains(poolName))
			{
				if(((ObjectPool)m_namedPools[poolName]).ObjectType.Equals(objectFactory.ObjectType))
				{
					pool = (ObjectPool)m_namedPools[poolName];
				}
				else
				{
					throw new IncompatibleTypeException("the types are different");
				}
			}
			else
			{
				pool = new ObjectPool(poolName, objectFactory);
				pool.TotalObjects = m_initialCapacity;

				m_namedPools[poolName] = pool;
			}

			return pool;
		}

		public static ObjectPool GetNamedPool(String poolName)
		{
			return (ObjectPool) m_namedPools[poolName];
		}

		public static void ReleasePool(ObjectPool pool)
		{
			if(pool == null)
			{
				throw new ArgumentNullException("pool", "pool is null");
			}

			// Only unnamed pools are torn down: the cleaning thread is stopped and MinVolume is
			// lowered to 0. Named pools stay in the table and are left unchanged.
			if(pool.Name == null)
			{
				pool.StagnantPeriod = 0;
				pool.MinVolume = 0;
				pool.TotalObjects = 0;
			}
		}
	}
}
