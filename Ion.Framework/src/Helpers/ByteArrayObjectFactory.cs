/*
 * Creates byte arrays of the length given at construction for IObjectFactory users; releasing one
 * does nothing, since the garbage collector reclaims arrays.
 */
using System;

namespace Ion.Framework.Helpers
{
	public class ByteArrayObjectFactory : IObjectFactory
	{
		private int m_BufferSize;

		public Type ObjectType
		{
			get { return typeof(byte[]); }
		}

		public ByteArrayObjectFactory(int size)
		{
			m_BufferSize = size;
		}

		public object CreateObject()
		{
			return new byte[m_BufferSize];
		}

		public void ReleaseObject(object obj)
		{
			//NO DELETE REQUIRED FOR MANAGED CODE!
		}
	} //class
} //namespace
