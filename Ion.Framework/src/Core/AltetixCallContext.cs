/*
 * Keeps named values per thread in one shared dictionary. Each key is the current managed thread
 * id, followed by ':' and the name when a name is given, so each thread reads, writes and removes
 * only its own entries. One lock serializes every access.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Framework.Core
{ 
    public class AltetixCallContext
    {
        public AltetixCallContext()
        {
        }

        /// <summary>
        /// Returns one shared instance, created on the first call.
        /// </summary>
        public static AltetixCallContext GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new AltetixCallContext();   
            }

            return m_Instance;            
        }

        public object this[string name]
        {
            get
            {
                lock (m_LockObject)
                {
                    // Thread 7 with the name "user" uses the key "7:user". A null or empty name
                    // uses "7" alone, so each thread has one unnamed slot.
                    String code = Thread.CurrentThread.ManagedThreadId.ToString();

                    if (!String.IsNullOrEmpty(name))
                        code += ":" + name;

                    if (m_Cache.ContainsKey(code))
                        return m_Cache[code];
                }

                return null;
            }
            set
            {
                lock (m_LockObject)
                {
                    String code = Thread.CurrentThread.ManagedThreadId.ToString();

                    if (!String.IsNullOrEmpty(name))
                        code += ":" + name;

                    m_Cache[code] = value;
                }
            }
        }

        public void Remove(string name)
        {
            lock (m_LockObject)
            {
                String code = Thread.CurrentThread.ManagedThreadId.ToString();

                if (!String.IsNullOrEmpty(name))
                    code += ":" + name;

                // Removing a key that is absent does nothing.
                if (m_Cache.ContainsKey(code))
                    m_Cache.Remove(code);
            }
        }

        private object m_LockObject = new object();

        static AltetixCallContext m_Instance;

        private Dictionary<string, object> m_Cache = new Dictionary<string, object>();
    }

}
