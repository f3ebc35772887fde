/*
 * Keeps a string-to-string map in which every read, write, existence check and removal runs under
 * one private lock object, so callers from several threads can store and look up response text by
 * name without their own locking.
 */
namespace Ion.Services.Web
{
    using System.Collections.Generic;

    internal class OnVifResponseCache
    {
        private readonly object m_LockObject = new object();
        private readonly Dictionary<string, string> m_Cache = new Dictionary<string, string>();

        public OnVifResponseCache()
        {
        }

        public string this[string name]
        {
            get
            {
                // A name that was never stored, or was removed by Reset, reads back as null
                // instead of throwing.
                string value = null;
                
                lock (m_LockObject)
                {
                    m_Cache.TryGetValue(name, out value);
                }

                return value;
            }
            set
            {
                lock (m_LockObject)
                {
                    // Setting a name that already exists overwrites its value; a new name is
                    // added.
                    m_Cache[name] = value;
                }
            }
        }

        public bool IsExist(string name)
        {
            lock (m_LockObject)
            {
                return m_Cache.ContainsKey(name);
            }
        }

        public void Reset()
        {
            lock (m_LockObject)
            {
                m_Cache.Clear();
            }
        }

        public void Reset(string name)
        {
            lock (m_LockObject)
            {
                // Removing a name that is not present does nothing; Reset() with no argument
                // clears every entry.
                if (m_Cache.ContainsKey(name))
                {
                    m_Cache.Remove(name);
                }
            }
        }

  }
}
