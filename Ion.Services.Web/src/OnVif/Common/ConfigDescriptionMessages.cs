/*
 * One message description: ItemListDescription sets for source, key and data, a parent topic, and
 * an optional IsProperty attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// AnonymousType marks the schema type as unnamed, and XmlRoot also lets the class be
    /// serialized as a root element in the same namespace.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class ConfigDescriptionMessages
    {
        public ItemListDescription Source { get; set; }

        public ItemListDescription Key { get; set; }

        public ItemListDescription Data { get; set; }

        public MessageDescriptionExtension Extension { get; set; }

        public string ParentTopic { get; set; }

        [XmlAttribute]
        public bool IsProperty { get; set; }

        /// <summary>
        /// IsProperty is written only when this flag is true.
        /// </summary>
        [XmlIgnore]
        public bool IsPropertySpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
