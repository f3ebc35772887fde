/*
 * Lets a class name a topic it publishes, repeatable once per topic. The parameterless form leaves
 * Topic null until it is assigned.
 */
using System;

namespace Ion.Framework
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventPublisherAttribute : Attribute
    {
        string m_topicName;

        public EventPublisherAttribute()
        {
        }
        
        public EventPublisherAttribute(string topicName)
        {
            m_topicName = topicName;
        }

        public string Topic
        {
            get { return m_topicName; }
            set { m_topicName = value; }
        }
    }
}
