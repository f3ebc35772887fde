/*
 * Attribute naming an XML data file, its schema file and a resource type string. All three are
 * settable properties, so an attribute usage can assign them by name; the two-argument constructor
 * sets only the two paths and leaves ResourceType null.
 */
using System;

namespace Ion.Framework
{
    public class XmlDataProvider : Attribute
    {
        string m_XmlFilePath;
        string m_ResourceType;
        string m_XmlSchemaFilePath;

        public XmlDataProvider()
        {
        }

        public XmlDataProvider(string xmlFilePath, string xmlSchemaFilePath)
        {
            m_XmlFilePath = xmlFilePath;
            m_XmlSchemaFilePath = xmlSchemaFilePath;
        }

        public string XmlFilePath
        {
            get { return m_XmlFilePath; }
            set { m_XmlFilePath = value; }
        }

        public string XmlSchemaFilePath
        {
            get { return m_XmlSchemaFilePath; }
            set { m_XmlSchemaFilePath = value; }
        }

        public string ResourceType
        {
            get { return m_ResourceType; }
            set { m_ResourceType = value; }
        }
    }
}
