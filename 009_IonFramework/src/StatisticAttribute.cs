using System;
using System.Reflection;

namespace Ion.Framework
{
    /// <summary>
    /// Tags a statistic with a category. AttributeUsage is not set, so the defaults apply.
    /// </summary>
    public class StatisticAttribute : Attribute
    {
        string m_Category;
        PropertyInfo m_Method;
        bool m_Dynamic;

        /// <summary>
        /// Category stays null here and has no setter, so it can only be given through the other
        /// constructors.
        /// </summary>
        public StatisticAttribute()
        {
        }

        public StatisticAttribute(string category)
        {
            m_Category = category;
        }

        public StatisticAttribute(string category, bool dynamic) 
        {
            m_Category = category;
            m_Dynamic = dynamic;
        }

        public string Category
        {
            get { return m_Category; }
        }

		public bool Dynamic {
			get { return m_Dynamic; }
		}

        /// <summary>
        /// Holds a PropertyInfo despite its name. It is assigned after construction.
        /// </summary>
        public PropertyInfo Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }
    }
}
