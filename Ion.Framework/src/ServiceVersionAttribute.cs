/*
 * Attribute holding a version string as given, read-only through Version; with no AttributeUsage,
 * it applies once per element.
 */
using System;

namespace Ion.Framework
{
    public class ServiceVersionAttribute : Attribute
    {
        string m_version = string.Empty;

        public ServiceVersionAttribute(string version)
        {
            m_version = version;
        }

        public string Version
        {
            get { return m_version; }
        }
    }
}
