using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ion.Framework
{
    /// <summary>
    /// One method may subscribe to several topics, one attribute per topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriberAttribute : Attribute
    {
        string m_TopicName;
        bool m_IsBackground;
        bool m_SendSmtp;
        MethodInfo m_Method;
        MethodInfo m_FirstMethod;
        object m_Target;
        static readonly ConditionalWeakTable<object, List<object>> s_CombinedHandlers = new ConditionalWeakTable<object, List<object>>();
        
        /// <summary>
        /// Topic stays null until the Topic setter assigns it.
        /// </summary>
        public EventSubscriberAttribute()
        {
        }

        public EventSubscriberAttribute(string topicName)
        {
            m_TopicName = topicName;
            // The sendSmtp flag keeps its false default in this overload.
            m_IsBackground = false; // default value
        }

        public EventSubscriberAttribute(string topicName, bool sendSmtp)
        {
            m_TopicName = topicName;
            m_IsBackground = false; // default value
            m_SendSmtp = sendSmtp;
        }

        /// <summary>
        /// Subscribes the given handler, so a service can list its subscribers in code
        /// (IEventSubscribers) instead of decorating methods.
        /// </summary>
        public EventSubscriberAttribute(string topicName, Action<object, string, EventArgs> handler)
            : this(topicName, handler, false)
        {
        }

        public EventSubscriberAttribute(string topicName, Action<object, string, EventArgs> handler, bool isBackground)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            m_TopicName = topicName;
            m_IsBackground = isBackground;
            m_Method = handler.Method;
            m_FirstMethod = handler.Method;
            m_Target = handler.Target;
        }

        /// <summary>
        /// Subscribes target, with postTarget run once target has handled the event.
        /// </summary>
        public EventSubscriberAttribute(string topicName, Action<object, string, EventArgs> target, Action<object, string, EventArgs> postTarget)
            : this(topicName, postTarget == null ? target : CombineHandlers(target, postTarget), false)
        {
            m_FirstMethod = target.Method;
        }

        private static Action<object, string, EventArgs> CombineHandlers(Action<object, string, EventArgs> target, Action<object, string, EventArgs> postTarget)
        {
            if (target == null)
                throw new ArgumentNullException("target");
            Action<object, string, EventArgs> combined = (sender, topic, args) =>
            {
                target(sender, topic, args);
                postTarget(sender, topic, args);
            };
            // The event manager holds a subscriber weakly: the closure that runs both handlers
            // lives as long as the object whose handlers it runs.
            if (target.Target != null)
            {
                List<object> handlers = s_CombinedHandlers.GetOrCreateValue(target.Target);
                lock (handlers)
                {
                    handlers.Add(combined.Target);
                }
            }
            return combined;
        }

        public string Topic
        {
            get { return m_TopicName; }
            set { m_TopicName = value; }
        }

        public bool IsBackground
        {
            get { return m_IsBackground; }
            set { m_IsBackground = value; }
        }
        
        public bool SendSmtp
        {
            get { return m_SendSmtp; }
            set { m_SendSmtp = value; }
        }

        /// <summary>
        /// Set by the handler constructors; otherwise filled in afterwards, so one attribute
        /// instance can carry the method it decorates.
        /// </summary>
        public MethodInfo Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }

        /// <summary>
        /// The object the handler given to the constructor runs on; null for a decorated method.
        /// </summary>
        public object Target
        {
            get { return m_Target; }
        }

        /// <summary>
        /// The handler that runs first: the target of a subscriber built with a post handler, the
        /// method itself otherwise (null for a decorated method).
        /// </summary>
        public MethodInfo FirstMethod
        {
            get { return m_FirstMethod; }
        }
    }
}
