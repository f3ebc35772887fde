/*
 * Thread-safe map from session id to session objects of type T, with a pool of recycled objects
 * and a timer that expires idle entries. T must expose a DateTime property named Accessed with
 * public get and set, and a Clear method that takes a bool; these are reached through reflection
 * at runtime. Create hands out a pooled or new object but does not store it, so callers register
 * it through the indexer setter. Remove clears an object with false and returns it to the pool,
 * while expiry clears it with true and drops it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Services.Web.Helper
{

    public class SessionStore<T> where T : new()
    {
        /// <summary>
        /// Guarded by its own lock; the pool has a separate lock, and Remove never holds both at
        /// once.
        /// </summary>
        private readonly System.Collections.Generic.IDictionary<string, T> m_Sessions = new Dictionary<string, T>();
        private readonly System.Collections.Generic.Queue<T> m_UnusedSessions = new Queue<T>();
        private System.Threading.Timer m_ExpireTimer;
        /// <summary>
        /// Minutes, compared strictly against TotalMinutes, so a session idle for exactly 20
        /// minutes is kept.
        /// </summary>
        private int m_ExpireTime = 20; //20 minutes

        public SessionStore()
        {
            // The first run comes after 60 s and then every 60 s on a thread-pool thread, so a
            // session can outlive ExpireTime by up to a minute.
            m_ExpireTimer = new Timer( new TimerCallback( Cleanup ), null, 60000, 60000 );
        }

        /// <summary>
        /// Neither Clear nor SetId is called here; pooled objects were already cleared when they
        /// were removed.
        /// </summary>
        public T Create()
        {
            T session = default(T);
            lock ( m_UnusedSessions )
            {
                if ( m_UnusedSessions.Count == 0 )
                    session = new T();
                else
                    session = m_UnusedSessions.Dequeue();
            }

            return session;
        }

        private void Cleanup(object o) {
            Cleanup();
        }

        /// <summary>
        /// An unknown id returns default(T), which is null for classes. A hit stamps Accessed with
        /// the current time, so reading a session keeps it alive.
        /// </summary>
        public T this[string sessionId]
        {
            get {
                lock ( m_Sessions )
                {
                    if ( ! m_Sessions.ContainsKey( sessionId ) )
                        return default(T);
                    else
                    {
                        T session = m_Sessions[sessionId];

                        // reset the expiration tick count
                        session.GetType().GetProperty( "Accessed" ).GetSetMethod().Invoke( session, new object[] { System.DateTime.Now } );
                        
                        return session;
                    }
                }
            }
            // Adds a new entry or replaces an existing one without touching Accessed.
            set {
                lock ( m_Sessions )
                {
                    m_Sessions[sessionId] = value;
                }
            }
        }

        /// <summary>
        /// Reads the dictionary under the same lock that every other member uses.
        /// </summary>
        public bool ContainsKey( string id ) {
            lock ( m_Sessions ) {
                return m_Sessions.ContainsKey( id );
            }
        }

        public int Count {
            get {
                lock ( m_Sessions ) {
                    return m_Sessions.Count;
                }
            }
        }

        /// <summary>
        /// Enqueues the object as it is, without calling Clear.
        /// </summary>
        public void AddUnused(T session) {
            lock ( m_UnusedSessions ) {
                m_UnusedSessions.Enqueue( session );
            }
        }
        
        /// <summary>
        /// Removes every expired session per call; the foreach runs over a copy because removing an
        /// entry while enumerating the dictionary itself would otherwise throw.
        /// </summary>
        public void Cleanup() {
            lock ( m_Sessions ) {
               foreach ( KeyValuePair<string, T> entry in new List<KeyValuePair<string, T>>( m_Sessions ) )
               {
                   T session = entry.Value;
                   // Example: a session last accessed 25 minutes ago with ExpireTime 20 gives 25 >
                   // 20, so it is cleared with true and removed. Expired objects are not returned
                   // to the pool.
                   DateTime creationTime = (DateTime) session.GetType().GetProperty( "Accessed" ).GetGetMethod().Invoke( session, null );
                   TimeSpan ts = System.DateTime.Now.Subtract( creationTime );

                   if ( ts.TotalMinutes > m_ExpireTime ) {
                        session.GetType().GetMethod( "Clear" ).Invoke( session, new object[] { true } );
                        m_Sessions.Remove( entry.Key );
                   }
               }
            }
        }

        /// <summary>
        /// Drops every entry without calling Clear on it or pooling it.
        /// </summary>
        public void ClearAll() {
            lock ( m_Sessions ) {
                // remove all sessions from the session store
                m_Sessions.Clear();
            }
        }

        /// <summary>
        /// An unknown id is a no-op. Clear(false) runs after the entry leaves the dictionary and
        /// outside its lock.
        /// </summary>
        public void Remove(string sessionId)
        {
            T session;
            lock ( m_Sessions ) {
                if ( ! m_Sessions.ContainsKey( sessionId ) )
                    return;

                session = m_Sessions[sessionId];
                m_Sessions.Remove( sessionId );
            }

            // clear the session object
            session.GetType().GetMethod( "Clear" ).Invoke( session, new object[] { false } );
            // add session object to the queue of unused sessions
            lock(m_UnusedSessions) {
                m_UnusedSessions.Enqueue(session);
            }
        }

        /// <summary>
        /// Not validated; Cleanup reads it on each run, so a change applies from the next timer
        /// tick.
        /// </summary>
        public int ExpireTime {
            get { return m_ExpireTime; }
            set { m_ExpireTime = value; }
        }
    }

}
