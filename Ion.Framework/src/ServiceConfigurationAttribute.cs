/*
 * Names at most one configuration type per class, as a type-name string that subclasses inherit.
 */
using System;

namespace Ion.Framework
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ServiceConfigurationAttribute : Attribute
    {
        string m_type = string.Empty;

        public ServiceConfigurationAttribute(string configurationTypeName)
        {
            // Both constructors end here, so only the name is kept; a System.Type argument is
            // reduced to its name and not held.
            m_type = configurationTypeName;
        }

        /// <summary>
        /// The configuration type itself, kept as its "Namespace.Type, Assembly" name.
        /// </summary>
        public ServiceConfigurationAttribute(System.Type configurationType)
            : this(configurationType.FullName + ", " + configurationType.Assembly.GetName().Name)
        {
        }

        public string Type
        {
            get { return m_type; }
        }
    }
}
