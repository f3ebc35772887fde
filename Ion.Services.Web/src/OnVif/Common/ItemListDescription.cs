/*
 * Describes the items a list may carry, as repeated SimpleItemDescription and
 * ElementItemDescription elements with no wrapper. Extra attributes go to AnyAttr, and unknown
 * children of Extension go to its Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ItemListDescription
    {
        /// <summary>
        /// A null array writes no SimpleItemDescription elements; on read, each occurrence becomes
        /// one entry.
        /// </summary>
        [XmlElement("SimpleItemDescription")]
        public ItemListDescriptionSimpleItemDescription[] SimpleItemDescription { get; set; }

        [XmlElement("ElementItemDescription")]
        public ItemListDescriptionElementItemDescription[] ElementItemDescription { get; set; }

        public ItemListDescriptionExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ItemListDescriptionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
