/*
 * Attribute carrying one mapping name, set only through the constructor and read back through
 * AttributeName.
 */
using System;

namespace Ion.Services.Web
{
    public class IonApiMappingAttribute : Attribute
    {
        private String m_AttributeName;

        public IonApiMappingAttribute(String attributeName)
        {
            m_AttributeName = attributeName;
        }

        public String AttributeName
        {
            get { return m_AttributeName; }
        }
    }
}
