/*
 * Base for session registries: a string-keyed dictionary of sessions guarded by a shared lock,
 * plus the host video server. RemoveSession drops every key mapped to the given session, so a
 * session registered under several keys is removed entirely. Subclasses reach the dictionary and
 * lock directly and must take m_Lock themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer
{
    public class SessionManager<T>
    {
        internal SessionManager(IVideoServer hostVideoServer)
        {
            m_HostVideoServer = hostVideoServer;
        }

        internal virtual void RemoveSession(T session)
        {
            // Don't check active sessions.

            lock (m_Lock)
            {
                // Keys are copied to a list before removal, because changing the dictionary while
                // enumerating it throws.
                var keysToRemove = m_Sessions.Where(kv => kv.Value.Equals(session)).Select(kv => kv.Key).ToList();
                foreach (var key in keysToRemove)
                {
                    m_Sessions.Remove(key);
                }
            }
        }


        protected IVideoServer m_HostVideoServer;
        protected readonly object m_Lock = new object();
        protected Dictionary<string, T> m_Sessions = new Dictionary<string, T>();
    }
}
