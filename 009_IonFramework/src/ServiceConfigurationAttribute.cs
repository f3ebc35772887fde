using System;

namespace Ion.Framework
{
    /// <summary>
    /// Only one configuration type per class, and derived classes inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ServiceConfigurationAttribute : Attribute
    {
        string m_type = string.Empty;

        public ServiceConfigurationAttribute(string type)
        {
            // The type is kept as a name string, not a System.Type.
            m_type = type;
        }

        public string Type
        {
            get { return m_type; }
        }
    }
}
