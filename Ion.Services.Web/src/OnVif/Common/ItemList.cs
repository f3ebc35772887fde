/*
 * Holds a list of named items for XML exchange. Because of the XmlElement attributes on the
 * arrays, each SimpleItem and ElementItem entry is written as a repeated element directly under
 * the list, with no wrapper. Unknown children of Extension end up in its Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ItemList
    {
        [XmlElement("SimpleItem")]
        public ItemListSimpleItem[] SimpleItem { get; set; }

        [XmlElement("ElementItem")]
        public ItemListElementItem[] ElementItem { get; set; }

        public ItemListExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ItemListExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
