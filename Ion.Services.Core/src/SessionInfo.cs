using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Core
{
    /// <summary>
    ///     This class contains all the user information that should be shared between window service and UI
    /// </summary>
    public sealed class SessionInfo : MarshalByRefObject, IEventSubscribers
    {
        private readonly string m_Username;

        private bool m_IsSubscribedToAlarms;
        private IEventManager m_EventManager;

        /// <summary>
        ///     Initialises the session for the given user
        /// </summary>
        public SessionInfo(string username)
        {
            // Null and empty usernames are both rejected, so m_Username is never null or empty.
            if (!String.IsNullOrEmpty(username))
            {
                m_IsSubscribedToAlarms = false;
                m_Username = username;
                m_EventManager = EventManager.GetInstance();
                // The constructor fails rather than leave a session whose later Register call
                // would dereference a null event manager.
                if (m_EventManager == null) throw new Exception();
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        ///     Susbscribe to AlarmOccured event
        /// </summary>
        public void SubscribeToAllAlarms()
        {
            // The flag makes repeated calls register this session only once with the event
            // manager; it is never reset, since unsubscribing does nothing.
            if (!m_IsSubscribedToAlarms)
            {
                m_EventManager.Register(this);
                m_IsSubscribedToAlarms = true;
            }
        }

        public void UnSubscribeToAllAlarms()
        {
        }

        /// <summary>
        ///     Do nothing.
        /// </summary>
        [EventSubscriber("AlarmManagement/AlarmOccured")]
        public void AlarmOccured(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        ///     Get delegate for AlarmOccured event
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // A fresh list is built on each call, so every enumerator returned is independent and
            // starts at the single AlarmOccured subscription.
            return (new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("AlarmManagement/AlarmOccured", AlarmOccured)
            }).GetEnumerator();
        }
    }
}
