/*
 * Describes one simple item by Name and a qualified Type, both as attributes. Type is an
 * XmlQualifiedName, so it is written as prefix:name, and the prefix is resolved against the
 * in-scope namespaces on read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class ItemListDescriptionSimpleItemDescription
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public XmlQualifiedName Type { get; set; }
    }
}
