/*
 * Marks a statistic category and where its elements are read from: Method is a property, taken on
 * Source when that is set and on the registered object otherwise. The getter constructors wrap a
 * delegate in a private GetterSource, so the same property-reading path ends up calling the
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ion.Framework.Core;

namespace Ion.Framework
{
    public class StatisticAttribute : Attribute
    {
        string m_Category;
        /// <summary>
        /// Null until assigned through Method, unless a getter constructor filled it.
        /// </summary>
        PropertyInfo m_Method;
        bool m_Dynamic;
        object m_Source;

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

        /// <summary>
        /// A statistic that an IStatisticProviders hands out: the getter gives the category's
        /// elements in place of a [Statistic] property of the registered object.
        /// </summary>
        public StatisticAttribute(string category, bool dynamic, Func<List<StatisticElement>> getter)
        {
            m_Category = category;
            m_Dynamic = dynamic;
            m_Source = new GetterSource(getter);
            // Points Method at GetterSource.Elements, so each read of that property on Source runs
            // the getter afresh and gives the current elements.
            m_Method = typeof(GetterSource).GetProperty("Elements");
        }

        public StatisticAttribute(string category, Func<List<StatisticElement>> getter)
            : this(category, false, getter)
        {
        }

        public string Category
        {
            get { return m_Category; }
        }

		public bool Dynamic {
			get { return m_Dynamic; }
		}

        public PropertyInfo Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }

        /// <summary>
        /// Object that Method is read on; null means the registered object itself.
        /// </summary>
        public object Source
        {
            get { return m_Source; }
        }

        private class GetterSource
        {
            private readonly Func<List<StatisticElement>> m_Getter;

            public GetterSource(Func<List<StatisticElement>> getter)
            {
                m_Getter = getter;
            }

            public List<StatisticElement> Elements
            {
                // Invokes the delegate on every read; a null getter passed to the constructor
                // fails only here, on the first read.
                get { return m_Getter(); }
            }
        }
    }
}
