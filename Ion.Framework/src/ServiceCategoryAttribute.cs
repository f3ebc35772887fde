/*
 * Tags a class or interface with one or more category strings; derived types inherit the tags, and
 * Category returns the string as given.
 */
using System;

namespace Ion.Framework
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
    public class ServiceCategoryAttribute : Attribute
    {
        string m_category = string.Empty;

        public ServiceCategoryAttribute(string category)
        {
            m_category = category;
        }

        public string Category
        {
            get { return m_category;}
        }
    }
}
