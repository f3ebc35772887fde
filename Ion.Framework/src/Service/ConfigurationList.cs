/*
 * Named list that reports each Add and Remove, under its name, to the owning Configuration.
 */
using System.Collections.Generic;

namespace Ion.Framework.Service
{
    public class ConfigurationList<T> : List<T>
    {
        Configuration m_Configuration;
        string m_Name;

        public ConfigurationList(string name, Configuration configuration)
            : base()
        {
            m_Configuration = configuration;
            m_Name = name;
        }

        /// <summary>
        /// Hides List&lt;T&gt;.Add, so calls made through a List&lt;T&gt; reference are not
        /// reported.
        /// </summary>
        public new void Add(T element)
        {
            base.Add(element);
            m_Configuration.AddConfigurationListElement(m_Name, element);
        }

        public new void Remove(T element)
        {
            base.Remove(element);
            m_Configuration.RemoveConfigurationListElement(m_Name, element);
        }
    }
}
