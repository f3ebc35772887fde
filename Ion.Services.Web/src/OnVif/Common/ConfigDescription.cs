/*
 * Describes a configuration: its parameter layout, the messages it can produce, an extension, and
 * its qualified name as an attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigDescription
    {
        public ItemListDescription Parameters { get; set; }

        /// <summary>
        /// Each entry is its own Messages element, with no wrapper around the set.
        /// </summary>
        [XmlElement("Messages")]
        public ConfigDescriptionMessages[] Messages { get; set; }

        public ConfigDescriptionExtension Extension { get; set; }

        /// <summary>
        /// As an XmlQualifiedName, the attribute value carries its namespace through a prefix.
        /// </summary>
        [XmlAttribute]
        public XmlQualifiedName Name { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigDescriptionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
