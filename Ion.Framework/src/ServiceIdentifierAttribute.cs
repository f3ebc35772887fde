/*
 * Attribute holding one identifier string, read-only through Identifier. With no AttributeUsage,
 * it applies once per element on any target.
 */
using System;

namespace Ion.Framework
{
    public class ServiceIdentifierAttribute : Attribute
    {
        string m_identifier = string.Empty;

        public ServiceIdentifierAttribute(string identifier)
        {
            m_identifier = identifier;
        }

        public string Identifier
        {
            get { return m_identifier; }
        }
    }
}
