/*
 * Base session with an id, a last-access time and a changed flag. Its indexer stores nothing,
 * reads always return null and Count is always 0, so subclasses override these members and Clear
 * to hold real data. Writing through the indexer or calling Clear marks the session changed and
 * stamps Accessed, which SessionStore reads to expire idle sessions.
 */
using System;

namespace Ion.Services.Web.Helper {
    
    public class Session
    {
        public Session() {}
        public Session( string id ) {
            m_Id = id;
        }

        /// <summary>
        /// Internal, so only code in this assembly can reassign the id after construction.
        /// </summary>
        internal void SetId( string id ) {
            m_Id = id;
        }

        public string Id {
            get { return m_Id; }
        }

        public virtual object this[string name] {
            get { return null; }
            set {
                m_Changed = true;
                m_Accessed = System.DateTime.Now;
            }
        }

        public System.DateTime Accessed {
            get { return m_Accessed; }
            set { m_Accessed = value; }
        }

        public virtual int Count {
            get { return 0; }
        }

        public bool Changed {
            get { return m_Changed; }
            set { m_Changed = value; }
        }

        public virtual void Clear( bool expires ) {
            m_Accessed = DateTime.Now;
            m_Changed = true;
        }

        private string m_Id;
        private DateTime m_Accessed;
        private bool m_Changed;
    }

}
