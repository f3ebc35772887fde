using System;
using System.Reflection;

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
        /// Not set by any constructor. It is filled in afterwards, so one attribute instance can
        /// carry the method it decorates.
        /// </summary>
        public MethodInfo Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }
    }
}
